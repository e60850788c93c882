using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lanvaria.Runtime.InteropServices
{
    /// <summary>
    /// The Win32 calls of the library. Where the system has no such call (Mono on Linux), each
    /// reports failure or does the work through Windows Forms, so callers fall back to managed
    /// drawing.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// The world transform of a device context.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct XFORM
        {
            public float eM11;
            public float eM12;
            public float eM21;
            public float eM22;
            public float eDx;
            public float eDy;
        }

        [DllImport("gdi32", EntryPoint = "SetGraphicsMode")]
        private static extern int SetGraphicsModeNative(HandleRef hdc, int mode);

        [DllImport("gdi32", EntryPoint = "SetWorldTransform")]
        private static extern bool SetWorldTransformNative(IntPtr hdc, ref XFORM xform);

        [DllImport("gdi32", EntryPoint = "ModifyWorldTransform")]
        private static extern bool ModifyWorldTransformNative(IntPtr hdc, ref XFORM xform, int mode);

        [DllImport("gdi32", EntryPoint = "CreateDC", CharSet = CharSet.Auto)]
        private static extern IntPtr CreateDCNative(string driver, string device, string output, IntPtr devMode);

        [DllImport("gdi32", EntryPoint = "DeleteDC")]
        private static extern bool DeleteDCNative(IntPtr hdc);

        [DllImport("gdi32", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObjectNative(IntPtr hObject);

        [DllImport("user32", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPosNative(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

        /// <summary>
        /// Sets the graphics mode; returns the previous mode, or 0 when it was not changed.
        /// </summary>
        public static int SetGraphicsMode(HandleRef hdc, int mode)
        {
            try
            {
                return SetGraphicsModeNative(hdc, mode);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return 0;
            }
        }

        public static bool SetWorldTransform(IntPtr hdc, ref XFORM xform)
        {
            try
            {
                return SetWorldTransformNative(hdc, ref xform);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }

        public static bool ModifyWorldTransform(IntPtr hdc, ref XFORM xform, int mode)
        {
            try
            {
                return ModifyWorldTransformNative(hdc, ref xform, mode);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a device context for the named driver; IntPtr.Zero when there is none.
        /// </summary>
        public static IntPtr CreateDC(string driver)
        {
            try
            {
                return CreateDCNative(driver, null, null, IntPtr.Zero);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        public static bool DeleteDC(IntPtr hdc)
        {
            try
            {
                return DeleteDCNative(hdc);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }

        public static bool DeleteObject(IntPtr hObject)
        {
            try
            {
                return DeleteObjectNative(hObject);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Moves, sizes and shows a window; without user32 the control of the handle is moved
        /// through Windows Forms.
        /// </summary>
        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags)
        {
            try
            {
                return SetWindowPosNative(hWnd, hWndInsertAfter, x, y, cx, cy, flags);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                Control control = Control.FromHandle(hWnd);
                if (control == null)
                {
                    return false;
                }
                control.SetBounds(x, y, cx, cy);
                control.Visible = true;
                control.BringToFront();
                return true;
            }
        }
    }
}
