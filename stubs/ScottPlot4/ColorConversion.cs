// Stands in for ScottPlot 4's ScottPlot.Drawing namespace, which the trace view imports; here it holds the colour
// conversion between System.Drawing and ScottPlot 5.
extern alias SP5;

using P5 = SP5::ScottPlot;

namespace ScottPlot.Drawing
{
    internal static class ColorConversion
    {
        internal static P5.Color ToP5(System.Drawing.Color color)
        {
            return new P5.Color(color.R, color.G, color.B, color.A);
        }

        internal static System.Drawing.Color ToSystem(P5.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
