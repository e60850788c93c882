using System;
using System.Windows.Forms;

namespace PlcBridge
{
    public unsafe partial class PrgVariableDefineView : Control
    {
        /// <summary>
        /// Once the control has a window, a native frame is made inside it and the POU's variable-table
        /// view inside the frame, both sized to the control. Until then every member does nothing.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (this.m_pMFCView != null)
                return;
            this.m_pMFCWnd = Module1.CreateFrame((int)this.Handle);
            if (this.m_pMFCWnd == null)
                return;
            this.m_pMFCView = Module1.CreatePrgVariableDefineView(this.m_pMFCWnd, this.m_sPouName, this.m_pDocument, this.m_nPouType);
            this.OnSizeChanged(EventArgs.Empty);
        }

        /// <summary>Destroys the native view and frame.</summary>
        private void DestroyNativeView()
        {
            if (this.m_pMFCView != null)
            {
                Module1.DestroyWindow((CWnd*)this.m_pMFCView);
                this.m_pMFCView = null;
            }
            if (this.m_pMFCWnd != null)
            {
                Module1.DestroyWindow(this.m_pMFCWnd);
                this.m_pMFCWnd = null;
            }
        }

        public void SetPouName(string sPouName)
        {
            this.m_sPouName = sPouName;
            if (this.m_pMFCView == null)
                return;
            Module1.SetPouName((CPrgVariableDefineView*)this.m_pMFCView, sPouName);
        }

        public void addVarToMonitorForm(string sVarName, string sDataType, int nReadCount, bool bRefFlag)
        {
            if (this.m_pMFCView == null)
                return;
            Module1.AddVarToMonitorForm((CPrgVariableDefineView*)this.m_pMFCView, sVarName, sDataType, nReadCount, bRefFlag);
        }
    }
}
