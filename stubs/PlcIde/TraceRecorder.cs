// Stands in for the IDE's native side of the trace: the simulated PLC records the configured variables on its time
// base and hands the rows to the trace view, as the IDE hands on what the real PLC recorded.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Xml;

namespace PlcIde
{
    /// <summary>
    /// Trace sessions of the simulated PLC. The IDE gives each trace its configuration (the XML the trace view gets in
    /// InitChart) under the trace's title (the one the view gets in SetGuid) and the session's guid. While the
    /// session's heartbeats keep coming, the PLC samples the variables every cycle: the value it holds for each
    /// (SimulatedPlc: written by the online calls, else the initial value), or its own changing signal for a variable
    /// the project does not declare. getTraceData takes the rows recorded since the last call. When the heartbeats
    /// come again after they ended, the trace starts again from time 0.
    /// Row format: row[0] = time in µs since the trace started (x10 gives TimeSpan ticks), row[j] = the raw 64-bit word
    /// of variable j-1 by its data type code: 0 BOOL (0/1), 4 unsigned, 12 REAL (float bits in the low 32 bits),
    /// 13 LREAL (double bits), any other code a signed integer.
    /// The record time is -1 until the trigger condition has been met, then the time of the latest trigger: the
    /// condition variable reaching ConditionValue, rising through it (ConditionType 0) or falling through it (other).
    /// </summary>
    public static class TraceRecorder
    {
        /// <summary>The PLC's sampling cycle in µs.</summary>
        public const long CycleMicroseconds = 10000;

        /// <summary>The heartbeat (one each 100 ms) has ended after this many µs without one, and recording stops.</summary>
        public const long HeartbeatTimeoutMicroseconds = 1000000;

        /// <summary>At most this many rows wait for the IDE; older ones are dropped.</summary>
        public const int MaxPendingRows = 100000;

        private class Channel
        {
            public string Name;
            public int DataType;
        }

        private class Session
        {
            public string Guid;
            public List<Channel> Channels = new List<Channel>();
            public bool TriggerEnabled;
            public string TriggerVar;
            public int TriggerType;
            public double TriggerValue;
            public long Start = -1;
            public long LastSample = -1;
            public double LastTriggerValue = double.NaN;
            public long RecordTime = -1;
        }

        private static readonly object Sync = new object();
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
        private static readonly Dictionary<string, long> Heartbeats = new Dictionary<string, long>();

        private static long Now => Clock.ElapsedTicks * 1000000 / Stopwatch.Frequency;

        /// <summary>Sets up (or replaces) the trace with the given title from its configuration XML.</summary>
        public static void Configure(string title, string guid, string configXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(configXml);
            XmlElement root = doc.DocumentElement;
            Session s = new Session { Guid = guid };
            foreach (XmlNode node in doc.GetElementsByTagName("Variables"))
            {
                s.Channels.Add(new Channel { Name = VarName(node, "VariableRealName", "VariableName"), DataType = ToInt(node["DataType"]?.InnerText) });
            }
            s.TriggerEnabled = string.Equals(root.SelectSingleNode("//conditionEnable")?.InnerText, "true", StringComparison.OrdinalIgnoreCase);
            s.TriggerVar = VarName(root, "ConditionRealVarName", "ConditionVarName");
            s.TriggerType = ToInt(root.SelectSingleNode("//ConditionType")?.InnerText);
            double.TryParse(root.SelectSingleNode("//ConditionValue")?.InnerText, out s.TriggerValue);
            lock (Sync)
            {
                Sessions[title] = s;
            }
        }

        /// <summary>Keeps the session with this guid recording; after the heartbeat ended it records from time 0.</summary>
        public static void HeartBeat(string guid)
        {
            lock (Sync)
            {
                long beat;
                if (!Heartbeats.TryGetValue(guid ?? string.Empty, out beat) || Now - beat > HeartbeatTimeoutMicroseconds)
                {
                    foreach (Session s in Sessions.Values)
                    {
                        if (s.Guid == guid)
                        {
                            s.Start = s.LastSample = s.RecordTime = -1;
                            s.LastTriggerValue = double.NaN;
                        }
                    }
                }
                Heartbeats[guid ?? string.Empty] = Now;
            }
        }

