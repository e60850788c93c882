using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PlcBridge;
using PlcIde;
using PLCWinForm.STEditor;

namespace PlcHost
{
    /// <summary>
    /// The ST editor window: an STEditorControl for a POU of the example project (MAIN unless named), set up
    /// as the IDE sets up its ST views once the frame is shown (frame, POU type, names, declaration and
    /// implementation code, the jump and modify delegates). The title shows the caret's row and column; what
    /// the editor asks of the IDE (jumps, modify a value, table or text view) is written to standard output
    /// and the status line. With "monitor" the IDE is online: the editor monitors, and below the implementation
    /// the IDE's watch list (the variables added to the monitor) is shown in a monitor tree whose prepared
    /// values "Write values" writes to the PLC; the tree is given the current values again after a write and
    /// whenever a watched value changes on the PLC. Around the editor the IDE's windows that call into it: the Edit
    /// menu, the find bar with its results (a double click goes to a found place), the message window's jump to an
    /// error's line (and column) and the variable list, whose names are dragged into the implementation.
    /// Usage: PlcHost.exe st [POU] [monitor]
    /// </summary>
    public class StView : Form
    {
        public readonly STEditorControl Editor = new STEditorControl { Dock = DockStyle.Fill };
        public readonly StMonitor Monitor;
        public readonly string Pou;
        /// <summary>The requests the editor made of the IDE, in order.</summary>
        public readonly List<string> Requests = new List<string>();

        private readonly bool _online;
        private readonly ToolStripStatusLabel _status = new ToolStripStatusLabel();
        private readonly Timer _caret = new Timer { Interval = 200 };
        private string _shown;
        private readonly TextBox _find = new TextBox { Width = 120 };
        private readonly TextBox _replace = new TextBox { Width = 120 };
        private readonly CheckBox _matchCase = new CheckBox { Text = "Match case", AutoSize = true };
        private readonly CheckBox _wholeWord = new CheckBox { Text = "Whole word", AutoSize = true };
        private readonly CheckBox _up = new CheckBox { Text = "Up", AutoSize = true };
        private readonly CheckBox _declaration = new CheckBox { Text = "Declaration", AutoSize = true };
        private readonly ListBox _results = new ListBox { Dock = DockStyle.Bottom, Height = 80, IntegralHeight = false, FormattingEnabled = true };
        private readonly ListBox _variables = new ListBox { Dock = DockStyle.Right, Width = 150, IntegralHeight = false };
        private readonly TextBox _line = new TextBox { Width = 60 };
        private bool _dragging;
        private string _pressed;

