// Stands in for ScottPlot 4's Plot (with its axes, axis limits and line styles): the members the trace view calls,
// handed on to a ScottPlot 5 plot that does the drawing.
extern alias SP5;

using System;
using System.Linq;
using ScottPlot.Drawing;
using ScottPlot.Plottable;
using P5 = SP5::ScottPlot;

namespace ScottPlot
{
    public enum LineStyle
    {
        Solid
    }

    /// <summary>The visible range of a plot's axes.</summary>
    public struct AxisLimits
    {
        public readonly double XMin;
        public readonly double XMax;
        public readonly double YMin;
        public readonly double YMax;

        public AxisLimits(double xMin, double xMax, double yMin, double yMax)
        {
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
        }
    }

    /// <summary>Size of one axis on screen.</summary>
    public class AxisDims
    {
        private readonly Axis _axis;

        internal AxisDims(Axis axis)
        {
            _axis = axis;
        }

        /// <summary>Pixels per axis unit, as last drawn.</summary>
        public double PxPerUnit => _axis.PxPerUnit();
    }

    /// <summary>The horizontal or vertical axis of a plot.</summary>
    public class Axis
    {
        private readonly Plot _plot;
        private readonly bool _horizontal;

        internal Axis(Plot plot, bool horizontal)
        {
            _plot = plot;
            _horizontal = horizontal;
            Dims = new AxisDims(this);
        }

        public AxisDims Dims { get; }

        private P5.IAxis Inner => _horizontal ? (P5.IAxis)_plot.Inner.Axes.Bottom : _plot.Inner.Axes.Left;

        /// <summary>Tick labels are made by the given function from the tick's value.</summary>
        public void TickLabelFormat(Func<double, string> tickFormatter)
        {
            lock (_plot.Sync)
            {
                Inner.TickGenerator = new P5.TickGenerators.NumericAutomatic { LabelFormatter = tickFormatter };
            }
        }

        /// <summary>The axis shows at most this span.</summary>
        public void SetZoomOutLimit(double span)
        {
            lock (_plot.Sync)
            {
                if (_horizontal) _plot.MaxSpan.XSpan = span; else _plot.MaxSpan.YSpan = span;
            }
        }

        /// <summary>The axis shows at least this span.</summary>
        public void SetZoomInLimit(double span)
        {
            lock (_plot.Sync)
            {
                if (_horizontal) _plot.MinSpan.XSpan = span; else _plot.MinSpan.YSpan = span;
            }
        }

        /// <summary>Lets the axis panel shrink again to the size its current labels need.</summary>
        public void ResetLayout()
        {
            lock (_plot.Sync)
            {
                Inner.MinimumSize = 0;
            }
        }

        internal double PxPerUnit()
        {
            AxisLimits limits = _plot.GetAxisLimits();
            P5.PixelRect rect = _plot.Inner.LastRender.DataRect;
            double px = _horizontal ? rect.Width : rect.Height;
            if (px <= 0)
            {
                px = _horizontal ? _plot.Width : _plot.Height;
            }
            double span = _horizontal ? limits.XMax - limits.XMin : limits.YMax - limits.YMin;
            return px / span;
        }
    }

    /// <summary>
    /// A plot: the signals and lines it holds, its axes and its title. Drawing, layout, ticks and coordinate conversion
    /// are done by a ScottPlot 5 plot; changes from other threads are serialised with drawing through Sync.
    /// </summary>
    public class Plot
    {
        internal readonly P5.Plot Inner = new P5.Plot();
        internal readonly object Sync = new object();
        internal readonly P5.AxisRules.MaximumSpan MaxSpan;
        internal readonly P5.AxisRules.MinimumSpan MinSpan;
        internal int Width = 800;
        internal int Height = 600;

        public Plot()
        {
            XAxis = new Axis(this, true);
            YAxis = new Axis(this, false);
            MaxSpan = new P5.AxisRules.MaximumSpan(Inner.Axes.Bottom, Inner.Axes.Left, double.PositiveInfinity, double.PositiveInfinity);
            MinSpan = new P5.AxisRules.MinimumSpan(Inner.Axes.Bottom, Inner.Axes.Left, 0, 0);
            Inner.Axes.Rules.Add(MaxSpan);
            Inner.Axes.Rules.Add(MinSpan);
        }

        public Axis XAxis { get; }
        public Axis YAxis { get; }

        /// <summary>
        /// Adds a line through (xs[i], ys[i]). The plot keeps both arrays, so values written into them later show
        /// at the next drawing, from MinRenderIndex up to MaxRenderIndex.
        /// </summary>
        public SignalPlotXY AddSignalXY(double[] xs, double[] ys, System.Drawing.Color? color = null)
        {
            lock (Sync)
            {
                return new SignalPlotXY(this, Inner.Add.SignalXY(xs, ys, color.HasValue ? ColorConversion.ToP5(color.Value) : (P5.Color?)null), xs, ys);
            }
        }

