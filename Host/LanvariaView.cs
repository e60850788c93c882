using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Windows.Forms;
using Lanvaria.Windows.Forms.Tools;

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
            AddMessageBoxPage(tabs);
            AddGroupBarPage(tabs);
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
    }
}