        /// <summary>Appends the rows recorded since the last call; -1 when there is no such trace.</summary>
        public static int GetTraceData(string title, List<List<long>> rows, ref long recordTime)
        {
            lock (Sync)
            {
                Session s;
                if (title == null || !Sessions.TryGetValue(title, out s))
                {
                    recordTime = -1;
                    return -1;
                }
                long now = Now;
                long beat;
                bool alive = Heartbeats.TryGetValue(s.Guid ?? string.Empty, out beat) && now - beat <= HeartbeatTimeoutMicroseconds;
                if (s.Start < 0)
                {
                    if (!alive)
                    {
                        recordTime = -1;
                        return 0;
                    }
                    // The time base starts with the first cycle the IDE is there for.
                    s.Start = now;
                }
                now -= s.Start;
                long cycle = now - now % CycleMicroseconds;
                if (!alive)
                {
                    // Without the IDE the PLC records nothing.
                    recordTime = s.RecordTime;
                    return 0;
                }
                long first = Math.Max(s.LastSample < 0 ? 0 : s.LastSample + CycleMicroseconds, cycle - (long)(MaxPendingRows - 1) * CycleMicroseconds);
                // What the PLC holds now, read once for the rows of this call.
                string[] held = new string[s.Channels.Count];
                for (int i = 0; i < held.Length; i++)
                    held[i] = SimulatedPlc.GetValue(s.Channels[i].Name);
                string triggerHeld = s.TriggerEnabled && !string.IsNullOrEmpty(s.TriggerVar) ? SimulatedPlc.GetValue(s.TriggerVar) : null;
                int triggerType = TriggerType(s);
                int count = 0;
                for (long t = first; t <= now; t += CycleMicroseconds)
                {
                    List<long> row = new List<long>(s.Channels.Count + 1);
                    row.Add(t);
                    for (int i = 0; i < held.Length; i++)
                    {
                        int type = s.Channels[i].DataType;
                        row.Add(held[i].Length > 0 ? RawWord(type, held[i]) : RawWord(type, Signal(type, t)));
                    }
                    rows.Add(row);
                    s.LastSample = t;
                    count++;
                    if (triggerHeld != null)
                    {
                        double v = triggerHeld.Length > 0 ? ToDouble(triggerHeld) : Signal(triggerType, t);
                        double prev = s.LastTriggerValue;
                        bool met = s.TriggerType == 0 ? prev < s.TriggerValue && v >= s.TriggerValue : prev > s.TriggerValue && v <= s.TriggerValue;
                        if (met)
                            s.RecordTime = t;
                        s.LastTriggerValue = v;
                    }
                }
                recordTime = s.RecordTime;
                return count;
            }
        }

        /// <summary>The raw word the PLC sends for a value of the given data type code.</summary>
        private static long RawWord(int dataType, double value)
        {
            switch (dataType)
            {
                case 0:
                    return value != 0 ? 1 : 0;
                case 12:
                    return (long)(uint)BitConverter.ToInt32(BitConverter.GetBytes((float)value), 0);
                case 13:
                    return BitConverter.DoubleToInt64Bits(value);
                default:
                    return (long)value;
            }
        }

        /// <summary>The raw word for a held value (in the PLC's notation: TRUE/FALSE, decimal integers, reals).</summary>
        private static long RawWord(int dataType, string held)
        {
            long l;
            ulong u;
            if (dataType == 0 || dataType == 12 || dataType == 13)
                return RawWord(dataType, ToDouble(held));
            if (long.TryParse(held, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                return l;
            if (ulong.TryParse(held, NumberStyles.Integer, CultureInfo.InvariantCulture, out u))
                return unchecked((long)u);
            return RawWord(dataType, ToDouble(held));
        }

        private static double ToDouble(string held)
        {
            double d;
            if (string.Equals(held, "TRUE", StringComparison.OrdinalIgnoreCase))
                return 1;
            return double.TryParse(held, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        private static int TriggerType(Session s)
        {
            foreach (Channel c in s.Channels)
            {
                if (string.Equals(c.Name, s.TriggerVar, StringComparison.OrdinalIgnoreCase))
                    return c.DataType;
            }
            return 13;
        }

        /// <summary>
        /// The PLC's own signal, followed by a variable the PLC holds no value for (one the project does not declare),
        /// at time t (µs): BOOL a 1 s on / 1 s off square, unsigned a 0..999 ramp over 10 s, REAL/LREAL a sine of
        /// amplitude 100 over 5 s, signed a -500..500 triangle over 4 s.
        /// </summary>
        private static double Signal(int dataType, long t)
        {
            double s = t / 1000000.0;
            switch (dataType)
            {
                case 0:
                    return Math.Floor(s) % 2 == 0 ? 1 : 0;
                case 4:
                    return Math.Floor(s * 100) % 1000;
                case 12:
                case 13:
                    return 100 * Math.Sin(2 * Math.PI * s / 5);
                default:
                    double phase = s % 4 / 4;
                    return Math.Round(phase < 0.5 ? -500 + 2000 * phase : 1500 - 2000 * phase);
            }
        }

        private static string VarName(XmlNode node, string realName, string name)
        {
            string s = node.SelectSingleNode(".//" + realName)?.InnerText;
            return string.IsNullOrEmpty(s) ? node.SelectSingleNode(".//" + name)?.InnerText : s;
        }

        private static int ToInt(string s)
        {
            int v;
            return int.TryParse(s, out v) ? v : 0;
        }
    }
}