        public StView(string pou, bool monitor)
        {
            Pou = pou;
            _online = monitor;
            ClientSize = new Size(1100, 700);
            Controls.Add(Editor);
            Controls.Add(_variables);
            Controls.Add(_results);
            _results.Format += (sender, e) => e.Value = Describe((SRResult)e.ListItem);
            _results.DoubleClick += delegate { GoTo(_results.SelectedItem as SRResult); };
            // the name pressed: under Mono the list's selection follows the pointer while the button is held
            _variables.MouseDown += (sender, e) => _pressed = _variables.Items.Cast<object>().ElementAtOrDefault(_variables.IndexFromPoint(e.Location)) as string;
            _variables.MouseMove += (sender, e) => Drag(e, false);
            _variables.MouseUp += (sender, e) => Drag(e, true);
            if (monitor)
            {
                // below the implementation, inside the editor, where the monitor registers the members it expands
                Monitor = new StMonitor { Dock = DockStyle.Bottom, Height = 180 };
                Editor.Controls.OfType<SplitContainer>().First().Panel2.Controls.Add(Monitor);
                // online the IDE shows the column of prepared values
                Monitor.readyCol.Visible = true;
                Monitor.readyCol.VisibleIndex = 3;
                ToolStrip commands = new ToolStrip { Dock = DockStyle.Bottom };
                commands.Items.Add("Write values", null, delegate { WriteValues(); });
                Controls.Add(commands);
            }
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(_status);
            Controls.Add(statusStrip);
            FlowLayoutPanel find = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            find.Controls.AddRange(new Control[] { new Label { Text = "Find", AutoSize = true }, _find, new Label { Text = "Replace with", AutoSize = true }, _replace,
                _matchCase, _wholeWord, _up, _declaration });
            foreach (var command in new (string, bool, bool)[] { ("Find next", false, false), ("Replace", true, false), ("Replace all", true, true), ("Find all", false, true) })
            {
                Button button = new Button { Text = command.Item1, AutoSize = true };
                button.Click += delegate { Search(command.Item2, command.Item3); };
                find.Controls.Add(button);
            }
            // the message window: an error's line and column (1 unless given) in the declaration or the implementation
            Button error = new Button { Text = "Go to error", AutoSize = true };
            error.Click += delegate
            {
                int[] at = (_line.Text + ",1").Split(',').Select(s => int.TryParse(s, out int n) ? n : 0).ToArray();
                GoTo(new SRResult(at[0], at[1], 0, _declaration.Checked ? 1 : 2, Pou, "error", string.Empty), true);
            };
            find.Controls.AddRange(new Control[] { new Label { Text = "Line, column", AutoSize = true }, _line, error });
            Controls.Add(find);
            ToolStripMenuItem edit = new ToolStripMenuItem("Edit");
            AddCommand(edit, "Undo", Editor.Undo, Editor.CanUndo);
            AddCommand(edit, "Redo", Editor.Redo, Editor.CanRedo);
            AddCommand(edit, "Cut", Editor.Cut, Editor.CanCut);
            AddCommand(edit, "Copy", Editor.Copy, Editor.CanCopy);
            AddCommand(edit, "Paste", Editor.Paste, Editor.CanPaste);
            edit.DropDownOpening += delegate
            {
                foreach (ToolStripItem item in edit.DropDownItems)
                    item.Enabled = ((Func<bool>)item.Tag)();
            };
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.Add(edit);
            Controls.Add(MainMenuStrip);
            Shown += delegate { Open(); };
            _caret.Tick += delegate { UpdateTitle(); };
        }

        public static int Run(string[] args)
        {
            ExampleProject.Load();
            bool monitor = args.Contains("monitor");
            string pou = args.FirstOrDefault(a => a != "monitor") ?? "MAIN";
            if (!ExampleProject.Declarations.ContainsKey(pou))
            {
                Console.Error.WriteLine("No POU " + pou + " in " + ExampleProject.FileName);
                return 2;
            }
            Application.Run(new StView(pou, monitor));
            return 0;
        }

        /// <summary>Sets the editor up for the POU; the editor sits in the shown frame, so it finds its control.</summary>
        private void Open()
        {
            Editor.FrameWnd = Handle;
            Editor.PouType = ExampleProject.PouTypes[Pou];
            // the global list and the data types (structure, union) have no implementation
            if (Editor.PouType == 34 || Editor.PouType == 10 || Editor.PouType == 11)
                Editor.ShowImplementPanel(false);
            Editor.ParentViewTitle = Pou;
            Editor.ParentViewNameAlias = Pou;
            Editor.ParentViewName = Pou;
            Editor.OnJumpFBInstanceView = (doc, text) => Report("Jump to FB instance: " + text);
            Editor.OnJumpToVarLocation = (doc, text) => Report("Jump to variable: " + text);
            Editor.OnJumpToDataTypeLocation = (doc, text) => Report("Jump to data type: " + text);
            Editor.OnModifyVarValue = (doc, name, type, create) => Report((create ? "Force value: " : "Write value: ") + name + " : " + type);
            Editor.OnSetShowTableView = (doc, table) => Report(table ? "Declarations as table" : "Declarations as text");
            Editor.VarCode = ExampleProject.Declarations[Pou];
            Editor.PreDeclarText = Editor.VarCode;
            string code;
            Editor.TextCode = ExampleProject.Implementations.TryGetValue(Pou, out code) ? code : string.Empty;
            Editor.FocusedDeclarTable = false;
            // the IDE's variable list: the POU's variables, then (but for the global list itself) the global ones by their full names
            List<ManagedVariableInfo> variables = new List<ManagedVariableInfo>();
            ManageWrapper.getVarListByType(string.Empty, Pou, variables);
            _variables.Items.AddRange(variables.Select(v => (object)v.Name).ToArray());
            variables.Clear();
            if (Editor.PouType != 34)
                ManageWrapper.getVarListByType(string.Empty, VarManager.GlobalPou, variables);
            _variables.Items.AddRange(variables.Select(v => (object)(VarManager.GlobalPou + "." + v.Name)).ToArray());
            if (_online)
            {
                Monitor.SendToBack();
                SimulatedPlc.GoOnline(true);
                Editor.MonitorMode(true);
            }
            _caret.Start();
        }

