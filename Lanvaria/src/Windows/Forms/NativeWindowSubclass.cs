using System;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Base of the classes that listen to the messages of another control's window: the owner
    /// attaches it to its handle with AttachHandle and detaches it before the handle goes.
    /// Subclasses override WndProc and pass every message on to the base.
    /// </summary>
    public class NativeWindowSubclass : NativeWindow
    {
        /// <summary>
        /// Starts receiving the messages of the window handle.
        /// </summary>
        public void AttachHandle(IntPtr handle)
        {
            if (this.Handle != IntPtr.Zero)
            {
                this.ReleaseHandle();
            }
            this.AssignHandle(handle);
        }

        /// <summary>
        /// Stops receiving messages; the window keeps working on its own.
        /// </summary>
        public void DetachHandle()
        {
            if (this.Handle != IntPtr.Zero)
            {
                this.ReleaseHandle();
            }
        }
    }
}
