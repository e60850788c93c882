using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit;

namespace PlcHost
{
    /// <summary>
    /// The library's example: a window with one page per Lanvaria control. The code editor page
    /// shows an EditControl with the ST language of config.xml on Examples/example.st.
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
    }
}