        private void Report(string request)
        {
            Requests.Add(request);
            // the status line shows the first line of a report of several
            _status.Text = request.Split('\r', '\n')[0];
            Console.WriteLine(request);
        }

        /// <summary>An Edit menu command, enabled by what the editor (or on the table page, the table) allows when the menu opens.</summary>
        private void AddCommand(ToolStripMenuItem menu, string text, Action command, Func<bool> can)
        {
            menu.DropDownItems.Add(text, null, delegate
            {
                bool table = !Editor.HasFoucsControl();
                command();
                Report(text + (table ? (Editor.IsVarTableModify() ? " in the table: declarations modified" : " in the table") : string.Empty));
            }).Tag = can;
        }

        /// <summary>
        /// The IDE's find and replace: the next place from the caret (replacing from the start of the selection),
        /// or all places; the search starts in the declaration or the implementation, as chosen.
        /// </summary>
        private void Search(bool replace, bool all)
        {
            int line = -1, col = -1;
            bool declaration = _declaration.Checked;
            // the caret counts only in the part the search starts in
            if (all || Editor.GetCurPos(ref line, ref col, !replace) < 0 || Editor.GetActiveView() != (declaration ? 1 : 2))
                line = col = -1;
            List<SRResult> results = new List<SRResult>();
            int result = Editor.ReplaceSTText(_find.Text, replace ? _replace.Text : null, declaration, line, col, replace, _matchCase.Checked, _wholeWord.Checked, _up.Checked, all, results);
            if (all)
                _results.Items.Clear();
            foreach (SRResult found in results)
            {
                if (all)
                    _results.Items.Add(found);
                Report(Describe(found));
            }
            if (results.Count == 0)
                Report(result == -1 ? "Nothing to find" + (replace ? " or to replace with" : string.Empty) : "Not found: " + _find.Text);
        }

        private static string Describe(SRResult found)
        {
            return found.PouName + (found.Area == 1 ? " declaration" : " implementation") + " Ln " + found.LineNumber + ", Col " + found.ColNumber + ": " + found.MatchText +
                (string.IsNullOrEmpty(found.ReplaceText) ? string.Empty : " -> " + found.ReplaceText);
        }

        /// <summary>
        /// The results window (a found place) and the message window (an error): the place is shown in the editor,
        /// whose jump marks its line; the mark of the jump before is taken away first.
        /// </summary>
        private void GoTo(SRResult found, bool error = false)
        {
            if (found == null)
                return;
            Editor.RemoveLineSegment();
            Editor.JumpLocate(found.Area == 1, error, found.LineNumber, found.ColNumber, found.MatchText.Length);
            Report("Go to " + Describe(found) + (Editor.STEditorRowIndex() > 0 ? ", now at Ln " + Editor.STEditorRowIndex() + ", Col " + Editor.STEditorColIndex() : string.Empty));
        }

