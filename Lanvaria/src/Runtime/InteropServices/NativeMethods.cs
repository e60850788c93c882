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

        public const int WM_KEYDOWN = 0x0100;
        public const int VK_ESCAPE = 0x1B;

        [DllImport("user32", EntryPoint = "IsChild")]
        private static extern bool IsChildNative(IntPtr hWndParent, IntPtr hWnd);

        [DllImport("user32", EntryPoint = "MB_GetString", CharSet = CharSet.Unicode)]
        private static extern IntPtr MB_GetStringNative(int id);

        [DllImport("user32", EntryPoint = "LockWindowUpdate")]
        private static extern bool LockWindowUpdateNative(IntPtr hWnd);

        private static IntPtr s_lockedWindow;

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

        /// <summary>
        /// Whether hWnd is a child or further descendant of hWndParent; without user32 the
        /// parents of the handle's control are followed.
        /// </summary>
        public static bool IsChild(IntPtr hWndParent, IntPtr hWnd)
        {
            try
            {
                return IsChildNative(hWndParent, hWnd);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                Control parent = Control.FromHandle(hWndParent);
                Control child = Control.FromChildHandle(hWnd);
                if (parent == null || child == null || child == parent)
                {
                    return false;
                }
                for (Control c = child.Parent; c != null; c = c.Parent)
                {
                    if (c == parent)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The system's caption of a message box button (0 OK, 1 Cancel, 2 Abort, 3 Retry,
        /// 4 Ignore, 5 Yes, 6 No, 7 Close, 8 Help, 9 Try Again, 10 Continue); without user32 the
        /// English caption, and null for another id.
        /// </summary>
        public static string MB_GetString(int id)
        {
            try
            {
                return Marshal.PtrToStringUni(MB_GetStringNative(id));
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                string[] captions = { "OK", "Cancel", "&Abort", "&Retry", "&Ignore", "&Yes", "&No", "Close", "Help", "&Try Again", "Continue" };
                return id >= 0 && id < captions.Length ? captions[id] : null;
            }
        }

        /// <summary>
        /// Locks drawing in one window, or unlocks it with IntPtr.Zero; fails while another window
        /// is locked. Without user32 the unlock repaints the window that was locked.
        /// </summary>
        public static bool LockWindowUpdate(IntPtr hWnd)
        {
            try
            {
                return LockWindowUpdateNative(hWnd);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                if (hWnd != IntPtr.Zero)
                {
                    if (s_lockedWindow != IntPtr.Zero)
                    {
                        return false;
                    }
                    s_lockedWindow = hWnd;
                    return true;
                }
                if (s_lockedWindow == IntPtr.Zero)
                {
                    return false;
                }
                Control locked = Control.FromHandle(s_lockedWindow);
                s_lockedWindow = IntPtr.Zero;
                if (locked != null)
                {
                    locked.Invalidate(true);
                }
                return true;
            }
        }
    }
}
