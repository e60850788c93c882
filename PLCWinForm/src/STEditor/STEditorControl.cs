/*
 * Hosts a Structured Text editing surface: a horizontal split whose top holds two tabs for
 * declaring variables (a table page and a code page) and whose bottom holds the implementation
 * editor. Undo, clipboard, find/replace, zoom and caret queries are routed to whichever text
 * editor has focus or was last used. Declaration text moves between the two tabs through
 * ManageWrapper each time the tab changes, and is sent back when the mouse leaves the code page or
 * completion data is refreshed. Monitor mode makes the editors read-only, fills a line-and-column
 * map of implementation variables on a background task, and a 100 ms timer then binds visible
 * lexems to that map, registers them for reading and repaints their live values. Document and
 * PouType should be set before the first ParentViewName assignment, because that assignment
 * initialises the variable table with both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PlcBridge;
using PLCWinForm;
using PLCWinForm.Base;
using Lanvaria.Windows.Forms.Edit;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace PLCWinForm.STEditor
{
    public partial class STEditorControl : UserControl // 修改为继承自 UserControl
    {
        /// <summary>
        /// Imported from user32; SystemDpi falls back to another DPI source when this entry point
        /// cannot be found.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint GetDpiForSystem();

        /// <summary>
        /// Stays true until CallParentViewName has run InitConfig once on both editors; later calls
        /// only pass the new name.
        /// </summary>
        private bool _first = true;
        /// <summary>
        /// Cleared by the first ParentViewName assignment, after the table page has been
        /// initialised and its handle published.
        /// </summary>
        private bool _firstInitTable = true;  /////第一次打开时薅变量表内容
        private string _sPageCodeName = Languange.GetString("STR_36001", "PLCWinForm", "STR");
        private string _sPageTableName = Languange.GetString("STR_36002", "PLCWinForm", "STR");

        /// <summary>
        /// Copy of the declaration text last sent to ManageWrapper; UpdateDeclare compares VarCode
        /// against it to skip identical sends.
        /// </summary>
        public string PreDeclarText = string.Empty;//进入页面变量声明区文档
        /// <summary>
        /// Set by STEditTextChanged whenever listening is on; it is never cleared in this class.
        /// </summary>
        public bool EditTextChanged = false;//文档是否修改
        /// <summary>
        /// Set only by tab switches made while _enableChangeSwitchDeclarTable is true; switches
        /// through FocusedDeclarTable leave it alone. Never cleared in this class.
        /// </summary>
        public bool HasSwitchDeclarTable = false;////应用程序是否从变量控件切换到文本区

        public bool NeedReFresh = false;/////是否需要刷新内容

        /// <summary>
        /// Stays -1 until the PouType setter runs; CanAutoDeclar compares it against a fixed value.
        /// </summary>
        private int _pouType = -1;
        /// <summary>
        /// Set on every listened text change and consumed by the next timer tick, which rebuilds
        /// the variable map from the current implementation text.
        /// </summary>
        private bool _reloadMonitorData = false;//////是否需要重新加载监视数据
        /// <summary>
        /// Raised by the background task in STMonitorInitData once the map is filled; the next tick
        /// passes it to EditorAddMonitorVar so lexems are looked up again, then lowers it. Both
        /// sides hold _reloadAddMonitorVarLock.
        /// </summary>
        private bool _reloadAddMonitorVar = false;//////是否需要重新加载添加到监视的变量
        /// <summary>
        /// Native handle passed as the first argument of every jump, modify and table-view
        /// callback, and to the table page's Init.
        /// </summary>
        public nint Document = IntPtr.Zero;
        /// <summary>
        /// Frame window whose visibility gates monitoring; while it is hidden a tick does nothing
        /// but clear reads once.
        /// </summary>
        public nint FrameWnd = IntPtr.Zero;
        /// <summary>
        /// Variable table handle, captured on the first ParentViewName assignment and exposed
        /// through TableHwnd.
        /// </summary>
        private nint _declareTabelHwnd = IntPtr.Zero;
        private bool _listenSTChanged = false;
        /// <summary>
        /// Set by listened text changes and cleared only by ClearUndoRedo.
        /// </summary>
        private bool _isModify = false;/////是否修改的信息 主要是监视下，退出后不提示修改
        /// <summary>
        /// Makes ManageWrapper.clearReadVariables run once per hidden period instead of on every
        /// 100 ms tick.
        /// </summary>
        private bool _clearReadVar = false;
        /// <summary>
        /// When false, TabControl_Selecting does not set HasSwitchDeclarTable; FocusedDeclarTable
        /// lowers it around its own tab change.
        /// </summary>
        private bool _enableChangeSwitchDeclarTable = true;
        private string _parentViewTitle = string.Empty;
        private string _parentViewName = string.Empty;
        private string _parentViewNameAlias = string.Empty;
        private string _instanceName = string.Empty;
        private string _instanceNameAlias = string.Empty;
        /// <summary>
        /// Implementation variables for monitoring keyed "endLine_endColumn"; written from a
        /// background task and read on the UI thread, so every access takes
        /// _dicImplementinstanceLock.
        /// </summary>
        private Dictionary<string, ManagedVariableInfo> _dicImplementVarInfo = new Dictionary<string, ManagedVariableInfo>();
        private readonly object _dicImplementinstanceLock = new object();//锁
        private readonly object _reloadAddMonitorVarLock = new object();//锁

        /// <summary>
        /// Lower implementation editor; the declaration pages below become tab 0 (table) and tab 1
        /// (code) in STEditorControl_Load.
        /// </summary>
        private StEditor _varEditorArea;
        private StVarTableDeclarePage _varTableDeclareArea;
        private StVarCodeDeclarePage _varCodeDeclareArea;
        

        public STEditorControl()
        {
            //////////初始化语言
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Languange.GetLangName());
            // The UI culture is set before this call, so ComponentResourceManager loads resources
            // for that culture.
            InitializeComponent();
            // Editors and their event wiring must exist before MonitorMode below, which sets their
            // read-only and monitor flags.
            STInitControlPage();
            // Creates _refreshTimer, which the designer only declares; MonitorMode stops it, so
            // this call has to come first.
            STMonitorCustomization();
            MonitorMode(false);////初始为编辑模式
        }

        /// <summary>
        /// Raised by PassHandleToEditorArea; STInitControlPage makes the implementation editor's
        /// SetHandleHwnd its handler.
        /// </summary>
        public delegate void HandleHwndDelegate(nint hwnd);
        public event HandleHwndDelegate OnHwndAvailable;

        /// <summary>
        /// Host callback; JumpFBInstanceView calls it with Document and the selected text when set.
        /// </summary>
        private JumpViewDelegate _jumpFBInstanceView;
        public JumpViewDelegate OnJumpFBInstanceView
        {
            set
            {
                _jumpFBInstanceView = value;
            }
            get
            {
                return _jumpFBInstanceView;
            }
        }

        private JumpViewDelegate _jumpToVarLocation;
        public JumpViewDelegate OnJumpToVarLocation
        {
            set
            {
                _jumpToVarLocation = value;
            }
            get
            {
                return _jumpToVarLocation;
            }
        }

        private JumpViewDelegate _jumpToDataTypeLocation;
        public JumpViewDelegate OnJumpToDataTypeLocation
        {
            set
            {
                _jumpToDataTypeLocation = value;
            }
            get
            {
                return _jumpToDataTypeLocation;
            }
        }

        /// <summary>
        /// Called by ModifyVarValue with Document, name, type and the create flag.
        /// </summary>
        private ModyfyValueDelegate _modifyVarValue;
        public ModyfyValueDelegate OnModifyVarValue
        {
            set
            {
                _modifyVarValue = value;
            }
            get
            {
                return _modifyVarValue;
            }
        }
       
        /// <summary>
        /// Called from TabControl_Selecting with true when the table tab is chosen and false for
        /// the code tab.
        /// </summary>
        private SetShowTableViewDelegate _setShowTableView;
        public SetShowTableViewDelegate OnSetShowTableView
        {
            set
            {
                _setShowTableView = value;
            }
            get
            {
                return _setShowTableView;
            }
        }


        /// <summary>
        /// Implementation text with at most one trailing newline removed: "x := 1;\n" gives "x :=
        /// 1;", while "x := 1;\n\n" keeps one newline.
        /// </summary>
        public string TextCode
        {
            get
            {
                string text = _varEditorArea.Text; 

                if (text.Length > 0 && text[text.Length - 1] == '\n')
                {
                    text = text.Remove(text.Length - 1, 1);
                }

                return text;
            }
            set
            {
                // Listening is off during the assignment so loading text neither marks the control
                // modified nor requests a monitor reload; it is turned on afterwards whatever it
                // was before, and the undo history is reset so the load cannot be undone.
                ListenSTChange = false;
                _varEditorArea.Text = value;
                _varEditorArea.ResetUndoInfo();
                ListenSTChange = true;
            }
        }

        /// <summary>
        /// Declaration text from the code page. When the table tab (index 0) is selected the getter
        /// first fetches the declaration text from ManageWrapper and writes it to the code page
        /// through the setter; on a negative result the code page text is returned as it is. One
        /// trailing newline is stripped as in TextCode.
        /// </summary>
        public string VarCode
        {
            get
            {
                ////////变量声明在变量控件内，先获取文本区声明
                string varDeclare = string.Empty;
                if (stVarTabControl.SelectedIndex == 0)
                {
                    if (ManageWrapper.getSTDeclarData(ParentViewName, PouType, ref varDeclare) >= 0)
                    {
                        VarCode = varDeclare;
                    }
                }

                string text = _varCodeDeclareArea.CodePage.Text;

                if (text.Length > 0 && text[text.Length - 1] == '\n')
                {
                    text = text.Remove(text.Length - 1, 1);
                }

                return text;
            }
            set
            {
                // Same listening suppression and undo reset as TextCode, applied to the code
                // declaration page.
                ListenSTChange = false;
                _varCodeDeclareArea.CodePage.Text = value;
                _varCodeDeclareArea.CodePage.ResetUndoInfo();
                ListenSTChange = true;
            }
        }

        /// <summary>
        /// 属性信息-父节点的信息
        /// </summary>
        public string ParentViewName
        {
            get
            {
                return _parentViewName;
            }
            set
            {
                // On the first assignment only, the table page is initialised with the current
                // Document and PouType, and its handle is published through OnHwndAvailable to the
                // implementation editor. Every assignment passes the name to both editors and to
                // the table.
                _parentViewName = value;

                CallParentViewName();

                if (_firstInitTable)
                {
                    _varTableDeclareArea.Init(ParentViewName, Document, PouType);
                    _firstInitTable = false;
                    // _declareTabelHwnd is only assigned just below, so this is zero on the first
                    // pass.
                    if (TableHwnd == IntPtr.Zero)
                    {
                        nint whdTb = _varTableDeclareArea.GetStTableHandle();
                        PassHandleToEditorArea(whdTb);
                        _declareTabelHwnd = whdTb;
                    }
                }

                _varTableDeclareArea?.VarDeclearTable?.SetPouName(value);
            }
        }

        public string ParentViewNameAlias
        {
            get
            {
                return _parentViewNameAlias;
            }
            set
            {
                _parentViewNameAlias = value;
            }
        }

        public string ParentViewTitle
        {
            get
            {
                return _parentViewTitle;
            }
            set
            {
                _parentViewTitle = value;
            }
        }

        public string InstanceName
        {
            get
            {
                return _instanceName;
            }
            set
            {
                _instanceName = value;
            }
        }

        public string InstanceNameAlias
        {
            get
            {
                return _instanceNameAlias;
            }
            set
            {
                _instanceNameAlias = value;
            }
        }

        public int PouType
        {
            get
            {
                return _pouType;
            }
            set
            {
                // Mirrored into both editors, which must already exist; the constructor creates
                // them first.
                _pouType = value;
                _varCodeDeclareArea.CodePage.PouType = value; ;
                _varEditorArea.PouType = value;
            }
        }

        /////监听变量，加载ST时可以用false,再用true,防止触发subject事件，造成消息频繁发送
        public bool ListenSTChange
        {
            get
            {
                return _listenSTChanged;
            }
            set
            {
                _listenSTChanged = value;
            }
        }
        public bool IntellisenseOpen
        {
            get
            {
                // True only when a text editor has focus and its completion list is open.
                return (FocusSTEditor != null) && (FocusSTEditor.IntellisenseOpen);
            }
        }

        public nint TableHwnd
        {
            get
            {
                return _declareTabelHwnd;
            }
        }

        public bool FocusedDeclarTable
        {
            get
            {
                /////var控件在上面
                return stVarTabControl.SelectedIndex == 0;
            }
            set
            {
                // Returns early when already on the requested tab. Otherwise the change still runs
                // TabControl_Selecting, which may cancel it, but HasSwitchDeclarTable stays
                // unchanged because the flag is lowered around the change.
                int var = value == true ? 0 : 1;
                if (var == stVarTabControl.SelectedIndex)
                {
                    return;
                }

                _enableChangeSwitchDeclarTable = false;
                stVarTabControl.SelectedIndex = var;
                _enableChangeSwitchDeclarTable = true;
            }
        }

        public nint TableView
        {
            get
            {
                // Zero when the table page or its inner table is missing.
                return _varTableDeclareArea?.VarDeclearTable?.getPrgVariableDefineView() ?? IntPtr.Zero;
            }
        }

        public bool ReadOnly
        {
            // The getter reports the implementation editor only; the setter applies to both text
            // editors.
            get { return _varEditorArea.ReadOnly; }
            set
            {
                _varCodeDeclareArea.CodePage.ReadOnly = value;
                _varEditorArea.ReadOnly = value; 
            }
        }

        public bool DeclearReadOnly
        {
            get { return _varCodeDeclareArea.CodePage.ReadOnly; }
            set { _varCodeDeclareArea.CodePage.ReadOnly = value; }
        }

        public Int32 EditMode
        {
            get;
            set;
        }
        private StEditor FocusSTEditor
        {
            // Checks live focus on the inner edtCode controls; the declaration page wins if both
            // report focus, and null means neither text editor has focus, which makes the editing
            // commands below fall back to the table or do nothing.
            get
            {
                if (_varCodeDeclareArea.CodePage.edtCode.Focused)
                {
                    return _varCodeDeclareArea.CodePage;
                }
                else if (_varEditorArea.edtCode.Focused)
                {
                    return _varEditorArea;
                }
                else
                {
                    return null;
                }

            }
        }

        public string ReadVariableValueAsync(string name, string type, int jinzhi, bool refFlag)
        {
            // Runs synchronously on the calling thread and returns whatever string ManageWrapper
            // fills in; jinzhi is passed through unchanged.
            string value = string.Empty;
            ManageWrapper.readVariablesValue(name, type, ref value, jinzhi, refFlag);
            return value;
        }

        public void STMonitorInitData(string TextCode)
        {
            // Runs on a pool task: collects the implementation's variables for the given text,
            // builds their full names, replaces the map and only then raises the rebind flag, so
            // the tick that sees the flag also sees the complete map.
            Task.Factory.StartNew(() =>
            {
                List<ManagedVariableInfo> listVarInfo = new List<ManagedVariableInfo>();
                ManageWrapper.getSTImplementVarinfo(ParentViewName, string.Empty, TextCode, listVarInfo);
                // 设置FullName；
                GetFullVarName(listVarInfo);
                SetImplementVarInfo(listVarInfo);

                lock (_reloadAddMonitorVarLock)
                {
                    _reloadAddMonitorVar = true;
                }
            });
        }

        public bool IsMonitorMode()
        {
            // Monitoring is defined by the timer running, which MonitorMode starts and stops.
            return _refreshTimer.Enabled;
        }

        public async Task<Int32> WriteVariableAsync(string name, string type, string val)
        {
            // The native write runs on a pool thread; ConfigureAwait(true) resumes the caller on
            // its captured context, normally the UI thread.
            return await Task.Run(() =>
            {
                return ManageWrapper.writeVariablesValue(name, type, val);
            }).ConfigureAwait(true);
        }


        public async Task<Int32> AddVariableAsync(string name, string type, int nElementNum, bool refFlag = false)
        {
            return await Task.Run(() =>
            {
                // Registers the variable for reading under ParentViewTitle, the same key
                // clearReadVariables uses when the frame is hidden.
                return ManageWrapper.addReadVariables(name, type, nElementNum, ParentViewTitle, refFlag);
            }).ConfigureAwait(true);
        }

        public void JumpLocate(bool bIsDeclearView, bool bIsError, Int32 nRowIndex, Int32 nColIndex, Int32 nSelCount = 0)
        {
            // Row and column are 1-based and raised to at least 1. A row past the end moves to the
            // last line with the column just after its last character: row 50 in a 20-line text
            // whose last line is "END_IF;" ends at row 20, column 8. A too-large column on an
            // existing row is passed through.
            nRowIndex = (nRowIndex < 1 ? 1 : nRowIndex);
            nColIndex = (nColIndex < 1 ? 1 : nColIndex);
            if (bIsDeclearView)
            {
                // Selecting the code tab runs TabControl_Selecting, which reloads the declaration
                // text before the caret is placed.
                stVarTabControl.SelectedTab = _varCodeDeclareArea;
                _varCodeDeclareArea.CodePage.Focus();

                if (nRowIndex > _varCodeDeclareArea.CodePage.PhysicalLineCount)
                {
                    nRowIndex = _varCodeDeclareArea.CodePage.PhysicalLineCount;
                    nColIndex = _varCodeDeclareArea.CodePage.GetLineText(nRowIndex).Length + 1;
                }
                _varCodeDeclareArea.CodePage.GoTo(nRowIndex);
                _varCodeDeclareArea.CodePage.CurrentPosition = new Point(nColIndex, _varCodeDeclareArea.CodePage.CurrentPosition.Y);
                // Marks the target line; the first argument is 1 for errors and 0 otherwise.
                _varCodeDeclareArea.CodePage.SetLineSignal(bIsError ? 1 : 0, 1);
            }
            else
            {
                _varEditorArea.Focus();
                if (nRowIndex > _varEditorArea.PhysicalLineCount)
                {
                    nRowIndex = _varEditorArea.PhysicalLineCount;
                    nColIndex = _varEditorArea.GetLineText(nRowIndex).Length + 1;
                }
                _varEditorArea.GoTo(nRowIndex);
                _varEditorArea.CurrentPosition = new System.Drawing.Point(nColIndex, _varEditorArea.CurrentPosition.Y);
                _varEditorArea.SetLineSignal(bIsError ? 1 : 0, 1);
            }
        }

        public void MonitorMode(bool bMonitor)
        {
            if (this == null)
            {
                return;
            }

            // Entering monitoring locks both editors, flags them as monitoring, starts building
            // the variable map in the background and starts the timer; leaving reverses this and
            // clears every lexem binding through FreshLexemSize so no old values stay drawn.
            if (bMonitor)
            {
                ReadOnly = true;
                _varCodeDeclareArea.CodePage.IsMonitor = true;
                _varEditorArea.IsMonitor = true;
                STMonitorInitData(this.TextCode); // 开始监视的时候由于不需要监视声明
                _refreshTimer.Start();
            }
            else
            {
                ReadOnly = false;
                _varCodeDeclareArea.CodePage.IsMonitor = false;
                _varEditorArea.IsMonitor = false;
                _refreshTimer.Stop();
                FreshLexemSize();
            }
        }

        public void ReRreshView()
        {
            // Only acts while monitoring: rebuilds the map from the current text and drops all
            // bindings so later ticks bind them again.
            if (_varEditorArea.IsMonitor)
            {
                this.STMonitorInitData(this.TextCode);
                FreshLexemSize();
            }
        }

        public void PassHandleToEditorArea(nint hwnd)
        {
            OnHwndAvailable?.Invoke(hwnd);
        }

        public bool IsVarTableModify()
        {
            return (_varTableDeclareArea?.IsVarChange()).Value;
        }

        public void CallParentViewName()
        {
            // The first call fully configures both editors with imageList3 as their icon list;
            // later calls only assign the name.
            if (_first == false)
            {
                _varCodeDeclareArea.CodePage.ParentViewName = ParentViewName;
                _varEditorArea.ParentViewName = ParentViewName; // 这里会触发重载
            }
            else
            {
                _varCodeDeclareArea.CodePage.InitConfig(true, ParentViewName, imageList3, true);
                _varEditorArea.InitConfig(false, ParentViewName, imageList3, true);
                _first = false;
            }
        }

        public void AddVarToMonitorForm(string sVarName, string sDataType, int nReadCount, bool bRefFlag)
        {
            // With a known type the variable goes straight to the table page's monitor list. With
            // an empty type the name is resolved through ManageWrapper into one or more variables;
            // a failed lookup warns and stops, and each resolved variable must be a valid basic
            // type, an array or a pointer. The first that is not warns and returns, leaving
            // earlier ones already added. An empty name with an empty type is ignored.
            if (sDataType.Length == 0)
            {
                if (sVarName.Length == 0)
                {
                    return;
                }

                List<ManagedVariableInfo> listVarInfo = new List<ManagedVariableInfo>();
                if (ManageWrapper.getVarListForSliceString(ParentViewName, sVarName, listVarInfo) < 0)
                {
                    ManageWrapper.showMessageBox(Languange.GetString("STR_36003", "PLCWinForm", "STR"), (int)MessageBoxIcon.Warning | (int)MessageBoxButtons.OK);
                    return;
                }
                List<string> lstValidDataType = new List<string>();
                ManageWrapper.getValidDataType(ref lstValidDataType);

                foreach (var varInfo in listVarInfo) // 判断是否是数组变量
                {
                    if (!lstValidDataType.Contains(varInfo.DataType) && ManageWrapper.getArrayDataType(varInfo.DataType) < 0 && !ManageWrapper.isPointType(varInfo.DataType))
                    {
                        ManageWrapper.showMessageBox(Languange.GetString("STR_36004", "PLCWinForm", "STR"), (int)MessageBoxIcon.Warning | (int)MessageBoxButtons.OK);
                        return;
                    }
                    _varTableDeclareArea?.VarDeclearTable?.addVarToMonitorForm(varInfo.Name, varInfo.DataType, varInfo.ReadCount, varInfo.RefFlag);
                }
            }
            else
            {
                _varTableDeclareArea?.VarDeclearTable?.addVarToMonitorForm(sVarName, sDataType, nReadCount, bRefFlag);
            }
        }

        public void UndateIntellisense()
        {
            // Makes both editors rebuild completion data, sends the current declaration to
            // ManageWrapper and records it, so a following UpdateDeclare with unchanged text sends
            // nothing.
            _varCodeDeclareArea.CodePage.IsReloadIntelligence = true;
            _varEditorArea.IsReloadIntelligence = true;
            // 重新装载FB变量引用列表（当程序块接口声明改变时更新智能感知）
            ManageWrapper.sendSTDeclarToVarMgr(ParentViewName, this.VarCode);
            PreDeclarText = this.VarCode;
        }

        public void RemoveLineSegment()
        {
            // Removes the line markers in both editors and then empties their segment lists;
            // returns at once when both lists are empty.
            if (_varEditorArea.LineSegments.Count == 0 && _varCodeDeclareArea.CodePage.LineSegments.Count == 0)
            {
                return;
            }

            foreach (var item in _varEditorArea.LineSegments)
            {
                _varEditorArea.RemoveLineSinal(item.StartPoint, item.EndPoint);
            }
            foreach (var item in _varCodeDeclareArea.CodePage.LineSegments)
            {
                _varCodeDeclareArea.CodePage.RemoveLineSinal(item.StartPoint, item.EndPoint);
            }

            _varCodeDeclareArea.CodePage.LineSegments.Clear();
            _varEditorArea.LineSegments.Clear();
        }

        public void Undo()
        {
            // Undo and redo act on the focused text editor only; the variable table takes no part.
            if (FocusSTEditor == null)
            {
                return;
            }

            FocusSTEditor.Undo();
        }

        public bool CanUndo()
        {
            if (FocusSTEditor == null)
            {
                return false;
            }

            return FocusSTEditor != null && FocusSTEditor.CanUndo;
        }

        public void Redo()
        {
            if (FocusSTEditor == null)
            {
                return;
            }

            FocusSTEditor.Redo();
        }

        public bool CanRedo()
        {
            if (FocusSTEditor == null)
            {
                return false;
            }

            return FocusSTEditor != null && FocusSTEditor.CanRedo;
        }

        public void Paste()
        {
            // Clipboard commands prefer the focused text editor; failing that they go to the
            // variable table, but only while its tab is selected.
            if (FocusSTEditor != null)
            {
                FocusSTEditor.Paste();
                return;
            }
            if (FocusedDeclarTable)
            {
                _varTableDeclareArea?.VarDeclearTable?.Paste();
            }
        }

        public bool CanPaste()
        {
            if (FocusSTEditor != null)
            {
                return FocusSTEditor.CanPaste;
            }
            if (FocusedDeclarTable)
            {
                return (_varTableDeclareArea?.VarDeclearTable?.CanPaste()).GetValueOrDefault();
            }
            return false;
        }

        public void Copy()
        {
            if (FocusSTEditor != null)
            {
                FocusSTEditor.Copy();
                return;
            }
            if (FocusedDeclarTable)
            {
                _varTableDeclareArea?.VarDeclearTable?.Copy();
            }
        }

        public bool CanCopy()
        {
            // True whenever a text editor has focus, even with nothing selected.
            if (FocusSTEditor != null)
            {
                return true;
            }
            if (FocusedDeclarTable)
            {
                return (_varTableDeclareArea?.VarDeclearTable?.CanCopy()).GetValueOrDefault();
            }
            return false;
        }

        public void Cut()
        {
            if (FocusSTEditor != null)
            {
                FocusSTEditor.Cut();
                return;
            }
            if (FocusedDeclarTable)
            {
                _varTableDeclareArea?.VarDeclearTable?.Cut();
            }
        }

        public bool CanCut()
        {
            if (FocusSTEditor != null)
            {
                return true;
            }
            if (FocusedDeclarTable)
            {
                return (_varTableDeclareArea?.VarDeclearTable?.CanCut()).GetValueOrDefault();
            }
            return false;
        }

        public bool HasFoucsControl()
        {
            return FocusSTEditor != null;
        }

        public bool IsModify()
        {
            return _isModify;
        }

        public void ClearUndoRedo()
        {
            // Resets only the modified flag; the editors' undo history is untouched.
            _isModify = false;
        }

        public void SetScaleRatio(float fScaleRatio)
        {
            // Applies the same zoom to both text editors; EditorAddMonitorVar multiplies value
            // widths by the implementation editor's zoom.
            if (_varCodeDeclareArea?.CodePage != null)
            {
                _varCodeDeclareArea.CodePage.ZoomFactor = fScaleRatio;
            }
            if (_varEditorArea != null)
            {
                _varEditorArea.ZoomFactor = fScaleRatio;
            }
        }

        public void ShowImplementPanel(bool bShow)
        {
            // Hiding collapses the lower panel and locks the splitter so the declaration tabs fill
            // the control.
            if (bShow)
            {
                stCodeContainer.Panel2Collapsed = false;
                stCodeContainer.Panel2.Show();
                stCodeContainer.IsSplitterFixed = false;
            }
            else
            {
                stCodeContainer.Panel2Collapsed = true;
                stCodeContainer.Panel2.Hide(); 
                stCodeContainer.IsSplitterFixed = true;
            }
        }

        public void ShowTextDelcarPanel(bool bShow)
        {
            if (bShow)
            {
                // Adds or removes the code declaration tab; tab-index checks elsewhere in this
                // class treat index 1 as that page.
                stVarTabControl.TabPages.Add(_varCodeDeclareArea);
            }
            else
            {
                stVarTabControl.TabPages.Remove(_varCodeDeclareArea);
            }
        }

        public void UpdateSTConfig()
        {
            // Reapplies highlighting and marks completion data for rebuild in both editors.
            _varCodeDeclareArea.CodePage.UpdateHightLight();
            _varEditorArea.UpdateHightLight();

            _varCodeDeclareArea.CodePage.IsReloadIntelligence = true;
            _varEditorArea.IsReloadIntelligence = true;
        }

        // 获取行号
        public Int32 STEditorRowIndex()
        {
            // Both caret getters return -1 when no text editor has focus.
            if (FocusSTEditor == null)
            {
                return -1;
            }

            return FocusSTEditor.CurrentLine;
        }

        public Int32 STEditorColIndex()
        {
            if (FocusSTEditor == null)
            {
                return -1;
            }

            return FocusSTEditor.CurrentColumn;
        }


        // 自动声明
        public unsafe Int32 AutoCreateVars(List<VarTableInfo> varInfos)
        {
            // Returns -1 without a declaration page, -2 for an empty list, -3 when an entry has no
            // insertion point (an empty BlockType also ends here, since the index stays -1), and 0
            // otherwise. Entries are handled in order, and insertions made before a failure stay.
            if (_varCodeDeclareArea == null)
            {
                return -1;
            }

            if (varInfos.Count == 0)
            {
                return -2;
            }
            List<ManagedVariableInfo> listVarInfo = new List<ManagedVariableInfo>();
            foreach (var varInfo in varInfos)
            {
                Int32 nBlockIndex = -1;
                Int32 nInsertIndex = -1;
                string varDeclar = string.Empty;
                string declarText = _varCodeDeclareArea.CodePage.Text;

                if (varInfo.BlockType.Length > 0)
                {
                    // VAR_GLOBAL entries are not written into the declaration text but handed to
                    // ManageWrapper with the implementation editor's table handle; listVarInfo is
                    // never cleared, so each such call receives every global entry collected so
                    // far in this loop.
                    if (varInfo.BlockType.Contains("VAR_GLOBAL"))
                    {
                        ManagedVariableInfo vari = new ManagedVariableInfo(varInfo.Name, varInfo.DataType, varInfo.BlockType, varInfo.InitValue, varInfo.Comment);
                        listVarInfo.Add(vari);
                        ManageWrapper.autoCreateVarList(listVarInfo, _varEditorArea.TableHwnd.ToPointer());
                        continue;
                    }
                    ////查找是否已存在,不允许叠加变量块定义
                    nBlockIndex = declarText.IndexOf(varInfo.BlockType);
                    // Walks occurrences of the block keyword until IsInsertVar accepts one as a
                    // block header: with "VAR" and text "END_VAR\nVAR\n...", the hit inside
                    // END_VAR is rejected and the next one taken. If none qualifies the search
                    // ends at -1 and a new block is appended.
                    if (nBlockIndex != -1)
                    {
                        while (nBlockIndex != -1)
                        {
                            if (IsInsertVar(declarText, nBlockIndex + varInfo.BlockType.Length))
                            {
                                break;
                            }
                            else
                            {
                                nBlockIndex = declarText.IndexOf(varInfo.BlockType, nBlockIndex + 1);
                            }
                        }

                    }
                    if (nBlockIndex != -1)        ////存在叠加
                    {
                        // Inserts before the first "END" after the accepted header; Name "x",
                        // DataType "INT", InitValue "5" and no comment produce "\tx:INT := 5;\n".
                        nInsertIndex = _varCodeDeclareArea.CodePage.Text.IndexOf("END", nBlockIndex);
                        varDeclar = "\t" + varInfo.Name + ":" + varInfo.DataType + (string.IsNullOrEmpty(varInfo.InitValue) ? string.Empty : " := " + varInfo.InitValue) + ";" + (string.IsNullOrEmpty(varInfo.Comment) ? string.Empty : " // " + varInfo.Comment) + "\n";
                    }
                    else
                    {
                        // A new block goes 7 characters after the start of the last "END", which
                        // is just past it when that word is "END_VAR"; with no "END" at all the
                        // index becomes 6, not -1.
                        nInsertIndex = _varCodeDeclareArea.CodePage.Text.LastIndexOf("END") + 7;
                        varDeclar = "\n" + varInfo.BlockType + "\n\t" + varInfo.Name + ":" + varInfo.DataType + (string.IsNullOrEmpty(varInfo.InitValue) ? string.Empty : " := " + varInfo.InitValue) + ";" + (string.IsNullOrEmpty(varInfo.Comment) ? string.Empty : " // " + varInfo.Comment) + "\nEND_VAR";
                    }
                }

                if (nInsertIndex == -1)
                {
                    return -3;
                }

                // The character offset is turned into a line and position through the parser's
                // stream before inserting.
                var paserPoint = _varCodeDeclareArea.CodePage.Parser.BaseStream.GetParsePoint(nInsertIndex * 2 + 2);
                // Read-only is lifted only around the insertion and restored, so declarations can
                // be added while the page is locked.
                var bStatus = _varCodeDeclareArea.CodePage.ReadOnly;
                _varCodeDeclareArea.CodePage.ReadOnly = false;
                _varCodeDeclareArea.CodePage.InsertText(paserPoint.Line, paserPoint.Position, varDeclar);
                _varCodeDeclareArea.CodePage.ReadOnly = bStatus;
            }

            return 0;
        }


        // 全局变量替换
        public Int32 ReplaceGlobalVar(List<string> varGlobalList, Int32 lineNumber, ref string lineText, bool reverse)
        {
            // Returns -1 for an empty list, a line number below 1 or an empty line; otherwise
            // edits that line of the implementation editor and returns 0. lineText is rewritten
            // the same way so the caller sees the resulting line.
            if (varGlobalList.Count() == 0 || lineNumber < 1 || lineText.Length == 0)
            {
                return -1;
            }

            // Raised around the internal edits and lowered before returning.
            _varEditorArea.ChangeCursor = true;

            if (!reverse)
            {
                foreach (string varGlobal in varGlobalList)
                {
                    // 必须满足全字匹配，忽略大小写
                    string pattern = @"(?<!GVL\.)\b" + Regex.Escape(varGlobal) + @"\b";
                    // The lookbehind skips names already prefixed with "GVL." and the word
                    // boundaries exclude partial words, so for global "a" in "a := ab + a" only
                    // the two standalone a's match.
                    var matches = Regex.Matches(lineText, pattern, RegexOptions.IgnoreCase);

                    int offset = 0;
                    foreach (Match match in matches)
                    {
                        // Editor columns are 1-based, hence +1, and each inserted "GVL." shifts
                        // later matches right by 4: "a := a + 1" has matches at 0 and 5, giving
                        // insertions at columns 1 and 10.
                        _varEditorArea.edtCode.TextInsertInternal(lineNumber, match.Index + 1 + offset, "GVL.", false);
                        offset += 4;
                    }

                    // The replacement uses the list's spelling, so a match that differs only in
                    // case is respelled in lineText but not in the editor.
                    lineText = Regex.Replace(lineText, pattern, "GVL." + varGlobal, RegexOptions.IgnoreCase);
                }
            }
            else
            {
                foreach (string varGlobal in varGlobalList)
                {
                    // The escaped pattern treats the dot in "GVL." literally.
                    string pattern = @"\b" + Regex.Escape("GVL." + varGlobal) + @"\b";
                    var matches = Regex.Matches(lineText, pattern, RegexOptions.IgnoreCase);

                    int offset = 0;
                    foreach (Match match in matches)
                    {
                        // Deletes the four prefix characters; each deletion moves later matches
                        // left by 4, which the falling offset accounts for.
                        _varEditorArea.edtCode.TextDeleteInternal(lineNumber, match.Index + 1 + offset, lineNumber, match.Index + 1 + offset + 4, false);
                        offset -= 4;
                    }

                    lineText = Regex.Replace(lineText, pattern, varGlobal, RegexOptions.IgnoreCase);
                }
            }

            _varEditorArea.ChangeCursor = false;
            return 0;
        }


        // 查找-替换ST编辑区
        public Int32 ReplaceSTText(string findText, string replaceText, bool declar, Int32 preLineNumber, Int32 preColNumber, bool replace, bool caseSensitive, bool wholeWord, bool searchUp, bool findAll, List<SRResult> results)
        {
            // Returns -1 for empty find text, or for an empty replacement when replacing;
            // otherwise 0 on a match and -2 without one. Declarations are searched first when
            // declar is set; the implementation is searched when declar is false, when a downward
            // declaration search found nothing, or for find-all; an upward implementation search
            // that finds nothing continues in the declarations.
            if (findText == null || findText.Length == 0 || (replace && (replaceText == null || replaceText.Length == 0)))
            {
                return -1;
            }

            // Switches to the code declaration tab, which runs TabControl_Selecting and loads the
            // current declaration text before searching.
            stVarTabControl.SelectedIndex = 1;

            FindNextResult result = FindNextResult.NotFound;
            if (declar)
            {
                result = replace ? _varCodeDeclareArea.CodePage.Replace(ParentViewName, true, findText, replaceText, caseSensitive, wholeWord, true, searchUp, findAll, preLineNumber, preColNumber, results) : 
                    _varCodeDeclareArea.CodePage.Find(ParentViewName, true, findText, caseSensitive, wholeWord, true, searchUp, findAll, preLineNumber, preColNumber, results);

                // The start position only applies to the first editor searched; the next one gets
                // -1.
                preLineNumber = preColNumber = -1;
                if (result == FindNextResult.FoundMatch)
                {
                    // Remembered for GetActiveView and GetCurPos, which follow the last matching
                    // editor rather than live focus.
                    _curFoucsSTEditor = _varCodeDeclareArea.CodePage;
                }
            }

            if (declar == false || (declar == true && searchUp == false && result != FindNextResult.FoundMatch) || findAll == true)
            {
                result = replace ? _varEditorArea.Replace(ParentViewName, false, findText, replaceText, caseSensitive, wholeWord, true, searchUp, findAll, preLineNumber, preColNumber, results) : 
                    _varEditorArea.Find(ParentViewName, false, findText, caseSensitive, wholeWord, true, searchUp, findAll, preLineNumber, preColNumber, results);
                preLineNumber = preColNumber = -1;

                if (result == FindNextResult.FoundMatch)
                {
                    _curFoucsSTEditor = _varEditorArea;
                }
            }

            if (searchUp == true && declar == false && result != FindNextResult.FoundMatch && findAll == false)
            {
                result = replace ? _varCodeDeclareArea.CodePage.Replace(ParentViewName, true, findText, replaceText, caseSensitive, wholeWord, true, searchUp, findAll, preLineNumber, preColNumber, results) : 
                    _varCodeDeclareArea.CodePage.Find(ParentViewName, true, findText, caseSensitive, wholeWord, true, searchUp, findAll, preLineNumber, preColNumber, results);

                if (result == FindNextResult.FoundMatch)
                {
                    _curFoucsSTEditor = _varCodeDeclareArea.CodePage;
                }
            }

            // Runs on every call, so declarations changed by a replace reach completion data and
            // ManageWrapper.
            UndateIntellisense();

            return result != FindNextResult.FoundMatch ? -2 : 0;
        }

        public Int32 GetActiveView()
        {
            // Returns 1 for the declaration page, 2 for the implementation and 0 when neither was
            // recorded by a click or a find.
            if (_curFoucsSTEditor == this._varCodeDeclareArea.CodePage)
            {
                return 1;
            }
            else if (_curFoucsSTEditor == this._varEditorArea)
            {
                return 2;
            }
            return 0;
        }

        public Int32 GetCurPos(ref Int32 lineNumber, ref Int32 colNumber, bool next)
        {
            // Reports the caret of the editor recorded by clicks or find. When next is false and
            // text is selected, the column moves back by the selection length: a caret at column
            // 12 after selecting "speed" reports column 7.
            if (_curFoucsSTEditor == this._varCodeDeclareArea.CodePage)
            {
                IParsePoint result = this._varCodeDeclareArea.CodePage.edtCode.GetRealCursorPosition();
                lineNumber = result.Line;
                colNumber = result.Position;
                string str = _varCodeDeclareArea.CodePage.edtCode.SelectedText;
                if (!next && str.Length != 0)
                {
                    colNumber -= str.Length;
                }
                return 0;
            }
            else if (_curFoucsSTEditor == this._varEditorArea)
            {
                IParsePoint result = this._varEditorArea.edtCode.GetRealCursorPosition();
                lineNumber = result.Line;
                colNumber = result.Position;
                string str = _varEditorArea.edtCode.SelectedText;
                if (!next && str.Length != 0)
                {
                    colNumber -= str.Length;
                }
                return 0;
            }
            return -1;
        }

        public void CloseBasePopup()
        {
            // Closes completion popups in both editors and remembers which editor had focus at
            // that moment.
            this._varEditorArea?.CloseIntellisense();
            this._varCodeDeclareArea.CodePage?.CloseIntellisense();
            _activeControl = FocusSTEditor;
        }

        public void SetActiveControl()
        {
        }


        public void UpdateDeclare()
        {
            // Sends declarations only when they differ from the last copy sent, and first tells
            // the implementation editor they changed; VarCode may itself fetch from ManageWrapper
            // while the table tab is selected.
            if (PreDeclarText == this.VarCode)
            {
                return;
            }

            //告知STEditor变量区变化
            this._varEditorArea.ReceiveVarChange(true);

            ManageWrapper.sendSTDeclarToVarMgr(ParentViewName, this.VarCode);
            PreDeclarText = this.VarCode;
        }

        public void JumpFBInstanceView(string sSelectedText)
        {
            // Empty selections are ignored; a set handler gets Document and the selected text.
            if (sSelectedText == string.Empty)
            {
                return;
            }

            if (OnJumpFBInstanceView != null)
            {
                OnJumpFBInstanceView(
                    Document,
                    sSelectedText);
            }
        }

        public void JumpToVarLocation(string sSelectedText)
        {
            if (sSelectedText == string.Empty)
            {
                return;
            }

            if (OnJumpToVarLocation != null)
            {
                OnJumpToVarLocation(
                    Document,
                    sSelectedText);
            }
        }

        public void JumpToDataTypeLocation(string sSelectedText)
        {
            if (sSelectedText == string.Empty)
            {
                return;
            }

            if (OnJumpToDataTypeLocation != null)
            {
                OnJumpToDataTypeLocation(
                    Document,
                    sSelectedText);
            }
        }

        public void ModifyVarValue(string varName, string dataType, bool bCreate)
        {
            // Both name and type are required before the host is called.
            if (string.IsNullOrEmpty(varName) || string.IsNullOrEmpty(dataType))
            {
                return;
            }

            if (OnModifyVarValue != null)
            {
                OnModifyVarValue(Document, varName, dataType, bCreate);
            }
        }

        public void InsertTextToImplementCurPos(string insertText)
        {
            // Inserts at the implementation caret only when that editor is visible and writable
            // and the caret has a positive line (Y) and column (X).
            if (string.IsNullOrEmpty(insertText))
            {
                return;
            }

            if (_varEditorArea == null || _varEditorArea.Visible == false || _varEditorArea.ReadOnly == true)
            {
                return;
            }

            Point curPos = _varEditorArea.CurrentPosition;
            if (curPos.Y <= 0 || curPos.X <= 0)
            {
                return;
            }

            _varEditorArea.edtCode.TextInsertInternal(curPos.Y, curPos.X, insertText, true);
        }

        public void SetCursorPosOfDrag(Int32 x, Int32 y)
        {
            // Shows the no-drop cursor wherever isValidDragPos reports that a drop is not
            // accepted.
            Cursor.Current = isValidDragPos(x, y) ? Cursors.Default : Cursors.No;
        }

        public bool isValidDragPos(Int32 x, Int32 y)
        {
            // Uses the current mouse position; x and y are not read. Over the declaration tab area
            // the code page caret follows the mouse but the result is false; over the
            // implementation editor the caret follows and the result is true unless it is
            // read-only; anywhere else the result is true.
            if (stVarTabControl != null)
            {
                Point pt = stVarTabControl.PointToClient(Cursor.Position);
                if (stVarTabControl.ClientRectangle.Contains(pt)) // 检查鼠标是否在目标st编辑框范围内
                {
                    if (_varCodeDeclareArea?.CodePage != null && _varCodeDeclareArea.CodePage.Visible == true)
                    {
                        if (!_varCodeDeclareArea.CodePage.Focused)
                        {
                            _varCodeDeclareArea.CodePage.Focus();
                        }
                        _varCodeDeclareArea.CodePage.SetCursorPos(pt);
                    }
                    return false;
                }
            }
            if (_varEditorArea != null && _varEditorArea.Visible == true)
            {
                Point pt = _varEditorArea.PointToClient(Cursor.Position);
                if (_varEditorArea.ClientRectangle.Contains(pt)) // 检查鼠标是否在目标st编辑框范围内
                {
                    if (!_varEditorArea.Focused)
                    {
                        _varEditorArea.Focus();
                    }
                    _varEditorArea.SetCursorPos(pt);
                    return _varEditorArea.ReadOnly ? false : true;
                }
            }

            return true;
        }

        public bool isValidInsertDragPos(Int32 x, Int32 y)
        {
            // Like isValidDragPos, but only the implementation editor can accept, so every other
            // position gives false.
            if (_varEditorArea != null && _varEditorArea.Visible == true) // 检查鼠标是否在目标st编辑框范围内
            {
                Point pt = _varEditorArea.PointToClient(Cursor.Position);
                if (_varEditorArea.ClientRectangle.Contains(pt)) // 检查鼠标是否在目标st编辑框范围内
                {
                    if (!_varEditorArea.Focused)
                    {
                        _varEditorArea.Focus();
                    }
                    _varEditorArea.SetCursorPos(pt);
                    return _varEditorArea.ReadOnly ? false : true;
                }
            }

            return false;
        }

        public int CreateVar(string sDataType, string sVarName)
        {
            // -1 for a missing type or name, -2 when the implementation editor cannot be edited,
            // otherwise the editor's own result.
            if (string.IsNullOrEmpty(sDataType) || string.IsNullOrEmpty(sVarName))
            {
                return -1;
            }

            if (_varEditorArea == null || _varEditorArea.Visible == false || _varEditorArea.ReadOnly == true)
            {
                return -2;
            }

            return _varEditorArea.CreateVar(sDataType, sVarName);
        }

        public bool CanAutoDeclar()
        {
            // False while read-only; in edit mode 17 a POU of type 8 qualifies only when
            // ManageWrapper reports it as newly created.
            if (this.ReadOnly || _varEditorArea == null)
            {
                return false;
            }
            if (EditMode == 17)
            {
                if (PouType == 8 && ManageWrapper.IsNewCreatePouOfOnlineW(ParentViewName) == false)
                {
                    return false;
                }
            }

            return true;
        }

        private void STMonitorCustomization()
        {
            // Windows Forms timers tick on the UI thread, so each tick runs EditorReadMonitorVar
            // there and may touch the controls directly.
            _refreshTimer = new System.Windows.Forms.Timer();
            // 设置定时器的时间间隔（以毫秒为单位）
            _refreshTimer.Interval = 100;
            // 添加定时器的Tick事件处理程序
            _refreshTimer.Tick += new EventHandler(async (sender, e) => await EditorReadMonitorVar());
        }

        private async unsafe Task EditorReadMonitorVar()
        {
            // One refresh cycle. While the frame is hidden, reads are cleared once and nothing
            // else runs. Otherwise a pending text change rebuilds the map, lexems are bound and
            // registered, and every bound lexem in view has its value read; only changed values
            // are repainted.
            if (!_refreshTimer.Enabled) // 已关闭监视
            {
                return;
            }

            if (!(ManageWrapper.isVisibleOfFrame(((IntPtr)FrameWnd).ToPointer())))
            {
                if (!_clearReadVar)
                {
                    _clearReadVar = true;
                    ManageWrapper.clearReadVariables(ParentViewTitle);
                }
                return;
            }
            _clearReadVar = false;

            // Starts another background rebuild; its bindings are applied on a later tick, once it
            // raises _reloadAddMonitorVar.
            if (_reloadMonitorData) // 需要重新加载监视数据
            {
                _reloadMonitorData = false;
                STMonitorInitData(this.TextCode);
            }

            // The flag is read and lowered under the same lock the background task raises it
            // under, so a raise cannot slip in between and be lost.
            lock (_reloadAddMonitorVarLock)
            {
                EditorAddMonitorVar(_reloadAddMonitorVar);
                _reloadAddMonitorVar = false;
            }

            if (_varEditorArea != null)
            {
                // AutoScrollPosition is negative when scrolled, so Abs gives document coordinates;
                // the view is the client area minus the left text margin, shifted into document
                // space.
                Int32 nYoffset = Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.Y) + 1;
                Int32 nXoffset = Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.X) + 1;
                Rectangle rcView = _varEditorArea.edtCode.ClientRectangle; // 找到视口所在区域
                rcView.Width -= _varEditorArea.edtCode.TextDrawOffset;
                rcView.Offset(nXoffset, nYoffset);

                // A lexem's screen X is its XOffset plus the margin minus horizontal scroll; its
                // screen Y is line.Y minus vertical scroll.
                Int32 nMaxWidth = _varEditorArea.edtCode.TextDrawOffset - Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.X);
                Int32 nYPosVarName = -Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.Y);

                RenderedLine line = _varEditorArea.edtCode.GetLineByY(nYoffset);
                while (line != null && line.Y < rcView.Bottom)
                {
                    foreach (ILexem lexem in line.LineLexems)
                    {
                        IRenderedLexem rendLexem = lexem as IRenderedLexem;
                        if (rendLexem != null && (rendLexem.XOffset <= rcView.Right && rendLexem.XOffset + rendLexem.Width >= rcView.Left))
                        {
                            if (!string.IsNullOrWhiteSpace(rendLexem.VarName) && !string.IsNullOrWhiteSpace(rendLexem.DataType))
                            {
                                string sValue = ReadVariableValueAsync(rendLexem.VarName, rendLexem.DataType, rendLexem.JinZhi, false);

                                /////如果值相同 则跳过
                                if (sValue.Equals(rendLexem.MTText))
                                {
                                    continue;
                                }

                                rendLexem.MTText = sValue;
                                // Repaints only the value drawn right after the lexem: starting at
                                // its right edge, MTWidth plus 2 wide and one line high.
                                _varEditorArea.edtCode.Invalidate(new Rectangle((int)(rendLexem.XOffset + nMaxWidth + rendLexem.Width - 1), (int)(line.Y + nYPosVarName), (int)(rendLexem.MTWidth + 2), (int)line.Height));
                            }
                        }
                    }
                    line = _varEditorArea.edtCode.GetNextPreRenderedLine(line);
                }
            }
        }//该方法需要单独出来，避免报警时ui卡顿
        /// <summary>
        /// Binds lexems on visible lines to entries of the map and registers them for reading. With
        /// bReGetVarName every visible lexem is looked up again; otherwise only unbound lexems are.
        /// Called on each tick and on scroll.
        /// </summary>
        private async void EditorAddMonitorVar(bool bReGetVarName)
        {
            if (!_refreshTimer.Enabled) // 已关闭监视
            {
                return;
            }

            if (_varEditorArea != null)
            {
                Int32 nYoffset = Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.Y) + 1;
                Int32 nXoffset = Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.X) + 1;
                Rectangle rcView = _varEditorArea.edtCode.ClientRectangle; // 找到视口所在区域
                rcView.Width -= _varEditorArea.edtCode.TextDrawOffset;
                rcView.Offset(nXoffset, nYoffset);

                Int32 nLineNumber = 1;
                RenderedLine temp = _varEditorArea.edtCode.GetLineByY(0); // 默认0从第一行开始找
                RenderedLine line = _varEditorArea.edtCode.GetLineByY(nYoffset); ///////找到当前显示的第一行
                while (temp != null && line != null && temp.LineIndex < line.LineIndex)
                {
                    foreach (ILexem lexem in temp.LineLexems)
                    {
                        IRenderedLexem rendLexem = lexem as IRenderedLexem;
                        // Only folds whose end is more than one line past their start add to the
                        // count.
                        if (rendLexem != null && rendLexem.Collapser != null && rendLexem.Collapser.Collapsed && rendLexem.Collapser.Start != null && rendLexem.Collapser.End != null &&
                                rendLexem.Collapser.End.Line - rendLexem.Collapser.Start.Line > 1)
                        {
                            nLineNumber += rendLexem.Collapser.End.Line - rendLexem.Collapser.Start.Line; // 实际代码原本的行数
                            break;
                        }
                    }
                    nLineNumber++;
                    temp =/////////一步之差
                        _varEditorArea.edtCode.GetNextPreRenderedLine(temp);
                }

                bool bUpdate = false;
                while (line != null && line.Y < rcView.Bottom)
                {
                    float xOffset = 0f;     ////计算DataType的相对位移，要加上文本的偏移量
                    foreach (ILexem lexem in line.LineLexems) // 遍历这一行的每个词法元素
                    {
                        IRenderedLexem rendLexem = lexem as IRenderedLexem;
                        if (rendLexem != null)
                        {
                            // Lexems outside the view still add to xOffset, so the expected
                            // position of later lexems stays right.
                            if (rendLexem.XOffset > rcView.Right || rendLexem.XOffset + rendLexem.Width < rcView.Left)
                            {
                               xOffset += rendLexem.Width + rendLexem.MTWidth;
                                continue;
                            }

                            // A collapsed fold on a visible line adds its hidden lines and ends
                            // the scan of that line.
                            if (rendLexem.Collapser != null && rendLexem.Collapser.Collapsed && rendLexem.Collapser.Start != null && rendLexem.Collapser.End != null &&
                                    rendLexem.Collapser.End.Line - rendLexem.Collapser.Start.Line > 1)
                            {
                                nLineNumber += rendLexem.Collapser.End.Line - rendLexem.Collapser.Start.Line; // 实际代码原本的行数
                                break;
                            }

                            // Lexems already marked as non-variables are skipped unless rebinding;
                            // if their position no longer matches xOffset, for instance after a
                            // value width changed earlier on the line, the line is remeasured.
                            if (!bReGetVarName && rendLexem.ReadCount < 0)
                            {
                                if (!xOffset.Equals(rendLexem.XOffset))
                                {
                                    line.DropMeasureInfo(); // 清空缓存，触发行文本的重新测量
                                    bUpdate = true;
                                }

                                xOffset += rendLexem.Width +  rendLexem.MTWidth;
                                continue;

                            }
                            if (!string.IsNullOrEmpty(rendLexem.VarName))
                            {
                                string strEndLineCol = string.Format("{0}_{1}", nLineNumber, rendLexem.Column + rendLexem.Text.Length);
                                bool hasVarName = false;
                                lock (_dicImplementinstanceLock)
                                {
                                    hasVarName = _dicImplementVarInfo.ContainsKey(strEndLineCol);////判断词法是否是导出的变量
                                }
                                if (!hasVarName)
                                {
                                    // A lexem whose end position is no longer in the map loses its
                                    // binding and value, and the line is remeasured to close the
                                    // gap.
                                    rendLexem.ReadCount = -1; ///////不是变量跳过
                                    rendLexem.VarName = string.Empty;
                                    rendLexem.VarShowName = string.Empty;
                                    rendLexem.DataType = string.Empty;
                                    rendLexem.JinZhi = 0;
                                    rendLexem.MTText = string.Empty;
                                    rendLexem.MTWidth = 0;
                                    line.DropMeasureInfo();
                                    
                                    bUpdate = true;
                                    xOffset += rendLexem.Width + rendLexem.MTWidth;
                                    continue;
                                }
                            }
                            if (bReGetVarName || string.IsNullOrEmpty(rendLexem.VarName))
                            {
                                string strEndLineCol = string.Format("{0}_{1}", nLineNumber, rendLexem.Column + rendLexem.Text.Length);
                                ManagedVariableInfo mvar = null;
                                bool hasVarName = false;
                                lock (_dicImplementinstanceLock)
                                {
                                    hasVarName = _dicImplementVarInfo.ContainsKey(strEndLineCol);////判断词法是否是导出的变量
                                    if (hasVarName)
                                    {
                                        mvar = _dicImplementVarInfo[strEndLineCol];
                                    }
                                }

                                if (!hasVarName)
                                {
                                    rendLexem.ReadCount = -1; ///////不是变量跳过
                                    xOffset += rendLexem.Width + rendLexem.MTWidth;
                                    continue;
                                }
                                rendLexem.VarName = mvar.FullNameAlias;/////用别名，由于独立任务，避免相同名称混乱
                                rendLexem.VarShowName = mvar.FullNameShow;
                                rendLexem.DataType = mvar.DataType;
                                rendLexem.ReadCount = mvar.ReadCount;
                                rendLexem.JinZhi = mvar.JinZhi;
                                // The value width comes from the type table, scaled by system DPI
                                // there and by the editor zoom here; the remeasure shifts later
                                // lexems right to make room.
                                rendLexem.MTWidth = (float)(GetMTWidthOfDataType(mvar.DataType) * _varEditorArea.ZoomFactor);
                                line.DropMeasureInfo();
                                bUpdate = true;

                            }
                            else
                            {
                                if (!xOffset.Equals(rendLexem.XOffset))
                                {
                                    line.DropMeasureInfo(); // 清空缓存，触发行文本的重新测量
                                    bUpdate = true;
                                }
                            }

                            xOffset += rendLexem.Width + rendLexem.MTWidth;
                            // Every bound lexem in view is registered again on each pass; the
                            // element count is at least 1.
                            if (!string.IsNullOrWhiteSpace(rendLexem.VarName) && !string.IsNullOrWhiteSpace(rendLexem.DataType))
                            {
                                await AddVariableAsync(rendLexem.VarName, rendLexem.DataType, rendLexem.ReadCount <= 0 ? 1 : rendLexem.ReadCount, false); // 只有在画面声明的局部变量才会被监视，这里不影响
                            }
                        }
                    }
                    line = _varEditorArea.edtCode.GetNextPreRenderedLine(line);
                    nLineNumber++;
                }

                // One full repaint covers all lines whose measurements were dropped.
                if (bUpdate)
                {
                    _varEditorArea.edtCode.Invalidate();
                }
            }
        }

        ///对应不同数据类型变量值的监视文字长度定义
        private int GetMTWidthOfDataType(string dataType)
        {
            // Pixel widths at 96 DPI for each type's value text; types not listed, other than
            // POINTER types, get 0, so no value space is reserved. DINT is 90, which at 120 DPI
            // gives (int)(90 × 1.25) = 112.
            int width = 0;
            switch (dataType)
            {
                case "BOOL":
                case "UINT":
                case "WORD":
                    width = 50;
                    break;
                case "BYTE":
                case "USINT":
                    width = 35;
                    break;
                case "SINT":
                    width = 40;
                    break;
                case "INT":
                    width = 55;
                    break;
                case "UDINT":
                case "DWORD":
                    width = 85;
                    break;
                case "DINT":
                    width = 90;
                    break;
                case "LINT":
                case "LWORD":
                    width = 150;
                    break;
                case "REAL":
                    width = 100;
                    break;
                case "LREAL":
                    width = 175;
                    break;
                case "TIME":
                case "DATE_AND_TIME":
                    width = 140;
                    break;
                case "TIME_OF_DAY":
                    width = 120;
                    break;
                case "DATE":
                    width = 105;
                    break;
                case "LTIME":
                    width = 210;
                    break;
                case "STRING":
                    width = 210;
                    break;
                default:
                    if (dataType.StartsWith("POINTER"))
                    {
                        width = 135;
                    }
                    else
                    {
                        width = 0;
                    }
                    break;
            }
            double scale = SystemDpi() / 96.0;
            return (int)(width * scale);
        }

        /// <summary>
        /// The system DPI from user32 where it exists, otherwise that of the screen (DpiAware).
        /// </summary>
        private static uint SystemDpi()
        {
            try
            {
                // GetDpiForSystem is missing on older Windows versions; the fallback then asks the
                // library for the current DPI.
                return GetDpiForSystem();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return (uint)Lanvaria.Windows.Forms.DpiAware.GetCurrentDpi();
            }
        }


        private void TabControl_Selecting(object sender, Lanvaria.Windows.Forms.Tools.SelectedIndexChangingEventArgs e)
        {
            // Runs before a tab change and can cancel it. Going to the table (0) first checks the
            // code-page declarations through ManageWrapper; on failure an error is shown and the
            // change cancelled, so the text stays editable. Going to the code page (1) fetches and
            // loads the declaration text, also cancelling on failure. Either way the host is told
            // which view is showing.
            if (stVarTabControl.SelectedIndex == e.NewSelectedIndex)
            {
                return;
            }

            _varEditorArea.TabIndex = e.NewSelectedIndex;
            if (e.NewSelectedIndex == 0)
            {
                string code = this.VarCode;
                List<ManagedVariableInfo> varInfos = new List<ManagedVariableInfo>();
                if (ManageWrapper.getSTDeclarVarinfo(ParentViewName, code, varInfos, true) < 0)
                {
                    ManageWrapper.showMessageBox(Languange.GetString("STR_36005", "PLCWinForm", "STR"), (Int32)MessageBoxIcon.Error | (Int32)MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;
                }
                // The table reloads only after the declarations passed the check.
                _varTableDeclareArea.Reload();

                if (_enableChangeSwitchDeclarTable == true)
                {
                    HasSwitchDeclarTable = true;
                }
                if (OnSetShowTableView != null)
                {
                    OnSetShowTableView(Document, true);
                }
            }
            else if (e.NewSelectedIndex == 1)
            {
                string declares = string.Empty;
                if (ManageWrapper.getSTDeclarData(ParentViewName, PouType, ref declares) < 0)
                {
                    ManageWrapper.showMessageBox(Languange.GetString("STR_36005", "PLCWinForm", "STR"), (Int32)MessageBoxIcon.Error | (Int32)MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;
                }

                //////赋值时会触发行改变事件，触发一次declares拼接和更新变量表的操作;函数内有监听状态
                this.VarCode = declares;

                if (_enableChangeSwitchDeclarTable == true)
                {
                    HasSwitchDeclarTable = true;
                }
                if (OnSetShowTableView != null)
                {
                    OnSetShowTableView(Document, false);
                }
            }
        }

        private void STInitControlPage()
        {
            // Creates the three pages and wires both text editors' change, click and
            // variable-selection events; the pages only enter the tabs in STEditorControl_Load.
            // The direct assignment makes the implementation editor the event's only handler at
            // this point.
            _varEditorArea = new StEditor();
            _varCodeDeclareArea = new StVarCodeDeclarePage();
            _varTableDeclareArea = new StVarTableDeclarePage();
            _varEditorArea.LineChanged += STEditTextChanged;
            _varEditorArea.MouseClick +=/////绑定点击 给定点击左键设置焦点
                new System.Windows.Forms.MouseEventHandler(this.STEditClick);
            _varEditorArea.OnVarSelected += new VarSelectedDelegate(this.AddVarToMonitorForm);
            _varCodeDeclareArea.CodePage.LineChanged += STEditTextChanged;
            _varCodeDeclareArea.CodePage.MouseClick +=/////绑定点击 给定点击左键设置焦点
                new System.Windows.Forms.MouseEventHandler(this.STDeclareClick);
            _varCodeDeclareArea.CodePage.OnVarSelected += new VarSelectedDelegate(this.AddVarToMonitorForm);
            this.OnHwndAvailable = _varEditorArea.SetHandleHwnd;
        }

        private Int32 IsPouProgramType(string sVarName)
        {
            // Passes the part before the first dot to ManageWrapper; an empty first part, as in
            // ".x", gives 0.
            string sProName = sVarName.Split('.')[0];
            if (!string.IsNullOrEmpty(sProName))
            {
                return ManageWrapper.isPouProgramType(sProName);
            }

            return 0;
        }


        private void EditorGotFocus(object sender, EventArgs e)
        {
            // Forwards the table's change state to the implementation editor.
            bool bChange = _varTableDeclareArea.IsVarChange();
            //告知STEditor变量区变化
            _varEditorArea.ReceiveVarChange(bChange);
        }

        private void STEditorControl_Load(object sender, EventArgs e)
        {
            // Runs on load: replaces the designer's placeholder tabs with the table page (index 0)
            // and code page (index 1), whose icons are imageList1 entries 0 and 1, puts the
            // implementation editor in the lower panel, and only now hooks the tab-changing
            // handler and the code page's mouse-leave update.
            StLexer.Init();
            stCodeContainer.BeginInit();
            stCodeContainer.Panel2.SuspendLayout();
            stCodeContainer.SuspendLayout();
            stVarTabControl.SuspendLayout();

            // The page is sized before Init, which the existing comment says this size is the
            // reference for.
            _varCodeDeclareArea.Size = new Size(2000, 300);//以此控件为基准,超大尺寸防止字符串输出换行
            _varCodeDeclareArea.Init();

            stVarTabControl.TabPages.Clear();
            stVarTabControl.TabPages.Add(_varTableDeclareArea);
            stVarTabControl.TabPages.Add(_varCodeDeclareArea);

            stVarTabControl.TabStyle = typeof(Lanvaria.Windows.Forms.Tools.TabRendererDockingWhidbey);
            stVarTabControl.SelectedIndexChanging += TabControl_Selecting;
            _varCodeDeclareArea.CodePage.MouseLeave += DeclearEditLeave;

            stVarTabControl.ImageList = imageList1;
            stVarTabControl.TabPages[0].ImageIndex = 0;
            stVarTabControl.TabPages[1].ImageIndex = 1;

            stCodeContainer.Panel2.Controls.Add(_varEditorArea);
            stCodeContainer.Panel2.ResumeLayout(false);
            stCodeContainer.EndInit();
            stCodeContainer.ResumeLayout(false);
            stVarTabControl.ResumeLayout(false);
        }

        private void DeclearEditLeave(object sender, EventArgs e)
        {
            // Leaving the code page with the mouse sends any changed declarations.
            UpdateDeclare();
        }

        /// <summary>
        /// 监听ST编辑区是否变化，需要自动声明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void STEditTextChanged(object sender, TextChangedEventArgs e)
        {
            // Ignored while text is being loaded by the TextCode and VarCode setters.
            if (!ListenSTChange)
            {
                return;
            }

            EditTextChanged = true;
            _reloadMonitorData = true;

            _isModify = true;
            // Only a change in the implementation editor whose text starts with a newline, such as
            // pressing Enter, triggers automatic declaration.
            if (sender == _varEditorArea && e.Text.StartsWith("\n"))
            {
                _varEditorArea.TriggerAutoDeclaration(sender, e);
            }
        }

        private void STEditFocus(object sender, EventArgs e)
        {
            // Records the sender as the current editor for GetActiveView and GetCurPos.
            if (sender is StEditor)
            {
                _curFoucsSTEditor = (StEditor)sender;
            }
        }

        private void STEditClick(object sender, MouseEventArgs e)
        {
            // A click in the implementation closes the declaration page's completion popup, and
            // STDeclareClick does the reverse, so at most one popup stays open.
            if (sender is StEditor)
            {
                _curFoucsSTEditor = (StEditor)sender;
                if (_varCodeDeclareArea.CodePage.ContextChoiceController.IsVisible)
                {
                    _varCodeDeclareArea.CodePage.CloseIntellisense();
                }
                _curFoucsSTEditor.Focus();
            }
        }


        private void STDeclareClick(object sender, MouseEventArgs e)
        {
            if (sender is StEditor)
            {
                _curFoucsSTEditor = (StEditor)sender;
                if (_varEditorArea.ContextChoiceController.IsVisible)
                {
                    _varEditorArea.CloseIntellisense();
                }
                _curFoucsSTEditor.Focus();
            }
        }
        private void STEditorScrollEventHandler(object sender, ScrollEventArgs e)
        {//滚动时，重新触发addMonitorVar
            // Scrolling brings new lines into view, so bindings are updated without forcing every
            // lexem to be looked up again.
            EditorAddMonitorVar(false);
        }
        private List<ManagedVariableInfo> MergeVarInfo(List<ManagedVariableInfo> listVarInfo)
        {
            // Sorts by name and drops entries with ReadCount ≤ 0 that equal, or are members or
            // elements of, the last kept name: with "a" kept, "a.b" and "a[1]" go while "ab" stays
            // and becomes the new root. The first entry is always kept; lists of one or none come
            // back unchanged.
            if (listVarInfo.Count <= 1)
            {
                return listVarInfo;
            }

            List<ManagedVariableInfo> listResult = listVarInfo.OrderBy(x => x.Name).ToList();
            string rootName = listResult[0].Name; // 假设第一个变量为父变量，剔除子变量
            for (int i = 1; i < listResult.Count; i++)
            {
                if (listResult[i].ReadCount <= 0 && (listResult[i].Name.Equals(rootName) || listResult[i].Name.StartsWith(rootName + ".") || listResult[i].Name.StartsWith(rootName + "[")))
                {
                    listResult.RemoveAt(i);
                    i--;
                    continue;
                }
                rootName = listResult[i].Name;
            }

            return listResult;
        }

        private void GetFullVarName(List<ManagedVariableInfo> listVarInfo)
        {
            // Fills FullName, FullNameAlias and FullNameShow. The root of a name is cut at the
            // first '.', then '[', then '^'; if the root is one of the POU's own variables, the
            // alias gets the instance alias (or the POU alias when that is empty) as prefix, and
            // the shown name the instance name (or POU name). With no instance alias and POU alias
            // "P1", "motor.speed" gets alias "P1.motor.speed". Nothing changes when ManageWrapper
            // cannot list the POU's variables.
            if (listVarInfo.Count == 0)
            {
                return;
            }

            List<ManagedVariableInfo> pouVarInfo = new List<ManagedVariableInfo>();
            if (ManageWrapper.getVarListByType(string.Empty, ParentViewName, pouVarInfo) < 0)
            {
                return;
            }

            HashSet<string> varsName = new HashSet<string>();
            foreach (ManagedVariableInfo varInfo in pouVarInfo)
            {
                varsName.Add(varInfo.Name);
            }
            string instName = (InstanceNameAlias == null || InstanceNameAlias.Length == 0 ? this.ParentViewNameAlias : InstanceNameAlias);
            string showName = (InstanceName == null || InstanceName.Length == 0 ? this.ParentViewName : InstanceName);

            for (int i = 0; i < listVarInfo.Count; i++)
            {
                string rootName = listVarInfo[i].Name;
                rootName = rootName.Substring(0, rootName.IndexOf('.') < 0 ? rootName.Length : rootName.IndexOf('.'));
                rootName = rootName.Substring(0, rootName.IndexOf('[') < 0 ? rootName.Length : rootName.IndexOf('['));
                rootName = rootName.Substring(0, rootName.IndexOf('^') < 0 ? rootName.Length : rootName.IndexOf('^'));
                listVarInfo[i].FullName = listVarInfo[i].Name;
                listVarInfo[i].FullNameAlias = (varsName.Contains(rootName) ? instName + "." + listVarInfo[i].Name : listVarInfo[i].Name);
                listVarInfo[i].FullNameShow = (varsName.Contains(rootName) ? showName + "." + listVarInfo[i].Name : listVarInfo[i].Name);
                // ManageWrapper receives the alias by reference and may replace it.
                ManageWrapper.getFullVarNameOfArray(ParentViewName, instName, ref listVarInfo[i].FullNameAlias);
            }

        }

        private string RemoveFirstDecimalPoint(string str)
        {
            // Names containing "GVL" anywhere come back unchanged; otherwise everything through
            // the first dot is dropped: "P1.motor.speed" becomes "motor.speed", and a name without
            // a dot is returned as is.
            if (str.Contains("GVL"))
            {
                return str;
            }

            // 查找第一个小数点的位置
            int firstIndexOfDot = str.IndexOf('.');

            // 如果存在第一个小数点，移除它
            if (firstIndexOfDot != -1)
            {
                return str.Substring(firstIndexOfDot + 1);
            }

            // 如果没有第一个小数点，直接返回原始字符串
            return str;
        }

        private void SetImplementVarInfo(List<ManagedVariableInfo> listVarInfo)
        {
            // Replaces the whole map under the lock; Dictionary.Add throws if two variables share
            // the same end line and column.
            if (_varEditorArea == null)
            {
                return;
            }

            lock (_dicImplementinstanceLock)
            {
                _dicImplementVarInfo.Clear();
                foreach (var varInfo in listVarInfo)
                {
                    string strEndLineCol = string.Format("{0}_{1}", varInfo.EndLineNumber, varInfo.EndColNumber);
                    _dicImplementVarInfo.Add(strEndLineCol, varInfo);
                }
            }
        }

        private void FreshLexemSize()
        {
            // Clears bindings and value widths from every rendered line, not just visible ones,
            // then repaints so text returns to normal spacing. ReadCount becomes 0, so these
            // lexems count as unbound rather than as non-variables.
            if (_varEditorArea != null)
            {
                RenderedLine line = _varEditorArea.edtCode.GetLineByY(0); // 默认0从第一行开始找
                while (line != null)
                {
                    foreach (ILexem lexem in line.LineLexems)
                    {
                        IRenderedLexem rendLexem = lexem as IRenderedLexem;
                        if (rendLexem != null)
                        {
                            rendLexem.VarName = string.Empty;
                            rendLexem.VarShowName = string.Empty;
                            rendLexem.DataType = string.Empty;
                            rendLexem.ReadCount = 0;
                            rendLexem.JinZhi = 0;
                            rendLexem.MTText = string.Empty;
                            rendLexem.MTWidth = 0;
                        }
                    }
                    line.DropMeasureInfo();
                    line = _varEditorArea.edtCode.GetNextPreRenderedLine(line);
                }
                _varEditorArea.edtCode.Invalidate();
            }
        }

        private bool IsInsertVar(string sCode, Int32 nBlockIndex)
        {
            // nBlockIndex is the position just after the keyword. The match is rejected when at
            // most 6 characters remain, when the next character is '_' (VAR_INPUT for "VAR"), when
            // the character four positions back, for a three-letter keyword the one before it, is
            // '_' (END_VAR), or when RETAIN, CONSTANT or PERSISTENT starts one character later, as
            // in "VAR RETAIN".
            int nLength = sCode.Length - nBlockIndex - 1;
            if (nLength < 6)
            {
                return false;
            }

            string strLast = string.Empty;
            string str = sCode.Substring(nBlockIndex, 1);
            if (nBlockIndex > 3)
            {
                strLast = sCode.Substring(nBlockIndex - 4, 1);
            }

            if (str.Equals("_") || strLast.Equals("_"))
            {
                return false;
            }

            if (sCode.Substring(nBlockIndex + 1, 6).Equals("RETAIN"))
            {
                return false;
            }

            if (nLength >= 8 && sCode.Substring(nBlockIndex + 1, 8).Equals("CONSTANT"))
            {
                return false;
            }

            if (nLength >= 10 && sCode.Substring(nBlockIndex + 1, 10).Equals("PERSISTENT"))
            {
                return false;
            }

            return true;
        }

    }
}
