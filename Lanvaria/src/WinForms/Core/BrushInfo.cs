using System.Drawing;
using Lanvaria.WinForms.Core.Enums;

namespace Lanvaria.WinForms.Core.Enums
{
    /// <summary>
    /// The direction of a two-colour gradient.
    /// </summary>
    public enum GradientStyle
    {
        Horizontal,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal
    }
}

namespace Lanvaria.WinForms.Core
{
    /// <summary>
    /// A gradient between two colours.
    /// </summary>
    [System.Serializable]
    public class BrushInfo
    {
        /// <summary>
        /// The properties have no setters, so the values passed here stay fixed. A different
        /// gradient or colour needs a new BrushInfo.
        /// </summary>
        public BrushInfo(GradientStyle gradientStyle, Color foreColor, Color backColor)
        {
            this.GradientStyle = gradientStyle;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
        }

        public GradientStyle GradientStyle { get; }

        public Color ForeColor { get; }

        public Color BackColor { get; }
    }
}
