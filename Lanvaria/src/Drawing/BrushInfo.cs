using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lanvaria.Drawing
{
    /// <summary>
    /// The direction of a two-colour gradient.
    /// </summary>
    public enum GradientStyle
    {
        None,
        Horizontal,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal
    }

    /// <summary>
    /// A fill pattern: Solid (also named SOLIDCOLOR), or a hatch. Each hatch value is one above
    /// the <see cref="HatchStyle"/> it draws.
    /// </summary>
    public enum PatternStyle
    {
        Solid = 0,
        SOLIDCOLOR = Solid,
        Horizontal, Vertical, ForwardDiagonal, BackwardDiagonal, Cross, DiagonalCross,
        Percent05, Percent10, Percent20, Percent25, Percent30, Percent40, Percent50, Percent60,
        Percent70, Percent75, Percent80, Percent90,
        LightDownwardDiagonal, LightUpwardDiagonal, DarkDownwardDiagonal, DarkUpwardDiagonal,
        WideDownwardDiagonal, WideUpwardDiagonal, LightVertical, LightHorizontal, NarrowVertical,
        NarrowHorizontal, DarkVertical, DarkHorizontal, DashedDownwardDiagonal, DashedUpwardDiagonal,
        DashedHorizontal, DashedVertical, SmallConfetti, LargeConfetti, ZigZag, Wave, DiagonalBrick,
        HorizontalBrick, Weave, Plaid, Divot, DottedGrid, DottedDiamond, Shingle, Trellis, Sphere,
        SmallGrid, SmallCheckerBoard, LargeCheckerBoard, OutlinedDiamond, SolidDiamond
    }

    /// <summary>
    /// How an area is filled: a pattern in a fore and a back colour.
    /// </summary>
    [System.Serializable]
    public class BrushInfo
    {
        public BrushInfo(PatternStyle pattern, Color foreColor, Color backColor)
        {
            this.PatternStyle = pattern;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
        }

        public PatternStyle PatternStyle { get; }

        public Color ForeColor { get; }

        public Color BackColor { get; }
    }

    /// <summary>
    /// Fills areas as a gradient style describes.
    /// </summary>
    public static class BrushPaint
    {
        /// <summary>
        /// Fills the rectangle with a gradient from foreColor to backColor; None fills it with
        /// backColor.
        /// </summary>
        public static void FillRectangle(Graphics g, Rectangle r, GradientStyle style, Color foreColor, Color backColor)
        {
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            if (style == GradientStyle.None)
            {
                using (Brush b = new SolidBrush(backColor))
                {
                    g.FillRectangle(b, r);
                }
                return;
            }

            LinearGradientMode mode =
                style == GradientStyle.Vertical ? LinearGradientMode.Vertical :
                style == GradientStyle.ForwardDiagonal ? LinearGradientMode.ForwardDiagonal :
                style == GradientStyle.BackwardDiagonal ? LinearGradientMode.BackwardDiagonal :
                LinearGradientMode.Horizontal;
            using (Brush b = new LinearGradientBrush(r, foreColor, backColor, mode))
            {
                g.FillRectangle(b, r);
            }
        }
    }
}
