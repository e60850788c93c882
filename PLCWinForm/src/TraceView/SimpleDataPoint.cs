using System.Collections.Generic;

namespace PLCWinForm.TraceView
{
    /// <summary>
    /// One trace sample: the controller's raw time (x10 gives TimeSpan ticks) and the decoded value of each series.
    /// </summary>
    public class SimpleDataPoint
    {
        public long Time;
        public List<double> ListValues;

        public SimpleDataPoint(long time, List<double> values)
        {
            Time = time;
            ListValues = values;
        }
    }

    /// <summary>
    /// Source of generated samples; the view only declares a field of this type.
    /// </summary>
    public class SensorDataGenerator
    {
    }
}
