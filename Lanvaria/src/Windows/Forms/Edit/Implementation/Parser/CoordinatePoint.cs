/*
 * CoordinatePoint pairs a ParsePoint, which the stream moves on edits, with a stored virtual line
 * and column that edits do not change. UpdateVirtualCoordinates and UpdatePhysicalCoordinates
 * recompute one side from the other through LexemParser. Comparison, equality and hashing use only
 * the physical offset, so two points at the same offset are equal whatever virtual place they
 * record. TextRange and ComplexTextRange build selections from these points and order their ends
 * by offset.
 */
using System;
using System.Collections;
using System.Drawing;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit.Implementation.Parser
{
    /// <summary>
    /// A place known both physically (a parse point in the stream) and virtually (1-based line and
    /// column of the displayed lines, where a collapsed region is one line). Points compare by
    /// their physical place.
    /// </summary>
    public class CoordinatePoint : IDisposable, IComparable
    {
        private readonly LexemParser m_parser;
        private ParsePoint m_point;

        internal CoordinatePoint(LexemParser parser, ParsePoint point, int virtualLine, int virtualColumn)
        {
            m_parser = parser;
            m_point = point;
            VirtualLine = virtualLine;
            VirtualColumn = virtualColumn;
        }

        public IParsePoint PhysicalPoint => m_point;

        internal int Offset => m_point.Offset;

        public int VirtualLine { get; set; }
        public int VirtualColumn { get; set; }

        public Point VirtualPoint => new Point(VirtualColumn, VirtualLine);

        /// <summary>Whether the point follows inserts and deletes.</summary>
        public bool AttachToEvents
        {
            get => m_attached;
            set
            {
                // Registers the point with the stream again only when it was not attached.
                if (value && !m_attached)
                {
                    m_point.Stream.Track(m_point);
                }
                m_attached = value;
            }
        }
        private bool m_attached = true;

        /// <summary>Moves the physical point to the current virtual line and column.</summary>
        public void UpdatePhysicalCoordinates()
        {
            // snapLeft is false, so a column inside a collapsed marker maps to the region's end. A
            // column past the line end gives -1, and the physical point is then left where it was.
            int offset = m_parser.VirtualToOffset(VirtualLine, VirtualColumn, false);
            if (offset >= 0)
            {
                m_point.Offset = offset;
            }
        }

        /// <summary>Recomputes the virtual line and column from the physical point.</summary>
        public void UpdateVirtualCoordinates()
        {
            // OffsetToVirtual returns the column in X and the line in Y.
            Point p = m_parser.OffsetToVirtual(m_point.Offset);
            VirtualLine = p.Y;
            VirtualColumn = p.X;
        }

        /// <summary>
        /// Gives a new tracked ParsePoint at the same offset; the virtual line and column are
        /// recomputed from the offset, not copied.
        /// </summary>
        public CoordinatePoint Clone() => m_parser.GetCoordinatePoint(m_point, true, false);

        public void Dispose()
        {
            // After this, inserts and deletes no longer move the point.
            m_point.Detach();
            m_attached = false;
        }

        /// <summary>
        /// Used by sorting: obj must be a non-null CoordinatePoint, otherwise the cast or the
        /// Offset read throws.
        /// </summary>
        public int CompareTo(object obj) => Offset.CompareTo(((CoordinatePoint)obj).Offset);

        /// <summary>
        /// The relational operators read Offset from both operands, so neither may be null; only ==
        /// and != accept null.
        /// </summary>
        public static bool operator <(CoordinatePoint a, CoordinatePoint b) => a.Offset < b.Offset;
        public static bool operator >(CoordinatePoint a, CoordinatePoint b) => a.Offset > b.Offset;
        public static bool operator <=(CoordinatePoint a, CoordinatePoint b) => a.Offset <= b.Offset;
        public static bool operator >=(CoordinatePoint a, CoordinatePoint b) => a.Offset >= b.Offset;

        public static bool operator ==(CoordinatePoint a, CoordinatePoint b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null || b is null)
            {
                return false;
            }
            return a.Offset == b.Offset;
        }

        public static bool operator !=(CoordinatePoint a, CoordinatePoint b) => !(a == b);

        public override bool Equals(object obj) => obj is CoordinatePoint p && p.Offset == Offset;

        /// <summary>
        /// The hash is the offset, so it changes whenever an edit moves the point.
        /// </summary>
        public override int GetHashCode() => Offset;

        public override string ToString() => $"V({VirtualLine},{VirtualColumn}) P{m_point}";
    }

    /// <summary>A range between two points; Top and Bottom put them in order.</summary>
    public class TextRange
    {
        public TextRange(CoordinatePoint start, CoordinatePoint end)
        {
            Start = start;
            End = end;
        }

        public CoordinatePoint Start { get; set; }
        public CoordinatePoint End { get; set; }
        /// <summary>
        /// Ordered by offset; when both ends are at the same offset, Start is returned for both Top
        /// and Bottom.
        /// </summary>
        public CoordinatePoint Top => Start <= End ? Start : End;
        public CoordinatePoint Bottom => Start <= End ? End : Start;
        public bool IsEmpty => Start == End;

        /// <summary>
        /// Half-open: a range over 5..8 contains 5, 6 and 7 but not 8, and an empty range contains
        /// nothing.
        /// </summary>
        public bool Contains(CoordinatePoint p) => p >= Top && p < Bottom;
    }

    /// <summary>The selection: one range for a stream selection, one per line for a block selection.</summary>
    public class ComplexTextRange : ICloneable
    {
        public ArrayList Ranges { get; } = new ArrayList();

        public bool Block { get; set; }

        /// <summary>
        /// Start and End follow list order, not offset order; use Top and Bottom for the earliest
        /// and latest points, which are null when there are no ranges.
        /// </summary>
        public CoordinatePoint Start => Ranges.Count > 0 ? ((TextRange)Ranges[0]).Start : null;

        public CoordinatePoint End => Ranges.Count > 0 ? ((TextRange)Ranges[Ranges.Count - 1]).End : null;

        public CoordinatePoint Top
        {
            get
            {
                CoordinatePoint top = null;
                foreach (TextRange r in Ranges)
                {
                    if (top is null || r.Top < top)
                    {
                        top = r.Top;
                    }
                }
                return top;
            }
        }

        public CoordinatePoint Bottom
        {
            get
            {
                CoordinatePoint bottom = null;
                foreach (TextRange r in Ranges)
                {
                    if (bottom is null || r.Bottom > bottom)
                    {
                        bottom = r.Bottom;
                    }
                }
                return bottom;
            }
        }

        /// <summary>
        /// True also when there are no ranges at all.
        /// </summary>
        public bool IsEmpty()
        {
            foreach (TextRange r in Ranges)
            {
                if (!r.IsEmpty)
                {
                    return false;
                }
            }
            return true;
        }

        public bool Exists() => Ranges.Count > 0;

        public bool IsBlock() => Block && Ranges.Count > 0;

        public void Clear()
        {
            Ranges.Clear();
            Block = false;
        }

        public bool Contains(CoordinatePoint p)
        {
            foreach (TextRange r in Ranges)
            {
                if (r.Contains(p))
                {
                    return true;
                }
            }
            return false;
        }

        public object Clone()
        {
            ComplexTextRange copy = new ComplexTextRange { Block = Block };
            foreach (TextRange r in Ranges)
            {
                // Each copied end is a new tracked point, so the copy keeps following edits on its
                // own, apart from this selection.
                copy.Ranges.Add(new TextRange(r.Start.Clone(), r.End.Clone()));
            }
            return copy;
        }
    }
}
