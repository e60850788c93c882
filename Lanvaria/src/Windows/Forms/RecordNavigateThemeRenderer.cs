/*
 * Paints the background of push-style buttons for a grid-based record navigator. Colors come from
 * a RecordNavigateVisualStyle when one was supplied and from the inherited Metro colors otherwise.
 * The constructor decides which, because only the themeName constructor sets ThemeStyle.
 */
using Syncfusion.Windows.Forms.Grid;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    internal class RecordNavigateThemeRenderer : GridMetroStyle
    {
        /// <summary>
        /// Null when built with the GridVisualStyles constructor, so every fill below then uses the
        /// fallback colors.
        /// </summary>
        private RecordNavigateVisualStyle ThemeStyle;
        public RecordNavigateThemeRenderer(GridVisualStyles style, GridOffice2016ThemeColors office2016Color) : base(style, office2016Color)
        {
        }
        public RecordNavigateThemeRenderer(RecordNavigateVisualStyle themeStyle, string themeName) : base(themeName)
        {
            this.ThemeStyle = themeStyle;
        }

        public override void DrawPushButtonStyle(Graphics g, Rectangle rect, ButtonState state)
        {
            // A zero-sized rectangle draws nothing.
            if (rect.Height == 0)
            {
                return;
            }
            if (rect.Width == 0)
            {
                return;
            }
            // Any exception thrown while drawing is caught and dropped, so the method returns
            // instead of throwing.
            try
            {
                switch ((int)state)
                {
                    case (int)ButtonState.Normal:
                        
                        // Shrinks the rectangle by one pixel on each side before filling: a 20x10
                        // rect at (0,0) becomes 18x8 at (1,1), which leaves a one-pixel edge
                        // unpainted.
                        rect.Inflate(-1, -1);
                        var brush1 = new SolidBrush(ThemeStyle != null ? ThemeStyle.ArrowButtonStyle.HoverArrowBackColor : MetroHoverColor);
                        g.FillRectangle(brush1, rect);
                        brush1.Dispose();
                        break;
                    case (int)ButtonState.Pushed:
                        rect.Inflate(-1, -1);
                        var brush2 = new SolidBrush(ThemeStyle != null ? ThemeStyle.ArrowButtonStyle.PressedArrowBackColor : MetroPressedColor);
                        g.FillRectangle(brush2, rect);
                        brush2.Dispose();
                        break;
                    case (int)ButtonState.Flat:
                        rect.Inflate(-1, -1);

                        // fill the back
                        var brush = new SolidBrush(ThemeStyle != null ? ThemeStyle.ArrowButtonStyle.ArrowBackColor : Color.White);
                        g.FillRectangle(brush, rect);
                        brush.Dispose();
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
