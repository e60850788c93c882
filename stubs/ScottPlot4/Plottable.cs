// Stands in for ScottPlot 4's plottables (SignalPlotXY, VLine): the members the trace view calls, each backed by the
// ScottPlot 5 plottable that draws it.
extern alias SP5;

using ScottPlot.Drawing;
using P5 = SP5::ScottPlot;

namespace ScottPlot.Plottable
{
    /// <summary>A line through points with ascending x, drawn from the caller's own arrays.</summary>
    public class SignalPlotXY
    {
        private readonly Plot _plot;
        private readonly P5.Plottables.SignalXY _signal;
        private readonly double[] _xs;
        private readonly double[] _ys;

        internal SignalPlotXY(Plot plot, P5.Plottables.SignalXY signal, double[] xs, double[] ys)
        {
            _plot = plot;
            _signal = signal;
            _xs = xs;
            _ys = ys;
        }

        /// <summary>The last index drawn.</summary>
        public int MaxRenderIndex
        {
            get { return _signal.MaxRenderIndex; }
            set { lock (_plot.Sync) { _signal.MaxRenderIndex = value; } }
        }

        /// <summary>The first index drawn.</summary>
        public int MinRenderIndex
        {
            get { return _signal.MinRenderIndex; }
            set { lock (_plot.Sync) { _signal.MinRenderIndex = value; } }
        }

        public bool IsVisible
        {
            get { return _signal.IsVisible; }
            set { lock (_plot.Sync) { _signal.IsVisible = value; } }
        }

        public System.Drawing.Color Color
        {
            get { return ColorConversion.ToSystem(_signal.Color); }
            set { lock (_plot.Sync) { _signal.Color = ColorConversion.ToP5(value); } }
        }

        /// <summary>The drawn point whose x is nearest to the given x (the first of equals).</summary>
        public (double x, double y, int index) GetPointNearestX(double x)
        {
            int min = MinRenderIndex;
            int max = MaxRenderIndex;
            int lo = min;
            int hi = max;
            while (lo < hi)
            {
                int mid = lo + (hi - lo) / 2;
                if (_xs[mid] < x) lo = mid + 1; else hi = mid;
            }
            int index = lo;
            if (index > min && x - _xs[index - 1] <= _xs[index] - x)
            {
                index--;
            }
            return (_xs[index], _ys[index], index);
        }
    }

    /// <summary>A vertical line across the plot at one x.</summary>
    public class VLine
    {
        internal readonly P5.Plottables.VerticalLine Inner;

        internal VLine(P5.Plottables.VerticalLine line)
        {
            Inner = line;
        }
    }
}
