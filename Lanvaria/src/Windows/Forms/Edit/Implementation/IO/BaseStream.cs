/*
 * Keeps the document text in a StringBuilder with an index of line starts, and converts between
 * character offsets, 1-based lines and columns, and stream positions. Insert and Delete are the
 * only methods that change the text. Each one edits the text, moves the tracked ParsePoints it
 * reaches through weak references, and rebuilds the line index. ParsePoint stores only an offset
 * and works out its line and column from the stream each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lanvaria.Windows.Forms.Edit.Interfaces;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;

namespace Lanvaria.Windows.Forms.Edit.Implementation.IO
{
    /// <summary>
    /// The text store: UTF-16 text whose stream positions count bytes after a 2-byte preamble
    /// (stream position = 2 + 2 * character index). Lines end with NewLineStr. Parse points
    /// taken from it follow inserts and deletes.
    /// </summary>
    public class BaseStream
    {
        /// <summary>
        /// GetParsePoint(int) subtracts this before halving: stream position 12 gives (12-2)/2 =
        /// character 5.
        /// </summary>
        public const int PreambleLength = 2;

        private readonly StringBuilder m_text = new StringBuilder();
        /// <summary>
        /// Entry i is the offset of line i+1. It always starts with 0, so empty text still has one
        /// line.
        /// </summary>
        private readonly List<int> m_lineStarts = new List<int> { 0 };
        /// <summary>
        /// Weak references let a point its owner dropped be collected without Untrack; Insert and
        /// Delete skip entries whose target is gone.
        /// </summary>
        private readonly List<WeakReference> m_points = new List<WeakReference>();
        private int m_purgeCountdown = 256;

        public string NewLineStr { get; set; } = "\r\n";

        public Encoding Encoding { get; set; } = Encoding.Unicode;

        /// <summary>Number of characters.</summary>
        public int Length => m_text.Length;

        /// <summary>Number of physical lines (at least 1).</summary>
        public int LineCount => m_lineStarts.Count;

        public string Text => m_text.ToString();

        public char this[int offset] => m_text[offset];

        /// <summary>
        /// line must be between 1 and LineCount; other values throw from the list indexer.
        /// </summary>
        public int GetLineStart(int line) => m_lineStarts[line - 1];

        /// <summary>Offset after the last character of the line, before its line break.</summary>
        public int GetLineEnd(int line)
        {
            // The last line has no break after it, so it ends at the end of the text.
            if (line >= m_lineStarts.Count)
            {
                return m_text.Length;
            }
            int end = m_lineStarts[line] - 1;
            if (end > m_lineStarts[line - 1] && m_text[end - 1] == '\r' && m_text[end] == '\n')
            {
                end--;
            }
            return end;
        }

        public string GetLineText(int line)
        {
            int start = GetLineStart(line);
            return m_text.ToString(start, GetLineEnd(line) - start);
        }

        public string GetText(int offset, int length) => m_text.ToString(offset, length);

        /// <summary>1-based line holding the offset.</summary>
        public int LineOfOffset(int offset)
        {
            int lo = 0, hi = m_lineStarts.Count - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (m_lineStarts[mid] <= offset)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid - 1;
                }
            }
            return lo + 1;
        }

        public int OffsetOf(int line, int position)
        {
            line = Math.Max(1, Math.Min(line, LineCount));
            int start = GetLineStart(line);
            // Column 1 is the line start; columns past the end stop at the line end before its
            // break. For a line "ab" starting at 0, position 5 gives min(4,2) = 2.
            return Math.Max(start, Math.Min(start + position - 1, GetLineEnd(line)));
        }

        /// <summary>A parse point at a stream position (2 + 2 * character index).</summary>
        public IParsePoint GetParsePoint(int streamPos)
        {
            // Integer division rounds odd positions down (13 gives 5), and the result is kept
            // within 0..Length.
            int offset = Math.Max(0, Math.Min((streamPos - PreambleLength) / 2, m_text.Length));
            return CreatePoint(offset, true);
        }

        /// <summary>A parse point at a 1-based physical line and column; tracked points follow edits.</summary>
        public IParsePoint GetParsePoint(int line, int col, bool track)
        {
            return CreatePoint(OffsetOf(line, col), track);
        }

        public ParsePoint CreatePoint(int offset, bool track)
        {
            ParsePoint p = new ParsePoint(this, offset);
            if (track)
            {
                Track(p);
            }
            return p;
        }

        internal void Track(ParsePoint p)
        {
            // Every 256 tracks, or more once the list holds more entries, dead references are
            // removed, so the list grows with the number of live points rather than with every
            // point ever made.
            if (--m_purgeCountdown <= 0)
            {
                m_points.RemoveAll(w => !w.IsAlive);
                m_purgeCountdown = Math.Max(256, m_points.Count);
            }
            m_points.Add(new WeakReference(p));
        }

        internal void Untrack(ParsePoint p)
        {
            // Removes every entry for p, and dead entries on the way, so edits no longer move p.
            m_points.RemoveAll(w => !w.IsAlive || ReferenceEquals(w.Target, p));
        }

        public string GetTextInRange(IParsePoint start, IParsePoint end, bool physical)
        {
            // Both points must be ParsePoints of this stream; they are swapped when needed, so
            // either order gives the same text.
            int a = ((ParsePoint)start).Offset, b = ((ParsePoint)end).Offset;
            if (a > b)
            {
                int t = a; a = b; b = t;
            }
            return m_text.ToString(a, b - a);
        }

        public void Insert(int offset, string text)
        {
            m_text.Insert(offset, text);
            foreach (WeakReference w in m_points)
            {
                // Uses >=, so a point exactly at the insert offset moves past the new text: a
                // point at 5 becomes 7 after "xy" is inserted at 5.
                if (w.Target is ParsePoint p && p.Offset >= offset)
                {
                    p.Offset += text.Length;
                }
            }
            RebuildLines();
        }

        public void Delete(int offset, int length)
        {
            m_text.Remove(offset, length);
            foreach (WeakReference w in m_points)
            {
                // Points at or before the offset stay. Points strictly inside the removed range
                // move to the offset and become invalid. The rest shift back. Deleting 3
                // characters at 5 leaves 5 as it is, turns 6 into an invalid 5, and turns 8 into a
                // valid 5.
                if (w.Target is ParsePoint p && p.Offset > offset)
                {
                    if (p.Offset < offset + length)
                    {
                        p.Offset = offset;
                        p.IsValid = false;
                    }
                    else
                    {
                        p.Offset -= length;
                    }
                }
            }
            RebuildLines();
        }

        private void RebuildLines()
        {
            m_lineStarts.Clear();
            m_lineStarts.Add(0);
            for (int i = 0; i < m_text.Length; i++)
            {
                char c = m_text[i];
                // Lines break at \n and at a \r that is not followed by \n, whatever NewLineStr
                // holds; a \r\n pair counts once, at its \n.
                if (c == '\n' || (c == '\r' && (i + 1 >= m_text.Length || m_text[i + 1] != '\n')))
                {
                    m_lineStarts.Add(i + 1);
                }
            }
        }
    }
}

namespace Lanvaria.Windows.Forms.Edit.Implementation.Parser
{
    using Lanvaria.Windows.Forms.Edit.Implementation.IO;

    /// <summary>A character offset in a BaseStream, shown as a 1-based line and column.</summary>
    public class ParsePoint : IParsePoint
    {
        /// <summary>
        /// Internal: points come from BaseStream.CreatePoint, which also decides whether the stream
        /// tracks them.
        /// </summary>
        internal ParsePoint(BaseStream stream, int offset)
        {
            Stream = stream;
            Offset = offset;
            IsValid = true;
        }

        public BaseStream Stream { get; }
        public int Offset { get; internal set; }
        public bool IsValid { get; internal set; }

        /// <summary>
        /// Offset is kept within Length before the line is looked up.
        /// </summary>
        public int Line => Stream.LineOfOffset(Math.Min(Offset, Stream.Length));

        public int Position => Math.Min(Offset, Stream.Length) - Stream.GetLineStart(Line) + 1;

        public void Detach() => Stream.Untrack(this);

        public override string ToString() => $"({Line},{Position})";
    }
}
