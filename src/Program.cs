/*
 * Takes a process name or "#id" from the first argument, empty if absent, and starts monitoring at
 * once when the second is "-start".
 */
using System;
using System.Windows.Forms;

namespace ProcessMonitor
{
    static class Program
    {
        /// <summary>
        /// ProcessMonitor.exe [name | #id] [-start]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string name = args.Length > 0 ? args[0] : "";
            bool start = args.Length > 1 && args[1] == "-start";
            Application.Run(new Main(name, start));
        }
    }
}
