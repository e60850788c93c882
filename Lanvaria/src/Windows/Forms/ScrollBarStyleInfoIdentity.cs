/*
 * Links a scroll bar style object to the control that draws it. Whenever a style property changes,
 * the identity repaints that control and then passes the change to the base identity. It is built
 * with null for both base-constructor arguments. It also reports no base styles, so the style has
 * nothing to depend on through this identity.
 */
using Lanvaria.Data;
using Lanvaria.Styles;
using System.Drawing.Design;
using System.Windows.Forms;
using Lanvaria.Runtime.InteropServices;

namespace Lanvaria.Windows.Forms
{
    #region ScrollBarStyleInfoIdentity

    /// <summary>
    /// scroll bar style info identity类
    /// </summary>
    public class ScrollBarStyleInfoIdentity : StyleInfoSubObjectIdentity
    {
        /// <summary>
        /// May be null; OnStyleChanged then skips the repaint but still runs the base handling.
        /// </summary>
        private Control sfScrollControl = null;

        #region ScrollBarStyleInfoIdentity(scrollControl)

        /// <summary>
        /// 初始化 ScrollBarStyleInfoIdentity 类实例
        /// </summary>
        /// <param name="scrollControl">对应的滚动条的Control</param>
        public ScrollBarStyleInfoIdentity(Control scrollControl) : base(null, null)
		{
            sfScrollControl = scrollControl;
		}
        #endregion ScrollBarStyleInfoIdentity(scrollControl)

        #region GetBaseStyles(thisStyleInfo)

        /// <summary>
        /// 设置baseStyles时,IStyleInfo的判断发现依赖时会到此获取baseStyles
        /// </summary>
        /// <param name="thisStyleInfo">当前的IStyleInfo</param>
        /// <returns>依赖的baseStyles数组</returns>
        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            // Returns null rather than an empty array, so callers must handle a missing array.
            return null;
        }
        #endregion GetBaseStyles()

        #region OnStyleChanged(StyleInfoProperty sip)

        /// <summary>
        /// 样式属性改变时发生
        /// </summary>
        /// <param name="style">样式对象</param>
        /// <param name="sip">样式改变的属性</param>
        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (sfScrollControl != null)
            {
                // Refresh invalidates the control and redraws it immediately, so the new style
                // shows right away.
                sfScrollControl.Refresh();
            }
            // Runs after the repaint, whether or not a control is attached.
            base.OnStyleChanged(style, sip);
        }
        #endregion OnStyleChanged(sip)
    }
    #endregion ScrollBarStyleInfoIdentity
}
