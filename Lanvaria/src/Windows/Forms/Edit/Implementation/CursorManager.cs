/*
 * Tracks the editor caret as a 1-based (column, line) position and as a pixel rectangle, both kept
 * by CursorManager. Position changes go through MoveTo, which clamps the position, raises
 * BeforeCoordinatesChange, stores it, and recomputes the rectangle through PositionConverter and
 * the current LexemParser. It then raises LineChanged and CoordinatesChanged. A timer toggles
 * BlinkOn and invalidates the caret area, and the owner's painting calls Draw, which skips the
 * caret while it is hidden or in its off phase.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;

namespace Lanvaria.Windows.Forms.Edit.Implementation
{
    /// <summary>Converts between document pixels and virtual (column, line) positions.</summary>
    public class PositionConverter
    {
        /// <summary>
        /// The parser is fetched at each call, so a replaced parser is used without rebuilding the
        /// converter.
        /// </summary>
        private readonly Func<LexemParser> m_parser;

        public PositionConverter(Func<LexemParser> parser)
        {
            m_parser = parser;
        }

        public Point GraphicalToVirtual(Point point, bool virtualSpace) => m_parser().GraphicalToVirtual(point, virtualSpace);

        public RectangleF VirtualToGraphical(Point position) => m_parser().VirtualToGraphical(position);
    }

    /// <summary>The caret's virtual place (column, line), set through Position.</summary>
    public class CursorVirtualCoordinates
    {
        private readonly CursorManager m_manager;

        internal CursorVirtualCoordinates(CursorManager manager)
        {
            m_manager = manager;
        }

        /// <summary>
        /// CursorManager writes this field directly to clamp the position without raising events;
        /// the Position setter goes through MoveTo instead.
        /// </summary>
        internal Point position = new Point(1, 1);

        public Point Position
        {
            get => position;
            set => m_manager.MoveTo(value);
        }
    }

    /// <summary>The caret's rectangle in document pixels (without the margins).</summary>
    public class CursorGraphicalCoordinates
    {
        public Rectangle Rectangle { get; internal set; }
        public Size Size => Rectangle.Size;
    }

    /// <summary>
    /// The caret: its place, its rectangle, the blinking (drawn by the owner's painting), and the
    /// events raised before and after it moves.
    /// </summary>
    public class CursorManager : IDisposable
    {
        private readonly Control m_owner;
        private readonly Func<LexemParser> m_parser;
        /// <summary>
        /// A WinForms timer, so ticks run on the UI thread; each tick flips BlinkOn and repaints
        /// only the caret area.
        /// </summary>
        private readonly Timer m_blink = new Timer { Interval = 530 };
        private bool m_visible = true;

        public CursorManager(Control owner, Func<LexemParser> parser)
        {
            m_owner = owner;
            m_parser = parser;
            PositionConverter = new PositionConverter(parser);
            CursorVirtualCoordinates = new CursorVirtualCoordinates(this);
            CursorGraphicalCoordinates = new CursorGraphicalCoordinates();
            m_blink.Tick += (s, e) =>
            {
                BlinkOn = !BlinkOn;
                InvalidateCaret();
            };
        }

        public PositionConverter PositionConverter { get; }
        public CursorVirtualCoordinates CursorVirtualCoordinates { get; }
        public CursorGraphicalCoordinates CursorGraphicalCoordinates { get; }
        /// <summary>Overwrite mode draws a block caret.</summary>
        public bool InsertMode { get; set; } = true;
        public bool BlinkOn { get; private set; } = true;
        /// <summary>Offset of the text from the control's left edge, and the scroll position, for invalidation.</summary>
        public Func<Point> DrawOrigin { get; set; } = () => Point.Empty;

        public event CoordinatesChangeEventHandler BeforeCoordinatesChange;
        public event EventHandler CoordinatesChanged;
        public event ValueChangedEventHandler LineChanged;

        public bool Visible
        {
            get => m_visible;
            set
            {
                m_visible = value;
                InvalidateCaret();
            }
        }

        /// <summary>Starts or stops blinking as the owner gets or loses the focus.</summary>
        public void SetFocused(bool focused)
        {
            // BlinkOn is set true first so a focused caret shows at once; losing focus stops the
            // timer and hides the caret until focus returns.
            BlinkOn = true;
            if (focused)
            {
                m_blink.Start();
            }
            else
            {
                m_blink.Stop();
                BlinkOn = false;
            }
            InvalidateCaret();
        }

        /// <summary>
        /// Clamps the line to 1 through TotalLines when a parser exists, and the column to at least
        /// 1 with no upper limit; (0, 500) in a 120-line text becomes (1, 120).
        /// </summary>
        internal void MoveTo(Point value)
        {
            LexemParser parser = m_parser();
            if (parser != null)
            {
                value.Y = Math.Max(1, Math.Min(value.Y, parser.TotalLines));
            }
            value.X = Math.Max(1, value.X);
            Point old = CursorVirtualCoordinates.position;
            // Handlers see the old and new positions before anything changes.
            BeforeCoordinatesChange?.Invoke(this, new CoordinatesChangeEventArgs(old, value));
            // The old caret area is invalidated while the rectangle still describes it; Update
            // then invalidates the new area.
            InvalidateCaret();
            CursorVirtualCoordinates.position = value;
            Update();
            // After a move the caret shows at once instead of waiting for the next blink.
            BlinkOn = true;
            if (old.Y != value.Y)
            {
                LineChanged?.Invoke(this, new ValueChangedEventArgs(old.Y, value.Y));
            }
            // CoordinatesChanged is raised on every call, even when the position is unchanged,
            // while LineChanged is raised only when the line differs.
            CoordinatesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Places the caret rectangle again (after a change of text, zoom or measuring).</summary>
        public void Update()
        {
            LexemParser parser = m_parser();
            if (parser == null)
            {
                return;
            }
            Point p = CursorVirtualCoordinates.position;
            // If lines were removed, the line is cut back to the last one directly, without
            // raising the move events.
            if (p.Y > parser.TotalLines)
            {
                p.Y = parser.TotalLines;
                CursorVirtualCoordinates.position = p;
            }
            RectangleF r = PositionConverter.VirtualToGraphical(p);
            // Insert mode uses a 2 px bar; otherwise the caret takes the width of the character
            // cell, rounded up and at least 2 px.
            int width = InsertMode ? 2 : Math.Max(2, (int)Math.Ceiling(r.Width));
            CursorGraphicalCoordinates.Rectangle = new Rectangle((int)r.X, (int)r.Y, width, (int)Math.Ceiling(r.Height));
            InvalidateCaret();
        }

        public void InvalidateCaret()
        {
            Rectangle r = CursorGraphicalCoordinates.Rectangle;
            Point o = DrawOrigin();
            // The rectangle is shifted from document to control pixels and widened by 2 px on each
            // side and 1 px above and below before it is invalidated.
            r.Offset(o);
            r.Inflate(2, 1);
            m_owner.Invalidate(r);
        }

        public void Draw(Graphics g, Point origin, Color color)
        {
            if (!m_visible || !BlinkOn)
            {
                return;
            }
            Rectangle r = CursorGraphicalCoordinates.Rectangle;
            r.Offset(origin);
            using (SolidBrush b = new SolidBrush(color))
            {
                // Insert mode fills the whole 2 px bar; otherwise only a 2 px strip along the
                // bottom of the character cell is drawn.
                if (InsertMode)
                {
                    g.FillRectangle(b, r);
                }
                else
                {
                    g.FillRectangle(b, r.X, r.Bottom - 2, r.Width, 2);
                }
            }
        }

        /// <summary>
        /// Only the blink timer is released.
        /// </summary>
        public void Dispose() => m_blink.Dispose();
    }
}
