/*
 * Gives an Office2010Form an accessibility object that reports it as a window, with screen-space
 * client bounds, a name joined from its Name, Text and CaptionAlign, and its directly hosted
 * controls as children. State, Value, Help and focus queries are not overridden here, so they fall
 * through to ControlAccessibleObject.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Lanvaria.Windows.Forms
{
    public class Office2010FormAccessibility :Control.ControlAccessibleObject
    {
        private Office2010Form m_Office2010Form;
        public Office2010FormAccessibility(Office2010Form Office2010Form)
            : base(Office2010Form)
        {
            this.m_Office2010Form = Office2010Form;
        }
        #region 公共属性
        public override Rectangle Bounds
        {
            get
            {
                // Only the client area is measured, mapped to screen coordinates, so the
                // non-client area lies outside the reported bounds.
                return m_Office2010Form.RectangleToScreen(m_Office2010Form.ClientRectangle);
            }
        }
        //获取此Accessible对象的角色
        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Window;
            }
        }

        //获取此Accessible对象的名称。
        public override string Name
        {
            get
            {
                // Tabs and commas separate the parts, for example "form2\t\t\t,Editor," followed
                // by the CaptionAlign text.
                return m_Office2010Form.Name + "\t\t\t," + m_Office2010Form.Text + "," + m_Office2010Form.CaptionAlign.ToString();
            }
        }
        public override string Description
        {
            get
            {
                return "Office2010Form";
            }
        }

        #endregion 公共属性

        #region 方法

        public override int GetChildCount()
        {
            return m_Office2010Form.Controls.Count;
        }

        public override AccessibleObject GetChild(int index)
        {
            // Indexes at or above the count return null instead of throwing.
            if (index >= GetChildCount())
                return null;
            return m_Office2010Form.Controls[index].AccessibilityObject;
        }

        public override AccessibleObject HitTest(int x, int y)
        {
            // The screen point is converted to client coordinates before the search, and a miss
            // defers to the base hit test.
            Control c = m_Office2010Form.GetChildAtPoint(m_Office2010Form.PointToClient(new Point(x, y)));
            if (c == null)
                return base.HitTest(x, y);
            return c.AccessibilityObject;
        }
        #endregion 方法

    }
}
