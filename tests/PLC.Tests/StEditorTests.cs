/*
 * Drives the structured-text editor the way the IDE does, through an StView opened on MAIN of the
 * example project, and checks colouring, completion, templates, tooltips, editing commands,
 * search, folding and the monitor. Open reloads the project, shows the view and waits until both
 * of its editors are ready. Impl and Decl pick out the implementation and declaration editors, and
 * Lexem, At and Hover turn a word of a line into pixels or a tooltip. Monitor tests go online with
 * SimulatedPlc and always switch the monitor off and go offline in finally. The shared "PlcIde"
 * collection keeps xUnit from running these tests in parallel with others of that collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;
using PlcBridge;
using PlcHost;
using PlcIde;
using PLCWinForm.Base;
using PLCWinForm.STEditor;
using Xunit;

namespace PLC.Tests
{
    /// <summary>The ST editor as the IDE drives it: the st view's STEditorControl on a POU of the example project.</summary>
    [Collection("PlcIde")]
    public class StEditorTests
    {
        /// <summary>
        /// Runs once before any test of the class and loads the English texts, so that menu
        /// captions such as "Go to Definition" and message ids such as STR_36005 resolve to the
        /// English strings the asserts compare against.
        /// </summary>
        static StEditorTests()
        {
            Languange.SwitchLanguange(AppDomain.CurrentDomain.BaseDirectory + "/Language/LANVARIA/English.xml");
        }

        /// <summary>
        /// With monitor true the view opens in monitor mode. It returns only once the
        /// implementation holds MAIN's code and the declaration's highlighting knows the project
        /// names, so no test has to wait for either.
        /// </summary>
        internal static StView Open(bool monitor = false)
        {
            StView view = Show("MAIN", monitor);
            Ui.Wait(() => Impl(view).Text.StartsWith("IF Start"));
            // the project's names reach the highlighting from a worker task
            Ui.Wait(() => Format(Decl(view), 3, 11) == FormatType.STRUCT, 15000);
            return view;
        }

        /// <summary>Shows the st view on a POU of the example project, freshly loaded.</summary>
        internal static StView Show(string pou, bool monitor)
        {
            // The editors post to the UI thread's forms context. Mono's delivers through one control made on the
            // thread that first needed it, maybe an earlier test's; this thread gets it, as the program's UI thread has.
            FieldInfo marshal = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            // GetField returns null where the runtime has no such private static field, and then
            // nothing is changed.
            if (marshal != null)
            {
                // CreateControl gives the control its handle on this thread, so work posted
                // through it runs on the test thread that pumps the UI.
                Control here = new Control();
                here.CreateControl();
                marshal.SetValue(null, here);
            }
            // Each test starts from the same project text, which is why the comment test can
            // compare against ExampleProject.Implementations and why earlier renames or
            // declarations do not leak in.
            ExampleProject.Load();
            StView view = new StView(pou, monitor);
            view.Show();
            return view;
        }

        /// <summary>
        /// The implementation editor is the StEditor that does not sit on a StVarCodeDeclarePage.
        /// First throws if the view has not built it.
        /// </summary>
        internal static StEditor Impl(StView view) => Ui.All(view.Editor).OfType<StEditor>().First(e => !(e.Parent is StVarCodeDeclarePage));

        internal static StEditor Decl(StView view) => Ui.All(view.Editor).OfType<StEditor>().First(e => e.Parent is StVarCodeDeclarePage);

        /// <summary>
        /// Lines and columns are 1-based, as the tests use them. Either null-conditional gives null
        /// when the line or a lexem at that column is missing, so the wait in Open keeps polling
        /// instead of throwing.
        /// </summary>
        private static FormatType? Format(StEditor editor, int line, int column) => editor.GetLine(line)?.FindLexemByColumn(column)?.Format;

        /// <summary>
        /// Matches the lexem's text exactly, and First throws when the line has no such lexem. The
        /// cast assumes the line has been rendered.
        /// </summary>
        private static RenderedLexem Lexem(StEditor editor, int line, string text) =>
            ((RenderedLine)editor.GetLine(line)).LineLexems.Cast<RenderedLexem>().First(l => l.Text == text);

        [Fact]
        public void EditingColoursKeywordsAndProjectNames()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                Assert.Equal(FormatType.KeyWord, Format(impl, 1, 1));
                Assert.Equal(FormatType.INSTANCET, Format(Decl(view), 1, 9));
                impl.CurrentPosition = new Point(1, 13);
                Ui.Type(impl.edtCode, "WHILE FB_Motor");
                Assert.Equal("WHILE FB_Motor", impl.GetLineText(13));
                Assert.Equal(FormatType.KeyWord, Format(impl, 13, 1));
                // "WHILE " takes 6 characters, so column 7 is the start of FB_Motor, which the
                // editor colours as a project type as soon as it is typed.
                Assert.Equal(FormatType.STRUCT, Format(impl, 13, 7));
            }
        }

        [Fact]
        public void AutocompleteOffersADeclaredVariableThenItsMembers()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                impl.CurrentPosition = new Point(1, 13);
                Ui.Type(impl.edtCode, "Moto");
                IContextChoiceController choice = impl.ContextChoiceController;
                // Typing a prefix opens the choice list by itself, and the declared Motor1 is the
                // selected entry for "Moto".
                Assert.True(choice.IsVisible);
                Assert.Equal("Motor1", choice.SelectedItem.Text);
                Ui.Key(impl.edtCode, Keys.Enter);
                // The dot after an instance reopens the list, now with that instance's members.
                // The final line shows that Enter inserted each choice and added no line break.
                Ui.Type(impl.edtCode, ".");
                Assert.True(choice.IsVisible);
                Ui.Type(impl.edtCode, "Runn");
                Assert.Equal("Running", choice.SelectedItem.Text);
                Ui.Key(impl.edtCode, Keys.Enter);
                Assert.Equal("Motor1.Running", impl.GetLineText(13));
            }
        }

        [Fact]
        public void ADotInTheDeclarationLeavesCompletionWorkingOnTheNextLine()
        {
            using (StView view = Open())
            {
                StEditor decl = Decl(view);
                decl.CurrentPosition = new Point(1, 13);
                Ui.Type(decl.edtCode, "x.");
                Ui.Key(decl.edtCode, Keys.Escape);
                Ui.Key(decl.edtCode, Keys.Enter);
                Ui.Type(decl.edtCode, "VAR_TE");
                IContextChoiceController choice = decl.ContextChoiceController;
                Assert.True(choice.IsVisible);
                Assert.Equal("VAR_TEMP", choice.SelectedItem.Text);
            }
        }

        [Fact]
        public void TypingAfterAKeywordTemplateLandsAtItsMark()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                impl.CurrentPosition = new Point(1, 13);
                Ui.Type(impl.edtCode, "FO");
                // Enter on the FOR choice inserts a template, and the following "k" is typed at
                // the template's mark, the loop variable's place.
                Ui.Key(impl.edtCode, Keys.Enter);
                Ui.Type(impl.edtCode, "k");
                Assert.Equal("FOR k := 0 TO 10 DO", impl.GetLineText(13));
                StEditor decl = Decl(view);
                decl.CurrentPosition = new Point(1, 13);
                Ui.Type(decl.edtCode, "VAR_TE");
                Ui.Key(decl.edtCode, Keys.Enter);
                Ui.Type(decl.edtCode, "x");
                Assert.Equal(new[] { "VAR_TEMP", "\tx", "END_VAR" }, new[] { 13, 14, 15 }.Select(decl.GetLineText));
            }
        }

        /// <summary>The point dx pixels into a lexem of a line, in the editing surface.</summary>
        private static Point At(StEditor editor, int line, string text, int dx) =>
            new Point(editor.edtCode.TextDrawOffset + (int)Lexem(editor, line, text).XOffset + dx, (int)((RenderedLine)editor.GetLine(line)).Y + 3);

        /// <summary>The tooltip the editor gives for a point dx pixels into a lexem of a line.</summary>
        private static string Hover(StEditor impl, int line, string text, int dx)
        {
            // At adds the lexem's X offset and dx to the text's draw offset, and puts Y 3 pixels
            // below the line's top, so the point falls inside the word rather than on its edge.
            Point at = At(impl, line, text, dx);
            UpdateTooltipEventArgs args = new UpdateTooltipEventArgs(at.X, at.Y);
            // Takes the private delegate behind the editor's tooltip event and invokes it
            // directly, as a hover would. Its handlers then write the tooltip into args.Text.
            var raise = (MulticastDelegate)typeof(StreamEditControl).GetField("UpdateContextToolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(impl.edtCode);
            raise.DynamicInvoke(impl.edtCode, args);
            return args.Text;
        }

        [Fact]
        public void HoverShowsTheTypeAndCommentOfAVariable()
        {
            using (StView view = Open())
            {
                string text = Hover(Impl(view), 3, "Step", 3);
                Assert.StartsWith("VAR Step : INT", text);
                Assert.Contains("sequence step", text);
            }
        }

        [Fact]
        public void ATooltipOverTheOtherPartLeavesTheKeysWhereTheyWere()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view), decl = Decl(view);
                // Focus stays in the implementation while the pointer moves over the declaration.
                // The test checks that the tooltip does not take the keyboard away.
                impl.edtCode.Focus();
                Ui.Wait(() => impl.edtCode.Focused);
                Cursor.Position = decl.edtCode.PointToScreen(At(decl, 4, "Step", 3));
                // The hover is raised only after the pointer is reported inside the declaration
                // editor, because the editor takes the position from the real pointer.
                Ui.Wait(() => decl.edtCode.RectangleToScreen(decl.edtCode.ClientRectangle).Contains(Cursor.Position), 500);
                // Calls the private hover-timer handler directly instead of waiting for the timer
                // to fire.
                Ui.Call(decl.edtCode, typeof(StreamEditControl), "OnHoverTimer", decl.edtCode, EventArgs.Empty);
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "ToolTipWindow" && f.Visible);
                // A condition that never holds turns this into a pause of the whole limit, which
                // gives the tooltip time to take focus if it were going to.
                Ui.Wait(() => false, 300);
                Assert.True(impl.edtCode.Focused);
            }
        }

        [Fact]
        public void AOneLetterNameOrALastLetterIsFoundAtTheCaretAndUnderThePointer()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                // Two pixels into the one-letter name i are enough to find it under the pointer.
                Assert.StartsWith("VAR_TEMP i : INT", Hover(impl, 5, "i", 2));
                foreach (Point caret in new[] { new Point(5, 5), new Point(5, 3) })
                {
                    impl.CurrentPosition = caret;
                    impl.edtCode.BuildContextMenu().Items.Cast<ToolStripItem>().Single(i => i.Text == "Go to Definition").PerformClick();
                }
                // Skip keeps the last two requests, in click order: the name i, then Step.
                Assert.Equal(new[] { "Jump to variable: i", "Jump to variable: Step" }, view.Requests.Skip(view.Requests.Count - 2));
            }
        }

        [Fact]
        public void CtrlKCommentsAndCtrlUUncommentsTheSelectedLines()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                impl.SetSelection(1, 2, 3, 3);
                Ui.Key(impl.edtCode, Keys.Control | Keys.K);
                // The "//" goes before each line's leading tab rather than after it.
                Assert.Equal("//\tMotor1(Run := TRUE, SetSpeed := Axis1.Speed);", impl.GetLineText(2));
                Assert.Equal("//\tStep := Step + 1;", impl.GetLineText(3));
                impl.SetSelection(1, 2, 3, 3);
                Ui.Key(impl.edtCode, Keys.Control | Keys.U);
                Assert.Equal("\tStep := Step + 1;", impl.GetLineText(3));
                // After Ctrl+U the whole implementation must equal the project's MAIN text again.
                // Trailing newlines are trimmed and carriage returns dropped on both sides, so
                // only real content differences fail.
                Assert.Equal(ExampleProject.Implementations["MAIN"].TrimEnd('\r', '\n').Replace("\r", ""), view.Editor.TextCode.Replace("\r", ""));
            }
        }

        [Fact]
        public void FindAllThenReplaceAll()
        {
            using (StView view = Open())
            {
                List<SRResult> results = new List<SRResult>();
                // A null replacement only searches. It returns 0 and fills results, here with
                // three hits.
                Assert.Equal(0, view.Editor.ReplaceSTText("step", null, false, -1, -1, false, false, true, false, true, results));
                // Each hit is (area, line, column), and all of them are in area 2. On "\tStep :=
                // Step + 1;" the first Step starts at column 2 after the tab, and the second at
                // column 10, because "\tStep := " is 9 characters.
                Assert.Equal(new[] { (2, 3, 2), (2, 3, 10), (2, 6, 15) }, results.Select(r => (r.Area, r.LineNumber, r.ColNumber)));

                results.Clear();
                // With a replacement text, every hit found is rewritten. The results still list
                // all 3, and no "Step" is left in the code.
                Assert.Equal(0, view.Editor.ReplaceSTText("Step", "Stage", false, -1, -1, true, true, true, false, true, results));
                Assert.Equal(3, results.Count);
                Assert.DoesNotContain("Step", view.Editor.TextCode);
                Assert.Contains("\tStage := Stage + 1;", view.Editor.TextCode);
                // An empty search text is refused with -1.
                Assert.Equal(-1, view.Editor.ReplaceSTText(string.Empty, "x", false, -1, -1, true, true, true, false, true, results));
            }
        }

        [Fact]
        public void UndoRedoCutCopyPasteThroughTheControl()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                impl.Focus();
                // The edit commands below are sent through view.Editor, so the test first waits
                // until the editor reports that it holds focus.
                Ui.Wait(() => view.Editor.HasFoucsControl());
                impl.SetSelection(1, 12, 10, 12);
                view.Editor.Cut();
                Assert.Equal("[0] := StatusWord;", impl.GetLineText(12));
                Assert.True(view.Editor.CanUndo());
                view.Editor.Undo();
                Assert.Equal("Registers[0] := StatusWord;", impl.GetLineText(12));
                view.Editor.Redo();
                Assert.Equal("[0] := StatusWord;", impl.GetLineText(12));
                impl.CurrentPosition = new Point(1, 11);
                Assert.True(view.Editor.CanPaste());
                view.Editor.Paste();
                Assert.Equal("RegistersDone := Motor1.Running;", impl.GetLineText(11));
                impl.SetSelection(1, 11, 10, 11);
                view.Editor.Copy();
                impl.CurrentPosition = new Point(1, 12);
                view.Editor.Paste();
                Assert.Equal("Registers[0] := StatusWord;", impl.GetLineText(12));
            }
        }

        [Fact]
        public void ReplaceGlobalVarAddsAndRemovesTheGvlPrefix()
        {
            using (StView view = Open())
            {
                string line = "IF Start AND NOT Stop AND NOT %IX0.0 THEN";
                view.Editor.ReplaceGlobalVar(new List<string> { "Start", "Stop" }, 1, ref line, false);
                Assert.Equal("IF GVL.Start AND NOT GVL.Stop AND NOT %IX0.0 THEN", line);
                Assert.Equal(line, Impl(view).GetLineText(1));
                // With true, the prefix is taken off the listed names only, so GVL.Start keeps its
                // prefix.
                view.Editor.ReplaceGlobalVar(new List<string> { "Stop" }, 1, ref line, true);
                Assert.Equal("IF GVL.Start AND NOT Stop AND NOT %IX0.0 THEN", Impl(view).GetLineText(1));
                // An empty name list returns -1.
                Assert.Equal(-1, view.Editor.ReplaceGlobalVar(new List<string>(), 1, ref line, false));
            }
        }

        [Fact]
        public void JumpLocatePutsTheCaretAtALineAndColumn()
        {
            using (StView view = Open())
            {
                // The first argument false targets the implementation. The row 6 and column 5 come
                // back as the caret Point(5, 6) and as STEditorRowIndex/ColIndex.
                view.Editor.JumpLocate(false, true, 6, 5);
                Assert.Equal(new Point(5, 6), Impl(view).CurrentPosition);
                Assert.Equal((6, 5), (view.Editor.STEditorRowIndex(), view.Editor.STEditorColIndex()));
                // a row past the end goes to the end of the last line
                view.Editor.JumpLocate(true, true, 99, 1);
                StEditor decl = Decl(view);
                // The end of the last line is column length + 1, one past its last character.
                Assert.Equal(new Point(decl.GetLineText(decl.PhysicalLineCount).Length + 1, decl.PhysicalLineCount), decl.CurrentPosition);
            }
        }

        [Fact]
        public void AnErrorJumpUnderlinesItsLineInRedUntilRemoveLineSegment()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                RenderedLine line = (RenderedLine)impl.GetLine(6);
                Func<int> red = () =>
                {
                    using (Bitmap bitmap = new Bitmap(impl.edtCode.Width, impl.edtCode.Height))
                    {
                        impl.edtCode.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                        return Enumerable.Range(0, bitmap.Width).Count(x => Enumerable.Range((int)line.Y, (int)line.Height).Any(y => bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()));
                    }
                };
                view.Editor.JumpLocate(false, true, 6, 5);
                // More than 50 red columns shows the jumped-to line is underlined across a
                // stretch, not marked by a stray pixel.
                Assert.True(red() > 50);
                view.Editor.RemoveLineSegment();
                Assert.Equal(0, red());
            }
        }

        [Fact]
        public void DropIsAcceptedInTheImplementationAndInsertsThere()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                RenderedLine line = (RenderedLine)impl.GetLine(11);
                Cursor.Position = impl.edtCode.PointToScreen(new Point(impl.edtCode.TextDrawOffset + 1, (int)line.Y + 3));
                Ui.Wait(() => impl.edtCode.RectangleToScreen(impl.edtCode.ClientRectangle).Contains(Cursor.Position), 500);
                // The arguments are 0, 0 in every call. Only the pointer moves between the
                // accepted and the refused checks.
                Assert.True(view.Editor.isValidInsertDragPos(0, 0));
                view.Editor.InsertTextToImplementCurPos("Stop := ");
                // The text is inserted where the pointer stands, before "Done".
                Assert.Equal("Stop := Done := Motor1.Running;", impl.GetLineText(11));

                Cursor.Position = Decl(view).PointToScreen(new Point(40, 10));
                // Over the declaration, both the insert check and the plain drag check refuse.
                Assert.False(view.Editor.isValidInsertDragPos(0, 0));
                Assert.False(view.Editor.isValidDragPos(0, 0));
            }
        }

        [Fact]
        public void SetScaleRatioZoomsBothEditors()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                float height = ((RenderedLine)impl.GetLine(2)).Y - ((RenderedLine)impl.GetLine(1)).Y;
                view.Editor.SetScaleRatio(1.5f);
                Assert.Equal(1.5f, impl.ZoomFactor);
                Assert.Equal(1.5f, Decl(view).ZoomFactor);
                // A zoom of 1.5 only has to make lines more than 1.3 times as tall. For example, a
                // height of 16 pixels must become more than 20.8. The wait lets the new layout be
                // drawn first.
                Ui.Wait(() => ((RenderedLine)impl.GetLine(2)).Y - ((RenderedLine)impl.GetLine(1)).Y > height * 1.3f, 500);
                Assert.True(((RenderedLine)impl.GetLine(2)).Y - ((RenderedLine)impl.GetLine(1)).Y > height * 1.3f);
            }
        }

        [Fact]
        public void ContextMenuFoldsAndJumpsAndDisablesMonitorItems()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                impl.CurrentPosition = new Point(3, 3);
                ToolStrip menu = impl.edtCode.BuildContextMenu();
                List<ToolStripItem> items = menu.Items.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).ToList();
                // The fifteen captions without separators, in the order the editor builds them,
                // including the monitor items, which appear even outside monitor mode.
                Assert.Equal(new[] { "Undo", "Redo", "Cut", "Copy", "Paste", "Select All", "Comment Lines", "Uncomment Lines", "Expand All", "Collapse All",
                    "Write Value", "Add to Monitor", "Instance Monitor", "Go to Definition", "Go to Data Type" }, items.Select(i => i.Text));
                Assert.All(items, i => Assert.NotNull(i.Image));
                // Write Value is disabled outside monitor mode, and Undo is disabled because
                // nothing has been edited yet.
                Assert.False(items.Single(i => i.Text == "Write Value").Enabled);
                Assert.False(items.Single(i => i.Text == "Undo").Enabled);

                items.Single(i => i.Text == "Go to Definition").PerformClick();
                Assert.Equal("Jump to variable: Step", view.Requests.Last());
                impl.SetSelection(2, 2, 8, 2);
                impl.edtCode.BuildContextMenu().Items.Cast<ToolStripItem>().Single(i => i.Text == "Go to Data Type").PerformClick();
                Assert.Equal("Jump to data type: Motor1", view.Requests.Last());

                impl.edtCode.BuildContextMenu().Items.Cast<ToolStripItem>().Single(i => i.Text == "Collapse All").PerformClick();
                // With every block folded, 6 lines remain visible, and the fourth visible line is
                // the Done assignment.
                Assert.Equal(6, impl.VisibleLineCount);
                Assert.Equal("Done := Motor1.Running;", impl.GetLineText(4));
            }
        }

        [Fact]
        public void EachBlockEndingWithEndVarFolds()
        {
            using (StView view = Open())
            {
                StEditor decl = Decl(view);
                decl.CollapseAll();
                // CollapseAll folds each block ending with END_VAR into its first line followed by
                // "...". The header and the empty last line stay as they are.
                Assert.Equal(new[] { "PROGRAM MAIN", "VAR...", "VAR_TEMP...", "" }, decl.Lines);
            }
        }

        [Fact]
        public void AClickOnTheGlyphOfADeclarationBlockFoldsIt()
        {
            using (StView view = Open())
            {
                StEditor decl = Decl(view);
                // PROGRAM MAIN has no block; once VAR is folded, VAR_TEMP is the third line shown
                foreach (int line in new[] { 1, 2, 3 })
                    Ui.Call(decl.edtCode, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1,
                        decl.edtCode.CollapsingAreaOffset + 6, (int)((RenderedLine)decl.GetLine(line)).Y + 3, 0));
                // The three glyph clicks end in the same state as CollapseAll.
                Assert.Equal(new[] { "PROGRAM MAIN", "VAR...", "VAR_TEMP...", "" }, decl.Lines);
            }
        }

        [Fact]
        public void MonitorShowsValuesAfterVariablesAndFollowsThePlc()
        {
            using (StView view = Open(true))
            {
                try
                {
                    StEditor impl = Impl(view);
                    // In monitor mode the editor is read-only.
                    Assert.True(view.Editor.ReadOnly);
                    // Values arrive from the simulated PLC later. The test waits for two of them
                    // before reading all three.
                    Ui.Wait(() => Lexem(impl, 1, "Stop").MTText == "TRUE" && Lexem(impl, 2, "Speed").MTText == "100");
                    Assert.Equal("FALSE", Lexem(impl, 1, "Start").MTText);
                    Assert.Equal("TRUE", Lexem(impl, 1, "Stop").MTText);
                    Assert.Equal("100", Lexem(impl, 2, "Speed").MTText);
                    // MTText is the value drawn after a variable, and a positive MTWidth shows it
                    // takes up room on the line.
                    Assert.True(Lexem(impl, 1, "Start").MTWidth > 0);

                    // A value changed in the PLC must reach the editor without further action.
                    SimulatedPlc.SetValue("GVL.Start", "TRUE");
                    Ui.Wait(() => Lexem(impl, 1, "Start").MTText == "TRUE");
                    Assert.Equal("TRUE", Lexem(impl, 1, "Start").MTText);

                    // a click on the value asks the IDE to modify the variable
                    RenderedLexem step = Lexem(impl, 3, "Step");
                    RenderedLine line = (RenderedLine)impl.GetLine(3);
                    // The click lands 5 pixels past the end of the word Step, on its value.
                    Ui.Call(impl.edtCode, typeof(Control), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1,
                        impl.edtCode.TextDrawOffset + (int)(step.XOffset + step.Width + 5), (int)line.Y + 3, 0));
                    Assert.Equal("Write value: MAIN.Step : INT", view.Requests.Last());
                }
                finally
                {
                    // In finally, so a failed assert still leaves the editor out of monitor mode
                    // and the PLC offline for the next test.
                    view.Editor.MonitorMode(false);
                    SimulatedPlc.GoOnline(false);
                }
            }
        }

        [Fact]
        public void WriteValueInTheMenuTakesTheVariableAtTheCaretOrTheSelection()
        {
            using (StView view = Open(true))
            {
                try
                {
                    StEditor impl = Impl(view);
                    Ui.Wait(() => Lexem(impl, 2, "Speed").MTText == "100");
                    Action write = () => impl.edtCode.BuildContextMenu().Items.Cast<ToolStripItem>().Single(i => i.Text == "Write Value").PerformClick();
                    impl.CurrentPosition = new Point(3, 3);
                    write();
                    Assert.Equal("Force value: MAIN.Step : INT", view.Requests.Last());
                    // the FB instance Motor1 shows no value: nothing to write
                    impl.CurrentPosition = new Point(3, 2);
                    write();
                    // The last request is unchanged, so clicking on Motor1 added none.
                    Assert.Equal("Force value: MAIN.Step : INT", view.Requests.Last());
                    impl.SetSelection(34, 2, 45, 2);
                    write();
                    Assert.Equal("Force value: Axis1.Speed : INT", view.Requests.Last());
                }
                finally
                {
                    view.Editor.MonitorMode(false);
                    SimulatedPlc.GoOnline(false);
                }
            }
        }

        [Fact]
        public void MonitorTreeRefusesAnOutOfRangeIntAndWritesAValidOne()
        {
            using (StView view = Open(true))
            {
                try
                {
                    StEditor impl = Impl(view);
                    impl.CurrentPosition = new Point(3, 3);
                    // Add to Monitor on Step puts MAIN.Step in the monitor tree, which fills
                    // asynchronously.
                    impl.edtCode.BuildContextMenu().Items.Cast<ToolStripItem>().Single(i => i.Text == "Add to Monitor").PerformClick();
                    Ui.Wait(() => view.Monitor.MonitorTree.Nodes.Count > 0);
                    var node = view.Monitor.MonitorTree.Nodes.Single(n => (string)n.GetValue(view.Monitor.varCol) == "MAIN.Step");

                    string shown = null;
                    // While ModalDriver lives it collects the messages shown, so a refusal can be
                    // checked without a dialog blocking the test.
                    using (ModalDriver ui = new ModalDriver())
                    {
                        // The fourth argument is the value to fall back to. 40000 is outside INT's
                        // 16-bit range, up to 32767, so the cell returns to "7" and one message is
                        // shown.
                        var refused = new DevExpress.XtraTreeList.CellValueChangedEventArgs(view.Monitor.readyCol, node, "40000", "7");
                        Ui.Call(view.Monitor, typeof(StMonitor), "MonitorTree_CellValueChanged", view.Monitor.MonitorTree, refused);
                        Assert.Equal("7", refused.Value);
                        shown = ui.Messages.SingleOrDefault();
                    }
                    Assert.NotNull(shown);

                    // A valid entry is normalised: "0042" becomes "42".
                    var accepted = new DevExpress.XtraTreeList.CellValueChangedEventArgs(view.Monitor.readyCol, node, "0042", string.Empty);
                    Ui.Call(view.Monitor, typeof(StMonitor), "MonitorTree_CellValueChanged", view.Monitor.MonitorTree, accepted);
                    Assert.Equal("42", accepted.Value);
                    node.SetValue(view.Monitor.readyCol, accepted.Value);
                    // WriteValues sends the ready column's values to the PLC. The wait covers the
                    // delay before the simulated PLC takes them.
                    view.WriteValues();
                    Ui.Wait(() => SimulatedPlc.GetValue("MAIN.Step") == "42");
                    Assert.Equal("42", SimulatedPlc.GetValue("MAIN.Step"));
                }
                finally
                {
                    view.Editor.MonitorMode(false);
                    SimulatedPlc.GoOnline(false);
                }
            }
        }

        [Fact]
        public void MonitorTreeTakesANegativeRealAndRefusesOneOutOfRange()
        {
            using (StView view = Open(true))
            {
                try
                {
                    // Adds Temperature by name instead of through the menu. The node lookup is a
                    // function so each call looks again in the tree as it is then.
                    view.Editor.AddVarToMonitorForm("Temperature", string.Empty, 1, false);
                    Func<DevExpress.XtraTreeList.Nodes.TreeListNode> node = () => view.Monitor.MonitorTree.Nodes.SingleOrDefault(n => (string)n.GetValue(view.Monitor.varCol) == "MAIN.Temperature");
                    Ui.Wait(() => node() != null);
                    using (ModalDriver ui = new ModalDriver())
                    {
                        var negative = new DevExpress.XtraTreeList.CellValueChangedEventArgs(view.Monitor.readyCol, node(), "-5.5", "1");
                        Ui.Call(view.Monitor, typeof(StMonitor), "MonitorTree_CellValueChanged", view.Monitor.MonitorTree, negative);
                        Assert.Equal("-5.5", negative.Value);
                        // A negative fraction is kept as typed, with no message.
                        Assert.Empty(ui.Messages);
                        // past the type's range, as the parse overflows: refused with the range message
                        var tooLarge = new DevExpress.XtraTreeList.CellValueChangedEventArgs(view.Monitor.readyCol, node(), "-1e39", "1");
                        Ui.Call(view.Monitor, typeof(StMonitor), "MonitorTree_CellValueChanged", view.Monitor.MonitorTree, tooLarge);
                        // Exactly one message, the range refusal, and none for the earlier valid
                        // value.
                        Assert.Single(ui.Messages);
                    }
                }
                finally
                {
                    view.Editor.MonitorMode(false);
                    SimulatedPlc.GoOnline(false);
                }
            }
        }

        /// <summary>The check of a time or date value the monitor is to write: a fraction of a second, and a leap day in any year.</summary>
        [Theory]
        [InlineData("TIME_OF_DAY", "TOD#7:5:3.5", 0, "TOD#7:5:3.500")]
        [InlineData("DATE", "DATE#10000-2-29", 0, "DATE#10000-02-29")]
        [InlineData("DATE_AND_TIME", "DT#0-2-30-1:2:3", -2, "DT#0-2-30-1:2:3")]
        public void TimeValueCheck(string type, string value, int result, string stored)
        {
            string message = string.Empty;
            // The value is passed by ref and is rewritten when accepted. "3.5" seconds becomes
            // "3.500", and month and day get two digits. Year 10000 is a leap year by the 400
            // rule, so 29 February passes. February 30 returns -2 and leaves the value untouched.
            Assert.Equal(result, StCheck.IsValidTimeVal(ref type, ref value, ref message));
            Assert.Equal(stored, value);
        }

        [Fact]
        public void EnterAfterAnUndeclaredNameDeclaresItWithTheChosenType()
        {
            using (StView view = Open())
            {
                StEditor impl = Impl(view);
                impl.CurrentPosition = new Point(1, 13);
                Ui.Type(impl.edtCode, "Level := 3");
                List<string> scopes = null;
                // The callback answers only the modal StAutoVarCreatorcs and returns false for any
                // other form. It fills in the type and presses OK through the private click
                // handler.
                using (new ModalDriver(form =>
                {
                    if (!(form is StAutoVarCreatorcs dialog && dialog.Modal))
                        return false;
                    DataTable rows = (DataTable)dialog.varDefineGrid.DataSource;
                    scopes = ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)dialog.varDefineGrid.RepositoryItems[0]).Items.Cast<object>().Select(o => o.ToString()).ToList();
                    Assert.Equal("Level", rows.Rows[0]["VarNameCol"]);
                    rows.Rows[0]["TypeCol"] = "DINT";
                    Ui.Call(dialog, typeof(StAutoVarCreatorcs), "btnOk_Click", dialog, EventArgs.Empty);
                    return true;
                }))
                {
                    // Enter after the undeclared Level opens the declaration dialog. Its callback
                    // runs while the key is being handled.
                    Ui.Key(impl.edtCode, Keys.Enter);
                }
                // The dialog offers two scopes for the new variable, local VAR and VAR_GLOBAL.
                Assert.Equal(new[] { "VAR", "VAR_GLOBAL" }, scopes);
                Assert.Contains("\tLevel:DINT;", view.Editor.VarCode);
                // The variable reaches VarManager later than the declaration text, hence the wait.
                Ui.Wait(() => VarManager.FindVar("MAIN", "Level") != null);
                Assert.Equal("DINT", VarManager.FindVar("MAIN", "Level").Type);
            }
        }

        [Fact]
        public void AWrongDeclarationCancelsTheSwitchToTheTable()
        {
            using (StView view = Open())
            {
                string message = null;
                // Every IDE message box is answered with OK, and its text is kept for the asserts.
                IdeDialogs.Answer = dialog => { message = ((IdeMessageBox)dialog).Message; return DialogResult.OK; };
                try
                {
                    // The missing semicolon makes the declaration invalid, so switching to the
                    // table is cancelled and STR_36005 is shown.
                    view.Editor.VarCode = "VAR\n\tx : INT\nEND_VAR";
                    view.Editor.FocusedDeclarTable = true;
                    Assert.False(view.Editor.FocusedDeclarTable);
                    Assert.Equal(Languange.GetString("STR_36005"), message);

                    message = null;
                    // With the semicolon the switch goes through without a message, requests the
                    // table view and registers x.
                    view.Editor.VarCode = "VAR\n\tx : INT;\nEND_VAR";
                    view.Editor.FocusedDeclarTable = true;
                    Assert.True(view.Editor.FocusedDeclarTable);
                    Assert.Null(message);
                    Assert.Equal("Declarations as table", view.Requests.Last());
                    Assert.NotNull(VarManager.FindVar("MAIN", "x"));
                }
                finally
                {
                    // Resets the answer even on failure, so later tests get real dialogs again.
                    IdeDialogs.Answer = null;
                }
            }
        }
    }
}
