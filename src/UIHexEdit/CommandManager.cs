using System;
using System.Collections.Generic;

namespace WellaFen.RennoVik.UIHexEdit
{
    /// <summary>
    /// The commands of the hex viewer by name ("Edit.FindNext" ...).
    /// </summary>
    internal class CommandManager
    {
        private readonly Dictionary<string, Action> commands = new Dictionary<string, Action>();

        public void AddCommand(string name, Action execute)
        {
            commands.Add(name, execute);
        }

        public void ExecuteCommandByName(string name)
        {
            commands[name]();
        }
    }
}
