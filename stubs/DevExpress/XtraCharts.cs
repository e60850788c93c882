// Stands in for the DevExpress.XtraCharts event arguments that the trace view's chart handlers take.
using System;

namespace DevExpress.XtraCharts
{
    /// <summary>Arguments of a chart's custom paint event.</summary>
    public class CustomPaintEventArgs : EventArgs
    {
    }

    /// <summary>Arguments of a chart axis's range change.</summary>
    public class AxisRangeChangedEventArgs : EventArgs
    {
    }
}
