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
            AddGroupBarPage(tabs);
        }

        public static int Run(string[] args)
        {
            Application.Run(new LanvariaView());
            return 0;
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
