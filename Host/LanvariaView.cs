/*
 * Builds one window that shows the Lanvaria controls. Run hands the form from CreateForm to the
 * message loop, and CreateForm fills its tab control with the five pages, one Create method per
 * page. Each page method creates its controls and wires their events in closures over its own
 * locals, so the class keeps no fields and the pages share no state. Several handlers print what
 * happened to standard output. Windows opened from buttons get the main window as owner, found
 * through page.FindForm() when the button is clicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Lanvaria.Windows.Forms;
using Lanvaria.Windows.Forms.Edit;
using Lanvaria.Windows.Forms.Edit.Dialogs;
using Lanvaria.Windows.Forms.Tools;
using Lanvaria.Windows.Forms.Tools.XPMenus;
using Lanvaria.WinForms.Controls;

namespace PlcHost
{
    /// <summary>
    /// The library's example: a window with one page per Lanvaria control. The code editor page
    /// shows an EditControl with the ST language of config.xml on Examples/example.st and opens its
    /// configuration dialog; the GroupBar
    /// page shows a GroupBar of three groups; the message-box page shows each box through
    /// MessageBoxAdv.Show; the progress page holds a ProgressBarAdv, a TextBoxExt and an SfForm; the
    /// last page holds the other controls.
    /// </summary>
    public static class LanvariaView
    {
        /// <summary>
        /// The arguments are ignored. Application.Run blocks until the form closes, the using then
        /// disposes it, and the exit code is 0 whatever the user did.
        /// </summary>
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
            // The pages appear in the order they are added, with the code editor first.
            TabControl tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };
            tabs.TabPages.Add(CreateEditorPage());
            tabs.TabPages.Add(CreateGroupBarPage());
            tabs.TabPages.Add(CreateMessageBoxPage());
            tabs.TabPages.Add(CreateProgressPage());
            tabs.TabPages.Add(CreateMorePage());
            form.Controls.Add(tabs);
            return form;
        }

        /// <summary>
        /// The editor page: an EditControl with the ST language on the example file, and a button that opens
        /// the editor's configuration dialog on its configuration and language; OK shows the change in the editor.
        /// </summary>
        public static TabPage CreateEditorPage()
        {
            TabPage page = new TabPage("EditControl") { Name = "editorPage" };
            EditControl editor = CreateEditor();
            Button configure = new Button { Name = "configure", Text = "Configuration...", Dock = DockStyle.Top };
            // page.FindForm() is evaluated at click time, when the page sits in the window, so the
            // dialog opens with the window as its owner; the using disposes the dialog once it
            // closes.
            configure.Click += delegate
            {
                using (frmConfigDialog dialog = new frmConfigDialog(editor.Configurator, editor.Language))
                {
                    dialog.ShowDialog(page.FindForm());
                }
            };
            // The Fill control is added before the Top button; WinForms docks the last added
            // control first, so the button takes the top strip and the editor fills the rest.
            page.Controls.Add(editor);
            page.Controls.Add(configure);
            return page;
        }

        public static EditControl CreateEditor()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            EditControl editor = new EditControl { Dock = DockStyle.Fill, Name = "editor" };
            // The configuration is opened first so that ApplyConfiguration can take the "ST"
            // language from it.
            editor.Configurator.Open(Path.Combine(dir, "config.xml"));
            editor.ApplyConfiguration("ST");
            editor.HighlightCurrentLine = true;
            editor.ShowIndentationGuidelines = true;
            editor.ContextChoiceController.SelectedMode = ContextChoiceSelectionMode.STRICT;
            string example = Path.Combine(dir, "Examples", "example.st");
            // A missing example file leaves the editor empty instead of throwing.
            editor.Text = File.Exists(example) ? File.ReadAllText(example) : string.Empty;
            // This comes after Text is set, so the loaded example is not one of the steps in the
            // undo history.
            editor.ResetUndoInfo();
            // The choice list is rebuilt on every opening: it is cleared first so that items from
            // an earlier opening are not repeated, then each lexem with a non-empty string form is
            // added as a keyword, then the five fixed names are added as variables.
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
            // Add returns the new "PLC" node, so Inputs and Outputs become its children, and
            // ExpandAll shows them from the start.
            devices.Nodes.Add("PLC").Nodes.AddRange(new[] { new TreeNode("Inputs"), new TreeNode("Outputs") });
            devices.ExpandAll();
            TextBox notes = new TextBox { Multiline = true, Text = "Notes on the project." };

            groupBar.GroupBarItems.Add(new GroupBarItem("Programs", programs));
            groupBar.GroupBarItems.Add(new GroupBarItem("Devices", devices));
            groupBar.GroupBarItems.Add(new GroupBarItem("Notes", notes));

            // Starts at Programs, the first group added, and changes only when
            // GroupBarItemSelected fires.
            Label selected = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleLeft, Text = "Selected: Programs" };
            CheckBox stacked = new CheckBox { Name = "stacked", Text = "Stacked", Dock = DockStyle.Top, Height = 30 };
            groupBar.GroupBarItemSelected += delegate
            {
                // SelectedItem is an index into GroupBarItems: clicking the second group gives 1
                // and prints "GroupBar: Selected: Devices".
                selected.Text = "Selected: " + groupBar.GroupBarItems[groupBar.SelectedItem].Text;
                Console.WriteLine("GroupBar: " + selected.Text);
            };
            stacked.CheckedChanged += delegate { groupBar.StackedMode = stacked.Checked; };

            // The group bar, added last, is docked first on the left. The label and then the check
            // box dock at the top of the space that remains, so the label sits above the check
            // box.
            page.Controls.Add(stacked);
            page.Controls.Add(selected);
            page.Controls.Add(groupBar);
            return page;
        }

        /// <summary>
        /// Buttons that show a box of each style through MessageBoxAdv.Show and print the result.
        /// </summary>
        public static TabPage CreateMessageBoxPage()
        {
            TabPage page = new TabPage("Message boxes");
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10) };
            CheckBox details = new CheckBox { Text = "With details", AutoSize = true, Checked = true };
            panel.Controls.Add(details);
            // One button per value of the Style enum, in enum order, after the details check box.
            foreach (MessageBoxAdv.Style style in Enum.GetValues(typeof(MessageBoxAdv.Style)))
            {
                MessageBoxAdv.Style boxStyle = style;
                Button show = new Button { Text = boxStyle.ToString(), AutoSize = true, Name = "show" + boxStyle };
                show.Click += delegate
                {
                    // The style is a static setting, so it is set before each Show to give the box
                    // this button's style; it stays set after the box closes.
                    MessageBoxAdv.MessageBoxStyle = boxStyle;
                    // The details text is included only if the check box is checked at click time.
                    // Button2 makes No the default. The result is printed, for example "<style>:
                    // Cancel".
                    DialogResult result = MessageBoxAdv.Show(page.FindForm(), "Save the changes to the program before closing?",
                        boxStyle + " message box", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2, 0, false, null,
                        details.Checked ? "Program: Main\nChanged networks: 3\nLast saved: never" : null);
                    Console.WriteLine(boxStyle + ": " + result);
                };
                panel.Controls.Add(show);
            }
            page.Controls.Add(panel);
            return page;
        }

        /// <summary>
        /// A ProgressBarAdv that a timer moves from 0 to 200 and over again, a TextBoxExt whose theme
        /// can be chosen, and a button that opens an SfForm.
        /// </summary>
        public static TabPage CreateProgressPage()
        {
            TabPage page = new TabPage("Progress, text box, form");
            ProgressBarAdv progress = new ProgressBarAdv
            {
                Name = "progress", Location = new Point(12, 16), Size = new Size(400, 26), Maximum = 200,
                ProgressStyle = ProgressBarStyles.Gradient, BackgroundStyle = ProgressBarBackgroundStyles.VerticalGradient,
            };
            // 100 ms ticks with a step of 2 up to Maximum 200 take 100 ticks, about 10 seconds,
            // per pass. On the tick after Value reaches 200 it goes back to 0.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate { progress.Value = progress.Value >= progress.Maximum ? 0 : progress.Value + 2; };
            // The timer starts once the page has a handle and is disposed together with the page.
            page.HandleCreated += delegate { timer.Start(); };
            page.Disposed += delegate { timer.Dispose(); };

            TextBoxExt text = new TextBoxExt { Name = "text", Location = new Point(12, 60), Width = 250, Text = "Program Main, network 3" };
            ComboBox theme = new ComboBox { Location = new Point(275, 60), Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
            theme.Items.AddRange(Array.ConvertAll(Enum.GetNames(typeof(TextBoxExt.theme)), n => (object)n));
            // The index is set before the handler is attached, so no theme is applied until the
            // user picks one.
            theme.SelectedIndex = 0;
            // The chosen name is parsed back into the theme enum value.
            theme.SelectedIndexChanged += delegate { text.Theme = (TextBoxExt.theme)Enum.Parse(typeof(TextBoxExt.theme), (string)theme.SelectedItem); };

            Button open = new Button { Name = "openForm", Text = "Open an SfForm", AutoSize = true, Location = new Point(12, 100) };
            // Each click opens a new modeless SfForm; its help button and its closing are printed.
            open.Click += delegate
            {
                SfForm form = new SfForm { Text = "SfForm", Size = new Size(420, 260), StartPosition = FormStartPosition.CenterParent, HelpButton = true };
                form.Controls.Add(new Label { Text = "A form with its own title bar.", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                form.HelpButtonClicked += delegate { Console.WriteLine("SfForm: help"); };
                form.FormClosed += delegate { Console.WriteLine("SfForm: closed"); };
                form.Show(page.FindForm());
            };

            // These controls use fixed locations rather than docking.
            page.Controls.AddRange(new Control[] { progress, text, theme, open });
            return page;
        }

        /// <summary>
        /// An XPToolBar over a TabControlAdv of two TabPageAdv pages: a GroupView, and a PercentTextBox,
        /// a text box with a banner text and ButtonAdv buttons that open a MetroForm and an Office2010Form.
        /// </summary>
        public static TabPage CreateMorePage()
        {
            TabPage page = new TabPage("More controls") { Name = "morePage" };
            // names[i] and image i go together (Information 0, Warning 1, Error 2); the loop uses
            // i as the image index for both the toolbar item and the group view item.
            string[] names = { "Information", "Warning", "Error" };
            ImageList images = new ImageList();
            images.Images.AddRange(new Image[] { SystemIcons.Information.ToBitmap(), SystemIcons.Warning.ToBitmap(), SystemIcons.Error.ToBitmap() });
            XPToolBar toolBar = new XPToolBar { Name = "toolBar", Dock = DockStyle.Top };
            GroupView groupView = new GroupView { Name = "groupView", Dock = DockStyle.Fill, SmallImageList = images };
            for (int i = 0; i < names.Length; i++)
            {
                // A for loop shares i across iterations, so the handler captures this
                // per-iteration copy; capturing names[i] would read i after the loop ends, when it
                // is 3.
                string name = names[i];
                BarItem item = new BarItem { BarName = name, ImageList = images, ImageIndex = i };
                item.Click += delegate { Console.WriteLine("XPToolBar: " + name); };
                toolBar.Bar.Items.Add(item);
                groupView.GroupViewItems.Add(new GroupViewItem(name, i));
            }
            toolBar.SeparatorIndices.Add(2);
            // SelectedItem is used as an index into GroupViewItems to print the chosen item's
            // text.
            groupView.GroupViewItemSelected += delegate { Console.WriteLine("GroupView: " + groupView.GroupViewItems[groupView.SelectedItem].Text); };

            TabControlAdv tabs = new TabControlAdv { Name = "tabsAdv", Dock = DockStyle.Fill };
            TabPageAdv groupPage = new TabPageAdv { Text = "GroupView" };
            TabPageAdv boxPage = new TabPageAdv { Text = "Text boxes, buttons" };
            groupPage.Controls.Add(groupView);
            PercentTextBox percent = new PercentTextBox { Name = "percent", Location = new Point(12, 16), Width = 120, PercentValue = -12.5 };
            TextBox hinted = new TextBox { Name = "hinted", Location = new Point(150, 16), Width = 200 };
            new BannerTextProvider().SetBannerText(hinted, "Type a variable name");
            boxPage.Controls.AddRange(new Control[] { percent, hinted });
            // Each type is created through Activator, so each needs a public parameterless
            // constructor.
            Type[] formTypes = { typeof(MetroForm), typeof(Office2010Form) };
            for (int i = 0; i < formTypes.Length; i++)
            {
                // This is a per-iteration copy for the click handler, for the same reason as name
                // above.
                Type formType = formTypes[i];
                // The buttons sit side by side, at X 12 for the first and 192 for the second.
                ButtonAdv open = new ButtonAdv { Name = "open" + formType.Name, Text = "Open " + formType.Name, AutoSize = true, Location = new Point(12 + 180 * i, 56), Appearance = ButtonAppearance.Metro, MetroColor = Color.SteelBlue, ForeColor = Color.White };
                open.Click += delegate
                {
                    // Each click creates and shows a new modeless window of the button's type,
                    // owned by the main window.
                    Form form = (Form)Activator.CreateInstance(formType);
                    form.Text = formType.Name;
                    form.Size = new Size(360, 220);
                    form.Controls.Add(new Label { Text = formType.Name, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                    form.Show(page.FindForm());
                };
                boxPage.Controls.Add(open);
            }
            tabs.TabPages.AddRange(new TabPage[] { groupPage, boxPage });

            // The tabs are added before the toolbar, so the toolbar docks at the top first and the
            // tabs fill what remains.
            page.Controls.Add(tabs);
            page.Controls.Add(toolBar);
            return page;
        }
    }
}
