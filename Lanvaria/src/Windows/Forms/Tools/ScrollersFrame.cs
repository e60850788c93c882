using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Draws the up and down scroll buttons a container shows for its scrolled client.
    /// </summary>
    public class ScrollersFrame
    {
        private VisualStyle style = VisualStyle.Default;
        private Color arrowColor = SystemColors.ControlText;
        private Color backColor = SystemColors.Control;

        /// <summary>
        /// The look the buttons follow.
        /// </summary>
        public VisualStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        /// <summary>
        /// Sets the colours the buttons are drawn with.
        /// </summary>
        public void SetColors(Color back, Color arrow)
        {
            backColor = back;
            arrowColor = arrow;
        }

        /// <summary>
        /// Draws one scroll button; up draws an upward arrow.
        /// </summary>
        public void DrawScrollButton(Graphics g, Rectangle bounds, bool up, bool pushed)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;

            if (style == VisualStyle.Default || style == VisualStyle.Office2003)
            {
                ControlPaint.DrawScrollButton(g, bounds, up ? ScrollButton.Up : ScrollButton.Down,
                    pushed ? ButtonState.Pushed : ButtonState.Normal);
                return;
            }

            using (SolidBrush br = new SolidBrush(pushed ? ControlPaint.Dark(backColor) : backColor))
                g.FillRectangle(br, bounds);

            int cx = bounds.Left + bounds.Width / 2;
            int cy = bounds.Top + bounds.Height / 2;
            int half = System.Math.Max(2, System.Math.Min(bounds.Width, bounds.Height) / 4);
            Point[] arrow = up
                ? new Point[] { new Point(cx - half, cy + half / 2), new Point(cx + half, cy + half / 2), new Point(cx, cy - half / 2 - 1) }
                : new Point[] { new Point(cx - half, cy - half / 2), new Point(cx + half, cy - half / 2), new Point(cx, cy + half / 2 + 1) };
            using (SolidBrush br = new SolidBrush(arrowColor))
                g.FillPolygon(br, arrow);
        }
    }
}
