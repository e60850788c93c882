using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Tools;
using PlcBridge;
using PLCWinForm.STEditor;

namespace PlcHost
{
    /// <summary>
    /// View "vartable": the variable table of a POU of the example project (MAIN unless an argument names
    /// another) on its declaration page, in a tab control as the ST editor holds it. When the window is
    /// closed, the POU's declarations are written to standard output.
    /// </summary>
    public static class VarTableView
    {
        public static int Run(string[] args)
        {
            ExampleProject.Load();
            string pou = args.Length > 0 ? args[0] : "MAIN";
            int pouType;
            if (!ExampleProject.PouTypes.TryGetValue(pou, out pouType))
            {
                Console.Error.WriteLine("No POU " + pou + " in " + ExampleProject.FileName);
                return 2;
            }
            StVarTableDeclarePage page = new StVarTableDeclarePage { Text = pou };
            page.Init(pou, IntPtr.Zero, pouType);
            TabControlAdv tabs = new TabControlAdv { Dock = DockStyle.Fill };
            tabs.TabPages.Add(page);
            Form form = new Form { Text = "Variables of " + pou, ClientSize = new Size(760, 360) };
            form.Controls.Add(tabs);
            Application.Run(form);
            // The POU's declarations as the variable manager holds them after the edits.
            string declarations = string.Empty;
            ManageWrapper.getSTDeclarData(pou, pouType, ref declarations);
            Console.Write(declarations);
            return 0;
        }
    }
}
