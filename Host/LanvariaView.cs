using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit;
using Lanvaria.Windows.Forms.Tools;

namespace PlcHost
{
    /// <summary>
    /// The library's example: a window with one page per Lanvaria control. The code editor page
    /// shows an EditControl with the ST language of config.xml on Examples/example.st; the GroupBar
    /// page shows a GroupBar of three groups.
    /// </summary>
    public static class LanvariaView
    {
        public static int Run(string[] args)
        {
            using (Form form = CreateForm())
            {
                Application.Run(form);
            }
            return 0;
        }

        public static Form CreateForm()
        {
            Form form = new Form { Text = "Lanvaria", ClientSize = new Size(820, 560), StartPosition = FormStartPosition.CenterScreen };
            TabControl tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };
            tabs.TabPages.Add(CreateEditorPage());
            tabs.TabPages.Add(CreateGroupBarPage());
            form.Controls.Add(tabs);
            return form;
        }

        /// <summary>The editor page: an EditControl with the ST language on the example file.</summary>
        public static TabPage CreateEditorPage()
        {
            TabPage page = new TabPage("EditControl") { Name = "editorPage" };
            EditControl editor = CreateEditor();
            page.Controls.Add(editor);
            return page;
        }

        public static EditControl CreateEditor()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            EditControl editor = new EditControl { Dock = DockStyle.Fill, Name = "editor" };
            editor.Configurator.Open(Path.Combine(dir, "config.xml"));
            editor.ApplyConfiguration("ST");
            editor.HighlightCurrentLine = true;
            editor.ShowIndentationGuidelines = true;
            editor.ContextChoiceController.SelectedMode = ContextChoiceSelectionMode.STRICT;
            string example = Path.Combine(dir, "Examples", "example.st");
            editor.Text = File.Exists(example) ? File.ReadAllText(example) : string.Empty;
            editor.ResetUndoInfo();
            editor.ContextChoiceOpen += controller =>
            {
                controller.Items.Clear();
                foreach (object lexem in editor.Language.Lexems)
                {
                    string word = lexem.ToString();
                    if (word.Length > 0)
                    {
                        controller.Items.Add(word, "keyword", null);
                    }
                }
                foreach (string name in new[] { "bStart", "bRunning", "nCount", "rSpeed", "sState" })
                {
                    controller.Items.Add(name, "variable", null);
                }
            };
            return editor;
        }

        /// <summary>
        /// The GroupBar page: three groups, each with its own client control; the selected group
        /// is shown and printed. "Stacked" switches to the stacked view, which can collapse to a
        /// strip.
        /// </summary>
        public static TabPage CreateGroupBarPage()
        {
            TabPage page = new TabPage("GroupBar") { Name = "groupBarPage" };
            GroupBar groupBar = new GroupBar { Name = "groupBar", Dock = DockStyle.Left, Width = 220 };

            ListBox programs = new ListBox();
            programs.Items.AddRange(new object[] { "Main", "Conveyor", "Alarms" });
            TreeView devices = new TreeView();
            devices.Nodes.Add("PLC").Nodes.AddRange(new[] { new TreeNode("Inputs"), new TreeNode("Outputs") });
            devices.ExpandAll();
            TextBox notes = new TextBox { Multiline = true, Text = "Notes on the project." };

            groupBar.GroupBarItems.Add(new GroupBarItem("Programs", programs));
            groupBar.GroupBarItems.Add(new GroupBarItem("Devices", devices));
            groupBar.GroupBarItems.Add(new GroupBarItem("Notes", notes));

            Label selected = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleLeft, Text = "Selected: Programs" };
            CheckBox stacked = new CheckBox { Name = "stacked", Text = "Stacked", Dock = DockStyle.Top, Height = 30 };
            groupBar.GroupBarItemSelected += delegate
            {
                selected.Text = "Selected: " + groupBar.GroupBarItems[groupBar.SelectedItem].Text;
                Console.WriteLine("GroupBar: " + selected.Text);
            };
            stacked.CheckedChanged += delegate { groupBar.StackedMode = stacked.Checked; };

            page.Controls.Add(stacked);
            page.Controls.Add(selected);
            page.Controls.Add(groupBar);
            return page;
        }
    }
}
