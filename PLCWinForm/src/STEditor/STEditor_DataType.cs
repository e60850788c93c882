/*
 * Declares the shared types for the structured-text editor: a style record kept entirely as
 * strings, and callback signatures. Most of the callbacks take an IntPtr document handle
 * identifying which editor document raised the event.
 */
using System;
using System.Security.Cryptography;

namespace PLCWinForm.STEditor
{
    public struct StyleInfo
    {
        public string StyleId;
        public string StyleName;
        public string FontName;
        public string FontStyle;
        public string BackColor;
        public string ForeColor;
    }
    public delegate void JumpViewDelegate(IntPtr pDocument, string sSelectedText);
    public delegate void VarSelectedDelegate(string sVarName, string sDataType, int nReadCount, bool bRefFlag);
    public delegate void ModyfyValueDelegate(IntPtr pDocument, string sVarName, string sDataType, bool bCreate);
    public delegate void SetShowTableViewDelegate(IntPtr pDocument, bool bShowTableView);
}
