/*
 * Draws a single row of BarItem buttons and turns mouse input into their Click events.
 * GetItemBounds recomputes the layout from the items and SeparatorIndices on each call. Painting
 * and hit-testing both rely on it, so what is drawn and what is clicked agree. Two indices, _hot
 * and _pressed, carry the mouse state between events and decide how each button is framed.
 * BarItemCollection sets each item's Owner to the toolbar, so changes to an item or to the
 * collection repaint the bar.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools.XPMenus
{
    /// <summary>
    /// A toolbar of image buttons (Bar.Items) in one row. A separator line is drawn before each item
    /// whose index is in SeparatorIndices. A click on an enabled item raises its Click; a disabled
    /// item is drawn greyed, a checked one framed as pressed.
    /// </summary>
    public class XPToolBar : Control
    {
        /// <summary>
        /// Pad is the margin around each image inside its button and also the row's left margin.
        /// SeparatorWidth is the extra gap opened before an item listed in SeparatorIndices.
        /// </summary>
        private const int Pad = 3;
        private const int SeparatorWidth = 7;
        /// <summary>
        /// Indices into Bar.Items, with -1 meaning none: _hot is the item under the mouse, _pressed
        /// the item the left button went down on.
        /// </summary>
        private int _hot = -1;
        private int _pressed = -1;

        public XPToolBar()
        {
            Bar = new Bar(this);
            // OnPaint draws the whole bar into a double buffer. ResizeRedraw repaints on resize
            // because buttons are centred on Height.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Bar Bar { get; }

        public List<int> SeparatorIndices { get; } = new List<int>();

        public VisualStyle Style { get; set; }

        protected override Size DefaultSize
        {
            get { return new Size(200, 26); }
        }

        /// <summary>
        /// An item without an image is sized as though its image were 16 by 16, giving a 22 by 22
        /// button. A 32 by 24 image gives 38 by 30.
        /// </summary>
        private Size ButtonSize(BarItem item)
        {
            Image image = item.Image;
            int side = image != null ? image.Height : 16;
            return new Size((image != null ? image.Width : 16) + 2 * Pad, side + 2 * Pad);
        }

        /// <summary>The bounds of the item at index, laid out left to right.</summary>
        private Rectangle GetItemBounds(int index)
        {
            // Example with Height 26, two imageless items and SeparatorIndices = {1}: item 0 sits
            // at x 3, y 2, 22 by 22. x then moves to 26, the separator adds 7, and item 1 sits at
            // x 33.
            int x = Pad;
            for (int i = 0; i < Bar.Items.Count; i++)
            {
                if (SeparatorIndices.Contains(i))
                    x += SeparatorWidth;
                Size size = ButtonSize(Bar.Items[i]);
                Rectangle bounds = new Rectangle(x, (Height - size.Height) / 2, size.Width, size.Height);
                if (i == index)
                    return bounds;
                x += size.Width + 1;
            }
            // An index outside the items gives an empty rectangle, which contains no point.
            return Rectangle.Empty;
        }

        /// <summary>
        /// Points in separator gaps or in the 1-pixel gaps between buttons return -1.
        /// </summary>
        private int ItemAt(Point pt)
        {
            for (int i = 0; i < Bar.Items.Count; i++)
            {
                if (GetItemBounds(i).Contains(pt))
                    return i;
            }
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The whole area is cleared first, so frames left from an earlier hot or pressed item
            // disappear.
            g.Clear(BackColor);
            for (int i = 0; i < Bar.Items.Count; i++)
            {
                BarItem item = Bar.Items[i];
                Rectangle bounds = GetItemBounds(i);
                if (SeparatorIndices.Contains(i))
                {
                    // The line falls inside the gap the separator opened. For an item at x 33 it
                    // is drawn at 33 - 3 - 1 = 29, within the gap from 26 to 32.
                    int sx = bounds.Left - SeparatorWidth / 2 - 1;
                    g.DrawLine(SystemPens.ControlDark, sx, bounds.Top + 2, sx, bounds.Bottom - 2);
                }
                // The pressed or checked look takes precedence over the hover outline. Disabled
                // items get neither frame.
                if (item.Enabled && (item.Checked || i == _pressed))
                {
                    g.FillRectangle(SystemBrushes.ControlLight, bounds);
                    // Width - 1 and Height - 1 keep the outline inside the bounds, because
                    // DrawRectangle draws one pixel past the given size.
                    g.DrawRectangle(SystemPens.ControlDarkDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                }
                else if (item.Enabled && i == _hot)
                {
                    g.DrawRectangle(SystemPens.Highlight, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                }
                Image image = item.Image;
                if (image == null)
                    continue;
                // Both branches draw the image at its own size, offset by Pad from the button's
                // corner. The disabled branch greys it against BackColor.
                if (item.Enabled)
                    g.DrawImage(image, bounds.X + Pad, bounds.Y + Pad, image.Width, image.Height);
                else
                    ControlPaint.DrawImageDisabled(g, image, bounds.X + Pad, bounds.Y + Pad, BackColor);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Repainting only when the hot index changes avoids invalidating the bar on every move
            // within one button.
            int hot = ItemAt(e.Location);
            if (hot != _hot)
            {
                _hot = hot;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _hot = -1;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button arms an item. Pressing on a gap stores -1, so the following
            // mouse-up raises nothing.
            if (e.Button != MouseButtons.Left)
                return;
            _pressed = ItemAt(e.Location);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The pressed index is copied and cleared before any click, so the pressed look ends
            // even when the release is off the item.
            int pressed = _pressed;
            _pressed = -1;
            Invalidate();
            // A click needs the left button released over the same item it went down on. Releasing
            // elsewhere cancels it, and PerformClick ignores disabled items.
            if (e.Button == MouseButtons.Left && pressed >= 0 && pressed == ItemAt(e.Location))
                Bar.Items[pressed].PerformClick();
        }
    }

    /// <summary>The item row of an XPToolBar.</summary>
    public class Bar
    {
        /// <summary>
        /// The constructor is internal; XPToolBar passes itself so that every item added later is
        /// tied to that toolbar.
        /// </summary>
        internal Bar(XPToolBar owner)
        {
            Items = new BarItemCollection(owner);
        }

        public BarItemCollection Items { get; }
    }

    /// <summary>The items of a Bar; adding or removing one repaints the toolbar.</summary>
    public class BarItemCollection : Collection<BarItem>
    {
        private readonly XPToolBar _owner;

        internal BarItemCollection(XPToolBar owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Each item goes through Add and therefore through InsertItem. A null array or a null
        /// element throws.
        /// </summary>
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                Add(item);
        }

        protected override void InsertItem(int index, BarItem item)
        {
            // Owner is set first, so from then on the item's Enabled, Checked and image setters
            // repaint this toolbar.
            item.Owner = _owner;
            base.InsertItem(index, item);
            _owner.Invalidate();
        }

        protected override void SetItem(int index, BarItem item)
        {
            // The replaced item loses its Owner, so later changes to it no longer invalidate this
            // toolbar.
            this[index].Owner = null;
            item.Owner = _owner;
            base.SetItem(index, item);
            _owner.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            _owner.Invalidate();
        }

        protected override void ClearItems()
        {
            // Every item is detached before the list is emptied, since afterwards the items can no
            // longer be reached from here.
            foreach (BarItem item in this)
                item.Owner = null;
            base.ClearItems();
            _owner.Invalidate();
        }
    }
}
