/*
 * Handles the edit control's reactions to window, scroll, drag-and-drop, initialization,
 * context-menu and document text events. The scrolling paths (OnVScroll, ScrollLines) either shift
 * painted strips with ScrollWindow or invalidate everything. The drag handlers keep
 * DragDropRectangle, m_bDraggingSelectedText and m_rangeDragging consistent between OnDragOver and
 * OnDragDrop. Document insert and delete events become LineInserted, LineDeleted and LineChanged
 * notifications, and OnTextInserting captures the formats ending at the insertion point so
 * OnTextInserted can move their End. BeginInit and EndInit are meant to be paired, since one locks
 * updates and detaches the unprocessed-key handler and the other reattaches it and unlocks.
 */
namespace Lanvaria.Windows.Forms.Edit {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using Lanvaria.Windows.Forms.Edit.Args;
    using Lanvaria.Windows.Forms.Edit.Dialogs.Options;
    using Lanvaria.Windows.Forms.Edit.Implementation;
    using Lanvaria.Windows.Forms.Edit.Implementation.Controller;
    using Lanvaria.Windows.Forms.Edit.Implementation.Controller.ContextButton;
    using Lanvaria.Windows.Forms.Edit.Implementation.Controller.SmileButton;
    using Lanvaria.Windows.Forms.Edit.Implementation.Draw;
    using Lanvaria.Windows.Forms.Edit.Implementation.Draw.Wrapping;
    using Lanvaria.Windows.Forms.Edit.Implementation.Enums;
    using Lanvaria.Windows.Forms.Edit.Implementation.Formatting;
    using Lanvaria.Windows.Forms.Edit.Implementation.Intellisense;
    using Lanvaria.Windows.Forms.Edit.Implementation.Operations;
    using Lanvaria.Windows.Forms.Edit.Implementation.Parser.Strcuture;
    using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
    using Lanvaria.Windows.Forms.Edit.Implementation.Parser.SyntaxLanguage;
    using Lanvaria.Windows.Forms.Edit.Implementation.Parser.SyntaxLanguage.Moderator;
    using Lanvaria.Windows.Forms.Edit.Implementation.Parser.SyntaxObjects;
    using Lanvaria.Windows.Forms.Edit.Implementation.Plugins.AutoComplete.WordParser;
    using Lanvaria.Windows.Forms.Edit.Implementation.Plugins.AutoComplete;
    using Lanvaria.Windows.Forms.Edit.Implementation.Styles;
    using Lanvaria.Windows.Forms.Edit.Interfaces;
    using Lanvaria.Windows.Forms.Edit.Properties;
    using Lanvaria.Windows.Forms.Edit.Utils;
    using Lanvaria.Windows.Forms.Edit;
    using ContextMenuStrip=Lanvaria.Windows.Forms.Edit.Implementation.Controller.ContextMenuStrip;
    using Font=System.Drawing.Font;
    using KeyEventArgs=Lanvaria.Windows.Forms.Edit.Args.KeyEventArgs;
    using MouseEventArgs=Lanvaria.Windows.Forms.Edit.Args.MouseEventArgs;
    using PrintDocument=System.Drawing.Printing.PrintDocument;

    public partial class StreamEditControl: IntelliScrollableControl, Lanvaria.Shared.Utils.KeyBinding.IKeyBinderContainer, ILongOperationControllerInternal, ILongOperationController, ISupportInitialize {

        /// <summary>
        /// When IsRedrawingRequiredBackground reports true, the whole control is invalidated.
        /// Otherwise each strip is shifted by dy, the old bar value minus the new one. For example,
        /// a value of 120 and a NewValue of 100 give dy 20, so the strips move down 20 pixels.
        /// </summary>
        protected override void OnVScroll(object sender, ScrollEventArgs se) {
            lock (this) {
                if(IsRedrawingRequiredBackground()) {
                    InvalidateAll();
                } else {
                    int dy = this.VScrollBar.Value - se.NewValue;
                    // With no user margin, or with the margin on the right, the strip from x 0 to
                    // ScrollOffsetLeft is shifted. When the margin is shown on the right, its
                    // strip is also shifted, inset by one pixel on every side.
                    if(!ShowUserMargin || this.UserMarginPlacement == Lanvaria.Windows.Forms.Edit.Enums.MarginPlacement.Right) {
                        //скроллим основное поле
                        Rectangle r = new Rectangle(0, ScrollOffsetTop, ScrollOffsetLeft, ClientRectangle.Height - ScrollOffsetTop - ScrollOffsetBottom);
                        ScrollWindow(0, dy, r, r);
                        // доп. зона
                        if(ShowUserMargin) {
                            r = new Rectangle(ClientRectangle.Width - ScrollOffsetRight + 1,
                                              ScrollOffsetTop + 1,
                                              ScrollOffsetRight - 2,
                                              ClientRectangle.Height - ScrollOffsetTop - ScrollOffsetBottom - 2
                                              );
                            ScrollWindow(0, dy, r, r);
                        }
                    } else {
                        //сместить lineNumber
                        Rectangle r = new Rectangle(0,
                                                    ScrollOffsetTop,
                                                    LeftUserMarginOffset - 1,
                                                    ClientRectangle.Height - ScrollOffsetTop - ScrollOffsetBottom
                                                   );
                        // With the margin on the left, three separate strips are shifted, so the
                        // region between LeftUserMarginOffset and CollapsingAreaOffset is handled
                        // by the third rectangle rather than by these two. This first strip runs
                        // from x 0 to just before the user margin.
                        ScrollWindow(0, dy, r, r);
                        // The second strip starts at CollapsingAreaOffset and ends at
                        // ScrollOffsetLeft.
                        r = new Rectangle(CollapsingAreaOffset,
                                          ScrollOffsetTop,
                                          ScrollOffsetLeft - CollapsingAreaOffset,
                                          ClientRectangle.Height - ScrollOffsetTop - ScrollOffsetBottom
                                         );
                        ScrollWindow(0, dy, r, r);
                        // The user margin itself is shifted with a one-pixel inset at the top and
                        // bottom.
                        r = new Rectangle(LeftUserMarginOffset,
                                          ScrollOffsetTop + 1,
                                          UserMarginWidth,
                                          ClientRectangle.Height - ScrollOffsetTop - ScrollOffsetBottom - 2
                                         );
                        ScrollWindow(0, dy, r, r);
                    }
                }
                // The base handler runs in both branches, still inside the lock, after the pixels
                // have been shifted or invalidated.
                base.OnVScroll(sender, se);
            }
        }

