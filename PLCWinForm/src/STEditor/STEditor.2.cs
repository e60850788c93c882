/*
 * Wraps a single StEditor text area in a user control that hosts one structured-text view. The
 * view is either a declaration part (IsDeclar true) or an implementation part, and the control
 * forwards editing, search, drag and jump requests to the area or to host callbacks that receive
 * ParentViewPtr. Declaration text goes to the native variable manager through ManageWrapper when
 * the pointer leaves the editor or after a replace, and PreDeclarText records what was last sent.
 * In monitor mode an implementation view runs a 100 ms UI timer: a background task asks
 * ManageWrapper for the code's variables and keys them by end line and column, and each tick
 * matches visible lexemes to those keys, registers them for reading and repaints changed values.
 * Text edits set flags that the next tick consumes, and leaving monitor mode clears all per-lexeme
 * monitor data.
 */
using PLCWinForm.Base;
using PlcBridge;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit;
using Lanvaria.Windows.Forms.Edit.Implementation;
using PlcRegister.Register;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Implementation.Painter;
using Lanvaria.Windows.Forms.Edit.Interfaces;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using PLCWinForm.STEditor;
using PlcBridge.Enum;

namespace PLCWinForm.STEditor
{
    /// <summary>
    /// 变量键名为 行坐标  + _ + 列坐标
    /// 编辑器界面的功能处理
    /// </summary>
    public class STEditor : UserControl
    {
        /// <summary>
        /// Signature of OnHwndAvailable; STInitControlPage subscribes the editor area's
        /// SetHandleHwnd to it, so PassHandleToEditorArea hands a window handle straight to the
        /// StEditor.
        /// </summary>
        public delegate void HandleHwndDelegate(IntPtr hwnd);
        public event HandleHwndDelegate OnHwndAvailable;

        //是否自动声明
        public bool NeedReFresh = false;
        /// <summary>
        /// Selects the role of this control: true for a declaration view, false for an
        /// implementation view. Monitoring, auto-declaration, UpdateDeclare and IsVarTableModify
        /// all branch on it.
        /// </summary>
        public bool IsDeclar = true;
        /// <summary>
        /// First argument of every host callback, so the host can tell which view raised it.
        /// </summary>
        public IntPtr ParentViewPtr = IntPtr.Zero;
        /// <summary>
        /// Frame window whose visibility EditorReadMonitorVar checks on each tick; while it is
        /// hidden, reads registered under ParentViewTitle are cleared.
        /// </summary>
        public IntPtr FrameWndPtr = IntPtr.Zero;
        public string ParentViewNameAlias { get; set; } = string.Empty;
        public string ParentViewTitle { get; set; } = string.Empty;
        public string InstanceName { get; set; } = string.Empty;
        public string InstanceNameAlias { get; set; } = string.Empty;
        /// <summary>
        /// Snapshot of the declaration text last sent to the variable manager; UpdateDeclare
        /// compares TextCode with it so unchanged text is not sent again.
        /// </summary>
        public string PreDeclarText = "";

        /// <summary>
        /// Most host callbacks are checked for null before use; OnImportVariable and
        /// OnExportVariable are called directly inside try blocks that log any exception.
        /// </summary>
        public Action<IntPtr, string> OnJumpFBInstanceView { get; set; }
        public Action<IntPtr, string> OnJumpToVarLocation { get; set; }
        public Action<IntPtr, string> OnJumpToDataTypeLocation { get; set; }
        public Action<IntPtr, string, string, bool> OnModifyVarValue { get; set; }
        public Action<IntPtr, bool> OnNotifyVarTextChange { get; set; }
        public Func<IntPtr, bool> OnIsVarTableChange { get; set; }
        public Action<IntPtr, string, string, int, bool> OnAddVarToMonitorView { get; set; }
        public Action<IntPtr, bool> OnClickView { get; set; }
        public Action<IntPtr, bool> OnSetDocumentModifyStatus { get; set; }

        public Action<IntPtr> OnImportVariable { get; set; }
        public Action<IntPtr> OnExportVariable { get; set; }

        public Func<IntPtr, bool>  OnIsMessageBoxActive { get; set; }

        /// <summary>
        /// Text of the editor area without its final newline; assigning it replaces the whole text
        /// as a load rather than as an edit.
        /// </summary>
        public string TextCode
        {
            get
            {
                string sCode = _varEditorArea.Text;
                // Only one final '\n' is removed, so text ending in two newlines comes back with
                // one.
                if(sCode.Length > 0 && sCode[sCode.Length - 1] == '\n')
                {
                    sCode = sCode.Remove(sCode.Length - 1, 1);
                }
                return sCode;
            }
            set
            {
                //InsertText 标志位
                this.ListenSTChange = false;
                // ListenSTChange is off during the assignment, so STEditTextChanged neither marks
                // the document modified nor triggers auto-declaration for the loaded text.
                _varEditorArea.Text = value;
                //解决撤销重做问题
                _varEditorArea.ResetUndoInfo();
                // Listening resumes only here; ListenSTChange starts false, so line changes are
                // ignored until TextCode has been set at least once.
                this.ListenSTChange = true;
            }
        }

        private string _parentViewName = string.Empty;
        /// <summary>
        /// Every assignment is also pushed to the editor area; LoadConfig and the native calls use
        /// this name to identify the view.
        /// </summary>
        public string ParentViewName
        {
            get { return _parentViewName; }
            set
            {
                this._parentViewName = value;
                this._varEditorArea.ParentViewName = this.ParentViewName;
            }

        }

        //私有变量
        private bool _reloadMonitorData = false;
        /// <summary>
        /// Set by the background task in STMonitorInitData once the variable table is rebuilt, and
        /// read and cleared by the timer tick under _reloadAddMonitorVarLock, so lexemes are
        /// re-resolved against the new table once per rebuild.
        /// </summary>
        private bool _reloadAddMonitorVar = false;
        /// <summary>
        /// Lock object shared by the STMonitorInitData task and the timer tick for
        /// _reloadAddMonitorVar.
        /// </summary>
        private readonly object _reloadAddMonitorVarLock = new object();
        /// <summary>
        /// Dirty flag set by STEditTextChanged and cleared by ResetModifyFlag, ClearUndoRedo or
        /// SetModifyFlag(false); IsModify reports it.
        /// </summary>
        private bool _isModify = false;
        /// <summary>
        /// Remembers that reads were already cleared while the frame was hidden, so
        /// clearReadVariables runs once per hidden period rather than on every tick.
        /// </summary>
        private bool _clearReadVar = false;
        private int _pouType = 0;
        public int PouType
        {
            get { return _pouType; }
            set
            {
                _pouType = value;
                _varEditorArea.PouType = value;
            }
        }
        /// <summary>
        /// Gate for STEditTextChanged; while false, line changes leave the flags and the host's
        /// document status untouched.
        /// </summary>
        public bool ListenSTChange { get; set; }
        /// <summary>
        /// The single editor area this control wraps; created in the constructor but added to
        /// Controls only in the Load handler.
        /// </summary>
        private StEditor _varEditorArea = null;   //全局变量显示区
        public bool ReadOnly
        {
            get { return _varEditorArea.ReadOnly; }
            set { _varEditorArea.ReadOnly = value; }
        }
        public int EditMode { get; set; }

        /// <summary>
        /// Target checked by GetCurPos; set after a successful find or replace and by STEditFocus.
        /// </summary>
        private StEditor _curFoucsSTEditor = null;

        /// <summary>
        /// Created on first use by CreateMonitorTimmer and reused across monitor sessions; its
        /// Enabled state is the switch that the tick and EditorAddMonitorVar test.
        /// </summary>
        private System.Windows.Forms.Timer _refreshTimer;   //当上位机在监控模式下，刷新界面实例的时间

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ImageList imageList3;

        /// <summary>
        /// GDI GetDeviceCaps indices for horizontal and vertical logical pixels per inch;
        /// GetDeviceDpi uses the horizontal one.
        /// </summary>
        public const int LOGPIXELSX = 88; public const int LOGPIXELSY = 90;
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        /// <summary>
        /// Exceptions caught across the control are written here, tagged with ParentViewName or an
        /// empty string when it is null.
        /// </summary>
        private Logger _logger = new Logger("STEditor.log");
        /// <summary>
        /// True only while the editor area has focus and its context choice list is showing.
        /// </summary>
        public bool IntellisenseOpen
        {
            get
            {
                return (this.FocusSTEditor != null && this.FocusSTEditor.edtCode.IsContextChoiceVisible);
            }
        }