        public VLine AddVerticalLine(double x, System.Drawing.Color? color = null, float width = 1, LineStyle style = LineStyle.Solid)
        {
            lock (Sync)
            {
                P5.Plottables.VerticalLine line = Inner.Add.VerticalLine(x, width, color.HasValue ? ColorConversion.ToP5(color.Value) : (P5.Color?)null, P5.LinePattern.Solid);
                return new VLine(line);
            }
        }

        /// <summary>Holds off drawing, and changes from other threads, until RenderUnlock.</summary>
        public void RenderLock()
        {
            System.Threading.Monitor.Enter(Sync);
        }

        public void RenderUnlock()
        {
            System.Threading.Monitor.Exit(Sync);
        }

        public void Remove(VLine line)
        {
            lock (Sync)
            {
                Inner.Remove(line.Inner);
            }
        }

        public AxisLimits GetAxisLimits(int xAxisIndex = 0, int yAxisIndex = 0)
        {
            P5.AxisLimits limits = Inner.Axes.GetLimits();
            return new AxisLimits(limits.Left, limits.Right, limits.Bottom, limits.Top);
        }

        /// <summary>Sets the given limits; those left null stay as they are.</summary>
        public void SetAxisLimits(double? xMin = null, double? xMax = null, double? yMin = null, double? yMax = null)
        {
            lock (Sync)
            {
                Inner.Axes.SetLimits(xMin, xMax, yMin, yMax);
            }
        }

        /// <summary>Sets the span of each given axis to so many units per pixel, keeping its centre.</summary>
        public void AxisScale(double? unitsPerPixelX = null, double? unitsPerPixelY = null)
        {
            lock (Sync)
            {
                AxisLimits limits = GetAxisLimits();
                P5.PixelRect rect = Inner.LastRender.DataRect;
                if (unitsPerPixelX.HasValue)
                {
                    double half = unitsPerPixelX.Value * (rect.Width > 0 ? rect.Width : Width) / 2;
                    double centre = (limits.XMin + limits.XMax) / 2;
                    Inner.Axes.SetLimitsX(centre - half, centre + half);
                }
                if (unitsPerPixelY.HasValue)
                {
                    double half = unitsPerPixelY.Value * (rect.Height > 0 ? rect.Height : Height) / 2;
                    double centre = (limits.YMin + limits.YMax) / 2;
                    Inner.Axes.SetLimitsY(centre - half, centre + half);
                }
            }
        }

        /// <summary>Zooms in by the given fractions about the centre (above 1 narrows, below 1 widens).</summary>
        public void AxisZoom(double xFrac = 1, double yFrac = 1)
        {
            lock (Sync)
            {
                AxisLimits limits = GetAxisLimits();
                double xCentre = (limits.XMin + limits.XMax) / 2;
                double yCentre = (limits.YMin + limits.YMax) / 2;
                double xHalf = (limits.XMax - limits.XMin) / 2 / xFrac;
                double yHalf = (limits.YMax - limits.YMin) / 2 / yFrac;
                Inner.Axes.SetLimits(xCentre - xHalf, xCentre + xHalf, yCentre - yHalf, yCentre + yHalf);
            }
        }

        /// <summary>Fits the vertical axis to the data of the visible plottables, with a tenth of the span spare on each side.</summary>
        public void AxisAutoY()
        {
            lock (Sync)
            {
                Inner.Axes.AutoScaleY(Inner.GetPlottables().Where(p => p.IsVisible).ToList());
                P5.AxisLimits limits = Inner.Axes.GetLimits();
                double spare = (limits.Top - limits.Bottom) / 10;
                Inner.Axes.SetLimitsY(limits.Bottom - spare, limits.Top + spare);
            }
        }

        public void Title(string label)
        {
            lock (Sync)
            {
                Inner.Title(label);
            }
        }

        /// <summary>Saves the plot at its on-screen size; the extension gives the format (.png, .jpg, .bmp...).</summary>
        public void SaveFig(string filePath)
        {
            lock (Sync)
            {
                Inner.Save(filePath, Width, Height);
            }
        }

        /// <summary>The axis value at a horizontal pixel of the control, as last drawn.</summary>
        public double GetCoordinateX(float xPixel)
        {
            return Inner.GetCoordinates(new P5.Pixel(xPixel, 0), Inner.Axes.Bottom, Inner.Axes.Left).X;
        }

        public double GetCoordinateY(float yPixel)
        {
            return Inner.GetCoordinates(new P5.Pixel(0, yPixel), Inner.Axes.Bottom, Inner.Axes.Left).Y;
        }

        /// <summary>The horizontal pixel of the control where an axis value is drawn.</summary>
        public float GetPixelX(double x)
        {
            return Inner.GetPixel(new P5.Coordinates(x, 0), Inner.Axes.Bottom, Inner.Axes.Left).X;
        }

        public float GetPixelY(double y)
        {
            return Inner.GetPixel(new P5.Coordinates(0, y), Inner.Axes.Bottom, Inner.Axes.Left).Y;
        }

        /// <summary>Draws the plot onto a canvas of the given size.</summary>
        internal void Render(SkiaSharp.SKCanvas canvas, int width, int height)
        {
            lock (Sync)
            {
                Width = width;
                Height = height;
                Inner.Render(canvas, width, height);
            }
        }
    }
}