        /// <summary>
        /// A resize forces a full repaint only while the user margin is shown; otherwise the base
        /// handling is all that runs.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            lock (this) {
                if(!m_bShowUserMargin)
                    return;
                InvalidateAll();
            }
        }

        public void SerializeCollapse() {
            lock (this) {
                using(StartOperation("Collapsings toggle")) {
                    // deactivate snippets
                    m_codeSnippetsManager.Activated = false;

                    // Both lists are fields reused across calls, so they are emptied first;
                    // otherwise collapsers found by an earlier toggle would be processed again.
                    m_listCollapsed.Clear();
                    m_listNotCollapsed.Clear();

                    bool bIsAnyCollapsed, bIsAnyNotCollapsed;
                    if (!m_selection.IsEmpty() && m_selection.Start != m_selection.End) {
                        for (int i = m_selection.Top.VirtualLine; i < m_selection.Bottom.VirtualLine; i++) {
                            RenderedLine line = m_parser.GetLine(i) as RenderedLine;
                            if (NeedCollapse(line))
                                FillLineCollapsers(line, m_listCollapsed, m_listNotCollapsed);
                        }
                    } else {
                    // Returning here leaves the selection and the indent guideline untouched,
                    // because nothing on the caret line can collapse.
                    RenderedLine line = m_parser.GetLine(CurrentLine) as RenderedLine;
                    if (NeedCollapse(line))
                        FillLineCollapsers(line, m_listCollapsed, m_listNotCollapsed);
                    else
                        // nothig to collapse
                        return;
                    }

                    bIsAnyCollapsed = m_listCollapsed.Count > 0;
                    bIsAnyNotCollapsed = m_listNotCollapsed.Count > 0;

                    // The selection and the guideline are dropped before the collapse state
                    // changes, so none of them carries over into the new line layout.
                    StopSelection();
                    SelectionCancel();
                    HideIndentGuideline();

                    // When the examined lines yielded no collapsers, an outer collapsable region
                    // around the nearest parse point left of the caret is required. Without one
                    // the method returns. With one, the current line is checked again and the
                    // lists are refilled from it.
                    if( !bIsAnyCollapsed && !bIsAnyNotCollapsed ) {
                        // get current line;
                        CoordinatePoint p = GetNearestParsePointLeft( CurrentLine, CurrentColumn );
                        // look for outer collapsable lin
                        BaseStructureDefinition foundDef = m_parser.GetOuterCollapsableRegion( p.PhysicalPoint, false );

                        if( foundDef == null )
                            return;

                        RenderedLine line = m_parser.GetLine( CurrentLine ) as RenderedLine;
                        if( NeedCollapse( line ) ) {
                            FillLineCollapsers( line, m_listCollapsed, m_listNotCollapsed );

                            bIsAnyCollapsed = m_listCollapsed.Count > 0;
                            bIsAnyNotCollapsed = m_listNotCollapsed.Count > 0;
                        } else
                            return;
                    }

                    // Line information is refreshed before ProcessCollapsing, which collapses
                    // m_listNotCollapsed when it has entries and otherwise expands m_listCollapsed.
                    m_parser.UpdateLineInformation();

                    // collapse markers
                    if(bIsAnyNotCollapsed)
                        ProcessCollapsing(m_listNotCollapsed, true);
                    else if(bIsAnyCollapsed)
                        ProcessCollapsing(m_listCollapsed, false);
                }
            }
        }

        protected override void ScrollLines(ScrollDirection direction, float fLinesCount) {
            lock (this) {
                TimeCounter timeCounter = new TimeCounter();
                RenderedLine line = InternalGetLineByVirtualY(direction == ScrollDirection.ScrollUp ? 0 : ClientRectangle.Bottom - 1);
                if(line == null)
                    return;
                // limit step size to minimize control blinking
                fLinesCount = Math.Min(fLinesCount,
                            direction == ScrollDirection.ScrollUp ? (float)line.LineIndex - 1f : (float)(Parser.TotalLines - line.LineIndex));

                // The count is split into whole lines and a fraction; 2.5 gives fullLines 2 and a
                // fraction of 0.5.
                int fullLines = (int)Math.Floor(fLinesCount);
                ScrollEventType eventType = ScrollEventType.SmallDecrement;
                float lineBound, scrollValue, scrollBound;
                ScrollEventArgs args;
                int dir;
                // When scrolling up, lineBound becomes a negative pixel distance. It is the
                // reference line's on-screen Y, minus the given fraction of the height of the line
                // above the target, plus the Y difference between the target line and the
                // reference line. For example, line.Y 200, AutoScrollPosition.Y -195, 20-pixel
                // lines and 2 lines give 5 + (160 - 200) = -35.
                if(direction == ScrollDirection.ScrollUp) {
                    lineBound = line.Y + AutoScrollPosition.Y;
                    if(fLinesCount - fullLines > 0f)
                        lineBound -= InternalGetLine(line.LineIndex - fullLines - 1).Height * (fLinesCount - fullLines);
                    lineBound += InternalGetLine(line.LineIndex - fullLines).Y - line.Y;
                } else {
                    // When scrolling down, lineBound starts as the distance by which the reference
                    // line's bottom overhangs the client area. The heights of the next fullLines
                    // lines and a fraction of one more line are then added. For example, an
                    // overhang of 10 plus two 20-pixel lines gives 50.
                    lineBound = line.Y + line.Height + AutoScrollPosition.Y - ClientRectangle.Height;
                    if(fLinesCount - fullLines > 0f && line.LineIndex - fullLines + 1 > 0)
                        lineBound += ((RenderedLine)Parser.GetLine(line.LineIndex - fullLines + 1)).Height * (fLinesCount - fullLines);
                    for(int i = line.LineIndex + 1; i <= line.LineIndex + fullLines; ++i)
                        lineBound += InternalGetLine(i, true).Height;
                }
                scrollValue = this.VScrollBar.Value;
                // The target is clamped between 0 and Maximum - LargeChange + 1, the largest value
                // a scroll bar can reach through user interaction.
                scrollBound = Math.Max(0f, Math.Min(scrollValue + (int)Math.Ceiling(lineBound), VScrollBar.Maximum - VScrollBar.LargeChange + 1));
                args = new ScrollEventArgs(eventType, 0);
                // A sign of zero means the target equals the current value, so no scroll steps are
                // taken.
                dir = Math.Sign(scrollBound - scrollValue);
                if(dir == 0)
                    return;
                // In Pixel mode, the distance per line is divided by a divisor that starts at mod
                // and shrinks as more lines are requested, with a floor of 1. For example, 60
                // pixels over 3 lines with mod 7 gives 60 / 3 / 7, about 2.86 pixels per step; 12
                // lines give a divisor of 7 - 6 = 1. Otherwise step is scrollBound.
                float mod = IsRedrawingRequiredBackground() ? DEF_LINE_SCROLLING_STEP_SLOW : 7f;
                float step = VScrollMode == ScrollMode.Pixel ? Math.Abs((scrollValue - scrollBound) / fLinesCount / 
 Math.Max((mod - (float)((fLinesCount - 3d)/3d*2d)), 1f)) : scrollBound;
                // Each step pushes a rounded-up position through OnVScrollInternal and paints it
                // at once with Update. The rounding never passes scrollBound in the direction of
                // travel, and the loop ends once scrollValue goes beyond scrollBound.
                do {
                    scrollValue += step * dir;
                    args.NewValue = step > 0.0 || VScrollMode == ScrollMode.Pixel ? (int)Math.Ceiling(dir > 0 ? (float)Math.Min(scrollValue, scrollBound) :
                                                                                               (float)Math.Max(scrollValue, scrollBound)) : 0;
                    OnVScrollInternal(this, args);
                    Update();
                    // In line mode with scrollBound 0, the step is 0 and scrollValue never
                    // advances, so this break is what ends the loop.
                    if(!(step > 0.0) && args.NewValue == 0 && VScrollMode != ScrollMode.Pixel)
                        break;
                } while(((double)scrollValue - (double)scrollBound)*dir <= 0.0);
            }
        }

        /// <summary>
        /// After an auto-scroll tick, the caret follows the mouse, but only while the mouse is
        /// outside the text working rectangle. The working rectangle is the client area minus the
        /// scroll offsets.
        /// </summary>
        protected override void AfterAutoScroll() {
            lock (this) {
                Point selectionPoint = PointToClient(MousePosition);
                Rectangle workingRect = new Rectangle(ScrollOffsetLeft, ScrollOffsetTop, ClientRectangle.Width - ScrollOffsetLeft - ScrollOffsetRight, ClientRectangle.Height - ScrollOffsetTop - ScrollOffsetBottom);
                if(workingRect.Contains(selectionPoint))
                    return;
                bool bIsSelecting = IsSelecting;
                // IsSelecting is switched off for the move while a line selection is active
                // (m_iLastLineInLineSelection other than -1), and its previous value is restored
                // afterwards.
                IsSelecting &= m_iLastLineInLineSelection == -1;
                SetCursorToPoint(selectionPoint.X, selectionPoint.Y);
                IsSelecting = bIsSelecting;

                // While selected text is being dragged, the selection is put back to the dragged
                // range, so the caret move does not change what will be moved.
                if(m_bDraggingSelectedText) {
                    this.m_selection = m_rangeDragging;
                    IsSelecting = false;
                }
                this.Update();
            }
        }

        /// <summary>
        /// An open context choice is closed before layout. Line wrapping is remeasured after the
        /// base layout, so that wrapped lines follow the new client size.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent) {
            if(ContextChoiceOn) {
                m_controllerContextChoice.Close(true);
            }
            base.OnLayout(levent);
            lock (this) {
                RemeasureLinesWrapping();
            }
        }

        /// <summary>
        /// For an internal drag, dropping onto the selection itself, onto its bottom end or outside
        /// the text area yields None; elsewhere it yields Copy|Move. For external data over the
        /// text area, supported data gets Copy masked by AllowedEffect, and unsupported data leaves
        /// Effect unchanged.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent) {
            Point MP = PointToClient(new Point(drgevent.X, drgevent.Y));
            bool pointBelongToTextArea = PointBelongToTextArea(MP);
            bool bIsBelongAnyRectangle = false;
            if(m_bDraggingSelectedText) {
                bIsBelongAnyRectangle = PointBelongsToSelection(MP) || PointToVirtualPosition(MP) == m_selection.Bottom.VirtualPoint;
                drgevent.Effect = bIsBelongAnyRectangle || !pointBelongToTextArea ? DragDropEffects.None : DragDropEffects.Copy | DragDropEffects.Move;
            } else {
                if(pointBelongToTextArea) {
                    if(CheckForSupportedData(drgevent.Data))
                        drgevent.Effect = DragDropEffects.Copy & drgevent.AllowedEffect;
                } else {
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            if(drgevent.Effect != DragDropEffects.None) {
                // The insertion marker is a 3-pixel-wide rectangle at the drop position. It is
                // hidden for file drops unless m_bInsertDroppedFileIntoText is set. A Point.Empty
                // position is treated as having no position, so the previous marker is kept.
                if(m_bInsertDroppedFileIntoText || !drgevent.Data.GetDataPresent(DataFormats.FileDrop)) {
                    Point dropMP = PointToVirtualPosition(PointToClient(new Point(drgevent.X, drgevent.Y)));
                    if(Point.Empty != dropMP) {
                        RectangleF newRect = Parser.VirtualToGraphical(dropMP);
                        newRect.Width = 3f;
                        DragDropRectangle = newRect;
                    }
                } else
                    DragDropRectangle = RectangleF.Empty;
            } else
                DragDropRectangle = RectangleF.Empty;
            // In DragEventArgs.KeyState, 1 is the left mouse button and 8 is the Ctrl key, so a
            // left-button drag with only Ctrl held keeps Copy. Otherwise Move is chosen when it is
            // allowed, the point is in the text area away from the selection, and the data is the
            // internal drag or is supported.
            if(drgevent.KeyState == 8 + 1 && (drgevent.Effect & DragDropEffects.Copy) == DragDropEffects.Copy)
                drgevent.Effect = DragDropEffects.Copy;
            else if(((drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) && !bIsBelongAnyRectangle
                    && pointBelongToTextArea && (m_bDraggingSelectedText || CheckForSupportedData(drgevent.Data)))
                drgevent.Effect = DragDropEffects.Move;
            else if(bIsBelongAnyRectangle)
                drgevent.Effect = DragDropEffects.None;

            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// The paste and the removal of the dragged source share one undo group, so a single undo
        /// reverts the whole drop. Internal drags cancel the selection first, so the paste inserts
        /// at the drop position rather than replacing the dragged text.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent) {
            if(CheckForSupportedData(drgevent.Data)) {
                CurrentPosition = PointToVirtualPosition(PointToClient(new Point(drgevent.X, drgevent.Y)));
                UndoGroupOpen();
                if(m_bDraggingSelectedText) {
                    StopSelection();
                    SelectionCancel();
                }
                PasteData(drgevent.Data);
                // The expression is true only when Control is not among ModifierKeys, so holding
                // Ctrl keeps the source text and turns the drop into a copy.
                if(m_bDraggingSelectedText && (ModifierKeys | Keys.Control) != ModifierKeys)
                    DeteleSelectedTextOnDrop();
                UndoGroupClose();
                InvalidateAll();
            }
            // The drag state and the marker are reset after every drop, including drops of
            // unsupported data.
            base.OnDragDrop(drgevent);
            m_bDraggingSelectedText = false;
            m_rangeDragging = null;
            DragDropRectangle = RectangleF.Empty;
        }

        /// <summary>
        /// The insertion marker is cleared whenever the drag leaves the control.
        /// </summary>
        protected override void OnDragLeave(EventArgs e) {
            base.OnDragLeave(e);
            DragDropRectangle = RectangleF.Empty;
        }

        /// <summary>
        /// Masking with KeyCode strips modifiers, so Shift+Tab is handled like Tab. Tab is kept as
        /// input unless TransferFocusOnTab is set, and Enter is kept as input unless SingleLineMode
        /// is set.
        /// </summary>
        protected override bool IsInputKey(Keys keyData) {
            switch(keyData & Keys.KeyCode) {
                case Keys.Tab:
                    if(!TransferFocusOnTab)
                        return true;
                    break;
                case Keys.Return:
                    if(!SingleLineMode)
                        return true;
                    break;
                default:
                    break;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// With scrollers disabled, the base sizing is skipped and both LargeChange values are set
        /// to zero.
        /// </summary>
        protected override void UpdateScrollBarsSize() {
            if(!DisableScrollers) {
                base.UpdateScrollBarsSize();
            } else {
                this.VScrollBar.LargeChange = 0;
                this.HScrollBar.LargeChange = 0;
            }
        }

        /// <summary>
        /// Visibility is decided in this order. Disabled scrollers hide both bars.
        /// m_bAlwaysShowScrollers shows both. A gripper lets the per-bar Disable flags decide.
        /// Otherwise the base logic decides.
        /// </summary>
        protected internal override void UpdateScrollBarsVisibility() {
            if(!DisableScrollers) {
                if(m_bAlwaysShowScrollers) {
                    this.VScroll = HScroll = true;
                } else if(CheckForGripper(this)) {
                    this.VScroll = !DisableVerticalScroller;
                    this.HScroll = !DisableHorizontalScroller;
                } else {
                    base.UpdateScrollBarsVisibility();
                }
            } else {
                HScroll = VScroll = false;
            }
        }

        /// <summary>
        /// Returns the HeadlineHeight set by the subscribers, or 0 when none is attached. The
        /// arguments carry the current page number and empty text.
        /// </summary>
        protected virtual int OnPrintHeader(Graphics g, Rectangle bounds) {
            PrintHeadlineEventArgs args = new PrintHeadlineEventArgs(g, bounds, m_iPrintPageNumber, String.Empty);
            if(PrintHeader == null)
                return 0;
            PrintHeader(this, args);
            return args.HeadlineHeight;
        }

        /// <summary>
        /// Same as OnPrintHeader, but raises PrintFooter for the footer band.
        /// </summary>
        protected virtual int OnPrintFooter(Graphics g, Rectangle bounds) {
            PrintHeadlineEventArgs args = new PrintHeadlineEventArgs(g, bounds, m_iPrintPageNumber, String.Empty);
            if(PrintFooter == null)
                return 0;
            PrintFooter(this, args);
            return args.HeadlineHeight;
        }

        /// <summary>
        /// The I-beam cursor is applied on entry only when m_bAllowMouseCursorChange permits cursor
        /// changes.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            if(!m_bAllowMouseCursorChange)
                return;
            this.Cursor = Cursors.IBeam;
        }

        public override Point AutoScrollPosition {
            get {
                return base.AutoScrollPosition;
            }
            // With scrollers disabled, the position is pinned to Point.Empty and the control is
            // fully repainted. In single-line mode, the cursor manager is updated after each real
            // scroll.
            set {
                if(!m_bDisableScrollers) {
                    base.AutoScrollPosition = value;
                    if(SingleLineMode)
                        m_CursorManager.Update();
                } else
                    base.AutoScrollPosition = (Point.Empty);
                if(DisableScrollers)
                    InvalidateAll();
            }
        }

        /// <summary>
        /// The scrollable width grows by the user margin width while the margin is shown.
        /// </summary>
        protected override Rectangle AutoScrollRectangle {
            get {
                Rectangle ret = base.AutoScrollRectangle;
                if(m_bShowUserMargin)
                    ret.Width += m_iUserMarginWidth;
                return ret;
            }
        }

        /// <summary>
        /// Cursor changes are blocked while isShowing is set; the menu handlers below clear it when
        /// they finish.
        /// </summary>
        protected override bool IsCursorChangingAllowed {
            get {
                return !isShowing;
            }
        }

        /// <summary>
        /// The custom accessibility object is used only when a containing EditControl exists and
        /// has AccessibilityEnabled set.
        /// </summary>
        protected override AccessibleObject CreateAccessibilityInstance() {
            if(EditControl == null || !EditControl.AccessibilityEnabled) {
                return base.CreateAccessibilityInstance();
            } else {
                return new Lanvaria.Windows.Forms.Edit.Accessibility.StreamEditControlAccessibility(this);
            }
        }

        #region ISupportInitialize Members

        /// <summary>
        /// Detaching the unprocessed-key handler here keeps EndInit's reattachment from subscribing
        /// it twice. LockUpdate is balanced by the UnlockUpdate call at the end of EndInit.
        /// </summary>
        public void BeginInit() {
            this.LockUpdate();
            if(m_keyBinder == null)
                return;
            m_keyBinder.UnprocessedKey -= new Lanvaria.Shared.Utils.KeyBinding.ProcessCommandsEventHandler( OnUnprocessedKeyPress );
        }

        /// <summary>
        /// A loaded configuration is disposed. A missing key processor is created with the class
        /// defaults; an existing one has its commands reinitialized and the default bindings
        /// registered. After that, the handler is reattached, the caret is placed at (1, 1), undo
        /// is reset, and the configuration change is applied before updates are unlocked.
        /// </summary>
        public void EndInit() {
            if(m_bLoadConfigFile && m_Configuration != null)
                m_Configuration.Dispose();
            if(m_keyBinder == null) {
                this.m_keyBinder = new Lanvaria.Shared.Utils.KeyBinding.Implementation.KeyProcessor();
                this.m_keyBinder.InitializeClassDefaults(this);
            } else {
                this.m_keyBinder.InitializeCommandsList(this);
                RegisterDefaultKeyBindings();
            }
            this.m_keyBinder.UnprocessedKey += new Lanvaria.Shared.Utils.KeyBinding.ProcessCommandsEventHandler( OnUnprocessedKeyPress );
            CurrentPosition = new Point(1, 1);
            ResetUndoInfo();
            OnConfigurationChanged();
            this.UnlockUpdate();
        }

        #endregion

        #region Menu Handlers

        /// <summary>
        /// Method to access ContextMenuOptionsForm generating core method
        /// </summary>
        private void MenuHandlerOptions(object sender, System.EventArgs e) {
            // redefine style (if defined by outer EditControl)
            if(this.ContextMenuOptionsForm == null)
                InitializeContextMenuOptionsForm();
            // The options form's Style is synchronized with the control's Style each time it is
            // opened.
            if((this.ContextMenuOptionsForm as ControlOptions).Style != Style)
                (this.ContextMenuOptionsForm as ControlOptions).Style = Style;
            if(this.ContextMenuOptionsForm != null) {
                this.CloseIntellisense();
                this.ContextMenuOptionsForm.RightToLeft = this.RightToLeft;
                if(this.ContextMenuOptionsForm == null && editControl != null)
                    this.ContextMenuOptionsForm = new ControlOptions(editControl);
                this.ContextMenuOptionsForm.ShowDialog();
            }
            // Clearing isShowing lets cursor changes resume once the command has run.
            isShowing = false;
        }

        /// <summary>
        /// Method to replicate the cut functionality
        /// </summary>
        private void MenuHandlerCut(object sender, System.EventArgs e) {
            // With nothing selected, the whole current line is selected from column 0 to its
            // length, so Cut removes that line's text.
            if(this.SelectedText == "")
                SetSelection(0, CurrentLine, GetLineLength(CurrentLine), CurrentLine);
            Cut();
            isShowing = false;
        }

        /// <summary>
        /// Method to replicate the copy functionality
        /// </summary>
        private void MenuHandlerCopy(object sender, System.EventArgs e) {
            Copy();
            isShowing = false;
        }

        /// <summary>
        /// Method to replicate the paste functionality
        /// </summary>
        private void MenuHandlerPaste(object sender, System.EventArgs e) {
            Paste();
            isShowing = false;
        }

        /// <summary>
        /// Method to replicate the delete functionality
        /// </summary>
        private void MenuHandlerDelete(object sender, System.EventArgs e) {
            DeleteChar();
            isShowing = false;
        }

        /// <summary>
        /// Method to replicate the undo functionality
        /// </summary>
        private void MenuHandlerUndo(object sender, System.EventArgs e) {
            Undo();
            isShowing = false;
        }

        /// <summary>
        /// Method to replicate the redo functionality
        /// </summary>
        private void MenuHandlerRedo(object sender, System.EventArgs e) {
            Redo();
            isShowing = false;
        }

        /// <summary>
        /// Method to display Find dialog
        /// </summary>
        private void MenuHandlerFind(object sender, System.EventArgs e) {
            FindDialog();
            isShowing = false;
        }

        /// <summary>
        /// Method to display Replace dialog
        /// </summary>
        private void MenuHandlerReplace(object sender, System.EventArgs e) {
            ReplaceDialog();
            isShowing = false;
        }

        /// <summary>
        /// Method to display GoTo dialog
        /// </summary>
        private void MenuHandlerGoto(object sender, System.EventArgs e) {
            GoToDialog();
            isShowing = false;
        }

        /// <summary>
        /// Method to replicate the Select-All functionality
        /// </summary>
        private void MenuHandlerSelectAll(object sender, System.EventArgs e) {
            SelectAll();
            isShowing = false;
        }

        /// <summary>
        /// Method to clear all lines in text control
        /// </summary>
        private void MenuHandlerDeleteAll(object sender, System.EventArgs e) {
            DeleteAll();
            isShowing = false;
        }

        /// <summary>
        /// Method to call New command
        /// </summary>
        private void MenuHandlerNew(object sender, System.EventArgs e) {
            New();
            isShowing = false;
        }

        /// <summary>
        /// Method to call Open command, overridded
        /// </summary>
        protected virtual void MenuHandlerOpen(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Method to call Close command
        /// </summary>
        private void MenuHandlerClose(object sender, System.EventArgs e) {
            Close();
            isShowing = false;
        }

        /// <summary>
        /// Method to call Save command, overridded
        /// </summary>
        protected virtual void MenuHandlerSave(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Method to call SaveAs command, overridded
        /// </summary>
        protected virtual void MenuHandlerSaveAs(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Method to call PrintPreview command
        /// </summary>
        private void MenuHandlerPrintPreview(object sender, System.EventArgs e) {
            PrintPreview();
            isShowing = false;
        }

        /// <summary>
        /// Method to call Print command
        /// </summary>
        private void MenuHandlerPrint(object sender, System.EventArgs e) {
            Print();
            isShowing = false;
        }

        /// <summary>
        /// Method to call Tabify command
        /// </summary>
        private void MenuHandlerTabifySelection(object sender, EventArgs e) {
            TabifySelection();
            isShowing = false;
        }

        /// <summary>
        /// Method to call Untabify command
        /// </summary>
        private void MenuHandlerUntabifySelection(object sender, EventArgs e) {
            UntabifySelection();
            isShowing = false;
        }

        /// <summary>
        /// Method to call Indent command
        /// </summary>
        private void MenuHandlerIndentSelection(object sender, EventArgs e) {
            AddTabsToSelection(true);
            isShowing = false;
        }

        /// <summary>
        /// Method to call Unindent command
        /// </summary>
        private void MenuHandlerUnindentSelection(object sender, EventArgs e) {
            // RemoveTabsFromSelection runs with m_bTransferFocusOnTab switched off, and the
            // caller's value is restored afterwards.
            bool bTransferFocusOnTab = m_bTransferFocusOnTab;
            m_bTransferFocusOnTab = false;
            RemoveTabsFromSelection();
            m_bTransferFocusOnTab = bTransferFocusOnTab;
            isShowing = false;
        }

        /// <summary>
        /// Method to call Comment command
        /// </summary>
        /// <param name="sender">Object exported event</param>
        /// <param name="e">Event arguments</param>
        private void MenuHandlerCommentSelection(object sender, EventArgs e) {
            // The loop walks a clone of the selection rather than m_selection itself. Each range
            // is first made visible and has its virtual coordinates refreshed, so CommentText
            // receives current positions.
            if(!m_selection.IsEmpty()) {
                ComplexTextRange selRange = m_selection.Clone() as ComplexTextRange;
                foreach(TextRange selTextRange in selRange.Ranges) {
                    Parser.EnsureVisibility(selTextRange.Top.PhysicalPoint, selTextRange.Bottom.PhysicalPoint);
                    selTextRange.Start.UpdateVirtualCoordinates();
                    selTextRange.End.UpdateVirtualCoordinates();
                    CommentText(selTextRange.Top, selTextRange.Bottom);
                }
            }
            isShowing = false;
        }

        /// <summary>
        /// Method to call Uncomment command
        /// </summary>
        /// <param name="sender">Object exported event</param>
        /// <param name="e">Event arguments</param>
        private void MenuHandlerUncommentSelection(object sender, EventArgs e) {
            // Unlike commenting, the live selection ranges are walked by index, with no visibility
            // or coordinate refresh.
            if(!m_selection.IsEmpty()) {
                for(int i = 0; i < m_selection.Ranges.Count; i++) {
                    TextRange selTextRange = (TextRange)m_selection.Ranges[i];
                    UncommentText(selTextRange.Top, selTextRange.Bottom);
                }
            }
            isShowing = false;
        }

        /// <summary>
        /// Method to call CollapseAll command
        /// </summary>
        private void MenuHandlerCollapseAll(object sender, EventArgs e) {
            CollapseAll();
            isShowing = false;
        }

        /// <summary>
        /// Method to call ExpandAll command
        /// </summary>
        private void MenuHandlerExpandAll(object sender, EventArgs e) {
            ExpandAll();
            isShowing = false;
        }

        /// <summary>
        /// Method to call BookmarkToggle command
        /// </summary>
        private void MenuHandlerToggleBookmark(object sender, System.EventArgs e) {
            Bookmarks.BookmarkToggle();
            isShowing = false;
        }

        /// <summary>
        /// Method to call BookmarkNext command
        /// </summary>
        private void MenuHandlerNextBookmark(object sender, System.EventArgs e) {
            Bookmarks.BookmarkNext();
            isShowing = false;
        }

        /// <summary>
        /// Method to call BookmarkPrevious command
        /// </summary>
        private void MenuHandlerPrevBookmark(object sender, System.EventArgs e) {
            Bookmarks.BookmarkPrevious();
            isShowing = false;
        }

        /// <summary>
        /// Method to call BookmarkClear command
        /// </summary>
        private void MenuHandlerClearBookmark(object sender, System.EventArgs e) {
            Bookmarks.BookmarkClear();
            isShowing = false;
        }

        #endregion

        /// <summary>
        /// Event for CursorManager object
        /// </summary>
        /// <param name="sender">Object exported event</param>
        /// <param name="e">Event arguments</param>
        private void OnCursorManagerLineChanged(object sender, ValueChangedEventArgs e) {
            // Only runs while HighlightCurrentLine is set. It repaints a full-width band covering
            // both the old and the new line, plus one pixel. For example, old Y 40 height 20 and
            // new Y 100 height 20 give top 40 and bottom 121. An old line beyond TotalLines is
            // replaced by the new line.
            if(!HighlightCurrentLine)
                return;

            // Redraw new and old lines
            int OldLine = (int)e.oldValue;
            RenderedLine NewRenderedLine = (RenderedLine)GetLine((int)e.newValue);
            RenderedLine OldRenderedLine = (OldLine > Parser.TotalLines) ? NewRenderedLine :
                (RenderedLine)GetLine(OldLine);

            int top = (int)Math.Min(OldRenderedLine.Y, NewRenderedLine.Y);
            int bottom = (int)Math.Max(OldRenderedLine.Y + OldRenderedLine.Height,
                NewRenderedLine.Y + NewRenderedLine.Height) + 1;
            InvalidateAll(
                new Rectangle(0, top, ClientRectangle.Width, bottom - top)
                );
        }

        /// <summary>
        /// Event for CursorManager object
        /// </summary>
        /// <param name="sender">Object exported event</param>
        /// <param name="e">Event arguments</param>
        private void OnCursorManagerCoordinatesChanged(object sender, EventArgs e) {
            UpdateLastCursorPosition();
            // Under word wrap, when the caret's right edge passes a positive virtual width, only
            // the scroll info is updated. The selection update, the guideline hiding and the
            // position event are skipped in that case.
            if(this.WordWrap) {
                Rectangle WordWR = m_CursorManager.CursorGraphicalCoordinates.Rectangle;
                WordWR.X += TextDrawOffset;
                if(WordWR.Right > VirtualSize.Width) {
                    if(VirtualSize.Width > 0) {
                        UpdateScrollInfo();
                        return;
                    }
                }
            }
            UpdateScrollInfo();
            // While selecting, the selection end follows the caret. With no selection in progress
            // and no line selection, the selection is cancelled.
            if(IsSelecting) {
                SetSelectionEnd(GetNearestParsePointLeft(CurrentLine, CurrentColumn));
            } else if(m_iLastLineInLineSelection == -1) {
                SelectionCancel();
            }
            HideIndentGuideline();

            RaiseCursorPositionChangedEvent();
        }

        /// <summary>
        /// Skipped while the control is closing. Nothing happens when the target is on the current
        /// line or between the first and last visible lines. Otherwise lines are measured up to the
        /// target, and m_bUpdateScrollInfo asks for a scroll-info refresh.
        /// </summary>
        void OnCursorManagerBeforeCoordinatesChange(object sender, CoordinatesChangeEventArgs e) {
            if(m_bClosing)
                return;
            //Если переход вне экрана - прерисовать
            RenderedLine firstVisibleLine = m_parser.GetLineByY((float)(-AutoScrollPosition.Y));
            int bottomY = (-AutoScrollPosition.Y + ClientRectangle.Height);
            RenderedLine lastVisibleLine;
            // The last visible line is cached together with the bottom Y it was found for.
            // OnTextChanged clears the cache, so edits never reuse a stale line.
            if(m_lastLineForBeforeCoordsChanged != null && bottomY == m_lastBottomYForBeforeCoordsChanged) {
                lastVisibleLine = m_lastLineForBeforeCoordsChanged;
            } else {
                lastVisibleLine = m_parser.GetLineByY((float)bottomY);
                m_lastBottomYForBeforeCoordsChanged = bottomY;
                m_lastLineForBeforeCoordsChanged = lastVisibleLine;
            }
            if(CurrentLine == e.NewPoint.Y
               || ((firstVisibleLine == null || e.NewPoint.Y >= firstVisibleLine.LineIndex)
                   && (lastVisibleLine == null || e.NewPoint.Y <= lastVisibleLine.LineIndex))) {
                return;
            }
            UpdateLinesMeasuring(e.NewPoint.Y);
            m_bUpdateScrollInfo = true;
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        /// <param name="sender">Object exported event</param>
        /// <param name="e">Event arguments</param>
        private void OnTextChanged(object sender, TextChangedEventArgs e) {
            // Forwards the event and drops both the indent guideline and the cached last visible
            // line, since the text under them may have changed.
            if(TextChanged != null) {
                this.TextChanged(this, e);
            }
            IndentGuideline = null;
            m_lastLineForBeforeCoordsChanged = null;
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        private void OnTextDeleted(object sender, TextChangedEventArgs e) {

            // The deleted text is split into pieces with \r ignored, so "ab\ncd" gives 2 pieces. A
            // lone "\n" splits into two empty pieces and is counted as one line.
            string[] lines = e.Text.Replace("\r", string.Empty).Split('\n');
            int linesOfText = 0;
            int i = e.StartLine;
            int j = e.StartColumn;
            EditControl ec = GetContainerControl() as EditControl;

            if(lines != null) {

                if(e.Text.Length.Equals(1) && e.Text.Equals("\n")) {

                    linesOfText = lines.Length - 1;
                } else {
                    linesOfText = lines.Length;
                }
            }

            if(linesOfText >= 1) {

                // A lone "\n", or a "\r\n" removed during undo or redo, is reported as one line at
                // column 1, with a description in lines[0]. An empty undoOrRedo means a normal
                // delete; "UnDo" maps to UnDelete and any other value to ReDelete.
                if(e.Text == "\n") {
                    j = 1;
                    linesOfText = 1;
                    lines[0] = "Empty Line Deleted";
                }
                if(e.Text == "\r\n" && undoOrRedo != string.Empty) {
                    j = 1;
                    linesOfText = 1;
                    lines[0] = "Empty Line Deleted by " + undoOrRedo;
                }

                Lanvaria.Windows.Forms.Edit.Enums.TextChange tc = (undoOrRedo == string.Empty) ?
                    Lanvaria.Windows.Forms.Edit.Enums.TextChange.Deleted :
                    ((undoOrRedo == "UnDo") ? Lanvaria.Windows.Forms.Edit.Enums.TextChange.UnDelete : Lanvaria.Windows.Forms.Edit.Enums.TextChange.ReDelete);


                TextChangedEventArgs tcea = new TextChangedEventArgs(e.Text, e.StartLine, e.StartColumn, e.Type);

                // Line events are raised only through a containing EditControl whose matching
                // Is...Invoked check passes. Deleted text without a newline raises only
                // LineChanged.
                if(e.Text.Contains("\n")) {
                    if(linesOfText > 1) {
                        // A deletion starting at column 1 reports the lines from the start line,
                        // one fewer when the text ends with a newline. LineInserted is also raised
                        // for one line when phyLineCount equals the count.
                        if(j == 1) {
                            if(ec != null && ec.IsLineDeletedInvoked()) {
                                Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs leaFirst = new Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs(lines, i, j, linesOfText, tc);
                                if(e.Text.EndsWith("\n")) {
                                    linesOfText = linesOfText - 1;
                                    leaFirst = new Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs(lines, i, j, linesOfText, tc);
                                }
                                OnLineDeleted(sender, leaFirst);
                            }
                            if(ec != null && ec.IsLineInsertedInvoked() && phyLineCount == linesOfText) {
                                OnLineInserted(this, new Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs(lines, i, j, 1, Lanvaria.Windows.Forms.Edit.Enums.TextChange.Inserted));
                            }
                            if(ec != null && ec.IsLineChangedInvoked()) {
                                OnLineChanged(tcea);
                            }

                        } else {
                            int startline = i + 1;
                            int linescount = linesOfText - 1;
                            if(ec != null && ec.IsLineDeletedInvoked()) {
                                Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs lea = new Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs(lines, startline, j, linescount, tc);
                                OnLineDeleted(sender, lea);
                            }
                            if(ec != null && ec.IsLineChangedInvoked()) {
                                OnLineChanged(tcea);
                            }
                        }
                    } else {
                        // This is reached only by the single-line newline cases set above; they
                        // are reported from the line below the start.
                        if(ec != null && ec.IsLineDeletedInvoked()) {
                            Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs lea = new Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs(lines, i + 1, j, linesOfText, tc);
                            OnLineDeleted(sender, lea);
                        }
                        if(ec != null && ec.IsLineChangedInvoked()) {
                            OnLineChanged(tcea);
                        }

                    }
                } else {
                    if(ec != null && ec.IsLineChangedInvoked()) {
                        OnLineChanged(tcea);
                    }
                }
            }
            // TextChanged is raised after all line events, for every deletion.
            this.OnTextChanged(sender, e);
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        private void OnTextInserted(object sender, TextChangedEventArgs e) {
            // Unlike deletion, TextChanged is raised before any line events.
            this.OnTextChanged(sender, e);

            string[] lines = e.Text.Replace("\r", string.Empty).Split('\n');
            int linesOfText = 0;
            int physicalLine = e.StartLine;
            int physicalColumn = e.StartColumn;

            if(lines != null) {

                if(e.Text.Length.Equals(1) && e.Text.Equals("\n")) {

                    linesOfText = lines.Length - 1;
                } else {
                    linesOfText = lines.Length;
                }
            }

            // Inserted text on a single line with no line break raises only LineChanged.
            if(linesOfText == 1 && e.Text != "\r" && e.Text != "\r\n" && e.Text != "\n") {
                OnLineChanged(e);
            }

            if(e.Text.Contains("\n")) {

                if(e.Text == "\n") {
                    physicalColumn = 1;
                    linesOfText = 1;
                    lines[0] = "Create a New Line by Press Enter";
                }
                if(e.Text == "\r\n" && undoOrRedo != string.Empty) {
                    physicalColumn = 1;
                    linesOfText = 1;
                    lines[0] = "Empty Line Inserted by " + undoOrRedo;
                }

                //Создание новой строки по enter
                if(e.Text == "\n" || e.Text == "\r\n" || e.Text == "\r") {

                    Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs lea = new Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs(lines, physicalLine + 1, physicalColumn, linesOfText,
                                                                                                 Lanvaria.Windows.Forms.Edit.Enums.TextChange.Inserted);
                    OnLineInserted(this, lea);
                    OnLineChanged(e);
                } else {

                    if(e.Text.Contains("\n") || e.Text.Contains("\r\n") || e.Text.Contains("\r")) {

                        if(undoOrRedo != string.Empty) {

                            if(linesOfText > 1) {
                                if(physicalColumn == 1) {
                                    if(e.Text.EndsWith("\n") || e.Text.EndsWith("\r\n") || e.Text.EndsWith("\r")) {
                                        linesOfText -= 1;
                                    }
                                } else {
                                    physicalLine += 1;
                                    linesOfText -= 1;
                                }
                            }

                            Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs lea = new Lanvaria.Windows.Forms.Edit.Args.LinesEventArgs(lines, physicalLine,
                                                                                                         physicalColumn, linesOfText,
                                                                                                         Lanvaria.Windows.Forms.Edit.Enums.TextChange.
                                                                                                             Inserted);
                            OnLineInserted(this, lea);
                            OnLineChanged(e);

                        } else {
                            OnLineChanged(e);
                        }
                    } else {
                        OnLineChanged(e);
                    }
                }
            }

            // Formats that OnTextInserting found ending at the insertion start get their End
            // replaced by a coordinate point for that position.
            if(m_endingFormats != null) {
                if(m_endingFormats.Count > 0) {
                    CoordinatePoint insertedPoint = Parser.GetCoordinatePoint(e.StartLine, e.StartColumn, true);
                    for(int i = 0; i < m_endingFormats.Count; ++i) {
                        ((DynamicFormat)m_endingFormats[i]).End = insertedPoint;
                    }
                }
            }
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        private void OnTextChanging(object sender, TextChangingEventArgs e) {
            // Re-raised with this control as sender, and only when there are subscribers.
            if(TextChanging == null)
                return;
            TextChanging(this, e);
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        private void OnLineChanged(TextChangedEventArgs e) {
            // Raised with this control as sender; the document sender is dropped.
            if(LineChanged == null)
                return;
            LineChanged(this, e);
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        private void OnLineInserted(object sender, LinesEventArgs e) {
            // Raised with this control as sender, and only when there are subscribers.
            if(LineInserted == null)
                return;
            LineInserted(this, e);
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        private void OnLineDeleted(object sender, LinesEventArgs e) {
            // Raised with this control as sender, and only when there are subscribers.
            if(LineDeleted == null)
                return;
            LineDeleted(this, e);
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        private void OnTextInserting(object sender, TextChangingEventArgs e) {
            // TextChanging subscribers run first. A cancelled insertion skips capturing the
            // formats that end at the insertion point.
            OnTextChanging(sender, e);

            if(e.Cancel)
                return;

            m_endingFormats = m_formatManager.GetFormatsWithEndAt(m_parser.GetCoordinatePoint(e.StartLine, e.StartColumn));
        }

        /// <summary>
        /// Event for Document object
        /// </summary>
        private void OnTextDeleting(object sender, TextChangingEventArgs e) {
            // Deletion needs no format capture, so it only raises TextChanging.
            this.OnTextChanging(sender, e);
        }

        /// <summary>
        /// Subclasses may override this; it only raises the insert-mode change event.
        /// </summary>
        protected virtual void OnInsertModeChanged() {
            RaiseInsertModeChangedEvent();
        }

        protected override void OnSystemColorsChanged(EventArgs e) {
            // Spacing is recalculated from the parser's total line count, or from DEF_NUMBERS_SIZE
            // when no parser exists yet.
            RecalculateSpaces(m_parser != null ? m_parser.TotalLines : DEF_NUMBERS_SIZE);
            base.OnSystemColorsChanged(e);
        }
    }//end StreamEditControl
}//end namespace Lanvaria.Windows.Forms.Edit
