/*
 * Adds the editor's intellisense, hover tooltip, context menu, find/replace/go-to and printing
 * behaviour to StreamEditControl. Each typed character goes through ProcessIntellisenseKey twice,
 * once before and once after it is inserted, and that decides whether the context-choice list
 * closes, updates or opens; ReplaceWordBeforeCaret swaps the typed word for a chosen item. A hover
 * timer, restarted by mouse moves, shows either the hidden text of a collapsed region or text
 * supplied by UpdateContextToolTip handlers. Search runs a regular expression over the whole Text,
 * maps the chosen match back to parse points and marks it, and ReplaceAll loops FindNext inside
 * one undo group. Printing pages through base-stream lines, with m_printLine as the position
 * carried from one page to the next.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit.Dialogs;
using Lanvaria.Windows.Forms.Edit.Dialogs.Options;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Controller;
using Lanvaria.Windows.Forms.Edit.Implementation.Language;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit
{
    public partial class StreamEditControl
    {
        /// <summary>
        /// Created in InitializeToolTipTimer and restarted on each mouse move with no button held;
        /// OnHoverTimer stops it, so it fires once per pause of the pointer.
        /// </summary>
        private Timer m_hoverTimer;
        /// <summary>
        /// Holds the event args from the before-insert call, so the second call with the same
        /// object is recognised as the after-insert call; it is cleared again on that second call.
        /// </summary>
        private KeyPressEventArgs m_intellisenseKey;
        /// <summary>
        /// Reused across calls to ShowFindReplace until the dialog is disposed, then a new one is
        /// created.
        /// </summary>
        private FindReplaceDialog m_findDialog;

        #region Context choice
        public bool FilterAutoCompleteItems { get; set; } = true;

        public event CancelEventHandler ContextChoiceBeforeOpen;
        public event ContextChoiceEventHandler ContextChoiceOpen;
        public event ContextChoiceEventHandler ContextChoiceUpdate;
        public event ContextChoiceCloseEventHandler ContextChoiceClose;
        public event ContextChoiceItemSelectedEventHandler ContextChoiceItemSelected;
        public event ContextChoiceTextInsertEventHandler ContextChoiceSelectedTextInsert;

        /// <summary>
        /// Internal hooks for the context-choice controller; BeforeOpen handlers receive this
        /// control as sender and may cancel, while the other events pass the controller itself.
        /// </summary>
        internal void RaiseContextChoiceBeforeOpen(CancelEventArgs e) => ContextChoiceBeforeOpen?.Invoke(this, e);
        internal void RaiseContextChoiceOpen(IContextChoiceController c) => ContextChoiceOpen?.Invoke(c);
        internal void RaiseContextChoiceUpdate(IContextChoiceController c) => ContextChoiceUpdate?.Invoke(c);
        internal void RaiseContextChoiceClose(IContextChoiceController c, DialogResult r) => ContextChoiceClose?.Invoke(c, r);
        internal void RaiseContextChoiceItemSelected(IContextChoiceController c, ContextChoiceItemSelectedEventArgs e) => ContextChoiceItemSelected?.Invoke(c, e);
        internal void RaiseContextChoiceSelectedTextInsert(IContextChoiceController c, ContextChoiceTextInsertEventArgs e) => ContextChoiceSelectedTextInsert?.Invoke(c, e);

        /// <summary>
        /// Closes with DialogResult.Cancel, the same result used when typing a non-identifier
        /// character closes the list.
        /// </summary>
        public void CloseContextChoice() => m_controllerContextChoice.Close(DialogResult.Cancel);

        public void CloseContextPrompt() => m_contextPrompt.Close();

        /// <summary>Replaces the text from the open column up to the caret with the inserted text.</summary>
        internal void ReplaceWordBeforeCaret(int line, int openColumn, string text)
        {
            // Does nothing while read-only or before a parser is attached.
            if (ReadOnly || m_parser == null)
            {
                return;
            }
            // The delete and the insert share one undo group, so a single undo restores the word
            // that was typed.
            UndoGroupOpen();
            StopSelection();
            SelectionCancel();
            // Removes the typed part only while the caret is still on the same line to the right
            // of openColumn; for openColumn 5 and caret column 9 the text from column 5 up to
            // column 9 is deleted. Otherwise the text is inserted at openColumn with nothing
            // removed.
            if (CurrentLine == line && CurrentColumn > openColumn)
            {
                TextDeleteInternal(line, openColumn, line, CurrentColumn, true);
            }
            // An empty text leaves only the deletion, which clears the typed word.
            if (text.Length > 0)
            {
                TextInsertInternal(line, openColumn, NormalizeNewLines(text), true, true);
            }
            UndoGroupClose();
            // Runs after the undo group is closed, once the whole replacement is in place.
            AfterEdit();
        }

        /// <summary>
        /// Called for a typed character before it is inserted and again after. Before, a character
        /// that ends a word closes the list; after, the list follows the word, or opens at the
        /// start of a word or after a dot.
        /// </summary>
        protected void ProcessIntellisenseKey(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            // The before call stores e and returns; the after call sees the same reference and
            // resets the field to null. Args that are not the stored object are always treated as
            // a before call.
            bool after = ReferenceEquals(m_intellisenseKey, e);
            m_intellisenseKey = after ? null : e;
            if (!after)
            {
                // A character that cannot continue an identifier closes the open list before it is
                // inserted; Enter and Tab are excluded, so the list stays open for them.
                if (ContextChoiceOn && !SyntaxLexer.IsIdentPart(c) && c != '\r' && c != '\t')
                {
                    m_controllerContextChoice.Close(DialogResult.Cancel);
                }
                return;
            }
            if (ReadOnly)
            {
                return;
            }
            // With the list already open, the after call only refreshes it so it follows the word
            // being typed.
            if (ContextChoiceOn)
            {
                m_controllerContextChoice.Update();
                return;
            }
            if (c == '.')
            {
                m_controllerContextChoice.Open();
                return;
            }
            if (SyntaxLexer.IsIdentStart(c))
            {
                // Opens the list only when the typed character starts a word: it checks the
                // line-text character at index CurrentColumn - 3 and opens when that index is out
                // of range or is not an identifier part. With the caret at column 5, index 2 is
                // checked.
                string line = CurrentLineText;
                int before = CurrentColumn - 3;
                if (before < 0 || before >= line.Length || !SyntaxLexer.IsIdentPart(line[before]))
                {
                    m_controllerContextChoice.Open();
                }
            }
        }

        /// <summary>
        /// Refreshes the list only while it is open; it is never opened from here.
        /// </summary>
        protected void UpdateContextChoice()
        {
            if (ContextChoiceOn)
            {
                m_controllerContextChoice.Update();
            }
        }

        protected void UpdateContextPrompt()
        {
        }

        /// <summary>
        /// The null-conditional calls let this run before the list, prompt or tip objects exist.
        /// </summary>
        protected void CloseIntellisense()
        {
            m_controllerContextChoice?.Close(DialogResult.Cancel);
            m_contextPrompt?.Close();
            m_tip?.Hide();
        }

        protected void HideIndentGuideline()
        {
            IndentGuideline = null;
        }
        #endregion

        #region Tooltips
        /// <summary>
        /// Raised by OnHoverTimer with the pointer's client coordinates; a handler sets args.Text,
        /// and a null or empty text shows no tip.
        /// </summary>
        public event UpdateTooltipEventHandler UpdateContextToolTip;

        private void InitializeToolTipTimer()
        {
            m_hoverTimer = new Timer { Interval = 500 };
            m_hoverTimer.Tick += OnHoverTimer;
            // Hides a visible tip once the pointer leaves m_tipBounds, then restarts the hover
            // countdown using ToolTipDelay, at least 50 ms; the 500 ms set above holds only until
            // the first move.
            MouseMove += (s, e) =>
            {
                if (m_tip.Visible && !m_tipBounds.Contains(e.Location))
                {
                    m_tip.Hide();
                }
                m_hoverTimer.Stop();
                m_hoverTimer.Interval = Math.Max(50, ToolTipDelay);
                // The timer is restarted only with no button pressed, so dragging never produces a
                // tip.
                if (e.Button == MouseButtons.None)
                {
                    m_hoverTimer.Start();
                }
            };
            // Leaving the control or pressing a button cancels any pending tip and hides the shown
            // one.
            MouseLeave += (s, e) =>
            {
                m_hoverTimer.Stop();
                m_tip.Hide();
            };
            MouseDown += (s, e) =>
            {
                m_hoverTimer.Stop();
                m_tip.Hide();
            };
            // Right-button release opens the context menu through OnMouseUpForMenu.
            MouseUp += OnMouseUpForMenu;
            GotFocus += (s, e) => m_CursorManager.SetFocused(true);
            LostFocus += (s, e) => m_CursorManager.SetFocused(false);
        }

        /// <summary>
        /// An 8×8 square in client coordinates centred on the point where the last tip was shown.
        /// </summary>
        private Rectangle m_tipBounds;

        private void OnHoverTimer(object sender, EventArgs e)
        {
            m_hoverTimer.Stop();
            // Stops first so the timer fires only once; no tip appears while the context-choice
            // list is open or before the parser and window handle exist.
            if (m_parser == null || !IsHandleCreated || ContextChoiceOn)
            {
                return;
            }
            // The pointer position is read when the timer fires, not from the last mouse event.
            Point pt = PointToClient(MousePosition);
            if (!ClientRectangle.Contains(pt))
            {
                return;
            }
            string text = null;
            if (ShowOutliningTooltip && PointBelongToTextArea(pt))
            {
                Point v = PointToVirtualPosition(pt);
                // Point.Empty from PointToVirtualPosition is treated as no text position.
                RenderedLine line = v == Point.Empty ? null : m_parser.GetLine(v.Y) as RenderedLine;
                // Looks at the pointer's column and then the column before it, so a pointer just
                // past the end of a collapsed marker still finds it.
                RenderedLexem lexem = line?.FindLexemByColumn(v.X) as RenderedLexem ?? line?.FindLexemByColumn(v.X - 1) as RenderedLexem;
                if (lexem != null && lexem.IsCollapsedMarker && lexem.Collapser is Collapser c)
                {
                    // Carriage returns are dropped, the text is split on line feeds and at most 20
                    // lines are joined back with Environment.NewLine; a 30-line hidden region
                    // shows its first 20 lines.
                    string[] lines = c.HiddenText.Replace("\r", string.Empty).Split('\n');
                    text = string.Join(Environment.NewLine, lines, 0, Math.Min(lines.Length, 20));
                }
            }
            // Handlers are asked for text only when no collapsed-region text was found.
            if (text == null && ShowContextTooltip)
            {
                UpdateTooltipEventArgs args = new UpdateTooltipEventArgs(pt.X, pt.Y);
                UpdateContextToolTip?.Invoke(this, args);
                text = args.Text;
            }
            if (!string.IsNullOrEmpty(text))
            {
                // The tip is placed 12 pixels right of and 16 below the pointer, converted to
                // screen coordinates.
                Point at = new Point(pt.X + 12, pt.Y + 16);
                m_tip.ShowTip(text, PointToScreen(at), this);
                // Moving more than 4 pixels away from this point in any direction hides the tip on
                // the next mouse move.
                m_tipBounds = new Rectangle(pt.X - 4, pt.Y - 4, 8, 8);
            }
        }
        #endregion

        #region Context menu
        public event ContextMenuFillEventHandler MenuFill;

        private void OnMouseUpForMenu(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Right clicks are ignored until a parser is attached.
            if (e.Button == MouseButtons.Right && m_parser != null)
            {
                ShowContextMenu(e.Location);
            }
        }

        /// <summary>Builds the default menu, lets MenuFill handlers change it, and shows it.</summary>
        public Implementation.Controller.ContextMenuStrip ShowContextMenu(Point location)
        {
            Implementation.Controller.ContextMenuStrip menu = BuildContextMenu();
            // isShowing stays true until the menu raises Closed.
            isShowing = true;
            menu.Closed += (s, e) => isShowing = false;
            // Without a window handle the menu is built and returned but not shown.
            if (IsHandleCreated)
            {
                menu.Show(this, location);
            }
            return menu;
        }

        public Implementation.Controller.ContextMenuStrip BuildContextMenu()
        {
            // A fresh menu is built on every call. Item captions double as the keys used by
            // SetContextMenuItemEnabled, so renaming an item means renaming its enable call as
            // well.
            Implementation.Controller.ContextMenuStrip menu = new Implementation.Controller.ContextMenuStrip();
            menu.AddContextMenuItem("Undo", MenuHandlerUndo);
            menu.AddContextMenuItem("Redo", MenuHandlerRedo);
            menu.AddContextMenuSeparator();
            menu.AddContextMenuItem("Cut", MenuHandlerCut);
            menu.AddContextMenuItem("Copy", MenuHandlerCopy);
            menu.AddContextMenuItem("Paste", MenuHandlerPaste);
            menu.AddContextMenuItem("Delete", MenuHandlerDelete);
            menu.AddContextMenuItem("Select All", MenuHandlerSelectAll);
            menu.AddContextMenuSeparator();
            menu.AddContextMenuItem("Find...", MenuHandlerFind);
            menu.AddContextMenuItem("Replace...", MenuHandlerReplace);
            menu.AddContextMenuItem("Go To...", MenuHandlerGoto);
            menu.AddContextMenuSeparator();
            menu.AddContextMenuItem("Comment Selection", MenuHandlerCommentSelection);
            menu.AddContextMenuItem("Uncomment Selection", MenuHandlerUncommentSelection);
            menu.AddContextMenuItem("Increase Indent", MenuHandlerIndentSelection);
            menu.AddContextMenuItem("Decrease Indent", MenuHandlerUnindentSelection);
            menu.AddContextMenuItem("Tabify Selection", MenuHandlerTabifySelection);
            menu.AddContextMenuItem("Untabify Selection", MenuHandlerUntabifySelection);
            menu.AddContextMenuSeparator();
            menu.AddContextMenuItem("Collapse All", MenuHandlerCollapseAll);
            menu.AddContextMenuItem("Expand All", MenuHandlerExpandAll);
            menu.AddContextMenuSeparator();
            menu.AddContextMenuItem("Toggle Bookmark", MenuHandlerToggleBookmark);
            menu.AddContextMenuItem("Next Bookmark", MenuHandlerNextBookmark);
            menu.AddContextMenuItem("Previous Bookmark", MenuHandlerPrevBookmark);
            menu.AddContextMenuItem("Clear Bookmarks", MenuHandlerClearBookmark);
            menu.AddContextMenuSeparator();
            menu.AddContextMenuItem("Print Preview...", MenuHandlerPrintPreview);
            menu.AddContextMenuItem("Print...", MenuHandlerPrint);
            menu.AddContextMenuItem("Options...", MenuHandlerOptions);
            // Only the items named below get an enabled state from the editor; the rest keep the
            // state they were added with.
            menu.SetContextMenuItemEnabled("Undo", CanUndo);
            menu.SetContextMenuItemEnabled("Redo", CanRedo);
            menu.SetContextMenuItemEnabled("Cut", CanCut);
            menu.SetContextMenuItemEnabled("Copy", CanCopy);
            menu.SetContextMenuItemEnabled("Paste", !ReadOnly);
            menu.SetContextMenuItemEnabled("Delete", !ReadOnly);
            bool hasSelection = !m_selection.IsEmpty();
            menu.SetContextMenuItemEnabled("Comment Selection", hasSelection && !ReadOnly);
            menu.SetContextMenuItemEnabled("Uncomment Selection", hasSelection && !ReadOnly);
            // Handlers run last, so they see the editor's enabled states and can add, remove or
            // override items.
            MenuFill?.Invoke(menu);
            return menu;
        }

        private void InitializeContextMenuOptionsForm()
        {
            ContextMenuOptionsForm = new ControlOptions(editControl);
        }
        #endregion

        #region Find, replace and go to
        /// <summary>The find/replace window last opened.</summary>
        public FindReplaceDialog FindReplaceDialog => m_findDialog;

        public void FindDialog() => ShowFindReplace(false);

        public void ReplaceDialog() => ShowFindReplace(true);

        private void ShowFindReplace(bool replace)
        {
            // A closed dialog is disposed, so a new one is created in its place.
            if (m_findDialog == null || m_findDialog.IsDisposed)
            {
                m_findDialog = new FindReplaceDialog(this);
            }
            string selected = SelectedText;
            // A non-empty single-line selection becomes the search text; a multi-line selection
            // leaves the previous TextToFind unchanged.
            if (!string.IsNullOrEmpty(selected) && !selected.Contains("\n"))
            {
                TextToFind = selected;
            }
            m_findDialog.Prepare(replace, TextToFind);
            if (!m_findDialog.Visible)
            {
                // Shown modeless and owned by the containing form; Activate brings it forward even
                // if it is already visible.
                Form owner = FindForm();
                if (owner != null && owner != m_findDialog.Owner)
                {
                    m_findDialog.Owner = owner;
                }
                m_findDialog.Show();
            }
            m_findDialog.Activate();
        }

        public void GoToDialog()
        {
            if (m_parser == null)
            {
                return;
            }
            // The dialog gets the current line and the total line count, and the chosen line is
            // entered at column 1.
            using (GoToDialog dialog = new GoToDialog(CurrentLine, m_parser.TotalLines))
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    GoTo(dialog.Line, 1);
                }
            }
        }

        /// <summary>Finds the next occurrence of text from the caret (or before it when searching up) and marks it.</summary>
        public FindNextResult FindNext(string text, bool matchCase, bool wholeWord, bool searchUp)
        {
            // An empty search or a missing parser reports NotFound without changing TextToFind.
            if (string.IsNullOrEmpty(text) || m_parser == null)
            {
                return FindNextResult.NotFound;
            }
            TextToFind = text;
            string all = Text;
            // The text is escaped so it matches literally; whole word adds lookarounds on \w, so
            // "id" matches in "(id)" but not in "id_x".
            string pattern = System.Text.RegularExpressions.Regex.Escape(text);
            if (wholeWord)
            {
                pattern = @"(?<![\w])" + pattern + @"(?![\w])";
            }
            System.Text.RegularExpressions.RegexOptions options = matchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase;
            // Every call matches against the full Text from the start and then picks one match
            // relative to the caret.
            System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(all, pattern, options);
            if (matches.Count == 0)
            {
                return FindNextResult.NotFound;
            }
            int caret = ((ParsePoint)GetRealCursorPosition()).Offset;
            // Searching up measures from the lower end of the selection, so a match that is
            // already selected is skipped; with no selection the caret is used.
            int selectionStart = m_selection.IsEmpty() ? caret : Math.Min(m_selection.Top.Offset, m_selection.Bottom.Offset);
            System.Text.RegularExpressions.Match found = null;
            if (!searchUp)
            {
                foreach (System.Text.RegularExpressions.Match m in matches)
                {
                    // Searching down takes the first match whose index is at or after the caret
                    // offset.
                    if (m.Index >= caret)
                    {
                        found = m;
                        break;
                    }
                }
                // With wrapping on, a search past the last match returns to the first one;
                // searching up returns to the last one.
                if (found == null && WrapAroundSearch)
                {
                    found = matches[0];
                }
            }
            else
            {
                for (int i = matches.Count - 1; i >= 0; i--)
                {
                    if (matches[i].Index < selectionStart)
                    {
                        found = matches[i];
                        break;
                    }
                }
                if (found == null && WrapAroundSearch)
                {
                    found = matches[matches.Count - 1];
                }
            }
            if (found == null)
            {
                return FindNextResult.NotFound;
            }
            // The match start and end index go through the same offset mapping before
            // GetParsePoint, and MarkSearchResult is told the direction.
            FindResult result = new FindResult
            {
                Result = found,
                StartPoint = m_parser.BaseStream.GetParsePoint(2 + found.Index * 2),
                EndPoint = m_parser.BaseStream.GetParsePoint(2 + (found.Index + found.Length) * 2),
            };
            MarkSearchResult(result, searchUp);
            return FindNextResult.FoundMatch;
        }

        /// <summary>Replaces the selection when it is the text searched for, then finds the next one.</summary>
        public FindNextResult ReplaceNext(string text, string replacement, bool matchCase, bool wholeWord)
        {
            // Replaces only when the selected text equals the search text under the chosen case
            // rule; whole word is not checked here. A null replacement inserts an empty string,
            // and the search then moves forward in every case.
            if (!ReadOnly && string.Equals(SelectedText, text, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
            {
                SelectedText = replacement ?? string.Empty;
            }
            return FindNext(text, matchCase, wholeWord, false);
        }

        /// <summary>Replaces every occurrence as one undo step; returns the count.</summary>
        public int ReplaceAll(string text, string replacement, bool matchCase, bool wholeWord)
        {
            if (ReadOnly || string.IsNullOrEmpty(text))
            {
                return 0;
            }
            int count = 0;
            UndoGroupOpen();
            // Starts from the top with wrapping off, so the loop ends after the last match instead
            // of cycling back into text already replaced; wrapping and the undo group are restored
            // in finally even if a replacement throws. Three occurrences give three passes, and
            // the fourth FindNext returns NotFound.
            CurrentPosition = new Point(1, 1);
            bool wrap = WrapAroundSearch;
            WrapAroundSearch = false;
            try
            {
                while (FindNext(text, matchCase, wholeWord, false) == FindNextResult.FoundMatch)
                {
                    SelectedText = replacement ?? string.Empty;
                    count++;
                }
            }
            finally
            {
                WrapAroundSearch = wrap;
                UndoGroupClose();
            }
            return count;
        }
        #endregion

        #region Printing
        /// <summary>
        /// The 1-based base-stream line the next page starts at; it is reset in BeginPrint and
        /// advanced by OnPrintPage.
        /// </summary>
        private int m_printLine;

        private PrintDocument CreatePrintDocument()
        {
            PrintDocument document = new PrintDocument { DocumentName = "Code" };
            document.BeginPrint += (s, e) =>
            {
                m_printLine = 1;
                m_iPrintPageNumber = 0;
            };
            document.PrintPage += OnPrintPage;
            return document;
        }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // The header and footer each get a 40-pixel band and return the height they used; body
            // lines fill the space between.
            m_iPrintPageNumber++;
            Rectangle bounds = e.MarginBounds;
            int header = OnPrintHeader(e.Graphics, new Rectangle(bounds.X, bounds.Y, bounds.Width, 40));
            int footer = OnPrintFooter(e.Graphics, new Rectangle(bounds.X, bounds.Bottom - 40, bounds.Width, 40));
            float y = bounds.Y + header;
            float bottom = bounds.Bottom - footer;
            int total = m_parser.BaseStream.LineCount;
            // Lines are printed in black at 9 points in the text format's font family, with each
            // tab replaced by TabSize spaces rather than aligned to tab stops.
            using (Font font = new Font(m_parser.Formats[FormatType.Text].Font.FontFamily, 9f))
            {
                float h = font.GetHeight(e.Graphics);
                // Adds lines while the next one still fits; with a line height of 15 and 600 units
                // free, 40 lines fit on the page.
                while (m_printLine <= total && y + h <= bottom)
                {
                    string text = m_parser.BaseStream.GetLineText(m_printLine).Replace("\t", new string(' ', TabSize));
                    e.Graphics.DrawString(text, font, Brushes.Black, bounds.X, y);
                    y += h;
                    m_printLine++;
                }
            }
            // Another page is requested while lines remain, and that page continues from
            // m_printLine.
            e.HasMorePages = m_printLine <= total;
        }

        public void Print()
        {
            if (m_parser == null)
            {
                return;
            }
            // Both the document and the dialog are disposed when the dialog returns, whether or
            // not printing ran.
            using (PrintDocument document = CreatePrintDocument())
            using (PrintDialog dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    document.Print();
                }
            }
        }

        public void PrintPreview()
        {
            if (m_parser == null)
            {
                return;
            }
            using (PrintDocument document = CreatePrintDocument())
            using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
            {
                dialog.ShowDialog(FindForm());
            }
        }
        #endregion
    }
}
