using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Windows.Forms;
using Lanvaria.Windows.Forms.Tools;
using Lanvaria.WinForms.Controls;

namespace PlcHost
{
    /// <summary>
    /// The library's short example: one tab page per Lanvaria control or group of controls.
    /// </summary>
    public class LanvariaView : Form
    {
        private readonly TabControl tabs = new TabControl();

        public LanvariaView()
        {
            Text = "Lanvaria";
            ClientSize = new Size(640, 420);
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);
            AddGroupBarPage(tabs);
            AddMessageBoxPage(tabs);
            AddProgressPage(tabs);
        }

        public static int Run(string[] args)
        {
            Application.Run(new LanvariaView());
            return 0;
        }

        /// <summary>
        /// Buttons that show a box of each style through MessageBoxAdv.Show and print the result.
        /// </summary>
        private static void AddMessageBoxPage(TabControl tabs)
        {
            TabPage page = new TabPage("Message boxes");
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10) };
            CheckBox details = new CheckBox { Text = "With details", AutoSize = true, Checked = true };
            panel.Controls.Add(details);
            foreach (MessageBoxAdv.Style style in Enum.GetValues(typeof(MessageBoxAdv.Style)))
            {
                MessageBoxAdv.Style boxStyle = style;
                Button show = new Button { Text = boxStyle.ToString(), AutoSize = true, Name = "show" + boxStyle };
                show.Click += delegate
                {
                    MessageBoxAdv.MessageBoxStyle = boxStyle;
                    DialogResult result = MessageBoxAdv.Show(page.FindForm(), "Save the changes to the program before closing?",
                        boxStyle + " message box", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2, 0, false, null,
                        details.Checked ? "Program: Main\nChanged networks: 3\nLast saved: never" : null);
                    Console.WriteLine(boxStyle + ": " + result);
                };
                panel.Controls.Add(show);
            }
            page.Controls.Add(panel);
            tabs.TabPages.Add(page);
        }

        /// <summary>
        /// A GroupBar of three groups, each with its own client control; the selected group is
        /// printed. "Stacked" switches to the stacked view, which can collapse to a strip.
        /// </summary>
        private static void AddGroupBarPage(TabControl tabs)
        {
            TabPage page = new TabPage("GroupBar");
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
            tabs.TabPages.Add(page);
        }

        /// <summary>
        /// A ProgressBarAdv that a timer moves from 0 to 200 and over again, a TextBoxExt whose theme
        /// can be chosen, and a button that opens an SfForm.
        /// </summary>
        private static void AddProgressPage(TabControl tabs)
        {
            TabPage page = new TabPage("Progress, text box, form");
            ProgressBarAdv progress = new ProgressBarAdv
            {
                Name = "progress", Location = new Point(12, 16), Size = new Size(400, 26), Maximum = 200,
                ProgressStyle = ProgressBarStyles.Gradient, BackgroundStyle = ProgressBarBackgroundStyles.VerticalGradient,
            };
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate { progress.Value = progress.Value >= progress.Maximum ? 0 : progress.Value + 2; };
            page.HandleCreated += delegate { timer.Start(); };
            page.Disposed += delegate { timer.Dispose(); };

            TextBoxExt text = new TextBoxExt { Name = "text", Location = new Point(12, 60), Width = 250, Text = "Program Main, network 3" };
            ComboBox theme = new ComboBox { Location = new Point(275, 60), Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
            theme.Items.AddRange(Array.ConvertAll(Enum.GetNames(typeof(TextBoxExt.theme)), n => (object)n));
            theme.SelectedIndex = 0;
            theme.SelectedIndexChanged += delegate { text.Theme = (TextBoxExt.theme)Enum.Parse(typeof(TextBoxExt.theme), (string)theme.SelectedItem); };

            Button open = new Button { Name = "openForm", Text = "Open an SfForm", AutoSize = true, Location = new Point(12, 100) };
            open.Click += delegate
            {
                SfForm form = new SfForm { Text = "SfForm", Size = new Size(420, 260), StartPosition = FormStartPosition.CenterParent, HelpButton = true };
                form.Controls.Add(new Label { Text = "A form with its own title bar.", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                form.HelpButtonClicked += delegate { Console.WriteLine("SfForm: help"); };
                form.FormClosed += delegate { Console.WriteLine("SfForm: closed"); };
                form.Show(page.FindForm());
            };

            page.Controls.AddRange(new Control[] { progress, text, theme, open });
            tabs.TabPages.Add(page);
        }
    }
}
