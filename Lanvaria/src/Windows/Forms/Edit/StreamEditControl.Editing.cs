/*
 * Implements the editing side of the control: typing, deleting, undo grouping, selection,
 * line-wise indenting and commenting, clipboard and drag-drop, key commands, highlight formats and
 * region collapsing. Every text change goes through TextInsertInternal or TextDeleteInternal, and
 * each public editing method finishes with AfterEdit so spacing and scroll bars follow the new
 * text. Multi-step edits sit between UndoGroupOpen and UndoGroupClose: a nesting counter plus a
 * stack of undo-queue lengths (m_UndoMarkers) let Undo roll back a whole group at once. Key
 * handling is two-level: RegisterDefaultKeyBindings maps keys to command names, and Commands maps
 * those names to actions. Most members do nothing while m_parser is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Lanvaria.Shared.Utils.KeyBinding;
using Lanvaria.Shared.Utils.KeyBinding.Commands;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Formatting;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit
{
    /// <summary>A match found by a search: the match and its two ends in the text.</summary>
    public class FindResult
    {
        public Match Result;
        /// <summary>
        /// Both ends are parse points into the text; MarkSearchResult ignores a result when either
        /// of them is null.
        /// </summary>
        public IParsePoint StartPoint;
        public IParsePoint EndPoint;
    }

    public partial class StreamEditControl
    {
        /// <summary>
        /// Custom clipboard format name that SetBlockClipboardData sets to true next to the plain
        /// text, so readers can tell block text from ordinary text.
        /// </summary>
        private const string BlockDataFormat = "LanvariaBlockText";
        /// <summary>
        /// Built on the first read of Commands and cached after that.
        /// </summary>
        private Dictionary<string, Action> m_commands;

        #region Inserting and deleting
        /// <summary>Types a character at the caret: replaces the selection, breaks the line with the
        /// current indent on Enter, and overwrites in overwrite mode.</summary>
        public void InsertChar(char c)
        {
            // A read-only control or one with no parser ignores typing completely, so no undo
            // group is opened either.
            if (ReadOnly || m_parser == null)
            {
                return;
            }
            // A bare '\n' is treated as Enter, so both newline characters take the same path
            // below.
            if (c == '\n')
            {
                c = '\r';
            }
            // Every other control character is dropped; only CR and tab get through. For example
            // '\b' (8) returns here.
            if (c < ' ' && c != '\r' && c != '\t')
            {
                return;
            }
            // A group is needed when one keystroke makes two changes, a selection delete or an
            // overwrite delete followed by the insert, so that one Undo takes back both. A plain
            // insert and an Enter in overwrite mode stay ungrouped.
            bool group = !m_selection.IsEmpty() || (!InsertMode && c != '\r');
            if (group)
            {
                UndoGroupOpen();
            }
            // The finally closes the group even if an edit throws; otherwise m_undoGroupLevel
            // would stay above zero and every later group would nest inside this one.
            try
            {
                if (!m_selection.IsEmpty())
                {
                    DeleteSelection();
                }
                string text = c.ToString();
                if (c == '\r')
                {
                    // Enter inserts the stream's own newline string. In NORMAL auto-indent it adds
                    // the current line's leading whitespace, cut off at the caret. Example: line "
                    // foo" with the caret at column 3 gives IndentLength 4 and CurrentColumn-1 =
                    // 2, so two spaces are copied.
                    text = m_parser.BaseStream.NewLineStr;
                    if (AutoIndentMode == AutoIndentMode.NORMAL)
                    {
                        string line = CurrentLineText;
                        text += line.Substring(0, Math.Min(IndentLength(line), CurrentColumn - 1));
                    }
                }
                else if (!InsertMode)
                {
                    // Overwrite removes the character under the caret first, but only while the
                    // caret is inside the text (column <= length). At or past the line end there
                    // is nothing to replace, and the character is simply added.
                    RenderedLine line = CurrentLineInstanceInternal;
                    if (line != null && CurrentColumn <= line.LineLength)
                    {
                        TextDeleteInternal(CurrentLine, CurrentColumn, CurrentLine, CurrentColumn + 1, true);
                    }
                }
                // The parser flag is on only for this one insert and is always cleared again, even
                // if the insert throws.
                m_parser.NormalizeEventNewLines = true;
                try
                {
                    TextInsertInternal(CurrentLine, CurrentColumn, text, true, true);
                }
                finally
                {
                    m_parser.NormalizeEventNewLines = false;
                }
            }
            finally
            {
                if (group)
                {
                    UndoGroupClose();
                }
            }
            // Runs after the undo group is closed, so spacing and scroll bars are recalculated
            // once per keystroke.
            AfterEdit();
        }

        /// <summary>Inserts text at a line and column (nothing while read-only).</summary>
        public void InsertText(int line, int column, string text)
        {
            if (m_parser == null || string.IsNullOrEmpty(text))
            {
                return;
            }
            // Newlines in the text are normalized before insertion; null or empty text is a no-op
            // and skips AfterEdit.
            TextInsertInternal(line, column, NormalizeNewLines(text), true, true);
            AfterEdit();
        }

        /// <summary>Deletes the selection, or the character at the caret (joining lines at a line end).</summary>
        public void DeleteChar()
        {
            if (ReadOnly || m_parser == null)
            {
                return;
            }
            // A selection is deleted as one undo group, whatever the caret position.
            if (!m_selection.IsEmpty())
            {
                UndoGroupOpen();
                DeleteSelection();
                UndoGroupClose();
                AfterEdit();
                return;
            }
            RenderedLine line = CurrentLineInstanceInternal;
            if (line == null)
            {
                return;
            }
            // If the caret sits on the marker of a collapsed region, the region is expanded first
            // so the delete reaches real text. The line is fetched again because expanding changes
            // the rendered line.
            if (line.FindLexemByColumn(CurrentColumn) is RenderedLexem lexem && lexem.IsCollapsedMarker)
            {
                ExpandCurrentLine();
                line = CurrentLineInstanceInternal;
            }
            // Inside the text, the single character [column, column+1) is removed.
            if (CurrentColumn <= line.LineLength)
            {
                TextDeleteInternal(CurrentLine, CurrentColumn, CurrentLine, CurrentColumn + 1, true);
            }
            else if (CurrentLine < m_parser.TotalLines)
            {
                // Past the end of a line that has a next line, the line break is removed and the
                // next line is joined. If the caret is in virtual space beyond length+1, an empty
                // insert at the caret column is made first. The delete then runs from length+1 to
                // column 1 of the next line. Example: a line of length 5 with the caret at column
                // 6 deletes (L,6)-(L+1,1). On the last line past its end nothing is deleted.
                int col = CurrentColumn;
                if (col > line.LineLength + 1)
                {
                    TextInsertInternal(CurrentLine, col, string.Empty);
                }
                TextDeleteInternal(CurrentLine, line.LineLength + 1, CurrentLine + 1, 1, true);
            }
            AfterEdit();
        }

        /// <summary>Deletes the selection, or the character before the caret.</summary>
        public void DeleteCharLeft()
        {
            if (ReadOnly || m_parser == null)
            {
                return;
            }
            if (!m_selection.IsEmpty())
            {
                // DeleteChar removes a non-empty selection as one undo group, so Backspace and
                // Delete behave the same on a selection.
                DeleteChar();
                return;
            }
            RenderedLine line = CurrentLineInstanceInternal;
            if (line == null)
            {
                return;
            }
            // In virtual space the caret only steps left, with no text change and no AfterEdit.
            // Example: length 3 with the caret at column 7 moves it to column 6.
            if (CurrentColumn > line.LineLength + 1)
            {
                CurrentColumn = CurrentColumn - 1;
                return;
            }
            if (CurrentColumn > 1)
            {
                // A collapsed marker just left of the caret is expanded first, so the delete
                // removes a real character and not the folded region.
                if (line.FindLexemByColumn(CurrentColumn - 1) is RenderedLexem lexem && lexem.IsCollapsedMarker)
                {
                    ExpandCurrentLine();
                }
                TextDeleteInternal(CurrentLine, CurrentColumn - 1, CurrentLine, CurrentColumn, true);
            }
            else if (CurrentLine > 1)
            {
                // At column 1 Backspace joins this line to the previous one by deleting from one
                // past the end of the previous line to column 1 of this line.
                RenderedLine prev = (RenderedLine)m_parser.GetLine(CurrentLine - 1);
                TextDeleteInternal(CurrentLine - 1, prev.LineLength + 1, CurrentLine, 1, true);
            }
            AfterEdit();
        }

        /// <summary>Deletes the text between two points.</summary>
        public void DeleteText(CoordinatePoint start, CoordinatePoint end)
        {
            // A null end makes this a no-op. Virtual coordinates are refreshed first so folding or
            // edits since the points were made are reflected. The two ends may come in either
            // order. AfterEdit is left to the caller.
            if (start is null || end is null)
            {
                return;
            }
            start.UpdateVirtualCoordinates();
            end.UpdateVirtualCoordinates();
            CoordinatePoint top = start <= end ? start : end, bottom = start <= end ? end : start;
            TextDeleteInternal(top.VirtualLine, top.VirtualColumn, bottom.VirtualLine, bottom.VirtualColumn, true);
        }

        protected void DeleteSelection()
        {
            // The selection is cloned before SelectionCancel clears m_selection. Ranges are
            // deleted from last to first: with ranges kept in document order, each delete then
            // only shifts text after the ranges still waiting, so their coordinates stay valid.
            // Empty ranges are skipped.
            ComplexTextRange selection = (ComplexTextRange)m_selection.Clone();
            StopSelection();
            SelectionCancel();
            for (int i = selection.Ranges.Count - 1; i >= 0; i--)
            {
                TextRange range = (TextRange)selection.Ranges[i];
                if (!range.IsEmpty)
                {
                    DeleteText(range.Top, range.Bottom);
                }
            }
        }

        /// <summary>Deletes the whole text.</summary>
        public void DeleteAll()
        {
            if (ReadOnly || m_parser == null)
            {
                return;
            }
            UndoGroupOpen();
            // The last line is read to get its length, so the delete covers (1,1) up to one past
            // the end of the last line, inside one undo group.
            RenderedLine last = (RenderedLine)m_parser.GetLine(m_parser.TotalLines);
            StopSelection();
            SelectionCancel();
            TextDeleteInternal(1, 1, m_parser.TotalLines, last.LineLength + 1, true);
            UndoGroupClose();
            AfterEdit();
        }

        protected bool CanEditSelectedText()
        {
            // Returns true with no selection or when read-only regions may be deleted. Otherwise
            // it returns false as soon as any selected range overlaps a format in the read-only
            // layer, and true if none does.
            if (m_selection.IsEmpty() || AllowDeleteReadOnlyRegion)
            {
                return true;
            }
            IDynamicFormatsLayer layer = m_formatManager[DEF_LAYER_NAME_READONLY];
            foreach (TextRange r in m_selection.Ranges)
            {
                if (layer[r.Top, r.Bottom].Count > 0)
                {
                    return false;
                }
            }
            return true;
        }

        private void AfterEdit()
        {
            if (m_parser == null)
            {
                return;
            }
            // Recalculates spacing over all lines, then updates the scroll bars; every public
            // editing method ends by calling this.
            RecalculateSpaces(m_parser.TotalLines);
            UpdateScrollInfo();
        }

        protected void ProcessAutoReplace(char c)
        {
        }
        #endregion

        #region Undo
        /// <summary>
        /// Both queue properties count as empty without a parser; CanUndo and CanRedo are also
        /// false while read-only.
        /// </summary>
        public int UndoQueueLength => m_parser?.UndoQueueLength ?? 0;

        public bool CanUndo => !ReadOnly && m_parser != null && m_parser.UndoQueueLength > 0;

        public bool CanRedo => !ReadOnly && m_parser != null && m_parser.RedoQueueLength > 0;

        /// <summary>Starts a group of changes undone as one step.</summary>
        public void UndoGroupOpen()
        {
            if (m_parser == null)
            {
                return;
            }
            // Groups nest: only the outermost open records the current undo-queue length as a
            // marker and clears m_bGroupUndo, while inner opens just count up. Example: open,
            // open, close, close leaves one marker.
            if (m_undoGroupLevel++ == 0)
            {
                m_UndoMarkers.Push(m_parser.UndoQueueLength);
                m_bGroupUndo = false;
            }
        }

        public void UndoGroupClose()
        {
            // A close without a matching open is ignored, so the counter never goes below zero.
            if (m_parser == null || m_undoGroupLevel == 0)
            {
                return;
            }
            // Only the outermost close ends the group. If the group added no undo entries (marker
            // >= queue length), its marker is popped so an empty group does not use up an Undo
            // step. Example: marker 7 with queue length still 7 is removed.
            if (--m_undoGroupLevel == 0)
            {
                m_bGroupUndo = true;
                if (m_UndoMarkers.Count > 0 && m_UndoMarkers.Peek() >= m_parser.UndoQueueLength)
                {
                    m_UndoMarkers.Pop();
                }
                m_lastOperation = new LastOperation();
            }
        }

        /// <summary>Takes back the changes of the open group.</summary>
        public void UndoGroupCancel()
        {
            if (m_parser == null || m_undoGroupLevel == 0)
            {
                return;
            }
            // Cancelling ends the group at any nesting depth. The marker (or the current length
            // when the stack is empty, so nothing is undone) gives the queue length to roll back
            // to. The entries added since are undone, with undoOrRedo set during the call and
            // cleared in finally, and then DropLastRedo is called on the parser.
            m_undoGroupLevel = 0;
            m_bGroupUndo = true;
            int marker = m_UndoMarkers.Count > 0 ? m_UndoMarkers.Pop() : m_parser.UndoQueueLength;
            if (marker < m_parser.UndoQueueLength)
            {
                undoOrRedo = "UnDo";
                try
                {
                    m_parser.Undo(marker);
                }
                finally
                {
                    undoOrRedo = string.Empty;
                }
                m_parser.DropLastRedo();
            }
            m_lastOperation = new LastOperation();
            // The caret position is assigned to itself so its setter runs again against the
            // changed text.
            CurrentPosition = CurrentPosition;
            AfterEdit();
            InvalidateAll();
        }

        public void ResetUndoInfo()
        {
            // Clears the parser's undo data together with the group bookkeeping, marks the text
            // unmodified and raises the changed-state event.
            m_parser?.ResetUndo();
            m_UndoMarkers.Clear();
            m_undoGroupLevel = 0;
            m_bGroupUndo = true;
            m_lastOperation = new LastOperation();
            m_bModified = false;
            RaiseUpdateChangedStateEvent();
        }

        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }
            CloseIntellisense();
            StopSelection();
            SelectionCancel();
            // Markers at or above the current queue length refer to entries that no longer exist
            // and are dropped. The next marker, or 0 with none left, goes to the parser's Undo.
            // Example: markers [2, 5] with queue length 4 drops 5 and passes 2.
            while (m_UndoMarkers.Count > 0 && m_UndoMarkers.Peek() >= m_parser.UndoQueueLength)
            {
                m_UndoMarkers.Pop();
            }
            int marker = m_UndoMarkers.Count > 0 ? m_UndoMarkers.Pop() : 0;
            int caret;
            undoOrRedo = "UnDo";
            try
            {
                // The parser returns a caret offset, which PlaceCaretAtOffset turns into the new
                // caret position.
                caret = m_parser.Undo(marker);
            }
            finally
            {
                undoOrRedo = string.Empty;
            }
            m_lastOperation = new LastOperation();
            PlaceCaretAtOffset(caret);
            RaiseUpdateChangedStateEvent();
        }

        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }
            CloseIntellisense();
            StopSelection();
            SelectionCancel();
            int caret;
            int first;
            undoOrRedo = "ReDo";
            try
            {
                // The parser returns the index of the first redone entry, and it is pushed as a
                // marker so a later Undo stops there again. A negative value pushes nothing.
                first = m_parser.Redo(out caret);
            }
            finally
            {
                undoOrRedo = string.Empty;
            }
            if (first >= 0)
            {
                m_UndoMarkers.Push(first);
            }
            m_lastOperation = new LastOperation();
            PlaceCaretAtOffset(caret);
            RaiseUpdateChangedStateEvent();
        }

        private void PlaceCaretAtOffset(int offset)
        {
            // A negative offset leaves the caret where it is; AfterEdit and a full repaint run in
            // either case.
            if (offset >= 0)
            {
                Point v = m_parser.OffsetToVirtual(offset);
                CurrentPosition = v;
            }
            AfterEdit();
            InvalidateAll();
        }
        #endregion

        #region Selection
        public void StartSelection()
        {
            if (m_parser == null)
            {
                return;
            }
            // The anchor is set only when nothing is selected, so repeated selecting moves keep
            // the original anchor.
            if (m_selection.IsEmpty())
            {
                SetSelectionStart(GetNearestParsePointLeft(CurrentLine, CurrentColumn));
            }
            IsSelecting = true;
        }

        public void StopSelection()
        {
            IsSelecting = false;
        }

        public void SelectionCancel()
        {
            // SelectionCancel is ignored while the lock counter is above zero; it repaints only
            // when there were ranges to clear.
            if (m_selectionLock > 0)
            {
                return;
            }
            if (m_selection.Ranges.Count > 0)
            {
                m_selection.Clear();
                InvalidateAll();
            }
        }

        /// <summary>
        /// The lock is a counter, so locks nest; UnlockSelection never takes it below zero.
        /// </summary>
        protected void LockSelection() => m_selectionLock++;

        protected void UnlockSelection()
        {
            if (m_selectionLock > 0)
            {
                m_selectionLock--;
            }
        }

        public void SetSelectionStart(CoordinatePoint start)
        {
            if (start is null)
            {
                return;
            }
            // The whole selection is replaced by one empty range, and clones are stored rather
            // than the caller's point.
            m_selection.Clear();
            m_selection.Ranges.Add(new TextRange(start.Clone(), start.Clone()));
            InvalidateAll();
        }

        public void SetSelectionEnd(CoordinatePoint end)
        {
            if (end is null)
            {
                return;
            }
            // With no range yet, the end point also becomes the start. After that only the last
            // range's end moves, which is how Move extends a selection.
            if (m_selection.Ranges.Count == 0)
            {
                SetSelectionStart(end);
            }
            TextRange range = (TextRange)m_selection.Ranges[m_selection.Ranges.Count - 1];
            range.End = end.Clone();
            InvalidateAll();
        }

        /// <summary>Selects from (startColumn, startLine) to (endColumn, endLine) and puts the caret at the end.</summary>
        public void SetSelection(int startColumn, int startLine, int endColumn, int endLine)
        {
            if (m_parser == null)
            {
                return;
            }
            // Columns below 1 are clamped to 1. The start snaps to the nearest parse point to its
            // left and the end to the one on its right. Note the column-before-line argument
            // order.
            CoordinatePoint start = GetNearestParsePointLeft(startLine, Math.Max(1, startColumn));
            CoordinatePoint end = GetNearestParsePointRight(endLine, Math.Max(1, endColumn));
            SelectToCaret(start, end);
        }

        /// <summary>Puts the caret at one point and selects from the anchor to it.</summary>
        private void SelectToCaret(CoordinatePoint anchor, CoordinatePoint caret)
        {
            // The caret is moved under the selection lock and before the new range is built, so a
            // cancel triggered during the move cannot clear the range. The caret ends at the
            // second point.
            StopSelection();
            LockSelection();
            CurrentPosition = new Point(caret.VirtualColumn, caret.VirtualLine);
            UnlockSelection();
            SetSelectionStart(anchor);
            SetSelectionEnd(caret);
        }

        public void SelectAll()
        {
            if (m_parser == null)
            {
                return;
            }
            RenderedLine last = (RenderedLine)m_parser.GetLine(m_parser.TotalLines);
            // The end column is one past the last line's length, so the final character is
            // included.
            SetSelection(1, 1, last.LineLength + 1, m_parser.TotalLines);
        }

        /// <summary>The selected text; setting it replaces the selection (or inserts at the caret).</summary>
        public string SelectedText
        {
            get
            {
                // Empty without a parser or selection. Several ranges are joined with the stream's
                // newline string, and each range is read between the physical points of its ends.
                if (m_parser == null || m_selection.IsEmpty())
                {
                    return string.Empty;
                }
                StringBuilder sb = new StringBuilder();
                foreach (TextRange r in m_selection.Ranges)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(m_parser.BaseStream.NewLineStr);
                    }
                    sb.Append(m_parser.BaseStream.GetTextInRange(r.Top.PhysicalPoint, r.Bottom.PhysicalPoint, true));
                }
                return sb.ToString();
            }
            set
            {
                if (ReadOnly || m_parser == null)
                {
                    return;
                }
                // The old selection is deleted and the value inserted inside one undo group, so
                // one Undo restores the old text. Null or empty only deletes the selection;
                // newlines are normalized first.
                UndoGroupOpen();
                if (!m_selection.IsEmpty())
                {
                    DeleteSelection();
                }
                if (!string.IsNullOrEmpty(value))
                {
                    TextInsertInternal(CurrentLine, CurrentColumn, NormalizeNewLines(value), true, true);
                }
                UndoGroupClose();
                AfterEdit();
            }
        }
        #endregion

        #region Tabs and comments
        private IEnumerable<int> SelectedLines()
        {
            // With no selection only the caret line is returned. This is a lazy iterator, so
            // callers that edit should copy it first.
            if (m_selection.IsEmpty())
            {
                yield return CurrentLine;
                yield break;
            }
            CoordinatePoint top = m_selection.Top, bottom = m_selection.Bottom;
            top.UpdateVirtualCoordinates();
            bottom.UpdateVirtualCoordinates();
            int last = bottom.VirtualLine;
            if (bottom.VirtualColumn == 1 && last > top.VirtualLine)
            {
                last--;
            }
            for (int i = top.VirtualLine; i <= last; i++)
            {
                yield return i;
            }
        }

        private void EditLines(Func<string, string> edit)
        {
            if (ReadOnly || m_parser == null)
            {
                return;
            }
            // The line list is copied before any edit, so changes to lines or selection during the
            // loop cannot change which lines are processed.
            List<int> lines = new List<int>(SelectedLines());
            bool hadSelection = !m_selection.IsEmpty();
            UndoGroupOpen();
            foreach (int i in lines)
            {
                string text = GetLineText(i);
                string changed = edit(text);
                // Only changed lines are replaced, by deleting the whole line text and inserting
                // the new text; unchanged lines add no undo entries. All replacements share one
                // undo group.
                if (changed != text)
                {
                    TextDeleteInternal(i, 1, i, text.Length + 1, false);
                    TextInsertInternal(i, 1, changed, false, false);
                }
            }
            UndoGroupClose();
            // An earlier selection is replaced by one covering whole lines, from column 1 of the
            // first line to the end of the last.
            if (hadSelection && lines.Count > 0)
            {
                SetSelection(1, lines[0], GetLineText(lines[lines.Count - 1]).Length + 1, lines[lines.Count - 1]);
            }
            AfterEdit();
            InvalidateAll();
        }

        /// <summary>Turns leading spaces of the selected lines into tabs.</summary>
        public void TabifySelection()
        {
            string spaces = new string(' ', TabSize);
            EditLines(t =>
            {
                // Leading whitespace is widened with each tab counting as TabSize spaces, then
                // rebuilt as tabs plus leftover spaces. Example with TabSize 4: "  \t x" has a
                // 7-wide lead and becomes one tab, three spaces and "x".
                int n = IndentLength(t);
                string lead = t.Substring(0, n).Replace("\t", spaces);
                return new string('\t', lead.Length / TabSize) + new string(' ', lead.Length % TabSize) + t.Substring(n);
            });
        }

        /// <summary>Turns the tabs of the selected lines into spaces.</summary>
        public void UntabifySelection()
        {
            // Each tab becomes TabSize spaces wherever it sits, not padded to the next tab stop.
            EditLines(t => t.Replace("\t", new string(' ', TabSize)));
        }

        /// <summary>Indents the selected lines by one tab.</summary>
        public void AddTabsToSelection(bool useTab)
        {
            // A tab is used only when both the argument and m_bUseTabs allow it; otherwise TabSize
            // spaces are used.
            string indent = useTab && m_bUseTabs ? "\t" : new string(' ', TabSize);
            EditLines(t => indent + t);
        }

        /// <summary>Removes one indent from the selected lines.</summary>
        public void RemoveTabsFromSelection()
        {
            EditLines(t =>
            {
                // One leading tab is removed if present; otherwise up to TabSize leading spaces.
                // Example with TabSize 4: six spaces then "x" becomes two spaces then "x", and a
                // line starting with text is unchanged.
                if (t.StartsWith("\t"))
                {
                    return t.Substring(1);
                }
                int n = 0;
                while (n < t.Length && n < TabSize && t[n] == ' ')
                {
                    n++;
                }
                return t.Substring(n);
            });
        }

        /// <summary>Puts "//" before each line from top to bottom.</summary>
        public void CommentText(CoordinatePoint top, CoordinatePoint bottom)
        {
            // "//" goes at column 1, in front of any indentation.
            CommentLines(top, bottom, t => "//" + t);
        }

        /// <summary>Removes a leading "//" from each line from top to bottom.</summary>
        public void UncommentText(CoordinatePoint top, CoordinatePoint bottom)
        {
            CommentLines(top, bottom, t =>
            {
                int n = IndentLength(t);
                // "//" is removed only when it follows the indentation, and the indentation is
                // kept: "  //x" becomes "  x".
                return t.Substring(n).StartsWith("//") ? t.Substring(0, n) + t.Substring(n + 2) : t;
            });
        }

        private void CommentLines(CoordinatePoint top, CoordinatePoint bottom, Func<string, string> edit)
        {
            // A null end is a no-op. Otherwise the selection becomes top..bottom so that EditLines
            // targets those lines and then reselects them as whole lines.
            if (top is null || bottom is null)
            {
                return;
            }
            top.UpdateVirtualCoordinates();
            bottom.UpdateVirtualCoordinates();
            m_selection.Clear();
            m_selection.Ranges.Add(new TextRange(top.Clone(), bottom.Clone()));
            EditLines(edit);
        }
        #endregion

        #region Clipboard and drag and drop
        /// <summary>
        /// Cut also needs a writable control; Copy only needs a selection.
        /// </summary>
        public bool CanCut => !ReadOnly && !m_selection.IsEmpty();

        public bool CanCopy => !m_selection.IsEmpty();

        public bool CanPaste
        {
            get
            {
                if (ReadOnly)
                {
                    return false;
                }
                // Any exception while reading the clipboard counts as nothing to paste.
                try
                {
                    return Clipboard.ContainsText();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public void Copy()
        {
            if (m_selection.IsEmpty())
            {
                return;
            }
            try
            {
                // Copies the selection as Unicode text; the true argument keeps the data on the
                // clipboard after the application exits. Clipboard errors are swallowed.
                Clipboard.SetDataObject(new DataObject(DataFormats.UnicodeText, SelectedText), true);
            }
            catch (Exception)
            {
            }
        }

        public void Cut()
        {
            if (!CanCut)
            {
                return;
            }
            // DeleteChar removes the non-empty selection as one undo group after it has been
            // copied.
            Copy();
            DeleteChar();
        }

        public virtual void Paste()
        {
            if (ReadOnly)
            {
                return;
            }
            IDataObject data;
            try
            {
                // If the clipboard cannot be read, Paste quietly does nothing.
                data = Clipboard.GetDataObject();
            }
            catch (Exception)
            {
                return;
            }
            if (data != null && CheckForSupportedData(data))
            {
                PasteData(data);
            }
        }

        protected bool CheckForSupportedData(IDataObject data)
        {
            // Accepts Unicode or ANSI text; dropped file lists count only when
            // m_bInsertDroppedFileIntoText is set.
            return data != null && (data.GetDataPresent(DataFormats.UnicodeText) || data.GetDataPresent(DataFormats.Text) || (m_bInsertDroppedFileIntoText && data.GetDataPresent(DataFormats.FileDrop)));
        }

        protected void PasteData(IDataObject data)
        {
            string text = null;
            // Unicode text is preferred over ANSI text, and both over dropped files.
            if (data.GetDataPresent(DataFormats.UnicodeText))
            {
                text = data.GetData(DataFormats.UnicodeText) as string;
            }
            else if (data.GetDataPresent(DataFormats.Text))
            {
                text = data.GetData(DataFormats.Text) as string;
            }
            else if (data.GetDataPresent(DataFormats.FileDrop) && data.GetData(DataFormats.FileDrop) is string[] files)
            {
                // The contents of each existing file are joined with no separator, and missing
                // paths are skipped.
                StringBuilder sb = new StringBuilder();
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        sb.Append(File.ReadAllText(file));
                    }
                }
                text = sb.ToString();
            }
            if (!string.IsNullOrEmpty(text))
            {
                // Going through the SelectedText setter replaces any selection as one undo step
                // and does nothing while read-only.
                SelectedText = text;
            }
        }

        protected void SetBlockClipboardData(string text)
        {
            try
            {
                // The text goes out together with the block marker; clipboard errors are
                // swallowed.
                DataObject data = new DataObject();
                data.SetData(DataFormats.UnicodeText, text);
                data.SetData(BlockDataFormat, true);
                Clipboard.SetDataObject(data, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Deletes the dragged text after a move.</summary>
        protected void DeteleSelectedTextOnDrop()
        {
            if (m_rangeDragging == null)
            {
                return;
            }
            // The dragged ranges are deleted from last to first, as in DeleteSelection. The drag
            // state is then cleared so a second call does nothing.
            for (int i = m_rangeDragging.Ranges.Count - 1; i >= 0; i--)
            {
                TextRange r = (TextRange)m_rangeDragging.Ranges[i];
                DeleteText(r.Top, r.Bottom);
            }
            m_rangeDragging = null;
            AfterEdit();
        }
        #endregion

        #region Key bindings
        public IDictionary<string, Action> Commands
        {
            get
            {
                // The collection initializer calls Add, so two command names with the same value
                // would throw on the first read of Commands.
                if (m_commands == null)
                {
                    m_commands = new Dictionary<string, Action>
                    {
                        { EditCommands.MoveLeft, () => Move(false, MoveLeftTarget) },
                        { EditCommands.MoveRight, () => Move(false, MoveRightTarget) },
                        { EditCommands.MoveUp, () => Move(false, () => MoveVertical(-1)) },
                        { EditCommands.MoveDown, () => Move(false, () => MoveVertical(1)) },
                        { EditCommands.SelectLeft, () => Move(true, MoveLeftTarget) },
                        { EditCommands.SelectRight, () => Move(true, MoveRightTarget) },
                        { EditCommands.SelectUp, () => Move(true, () => MoveVertical(-1)) },
                        { EditCommands.SelectDown, () => Move(true, () => MoveVertical(1)) },
                        { EditCommands.WordLeft, () => Move(false, WordLeftTarget) },
                        { EditCommands.WordRight, () => Move(false, WordRightTarget) },
                        { EditCommands.LineStart, () => Move(false, MoveToLineStart) },
                        { EditCommands.LineEnd, () => Move(false, MoveToLineEnd) },
                        { EditCommands.SelectLineStart, () => Move(true, MoveToLineStart) },
                        { EditCommands.SelectLineEnd, () => Move(true, MoveToLineEnd) },
                        { EditCommands.DocumentStart, () => Move(false, () => CurrentPosition = new Point(1, 1)) },
                        { EditCommands.DocumentEnd, () => Move(false, () => CurrentPosition = new Point(int.MaxValue, int.MaxValue)) },
                        { EditCommands.PageUp, () => Move(false, () => MoveVertical(-LinesPerPage)) },
                        { EditCommands.PageDown, () => Move(false, () => MoveVertical(LinesPerPage)) },
                        { EditCommands.SelectPageUp, () => Move(true, () => MoveVertical(-LinesPerPage)) },
                        { EditCommands.SelectPageDown, () => Move(true, () => MoveVertical(LinesPerPage)) },
                        { EditCommands.Backspace, DeleteCharLeft },
                        { EditCommands.Delete, DeleteChar },
                        { EditCommands.NewLine, () => InsertChar('\r') },
                        { EditCommands.Tab, TabKey },
                        { EditCommands.ShiftTab, RemoveTabsFromSelection },
                        { EditCommands.Copy, Copy },
                        { EditCommands.Cut, Cut },
                        { EditCommands.Paste, PasteCommand },
                        { EditCommands.Undo, Undo },
                        { EditCommands.Redo, Redo },
                        { EditCommands.SelectAll, SelectAll },
                        { EditCommands.ToggleInsert, () => InsertMode = !InsertMode },
                        { EditCommands.Find, FindDialog },
                        { EditCommands.Replace, ReplaceDialog },
                        { EditCommands.GoTo, GoToDialog },
                    };
                }
                return m_commands;
            }
        }

        /// <summary>Paste through the host EditControl, which may override it.</summary>
        private void PasteCommand()
        {
            // When a host EditControl is set the paste goes through it, so an override there takes
            // effect.
            if (EditControl != null)
            {
                EditControl.Paste();
            }
            else
            {
                Paste();
            }
        }

        public void RegisterDefaultKeyBindings()
        {
            // Without a key binder nothing is bound. Copy, Cut and Paste each get two key
            // combinations, and every name used matches a key in Commands.
            if (m_keyBinder == null)
            {
                return;
            }
            m_keyBinder.Bind(Keys.Left, EditCommands.MoveLeft);
            m_keyBinder.Bind(Keys.Right, EditCommands.MoveRight);
            m_keyBinder.Bind(Keys.Up, EditCommands.MoveUp);
            m_keyBinder.Bind(Keys.Down, EditCommands.MoveDown);
            m_keyBinder.Bind(Keys.Shift | Keys.Left, EditCommands.SelectLeft);
            m_keyBinder.Bind(Keys.Shift | Keys.Right, EditCommands.SelectRight);
            m_keyBinder.Bind(Keys.Shift | Keys.Up, EditCommands.SelectUp);
            m_keyBinder.Bind(Keys.Shift | Keys.Down, EditCommands.SelectDown);
            m_keyBinder.Bind(Keys.Control | Keys.Left, EditCommands.WordLeft);
            m_keyBinder.Bind(Keys.Control | Keys.Right, EditCommands.WordRight);
            m_keyBinder.Bind(Keys.Home, EditCommands.LineStart);
            m_keyBinder.Bind(Keys.End, EditCommands.LineEnd);
            m_keyBinder.Bind(Keys.Shift | Keys.Home, EditCommands.SelectLineStart);
            m_keyBinder.Bind(Keys.Shift | Keys.End, EditCommands.SelectLineEnd);
            m_keyBinder.Bind(Keys.Control | Keys.Home, EditCommands.DocumentStart);
            m_keyBinder.Bind(Keys.Control | Keys.End, EditCommands.DocumentEnd);
            m_keyBinder.Bind(Keys.PageUp, EditCommands.PageUp);
            m_keyBinder.Bind(Keys.PageDown, EditCommands.PageDown);
            m_keyBinder.Bind(Keys.Shift | Keys.PageUp, EditCommands.SelectPageUp);
            m_keyBinder.Bind(Keys.Shift | Keys.PageDown, EditCommands.SelectPageDown);
            m_keyBinder.Bind(Keys.Back, EditCommands.Backspace);
            m_keyBinder.Bind(Keys.Delete, EditCommands.Delete);
            m_keyBinder.Bind(Keys.Enter, EditCommands.NewLine);
            m_keyBinder.Bind(Keys.Tab, EditCommands.Tab);
            m_keyBinder.Bind(Keys.Shift | Keys.Tab, EditCommands.ShiftTab);
            m_keyBinder.Bind(Keys.Control | Keys.C, EditCommands.Copy);
            m_keyBinder.Bind(Keys.Control | Keys.Insert, EditCommands.Copy);
            m_keyBinder.Bind(Keys.Control | Keys.X, EditCommands.Cut);
            m_keyBinder.Bind(Keys.Shift | Keys.Delete, EditCommands.Cut);
            m_keyBinder.Bind(Keys.Control | Keys.V, EditCommands.Paste);
            m_keyBinder.Bind(Keys.Shift | Keys.Insert, EditCommands.Paste);
            m_keyBinder.Bind(Keys.Control | Keys.Z, EditCommands.Undo);
            m_keyBinder.Bind(Keys.Control | Keys.Y, EditCommands.Redo);
            m_keyBinder.Bind(Keys.Control | Keys.A, EditCommands.SelectAll);
            m_keyBinder.Bind(Keys.Insert, EditCommands.ToggleInsert);
            m_keyBinder.Bind(Keys.Control | Keys.F, EditCommands.Find);
            m_keyBinder.Bind(Keys.Control | Keys.H, EditCommands.Replace);
            m_keyBinder.Bind(Keys.Control | Keys.G, EditCommands.GoTo);
        }

        /// <summary>A key with no binding: a plain or shifted character key is left for OnKeyPress to type.</summary>
        private void OnUnprocessedKeyPress(object sender, ProcessCommandsEventArgs e)
        {
            Keys modifiers = e.KeyData & Keys.Modifiers;
            // Only unmodified, Shift and Ctrl+Alt keys are handed on for typing; Ctrl+Alt is
            // included because AltGr arrives as that combination on Windows. Other combinations
            // leave the flag as it was.
            if (modifiers == Keys.None || modifiers == Keys.Shift || modifiers == (Keys.Control | Keys.Alt))
            {
                m_bKeyPressHandled = false;
            }
        }

        private void TabKey()
        {
            // A selection spanning more than one line is indented line by line; anything else
            // types a tab, replacing a one-line selection.
            if (!m_selection.IsEmpty() && SelectedText.Contains("\n"))
            {
                AddTabsToSelection(true);
            }
            else
            {
                InsertChar('\t');
            }
        }

        /// <summary>
        /// Lines that fit in the client area above the bottom scroll offset, less one, and never
        /// below 1; 16 is used as the line height without a parser. Example: height 400, offset 16
        /// and line height 16 give 384/16 - 1 = 23.
        /// </summary>
        private int LinesPerPage => Math.Max(1, (int)((ClientSize.Height - ScrollOffsetBottom) / (m_parser?.LineHeight ?? 16f)) - 1);

        private void Move(bool select, Action move)
        {
            if (m_parser == null)
            {
                return;
            }
            // When selecting, the anchor is placed before the caret moves and the range end
            // follows the caret afterwards. A plain move drops the selection first. Scroll info is
            // updated in both cases.
            if (select)
            {
                StartSelection();
            }
            else
            {
                StopSelection();
                SelectionCancel();
            }
            move();
            if (select)
            {
                SetSelectionEnd(GetNearestParsePointLeft(CurrentLine, CurrentColumn));
            }
            UpdateScrollInfo();
        }

        private void MoveLeftTarget()
        {
            RenderedLine line = CurrentLineInstanceInternal;
            if (CurrentColumn > 1)
            {
                int col = CurrentColumn - 1;
                // Stepping left onto a collapsed marker jumps to the marker's first column, so the
                // folded region is crossed in one step. From column 1 the caret goes to the end of
                // the previous line, and at (1,1) it stays.
                if (line?.FindLexemByColumn(col) is RenderedLexem lexem && lexem.IsCollapsedMarker)
                {
                    col = lexem.Column;
                }
                CurrentColumn = col;
            }
            else if (CurrentLine > 1)
            {
                RenderedLine prev = (RenderedLine)m_parser.GetLine(CurrentLine - 1);
                CurrentPosition = new Point(prev.LineLength + 1, CurrentLine - 1);
            }
        }

        private void MoveRightTarget()
        {
            RenderedLine line = CurrentLineInstanceInternal;
            // The caret may pass the line end only in virtual space mode, and in that mode it
            // never wraps to the next line. A collapsed marker under the caret is skipped to its
            // end column (Column + Length).
            if (line != null && (CurrentColumn <= line.LineLength || VirtualSpaceMode))
            {
                int col = CurrentColumn + 1;
                if (line.FindLexemByColumn(CurrentColumn) is RenderedLexem lexem && lexem.IsCollapsedMarker)
                {
                    col = lexem.Column + lexem.Length;
                }
                CurrentColumn = col;
            }
            else if (CurrentLine < m_parser.TotalLines)
            {
                CurrentPosition = new Point(1, CurrentLine + 1);
            }
        }

        private void MoveVertical(int lines)
        {
            // The target is clamped to 1..TotalLines. When clamping keeps the caret on its own
            // line, the move goes to that line's start (upwards) or end (downwards).
            int target = Math.Max(1, Math.Min(m_parser.TotalLines, CurrentLine + lines));
            if (target == CurrentLine)
            {
                CurrentColumn = lines < 0 ? 1 : ((RenderedLine)m_parser.GetLine(target)).LineLength + 1;
                return;
            }
            RectangleF r = m_parser.VirtualToGraphical(CurrentPosition);
            RenderedLine line = (RenderedLine)m_parser.GetLine(target);
            // The pixel x of the caret is carried over: the point one pixel inside the target line
            // is turned back into a column. If the caret was at or right of the middle of that
            // character cell, the next column is taken. Example: cell at x 100 with width 8 and
            // caret x 104 gives 104 >= 104, so the column goes up by one.
            Point v = m_parser.GraphicalToVirtual(new Point((int)r.X + 1, (int)line.Y + 1), VirtualSpaceMode);
            RectangleF c = m_parser.VirtualToGraphical(v);
            if (r.X >= c.X + c.Width / 2 && v.X <= line.LineLength)
            {
                v.X++;
            }
            CurrentPosition = v;
        }

        private void WordLeftTarget()
        {
            RenderedLine line = CurrentLineInstanceInternal;
            // At column 1 or with no line, this acts like MoveLeftTarget and goes to the previous
            // line's end.
            if (CurrentColumn == 1 || line == null)
            {
                MoveLeftTarget();
                return;
            }
            ILexem lexem = line.FindLexemByColumn(CurrentColumn - 1);
            // Whitespace lexems to the left are skipped; the caret lands at the start of the first
            // non-blank lexem found, or at column 1.
            while (lexem != null && string.IsNullOrWhiteSpace(lexem.Text) && lexem.Column > 1)
            {
                lexem = line.FindLexemByColumn(lexem.Column - 1);
            }
            CurrentColumn = lexem?.Column ?? 1;
        }

        private void WordRightTarget()
        {
            RenderedLine line = CurrentLineInstanceInternal;
            // Past the line end, this acts like MoveRightTarget.
            if (line == null || CurrentColumn > line.LineLength)
            {
                MoveRightTarget();
                return;
            }
            ILexem lexem = line.FindLexemByColumn(CurrentColumn);
            // Jumps to the end of the lexem under the caret, and also past one whitespace lexem
            // that follows it.
            int col = lexem.Column + lexem.Length;
            ILexem next = line.FindLexemByColumn(col);
            if (next != null && string.IsNullOrWhiteSpace(next.Text))
            {
                col = next.Column + next.Length;
            }
            CurrentColumn = col;
        }
        #endregion

        #region Formats
        /// <summary>A back colour format (with optional fore colour, border and hatch).</summary>
        public ISnippetFormat RegisterBackColorFormat(Color backColor, Color foreColor, Color borderColor, HatchStyle hatchStyle, bool useHatch)
        {
            // Builds a new format object each call without adding it to any layer. The border is
            // solid only when a border colour is given.
            return new SnippetFormat
            {
                BackColor = backColor,
                ForeColor = foreColor,
                BorderColor = borderColor,
                BorderStyle = borderColor == Color.Empty ? FrameBorderStyle.None : FrameBorderStyle.Solid,
                BorderWeight = BorderWeight.Thin,
                HatchStyle = hatchStyle,
                UseHatchFill = useHatch,
            };
        }

        /// <summary>Adds the format to the layer for each line of the range separately.</summary>
        protected void ApplyFormatToEachLine(IDynamicFormatsLayer layer, CoordinatePoint start, CoordinatePoint end, ISnippetFormat format)
        {
            // Ends may come in either order. One format is added per line: the first line from the
            // start point to its end, middle lines whole, and the last line from its start to the
            // end point. A one-line range gives a single piece.
            CoordinatePoint top = start <= end ? start : end, bottom = start <= end ? end : start;
            top.UpdateVirtualCoordinates();
            bottom.UpdateVirtualCoordinates();
            for (int i = top.VirtualLine; i <= bottom.VirtualLine; i++)
            {
                RenderedLine line = (RenderedLine)m_parser.GetLine(i);
                CoordinatePoint a = i == top.VirtualLine ? top : m_parser.GetCoordinatePoint(line.LineStartPoint);
                CoordinatePoint b = i == bottom.VirtualLine ? bottom : m_parser.GetCoordinatePoint(line.LineEndPoint);
                layer.Add(a, b, format);
            }
        }

        /// <summary>Selects a found match and scrolls it into view (the caret goes to its start when searching up).</summary>
        public void MarkSearchResult(FindResult result, bool searchUp)
        {
            if (result == null || result.StartPoint == null || result.EndPoint == null || m_parser == null)
            {
                return;
            }
            // The match is brought into view before its points are turned into coordinates. When
            // searching up, the caret goes to the match start.
            m_parser.EnsureVisibility(result.StartPoint, result.EndPoint);
            CoordinatePoint start = m_parser.GetCoordinatePoint(result.StartPoint);
            CoordinatePoint end = m_parser.GetCoordinatePoint(result.EndPoint);
            if (searchUp)
            {
                SelectToCaret(end, start);
            }
            else
            {
                SelectToCaret(start, end);
            }
            IDynamicFormatsLayer layer = m_formatManager[DEF_LAYER_NAME_SEARCH];
            // The search layer is cleared, so only the latest match stays highlighted.
            layer.Clear();
            layer.Add(start, end, RegisterBackColorFormat(Color.FromArgb(255, 200, 80), Color.Empty, Color.Empty, HatchStyle.Horizontal, false));
            UpdateScrollInfo();
            InvalidateAll();
        }

        /// <summary>Adds a wavy underline from start to end ((column, line) points).</summary>
        public void SetUnderline(Point start, Point end, Color color)
        {
            // X is the column and Y the line. Each call adds another entry to the underline layer.
            CoordinatePoint a = GetNearestParsePointLeft(start.Y, start.X), b = GetNearestParsePointRight(end.Y, end.X);
            m_formatManager[DEF_LAYER_NAME_UNDERLINE].Add(a, b, new SnippetFormat { BorderColor = color });
            InvalidateAll();
        }

        /// <summary>Removes the wavy underlines within start..end ((column, line) points).</summary>
        public void RemoveUnderline(Point start, Point end)
        {
            if (m_parser == null)
            {
                return;
            }
            CoordinatePoint a = GetNearestParsePointLeft(start.Y, start.X), b = GetNearestParsePointRight(end.Y, end.X);
            IDynamicFormatsLayer layer = m_formatManager[DEF_LAYER_NAME_UNDERLINE];
            // The formats found for the range are copied into a new list first, so the layer is
            // not changed while its own result is being enumerated.
            foreach (DynamicFormat f in new ArrayList(layer[a, b]))
            {
                layer.Remove(f);
            }
            InvalidateAll();
        }
        #endregion

        #region Collapsing
        /// <summary>Sorts the regions that start on the line into collapsed and expanded ones.</summary>
        protected void FillLineCollapsers(RenderedLine line, IList collapsed, IList notCollapsed)
        {
            if (line == null)
            {
                return;
            }
            // Each collapser is added to a list at most once, even if several lexems on the line
            // share it. The lists may already hold entries from earlier calls.
            foreach (RenderedLexem lexem in line.LineLexems)
            {
                if (lexem.Collapser == null)
                {
                    continue;
                }
                IList list = lexem.Collapser.Collapsed ? collapsed : notCollapsed;
                if (!list.Contains(lexem.Collapser))
                {
                    list.Add(lexem.Collapser);
                }
            }
        }

        /// <summary>Collapses or expands the regions and keeps the caret on its text.</summary>
        protected bool ProcessCollapsing(IList collapsers, bool collapse)
        {
            if (m_parser == null)
            {
                return false;
            }
            // The caret is kept as a parse point before anything changes, so it stays on the same
            // text after line numbers shift. The method returns true whenever a parser exists.
            CoordinatePoint caret = GetNearestParsePointLeft(CurrentLine, CurrentColumn);
            foreach (ICollapser c in collapsers)
            {
                c.Collapsed = collapse;
            }
            AfterCollapsing(caret);
            return true;
        }

        private void AfterCollapsing(CoordinatePoint caret)
        {
            // Line information must be updated first, so that the caret point's virtual
            // coordinates are computed against the new folding. The caret point is disposed once
            // it has been used.
            m_parser.UpdateLineInformation();
            if (caret != null)
            {
                caret.UpdateVirtualCoordinates();
                m_CursorManager.CursorVirtualCoordinates.Position = new Point(caret.VirtualColumn, caret.VirtualLine);
                caret.Dispose();
            }
            m_CursorManager.Update();
            UpdateScrollInfo();
            InvalidateAll();
        }

        public void CollapseAll()
        {
            if (m_parser == null)
            {
                return;
            }
            // Same pattern as ProcessCollapsing: keep the caret as a parse point, change the
            // folding, then restore the caret through AfterCollapsing.
            CoordinatePoint caret = GetNearestParsePointLeft(CurrentLine, CurrentColumn);
            m_parser.CollapseAll();
            AfterCollapsing(caret);
        }

        public void ExpandAll()
        {
            if (m_parser == null)
            {
                return;
            }
            CoordinatePoint caret = GetNearestParsePointLeft(CurrentLine, CurrentColumn);
            m_parser.ExpandAll();
            AfterCollapsing(caret);
        }
        #endregion
    }
}
