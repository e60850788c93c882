/*
 * Drives an StView as the IDE's windows do. It uses the Edit menu, the find, replace and find-all
 * panel, the go-to-error box, the variable list dragged onto the editor, the status line, the
 * panes shown for each POU kind, and the watch list against a simulated PLC. Views come from
 * StEditorTests helpers. Each test checks the editor's text and positions, the variable manager,
 * or the last entry of view.Requests. Ui.Field reaches private fields, and Ui.Call, Ui.Type and
 * Ui.Wait simulate input while the message loop runs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using PlcHost;
using PlcIde;
using PLCWinForm.STEditor;
using Xunit;

namespace PLC.Tests
{
    /// <summary>What the st view offers around the editor, as the IDE's own windows call into it.</summary>
    [Collection("PlcIde")]
    public class StViewTests
    {
        /// <summary>Opens the Edit menu (which enables each command by the editor's Can...) and clicks a command.</summary>
        private static void Edit(StView view, string command)
        {
            // Single throws unless exactly one top-level item is named Edit, and likewise for the
            // command below it.
            ToolStripMenuItem edit = (ToolStripMenuItem)view.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Edit");
            edit.ShowDropDown();
            edit.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == command).PerformClick();
            // The drop-down is closed after each command, so the next call opens it again and the
            // commands are enabled afresh.
            edit.HideDropDown();
        }

        /// <summary>
        /// Single fails the test if no button, or more than one, carries the given text.
        /// </summary>
        private static void Click(StView view, string button) => Ui.All(view).OfType<Button>().Single(b => b.Text == button).PerformClick();

        [Fact]
        public void EditMenuCutsAndUndoesInTheEditorAndCopiesCutsAndPastesTableRows()
        {
            using (StView view = StEditorTests.Open())
            {
                StEditor impl = StEditorTests.Impl(view);
                // Edit commands act on whichever part has focus, so the test waits until the
                // editor reports focus before cutting.
                impl.Focus();
                Ui.Wait(() => view.Editor.HasFoucsControl());
                impl.SetSelection(1, 12, 10, 12);
                Edit(view, "Cut");
                Assert.Equal("[0] := StatusWord;", impl.GetLineText(12));
                Edit(view, "Undo");
                Assert.Equal("Registers[0] := StatusWord;", impl.GetLineText(12));

                // The focus then moves to the declaration table, on the Name cell of row 1, and
                // the wait confirms the editor no longer holds it.
                view.Editor.FocusedDeclarTable = true;
                DataGridView table = (DataGridView)Control.FromHandle(view.Editor.TableHwnd);
                table.CurrentCell = table.Rows[1].Cells["Name"];
                table.Focus();
                Ui.Wait(() => !view.Editor.HasFoucsControl());
                Edit(view, "Copy");
                Edit(view, "Paste");
                // Pasting the copied row is expected to add Step1 with the same initial value "0"
                // and comment.
                Assert.Equal(("0", "sequence step"), (VarManager.FindVar("MAIN", "Step1")?.Init, VarManager.FindVar("MAIN", "Step1")?.Comment));
                Edit(view, "Cut");
                // Cut then removes the pasted Step1 and leaves the original Step in place.
                Assert.Null(VarManager.FindVar("MAIN", "Step1"));
                Assert.NotNull(VarManager.FindVar("MAIN", "Step"));
                // The table change is reported as a request, which becomes the last entry.
                Assert.Equal("Cut in the table: declarations modified", view.Requests.Last());
            }
        }

        [Fact]
        public void FindNextReplaceFindAllAndGoToAFoundPlace()
        {
            using (StView view = StEditorTests.Open())
            {
                Ui.Field<TextBox>(view, "_find").Text = "Step";
                Click(view, "Find next");
                Click(view, "Find next");
                Assert.Equal("MAIN implementation Ln 3, Col 10: Step", view.Requests.Last());
                Ui.Field<TextBox>(view, "_replace").Text = "Stage";
                // Replace rewrites only that found match, leaving the Step at column 2.
                Click(view, "Replace");
                Assert.Equal("\tStep := Stage + 1;", StEditorTests.Impl(view).GetLineText(3));

                // Ticking the box widens Find all to the declaration. The lowercase "step" in the
                // results shows that the search ignores case.
                Ui.Field<CheckBox>(view, "_declaration").Checked = true;
                Click(view, "Find all");
                ListBox results = Ui.Field<ListBox>(view, "_results");
                Assert.Equal(new[] { "MAIN declaration Ln 4, Col 2: Step", "MAIN declaration Ln 4, Col 31: step", "MAIN implementation Ln 3, Col 2: Step", "MAIN implementation Ln 6, Col 15: Step" },
                    results.Items.Cast<object>().Select(results.GetItemText));
                // Index 3 is "Ln 6, Col 15". Double-clicking it moves the caret there, and
                // CurrentPosition holds column first: (15, 6).
                results.SelectedIndex = 3;
                Ui.Call(results, typeof(Control), "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(new Point(15, 6), StEditorTests.Impl(view).CurrentPosition);

                Ui.Field<TextBox>(view, "_find").Text = "Stepp";
                Click(view, "Find next");
                // A term with no match only produces a Not found request.
                Assert.Equal("Not found: Stepp", view.Requests.Last());
            }
        }

        [Fact]
        public void GoToErrorMarksItsLineUntilTheNextJumpOrEdit()
        {
            using (StView view = StEditorTests.Open())
            {
                StEditor impl = StEditorTests.Impl(view);
                Ui.Field<TextBox>(view, "_line").Text = "6, 5";
                Click(view, "Go to error");
                Assert.Equal(new Point(5, 6), impl.CurrentPosition);
                Assert.Equal(6, impl.LineSegments.Single().StartPoint.Y);
                // a line past the end goes to the last line, and the mark goes with it
                Ui.Field<TextBox>(view, "_line").Text = "99";
                Click(view, "Go to error");
                Assert.Equal(impl.PhysicalLineCount, impl.LineSegments.Single().StartPoint.Y);
                // an edit takes it away
                Ui.Type(impl.edtCode, "X");
                // The mark is removed asynchronously after typing, so the test pumps messages
                // until it is gone.
                Ui.Wait(() => impl.LineSegments.Count == 0);
                Assert.Empty(impl.LineSegments);
            }
        }

        [Fact]
        public void TheVariablePressedInTheListIsDroppedInTheImplementationOnly()
        {
            using (StView view = StEditorTests.Open())
            {
                ListBox variables = Ui.Field<ListBox>(view, "_variables");
                // Drag moves the real pointer over the target and waits up to 500 ms for it to be
                // inside. It then presses on the named item and moves and releases at the
                // pointer's place in the list's coordinates, so the drop lands wherever the
                // pointer is.
                void Drag(string name, Control over, Point at)
                {
                    Cursor.Position = over.PointToScreen(at);
                    Ui.Wait(() => over.RectangleToScreen(over.ClientRectangle).Contains(Cursor.Position), 500);
                    Point p = variables.GetItemRectangle(variables.Items.IndexOf(name)).Location;
                    Ui.Call(variables, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X + 2, p.Y + 2, 0));
                    // under Mono the selection follows the pointer while the button is held
                    variables.SelectedIndex = variables.Items.Count - 1;
                    p = variables.PointToClient(Cursor.Position);
                    Ui.Call(variables, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
                    Ui.Call(variables, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                }
                StEditor impl = StEditorTests.Impl(view);
                Drag("GVL.Counter", impl.edtCode, new Point(impl.edtCode.TextDrawOffset + 1, (int)((RenderedLine)impl.GetLine(11)).Y + 3));
                Assert.Equal("GVL.CounterDone := Motor1.Running;", impl.GetLineText(11));
                Assert.Equal("Dropped GVL.Counter", view.Requests.Last());
                // below the last line: at the end of the code
                Drag("Temperature", impl.edtCode, new Point(impl.edtCode.TextDrawOffset + 40, impl.edtCode.ClientSize.Height - 30));
                Assert.Equal("Temperature", impl.GetLineText(impl.PhysicalLineCount));

                // The declaration text is saved before the drag, to show that a drop on the
                // declaration pane leaves it unchanged.
                string declarations = view.Editor.VarCode;
                Drag("Step", StEditorTests.Decl(view), new Point(40, 10));
                Assert.Equal("No drop here: Step", view.Requests.Last());
                Assert.Equal(declarations, view.Editor.VarCode);
            }
        }

        [Fact]
        public void TheStatusLineShowsTheFirstLineOfAReportOfSeveral()
        {
            using (StView view = StEditorTests.Open())
            {
                StEditor impl = StEditorTests.Impl(view);
                // With every line selected, Go to Definition produces a report of several lines.
                // Its last line is the end of the selection, and the status label shows only its
                // first line.
                impl.SelectAll();
                impl.edtCode.BuildContextMenu().Items.Cast<ToolStripItem>().Single(i => i.Text == "Go to Definition").PerformClick();
                Assert.EndsWith("Registers[0] := StatusWord;", view.Requests.Last().TrimEnd());
                Assert.Equal("Jump to variable: IF Start AND NOT Stop AND NOT %IX0.0 THEN", Ui.Field<ToolStripStatusLabel>(view, "_status").Text);
            }
        }

        [Fact]
        public void TheGlobalListAndTypesShowNoImplementation()
        {
            // The global list GVL and the type ST_Axis must have the implementation panel
            // collapsed; only FB_Motor shows it.
            foreach (var (pou, shown) in new[] { ("GVL", false), ("ST_Axis", false), ("FB_Motor", true) })
                using (StView view = StEditorTests.Show(pou, false))
                {
                    // PouType stays below zero until the view has loaded the POU, so the panel
                    // state is read only after that.
                    Ui.Wait(() => view.Editor.PouType >= 0);
                    Assert.Equal(!shown, view.Editor.Controls.OfType<SplitContainer>().Single().Panel2Collapsed);
                }
        }

        [Fact]
        public void WatchListShowsAWrittenValueAndTheMembersCurrentValues()
        {
            // The finally leaves monitor mode and takes the simulated PLC offline, so the tests
            // that follow start offline.
            using (StView view = StEditorTests.Open(true))
            {
                try
                {
                    // Buffer[2] is given 7 in the simulated PLC before it is watched, so the
                    // expanded member must show that value.
                    SimulatedPlc.SetValue("MAIN.Buffer[2]", "7");
                    StEditor impl = StEditorTests.Impl(view);
                    foreach (Point at in new[] { new Point(3, 3), new Point(3, 6) })
                    {
                        impl.CurrentPosition = at;
                        impl.edtCode.BuildContextMenu().Items.Cast<ToolStripItem>().Single(i => i.Text == "Add to Monitor").PerformClick();
                    }
                    StMonitor monitor = view.Monitor;
                    // Node searches only the top-level nodes by the variable column and returns
                    // null when none matches.
                    TreeListNode Node(string name) => monitor.MonitorTree.Nodes.SingleOrDefault(n => (string)n.GetValue(monitor.varCol) == name);
                    Ui.Wait(() => Node("MAIN.Buffer") != null);

                    // The ready column holds the value to write. After WriteValues, the monitor
                    // column must read 17 back from the PLC.
                    Node("MAIN.Step").SetValue(monitor.readyCol, "17");
                    view.WriteValues();
                    Ui.Wait(() => (string)Node("MAIN.Step")?.GetValue(monitor.monitorCol) == "17");
                    Assert.Equal("17", Node("MAIN.Step").GetValue(monitor.monitorCol));

                    // Expanded is set through its non-public setter, so that Buffer's member nodes
                    // are created.
                    typeof(TreeListNode).GetProperty("Expanded", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Node("MAIN.Buffer"), true);
                    Assert.Equal("7", Node("MAIN.Buffer").Nodes.Single(n => (string)n.GetValue(monitor.varCol) == "Buffer[2]").GetValue(monitor.monitorCol));
                }
                finally
                {
                    // Monitor mode is switched off before the PLC goes offline.
                    view.Editor.MonitorMode(false);
                    SimulatedPlc.GoOnline(false);
                }
            }
        }
    }
}