        /// <summary>
        /// Returns the editor area only while its code control has keyboard focus, otherwise null,
        /// so the row, column and intellisense queries report -1 or false while another control is
        /// focused.
        /// </summary>
        private StEditor FocusSTEditor
        {
            get
            {
                if (!this._varEditorArea.edtCode.Focused)
                {
                    return null;
                }
                return this._varEditorArea;
            }
        }

        /// <summary>
        /// 读取
        /// </summary>
        public string ReadVariableValueAsync(string name,string type,int jinzhi,bool refFlag)
        {
            // The native read runs synchronously on the calling thread and fills this string
            // through ref; EditorReadMonitorVar calls it for each visible monitored lexeme on
            // every tick.
            string sVal = string.Empty;
            ManageWrapper.readVariablesValue(name, type, ref sVal, jinzhi, refFlag);
            return sVal;
        }
        //初始化界面实例数据
        public void STMonitorInitData(string TextCode)
        {
            // The native lookup and name building run on a thread-pool task that nobody awaits;
            // results reach the UI only through the locked dictionary and _reloadAddMonitorVar,
            // which the next timer tick reads. The code text is captured by the caller and passed
            // in.
            new System.Threading.Tasks.Task(() => {
                List<ManagedVariableInfo> listVarInfo = new List<ManagedVariableInfo>();
                ManageWrapper.getSTImplementVarinfo(this.ParentViewName, string.Empty, TextCode, listVarInfo);
                GetFullVarName(listVarInfo);
                SetImplementVarInfo(listVarInfo);
                // The flag is raised after the dictionary has been replaced, so a tick that sees
                // it re-resolves lexemes against the complete new table.
                lock (_reloadAddMonitorVarLock)
                {
                    _reloadAddMonitorVar = true;
                }
            }
            ).Start();
        }
        //修改
        public async System.Threading.Tasks.Task<int> WriteVariableAsync(string name, string type, string val)
        {
            // The native write runs on the thread pool; ConfigureAwait(true) resumes on the
            // caller's context, so a UI caller gets the result back on the UI thread.
            return await System.Threading.Tasks.Task.Run(() => {
                return ManageWrapper.writeVariablesValue(name, type, val);
            }).ConfigureAwait(true);
        }

        //监控界面添加变量
        public async System.Threading.Tasks.Task<int> AddVariableAsync(string name, string type, int nElementNum, bool refFlag)
        {
            // Registers a variable for reading under ParentViewTitle, the same key
            // EditorReadMonitorVar clears while the frame is hidden; EditorAddMonitorVar calls
            // this without awaiting.
            return await System.Threading.Tasks.Task.Run(() => {
                return ManageWrapper.addReadVariables(name, type, nElementNum, ParentViewTitle, refFlag);
            }).ConfigureAwait(true);
        }

        public STEditor()
        {
            // The UI culture is set before InitializeComponent so that the resource manager loads
            // resources for the chosen language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Languange.GetLangName());

            // 初始化UI
            this.InitializeComponent();

            // Creates the editor area and wires its events; the area joins Controls later, in
            // STEditorControl_Load.
            this.STInitControlPage();
        }

