// Stands in for ScottPlot 4's FormsPlot: a WinForms control that shows a Plot and lets the mouse pan (left drag) and
// zoom (wheel) it. The plot is drawn by ScottPlot 5 straight into the control's bitmap.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using SkiaSharp;

namespace ScottPlot
{
    /// <summary>How the control answers the mouse.</summary>
    public class Configuration
    {
        /// <summary>Whether a double click shows the drawing time; the control shows none, so this is kept only.</summary>
        public bool DoubleClickBenchmark = true;

        /// <summary>Panning and zooming leave the vertical axis alone.</summary>
        public bool LockVerticalAxis = false;
    }

    public class FormsPlot : UserControl
    {
        private const double WheelZoom = 1.15;

        private Bitmap _image;
        private System.Drawing.Point _mouse;
        private bool _panning;
        private bool _dragged;
        private System.Drawing.Point _panStart;
        private AxisLimits _panLimits;
        private double _panUnitsPerPxX;
        private double _panUnitsPerPxY;

        public FormsPlot()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            RightClicked += DefaultRightClickEvent;
        }

        public Plot Plot { get; } = new Plot();

        public Configuration Configuration { get; } = new Configuration();

        /// <summary>Raised when the right button is released without dragging.</summary>
        public event EventHandler RightClicked;

        /// <summary>Fits both axes to the data.</summary>
        public void DefaultRightClickEvent(object sender, EventArgs e)
        {
            // ScottPlot 4 opens a context menu on a right click; this stub fits both axes instead.
            lock (Plot.Sync)
            {
                Plot.Inner.Axes.AutoScale();
            }
            Refresh();
        }

        /// <summary>The axis values under the mouse pointer.</summary>
        public (double x, double y) GetMouseCoordinates()
        {
            return (Plot.GetCoordinateX(_mouse.X), Plot.GetCoordinateY(_mouse.Y));
        }

        /// <summary>Draws the plot again and shows it.</summary>
        public override void Refresh()
        {
            Render();
            base.Refresh();
        }

        private void Render()
        {
            int width = Math.Max(1, ClientSize.Width);
            int height = Math.Max(1, ClientSize.Height);
            if (_image == null || _image.Width != width || _image.Height != height)
            {
                _image?.Dispose();
                _image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            }
            BitmapData data = _image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                SKImageInfo info = new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Unpremul);
                using (SKSurface surface = SKSurface.Create(info, data.Scan0, data.Stride))
                {
                    Plot.Render(surface.Canvas, width, height);
                    surface.Canvas.Flush();
                }
            }
            finally
            {
                _image.UnlockBits(data);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image == null || _image.Width != Math.Max(1, ClientSize.Width) || _image.Height != Math.Max(1, ClientSize.Height))
            {
                Render();
            }
            e.Graphics.DrawImageUnscaled(_image, 0, 0);
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Width > 0 && Height > 0)
            {
                Render();
                Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Focus();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            _mouse = e.Location;
            _dragged = false;
            // Only the left button pans here. ScottPlot 4 also zooms on a right drag and fits the
            // axes on a middle click.
            if (e.Button == MouseButtons.Left)
            {
                _panning = true;
                _panStart = e.Location;
                _panLimits = Plot.GetAxisLimits();
                DataSize(out double dataWidth, out double dataHeight);
                _panUnitsPerPxX = (_panLimits.XMax - _panLimits.XMin) / dataWidth;
                _panUnitsPerPxY = (_panLimits.YMax - _panLimits.YMin) / dataHeight;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            _mouse = e.Location;
            if (_panning && e.Button == MouseButtons.Left && e.Location != _panStart)
            {
                _dragged = true;
                double dx = (e.X - _panStart.X) * _panUnitsPerPxX;
                double dy = (e.Y - _panStart.Y) * _panUnitsPerPxY;
                if (Configuration.LockVerticalAxis)
                {
                    Plot.SetAxisLimits(xMin: _panLimits.XMin - dx, xMax: _panLimits.XMax - dx);
                }
                else
                {
                    Plot.SetAxisLimits(_panLimits.XMin - dx, _panLimits.XMax - dx, _panLimits.YMin + dy, _panLimits.YMax + dy);
                }
                Render();
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _mouse = e.Location;
            _panning = false;
            if (e.Button == MouseButtons.Right && !_dragged)
            {
                RightClicked?.Invoke(this, EventArgs.Empty);
            }
            base.OnMouseUp(e);
        }

        /// <summary>Zooms about the pointer; the plot is drawn before the event is raised, so its handlers see the limits the zoom limits allow.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            _mouse = e.Location;
            double frac = e.Delta > 0 ? WheelZoom : 1 / WheelZoom;
            AxisLimits limits = Plot.GetAxisLimits();
            double x = Plot.GetCoordinateX(e.X);
            double y = Plot.GetCoordinateY(e.Y);
            double xMin = x - (x - limits.XMin) / frac;
            double xMax = x + (limits.XMax - x) / frac;
            if (Configuration.LockVerticalAxis)
            {
                Plot.SetAxisLimits(xMin: xMin, xMax: xMax);
            }
            else
            {
                Plot.SetAxisLimits(xMin, xMax, y - (y - limits.YMin) / frac, y + (limits.YMax - y) / frac);
            }
            Render();
            Invalidate();
            base.OnMouseWheel(e);
        }

        /// <summary>Size in pixels of the data area, as last drawn.</summary>
        private void DataSize(out double width, out double height)
        {
            var rect = Plot.Inner.LastRender.DataRect;
            width = rect.Width > 0 ? rect.Width : Math.Max(1, ClientSize.Width);
            height = rect.Height > 0 ? rect.Height : Math.Max(1, ClientSize.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _image?.Dispose();
                _image = null;
            }
            base.Dispose(disposing);
        }
    }
}
