using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PLCWinForm.Base;

namespace PlcHost
{
    /// <summary>
    /// The start: does the IDE's part and no more. It sets the working directory to the exe's folder,
    /// loads the language and opens the view named by the first argument, wired as the IDE wires it.
    /// Usage: PlcHost.exe VIEW [ARGS...] [--lang English|Chinese|ChineseTRD]
    /// </summary>
    public static class Program
    {
        /// <summary>The views, each opening one part in a window with the rest of the arguments.</summary>
        public static readonly Dictionary<string, Func<string[], int>> Views = new Dictionary<string, Func<string[], int>>
        {
            { "vartable", VarTableView.Run },
            { "lanvaria", LanvariaView.Run },
            { "trace", TraceView.Run },
            { "ethernet", EthernetView.Run },
            { "ethernet-oper", EthernetOperView.Run },
            { "st", StView.Run },
        };

        [STAThread]
        public static int Main(string[] args)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var rest = new List<string>(args);
            LanguageName lang = LanguageName.English;
            int at = rest.IndexOf("--lang");
            if (at >= 0)
            {
                if (at + 1 == rest.Count || !Enum.TryParse(rest[at + 1], true, out lang))
                {
                    return Usage();
                }
                rest.RemoveRange(at, 2);
            }
            Languange.LoadLanguang((int)lang);
            Application.EnableVisualStyles();
            if (rest.Count == 0 || !Views.TryGetValue(rest[0], out var view))
            {
                return Usage();
            }
            return view(rest.GetRange(1, rest.Count - 1).ToArray());
        }

        /// <summary>Prints the usage lines; the exit code of a call the start does not know.</summary>
        private static int Usage()
        {
            Console.Error.WriteLine("Usage: PlcHost.exe VIEW [ARGS...] [--lang English|Chinese|ChineseTRD]");
            Console.Error.WriteLine("Views: " + string.Join(", ", Views.Keys));
            return 2;
        }
    }
}
