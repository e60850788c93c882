/*
 * These tests exercise the variable-table page of the PLC editor against the example project. Each
 * table test builds a shown form through Show and drives the page's toolbar handlers by name
 * through Ui.Call. It then checks the result both in the grid and in the POU model that VarManager
 * returns. The tests share the "PlcIde" collection, so xunit runs them one after another rather
 * than in parallel.
 */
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
            // The target is passed both as the instance and as the sender, with empty event args,
            // as an event on the page would deliver them.
            Ui.Call(target, target.GetType(), handler, target, EventArgs.Empty);
        }

        private static List<string> Names(string pou)
        {
            // Names are read from VarManager rather than from the grid, so assertions see what the
            // page wrote back to the model.
            return VarManager.GetPou(pou).Vars.Select(v => v.Name).ToList();
        }

        /// <summary>A shown form holding the table page of a POU of the example project, as the vartable view opens it.</summary>
        private static Form Show(string pou, out StVarTableDeclarePage page, out DataGridView grid)
        {
            ExampleProject.Load();
            page = new StVarTableDeclarePage();
            page.Init(pou, IntPtr.Zero, ExampleProject.PouTypes[pou]);
            TabControlAdv tabs = new TabControlAdv { Dock = DockStyle.Fill };
            tabs.TabPages.Add(page);
            Form form = new Form();
            form.Controls.Add(tabs);
            form.Show();
            // The page exposes only a window handle for its table, so the grid control is
            // recovered from that handle.
            grid = (DataGridView)Control.FromHandle(page.GetStTableHandle());
            return form;
        }

        [Fact]
        public void TableToolbarInsertsMovesAndDeletesALineOfThePou()
        {
            StVarTableDeclarePage page;
            DataGridView grid;
            using (Show("MAIN", out page, out grid))
            {
                // Column 1 holds the names, as the struct test reads them. Row 1 is "Step", so the
                // added line lands right after it.
                grid.CurrentCell = grid.Rows[1].Cells[1];

                Call(page, "AddRow");
                Assert.Equal(new[] { "Motor1", "Step", "Var", "Temperature" }, Names("MAIN").Take(4));
                // The new "Var" line at index 2 moves below "Temperature", which leaves
                // "Temperature", "Var", "Buffer" from index 2.
                Call(page, "DownRow");
                Assert.Equal(new[] { "Temperature", "Var", "Buffer" }, Names("MAIN").Skip(2).Take(3));
                Assert.Equal("VAR", VarManager.FindVar("MAIN", "Var").Scope);
                Call(page, "DeleteRow");
                Assert.DoesNotContain("Var", Names("MAIN"));
                // Once the added line is deleted, the POU lists its seven original names in their
                // original order.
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
        public void TableOfAStructListsAndWritesItsMembers()
        {
            StVarTableDeclarePage page;
            DataGridView grid;
            using (Show("ST_Axis", out page, out grid))
            {
                Assert.Equal(new[] { "Enable", "Position", "Speed", "Status" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                grid.CurrentCell = grid.Rows[0].Cells[1];
                // Trace: "Var" is added after "Enable" at row 1. DownRow moves it below "Position"
                // to row 2. Row 3 is then "Speed", which DeleteRow removes.
                Call(page, "AddRow");
                Call(page, "DownRow");
                grid.CurrentCell = grid.Rows[3].Cells[1];
                Call(page, "DeleteRow");
                Assert.Equal(new[] { "Enable", "Position", "Var", "Status" }, VarManager.FindType("ST_Axis").Vars.Select(v => v.Name));
                // Editing members must not write a VAR section into the struct's declaration.
                Assert.DoesNotContain("VAR", VarManager.GetDeclaration("ST_Axis"));
            }
        }

        [Fact]
        public void TabControlKeepsThePageWhenSelectingIsCancelled()
        {
            TabControlAdv tabs = new TabControlAdv { Dock = DockStyle.Fill };
            tabs.TabPages.Add(new TabPageAdv { Text = "Table" });
            tabs.TabPages.Add(new TabPageAdv { Text = "Text" });
            bool refuse = true;
            // The change is cancelled only while refuse is set and only for a move to the second
            // page.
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
