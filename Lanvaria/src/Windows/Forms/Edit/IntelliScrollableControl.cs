/*
 * A control that scrolls a virtual document of VirtualSize pixels with two child scroll bars,
 * keeping its own scroll position as a zero-or-negative point. Setting AutoScrollPosition clamps
 * the offsets against AutoScrollRectangle and the client size, then syncs the bars and repaints.
 * Bar drags go through OnVScrollInternal and OnHScrollInternal to OnVScroll and OnHScroll, which
 * store the bar's value directly. The mouse wheel and a drag auto-scroll timer both scroll through
 * ScrollLines and ScrollTo. Derived classes supply VirtualSize, ScrollLineHeight and the margin
 * offsets; OnSizeChanged decides bar visibility before ranges, because the ranges depend on which
 * bars are shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// A control that scrolls a virtual document with its own scroll bars. The scroll position is
    /// kept by the control (AutoScrollPosition, zero or negative) and scrolling repaints in
    /// managed code.
    /// </summary>
    public class IntelliScrollableControl : Control
    {
        private readonly VScrollBar m_vScrollBar = new VScrollBar();
        private readonly HScrollBar m_hScrollBar = new HScrollBar();
        /// <summary>
        /// Stored negated as (-x, -y), where x and y are the pixel offsets of the visible area:
        /// scrolled 40 px down it holds (0, -40).
        /// </summary>
        private Point m_scrollPosition = Point.Empty;
        private Cursor m_specialCursor;
        /// <summary>
        /// Ticks every 50 ms while the left button is held, to scroll when the mouse is dragged
        /// above or below the text area.
        /// </summary>
        private readonly Timer m_autoScrollTimer = new Timer { Interval = 50 };

        public IntelliScrollableControl()
        {
            // Selectable lets the control take the focus; ResizeRedraw repaints it on every
            // resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            m_vScrollBar.Dock = DockStyle.Right;
            m_hScrollBar.Dock = DockStyle.Bottom;
            m_vScrollBar.Visible = false;
            m_hScrollBar.Visible = false;
            // TabStop off keeps the Tab key from moving the focus onto the bars.
            m_vScrollBar.TabStop = false;
            m_hScrollBar.TabStop = false;
            // The sender is replaced by this control, so overrides receive the control rather than
            // the scroll bar.
            m_vScrollBar.Scroll += (s, e) => OnVScrollInternal(this, e);
            m_hScrollBar.Scroll += (s, e) => OnHScrollInternal(this, e);
            Controls.Add(m_vScrollBar);
            Controls.Add(m_hScrollBar);
            m_autoScrollTimer.Tick += OnAutoScrollTimer;
        }

        public VScrollBar VScrollBar => m_vScrollBar;

        public HScrollBar HScrollBar => m_hScrollBar;

        /// <summary>Whether the vertical scroll bar is shown.</summary>
        public bool VScroll
        {
            get => m_vScrollBar.Visible;
            set => m_vScrollBar.Visible = value;
        }

        /// <summary>Whether the horizontal scroll bar is shown.</summary>
        public bool HScroll
        {
            get => m_hScrollBar.Visible;
            set => m_hScrollBar.Visible = value;
        }

        public bool SingleLineMode { get; set; }

        public ScrollMode VScrollMode { get; set; } = ScrollMode.Line;

        /// <summary>Middle-button scrolling; not used.</summary>
        public bool IsIntellyScrollActive => false;

        /// <summary>A cursor shown instead of the default one while set.</summary>
        public Cursor SpecialCursor
        {
            get => m_specialCursor;
            set
            {
                m_specialCursor = value;
                if (IsCursorChangingAllowed)
                {
                    // Clearing SpecialCursor falls back to the I-beam, not to the cursor shown
                    // before it was set.
                    Cursor = value ?? Cursors.IBeam;
                }
            }
        }

        /// <summary>
        /// A derived class returns false to store SpecialCursor without changing the shown cursor.
        /// </summary>
        protected virtual bool IsCursorChangingAllowed => true;

        /// <summary>Size of the scrolled document in pixels.</summary>
        protected virtual Size VirtualSize => Size.Empty;

        /// <summary>Height of one line for wheel and arrow scrolling.</summary>
        protected virtual float ScrollLineHeight => 16f;

        public virtual int ScrollOffsetTop => 0;
        public virtual int ScrollOffsetLeft => 0;
        /// <summary>
        /// The right and bottom offsets count a bar only while it is visible, so the view shrinks
        /// when a bar appears.
        /// </summary>
        public virtual int ScrollOffsetRight => VScroll ? m_vScrollBar.Width : 0;
        public virtual int ScrollOffsetBottom => HScroll ? m_hScrollBar.Height : 0;

        /// <summary>Scroll position: the negated offsets of the visible area (zero or negative).</summary>
        public virtual Point AutoScrollPosition
        {
            get => m_scrollPosition;
            set
            {
                Rectangle rect = AutoScrollRectangle;
                // Largest horizontal offset is the document width minus the visible width: 1000
                // wide, client 600, bar 17, left margin 50 gives 1000 - 533 = 467. The vertical
                // maximum subtracts only the bottom offset.
                int maxX = Math.Max(0, rect.Width - (ClientSize.Width - ScrollOffsetRight - ScrollOffsetLeft));
                int maxY = Math.Max(0, rect.Height - (ClientSize.Height - ScrollOffsetBottom));
                // Math.Abs accepts either sign, so (0, 40) and (0, -40) both scroll 40 px down;
                // the offset is clamped into 0..max and stored negated.
                int x = Math.Max(0, Math.Min(Math.Abs(value.X), maxX));
                int y = Math.Max(0, Math.Min(Math.Abs(value.Y), maxY));
                Point p = new Point(-x, -y);
                // Only a real change syncs the bars and repaints, so assigning the current value
                // to itself just re-clamps it.
                if (p != m_scrollPosition)
                {
                    m_scrollPosition = p;
                    SyncScrollBars();
                    Invalidate();
                }
            }
        }

        /// <summary>The scrollable area.</summary>
        protected virtual Rectangle AutoScrollRectangle => new Rectangle(Point.Empty, VirtualSize);

        protected virtual void OnVScroll(object sender, ScrollEventArgs se)
        {
            // Takes the bar's value without the clamping of AutoScrollPosition; the bar is set
            // only when the value lies within its range, since ScrollBar.Value throws otherwise.
            m_scrollPosition.Y = -se.NewValue;
            if (m_vScrollBar.Value != se.NewValue && se.NewValue >= m_vScrollBar.Minimum && se.NewValue <= m_vScrollBar.Maximum)
            {
                m_vScrollBar.Value = se.NewValue;
            }
            Invalidate();
        }

        protected virtual void OnHScroll(object sender, ScrollEventArgs se)
        {
            m_scrollPosition.X = -se.NewValue;
            if (m_hScrollBar.Value != se.NewValue && se.NewValue >= m_hScrollBar.Minimum && se.NewValue <= m_hScrollBar.Maximum)
            {
                m_hScrollBar.Value = se.NewValue;
            }
            Invalidate();
        }

        protected virtual void OnVScrollInternal(object sender, ScrollEventArgs se) => OnVScroll(sender, se);

        protected virtual void OnHScrollInternal(object sender, ScrollEventArgs se) => OnHScroll(sender, se);

        /// <summary>Scrolls by a number of lines.</summary>
        protected virtual void ScrollLines(ScrollDirection direction, float fLinesCount)
        {
            // Pixels are lines times line height, truncated: 3 lines at 16 px scroll 48 px,
            // negated for upward.
            int dy = (int)(fLinesCount * ScrollLineHeight) * (direction == ScrollDirection.ScrollUp ? -1 : 1);
            ScrollTo(-AutoScrollPosition.Y + dy);
        }

        private void ScrollTo(int value)
        {
            // Same vertical maximum as AutoScrollPosition; the clamped value goes out as a
            // ThumbPosition event, so an OnVScroll override also sees wheel and timer scrolling.
            int max = Math.Max(0, AutoScrollRectangle.Height - (ClientSize.Height - ScrollOffsetBottom));
            value = Math.Max(0, Math.Min(value, max));
            OnVScrollInternal(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, -AutoScrollPosition.Y, value, ScrollOrientation.VerticalScroll));
        }

        /// <summary>Called after the view scrolled by itself while the mouse was dragged past an edge.</summary>
        protected virtual void AfterAutoScroll()
        {
        }

        /// <summary>Sets the scroll bars' ranges from the scrollable area and the client size.</summary>
        protected virtual void UpdateScrollBarsSize()
        {
            Rectangle rect = AutoScrollRectangle;
            // Page sizes stay at least 1 so LargeChange remains positive when the client area is
            // tiny.
            int pageV = Math.Max(1, ClientSize.Height - ScrollOffsetBottom);
            int pageH = Math.Max(1, ClientSize.Width - ScrollOffsetRight - ScrollOffsetLeft);
            m_vScrollBar.Minimum = 0;
            m_vScrollBar.LargeChange = pageV;
            m_vScrollBar.SmallChange = Math.Max(1, (int)ScrollLineHeight);
            // Maximum is the height minus 1 with Minimum 0; a scroll bar's reachable value is
            // Maximum - LargeChange + 1, so a 1000 px document with a 400 px page reaches 600, the
            // same limit AutoScrollPosition clamps to.
            m_vScrollBar.Maximum = Math.Max(0, rect.Height - 1);
            m_hScrollBar.Minimum = 0;
            m_hScrollBar.LargeChange = pageH;
            m_hScrollBar.SmallChange = 16;
            m_hScrollBar.Maximum = Math.Max(0, rect.Width - 1);
            // Self-assignment re-clamps the position to the new range, such as after the document
            // shrank or the control grew.
            AutoScrollPosition = AutoScrollPosition;
            // Synced again because the setter syncs only when the clamped position changed, while
            // the ranges may have changed anyway.
            SyncScrollBars();
        }

        /// <summary>Shows a scroll bar when the scrollable area is larger than the client area.</summary>
        protected internal virtual void UpdateScrollBarsVisibility()
        {
            Rectangle rect = AutoScrollRectangle;
            // The vertical bar is compared with the full client height; the horizontal one with
            // the width left after the left margin and a visible vertical bar, so the vertical bar
            // must be decided first.
            VScroll = rect.Height > ClientSize.Height;
            HScroll = rect.Width > ClientSize.Width - ScrollOffsetRight - ScrollOffsetLeft;
        }

        private void SyncScrollBars()
        {
            // Clamped to Maximum and checked against Minimum so setting Value does not throw.
            int y = Math.Min(-m_scrollPosition.Y, m_vScrollBar.Maximum);
            int x = Math.Min(-m_scrollPosition.X, m_hScrollBar.Maximum);
            if (y >= m_vScrollBar.Minimum && m_vScrollBar.Value != y)
            {
                m_vScrollBar.Value = y;
            }
            if (x >= m_hScrollBar.Minimum && m_hScrollBar.Value != x)
            {
                m_hScrollBar.Value = x;
            }
        }

        /// <summary>Moves a painted area; repaints it in managed code.</summary>
        protected void ScrollWindow(int dx, int dy, Rectangle rect, Rectangle clip)
        {
            // No pixels are moved: the union of both rectangles is invalidated and repainted by
            // OnPaint.
            Invalidate(Rectangle.Union(rect, clip));
        }

        /// <summary>The arrow and paging keys move in the document instead of between controls.</summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // Modifiers are masked off, so combinations such as Shift+Left or Ctrl+End also reach
            // the key handlers instead of moving the focus.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // A handler that set Handled on a HandledMouseEventArgs suppresses the default scroll.
            if (e is HandledMouseEventArgs h && h.Handled)
            {
                return;
            }
            // Only the sign of Delta counts: each wheel event scrolls three lines, up for a
            // positive Delta, down otherwise.
            ScrollLines(e.Delta > 0 ? ScrollDirection.ScrollUp : ScrollDirection.ScrollDown, 3f);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                m_autoScrollTimer.Start();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_autoScrollTimer.Stop();
        }

        private void OnAutoScrollTimer(object sender, EventArgs e)
        {
            // MouseButtons is the live button state, so a release that OnMouseUp missed, such as
            // outside the control, still stops the timer.
            if (MouseButtons != MouseButtons.Left)
            {
                m_autoScrollTimer.Stop();
                return;
            }
            Point p = PointToClient(MousePosition);
            int before = AutoScrollPosition.Y;
            // Above ScrollOffsetTop or below the area above the horizontal bar scrolls one line
            // per tick; the mouse's X position plays no part.
            if (p.Y < ScrollOffsetTop)
            {
                ScrollLines(ScrollDirection.ScrollUp, 1f);
            }
            else if (p.Y > ClientSize.Height - ScrollOffsetBottom)
            {
                ScrollLines(ScrollDirection.ScrollDown, 1f);
            }
            // AfterAutoScroll runs only when the offset actually moved, so it is not called at the
            // top or bottom of the document.
            if (before != AutoScrollPosition.Y)
            {
                AfterAutoScroll();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Visibility comes first because UpdateScrollBarsSize reads offsets that depend on
            // which bars are visible.
            UpdateScrollBarsVisibility();
            UpdateScrollBarsSize();
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not in Controls, so the base Dispose does not reach it and it is
                // disposed here.
                m_autoScrollTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
