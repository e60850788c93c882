/*
 * Wraps the Win32 SetWindowPos call to show a native window as topmost without activating it.
 * SetVisibleNoActivate builds on this to make a control visible without taking focus. It first
 * positions and shows the window through ShowWindowTopMost, and then sets Visible so the WinForms
 * state matches.
 */
using System;
using System.Windows;
using Lanvaria.Runtime.InteropServices;
using System.Windows.Forms;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>  
    /// 常用的函数封装
    /// </summary>
    public class UtilFuncs
    {
        /// <summary>
        /// These are SetWindowPos flag bits, combined with bitwise OR. ShowWindowTopMost passes
        /// SWP_NOACTIVATE | SWP_SHOWWINDOW, which is 0x0010 | 0x0040 = 0x0050.
        /// </summary>
        internal const int  SWP_NOSIZE = 0x0001;
        internal const int  SWP_NOMOVE = 0x0002;
        internal const int  SWP_NOZORDER = 0x0004;
        internal const int  SWP_NOACTIVATE = 0x0010;
        internal const int  SWP_SHOWWINDOW = 0x0040;
        internal const int  SWP_HIDEWINDOW = 0x0080;
        internal const int  SWP_DRAWFRAME = 0x0020;   // 绘制边框

        #region ShowWindowTopMost(handle,location,size)
        /// <summary>
        /// 置顶显示窗体
        /// </summary>
        /// <param name="handle">窗体句柄</param>
        /// <param name="location">位置</param>
        /// <param name="size">大小</param>
        public static void ShowWindowTopMost(IntPtr handle,System.Drawing.Point location,System.Drawing.Size size)
        { 
            // Passing HWND_TOPMOST (-1) as the insert-after handle places the window above all
            // non-topmost windows. SWP_NOMOVE and SWP_NOSIZE are not set, so the given location
            // and size are applied too.
            NativeMethods.SetWindowPos(handle, 
                                        new IntPtr(-1), // HWND_TOPMOST
                                        location.X,    // Horizontal position 
                                        location.Y,    // Vertical position 
                                        size.Width,    // cx - Width 
                                        size.Height,   // cy - Height 
                                        SWP_NOACTIVATE | SWP_SHOWWINDOW); // Visible window 
        } 
        #endregion ShowWindowTopMost()

        #region SetVisibleNoActivate(control,visible)

        /// <summary>
        /// 显示控件但不激活
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="visible">显示</param>
        public static void SetVisibleNoActivate(System.Windows.Forms.Control control,bool visible)
        {
            // A null control is ignored silently.
            if (control == null)
            {
                return;
            }
            if (visible)
            {
                // Reading control.Handle creates the native window if it does not exist yet, so
                // SetWindowPos gets a real handle.
                UtilFuncs.ShowWindowTopMost(control.Handle, control.Location, control.Size);
                // Visible is set after the native show so the control's WinForms state also
                // reports it as shown.
                control.Visible = true;
            }
            else
            {
                // Hiding uses Visible alone, with no topmost or activation handling.
                control.Visible = false;
            }        
        } 
        #endregion SetVisibleNoActivate(control,visible)

    }
}
