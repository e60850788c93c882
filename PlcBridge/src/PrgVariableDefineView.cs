/*
 * Hosts a native variable-definition view, held through raw pointers, inside a WinForms Control so
 * that managed code can drive it. Editing commands (insert, move line up or down, delete line,
 * reload, clipboard) and their matching enable queries either call Module1 functions with the
 * native view pointer or send messages to a handle read from that view. Each of them first checks
 * m_pMFCView and does nothing, or returns false, while it is null. Resizing stretches the native
 * window and view to fill the control, painting triggers a redraw of the native window, and
 * Dispose tears the native view down before the base control is released.
 */
using System;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

namespace PlcBridge
{
    public unsafe partial class PrgVariableDefineView : Control
    {
        public string m_sPouName;
        /// <summary>
        /// The constructor sets both native pointers to null, and every member that uses them
        /// checks them before dereferencing.
        /// </summary>
        private CWnd* m_pMFCWnd;
        private CView* m_pMFCView;
        /// <summary>
        /// Cast without checks from the untyped pointer passed to the constructor.
        /// </summary>
        private CDocument* m_pDocument;
        private int m_nPouType;

        public PrgVariableDefineView(string sPouName, void* pDocument, int nPouType)
        {
            // If any assignment below throws, constructed stays false and the finally block
            // disposes the base control, so a half-built control is not left alive.
            bool constructed = false;
            try
            {
                this.m_pMFCWnd = null;
                this.m_pMFCView = null;
                this.m_sPouName = sPouName;
                this.m_pDocument = (CDocument*)pDocument;
                this.m_nPouType = nPouType;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    base.Dispose(true);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.m_pMFCView == null)
                return;
            // Reads the int stored 32 bytes into the native view object and uses it as the handle
            // for the redraw call. Paste, Copy, Cut and getHandleSTTable read the same offset.
            Module1.RedrawWindow(*(int*)((IntPtr)this.m_pMFCView + 32), 0, 0, 261U);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Both pointers must be set. For example, when the control becomes 400 by 300, the
            // native window and the native view are each placed at (0,0) with size 400 by 300.
            if (this.m_pMFCWnd == null || this.m_pMFCView == null)
                return;
            int componentX = this.Width;
            int componentY = this.Height;
            Module1.cao(this.m_pMFCWnd, 0, 0, componentX, componentY, 1);
            Module1.cao((CWnd*)this.m_pMFCView, 0, 0, componentX, componentY, 1);
        }

        public void OnInsert()
        {
            if (this.m_pMFCView == null)
                return;
            Module1.cse((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public void OnUpLine()
        {
            if (this.m_pMFCView == null)
                return;
            Module1.csf((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public void OnDownLine()
        {
            if (this.m_pMFCView == null)
                return;
            Module1.csg((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public void OnDelLine()
        {
            if (this.m_pMFCView == null)
                return;
            Module1.csh((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public bool OnUpdateInsert()
        {
            // The && short-circuits, so Module1 never receives a null view pointer. This query and
            // the other Update and Can queries return false when no view exists.
            return this.m_pMFCView != null && Module1.csi((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public bool OnUpdateUpLine()
        {
            return this.m_pMFCView != null && Module1.csj((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public bool OnUpdateDownLine()
        {
            return this.m_pMFCView != null && Module1.csk((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public bool OnUpdateDelLine()
        {
            return this.m_pMFCView != null && Module1.csl((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public void Reload()
        {
            if (this.m_pMFCView == null)
                return;
            Module1.cry((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public void Paste()
        {
            if (this.m_pMFCView == null)
                return;
            // SendMessageW returns only after the target handles the message. Paste, Copy and Cut
            // differ only in the message number they send, and all of them pass zero for both
            // parameters.
            Module1.SendMessageW(*(int*)((IntPtr)this.m_pMFCView + 32), 5133U, 0U, 0);
        }

        public void Copy()
        {
            if (this.m_pMFCView == null)
                return;
            Module1.SendMessageW(*(int*)((IntPtr)this.m_pMFCView + 32), 5131U, 0U, 0);
        }

        public void Cut()
        {
            if (this.m_pMFCView == null)
                return;
            Module1.SendMessageW(*(int*)((IntPtr)this.m_pMFCView + 32), 5132U, 0U, 0);
        }

        public bool CanPaste()
        {
            return this.m_pMFCView != null && Module1.csb((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public bool CanCopy()
        {
            return this.m_pMFCView != null && Module1.crz((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public bool CanCut()
        {
            return this.m_pMFCView != null && Module1.csa((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public IntPtr getHandleSTTable()
        {
            // When there is no view, this returns a zero handle. Otherwise the 32-bit int is
            // widened to an IntPtr.
            return this.m_pMFCView != null ? (IntPtr)(void*)(*(int*)((IntPtr)this.m_pMFCView + 32)) : (IntPtr)0;
        }

        public bool isSTVarModify()
        {
            return this.m_pMFCView != null && Module1.csd((CPrgVariableDefineView*)this.m_pMFCView);
        }

        public IntPtr getPrgVariableDefineView()
        {
            // There is no null check here: a missing view comes back as IntPtr.Zero.
            return (IntPtr)(void*)this.m_pMFCView;
        }

        /// <summary>
        /// Lets corrupted-state exceptions, such as access violations raised by native code during
        /// teardown, reach this method's finally block.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The finally block always runs base.Dispose(true), even if DestroyNativeView throws. The
                    // return keeps base.Dispose(false) from also running on this path.
                    this.DestroyNativeView();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            // On the finalizer path, the native view is not destroyed; only the base control's
            // unmanaged cleanup runs.
            base.Dispose(false);
        }
    }
}
