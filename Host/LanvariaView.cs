using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Windows.Forms;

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
    }
}
