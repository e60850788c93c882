// Stand-in for the IDE's monitor (watch) window: the variables the editors add to it.

using System.Collections.Generic;

namespace PlcIde
{
    public static class MonitorForm
    {
        public class Entry
        {
            public string Name;
            public string DataType;
            public int ReadCount;
            public bool RefFlag;
        }

        private static readonly List<Entry> Entries = new List<Entry>();

        public static IReadOnlyList<Entry> Variables
        {
            get { return Entries; }
        }

        /// <summary>Adds a variable to the watch list once; adding it again updates its entry.</summary>
        public static void Add(string name, string dataType, int readCount, bool refFlag)
        {
            Entry entry = Entries.Find(e => e.Name == name);
            if (entry == null)
            {
                entry = new Entry { Name = name };
                Entries.Add(entry);
            }
            entry.DataType = dataType;
            entry.ReadCount = readCount;
            entry.RefFlag = refFlag;
        }
    }
}
