// Stands in for the IDE's native side (the PLC IDE host): the dialogs it opens for the bridge
// (message box, variable picker, create variable, initial value), as small WinForms dialogs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PlcIde
{
    public static class IdeDialogs
    {
        /// <summary>
        /// When set, a dialog is handed to this function instead of being shown to a user: it may fill the
        /// dialog's fields and returns the button pressed. Left null, the dialog is shown modally.
        /// </summary>
        public static Func<Form, DialogResult> Answer;

        public static DialogResult Show(Form dialog)
        {
            return Answer != null ? Answer(dialog) : dialog.ShowDialog();
        }

        /// <summary>MessageBox with Win32 MB_ flags; returns IDOK 1, IDCANCEL 2, IDYES 6, IDNO 7.</summary>
        public static int MessageBox(string text, uint flags)
        {
            using (var dlg = new IdeMessageBox(text, flags))
            {
                switch (Show(dlg))
                {
                    case DialogResult.OK: return 1;
                    case DialogResult.Yes: return 6;
                    case DialogResult.No: return 7;
                    default: return 2;
                }
            }
        }

        /// <summary>The variable picker: globals and program variables whose type (or array element type) is allowed.</summary>
        public static int PickVariable(ref string name, List<string> allowedTypes)
        {
            using (var dlg = new VarPickerDialog(allowedTypes, name))
            {
                if (Show(dlg) != DialogResult.OK || string.IsNullOrEmpty(dlg.SelectedName))
                    return -1;
                name = dlg.SelectedName;
                return 0;
            }
        }

        /// <summary>Create variable: <paramref name="type"/> is the type, or with <paramref name="typeIsList"/> a comma list to pick from.
        /// The name gets the <c>GVL.</c> prefix and the variable is added to the global list.</summary>
        public static int CreateVariable(string name, ref string type, bool typeIsList)
        {
            string simple = (name ?? "").Trim();
            if (simple.StartsWith(VarManager.GlobalPou + ".", StringComparison.OrdinalIgnoreCase))
                simple = simple.Substring(VarManager.GlobalPou.Length + 1);
            if (VarManager.CheckNewName(simple, out string msg) < 0)
            {
                MessageBox(msg, 0x10);
                return -1;
            }
            var types = (typeIsList ? (type ?? "").Split(',') : new[] { type ?? "" }).Select(t => t.Trim()).Where(t => t.Length > 0).ToList();
            if (types.Count == 0)
                types.AddRange(StTypes.Elementary);
            using (var dlg = new CreateVarDialog(VarManager.GlobalPou + "." + simple, types))
            {
                if (Show(dlg) != DialogResult.OK || string.IsNullOrEmpty(dlg.VarType))
                    return -1;
                VarManager.AddVariable(VarManager.GlobalPou, new VarDecl
                {
                    Name = simple, Type = dlg.VarType, Scope = "VAR_GLOBAL", Init = dlg.InitValue, Comment = dlg.Comment,
                });
                type = dlg.VarType;
                return 0;
            }
        }

        public static int EditInitValue(string name, string type, ref string initValue)
        {
            using (var dlg = new InitValueDialog(name, type, initValue))
            {
                if (Show(dlg) != DialogResult.OK)
                    return -1;
                initValue = dlg.InitValue;
                return 0;
            }
        }

        internal static Button AddButtons(Form f, params (string text, DialogResult result)[] buttons)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Padding = new Padding(4) };
            Button first = null;
            foreach (var b in buttons.Reverse())
            {
                var btn = new Button { Text = b.text, DialogResult = b.result, Width = 80 };
                panel.Controls.Add(btn);
                first = btn;
                if (b.result == DialogResult.Cancel || b.result == DialogResult.No && f.CancelButton == null)
                    f.CancelButton = btn;
            }
            f.Controls.Add(panel);
            f.AcceptButton = first;
            return first;
        }

        internal static void Setup(Form f, string title, int w, int h)
        {
            f.Text = title;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.StartPosition = FormStartPosition.CenterParent;
            f.MinimizeBox = f.MaximizeBox = false;
            f.ShowInTaskbar = false;
            f.ClientSize = new Size(w, h);
        }
    }

    /// <summary>The IDE's frame windows (the MDI children the editors sit in).</summary>
    public static class IdeFrames
    {
        /// <summary>Whether a frame window is visible; a handle that is no window of this process counts as visible.</summary>
        public static bool IsVisible(IntPtr hwnd)
        {
            var c = hwnd == IntPtr.Zero ? null : Control.FromHandle(hwnd);
            return c == null || c.Visible;
        }
    }

    /// <summary>The IDE's message box: text, and OK / OK-Cancel / Yes-No(-Cancel) buttons from the MB_ flags.</summary>
    public class IdeMessageBox : Form
    {
        public IdeMessageBox(string text, uint flags)
        {
            uint icon = flags & 0xF0;
            IdeDialogs.Setup(this, icon == 0x10 ? "Error" : icon == 0x30 ? "Warning" : icon == 0x20 ? "Question" : "Information", 360, 120);
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(12), TextAlign = ContentAlignment.MiddleLeft });
            switch (flags & 0xF)
            {
                case 1: IdeDialogs.AddButtons(this, ("OK", DialogResult.OK), ("Cancel", DialogResult.Cancel)); break;
                case 3: IdeDialogs.AddButtons(this, ("Yes", DialogResult.Yes), ("No", DialogResult.No), ("Cancel", DialogResult.Cancel)); break;
                case 4: IdeDialogs.AddButtons(this, ("Yes", DialogResult.Yes), ("No", DialogResult.No)); break;
                default: IdeDialogs.AddButtons(this, ("OK", DialogResult.OK)); break;
            }
            Message = text;
        }

        public string Message { get; private set; }
    }

    /// <summary>Input help: lists the variables a field may take; a name may also be typed.</summary>
    public class VarPickerDialog : Form
    {
        readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        readonly TextBox _name = new TextBox { Dock = DockStyle.Top };

        public VarPickerDialog(List<string> allowedTypes, string current)
        {
            IdeDialogs.Setup(this, "Input Help", 360, 320);
            foreach (var c in Candidates(allowedTypes))
                _list.Items.Add(c);
            Controls.Add(_list);
            Controls.Add(_name);
            IdeDialogs.AddButtons(this, ("OK", DialogResult.OK), ("Cancel", DialogResult.Cancel));
            _list.SelectedIndexChanged += (s, e) => { if (_list.SelectedItem != null) _name.Text = _list.SelectedItem.ToString().Split(' ')[0]; };
            _list.DoubleClick += (s, e) => { if (_list.SelectedItem != null) { DialogResult = DialogResult.OK; } };
            _name.Text = current ?? "";
        }

        public string SelectedName
        {
            get { return _name.Text.Trim(); }
            set { _name.Text = value; }
        }

        /// <summary>The offered lines, "full name : type".</summary>
        static List<string> Candidates(List<string> allowed)
        {
            var list = new List<string>();
            bool Fits(string t)
            {
                if (allowed == null || allowed.Count == 0)
                    return true;
                if (StTypes.IsArray(t, out _, out _, out string el))
                    t = el;
                return allowed.Any(a => VarManager.Same(a, t));
            }
            foreach (var v in VarManager.Globals.Where(v => Fits(v.Type)))
                list.Add(VarManager.GlobalPou + "." + v.Name + " : " + v.Type);
            foreach (var p in VarManager.Pous.Where(p => p.Kind == "PROGRAM"))
                foreach (var v in p.Vars.Where(v => v.Scope != "VAR_TEMP" && v.Scope != "VAR_GLOBAL" && Fits(v.Type)))
                    list.Add(p.Name + "." + v.Name + " : " + v.Type);
            return list;
        }
    }

    /// <summary>Create variable: name (fixed), type, initial value, comment.</summary>
    public class CreateVarDialog : Form
    {
        readonly ComboBox _type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        readonly TextBox _init = new TextBox { Width = 220 };
        readonly TextBox _comment = new TextBox { Width = 220 };

        public CreateVarDialog(string name, List<string> types)
        {
            IdeDialogs.Setup(this, "Auto Declare", 340, 170);
            var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            grid.Controls.Add(new Label { Text = "Name", AutoSize = true });
            grid.Controls.Add(new TextBox { Text = name, ReadOnly = true, Width = 220 });
            grid.Controls.Add(new Label { Text = "Type", AutoSize = true });
            grid.Controls.Add(_type);
            grid.Controls.Add(new Label { Text = "Initial value", AutoSize = true });
            grid.Controls.Add(_init);
            grid.Controls.Add(new Label { Text = "Comment", AutoSize = true });
            grid.Controls.Add(_comment);
            Controls.Add(grid);
            IdeDialogs.AddButtons(this, ("OK", DialogResult.OK), ("Cancel", DialogResult.Cancel));
            foreach (var t in types)
                _type.Items.Add(t);
            if (_type.Items.Count > 0)
                _type.SelectedIndex = 0;
        }

        public string VarType { get { return _type.SelectedItem as string; } set { _type.SelectedItem = value; } }
        public string InitValue { get { return _init.Text.Trim(); } set { _init.Text = value; } }
        public string Comment { get { return _comment.Text.Trim(); } set { _comment.Text = value; } }
    }

    /// <summary>Initial value of a variable.</summary>
    public class InitValueDialog : Form
    {
        readonly TextBox _value = new TextBox { Dock = DockStyle.Top };

        public InitValueDialog(string name, string type, string value)
        {
            IdeDialogs.Setup(this, "Initial Value", 320, 100);
            Controls.Add(_value);
            Controls.Add(new Label { Text = name + " : " + type, Dock = DockStyle.Top, Height = 24 });
            IdeDialogs.AddButtons(this, ("OK", DialogResult.OK), ("Cancel", DialogResult.Cancel));
            _value.Text = string.IsNullOrEmpty(value) ? StTypes.DefaultValue(type) : value;
        }

        public string InitValue { get { return _value.Text.Trim(); } set { _value.Text = value; } }
    }
}