        /// <summary>
        /// The variable list as a drag source: once the mouse leaves the list with the button held, the editor
        /// shows where a drop would go; on release the name pressed is inserted there if it is a place in the implementation.
        /// </summary>
        private void Drag(MouseEventArgs e, bool drop)
        {
            string name = _pressed;
            Point at = Cursor.Position;
            if (!drop && e.Button == MouseButtons.Left && name != null && !_variables.ClientRectangle.Contains(e.Location))
            {
                _dragging = true;
                Editor.SetCursorPosOfDrag(at.X, at.Y);
            }
            else if (drop && _dragging)
            {
                _dragging = false;
                if (Editor.isValidInsertDragPos(at.X, at.Y))
                {
                    Editor.InsertTextToImplementCurPos(name);
                    Report("Dropped " + name);
                }
                else
                {
                    Report("No drop here: " + name);
                }
            }
        }

        /// <summary>The caret in the title, and the jump's mark gone after an edit; in monitor mode also the watch list, given again to the monitor tree when it changed.</summary>
        private void UpdateTitle()
        {
            int row = Editor.STEditorRowIndex();
            int col = Editor.STEditorColIndex();
            Text = Pou + (_online ? " (online)" : string.Empty) + (row > 0 ? "   Ln " + row + ", Col " + col : string.Empty);
            // an edit takes the mark of the last jump away, as the next jump does
            if (Editor.EditTextChanged)
            {
                Editor.EditTextChanged = false;
                Editor.RemoveLineSegment();
            }
            if (Monitor != null)
                ShowWatched(false);
        }

        /// <summary>Gives the monitor tree the watch list with the current values: always, or when a variable or value changed.</summary>
        private void ShowWatched(bool always)
        {
            List<ManagedVariableInfo> watched = Watched();
            string shown = string.Join("\n", watched.Select(v => v.Name + " = " + v.InitValue));
            if (always || shown != _shown)
            {
                _shown = shown;
                Monitor.InitData(watched);
            }
        }

        /// <summary>The watch list as the monitor tree takes it, each with its current value.</summary>
        public List<ManagedVariableInfo> Watched()
        {
            List<ManagedVariableInfo> list = new List<ManagedVariableInfo>();
            foreach (MonitorForm.Entry entry in MonitorForm.Variables)
            {
                // the editor names a variable as written in the POU; the watch list shows it by its full name
                string name = VarManager.Resolve(Pou, entry.Name)?.FullName ?? entry.Name;
                string value = Editor.ReadVariableValueAsync(name, entry.DataType, 10, entry.RefFlag);
                ManagedVariableInfo info = new ManagedVariableInfo(name, entry.DataType, string.Empty, value, string.Empty);
                List<ManagedVariableInfo> found = new List<ManagedVariableInfo>();
                info.HasMember = ManageWrapper.getVarListByType(name, entry.DataType, found) > 0;
                info.FullName = info.FullNameAlias = name;
                info.ReadCount = entry.ReadCount;
                info.JinZhi = 10;
                info.RefFlag = entry.RefFlag;
                list.Add(info);
            }
            return list;
        }

        /// <summary>The IDE's write command: each prepared value of the monitor tree goes to the PLC, and the tree shows the values then held.</summary>
        public async void WriteValues()
        {
            await WriteValues(Monitor.MonitorTree.Nodes);
            ShowWatched(true);
        }

        private async System.Threading.Tasks.Task WriteValues(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                await WriteValues(node.Nodes);
                string ready = node.GetValue(Monitor.readyCol)?.ToString();
                if (string.IsNullOrEmpty(ready))
                    continue;
                string name = node.GetValue(Monitor.fullNameAliasCol).ToString();
                int result = await Editor.WriteVariableAsync(name, node.GetValue(Monitor.typeCol).ToString(), ready);
                Report("Write " + name + " := " + ready + (result < 0 ? " refused" : string.Empty));
            }
        }
    }
}
