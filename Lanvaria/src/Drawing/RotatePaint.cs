using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lanvaria.Drawing
{
    /// <summary>
    /// Draws text turned by an angle inside a rectangle.
    /// </summary>
    public static class RotatePaint
    {
        /// <summary>
        /// Draws text in bounds, turned by angle degrees around the centre of bounds. For 90 and 270
        /// the text runs along the longer side of a tall rectangle.
        /// </summary>
        public static void DrawRotatedString(Graphics g, string text, Font font, Brush brush, Rectangle bounds, StringFormat format, float angle)
        {
            if (string.IsNullOrEmpty(text) || bounds.Width <= 0 || bounds.Height <= 0)
                return;

            // Vertical text is drawn as horizontal text turned a further quarter turn clockwise,
            // the same on every GDI+ implementation.
            StringFormat sf = format;
            if (format != null && (format.FormatFlags & StringFormatFlags.DirectionVertical) != 0)
            {
                sf = (StringFormat)format.Clone();
                sf.FormatFlags &= ~StringFormatFlags.DirectionVertical;
                angle += 90f;
            }

            GraphicsState state = g.Save();
            try
            {
                float cx = bounds.Left + bounds.Width / 2f;
                float cy = bounds.Top + bounds.Height / 2f;
                g.TranslateTransform(cx, cy);
                g.RotateTransform(angle);

                // A quarter turn swaps width and height, so the text gets the long side.
                bool bSwap = ((int)System.Math.Round(angle / 90f) % 2) != 0;
                float w = bSwap ? bounds.Height : bounds.Width;
                float h = bSwap ? bounds.Width : bounds.Height;
                RectangleF rc = new RectangleF(-w / 2f, -h / 2f, w, h);
                g.DrawString(text, font, brush, rc, sf);
            }
            finally
            {
                g.Restore(state);
                if (sf != format)
                    sf.Dispose();
            }
        }
    }
}
