/*
 * Drives the code editor the way a host does: each test builds an EditControl on a shown form
 * through Open, then feeds keys, text and mouse events to its inner edtCode surface through the Ui
 * helpers. Assertions read the editor's text, caret, lexem formats and events. Positions are
 * Points with X as the column and Y as the line, both counted from 1. Each form is disposed at the
 * end of its test, which also disposes the editor inside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.IO;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;
using PlcHost;
using Xunit;

namespace PLC.Tests
{
    /// <summary>The code editor driven as a host drives it: the view's EditControl, keys through its surface.</summary>
    public class EditorTests
    {
        private static EditControl Open(string text, out Form form)
        {
            form = new Form { ClientSize = new Size(600, 400) };
            EditControl editor = LanvariaView.CreateEditor();
            form.Controls.Add(editor);
            // Showing the form gives the editor a window and a layout, so rendered lines have a Y
            // and a Height that the mouse tests can aim at.
            form.Show();
            // The text is set before ResetUndoInfo, so loading it is left out of the undo history
            // that Undo later walks back through.
            editor.Text = text;
            editor.ResetUndoInfo();
            editor.CurrentPosition = new Point(1, 1);
            return editor;
        }

        [Fact]
        public void TypingEnterBackspaceAndUndoOfAGroup()
        {
            EditControl editor = Open(string.Empty, out Form form);
            using (form)
            {
                List<TextChangedEventArgs> changes = new List<TextChangedEventArgs>();
                // Every LineChanged event is collected, so the change made by Enter can be found
                // among the others afterwards.
                editor.LineChanged += (s, e) => changes.Add(e);
                Ui.Type(editor.edtCode, "ab");
                Ui.Key(editor.edtCode, Keys.Enter);
                Ui.Type(editor.edtCode, "cx");
                Ui.Key(editor.edtCode, Keys.Back);
                Assert.Equal("ab\r\nc", editor.Text);
                Assert.Equal(new Point(2, 2), editor.CurrentPosition);
                TextChangedEventArgs enter = changes.Find(e => e.Text.StartsWith("\n"));
                Assert.NotNull(enter);
                Assert.Equal(1, enter.StartLine);

                // Both inserts fall inside one undo group, so a single Undo removes "X" and "Y"
                // together and a single Redo puts both back.
                editor.UndoGroupOpen();
                editor.InsertText(1, 1, "X");
                editor.InsertText(2, 2, "Y");
                editor.UndoGroupClose();
                Assert.Equal("Xab\r\ncY", editor.Text);
                editor.Undo();
                Assert.Equal("ab\r\nc", editor.Text);
                editor.Redo();
                Assert.Equal("Xab\r\ncY", editor.Text);
            }
        }

        [Fact]
        public void KeywordsAndATwoLineCommentGetTheirFormats()
        {
            EditControl editor = Open("IF a THEN\r\n(* one\r\ntwo *) b := 1;\r\nEND_IF;", out Form form);
            using (form)
            {
                ILexem If = editor.GetLine(1).FindLexemByColumn(1);
                Assert.Equal("IF", If.Text);
                Assert.Equal(FormatType.KeyWord, If.Format);
                // Column 4 of "IF a THEN" is the identifier "a", which gets plain Text format.
                Assert.Equal(FormatType.Text, editor.GetLine(1).FindLexemByColumn(4).Format);
                Assert.Equal(FormatType.Comment, editor.GetLine(2).FindLexemByColumn(1).Format);
                ILexem rest = editor.GetLine(3).FindLexemByColumn(1);
                Assert.Equal("two *)", rest.Text);
                Assert.Equal(FormatType.Comment, rest.Format);
                Assert.Equal(FormatType.Text, editor.GetLine(3).FindLexemByColumn(8).Format);
                Assert.Equal(FormatType.KeyWord, editor.GetLine(4).FindLexemByColumn(1).Format);
            }
        }

        [Fact]
        public void ARegionCollapsesAndExpandsByItsGlyph()
        {
            EditControl editor = Open("x := 0;\r\nIF a THEN\r\n  b := 1;\r\nEND_IF;\r\ny := 2;", out Form form);
            using (form)
            {
                RenderedLine line = (RenderedLine)editor.GetLine(2);
                int x = editor.edtCode.CollapsingAreaOffset + 4;
                int y = (int)(line.Y + line.Height / 2);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                // A click goes to the protected handlers as a press followed by a release.
                Ui.Call(editor.edtCode, typeof(Control), "OnMouseDown", click);
                Ui.Call(editor.edtCode, typeof(Control), "OnMouseUp", click);
                Assert.Equal(3, editor.VisibleLineCount);
                Assert.Equal("y := 2;", editor.GetLineText(3));
                Assert.Contains(((RenderedLine)editor.GetLine(2)).LineLexems.Cast<RenderedLexem>(), l => l.IsCollapsedMarker);

                // The same click on the same glyph expands the region, and all five lines show
                // again.
                Ui.Call(editor.edtCode, typeof(Control), "OnMouseDown", click);
                Ui.Call(editor.edtCode, typeof(Control), "OnMouseUp", click);
                Assert.Equal(5, editor.VisibleLineCount);
                Assert.Equal("  b := 1;", editor.GetLineText(3));
            }
        }

        [Fact]
        public void AutocompleteFiltersAndReplacesTheTypedPrefix()
        {
            EditControl editor = Open(string.Empty, out Form form);
            using (form)
            {
                DialogResult closed = DialogResult.None;
                editor.ContextChoiceClose += (c, r) => closed = r;
                // The prefix "bR" brings up the choice list with "bRunning" selected.
                Ui.Type(editor.edtCode, "x := bR");
                IContextChoiceController choice = editor.ContextChoiceController;
                Assert.True(choice.IsVisible);
                Assert.Equal("bRunning", choice.SelectedItem.Text);
                // Typing "x" makes the prefix "bRx". The list closes, since the assertion shows no
                // item still matches.
                Ui.Type(editor.edtCode, "x");
                Assert.False(choice.IsVisible);
                // Three backspaces remove "x", "R" and "b", which leaves "x := " before "bS" is
                // typed.
                Ui.Key(editor.edtCode, Keys.Back);
                Ui.Key(editor.edtCode, Keys.Back);
                Ui.Key(editor.edtCode, Keys.Back);
                Ui.Type(editor.edtCode, "bS");
                Assert.True(choice.IsVisible);
                Assert.Equal("bStart", choice.SelectedItem.Text);
                // Enter accepts the selected item. The list closes with OK, and "bStart" replaces
                // the typed "bS".
                Ui.Key(editor.edtCode, Keys.Enter);
                Assert.False(choice.IsVisible);
                Assert.Equal(DialogResult.OK, closed);
                Assert.Equal("x := bStart", editor.Text);
            }
        }

        [Fact]
        public void FindMarksTheNextMatch()
        {
            EditControl editor = Open("a := 1;\r\nb := a + 1;\r\nc := A;", out Form form);
            using (form)
            {
                editor.GoTo(1, 3);
                editor.FindDialog();
                var dialog = editor.edtCode.FindReplaceDialog;
                dialog.FindText = "a";
                Assert.Equal(FindNextResult.FoundMatch, dialog.FindNext());
                Assert.Equal("a", editor.SelectedText);
                Assert.Equal(2, editor.CurrentLine);
                dialog.MatchCase = true;
                dialog.FindNext();
                Assert.Equal(new Point(2, 1), editor.CurrentPosition);
                dialog.Close();
            }
        }

        [Fact]
        public void AClickTakesTheKeysBackFromTheClosedFindBox()
        {
            EditControl editor = Open("abc", out Form form);
            using (form)
            {
                editor.Focus();
                editor.FindDialog();
                // Opening the find box takes the focus away from the surface. The test waits for
                // that before closing the box.
                Ui.Wait(() => !editor.edtCode.Focused);
                editor.edtCode.FindReplaceDialog.Close();
                // Point (100, 5) lies in the single text line. The wait then allows up to 1000 ms
                // for the focus to return.
                Ui.Call(editor.edtCode, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 5, 0));
                Ui.Wait(() => editor.edtCode.Focused, 1000);
                Assert.True(editor.edtCode.Focused);
            }
        }

        [Fact]
        public void AMarginClickReportsItsLineAndNoneBelowTheLast()
        {
            EditControl editor = Open("a := 1;\r\nb := 2;", out Form form);
            using (form)
            {
                List<int> clicked = new List<int>();
                editor.IndicatorMarginClick += (s, e) => clicked.Add(e.Line);
                RenderedLine line = (RenderedLine)editor.GetLine(2);
                foreach (int y in new[] { (int)(line.Y + line.Height / 2), 300 })
                {
                    MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0);
                    // OnClick gets no coordinates, so the cursor is placed at the click's screen
                    // position first.
                    Cursor.Position = editor.edtCode.PointToScreen(click.Location);
                    Ui.Call(editor.edtCode, typeof(Control), "OnMouseDown", click);
                    Ui.Call(editor.edtCode, typeof(Control), "OnMouseUp", click);
                    Ui.Call(editor.edtCode, typeof(Control), "OnClick", EventArgs.Empty);
                }
                Assert.Equal(new[] { 2 }, clicked);
            }
        }

        [Fact]
        public void DecreaseIndentKeepsTabMovingTheFocus()
        {
            EditControl editor = Open("\ta := 1;\r\n\tb := 2;", out Form form);
            using (form)
            {
                // With TransferFocusOnTab set, Tab moves the focus instead of inserting a tab
                // character.
                editor.edtCode.TransferFocusOnTab = true;
                editor.SelectAll();
                var menu = editor.edtCode.ShowContextMenu(new Point(100, 5));
                // Decrease Indent runs through the context menu on the whole selection and strips
                // the leading tab from both lines.
                menu.FindItem("Decrease Indent").PerformClick();
                menu.Close();
                Assert.Equal("a := 1;\r\nb := 2;", editor.Text);
                editor.CurrentPosition = new Point(1, 1);
                // The text stays the same after the menu command, which shows Tab still moves the
                // focus rather than typing.
                Ui.Type(editor.edtCode, "\t");
                Assert.Equal("a := 1;\r\nb := 2;", editor.Text);
            }
        }

        [Fact]
        public void TypingSwitchesToUtf16OnlyForTextTheEncodingCannotHold()
        {
            EditControl editor = Open(string.Empty, out Form form);
            using (form)
            {
                BaseStream stream = editor.edtCode.Parser.BaseStream;
                stream.Encoding = Encoding.UTF8;
                Ui.Type(editor.edtCode, "a := 1;");
                // ASCII-only text leaves a UTF-8 or ASCII encoding as it is.
                Assert.Equal(Encoding.UTF8, stream.Encoding);
                stream.Encoding = Encoding.ASCII;
                Ui.Type(editor.edtCode, " b");
                Assert.Equal(Encoding.ASCII, stream.Encoding);
                Ui.Type(editor.edtCode, "\u00e4");
                Assert.Equal(Encoding.Unicode, stream.Encoding);
                Assert.Equal("a := 1; b\u00e4", editor.Text);
            }
        }

        [Fact]
        public void ReadOnlyRefusesInput()
        {
            EditControl editor = Open("abc", out Form form);
            using (form)
            {
                editor.ReadOnly = true;
                // Typing, Delete, InsertText and replacing the selection are each tried, and none
                // of them changes "abc".
                Ui.Type(editor.edtCode, "x");
                Ui.Key(editor.edtCode, Keys.Delete);
                editor.InsertText(1, 1, "y");
                editor.SelectAll();
                editor.SelectedText = "z";
                Assert.Equal("abc", editor.Text);
            }
        }
    }
}
