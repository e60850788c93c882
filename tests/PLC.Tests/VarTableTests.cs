using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Tools;
using PlcHost;
using PlcIde;
using PLCWinForm.STEditor;
using Xunit;

namespace PLC.Tests
{
    [Collection("PlcIde")]
    public class VarTableTests
    {
        private static void Call(object target, string handler)
        {
            Ui.Call(target, target.GetType(), handler, target, EventArgs.Empty);
        }

        private static List<string> Names(string pou)
        {
            return VarManager.GetPou(pou).Vars.Select(v => v.Name).ToList();
        }

        [Fact]
        public void TableToolbarInsertsMovesAndDeletesALineOfThePou()
        {
            ExampleProject.Load();
            StVarTableDeclarePage page = new StVarTableDeclarePage();
            page.Init("MAIN", IntPtr.Zero, ExampleProject.PouTypes["MAIN"]);
            TabControlAdv tabs = new TabControlAdv { Dock = DockStyle.Fill };
            tabs.TabPages.Add(page);
            using (Form form = new Form())
            {
                form.Controls.Add(tabs);
                form.Show();
                DataGridView grid = (DataGridView)Control.FromHandle(page.GetStTableHandle());
                grid.CurrentCell = grid.Rows[1].Cells[1];

                Call(page, "AddRow");
                Assert.Equal(new[] { "Motor1", "Step", "Var", "Temperature" }, Names("MAIN").Take(4));
                Call(page, "DownRow");
                Assert.Equal(new[] { "Temperature", "Var", "Buffer" }, Names("MAIN").Skip(2).Take(3));
                Assert.Equal("VAR", VarManager.FindVar("MAIN", "Var").Scope);
                Call(page, "DeleteRow");
                Assert.DoesNotContain("Var", Names("MAIN"));
                Assert.Equal(new[] { "Motor1", "Step", "Temperature", "Buffer", "pValue", "Message", "i" }, Names("MAIN"));
                Assert.True(page.IsVarChange());

                // The timer's tick enables only what the table allows: the first line cannot move up.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                Call(page, "Timer_Tick");
                Assert.False(page.ToolStrip.Bar.Items[1].Enabled);
                Assert.True(page.ToolStrip.Bar.Items[2].Enabled);
            }
        }

        [Fact]
        public void TabControlKeepsThePageWhenSelectingIsCancelled()
        {
            TabControlAdv tabs = new TabControlAdv { Dock = DockStyle.Fill };
            tabs.TabPages.Add(new TabPageAdv { Text = "Table" });
            tabs.TabPages.Add(new TabPageAdv { Text = "Text" });
            bool refuse = true;
            tabs.SelectedIndexChanging += (s, e) => e.Cancel = refuse && e.NewSelectedIndex == 1;
            using (Form form = new Form())
            {
                form.Controls.Add(tabs);
                form.Show();
                tabs.SelectedIndex = 1;
                Assert.Equal(0, tabs.SelectedIndex);
                refuse = false;
                tabs.SelectedIndex = 1;
                Assert.Equal(1, tabs.SelectedIndex);
            }
        }
    }
}
