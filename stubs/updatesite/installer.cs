// Stand-in for the product's installer RennoVik.vA.B.C.D.exe (served inside the zip by server.py):
// records that it ran, with its arguments, in "<its own path>.ran".
using System;
using System.IO;
using System.Reflection;

class Installer
{
    static void Main(string[] args)
    {
        string self = Assembly.GetEntryAssembly().Location;
        File.AppendAllText(self + ".ran", DateTime.Now.ToString("s") + " installer ran: " + self + " " + String.Join(" ", args) + "\n");
    }
}
