/*
 * Handles keyboard and mouse input for the stream editor. Key-down, key-press and key-up pass each
 * key through the context choice list, the context prompt, code snippets and the key binder before
 * any character is inserted. Mouse-down, move and up place the caret, build stream, block and
 * whole-line selections, drag selected text out with drag-and-drop, and toggle folds in the
 * collapse strip. The handlers share flags across calls: OnKeyDown sets m_bKeyPressHandled and
 * m_bKeyUpHandled, which decide whether the following OnKeyPress inserts text and whether OnKeyUp
 * ends a Shift selection. OnMouseDown records the press point, the hit area and the line-selection
 * anchor, which OnMouseMove reads until OnMouseUp resets them. Double-clicks select a word,
 * widened across dots and bracketed indexes, and right-to-left helpers mirror x coordinates before
 * they reach the cursor code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Lanvaria.Shared.Utils.KeyBinding;
using Lanvaria.Windows.Forms.Edit.Design;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;
using Lanvaria.Windows.Forms.Edit.Utils;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms.VisualStyles;
using Application = System.Windows.Forms.Application;
using System.Drawing;
using Lanvaria.Windows.Forms.Edit;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Lanvaria.Windows.Forms.Edit
{
    /// <summary>
    /// 流编辑器控件。
    /// ScrollableControl,还增加了显示代码结构和折叠的功，以及添加了书签和代码补全功能。
    /// </summary>
    public partial class StreamEditControl : IntelliScrollableControl, IKeyBinderContainer, ILongOperationControllerInternal, ILongOperationController, ISupportInitialize
    {
        #region Public Methods

        /// <summary>
        /// The first two branches move focus on Tab and Shift+Tab when m_bTransferFocusOnTab is set
        /// and no choice list is open. Every other key goes to the popups, snippets and key binder
        /// in the order below. isKeyPressed is true only while this method runs.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            isKeyPressed = true;
            //记录鼠标位置
            m_position = Control.MousePosition;
            // m_position, stored just above from the screen mouse position, is what OnMouseMove
            // compares against to decide whether the pointer has moved away and a tooltip may
            // show.
            if (m_tip != null)
                m_tip.Hide();
            //on pressing Escape
            if (e.KeyData == Keys.Escape)
            {
               // Escape clears editline and repaints only in stream mode or with block selection
               // enabled. The key still goes on through the general branch below.
               if ((SelectionMode == SelectionMode.Stream) || EnableBlockSelection)
               {
                 editline = false;
                 InvalidateAll();
               }
            }

            // True only right after Ctrl+A. Any other key clears it, and a single mouse click
            // clears it too.
            m_BlockSelectionModeDeactivate = (e.KeyData == (Keys.A | Keys.Control));
            // With focus transfer on, Tab leaves the editor instead of being typed. When a context
            // choice list is open, Tab falls through to the list handling below instead.
            if (e.KeyData == Keys.Tab && m_bTransferFocusOnTab && !ContextChoiceOn)
            {
                m_bKeyPressHandled = false;
                m_bKeyUpHandled = false;
                m_MouseOperation = false;
                // Marks the input as keyboard-driven. A left mouse press sets these two flags the
                // other way round.
                m_KeyOperation = true;
                base.OnKeyDown(e);
                // The next control is chosen relative to the container, so focus moves to whatever
                // follows the container in tab order, wrapping at the end.
                if (GetContainerControl() != null)
                {
                    if (GetContainerControl() is EditControl)
                    {
                        EditControl ed = (GetContainerControl() as EditControl);
                        if (ed != null && TopLevelControl != null)
                            TopLevelControl.SelectNextControl(ed, true, true, true, true);
                    }
                    else if (GetContainerControl() is Control)
                    {
                        Control ec = (GetContainerControl() as Control);
                        if (ec != null && TopLevelControl != null)
                            TopLevelControl.SelectNextControl(ec, true, true, true, true);
                    }
                }

                // With m_bKeyPressHandled true, OnKeyPress inserts nothing for this Tab. With
                // m_bKeyUpHandled true, OnKeyUp does not treat its release as a Shift release.
                m_bKeyPressHandled = true;
                m_bKeyUpHandled = true;
                e.Handled = true;
            }
            else if (e.KeyData == (Keys.LButton |Keys.Back | Keys.Shift) && m_bTransferFocusOnTab && !ContextChoiceOn)
            {
                m_bKeyPressHandled = false;
                m_bKeyUpHandled = false;
                base.OnKeyDown(e);
                StopSelection();
                if (GetContainerControl() != null)
                {
                    if (GetContainerControl() is EditControl)
                    {
                        EditControl ed = (GetContainerControl() as EditControl);
                        if (ed != null && TopLevelControl != null)
                            TopLevelControl.SelectNextControl(ed, false, true, true, true);
                    }
                    else if (GetContainerControl() is Control)
                    {
                        Control ec = (GetContainerControl() as Control);
                        if (ec != null && TopLevelControl != null)
                            TopLevelControl.SelectNextControl(ec, false, true, true, true);
                    }
                }

                m_bKeyPressHandled = true;
                m_bKeyUpHandled = true;
                e.Handled = true;
            }
            else
            {
                lock (this)
                {
                    HideIndentGuideline();
                    //Save ContextChoiceOn
                    bool contextChoiceWasOn = ContextChoiceOn;

                    // Any drag-and-drop highlight rectangle is cleared as soon as a key is handled
                    // here.
                    DragDropRectangle = RectangleF.Empty;
                    // m_bKeyPressHandled is false only while the base handlers run, then set to
                    // true. OnKeyPress inserts the character only if a step below puts it back to
                    // false.
                    m_bKeyPressHandled = false;
                    base.OnKeyDown(e);
                    m_bKeyPressHandled = true;

                    // When no KeyDown subscriber handled the key, the open popups get it in turn:
                    // the context prompt or choice list first, then the snippet popup and the
                    // snippet manager.
                    if (!e.Handled)
                    {
                        if (ContextChoiceOn)
                        {
                            // With both popups open, m_IntellisenseType decides which one receives
                            // the key. With only the choice list open, the list always gets it.
                            if (ContextPromptOn)
                            {
                                switch (m_IntellisenseType)
                                {
                                    case IntellisenseType.ContextPrompt:
                                        if (m_contextPrompt != null)
                                            e.Handled = m_contextPrompt.ProcessKey(e.KeyData);
                                        break;
                                    case IntellisenseType.ContextChoice:
                                        if (m_controllerContextChoice != null)
                                            m_controllerContextChoice.ProccessKeys(e);
                                        break;
                                }
                            }
                            else
                            {
                                if (m_controllerContextChoice != null)
                                    m_controllerContextChoice.ProccessKeys(e);
                            }

                        }
						// The prompt gets the key here whenever nothing above marked it handled,
						// which also covers the case where only the prompt is open.
						if (!e.Handled && ContextPromptOn)
                        {
                            if (m_contextPrompt != null)
                                e.Handled = m_contextPrompt.ProcessKey(e.KeyData);
						}
                        // The snippet popup sees the key even when something above already handled
                        // it. The snippet manager sees it only when nothing has.
                        if (m_codeSnippetsPopupController != null && m_codeSnippetsPopupController.IsVisible)
                        {
                            m_codeSnippetsPopupController.ProccessKeys(e);
                        }
                        if (m_codeSnippetsManager != null && !e.Handled)
                        {
                            m_codeSnippetsManager.ProcessKeys(e);
                        }
                        // Holding Alt alone with block selection enabled switches to block
                        // selection. m_blockAlt and altkey record this, and a selection is started
                        // from the caret.
                        if ((ModifierKeys == Keys.Alt) && EnableBlockSelection)
                        {
                            m_blockAlt = true;
                            altkey = true;
                            StartSelection();
                        }

                        if (!e.Handled)
                        {
						    // Tab over a selection that lies within one line replaces the selected
						    // text with indentation. The selection is first put in forward order,
						    // because it may have been made from right to left.
						    if (e.KeyData == Keys.Tab && !string.IsNullOrEmpty(SelectedText) && !SelectedText.Contains("\n"))
						    {
							    if (Selection != null && Selection.Start != null && Selection.End != null)
							    {
								    if (Selection.Start.VirtualLine == Selection.End.VirtualLine && Selection.Start.VirtualColumn > Selection.End.VirtualColumn)
								    {
									    SetSelection(Selection.End.VirtualColumn, Selection.End.VirtualLine,Selection.Start.VirtualColumn, Selection.Start.VirtualLine);
								    }

								    // The same swap is applied when Start is on a later line than
								    // End.
								    if(Selection.Start.VirtualLine > Selection.End.VirtualLine)
								    {
									    SetSelection(Selection.End.VirtualColumn, Selection.End.VirtualLine, Selection.Start.VirtualColumn, Selection.Start.VirtualLine);
                                    }
								    ClearSelectedTextForTab();
							    }
						    }

                            // Find keyboard bind
                            if (m_keyBinder != null)
                                if ((e.KeyData & Keys.Control) != 0)
                                    if ((e.Modifiers & Keys.Shift) != 0)
                                        m_keyBinder.ProcessKey(e.Modifiers);

                            // For Ctrl+Shift chords the key binder first receives the modifiers
                            // alone, then the full key here. m_bAltPressed is true for Alt,
                            // Ctrl+Alt and Ctrl+Shift+Alt; then, or when there is no key binder,
                            // the binder is skipped and m_bKeyPressHandled returns to false. That
                            // lets characters typed with AltGr, which Windows reports as Ctrl+Alt,
                            // reach OnKeyPress.
                            m_bAltPressed = (Control.ModifierKeys == Keys.Alt || Control.ModifierKeys == (Keys.Control | Keys.Alt) || Control.ModifierKeys == (Keys.Shift | Keys.Control | Keys.Alt));
                            if (!m_bAltPressed && m_keyBinder != null)
                                m_keyBinder.ProcessKey(e.KeyData);
                            else
                                m_bKeyPressHandled = false;

                            // Pressing Shift starts a selection from the caret, unless the choice
                            // list's autocomplete string is shown. OnKeyUp stops it when Shift is
                            // released.
                            if (e.KeyCode == Keys.ShiftKey)
                                if (m_controllerContextChoice != null)
                                    if (!m_controllerContextChoice.AutoCompleteStringShown)
									     StartSelection();

                            //update choice
                            if (ContextChoiceOn && contextChoiceWasOn)
                                if (Keys.Control != e.KeyData && Keys.Alt != e.KeyData && e.KeyCode != Keys.ShiftKey)
                                    UpdateContextChoice();

                            //update prompt
                            if (ContextPromptOn)
                            {
                                // The prompt is refreshed after every unhandled key while it is
                                // open. The choice list above is refreshed only when it was open
                                // both before and after this key, and the key was not a bare Ctrl,
                                // Alt or Shift.
                                UpdateContextPrompt();
                            }
                        }
                    }
                }
            }
            // Pending selectionToInsert entries are dropped after each key in these modes. A click
            // in the text clears them as well.
            if ((SelectionMode == SelectionMode.Stream) || EnableBlockSelection)
            {
                if (selectionToInsert.Count > 0)
                {
                    selectionToInsert.Clear();
                }
            }
            isKeyPressed = false;
        }

        /// <summary>
        /// Removes the selected text and then calls TabifySelection. OnKeyDown calls it only for a
        /// non-empty single-line selection, after putting Start before End.
        /// </summary>
        private void ClearSelectedTextForTab()
        {
            DeleteText(Selection.Start, Selection.End);
            TabifySelection();
        }

        /// <summary>
        /// Ends any selection when a key goes up in stream mode, or while Alt alone is held with
        /// block selection enabled, and clears the Alt state flags.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            lock (this)
            {
                base.OnKeyUp(e);
                //on releasing alt
                if (e.KeyCode == Keys.Menu)
                {
                    // Keys.Menu is the Alt key. Clearing altkey changes the argument the mouse
                    // handlers pass to GraphicalToVirtual in block mode.
                    altkey = false;
                }
                //Stop selection!
                if ((SelectionMode == SelectionMode.Stream) ||
                    (Control.ModifierKeys == Keys.Alt && EnableBlockSelection))
                {
                    StopSelection();
                }

                // m_bAltPressed is reset when the modifiers still held at release are Alt,
                // Ctrl+Alt or Shift alone.
                if (Control.ModifierKeys == Keys.Alt || Control.ModifierKeys == (Keys.Control | Keys.Alt) ||
                    Control.ModifierKeys == Keys.Shift)
                    m_bAltPressed = false;

                // Releasing Shift ends the Shift selection unless KeyDown marked the key-up as
                // handled, as both Tab branches do.
                if ((!e.Handled) && (!m_bKeyUpHandled))
                {
                    if (e.KeyCode == Keys.ShiftKey)
                        StopSelection();
                }
            }
            isToolTipOn = false;
        }

        /// <summary>
        /// Inserts the typed character only when OnKeyDown left m_bKeyPressHandled false and a
        /// parser exists. ProcessIntellisenseKey runs before the insert and, when that call does
        /// not handle the key, again after it.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            lock (this)
            {
                isKeyPressed = true;
                base.OnKeyPress(e);

                // With the it-IT input language and Alt held, insertion is allowed even if an
                // earlier step marked the key press as handled.
                if (InputLanguage.CurrentInputLanguage.Culture.Name == "it-IT" && m_bAltPressed)
                    m_bKeyPressHandled = false;

                if ((!e.Handled) && m_parser != null)
                {
                    if (!m_bKeyPressHandled)
                    {
                        // The snippet manager receives typed characters only while Activated. A
                        // single mouse click turns Activated off.
                        if (m_codeSnippetsManager.Activated)
                            m_codeSnippetsManager.ProcessKeys(e);
                        StopSelection();
                        ProcessIntellisenseKey(e);
                        if (!e.Handled)
                        {
							ProcessAutoReplace(e.KeyChar);
                            // Character 27 is Escape. It still passes through auto-replace and
                            // intellisense but is not inserted.
                            if (e.KeyChar != 27)
                                InsertChar(e.KeyChar);
                            ProcessIntellisenseKey(e);
                            e.Handled = true;
                        }
                    }
                }
                isKeyPressed = false;
            }
        }

        /// <summary>
        /// Sets the mouse cursor shape first. Then, while a button is held, it starts dragging the
        /// selected text, extends a stream or block selection, turns a double-click into a
        /// word-drag selection, or extends a whole-line selection begun in the margin.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            //鼠标悬浮，停止，会触发工具提示
            isToolTipOn = false;
            //这个判断使得鼠标移动离开起点，才去判断是滚动还是拖动
            if (m_position != Control.MousePosition)
            {
                isToolTipOn = true;
            }
            lock (this)
            {
                Point ptMouse = new Point(e.X, e.Y);
                bool mouseButtonDown = e.Button != MouseButtons.None;
                // While a button is held, the hit areas recorded at the press are used instead of
                // the current point. A drag that leaves the text area therefore keeps behaving as
                // the press began.
                bool clickInMargin = mouseButtonDown ? m_bClickedInSelectionMargin : PointBelongToSelectionArea(ptMouse);
                bool clickInText = mouseButtonDown ? m_bClickedInText : PointBelongToTextArea(ptMouse) && !clickInMargin;

                if ((SelectionMode == SelectionMode.Stream) ||
                    EnableBlockSelection)
                {
                    // MouseMovePoint is updated only between press and release, because OnMouseUp
                    // sets isMouseUp.
                    if (!isMouseUp)
                    {
                        MouseMovePoint = e.Location;
                    }
                }
                // The text cursor (SpecialCursor null) shows over text outside the selection or
                // while a button is held. SelectLineCursor shows over an unpressed selection, over
                // the margin, during a line selection and outside the text. DefaultCursor covers
                // what remains, such as a held button outside both text and margin.
                if (!IsIntellyScrollActive)
                {
                    bool bBelongsToSelectedText = false;

                    if (!(Selection.IsEmpty()))
                    {
                        bBelongsToSelectedText = PointBelongsToSelection(ptMouse);
                    }

                    if (clickInText && (!bBelongsToSelectedText || mouseButtonDown))
                    {
                        SpecialCursor = null;
                    }
                    else if ((clickInText & bBelongsToSelectedText) && !mouseButtonDown)
                    {
                        SpecialCursor = SelectLineCursor;
                    }
                    else if (clickInMargin || m_iLastLineInLineSelection > 0)
                    {
                        SpecialCursor = SelectLineCursor;
                    }
                    else if (!clickInText && !bBelongsToSelectedText && !mouseButtonDown)
                    {
                        SpecialCursor = SelectLineCursor;
                    }
                    else
                    {
                        SpecialCursor = DefaultCursor;
                    }
                }
                base.OnMouseMove(e);
                // Moves with no button pressed end here, closing any selection left open.
                if (!mouseButtonDown)
                {
                    if (IsSelecting)
                        StopSelection();
                    return;
                }

                // A press inside the selection becomes a drag only after the pointer moves more
                // than 2 from the press point, as measured by GetDistance. OnMouseUp treats a
                // release within that distance as a plain click.
                if (m_bClickedInSelection && (GetDistance(m_pointClickPosition.X - e.X, m_pointClickPosition.Y - e.Y) > 2))
                {
                    m_bClickedInSelection = false;
                    m_bDraggingSelectedText = true;
                    // The dragged ranges are cloned from the selection with AttachToEvents set on
                    // both ends. They stay in m_rangeDragging until OnMouseUp clears it.
                    m_rangeDragging = (ComplexTextRange)m_selection.Clone();

                    foreach (TextRange range in m_rangeDragging.Ranges)
                    {
                        range.End.AttachToEvents = range.Start.AttachToEvents = true;
                    }

                    string selectedText = SelectedText;

                    // Block selections, and any selection in stream or block mode, are also put on
                    // the clipboard through SetBlockClipboardData before the drag starts.
                    if (Selection.IsBlock())
                    {
                        SetBlockClipboardData(selectedText);
                    }

                    if ((SelectionMode == SelectionMode.Stream) ||
                        EnableBlockSelection)
                    {
                        SetBlockClipboardData(selectedText);
                    }

                    // DoDragDrop returns only after the drop ends. A Move result, while
                    // m_bDraggingSelectedText is still set, deletes the source text inside one
                    // undo group, so a single undo restores it.
                    DragResult = DoDragDrop(SelectedText, DragDropEffects.Copy | DragDropEffects.Move);

                    if (m_bDraggingSelectedText && DragResult == DragDropEffects.Move)
                    {
                        UndoGroupOpen();
                        if (m_bDraggingSelectedText)
                        {
                            StopSelection();
                            SelectionCancel();
                        }
                        DeteleSelectedTextOnDrop();
                        UndoGroupClose();
                        InvalidateAll();
                        DragResult = DragDropEffects.None;
                        m_bDraggingSelectedText = false;
                        return;
                    }
                }
                else if (IsSelecting && clickInText)
                {
                    // A move back onto the press point changes nothing. Otherwise the caret
                    // follows the mouse, mirrored in right-to-left layout, and the control
                    // repaints in stream mode or in Alt block mode.
                    if (new Point(e.X, e.Y) == m_mouseDownPoint)
                        return;
                    Point newpoint = GetGraphicalCoordinateInRTL(e.X, e.Y);
                    SetCursorToPoint(newpoint.X, newpoint.Y);
                    if ((SelectionMode == SelectionMode.Stream) || (EnableBlockSelection && m_blockAlt))
                    {
                        Invalidate();
                    }
                }
                else if (m_bDoubleClicked && clickInText)
                {
                    // After a double-click, moving to another character restarts selection from
                    // the double-clicked point and carries the caret to the pointer.
                    Point ptMousePosition = PointToVirtualPosition(ptMouse);
                    // A double click occurred and the mouse has been moved
                    if (ptMousePosition != m_doubleClickedPoint)
                    {
                        m_bDoubleClicked = false;
                        CurrentPosition = m_doubleClickedPoint;

                        StartSelection();
                        m_bSelecting = true;
                        // An empty position leaves the caret at the double-clicked point.
                        if (ptMousePosition != Point.Empty)
                        {
                            CurrentPosition = ptMousePosition;
                        }
                    }
                }
                else if (m_iLastLineInLineSelection > 0)
                {
                    // For line selection from the margin, the line under the pointer is found by
                    // converting a point at x=1 with the scroll offset removed. The
                    // VirtualSpaceMode, altkey or true argument is chosen the same way OnMouseDown
                    // chose it.
                    Point position = Point.Empty;
                    if (!EnableBlockSelection)
                        position = m_CursorManager.PositionConverter.GraphicalToVirtual(new Point(1, (e.Y) - AutoScrollPosition.Y), VirtualSpaceMode);
                    else
                        position = m_CursorManager.PositionConverter.GraphicalToVirtual(new Point(1, (e.Y) - AutoScrollPosition.Y),altkey);
                    if (SelectionMode == SelectionMode.Stream)
                        position = m_CursorManager.PositionConverter.GraphicalToVirtual(new Point(1, (e.Y) - AutoScrollPosition.Y), true);
                    if (position.IsEmpty)
                        return;
                    bool bDirectionDown = position.Y < m_iLastLineInLineSelection;
                    CoordinatePoint end = GetNearestParsePointRight(position.Y, GetLineLength(position.Y));
                    CoordinatePoint start = GetNearestParsePointLeft(m_iLastLineInLineSelection + (bDirectionDown ? 1 : 0), 1);

                    // Skips the reset when the selection already has these ends, so repeated moves
                    // within one line leave it as it is.
                    if (m_selection.Exists() && m_selection.Start == start && m_selection.End == end)
                            return;

                    StopSelection();
                    SelectionCancel();
                    SetSelectionStart(start);
                    SetSelectionEnd(end);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        /// <summary>
        /// A left press records the press point and marks the input as mouse-driven. A repeated
        /// click goes to DoubleClickFromMouseDown; a single click closes popups, checks whether the
        /// press is inside the selection, places the caret and starts a selection, starts line
        /// selection in the margin, or toggles a fold in the collapse strip.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click gives the editor the keys, also after its find or replace window had them.
            Focus();
            if (e.Button == MouseButtons.Left)
            {
                m_mouseDownPoint = new Point(e.X, e.Y);
                MousedownPoint = e.Location;
                m_MouseOperation = true;
                m_KeyOperation = false;
                isMouseUp = false;
            }
            // e.Clicks above 1 skips all single-click handling below, so the double-click keeps
            // the caret the first click placed.
            if (e.Clicks > 1)
                DoubleClickFromMouseDown(EventArgs.Empty);
            else
            {
                if (m_BlockSelectionModeDeactivate)
                {
                    m_BlockSelectionModeDeactivate = false;
                }
                // A single click deactivates the snippet manager, so OnKeyPress stops passing it
                // characters.
                m_codeSnippetsManager.Activated = false;
                m_bClickedInSelection = false;
                if ((SelectionMode == SelectionMode.Stream) ||
                                        EnableBlockSelection)
                {
                    editline = false;
                }
                lock (this)
                {
                    // Without a parser only the base handler runs. The early return also keeps it
                    // from being called a second time at the end.
                    if (m_parser == null)
                    {
                        base.OnMouseDown(e);
                        return;
                    }

                    // Any open choice list or prompt is closed by the press.
                    m_controllerContextChoice.Close();

                    if (ContextPromptOn)
                        m_contextPrompt.Close();

                    Point ptMouse = new Point(e.X, e.Y);
                    bool clickInMargin = PointBelongToSelectionArea(ptMouse);
                    bool clickInText = PointBelongToTextArea(ptMouse) && !clickInMargin;

                    // The hit areas are stored so OnMouseMove judges a drag by where it began.
                    m_bClickedInSelectionMargin = clickInMargin;
                    m_bClickedInText = clickInText;


                    bool bBelongsToSelectedText = false;

                    if (!(Selection.IsEmpty()))
                    {
                        bBelongsToSelectedText = PointBelongsToSelection(ptMouse);
                    }

                    // A press inside the selection in block mode keeps block mode. A left press
                    // outside the selection cancels it, clears a block selection, and keeps block
                    // mode only while Alt is held.
                    if (bBelongsToSelectedText && m_blockAlt)
                    {
                        if (Control.ModifierKeys == Keys.Alt)
                        {
                            m_blockAlt = true;
                        }
                    }
                    else if (!bBelongsToSelectedText && e.Button == MouseButtons.Left)
                    {
                        SelectionCancel();
                        if (m_blockAlt)
                        {
                            m_selection.Clear();
                        }
                        if (Control.ModifierKeys != Keys.Alt)
                            m_blockAlt = false;
                    }

                    if (clickInText | clickInMargin)
                    {
                        bool bStillBelongsToSelectedText = false;

                        if (!Selection.IsEmpty())
                        {
                            bStillBelongsToSelectedText = PointBelongsToSelection(ptMouse);
                        }
                        // Outside the selection in the text area, the caret moves to the press and
                        // a new selection starts there.
                        if (!bStillBelongsToSelectedText & clickInText)
                        {
                            if (!IsSelecting)
                            {
                                SelectionCancel();
                            }

                            selectionToInsert.Clear();
                            int prevCol = CurrentColumn;
                            Point pointer = GetGraphicalCoordinateInRTL(e.X, e.Y);
                            SetCursorToPoint(pointer.X, pointer.Y);
                            // When the caret lands on a multibyte lexeme and the two characters
                            // before it are multibyte too, the column moves one more step in the
                            // direction it moved from prevCol.
                            if (CurrentLineInstanceInternal.FindLexemByColumn(CurrentColumn) is RenderedLexem lexeme)
                            {
                                if (IsMultiByte(lexeme.Text))
                                {
                                    if ((CurrentColumn - 2) >= 0)
                                    {
                                        //Trimming empty lexeme is case of multibyte
                                        if (IsMultiByte(editControl.Lines[CurrentLine - 1].Substring(CurrentColumn - 2 , 2)))
                                        {
											if (CurrentColumn > prevCol)
												CurrentColumn = CurrentColumn + 1;
											else
												CurrentColumn = CurrentColumn - 1;
                                        }
                                    }
                                }
                            }
                            if ((SelectionMode == SelectionMode.Stream) || EnableBlockSelection)
                            {
								// In stream or block mode, a click on a blank line or past the
								// text gets one space inserted at CurrentColumn - 1 when the caret
								// is past column 1. For a line not yet changed,
								// m_parser.isEmptySpaceInserted is also set. Example: on line
								// "ab", a click at column 5 passes the check because 2 + 1 < 5.
								if (CurrentLineText.Trim() == string.Empty || (CurrentLineText.Length + 1) < CurrentColumn)
								{
									if (CurrentColumn > 1)
									{
										if (!(m_parser.GetLine(CurrentLine) as RenderedLine).Changed)
										{
											m_parser.isEmptySpaceInserted = true;
										}
										InsertText(CurrentLine, CurrentColumn - 1, " ");
									}
								}
                            }
                            StartSelection();
                        }
                        else if (e.Button == MouseButtons.Left && bStillBelongsToSelectedText)
                        {
                            m_bClickedInSelection = true; // left click in selection -> don't reset selection immediately
                            m_pointClickPosition = new Point(e.X, e.Y);
                        }

                        // A left press in the margin anchors whole-line selection at the line
                        // under the pointer. OnMouseMove extends it from
                        // m_iLastLineInLineSelection and OnMouseUp resets it to -1. In stream mode
                        // the conversion with true overrides the earlier one.
                        if (e.Button == MouseButtons.Left && clickInMargin)
                        {
                            var pos = Point.Empty;
                            if (!EnableBlockSelection)
                                pos = m_CursorManager.PositionConverter.GraphicalToVirtual(new Point(1, (e.Y) - AutoScrollPosition.Y), VirtualSpaceMode);
                            else
                                pos = m_CursorManager.PositionConverter.GraphicalToVirtual(new Point(1, (e.Y) - AutoScrollPosition.Y), altkey);

                            if (SelectionMode == SelectionMode.Stream)
                                pos = m_CursorManager.PositionConverter.GraphicalToVirtual(new Point(1, (e.Y) - AutoScrollPosition.Y), true);

                            m_iLastLineInLineSelection = pos.Y;
                            StopSelection();
                            SelectionCancel();
                            StartSelection();
                        }
                    }
                    else
                    {
                        // Outside text and margin, a press inside the collapse strip,
                        // DEF_COLLAPSE_AREA wide from CollapsingAreaOffset, toggles the line at
                        // that height. Subtracting AutoScrollPosition.Y turns the client y into a
                        // y within the scrolled content.
                        if (ShowCollapse && (e.X >= CollapsingAreaOffset && e.X < CollapsingAreaOffset + DEF_COLLAPSE_AREA))
                        {
                            ILexemLine line = m_parser.GetLineByY(e.Y - AutoScrollPosition.Y);
                            if (line != null)
                            {
                                ProcessClickOnLineCollapse(line);
                            }
                        }
                    }
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Gets the absolute coordinate in RTL cultures. This is required since graphical coordinate does not change when the cursorposition is changed
        /// due to RTL enabled control. Applicable only in RTL cultures
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Point GetGraphicalCoordinateInRTL(int x, int y)
        {
            // Only x changes, and only when RightToLeft is Yes. Example: Width 500,
            // ScrollOffsetRight 20, ScrollOffsetLeft 0, cursor width 2 and x 100 give 500 - 20 - 0
            // - 2 - 100 - 2 = 376.
            Point newpoint = new Point(x, y);
            if (RightToLeft == RightToLeft.Yes)
            {
                x = Width - ScrollOffsetRight - ScrollOffsetLeft - CursorManager.CursorGraphicalCoordinates.Size.Width - x - 2;
                newpoint = new Point(x, y);
            }
            return newpoint;
        }
        private bool IsCurrentKeyboardLayoutRTL()
        {
            // GetKeyboardLayoutName fills a buffer of eight hex digits plus a terminator. The low
            // 16 bits of that value are the language identifier used to build the culture, and its
            // TextInfo tells whether that language is written right to left. A failed call counts
            // as left to right.
            StringBuilder sb = new StringBuilder(9);
            bool returnValue = WinAPI.GetKeyboardLayoutName(sb);
            if (!returnValue)
                return false;
            CultureInfo cultureInfo = new CultureInfo((int.Parse(sb.ToString().Substring(0, 8), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture) & 0xFFFF), false);
            return cultureInfo.TextInfo.IsRightToLeft;
        }
        private RectangleF GetRectangleInRTL(RectangleF rect)
        {
            // In right-to-left layout x becomes TextDrawOffset + ScrollOffsetRight - x - width;
            // width, y and height are kept. Example: offsets 40 and 10, x 20 and width 10 give 40
            // + 10 - 20 - 10 = 20.
            float newX = rect.X;
            if (RightToLeft == RightToLeft.Yes)
            {
                float resX = TextDrawOffset + ScrollOffsetRight - newX - rect.Width;
                rect.X = resX;
            }
            return rect;
        }
        /// <summary>
        /// A release ends the selection and resets drag, double-click and line-selection state, so
        /// the next move with no button starts fresh.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isMouseUp = true;
            StopSelection();
            m_iLastLineInLineSelection = -1;
            m_bDraggingSelectedText = false;
            m_bDoubleClicked = false;
            m_rangeDragging = null;
            Mouseuppoint = e.Location;

            if (m_bClickedInSelection && (GetDistance(m_pointClickPosition.X - e.X, m_pointClickPosition.Y - e.Y) <= 2))
            {
                m_bClickedInSelection = false;
                // we have a click in the selection and did not move the mouse far enough to have drag mode
                // reset the selection to the current mouse position
                SetCursorToPoint(e.X, e.Y);
            }
        }

        /// <summary>
        /// Uses the caret the first click placed to find the lexeme under it, then selects that
        /// lexeme. Identifier-like lexemes are widened by StartPointSelect and EndPointSelect to a
        /// dotted, indexed expression. The caret is hidden while the selection is rebuilt, and
        /// m_doubleClickedPoint is saved for OnMouseMove.
        /// </summary>
        protected virtual void DoubleClickFromMouseDown(EventArgs e)
        {
            lock (this)
            {
                //Get point in client pane
                Point pt = PointToClient(Control.MousePosition);
                bool clickInText = PointBelongToTextArea(pt);
                bool clickInMargin = PointBelongToIndicatorMargin(pt);
                if (clickInText)
                {
                    // Double clicked on lexem
                    if (m_parser.GetLine(CurrentLine) is RenderedLine line
                        && line.FindLexemByColumn(CurrentColumn) is IRenderedLexem lexemByColumn)
                    {
                        CoordinatePoint startPosition = m_parser.GetCoordinatePoint(CurrentLine, lexemByColumn.Column);
                        CoordinatePoint endPosition = m_parser.GetCoordinatePoint(CurrentLine, lexemByColumn.Column + lexemByColumn.Length);
                        if (IsCheckGroupType(lexemByColumn))
                        {
                            StartPointSelect(line, CurrentLine, lexemByColumn.Column, ref startPosition);
                            EndPointSelect(line, CurrentLine, lexemByColumn.Column + lexemByColumn.Length, ref endPosition);
                        }
                        m_CursorManager.Visible = false;
                        // The caret goes to the end of the selected span.
                        m_CursorManager.CursorVirtualCoordinates.Position = new Point(endPosition.VirtualColumn, endPosition.VirtualLine);
                        StopSelection();
                        SelectionCancel();
                        SetSelectionStart(startPosition); //Select lexeme
                        SetSelectionEnd(endPosition);
                        m_CursorManager.Visible = true;
                        m_bDoubleClicked = true;
                        m_doubleClickedPoint = PointToVirtualPosition(pt);
                    }
                }
                else if (clickInMargin)
                {
                    // Double clicked in markers area
                    pt.X += TextDrawOffset;
                    // x was shifted by TextDrawOffset so the margin point maps to a text position
                    // on the same line. Only its line is passed to IndicatorMarginDoubleClick,
                    // together with that line's custom bookmark.
                    Point ptLogicalPos = PointToVirtualPosition(pt);
                    if (ptLogicalPos != Point.Empty)
                    {
                        if (IndicatorMarginDoubleClick != null)
                            IndicatorMarginDoubleClick.Invoke(this, new IndicatorClickEventArgs(ptLogicalPos.Y, Bookmarks.GetCustomBookmark(ptLogicalPos.Y)));
                    }
                }
            }
        }

        /// <summary>
        /// 点击外部单词 .开始，往左边找，跳过[]，直到出现点
        /// 结束则是右边找.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="nLineIndex"></param>
        /// <param name="nLineCol"></param>
        /// <param name="startPosition"></param>
        protected void StartPointSelect(RenderedLine line, int nLineIndex, int nLineCol, ref CoordinatePoint startPosition)
        {
            //双击在ee1.length时，返回的列数是7，找到71；这时会少找一个
            ILexem lexemByColumn = line.FindLexemByColumn(nLineCol - 1);
            // Returns without changing startPosition on a missing lexeme, or on a line or column
            // below 1.
            if (lexemByColumn == null || nLineIndex < 1 || nLineCol < 1)
                return;
            int contrastNum = 0;//初始下标对比数
            int numbers = 0;
            // Walks left one lexeme at a time from the column before the word, stepping back by
            // the length of the lexeme just seen. Dots and '#' are passed over as part of the
            // expression. Whitespace is passed over only when a '.' or '#' lies next to it;
            // otherwise the start is the lexeme after it.
            for (numbers = nLineCol - 1; numbers > 0; numbers -= lexemByColumn.Length)
            {
                lexemByColumn = line.FindLexemByColumn(numbers);
                if (lexemByColumn == null)
                    return;
                if (lexemByColumn.Text.Equals(".") || lexemByColumn.Text.Equals("#"))//排除特殊情况符号
                {
                }
                else if (string.IsNullOrWhiteSpace(lexemByColumn.Text))
                {
                    //空白两侧有点则继续查找
                    ILexem prevLexem = line.FindLexemByColumn(numbers - lexemByColumn.Text.Length);
                    ILexem nextLexem = line.FindLexemByColumn(numbers + 1);
                    if ((prevLexem != null && (prevLexem.Text.Equals(".") || prevLexem.Text.Equals("#"))) || (nextLexem != null && (nextLexem.Text.Equals(".") || nextLexem.Text.Equals("#"))))
                        continue;
                    lexemByColumn = nextLexem;
                    break;
                }
                else if (lexemByColumn.Text.Equals("]"))//找到.右边的的第一个为]的
                {
                    // Each ']' opens an index. A '[' closes one, and a '[' with none open ends the
                    // walk at the lexeme after it.
                    contrastNum++;//如果遇到右边括号则计数器加1
                }
                else if (lexemByColumn.Text.Equals("["))//初始下标对比数为0是右边没有[直接退出循环继续查找
                {
                    if (contrastNum <= 0)
                    {
                        lexemByColumn = line.FindLexemByColumn(numbers + 1);
                        break;
                    }
                    contrastNum--;//右括号数加1左括号减1；反之.
                }
                else if (!IsValidLexem(lexemByColumn))
                {
                    // Any other lexeme that fails IsValidLexem ends the walk at the lexeme to its
                    // right.
                    lexemByColumn = line.FindLexemByColumn(numbers + 1);
                    break;
                }
            }
            // With no stop, lexemByColumn is the last lexeme seen when the column runs out.
            // Example: for lexemes a . b [ i ] . c with c double-clicked, the walk passes '.',
            // counts ']', accepts i, closes on '[', accepts b and '.', and reaches a, whose column
            // becomes the start.
            startPosition = m_parser.GetCoordinatePoint(nLineIndex, lexemByColumn.Column);
        }
        /// <summary>
        /// 了解2个方法FindLexemAt和FindLexemByColumn
        /// 双击点拷贝内容，则是这个 .开始，往左边找，跳过[]，直到出现点
        /// 点完了向右边找.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="nLineIndex">绝对行号</param>
        /// <param name="nLineCol">绝对列号</param>
        /// <param name="endPosition"></param>
        protected void EndPointSelect(RenderedLine line, int nLineIndex, int nLineCol, ref CoordinatePoint endPosition)
        {
            //双击在ee1.length====返回的列数是7，则是找第8个，如果line.LineLength是8，则是错的
            ILexem lexemByColumn = line.FindLexemByColumn(nLineCol);
            // Mirrors StartPointSelect, walking right from the column where the word ends and
            // stepping by each lexeme's length. Here only '.' joins parts and '#' does not; '['
            // opens an index, and a ']' with none open ends the walk at the lexeme before it.
            if (lexemByColumn == null || nLineIndex < 1 || nLineCol < 1)
                return;
            int contrastNum = 0;//初始下标对比数
            int numbers = 0;
            //12341234 ，如果是8，则是找到最后的4，如果是7，则是找到5.
            for (numbers = nLineCol; numbers < line.LineLength; numbers += lexemByColumn.Length)
            {
                lexemByColumn = line.FindLexemByColumn(numbers);
                if (lexemByColumn == null)
                    return;
                if (lexemByColumn.Text.Equals("."))
                {
                }
                else if (string.IsNullOrWhiteSpace(lexemByColumn.Text))
                {
                    //空白两侧有点则继续查找
                    ILexem prevLexem = line.FindLexemByColumn(numbers - 1);
                    // Whitespace next to a '.' is passed over. Other whitespace ends the walk at
                    // the lexeme before it.
                    ILexem nextLexem = line.FindLexemByColumn(numbers + lexemByColumn.Text.Length);
                    if ((prevLexem != null && prevLexem.Text.Equals(".")) || (nextLexem != null && nextLexem.Text.Equals(".")))
                        continue;
                    lexemByColumn = prevLexem;
                    break;
                }
                else if (lexemByColumn.Text.Equals("["))
                {
                    //如果遇到左边括号则计数器加1
                    contrastNum++;
                }
                else if (lexemByColumn.Text.Equals("]"))//初始下标对比数为0是=[右边没有[直接退出循环继续查找
                {
                    if (contrastNum <= 0)
                    {
                        lexemByColumn = line.FindLexemByColumn(numbers - 1);
                        break;
                    }
                    contrastNum--;//右括号数加1左括号减1；反之.
                }
                else if (!IsValidLexem(lexemByColumn))
                {
                    //不是合法单词
                    lexemByColumn = line.FindLexemByColumn(numbers - 1);
                    break;
                }
            }
            // The end is the column just past the text of lexemByColumn when the walk ends, which
            // is the last lexeme seen when the column reaches line.LineLength.
            endPosition = m_parser.GetCoordinatePoint(nLineIndex, lexemByColumn.Column + lexemByColumn.Text.Length);
        }

        /// <summary>
        /// 判断选择的词组；false则表示不被支持。
        /// </summary>
        /// <param name="lexemByColumn"></param>
        /// <returns></returns>
        protected bool IsCheckGroupType(IRenderedLexem lexemByColumn)
        {
            // Whitespace-only or empty lexemes are never widened. Otherwise the text must be one
            // letter, digit, underscore or CJK ideograph, or start with a letter, underscore or
            // CJK ideograph followed by any of those or digits: "x1" and "7" match, "1x" and "a-b"
            // do not.
            if (String.IsNullOrWhiteSpace(lexemByColumn.Text))
            {
                return false;
            }
            //这个表达式匹配除了数字开头的词组和单字符或是数字
            string pattern = @"^[a-zA-Z\u4e00-\u9fa5_0-9]$|^[a-zA-Z\u4e00-\u9fa5_][a-zA-Z_0-9\u4e00-\u9fa5]*$";
            return Regex.IsMatch(lexemByColumn.Text, pattern);
        }

        /// <summary>
        /// Same pattern as IsCheckGroupType without the whitespace check. The walks reach it only
        /// after their whitespace branch, and a lexeme that fails it ends the walk.
        /// </summary>
        protected bool IsValidLexem(ILexem lexemByColumn)
        {
            //这个表达式匹配除了数字开头的词组和单字符或是数字
            string pattern = @"^[a-zA-Z\u4e00-\u9fa5_0-9]$|^[a-zA-Z\u4e00-\u9fa5_][a-zA-Z_0-9\u4e00-\u9fa5]*$";
            return Regex.IsMatch(lexemByColumn.Text, pattern);
        }

        /// <summary>
        /// Text clicks go to the base Click. Margin clicks do not; they raise IndicatorMarginClick
        /// with the start line of the clicked line and its custom bookmark.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Check Mouse is on Margin
            Point pt = PointToClient(Control.MousePosition);
            bool clickInText = PointBelongToTextArea(pt);
            bool clickInMargin = PointBelongToIndicatorMargin(pt);

            if (clickInText)
                base.OnClick(e);


            if (clickInMargin)
            {
                // x is shifted by TextDrawOffset so the margin point maps onto the same line in
                // the text. The local CurrentPosition hides the property of that name, so only the
                // CurrentLine assignment moves the caret, and it happens before the empty check.
                pt.X += TextDrawOffset;
                Point CurrentPosition = PointToVirtualPosition(pt);
                CurrentLine = CurrentPosition.Y;
                if (CurrentPosition != Point.Empty)
                {
                    //获取当前鼠标选择行的行号
                    IParsePoint lineStartPoint = ((GetLine(CurrentPosition.Y) as RenderedLine).LineStartPoint);
                    if (IndicatorMarginClick != null)
                        IndicatorMarginClick.Invoke(this, new IndicatorClickEventArgs(lineStartPoint.Line, Bookmarks.GetCustomBookmark(lineStartPoint.Line)));
                }
            }
        }

        /// <summary>
        /// On horizontal scrol BAR event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="se"></param>
        protected override void OnHScrollInternal(object sender, ScrollEventArgs se)
        {
            // Intellisense popups close, and the caret is hidden while the base class scrolls and
            // then shown again.
            CloseIntellisense();
            m_CursorManager.Visible = false;
            base.OnHScrollInternal(sender, se);
            m_CursorManager.Visible = true;
        }

        /// <summary>
        /// On vertical scrol BAR event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="se"></param>
        protected override void OnVScrollInternal(object sender, ScrollEventArgs se)
        {
            // Same order as the horizontal case: popups closed, caret hidden during the scroll.
            CloseIntellisense();
            m_CursorManager.Visible = false;
            base.OnVScrollInternal(sender, se);
            m_CursorManager.Visible = true;
        }

        protected override void OnHScroll(object sender, ScrollEventArgs se)
        {
            lock (this)
            {
                // A full repaint happens when the background requires it. Otherwise right-to-left
                // layout invalidates the client area through m_tracerInvalidation, and
                // left-to-right layout invalidates nothing here.
                if (IsRedrawingRequiredBackground())
                {
                    InvalidateAll();
                }
                else if (RightToLeft == RightToLeft.Yes)
                {
                    m_tracerInvalidation.Invalidate(ClientRectangle);
                }

                base.OnHScroll(sender, se);
            }
        }
        #endregion
    }
}