        public void CancleAllSelection()
        {
            try
            {
                _varEditorArea?.SelectionCancel();
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        /// <summary>
        /// Moves the caret to a row and column, marks the line, and selects either nSelCount
        /// characters or, when nSelCount is zero or less, the identifier the native side measures
        /// at that column.
        /// </summary>
        public void JumpLocate(bool bIsError, int nRowIndex, int nColIndex, int nSelCount = 0)
        {
            try
            {
                // Values below 1 are raised to 1, so row 0 or column -3 land on the first line or
                // the first column.
                nRowIndex = nRowIndex < 1 ? 1 : nRowIndex;
                nColIndex = nColIndex < 1 ? 1 : nColIndex;
                this._varEditorArea.edtCode.Focus();
                // A row past the end moves to the end of the last line: with 20 lines, row 50
                // becomes row 20 and the column becomes that line's length plus one.
                if(nRowIndex > _varEditorArea.PhysicalLineCount)
                {
                    nRowIndex = _varEditorArea.PhysicalLineCount;
                    nColIndex = _varEditorArea.GetLineText(nRowIndex).Length + 1;
                }
                // Going to column 1 first and reading CurrentPosition.Y back makes the column
                // placement and the selection use the row the editor actually settled on.
                _varEditorArea.GoTo(nRowIndex, 1);
                int rowIndex = _varEditorArea.CurrentPosition.Y;
                _varEditorArea.CurrentPosition = new Point(nColIndex, rowIndex);
                // Marker kind is 1 for an error jump and 0 otherwise.
                _varEditorArea.SetLineSignal(bIsError ? 1 : 0, 1);
                if (nSelCount <= 0)
                {
                    // The text is split on '\n' only and rowIndex counts from 1, hence the length
                    // check and the -1 index.
                    string[] stArr = _varEditorArea.Text.Split(new string[] { "\n" }, StringSplitOptions.None);
                    if (stArr.Length >= rowIndex)
                    {
                        ManageWrapper.getVarLengthOfCurPos(stArr[rowIndex - 1], nColIndex, ref nSelCount);
                    }
                }
                // If the native lookup finds no identifier, nSelCount stays 0 and only the caret
                // moves.
                if(nSelCount > 0)
                {
                    _varEditorArea.SetSelection(nColIndex, rowIndex, nColIndex + nSelCount, rowIndex);
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        public bool IsMonitorMode()
        {
            return _varEditorArea?.IsMonitor ?? false;
        }
        /// <summary>
        /// Switches between editing and monitoring. A declaration view only toggles read-only and
        /// the monitor flag; an implementation view also runs the refresh timer and rebuilds or
        /// clears monitor data.
        /// </summary>
        public void MonitorMode(bool bMonitor)
        {
            if(this == null)
            {
                return;
            }
            //declaraction only modify
            if (this.IsDeclar)
            {
                this.ReadOnly = bMonitor;
                _varEditorArea.IsMonitor = bMonitor;
                return;
            }
            // The timer is created on the first call and reused afterwards.
            CreateMonitorTimmer();
            if (bMonitor)
            {
                this.ReadOnly = true;
                _varEditorArea.IsMonitor = true;
                // Variable data is requested before the timer starts; until the background task
                // finishes, ticks use the previous table or an empty one.
                STMonitorInitData(TextCode);
                _refreshTimer.Start();
            }
            else
            {
                this.ReadOnly = false;
                _varEditorArea.IsMonitor = false;
                _refreshTimer.Stop();
                // Wipes every lexeme's monitor value and width so the text reflows without inline
                // values.
                FreshLexemSize();
            }
        }
        /// <summary>
        /// Reacts only in an implementation view in monitor mode: the variable table is rebuilt and
        /// all lexeme monitor data is cleared, so the next ticks resolve everything again.
        /// </summary>
        public void ReRreshView()
        {
            if(!this.IsDeclar && _varEditorArea.IsMonitor)
            {
                this.STMonitorInitData(TextCode);
                FreshLexemSize();
            }
        }
        public void PassHandleToEditorArea(IntPtr hwnd)
        {
            OnHwndAvailable?.Invoke(hwnd);
        }
        /// <summary>
        /// Declaration views always report false; otherwise the host decides, and no handler means
        /// false.
        /// </summary>
        public bool IsVarTableModify()
        {
            if (IsDeclar)
            {
                return false;
            }
            return this.OnIsVarTableChange?.Invoke(this.ParentViewPtr) ?? false;
        }
        public bool IsMessageBoxActive()
        {
            return this.OnIsMessageBoxActive?.Invoke(this.ParentViewPtr) ?? false;
        }

        /// <summary>
        /// Does nothing until ParentViewName is set and the image list exists, so it has to run
        /// after the view name is assigned; exceptions from InitConfig are logged.
        /// </summary>
        public void LoadConfig()
        {
            try
            {
                if(string.IsNullOrEmpty(this.ParentViewName) || this.imageList3 == null)
                {
                    return;
                }
                this._varEditorArea.InitConfig(this.IsDeclar, this.ParentViewName,this.imageList3, true);
            }
            catch(Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }

        }
        /// <summary>
        /// With an explicit data type the variable goes straight to the monitor view. With an empty
        /// type the name is first expanded by the native slice lookup, and each result is added
        /// only if its type is a listed valid type, an array type or a pointer type.
        /// </summary>
        public void AddVarToMonitorForm(string sVarName, string sDataType, int nReadCount,bool bRefFlag)
        {
            try
            {
                if(sDataType.Length == 0)
                {
                    List<ManagedVariableInfo> listVarInfo = new List<ManagedVariableInfo>();
                    // A negative result means the name could not be expanded, so a warning box is
                    // shown and nothing is added; 48 is the Win32 exclamation-icon flag.
                    if(ManageWrapper.getVarListForSliceString(this.ParentViewName, sVarName, listVarInfo) < 0)
                    {
                        ManageWrapper.showMessageBox(Languange.GetString("STR_36003", "PLCWinForm", "STR"), (uint)48);
                        return;
                    }
                    List<string> listValidDataType = new List<string>();
                    ManageWrapper.getValidDataType(ref listValidDataType);
                    bool bExistValidVarInfo = false;
                    bool bExistInvalidVarInfo = false;
                    foreach(ManagedVariableInfo varInfo in listVarInfo)
                    {
                        if(!listValidDataType.Contains(varInfo.DataType) 
                            && ManageWrapper.getArrayDataType(varInfo.DataType) < 0
                            && !ManageWrapper.isPointType(varInfo.DataType))
                        {
                            bExistInvalidVarInfo = true;
                            continue;
                        }
                        bExistValidVarInfo = true;
                        AddVarToMonitorView(varInfo.Name, varInfo.DataType, varInfo.ReadCount, varInfo.RefFlag);
                    }
                    // The second warning appears only when at least one entry was rejected and
                    // none was added. A mix adds the valid ones silently, and an empty list shows
                    // nothing.
                    if(bExistInvalidVarInfo && !bExistValidVarInfo)
                    {
                        ManageWrapper.showMessageBox(Languange.GetString("STR_36004", "PLCWinForm", "STR"), (uint)48);
                    }
                }
                else
                {
                    AddVarToMonitorView(sVarName, sDataType, nReadCount, bRefFlag);
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        /// <summary>
        /// Flags the editor for an intellisense reload and sends the current text to the variable
        /// manager. It then records the text in PreDeclarText, so a following UpdateDeclare sees no
        /// change. ReplaceSTText calls this after a successful replace.
        /// </summary>
        public void UpdateIntellisense()
        {
            try
            {
                this._varEditorArea.IsReloadIntelligence = true;
                ManageWrapper.sendSTDeclarToVarMgr(this.ParentViewName, this.TextCode);
                this.PreDeclarText = this.TextCode;
            }
            catch(Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        /// <summary>
        /// Removes the marker of each recorded line segment and then empties the list; an empty
        /// list returns at once.
        /// </summary>
        public void RemoveLineSegment()
        {
            try
            {
                if (_varEditorArea.LineSegments.Count == 0)
                {
                    return;
                }
                foreach (LineSegment line in _varEditorArea.LineSegments)
                {
                    _varEditorArea.RemoveLineSinal(line.StartPoint, line.EndPoint);
                }
                _varEditorArea.LineSegments.Clear();
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        public void Undo()
        {
            try
            {
                _varEditorArea?.Undo();
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        public bool CanUndo()
        {
            return _varEditorArea?.CanUndo ?? false;
        }
        public void Redo()
        {
            try
            {
                _varEditorArea?.Redo();
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        public bool CanRedo()
        {
            return _varEditorArea?.CanRedo ?? false;
        }
        public void Paste()
        {
            try
            {
                _varEditorArea?.Paste();
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        public bool CanPaste()
        {
            return _varEditorArea?.CanPaste ?? false;
        }
        public void Copy()
        {
            try
            {
                _varEditorArea?.Copy();
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        public bool CanCopy()
        {
            return _varEditorArea?.CanCopy ?? false;
        }
        public void Cut()
        {
            try
            {
                _varEditorArea?.Cut();
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        public bool CanCut()
        {
            return _varEditorArea?.CanCut ?? false;
        }
        public bool HasFoucsControl()
        {
            return this.FocusSTEditor != null;
        }
        public bool IsModify()
        {
            return _isModify;
        }
        public void ClearUndoRedo()
        {
            _isModify = false;
        }
        public void ResetModifyFlag()
        {
            this._isModify = false;
        }
        public void SetModifyFlag(bool modify)
        {
            this._isModify = modify;
        }
        /// <summary>
        /// Ignored until the editor area exists. The zoom factor also scales MTWidth in
        /// EditorAddMonitorVar, but only for lexemes resolved after the change.
        /// </summary>
        public void SetScaleRatio(float fScaleRatio)
        {
            if(this._varEditorArea != null)
            {
                this._varEditorArea.ZoomFactor = fScaleRatio;
            }
        }

        public void UpdateSTConfig()
        {
            try
            {
                this._varEditorArea.UpdateHightLight();
                this._varEditorArea.IsReloadIntelligence = true;
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        /// <summary>
        /// Current line while the editor has focus, otherwise -1; STEditorColIndex follows the same
        /// rule for the column.
        /// </summary>
        public int STEditorRowIndex()
        {
            return this.FocusSTEditor?.CurrentLine ?? -1;
        }

        public int STEditorColIndex()
        {
            return this.FocusSTEditor?.CurrentColumn ?? -1;
        }
        public string SelectedText
        {
            get
            {
                return _varEditorArea?.edtCode?.SelectedText ?? string.Empty;
            }
        }
        /// <summary>
        /// Inserts at a line and column counted from 1, even when the view is read-only. A line or
        /// column below 1, or empty text, is ignored.
        /// </summary>
        public void InsertText(int line, int col, string text)
        {
            try
            {
                if (line < 1 || col < 1 || string.IsNullOrEmpty(text))
                {
                    return;
                }
                // Read-only is lifted only for the insert and then restored to its previous value.
                bool bLastReadOnlyStatus = this._varEditorArea.ReadOnly;
                this._varEditorArea.ReadOnly = false;
                _varEditorArea.InsertText(line, col, text);
                this._varEditorArea.ReadOnly = bLastReadOnlyStatus;
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        /// <summary>
        /// Converts a character offset in the parser's base stream into line and position through
        /// its parse point. Returns -1 for a negative offset, -2 when there is no parse point and 0
        /// otherwise; if an exception is logged it also returns 0 and nLine and nCol keep their
        /// incoming values.
        /// </summary>
        public int StreamPosConvertToLinePos(int nStreamPos, ref int nLine, ref int nCol)
        {
            try
            {
                if (nStreamPos < 0)
                {
                    return -1;
                }
                // The editor's Parser is cast to LexemParser to reach its BaseStream.
                IParsePoint point = (((LexemParser)_varEditorArea.Parser).BaseStream.GetParsePoint(nStreamPos));
                if (point == null)
                {
                    return -2;
                }
                nLine = point.Line;
                nCol = point.Position;
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
            return 0;
        }
        /// <summary>
        /// Replaces whole-word, case-insensitive matches of each dictionary key in one line,
        /// editing the editor line in place and keeping lineText in step. Returns -1 for an empty
        /// dictionary, a line below 1 or empty text, and 0 otherwise.
        /// </summary>
        public int ReplaceGlobalVar(Dictionary<string, string> dicVarModifys, int lineNumber, ref string lineText, bool reverse)
        {
            try
            {
                if (dicVarModifys.Count() == 0 || lineNumber < 1 || lineText.Length == 0)
                {
                    return -1;
                }
                //内部有细微差别，目前使用内部接口，UndoRedo失效
                _varEditorArea.ChangeCursor = true;
                foreach (KeyValuePair<string, string> kvp in dicVarModifys)
                {
                    // \b on both sides keeps a key from matching inside a longer identifier, and
                    // Regex.Escape makes any regex characters in the key literal.
                    string pattern = "\\b" + Regex.Escape(kvp.Key) + "\\b";
                    MatchCollection matchs = Regex.Matches(lineText, pattern, RegexOptions.IgnoreCase);
                    int offset = 0;
                    foreach (Match m in matchs)
                    {
                        // Match indexes count from 0 in lineText while editor columns count from
                        // 1, hence the +1; offset shifts each position by the length change of the
                        // earlier replacements on this line.
                        _varEditorArea.edtCode.TextDeleteInternal(lineNumber, m.Index + 1 + offset, lineNumber, m.Index + 1 + offset + kvp.Key.Length, false);
                        _varEditorArea.edtCode.TextInsertInternal(lineNumber, m.Index + 1 + offset, kvp.Value, false);
                        // Example: key a to abc in a+a matches at indexes 0 and 2. The first edit
                        // is at column 1 and raises offset to 2, so the second goes to column
                        // 2+1+2 = 5, where the second a now sits in abc+a.
                        offset += kvp.Value.Length - kvp.Key.Length;
                    }
                    // lineText is rewritten after each key, so later keys are matched against text
                    // that already holds earlier replacements and their indexes agree with the
                    // editor line.
                    lineText = Regex.Replace(lineText, pattern, kvp.Value, RegexOptions.IgnoreCase);
                }
                _varEditorArea.ChangeCursor = false;
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName ?? string.Empty, ex);
            }
            return 0;
        }
        /// <summary>
        /// Find or replace in the editor area. Returns -1 for an empty search text or for a replace
        /// with empty replacement text, 0 when a match was found or replaced, and -2 when nothing
        /// was found or an exception occurred.
        /// </summary>
        public int ReplaceSTText(string findText, string replaceText, bool declar, int preLineNumber, int preColNumber, bool replace, 
            bool caseSensitive, bool wholeWord, bool searchUp, bool findAll, List<SRResult> results)
        {
            FindNextResult ret = FindNextResult.NotFound;
            try
            {
                if (findText == null || findText.Length == 0 || (replace && (replaceText == null || replaceText == string.Empty)))
                {
                    return -1;
                }

                // Replace and Find receive the same search options and the same results list; only
                // Replace takes the replacement text.
                ret = replace ? 
                    _varEditorArea.Replace(this.ParentViewName, declar, findText, replaceText, caseSensitive, wholeWord, true, searchUp, findAll,
                    preLineNumber, preColNumber, results) : _varEditorArea.Find(ParentViewName, declar, findText, caseSensitive, wholeWord, true, searchUp, findAll,
                    preLineNumber, preColNumber, results);
                preLineNumber = preColNumber = -1;
                // A hit records the editor area in _curFoucsSTEditor, which GetCurPos requires.
                if(ret == FindNextResult.Found)
                {
                    _curFoucsSTEditor = _varEditorArea;
                }
                // After a replace, the changed text is pushed to the variable manager through
                // UpdateIntellisense.
                if(replace && ret == FindNextResult.Found)
                {
                    UpdateIntellisense();
                }

            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName ?? string.Empty, ex);
            }
            return ret == FindNextResult.Found ? 0 : -2;
        }
        /// <summary>
        /// Reports the real cursor position only when the editor area is recorded as the current
        /// target, returning 0; otherwise, or after a logged exception, it returns -1.
        /// </summary>
        public int GetCurPos(ref int lineNumber, ref int colNumber, bool next)
        {
            try
            {
                if(_curFoucsSTEditor == _varEditorArea)
                {
                    IParsePoint parsePoint = _varEditorArea.edtCode.GetRealCursorPosition();
                    lineNumber = parsePoint.Line;
                    colNumber = parsePoint.Position;
                    //如果选择了内容,需要特殊处理
                    string selText = _varEditorArea.edtCode.SelectedText;

                    // When next is false and text is selected, the column moves back by the
                    // selection length: cursor column 12 with 5 characters selected gives column
                    // 7.
                    if (!next && selText.Length != 0)
                    {
                        colNumber = colNumber - selText.Length;
                    }

                    return 0;
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName ?? string.Empty, ex);
            }
            return -1;
        }

        public void CloseBasePopup()
        {
            try
            {
                this._varEditorArea?.CloseIntellisense();
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        //当离开时，更新声明
        public void UpdateDeclare()
        {
            try
            {
                // Runs when the pointer leaves the editor. It sends the text only for a
                // declaration view whose text differs from PreDeclarText; the host is told first
                // through OnNotifyVarTextChange, and then the snapshot is updated.
                if (!this.IsDeclar)
                {
                    return;
                }
                if (this.PreDeclarText == this.TextCode)
                {
                    //没有更改
                    return;
                }
                this.OnNotifyVarTextChange?.Invoke(this.ParentViewPtr, true);
                ManageWrapper.sendSTDeclarToVarMgr(this.ParentViewName, this.TextCode);
                this.PreDeclarText = this.TextCode;
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        public void SetVarChange(bool bChange)
        {
            try
            {
                _varEditorArea.ReceiveVarChange(bChange);
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        /// <summary>
        /// An empty string returns early; otherwise the text goes to the host together with
        /// ParentViewPtr if a handler is set. The two jump methods below follow the same pattern.
        /// </summary>
        public void JumpFBInstanceView(string sSelectedText)
        {
            try
            {
                if (sSelectedText == string.Empty)
                {
                    return;
                }
                if (this.OnJumpFBInstanceView != null)
                {
                    this.OnJumpFBInstanceView(this.ParentViewPtr, sSelectedText);
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        /// <summary>
        /// 跳转到变量定义处
        /// </summary>
        /// <param name="sSelectedText"></param>
        public void JumpToVarLocation(string sSelectedText)
        {
            try
            {
                if (sSelectedText == String.Empty)
                {
                    return;
                }
                if (this.OnJumpToVarLocation != null)
                {
                    this.OnJumpToVarLocation(this.ParentViewPtr, sSelectedText);
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        /// <summary>
        /// 跳转到数据类型定义处
        /// </summary>
        /// <param name="sSelectedText"></param>
        public void JumpToDataTypeLocation(string sSelectedText)
        {
            try
            {
                if (sSelectedText == String.Empty)
                {
                    return;
                }
                if (this.OnJumpToDataTypeLocation != null)
                {
                    this.OnJumpToDataTypeLocation(this.ParentViewPtr, sSelectedText);
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        /// <summary>
        /// 根据变量名和数据类型，修改变量值
        /// </summary>
        /// <param name="dataType"></param>
        public void ModifyVarValue(string varName, string dataType, bool bCreate)
        {
            try
            {
                // A null or empty name or type is ignored; bCreate is passed to the host
                // unchanged.
                if (string.IsNullOrEmpty(varName) || string.IsNullOrEmpty(dataType))
                {
                    return;
                }
                if (this.OnModifyVarValue != null)
                {
                    this.OnModifyVarValue(this.ParentViewPtr, varName, dataType, bCreate);
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        /// <summary>
        /// Forwards one variable to the host's monitor view and does nothing when no handler is
        /// set; AddVarToMonitorForm ends here for every accepted variable.
        /// </summary>
        public void AddVarToMonitorView(string sVarName, string sDataType,int nReadCount,bool bRefFlag)
        {
            try
            {
                if (this.OnAddVarToMonitorView != null)
                {
                    this.OnAddVarToMonitorView(this.ParentViewPtr, sVarName, sDataType, nReadCount, bRefFlag);
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        public void ImportVariable()
        {
            try
            {
                this.OnImportVariable(this.ParentViewPtr);
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        public void ExportVariable()
        {
            try
            {
                this.OnExportVariable(this.ParentViewPtr);
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        /// <summary>
        /// Inserts at the caret of the editor area. Nothing happens for empty text, a missing,
        /// hidden or read-only editor, or a caret whose line or column is below 1.
        /// </summary>
        public void InsertTextToImplementCurPos(string insertText)
        {
            try
            {
                if (string.IsNullOrEmpty(insertText)
                    || this._varEditorArea == null
                    || !this._varEditorArea.Visible
                    || this._varEditorArea.ReadOnly)
                {
                    return;
                }
                Point curPoint = this._varEditorArea.CurrentPosition;
                if (this._varEditorArea.CurrentPosition.Y <= 0 || this._varEditorArea.CurrentPosition.X <= 0)
                {
                    return;
                }
                // CurrentPosition holds the column in X and the line in Y, so Y is passed first as
                // the line.
                this._varEditorArea.edtCode.TextInsertInternal(this._varEditorArea.CurrentPosition.Y, this._varEditorArea.CurrentPosition.X, insertText, true);
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }

        /// <summary>
        /// Shows the default cursor over a writable drop target and the no-entry cursor otherwise;
        /// the isValidDragPos call also moves the caret as a side effect.
        /// </summary>
        public void SetCursorPosOfDrag(int x, int y)
        {
            try
            {
                if (isValidDragPos(x, y))
                {
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    Cursor.Current = Cursors.No;
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        /// <summary>
        /// Uses the pointer location from Cursor.Position. Over the visible editor it focuses the
        /// code control, moves the caret under the pointer and returns true only when the editor is
        /// writable. Off the editor, when the editor is hidden or after a logged exception, it
        /// returns true.
        /// </summary>
        public bool isValidDragPos(int x, int y)
        {
            try
            {
                if (this._varEditorArea != null && this._varEditorArea.Visible)
                {
                    Point curPos = this._varEditorArea.PointToClient(Cursor.Position);
                    if (this._varEditorArea.ClientRectangle.Contains(curPos))
                    {
                        if (!this._varEditorArea.edtCode.Focused)
                        {
                            this._varEditorArea.edtCode.Focus();
                        }

                        this._varEditorArea.SetCursorPos(curPos);

                        return !this._varEditorArea.ReadOnly;
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
            return true;
        }

        /// <summary>
        /// Same steps as isValidDragPos, but each case that does not reach the editor returns false
        /// instead of true.
        /// </summary>
        public bool isValidInsertDragPos(int x, int y)
        {
            try
            {
                if (this._varEditorArea != null && this._varEditorArea.Visible)
                {
                    Point curPos = this._varEditorArea.PointToClient(Cursor.Position);
                    if (this._varEditorArea.ClientRectangle.Contains(curPos))
                    {
                        if (!this._varEditorArea.edtCode.Focused)
                        {
                            this._varEditorArea.edtCode.Focus();
                        }

                        this._varEditorArea.SetCursorPos(curPos);

                        return !this._varEditorArea.ReadOnly;
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
            return false;
        }

        /// <summary>
        /// Returns false when the view is read-only or has no editor area. It also returns false in
        /// online edit mode for a Program POU unless the native side reports that POU as newly
        /// created. Every other case, including a logged exception, returns true.
        /// </summary>
        public bool CanAutoDeclar()
        {
            try
            {
                if (this.ReadOnly || this._varEditorArea == null)
                {
                    return false;
                }
                if(this.EditMode == (int)E_EditMode.EditMode_Online && this.PouType==(int)EnumPouBlockType.Program && !ManageWrapper.IsNewCreatePouOfOnlineW(this.ParentViewName))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
            return true;
        }

        /// <summary>
        /// Exceptions thrown while the base class handles a message are logged here instead of
        /// leaving the message loop.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                this._logger.Log(Lanvaria.Logging.LogLevel.Error, this.ParentViewName??string.Empty, ex);
            }
        }
        /// <summary>
        /// Builds the monitor timer once. A WinForms timer raises Tick on the UI thread, so
        /// EditorReadMonitorVar can use the editor directly; 100 ms is the refresh interval.
        /// </summary>
        private void CreateMonitorTimmer()
        {
            if (_refreshTimer != null)
            {
                return;
            }
            _refreshTimer = new System.Windows.Forms.Timer();
            _refreshTimer.Interval = 100;
            _refreshTimer.Tick += async (sender, e) => {
                await this.EditorReadMonitorVar();
            };

        }
        /// <summary>
        /// One monitor refresh. It pauses reads while the frame is hidden and rebuilds the variable
        /// table after edits. EditorAddMonitorVar then resolves and registers visible variables,
        /// and finally each visible monitored lexeme is read and only changed values are repainted.
        /// unsafe is needed for FrameWndPtr.ToPointer.
        /// </summary>
        private async unsafe System.Threading.Tasks.Task EditorReadMonitorVar()
        {
            // A tick that arrives after the timer was stopped, or in a declaration view, does
            // nothing.
            if (this.IsDeclar || !_refreshTimer.Enabled)
            {
                return;
            }
            // While the frame is hidden, the read list for ParentViewTitle is cleared once and
            // every tick returns early.
            if (!ManageWrapper.isVisibleOfFrame(FrameWndPtr.ToPointer()))
            {
                if (!_clearReadVar)
                {
                    _clearReadVar = true;
                    ManageWrapper.clearReadVariables(ParentViewTitle);
                }
                return;
            }
            _clearReadVar = false;
            // _reloadMonitorData is set by STEditTextChanged and consumed here, so all edits made
            // between two ticks cause one rebuild.
            if (_reloadMonitorData)
            {
                _reloadMonitorData = false;
                STMonitorInitData(TextCode);
            }
            // The flag is read and cleared inside one lock, so a background task that finishes
            // meanwhile either has its signal consumed now or keeps it for the next tick.
            lock (_reloadAddMonitorVarLock)
            {
                EditorAddMonitorVar(_reloadAddMonitorVar);
                _reloadAddMonitorVar = false;
            }

            if (_varEditorArea != null)
            {
                // AutoScrollPosition is negative when scrolled, so its absolute value plus one
                // locates the first visible line and shifts drawRect into document coordinates.
                int nTopLine = Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.Y) + 1;
                int nLeftCol = Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.X) + 1;
                Rectangle drawRect = _varEditorArea.edtCode.ClientRectangle;
                // Width loses TextDrawOffset so that drawRect covers only the text part of the
                // control.
                drawRect.Width = drawRect.Width - _varEditorArea.edtCode.TextDrawOffset;
                drawRect.Offset(nLeftCol, nTopLine);
                // nRightOffset and nBottomOffset turn document coordinates back into client
                // coordinates for Invalidate.
                int nRightOffset = _varEditorArea.edtCode.TextDrawOffset - Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.X);
                int nBottomOffset = -Math.Abs(_varEditorArea.edtCode.AutoScrollPosition.Y);
                RenderedLine line = _varEditorArea.edtCode.GetLineByY(nTopLine) as RenderedLine;
                while (line != null && line.Y < drawRect.Bottom)
                {
                    foreach (Lexem lexem in line.LineLexems)
                    {
                        IRenderedLexem renderedLexem = lexem as IRenderedLexem;
                        // Lexemes lying wholly left or right of the visible text width are
                        // skipped.
                        if (renderedLexem == null || renderedLexem.XOffset > drawRect.Right || renderedLexem.XOffset + renderedLexem.Width < drawRect.Left)
                        {
                            continue;
                        }
                        // Only lexemes that EditorAddMonitorVar resolved to a variable name and a
                        // data type are read.
                        if (renderedLexem.VarName == null || renderedLexem.DataType == null || string.IsNullOrWhiteSpace(renderedLexem.VarName) || string.IsNullOrWhiteSpace(renderedLexem.DataType))
                        {
                            continue;
                        }
                        string nowVal = this.ReadVariableValueAsync(renderedLexem.VarName, renderedLexem.DataType, renderedLexem.JinZhi,false);
                        // An equal string means the value is already on screen, so no repaint is
                        // needed.
                        if (nowVal.Equals(renderedLexem.MTText))
                        {
                            //值未改变，不用刷新
                            continue;
                        }
                        else
                        {
                            renderedLexem.MTText = nowVal;
                            // Only the strip after the lexeme text is repainted: it starts one
                            // pixel before the text end, spans MTWidth plus two pixels and covers
                            // the line height.
                            _varEditorArea.edtCode.Invalidate(new Rectangle((int)(renderedLexem.XOffset + nRightOffset + renderedLexem.Width - 1), (int)(line.Y + nBottomOffset), (int)(renderedLexem.MTWidth + 2), (int)line.Height));
                        }
                    }
                    line = _varEditorArea.edtCode.GetNextPreRenderedLine(line) as RenderedLine;
                }
            }
        }
        /// <summary>
        /// Matches visible lexemes to entries of _dicImplementVarInfo, stores the variable data on
        /// each lexeme, registers monitored variables for reading and drops the layout of lines
        /// whose spacing changed. With bReGetVarName true each visible lexeme is looked up again.
        /// Otherwise lexemes marked with a negative ReadCount are skipped, and lexemes that already
        /// have a name are only checked against the table.
        /// </summary>
        private void EditorAddMonitorVar(bool bReGetVarName)
        {
            if (!_refreshTimer.Enabled)
            {
                return;
            }
            if (this._varEditorArea != null)
            {
                int nTopLine = Math.Abs(this._varEditorArea.edtCode.AutoScrollPosition.Y) + 1;
                int nLeftCol = Math.Abs(this._varEditorArea.edtCode.AutoScrollPosition.X) + 1;
                Rectangle drawRect = this._varEditorArea.edtCode.ClientRectangle;
                drawRect.Width = drawRect.Width - this._varEditorArea.edtCode.TextDrawOffset;
                drawRect.Offset(nLeftCol, nTopLine);
                // Physical line number of the rendered line being processed, which differs from
                // the rendered position when regions are collapsed; it forms the line part of the
                // dictionary key.
                int nCompLineNum = 1;
                RenderedLine rdFirstLine = this._varEditorArea.edtCode.GetLineByY(0) as RenderedLine;
                RenderedLine rederedLine = this._varEditorArea.edtCode.GetLineByY(nTopLine) as RenderedLine;
                while (rdFirstLine != null && rederedLine != null && rdFirstLine.LineIndex < rederedLine.LineIndex)
                {
                    foreach (Lexem lexem in rdFirstLine.LineLexems)
                    {
                        IRenderedLexem renderedLexem = lexem as IRenderedLexem;
                        if (renderedLexem != null)
                        {
                            // Only a collapsed region whose end line is more than one line past
                            // its start adds its span, and the rest of that line's lexemes is not
                            // examined.
                            if (renderedLexem.Collapser != null
                            && renderedLexem.Collapser.Collapsed
                            && renderedLexem.Collapser.Start != null
                            && renderedLexem.Collapser.End != null
                            && renderedLexem.Collapser.End.Line - renderedLexem.Collapser.Start.Line > 1)
                            {
                                nCompLineNum += renderedLexem.Collapser.End.Line - renderedLexem.Collapser.Start.Line;
                                break;
                            }
                        }

                    }
                    nCompLineNum += 1;
                    rdFirstLine = this._varEditorArea.edtCode.GetNextPreRenderedLine(rdFirstLine) as RenderedLine;
                }
                // Set whenever a line's layout is dropped, so the control is repainted once after
                // the loop.
                bool isNeedReDrawGlyph = false;
                while (rederedLine != null && rederedLine.Y < drawRect.Bottom)
                {
                    // Expected X offset of the next lexeme: the sum of Width plus MTWidth over the
                    // lexemes before it on this line, starting from 0.
                    float lineConstOffset = 0;
                    foreach (Lexem lexem in rederedLine.LineLexems)
                    {
                        IRenderedLexem renderedLexem = lexem as IRenderedLexem;
                        if (renderedLexem == null)
                        {
                            continue;
                        }
                        //搜索主行范围
                        if (renderedLexem.XOffset > drawRect.Right || renderedLexem.XOffset + renderedLexem.Width < drawRect.Left)
                        {
                            // Off-screen lexemes still add their widths so that the expected
                            // offsets of later lexemes stay correct.
                            lineConstOffset += renderedLexem.Width + renderedLexem.MTWidth;
                            continue;
                        }
                        // A collapsed region adds its span to the physical line counter and ends
                        // processing of this line.
                        if (renderedLexem.Collapser != null
                            && renderedLexem.Collapser.Collapsed
                            && renderedLexem.Collapser.Start != null
                            && renderedLexem.Collapser.End != null
                            && renderedLexem.Collapser.End.Line - renderedLexem.Collapser.Start.Line > 1)
                        {
                            nCompLineNum += renderedLexem.Collapser.End.Line - renderedLexem.Collapser.Start.Line;
                            break;
                        }
                        // A negative ReadCount marks a lexeme already found not to be a monitored
                        // variable. Without a reload it is skipped, but a mismatch between its
                        // XOffset and the expected offset still forces a relayout.
                        if (!bReGetVarName && (renderedLexem.ReadCount < 0))
                        {
                            // object.Equals on two boxed floats compares their values exactly.
                            if (!object.Equals(lineConstOffset, renderedLexem.XOffset))
                            {
                                rederedLine.DropMeasureInfo();
                                isNeedReDrawGlyph = true;
                            }
                            //是没有监控界面资格的变量
                            lineConstOffset += renderedLexem.Width + renderedLexem.MTWidth;
                            continue;
                        }
                        if (!string.IsNullOrEmpty(renderedLexem.VarName))
                        {
                            //与继续处理的变量不同，需要重新读取，并添加到监控界面
                            string sLineConstKey = string.Format("{0}_{1}", nCompLineNum, renderedLexem.Column + renderedLexem.Text.Length);
                            bool bContain = false;
                            lock (this._dicImplementinstanceLock)
                            {
                                bContain = this._dicImplementVarInfo.ContainsKey(sLineConstKey);
                            }

                            // A lexeme whose key is no longer in the table has its monitor data
                            // wiped, is marked -1 and triggers a relayout, so its inline value
                            // disappears.
                            if (!bContain)
                            {
                                renderedLexem.ReadCount = -1;
                                renderedLexem.VarName = string.Empty;
                                renderedLexem.VarShowName = string.Empty;
                                renderedLexem.DataType = string.Empty;
                                renderedLexem.JinZhi = 0;
                                renderedLexem.MTText = string.Empty;
                                renderedLexem.MTWidth = 0;
                                rederedLine.DropMeasureInfo();
                                isNeedReDrawGlyph = true;
                                lineConstOffset += renderedLexem.Width + renderedLexem.MTWidth;
                                continue;
                            }
                        }

                        // Lexemes are looked up again on a reload, or when they have no variable
                        // name yet, as after FreshLexemSize.
                        if (bReGetVarName || string.IsNullOrEmpty(renderedLexem.VarName))
                        {
                            //判断之前计算好的数据是否是当前行中的数据
                            string sLineConstKey = string.Format("{0}_{1}", nCompLineNum, renderedLexem.Column + renderedLexem.Text.Length);
                            ManagedVariableInfo varInfo = null;
                            bool bContain = false;
                            lock (this._dicImplementinstanceLock)
                            {
                                bContain = this._dicImplementVarInfo.ContainsKey(sLineConstKey);
                                if (bContain)
                                {
                                    varInfo = this._dicImplementVarInfo[sLineConstKey];
                                }
                            }

                            // Without a table entry the lexeme gets ReadCount -1, so later ticks
                            // without a reload skip it.
                            if (!bContain)
                            {
                                renderedLexem.ReadCount = -1;
                                lineConstOffset += renderedLexem.Width + renderedLexem.MTWidth;
                                continue;
                            }
                            // The alias full name becomes VarName, the identifier used by the read
                            // and register calls, while VarShowName keeps the display form.
                            renderedLexem.VarName = varInfo.FullNameAlias;
                            renderedLexem.VarShowName = varInfo.FullNameShow;
                            renderedLexem.DataType = varInfo.DataType;
                            renderedLexem.ReadCount = varInfo.ReadCount;
                            renderedLexem.JinZhi = varInfo.JinZhi;
                            // Space reserved for the inline value depends on the data type, the
                            // screen DPI and the current zoom factor.
                            renderedLexem.MTWidth = GetMTWidthOfDataType(varInfo.DataType) * this._varEditorArea.ZoomFactor;
                            rederedLine.DropMeasureInfo();
                            isNeedReDrawGlyph = true;
                        }
                        else
                        {
                            // An already resolved lexeme forces a relayout only when its position
                            // no longer matches the expected offset.
                            if (!object.Equals(lineConstOffset, renderedLexem.XOffset))
                            {
                                rederedLine.DropMeasureInfo();
                                isNeedReDrawGlyph = true;
                            }
                        }
                        lineConstOffset += renderedLexem.Width + renderedLexem.MTWidth;
                        // Lexemes without a usable name or type are not registered for reading.
                        if (renderedLexem.VarName == null || renderedLexem.DataType == null || string.IsNullOrWhiteSpace(renderedLexem.VarName) || string.IsNullOrWhiteSpace(renderedLexem.DataType))
                        {
                            continue;
                        }
                        // Data types containing an opening parenthesis are not registered for
                        // reading.
                        if (renderedLexem.DataType.Contains("("))
                        {
                            continue;
                        }
                        // The element count passed is the lexeme's ReadCount, with 0 or less
                        // raised to 1.
                        this.AddVariableAsync(renderedLexem.VarName, renderedLexem.DataType, renderedLexem.ReadCount <= 0 ? 1 : renderedLexem.ReadCount, false);
                    }
                    rederedLine = this._varEditorArea.edtCode.GetNextPreRenderedLine(rederedLine) as RenderedLine;
                    nCompLineNum += 1;
                }
                // The whole code area is repainted once, and the cursor manager is updated after
                // the layout change.
                if (isNeedReDrawGlyph)
                {
                    this._varEditorArea.edtCode.Invalidate();
                    this._varEditorArea.edtCode.m_CursorManager.Update();
                }
            }
        }
        //根据数据类型获取占有的最大空间
        private int GetMTWidthOfDataType(string dataType)
        {
            // Maps a data type name, compared case-sensitively, to a width at 96 DPI for the
            // inline value. Unknown types get 0, and names starting with POINTER get 135. The
            // result is scaled by screen DPI: INT at 144 DPI gives 55 * 1.5 = 82.5, truncated to
            // 82.
            int nNum = 0;
            switch (dataType)
            {
                case "BOOL":
                case "UINT":
                case "WORD":
                    nNum = 50;
                    break;
                case "BYTE":
                case "USINT":
                    nNum = 35;
                    break;
                case "SINT":
                    nNum = 40;
                    break;
                case "INT":
                    nNum = 55;
                    break;
                case "UDINT":
                case "DWORD":
                    nNum = 85;
                    break;
                case "DINT":
                    nNum = 90;
                    break;
                case "LINT":
                case "LWORD":
                    nNum = 150;
                    break;
                case "REAL":
                    nNum = 100;
                    break;
                case "LREAL":
                    nNum = 175;
                    break;
                case "TIME":
                    nNum = 160;
                    break;
                case "DATE_AND_TIME":
                    nNum = 140;
                    break;
                case "TIME_OF_DAY":
                    nNum = 120;
                    break;
                case "DATE":
                    nNum = 105;
                    break;
                case "LTIME":
                    nNum = 250;
                    break;
                case "STRING":
                    nNum = 250;
                    break;
                case "HANDLE":
                    nNum = 135;
                    break;
                default:
                    if (dataType.StartsWith("POINTER"))
                    {
                        nNum = 135;
                    }
                    break;
            }
            // Truncation to int happens here, before EditorAddMonitorVar multiplies by ZoomFactor.
            return (int)(nNum * (GetDeviceDpi() / 96.0));
        }
        /// <summary>
        /// Reads the horizontal DPI from a device context for the whole screen, obtained through a
        /// zero window handle; the context is released in finally even if GetDeviceCaps throws.
        /// </summary>
        private int GetDeviceDpi()
        {
            //使用 Graphics 来获取设备的 DPI
            int dpi = 96; // 默认值
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                IntPtr hdc = g.GetHdc();
                try
                {
                    dpi = GetDeviceCaps(hdc, LOGPIXELSX); // 水平 DPI
                }
                finally
                {
                    g.ReleaseHdc(hdc);
                }
            }

            return dpi;
        }
        //*******************-----------------初始数据（全局变量或声明）区域------------------------*******************
        private void STInitControlPage()
        {
            // Creates the editor area and subscribes to its line changes, variable selection for
            // monitoring, mouse clicks and mouse leave.
            this._varEditorArea = new StEditor();
            this._varEditorArea.LineChanged += new TextChangedEventHandler(this.STEditTextChanged);
            this._varEditorArea.OnVarSelected += new VarSelectedDelegate(this.AddVarToMonitorForm);
            this._varEditorArea.MouseClick += new MouseEventHandler(this.STEditClick);
            this._varEditorArea.MouseLeave += new EventHandler(this.DeclearEditLeave);
            // Links OnHwndAvailable to the editor area, so PassHandleToEditorArea reaches it.
            this.OnHwndAvailable += new HandleHwndDelegate(this._varEditorArea.SetHandleHwnd);
        }

        private void STEditorControl_Load(object sender, EventArgs e)
        {
            // StLexer is initialised before the editor area is added to the control and shown.
            StLexer.Init();

            this.SuspendLayout();
            this.Controls.Add(this._varEditorArea);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Mouse-leave handler: in a declaration view it calls UpdateDeclare, which sends the text
        /// only if it changed.
        /// </summary>
        private void DeclearEditLeave(object sender, EventArgs e)
        {
            //离开更新声明
            if (!IsDeclar)
            {
                return;
            }
            UpdateDeclare();
        }

        /// <summary>
        /// Runs for each line change the editor area reports, and is ignored while ListenSTChange
        /// is false, as during a TextCode assignment.
        /// </summary>
        private void STEditTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!this.ListenSTChange)
            {
                return;
            }
            // Marks the variable table stale for the next monitor tick, sets the dirty flag and
            // reports it to the host.
            this._reloadMonitorData = true;
            this._isModify = true;
            this.OnSetDocumentModifyStatus?.Invoke(this.ParentViewPtr, this._isModify);
            if (!IsDeclar)
            {

                // In an implementation view, inserted text that starts with a newline triggers
                // auto-declaration, except while undo or redo is replaying changes.
                if (sender == _varEditorArea && e.Text.StartsWith("\n") && _varEditorArea.edtCode.UndoRedoIng == false)
                {
                    _varEditorArea.TriggerAutoDeclaration(sender, e);
                }
            }
        }
        /// <summary>
        /// Records the editor area that raised the event as the target for GetCurPos.
        /// </summary>
        private void STEditFocus(object sender, EventArgs e)
        {
            if (sender is StEditor)
            {
                this._curFoucsSTEditor = sender as StEditor;
            }
        }

        /// <summary>
        /// Tells the host that this view was clicked and whether it is the declaration part.
        /// </summary>
        private void STEditClick(object sender, MouseEventArgs e)
        {
            if (sender is StEditor)
            {
                if (this.OnClickView != null)
                {
                    this.OnClickView(this.ParentViewPtr, this.IsDeclar);
                }
            }
        }

        /// <summary>
        /// Re-matches visible lexemes after scrolling without forcing a full lookup.
        /// </summary>
        private void STEditorScrollEventHandler(object sender, ScrollEventArgs e)
        {
            this.EditorAddMonitorVar(false);
        }
        //获取变量的全局变量名包路径
        private void GetFullVarName(List<ManagedVariableInfo> listVarInfo)
        {
            // Fills FullName, FullNameShow and FullNameAlias for each variable. Names whose root
            // appears among the variables returned for the project part get the instance name or
            // alias prepended; the others keep their plain name. An empty list or a failed global
            // lookup returns without changes.
            if (listVarInfo.Count == 0)
            {
                return;
            }
            List<ManagedVariableInfo> listGlobalVarSet = new List<ManagedVariableInfo>();
            string sProName = this.ParentViewName;
            // The project part is ParentViewName up to its first dot, or the whole name when it
            // has no dot.
            int nPos = sProName.IndexOf('.');
            if (nPos >= 0)
            {
                sProName = sProName.Substring(0, nPos);
            }
            if (ManageWrapper.getVarListByType(string.Empty, sProName, listGlobalVarSet) < 0)
            {
                return;
            }
            // Lowercased names make the root-name match case-insensitive.
            HashSet<string> varCollect = new HashSet<string>();
            foreach (ManagedVariableInfo info in listGlobalVarSet)
            {
                varCollect.Add(info.Name.ToLower());
            }
            // Instance name and alias fall back to the view name and the view alias when they are
            // empty.
            string sInstanceNameAlias = string.IsNullOrEmpty(this.InstanceNameAlias) ? this.ParentViewNameAlias : this.InstanceNameAlias;
            string sInstanceName = (this.InstanceName == null || this.InstanceName.Length == 0)
                ? this.ParentViewName : this.InstanceName;
            for (int i = 0; i < listVarInfo.Count; i++)
            {
                string sBeginVarName = listVarInfo[i].Name;
                // The root name is cut at the first dot, then at the first bracket, then at the
                // first caret: Motor[2].Speed gives Motor[2], then Motor.
                sBeginVarName = sBeginVarName.Substring(0, sBeginVarName.IndexOf('.') < 0 ? sBeginVarName.Length : sBeginVarName.IndexOf('.'));
                sBeginVarName = sBeginVarName.Substring(0, sBeginVarName.IndexOf('[') < 0 ? sBeginVarName.Length : sBeginVarName.IndexOf('['));
                sBeginVarName = sBeginVarName.Substring(0, sBeginVarName.IndexOf('^') < 0 ? sBeginVarName.Length : sBeginVarName.IndexOf('^'));
                listVarInfo[i].FullName = listVarInfo[i].Name;
                listVarInfo[i].FullNameAlias = listVarInfo[i].Name;
                string sVarNameKey = sBeginVarName.ToLower();
                // With instance Main and a matching root, the name x.y is shown as Main.x.y.
                listVarInfo[i].FullNameShow = varCollect.Contains(sVarNameKey) ? sInstanceName + "." + listVarInfo[i].Name : listVarInfo[i].Name;
                // The native call may rewrite the alias name in place before the alias prefix is
                // added.
                ManageWrapper.getFullVarNameOfArray(sProName, sInstanceNameAlias, ref listVarInfo[i].FullNameAlias);
                listVarInfo[i].FullNameAlias = varCollect.Contains(sVarNameKey) ? (sInstanceNameAlias + "." + listVarInfo[i].FullNameAlias) : listVarInfo[i].FullNameAlias;
            }
        }
        //设置界面实例信息
        private Dictionary<string, ManagedVariableInfo> _dicImplementVarInfo = new Dictionary<string, ManagedVariableInfo>();
        /// <summary>
        /// Guards _dicImplementVarInfo, which the background task of STMonitorInitData writes and
        /// EditorAddMonitorVar reads on the UI thread.
        /// </summary>
        private readonly object _dicImplementinstanceLock = new Object();
        /// <summary>
        /// Replaces the whole table under the lock, keyed line_column from each variable's end
        /// position, and needs the editor area to exist. Dictionary.Add throws on a repeated end
        /// position, which stops the fill at that entry.
        /// </summary>
        private void SetImplementVarInfo(List<ManagedVariableInfo> listVarInfo)
        {
            if (this._varEditorArea == null)
            {
                return;
            }
            lock (_dicImplementinstanceLock)
            {
                this._dicImplementVarInfo.Clear();
                foreach (ManagedVariableInfo varInfo in listVarInfo)
                {
                    this._dicImplementVarInfo.Add(string.Format("{0}_{1}", varInfo.EndLineNumber, varInfo.EndColNumber), varInfo);
                }
            }
        }
        //清空之前数据，强制刷新界面实例数据
        private void FreshLexemSize()
        {
            // Walks every rendered line from the top, wipes the monitor fields of each lexeme and
            // drops each line's layout, then repaints, so no inline values remain.
            if (_varEditorArea != null)
            {
                RenderedLine rdFirstLine = this._varEditorArea.edtCode.GetLineByY(0) as RenderedLine;
                while (rdFirstLine != null)
                {
                    foreach (Lexem lexem in rdFirstLine.LineLexems)
                    {
                        IRenderedLexem renderedLexem = lexem as IRenderedLexem;
                        if (renderedLexem == null)
                        {
                            continue;
                        }
                        renderedLexem.VarName = string.Empty;
                        renderedLexem.VarShowName = string.Empty;
                        renderedLexem.DataType = string.Empty;
                        // ReadCount 0, unlike -1, keeps the lexeme eligible on the next
                        // EditorAddMonitorVar, because its empty name sends it down the lookup
                        // path.
                        renderedLexem.ReadCount = 0;
                        renderedLexem.JinZhi = 0;
                        renderedLexem.MTText = string.Empty;
                        renderedLexem.MTWidth = 0;
                    }
                    rdFirstLine.DropMeasureInfo();
                    rdFirstLine = this._varEditorArea.edtCode.GetNextPreRenderedLine(rdFirstLine) as RenderedLine;
                }
                this._varEditorArea.edtCode.Invalidate();
                this._varEditorArea.edtCode.m_CursorManager.Update();
            }
        }
        /// <summary>
        /// 是否添加实时变量
        /// </summary>
        /// <param name="sCode">当前代码体</param>
        /// <param name="nBlockIndex">当前代码块中的索引</param>
        /// <returns></returns>
        private bool IsInsertVar(string sCode, int nBlockIndex)
        {
            // Decides whether a live variable may be inserted at nBlockIndex. nRemainLen counts
            // the characters after the index, and fewer than 6 gives false.
            int nRemainLen = sCode.Length - nBlockIndex - 1;
            if (nRemainLen < 6)
            {
                return false;
            }
            string sLastChar = string.Empty;
            // sNextChar is the character at the index itself and sLastChar the one four places
            // earlier; an underscore in either gives false.
            string sNextChar = sCode.Substring(nBlockIndex, 1);
            if (nBlockIndex > 3)
            {
                sLastChar = sCode.Substring(nBlockIndex - 4, 1);
            }
            if (sNextChar.Equals("_") || sLastChar.Equals("_"))
            {
                return false;
            }
            // Declaration keywords right after the index, compared case-sensitively, give false,
            // and the length checks keep Substring in range. Example: in VAR RETAIN with index 3,
            // 6 characters remain and the 6 after the space read RETAIN, so the result is false.
            if (sCode.Substring(nBlockIndex + 1, 6).Equals("RETAIN"))
            {
                return false;
            }
            if ((nRemainLen >= 8) && sCode.Substring(nBlockIndex + 1, 8).Equals("CONSTANT"))
            {
                return false;
            }
            if ((nRemainLen >= 10) && sCode.Substring(nBlockIndex + 1, 10).Equals("PERSISTENT"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disposes the designer components container, which owns imageList3, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: loads imageList3 from resources and names its 20 images by index, and
        /// hooks the Load handler that adds the editor area. LoadConfig hands this list to the
        /// editor area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(STEditor));
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "Default");
            this.imageList3.Images.SetKeyName(1, "varLocal");
            this.imageList3.Images.SetKeyName(2, "varGlobal");
            this.imageList3.Images.SetKeyName(3, "keyword");
            this.imageList3.Images.SetKeyName(4, "Struct");
            this.imageList3.Images.SetKeyName(5, "Union");
            this.imageList3.Images.SetKeyName(6, "FC");
            this.imageList3.Images.SetKeyName(7, "FB");
            this.imageList3.Images.SetKeyName(8, "EditUndo.ico");
            this.imageList3.Images.SetKeyName(9, "EditRedo.ico");
            this.imageList3.Images.SetKeyName(10, "EditCut.ico");
            this.imageList3.Images.SetKeyName(11, "EditCopy.ico");
            this.imageList3.Images.SetKeyName(12, "EditPaste.ico");
            this.imageList3.Images.SetKeyName(13, "EditDelete.ico");
            this.imageList3.Images.SetKeyName(14, "SelectionAll");
            this.imageList3.Images.SetKeyName(15, "ExpandAll");
            this.imageList3.Images.SetKeyName(16, "Collapse");
            this.imageList3.Images.SetKeyName(17, "Comment");
            this.imageList3.Images.SetKeyName(18, "Uncomment");
            this.imageList3.Images.SetKeyName(19, "Instruct");
            // 
            // STEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "STEditor";
            this.Size = new System.Drawing.Size(800, 450);
            this.Load += new System.EventHandler(this.STEditorControl_Load);
            this.ResumeLayout(false);
        }
    }
}
