using System.Collections.Generic;

namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Most-recently-used list of strings, newest first, kept in the registry under one key.
    /// </summary>
    internal class MRUBag
    {
        private const string ValueName = "List";

        private readonly string registryKey;
        private readonly int maxCount;
        private readonly List<string> values;

        public MRUBag(string registryKey, int maxCount)
        {
            this.registryKey = registryKey;
            this.maxCount = maxCount;
            values = new List<string>((string[])AppSettings.GetRegistryValue(registryKey, ValueName, new string[0]));
        }

        public string[] GetValues()
        {
            return values.ToArray();
        }

        /// <summary>
        /// Puts the value first; an equal entry moves up instead of repeating, and the oldest beyond
        /// the limit are dropped.
        /// </summary>
        public void Add(string value)
        {
            values.Remove(value);
            values.Insert(0, value);
            if (values.Count > maxCount)
                values.RemoveRange(maxCount, values.Count - maxCount);
        }

        public void Save()
        {
            AppSettings.SetRegistryValue(registryKey, ValueName, values.ToArray());
        }
    }
}
