using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lanvaria.WinForms.Core.NativePaint
{
    /// <summary>
    /// A window rectangle in screen coordinates.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// The user32/dwmapi calls of the form controls. Where those libraries are absent (Mono), each
    /// call falls back to what Windows Forms can give, or does nothing.
    /// </summary>
    public static class NativeMethods
    {
        public const int WM_NCCALCSIZE = 0x0083;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int HTCLIENT = 1;
        public const int HTCAPTION = 2;
        public const int HTLEFT = 10;
        public const int HTRIGHT = 11;
        public const int HTTOP = 12;
        public const int HTTOPLEFT = 13;
        public const int HTTOPRIGHT = 14;
        public const int HTBOTTOM = 15;
        public const int HTBOTTOMLEFT = 16;
        public const int HTBOTTOMRIGHT = 17;
        public const int DWMWA_WINDOW_CORNER_PREFERENCE = 33;

        /// <summary>
        /// True on Windows outside Mono, where the user32 calls reach the system's windows.
        /// </summary>
        internal static readonly bool IsNativeWindows = Type.GetType("Mono.Runtime") == null
            && Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32", EntryPoint = "GetWindowRect")]
        private static extern bool GetWindowRectNative(IntPtr hWnd, ref RECT rect);

        [DllImport("user32", EntryPoint = "ReleaseCapture")]
        private static extern bool ReleaseCaptureNative();

        [DllImport("user32", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("dwmapi", EntryPoint = "DwmSetWindowAttribute")]
        private static extern int DwmSetWindowAttributeNative(IntPtr hWnd, int attribute, ref int value, int size);

        /// <summary>
        /// Gets the window's rectangle on the screen; without user32, the control's screen bounds.
        /// </summary>
        public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
        {
            try
            {
                return GetWindowRectNative(hWnd, ref rect);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                Control control = Control.FromHandle(hWnd);
                if (control == null)
                {
                    return false;
                }
                Rectangle bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
                rect.left = bounds.Left;
                rect.top = bounds.Top;
                rect.right = bounds.Right;
                rect.bottom = bounds.Bottom;
                return true;
            }
        }

        /// <summary>
        /// Lets the system move the window as if its caption were dragged; false without user32.
        /// </summary>
        public static bool DragWindow(IntPtr hWnd)
        {
            try
            {
                ReleaseCaptureNative();
                SendMessageNative(hWnd, WM_NCLBUTTONDOWN, (IntPtr)HTCAPTION, IntPtr.Zero);
                return true;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends a message to a window; IntPtr.Zero without user32.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                return SendMessageNative(hWnd, msg, wParam, lParam);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Sets an int attribute of the window's frame; false without dwmapi.
        /// </summary>
        public static bool DwmSetWindowAttribute(IntPtr hWnd, int attribute, int value)
        {
            try
            {
                return DwmSetWindowAttributeNative(hWnd, attribute, ref value, sizeof(int)) == 0;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
