/*
 * Exposes a MetroForm to accessibility clients as a window. Its bounds are the client area in
 * screen coordinates, its name combines the form's Name, Text and CaptionAlign, and its children
 * are the accessibility objects of the form's own controls. Child lookup and hit testing both go
 * through the form's Controls collection, so clients see the same immediate children the form
 * hosts.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    public class MetroFormAccessibility : Control.ControlAccessibleObject
    {
        private MetroForm	m_MetroForm;
        public MetroFormAccessibility(MetroForm MetroForm)
            : base(MetroForm)
        {
            m_MetroForm = MetroForm;
        }
		#region 公共属性
        // 获取此辅助功能对象的边框，坐标相对于屏幕
        public override Rectangle Bounds
        {
            get
            {
                // ClientRectangle leaves out the non-client area, so the reported box starts at
                // the client origin mapped to the screen.
                return m_MetroForm.RectangleToScreen(m_MetroForm.ClientRectangle);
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
                // For a form named "form1" with Text "Main", the name is "form1", three tabs,
                // ",Main,", and then CaptionAlign's string form.
                return m_MetroForm.Name + "\t\t\t," + m_MetroForm.Text + "," + m_MetroForm.CaptionAlign.ToString();
            }
		}
		//获取此Accessible对象的说明
		public override string Description
		{
			get
			{
                return "MetroForm";
			}
		}

		//获取描述窗体当前状态的 AccessibleStates 枚举值之一。
		public override AccessibleStates State
		{
			get
			{
                if (m_MetroForm.Visible)
					return AccessibleStates.None;
				else 
					return AccessibleStates.Invisible;
			}
		}
		//获取描述此辅助功能对象的帮助文字。
		public override string Help
		{
			get
			{
				return string.Empty;
			}
		}

		#endregion 公共属性

		#region 方法

		public override int GetChildCount()
		{
            return m_MetroForm.Controls.Count;
		}

		public override AccessibleObject GetChild(int index)
		{
			// An index equal to or above the count returns null rather than throwing.
			if (index >= GetChildCount())
				return null;
            return m_MetroForm.Controls[index].AccessibilityObject;
		}

		public override string Value
		{
			get { return m_MetroForm.Text; }
			set { m_MetroForm.Text = value; }
		}

		public override AccessibleObject GetFocused()
		{
            // Only the form's own focus counts; when a child control has focus this returns null.
            if (m_MetroForm.Focused)
                return this;
			return null;
		}

		public override AccessibleObject HitTest(int x, int y)
		{
            // x and y arrive in screen coordinates and are mapped to client space. Only immediate
            // children are found, and the base result is used when the point hits none.
            Control c = m_MetroForm.GetChildAtPoint(m_MetroForm.PointToClient(new Point(x, y)));
			if (c == null)
				return base.HitTest(x, y);
			return c.AccessibilityObject;
		}
		#endregion 方法
	}
}
