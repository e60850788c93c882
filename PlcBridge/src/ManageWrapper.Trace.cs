using System;
using System.Collections.Generic;
using PlcIde;

namespace PlcBridge
{
    public static unsafe partial class ManageWrapper
    {
        /// <summary>
        /// Takes the trace rows the PLC recorded since the last call for the trace with this title: row[0] = time
        /// (x10 gives TimeSpan ticks), row[j] = raw word of variable j-1. recordTime is -1 or the time of the latest
        /// trigger. Returns the number of rows, or -1 when there is no such trace.
        /// </summary>
        public static int getTraceData(string title, ref List<List<long>> rows, ref long recordTime)
        {
            if (rows == null)
                rows = new List<List<long>>();
            return TraceRecorder.GetTraceData(title, rows, ref recordTime);
        }

        /// <summary>Tells the PLC that the trace session with this guid is still open.</summary>
        public static void heartBeat(string guid)
        {
            TraceRecorder.HeartBeat(guid);
        }
    }
}
