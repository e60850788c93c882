/*
 * Gives line segments and autocomplete entries value equality, so copies with the same fields
 * match in hash sets, dictionaries and LINQ calls such as Distinct.
 */
using System.Collections.Generic;
using System.Drawing;

namespace PLCWinForm.STEditor
{
    /// <summary>
    /// FCT对象输出引脚连线
    /// </summary>
    public class LineSegment
    {
        public LineSegment(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }

        public override bool Equals(object obj)
        {
            LineSegment line = obj as LineSegment;
            if (line != null)
            {
                return this.StartPoint.Equals(line.StartPoint) && this.EndPoint.Equals(line.EndPoint);
            }
            return false;
        }
        public override int GetHashCode()
        {
            // Equal segments always hash alike. A segment and its reverse also share a hash but
            // stay unequal, because Equals compares start with start and end with end.
            return this.StartPoint.X.GetHashCode() ^ this.StartPoint.Y.GetHashCode() ^ this.EndPoint.X.GetHashCode() ^ this.EndPoint.Y.GetHashCode();
        }
    }

    public class ManagedAutoCompeleteInfoComparer : IEqualityComparer<PlcBridge.ManagedAutoCompeleteInfo>
    {
        public bool Equals(PlcBridge.ManagedAutoCompeleteInfo x, PlcBridge.ManagedAutoCompeleteInfo y)
        {
            return x.Text == y.Text && x.Type == y.Type;
        }
        /// <summary>
        /// Hashes the same two fields that Equals compares, so equal entries land in the same
        /// bucket.
        /// </summary>
        public int GetHashCode(PlcBridge.ManagedAutoCompeleteInfo obj)
        {
            return obj.Text.GetHashCode() ^ obj.Type.GetHashCode();
        }
    }
}
