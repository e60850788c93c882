/*
 * Hosts an ST code editor built on EditControl: it sets the editor's look and behaviour, keeps
 * syntax-highlight lexems and the autocomplete list filled from PlcBridge lookups for the view
 * held in _parentViewName, and serves comment toggling, regex find and replace, and variable
 * tooltips. InitializeComponent runs from the constructor, copies Language.Lexems into a baseline
 * list and captures the current SynchronizationContext. InitConfig must then supply the view name
 * and mode before highlighting and autocomplete can load anything. Highlight lexems are rebuilt
 * inside Task.Run from the baseline plus bridge entries, and the finished list is swapped into
 * Language.Lexems through the captured context. Autocomplete items are rebuilt when the list
 * opens, templates are expanded on insertion with '^' marking the caret target, and the close
 * handler moves the caret there; while monitoring, clicks and tooltips hit-test a value area drawn
 * after variable lexems and forward to the parent STEditorControl.
 */
using PLCWinForm.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lanvaria.Drawing;
using Lanvaria.Windows.Forms;
using Lanvaria.Windows.Forms.Edit;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;
using Lanvaria.Windows.Forms.Edit.Implementation.IO;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Implementation.Language;
using Lanvaria.Windows.Forms.Edit.Interfaces;
using Lanvaria.Windows.Forms.Edit.Utils;

namespace PLCWinForm.STEditor
{
    public partial class StEditor : EditControl
    {
        /// <summary>
        /// Raised by VarSelectedToMonitor with the variable name, an empty string, 1 and false; a
        /// null delegate means no subscriber, and the call is then skipped.
        /// </summary>
        public VarSelectedDelegate OnVarSelected;

        #region 成员
        /// <summary>
        /// Key passed to every PlcBridge lookup; while it is null, both highlight loaders return -1
        /// and the non-declaration branch of the list fill adds no bridge items.
        /// </summary>
        private string _parentViewName;
        /// <summary>
        /// Dotted prefix built by VarHasPoint, for example "x.ab.", and passed to
        /// getAutoCompleteInfo to fetch member items.
        /// </summary>
        private string _nestedType;
        /// <summary>
        /// Caret target computed during template insertion from the '^' marker;
        /// StContextChoiceClose moves the caret here when a cursor change is pending.
        /// </summary>
        private Point _currentPoint;
        /// <summary>
        /// Caret position at the last list rebuild; StContextChoiceUpdate closes the list when the
        /// caret sits one column left of it on the same line.
        /// </summary>
        private Point _autoCrrPoint;
        /// <summary>
        /// Mode flag set by InitConfig. When true, the Up template table, the per-POU keyword sets
        /// and bridge lookups with a true flag are used; when false, the Down table and member
        /// lookups are used, and ids 1 to 8 are trimmed from the baseline lexems.
        /// </summary>
        private bool _bPosition;
        /// <summary>
        /// Images copied into the autocomplete image set by LoadAutoImage; the keys looked up later
        /// are "keyword", "Default" and each item's DataType.
        /// </summary>
        private ImageList _imageList;
        /// <summary>
        /// Set while a template insertion or a paste is in progress; the close handler then
        /// restores the caret to _currentPoint and selects the word before it, and clears this flag
        /// afterwards.
        /// </summary>
        private bool _isChangeCursor;
        /// <summary>
        /// Forces the next list open to rebuild its items; starts true and is cleared by that
        /// rebuild.
        /// </summary>
        private bool _bReload;
        /// <summary>
        /// A second rebuild trigger, set by ReceiveVarChange and by dotted member access, and
        /// cleared when the list is rebuilt.
        /// </summary>
        private bool _bVarChange;
        /// <summary>
        /// Mirrors the base CanMonitor through IsMonitor; it gates value-area hit tests, value
        /// tooltips and the monitoring menu items.
        /// </summary>
        private bool _bCanMonitor;
        /// <summary>
        /// Set by VarHasPoint when the caret follows a dotted access, and consumed by the next list
        /// open.
        /// </summary>
        private bool _bHasPoint;
        /// <summary>
        /// Holds a PouTypeFrame value; it picks which lexem ids are trimmed, which keyword set is
        /// listed and whether the STRUCT and UNION templates expand.
        /// </summary>
        private int _pouType;
        private int _tabIndex;
        private int _lastLineId;
        private bool _intellisenseOpen;
        /// <summary>
        /// Settings file next to the executable; InitializeComponent opens it before applying the
        /// "ST" configuration.
        /// </summary>
        private readonly string _configFile = $"{Path.GetDirectoryName(Application.ExecutablePath)}\\config.xml";
        private Point _oldCursorPosition;
        private string _lastLineText;
        /// <summary>
        /// Window handle handed to the variable-declaration dialog when that dialog is first
        /// created.
        /// </summary>
        private IntPtr _tableHandle;
        /// <summary>
        /// Nearest STEditorControl ancestor, looked up once in InitConfig; until then it is null,
        /// and the parent callbacks that use a null check do nothing.
        /// </summary>
        private Control _parentForm;
        /// <summary>
        /// Bridge list from the last custom-highlight rebuild; a new list equal to it, item by
        /// item, makes LoadCustomHightLight return -2 without rebuilding.
        /// </summary>
        private List<PlcBridge.ManagedAutoCompeleteInfo> _listCompeleteInfo;
        /// <summary>
        /// Baseline lexem set: Language.Lexems copied at construction, trimmed by ProcessViewLexems
        /// and extended by LoadInnerHightLight. Each custom rebuild starts from a fresh copy of it,
        /// so custom entries never pile up here.
        /// </summary>
        private ArrayList _listInitLexems;
        /// <summary>
        /// Line ranges underlined by SetLineSignal, in call order; RemoveLineSinal does not take
        /// entries out.
        /// </summary>
        private List<LineSegment> _lineSegments;
        /// <summary>
        /// The zoom label, button and menu are created in InitializeComponent and laid out and
        /// filled by ZoomInit.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl _zoomRate;
        private DevExpress.XtraEditors.SimpleButton _btnZoom;
        private ContextMenuStrip _factorMenu;
        /// <summary>
        /// Variable-declaration dialog, created on first use by CreateVar or TriggerAutoDeclaration
        /// and reused afterwards with its grid bound to _varDefineData.
        /// </summary>
        private StAutoVarCreatorcs _autoCreator;
        /// <summary>
        /// Seven string columns set up by InitVarDefineDataTable; TriggerAutoDeclaration clears and
        /// refills it before showing the dialog.
        /// </summary>
        private DataTable _varDefineData;
        /// <summary>
        /// Context captured at the end of InitializeComponent; lexem swaps and cache resets are
        /// posted to it. When it is null, LoadCustomHightLight applies lexems inline and the posted
        /// cache resets are skipped.
        /// </summary>
        private SynchronizationContext context;
        #endregion

        /// <summary>
        /// Values compared against _pouType; keyword sets are also matched by parsing their SetId
        /// to the same integer.
        /// </summary>
        public enum PouTypeFrame
        {
            PLC_FRAME_PROGRAM = 0x01,
            PLC_FRAME_FB = 0x08,
            PLC_FRAME_FC = 0x09,
            PLC_FRAME_CUSTOM_ST = 0x0A,
            PLC_FRAME_CUSTOM_UN = 0x0B
        }

        /// <summary>
        /// All setup happens in InitializeComponent; InitConfig has to follow before highlighting
        /// or autocomplete can load anything.
        /// </summary>
        public StEditor()
        {
            InitializeComponent();
        }

        public int PouType
        {
            get => _pouType;
            set => _pouType = value;
        }

        /// <summary>
        /// Setting this keeps the local flag and the base CanMonitor equal.
        /// </summary>
        public bool IsMonitor
        {
            get => _bCanMonitor;
            set
            {
                _bCanMonitor = value;
                CanMonitor = value;
            }
        }

        public IntPtr TableHwnd
        {
            get => _tableHandle;
            set => _tableHandle = value;
        }

        public bool ChangeCursor
        {
            set => _isChangeCursor = value;
        }

        public bool IsReloadIntelligence
        {
            get => _bReload;
            set => _bReload = value;
        }

        public bool IntellisenseOpen
        {
            get => _intellisenseOpen;
            set => _intellisenseOpen = value;
        }

        public string ParentViewName
        {
            get => _parentViewName;
            set => _parentViewName = value;
        }

        /// <summary>
        /// Returns the list object itself, so callers see new segments and can change the recorded
        /// ones.
        /// </summary>
        public List<LineSegment> LineSegments => _lineSegments;

        public Point LastPosition
        {
            get => _oldCursorPosition;
            private set => _oldCursorPosition = value;
        }

        public string LastLineText
        {
            get => _lastLineText;
            private set => _lastLineText = value;
        }

        public int LastLineIndex
        {
            get => _lastLineId;
            private set => _lastLineId = value;
        }

        /// <summary>
        /// Takes out of the baseline the lexems that Language.FindConfig returns for a range of
        /// integer ids, picked by mode and POU type, so they drop out of the next set
        /// LoadCustomHightLight builds. Ids with no lexem return null and are skipped, and a POU
        /// type outside the enum trims nothing in declaration mode.
        /// </summary>
        public void ProcessViewLexems()
        {
            if (!_bPosition)
            {
                // Outside declaration mode, ids 1 to 8 are removed whatever the POU type.
                for (var i = 1; i <= 8; i++)
                {
                    var Lexem = Language.FindConfig(i);
                    if (Lexem != null)
                    {
                        _listInitLexems.Remove(Lexem);
                    }
                }
            }
            else
            {
                // Program: ids 2 to 7 are removed, so id 1 and ids 8 onward stay.
                if (_pouType == (int)PouTypeFrame.PLC_FRAME_PROGRAM)
                {
                    for (var i = 2; i <= 7; i++)
                    {
                        var Lexem = Language.FindConfig(i);
                        if (Lexem != null)
                        {
                            _listInitLexems.Remove(Lexem);
                        }
                    }
                }

                // Function block: ids 6 to 23 are removed, leaving ids 1 to 5.
                if (_pouType == (int)PouTypeFrame.PLC_FRAME_FB)
                {
                    for (var i = 6; i <= 23; i++)
                    {
                        var Lexem = Language.FindConfig(i);
                        if (Lexem != null)
                        {
                            _listInitLexems.Remove(Lexem);
                        }
                    }
                }

                // Function: ids 5 to 23 are removed, leaving ids 1 to 4.
                if (_pouType == (int)PouTypeFrame.PLC_FRAME_FC)
                {
                    for (var i = 5; i <= 23; i++)
                    {
                        var Lexem = Language.FindConfig(i);
                        if (Lexem != null)
                        {
                            _listInitLexems.Remove(Lexem);
                        }
                    }
                }

                // Custom ST type: ids 1 to 5 and 7 to 23 are removed, so only id 6 stays.
                if (_pouType == (int)PouTypeFrame.PLC_FRAME_CUSTOM_ST)
                {
                    for (var i = 1; i < 6; i++)
                    {
                        var Lexem = Language.FindConfig(i);
                        if (Lexem != null)
                        {
                            _listInitLexems.Remove(Lexem);
                        }
                    }

                    for (var i = 7; i <= 23; i++)
                    {
                        var Lexem = Language.FindConfig(i);
                        if (Lexem != null)
                        {
                            _listInitLexems.Remove(Lexem);
                        }
                    }
                }

                // Custom UN type: ids 1 to 6 and 8 to 23 are removed, so only id 7 stays.
                if (_pouType == (int)PouTypeFrame.PLC_FRAME_CUSTOM_UN)
                {
                    for (var i = 1; i < 7; i++)
                    {
                        var Lexem = Language.FindConfig(i);
                        if (Lexem != null)
                        {
                            _listInitLexems.Remove(Lexem);
                        }
                    }

                    for (var i = 8; i <= 23; i++)
                    {
                        var Lexem = Language.FindConfig(i);
                        if (Lexem != null)
                        {
                            _listInitLexems.Remove(Lexem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The list and the prompt are closed together, but only when the list is showing; a prompt
        /// shown alone is left open.
        /// </summary>
        public void CloseIntellisense()
        {
            if (ContextChoiceController.IsVisible)
            {
                CloseContextChoice();
                CloseContextPrompt();
            }
        }

        /// <summary>
        /// Stores mode, view name and images, resolves the parent once, then loads images and list
        /// handlers and starts the lexem load. It returns 0 in every case.
        /// </summary>
        public int InitConfig(bool bPosition, string sParentViewName, ImageList imageList, bool bInit)
        {
            _bPosition = bPosition;
            _parentViewName = sParentViewName;
            _imageList = imageList;
            if (_parentForm == null)
            {
                _parentForm = StCheck.FindParentOfType<STEditorControl>(this);
            }
            // LoadAutoImage and LoadAutoComplete act only when bInit is true; each such call adds
            // the handlers again with +=, so repeated calls make them run more than once.
            LoadAutoImage(bInit);
            LoadAutoComplete(bInit);
            // Not awaited, so InitConfig returns before the lexems are built; with bInit false the
            // inner lexems are skipped (LoadInnerHightLight returns -2), but trimming and the
            // custom rebuild still run.
            InitializeAsync(bInit, _bPosition);
            return 0;
        }

        /// <summary>
        /// Runs the trim and both lexem loads on the thread pool, then resumes on the caller's
        /// context because of ConfigureAwait(true) and posts a cache reset.
        /// </summary>
        public async Task InitializeAsync(bool bInit, bool bDeclar)
        {
            await Task.Run(() => {
                if (bDeclar)
                {
                    // Trimming runs before the inner lexems are appended, so only entries already
                    // in the baseline are filtered.
                    ProcessViewLexems();
                }
                LoadInnerHightLight(bInit);
                // The reset posted after the task runs whether or not the custom set changed; the
                // flag from LoadCustomHightLight is not read here.
                var bNeedFresh = false;
                LoadCustomHightLight(ref bNeedFresh);
                (_parentForm as STEditorControl).NeedReFresh = true;
            }).ConfigureAwait(true);

            // Language.Lexems is replaced through the captured context, so cached lexing must be
            // dropped on the UI thread before the next repaint.
            context?.Post(state => 
            {
                // Posted after the lexem swap queued inside the task, so on a message-queue
                // context it runs once the new lexems are in place.
                Language.ResetCaches();
            }, null);
        }

        /// <summary>
        /// Refreshes only the custom entries; the cache reset is posted only when a rebuild took
        /// place, not when the view name is missing (-1) or the list is unchanged (-2).
        /// </summary>
        public async Task UpdateHightLight()
        {
            await Task.Run(() =>
            {
                var bNeedFresh = false;
                LoadCustomHightLight(ref bNeedFresh);
                if (bNeedFresh)
                {
                    context?.Post(state =>
                    {
                        Language.ResetCaches();
                    }, null);
                }
            }).ConfigureAwait(true);
        }

        /// <summary>
        /// Returns -1 without a view name, -2 when the bridge list matches the previous one, and 0
        /// after a rebuild; bNeedFresh is set to true only on the 0 path.
        /// </summary>
        public int LoadCustomHightLight(ref bool bNeedFresh)
        {
            List<PlcBridge.ManagedAutoCompeleteInfo> listCompeleteInfo = new List<PlcBridge.ManagedAutoCompeleteInfo>();
            if (_parentViewName == null)
                return -1;
            PlcBridge.ManageWrapper.getAutoCustomCompleteInfo(_parentViewName, _bPosition, string.Empty, listCompeleteInfo);
            // The equality test runs only when a previous list exists, so the first call or a
            // previous empty list always rebuilds. A new empty list after a non-empty one is
            // unequal and rebuilds down to the baseline.
            if (_listCompeleteInfo.Count != 0)
            {
                if (_listCompeleteInfo.SequenceEqual(listCompeleteInfo, new ManagedAutoCompeleteInfoComparer()))
                {
                    return -2;
                }
            }
            // A copy, so adding custom lexems leaves _listInitLexems unchanged.
            var newLexems = new ArrayList(_listInitLexems);
            string strText = string.Empty;
            foreach (var item in listCompeleteInfo)
            {
                ConfigLexem? configLexem = null;
                // Operator and space characters are stripped, for example "(a + b)" becomes "ab";
                // text containing '$' is kept as it is.
                strText = RemoveOperators(item.Text);
                // NULL maps to NONENUM, data-type-like classes to STRUCT and instance-like classes
                // to INSTANCET; any other class yields no lexem and is skipped.
                if (item.Type == PlcBridge.ClassType.NULL)
                {
                    configLexem = new ConfigLexem(strText, string.Empty, Lanvaria.Windows.Forms.Edit.Enums.FormatType.NONENUM, false);
                }
                else if (item.Type == PlcBridge.ClassType.STRUCT || item.Type == PlcBridge.ClassType.UNION || item.Type == PlcBridge.ClassType.FUN_BLOCK || item.Type == PlcBridge.ClassType.FUNC)
                {
                    configLexem = new ConfigLexem(strText, string.Empty, Lanvaria.Windows.Forms.Edit.Enums.FormatType.STRUCT, false);
                }
                else if(item.Type == PlcBridge.ClassType.PROGRAM || item.Type == PlcBridge.ClassType.GLOBAL || item.Type == PlcBridge.ClassType.CONDITION || item.Type == PlcBridge.ClassType.INTERRUPT || item.Type == PlcBridge.ClassType.TIMER || item.Type == PlcBridge.ClassType.MODULE)
                {
                    configLexem = new ConfigLexem(strText, string.Empty, Lanvaria.Windows.Forms.Edit.Enums.FormatType.INSTANCET, false);
                }
                if (null != configLexem)
                {
                    newLexems.Add(configLexem);
                }
            }
            // Stored before the lexems are applied, so a later identical list returns -2 even if
            // the posted swap has not run yet.
            _listCompeleteInfo = listCompeleteInfo;
            // Clears and refills the existing Language.Lexems list in place rather than assigning
            // a new list.
            SendOrPostCallback applyLexems = state =>
            {
                Language.Lexems.Clear();
                Language.Lexems.AddRange(newLexems);
            };
            // Off the captured thread the swap is posted; on it, or with no captured context, it
            // runs at once.
            if (context != null && SynchronizationContext.Current != context)
                context.Post(applyLexems, null);
            else
                applyLexems(null);
            // The flag is raised as soon as the swap is applied or queued, not after a posted swap
            // has run.
            bNeedFresh = true;
            return 0;
        }

        public void SetHandleHwnd(IntPtr hwnd)
        {
            TableHwnd = hwnd;
        }

        /// <summary>
        /// nStyleMode is not read. The segment runs from column 1 to one past the last character;
        /// for a 10-character line that is columns 1 to 11.
        /// </summary>
        public void SetLineSignal(int nHightType = 0, int nStyleMode = 0)
        {
            // The caret's line is underlined (an error in red) and recorded for RemoveLineSinal.
            LineSegment line = new LineSegment(new Point(1, CurrentLine), new Point(GetLineText(CurrentLine).Length + 1, CurrentLine));
            // Any nHightType other than 1 gives blue. Calling twice on the same line adds a second
            // segment.
            SetUnderline(line.StartPoint, line.EndPoint, nHightType == 1 ? Color.Red : Color.Blue);
            _lineSegments.Add(line);
        }

        /// <summary>
        /// Removes only the drawn underline; the matching entry stays in LineSegments.
        /// </summary>
        public void RemoveLineSinal(Point startPoint, Point endPoint)
        {
            RemoveUnderline(startPoint, endPoint);
        }

        /// <summary>
        /// Hides the inherited Control.TabIndex; within this class the stored value is only handed
        /// to the declaration dialog.
        /// </summary>
        public int TabIndex
        {
            get => _tabIndex;
            set => _tabIndex = value;
        }

        /// <summary>
        /// Sets editor appearance and behaviour, opens the settings file before
        /// ApplyConfiguration("ST"), wires the menu, key, mouse, tooltip and zoom handlers, then
        /// resets all state. The baseline lexems are copied from Language.Lexems after the
        /// configuration is applied, so they include the configured set. IsMonitor = false also
        /// clears the base CanMonitor. The SynchronizationContext is captured last; when built on
        /// the UI thread this is the form's context used later for lexem swaps.
        /// </summary>
        public void InitializeComponent()
        {
            _zoomRate = new DevExpress.XtraEditors.LabelControl();
            _btnZoom = new DevExpress.XtraEditors.SimpleButton();
            _factorMenu = new ContextMenuStrip();

            ((ISupportInitialize)(this)).BeginInit();
            SuspendLayout();            
            _btnZoom.SuspendLayout();
            _zoomRate.SuspendLayout();

            ShowHorizontalSplitters = false;
            ShowVerticalSplitters = false;
            Dock = DockStyle.Fill;
            AutoIndentMode = Lanvaria.Windows.Forms.Edit.Enums.AutoIndentMode.NORMAL;
            EnableSmartInBlockIndent = true;
            ShowOutliningCollapsers = true;
            ShowIndicatorMargin = true;
            ShowSelectionMargin = false;
            WordWrap = false;
            ShowIndentationGuidelines = true;
            UseAutoreplaceTriggers = true;
            TabSize = 4;
            ContextChoiceController.SelectedMode = ContextChoiceSelectionMode.STRICT;
            AllowZoom = true;
            EnableRTL = false;
            MinimumZoomFactor = 0.5f;
            MaximumZoomFactor = 2.0f;
            HighlightCurrentLine = true;
            Color currentLine = ColorTranslator.FromHtml("#FFF29D");
            Color selectedText = ColorTranslator.FromHtml("#d5dee6");
            CurrentLineHighlightColor = currentLine;
            SelectionTextColor = selectedText;
            ShowOutliningTooltip = true;
            ShowContextTooltip = true;
            ContextTooltipBackgroundBrush = new BrushInfo(Lanvaria.Drawing.PatternStyle.SOLIDCOLOR, Color.FromArgb(249, 249, 249), Color.FromArgb(249, 249, 249));
            ContextTooltipBorderColor = Color.FromArgb(212, 212, 212);
            ShowIndicatorMargin = true;
            MarkerAreaWidth = 25;
            FilterAutoCompleteItems = true;
            ContextChoiceBorderColor = Color.FromArgb(212, 212, 212);
            ContextChoiceSize = new Size(240, 166);
            ContextChoiceBackColor = Color.White;
            ContextChoiceForeColor = Color.Black;
            ContextChoiceFont = new Font("Consolas", 9F, FontStyle.Bold);
            ScrollVisualStyle = Lanvaria.Windows.Forms.ScrollBarCustomDrawStyles.BLUE;
            ContextChoiceController.SelectedMode = ContextChoiceSelectionMode.STRICT;
            CurrentPosition = new Point(1, 1);

            var bOpen = Configurator.Open(_configFile);
            ApplyConfiguration("ST");

            Text = string.Empty;
            MenuFill += ContextFillMenu;
            KeyUp += KeyAccesstor;
            edtCode.MouseClick += StEditor_Click;
            edtCode.MouseDoubleClick += StEditor_DoubleClick;

            _currentPoint = CurrentPosition;
            _oldCursorPosition = CurrentPosition;
            _autoCrrPoint = new Point(1, 1);
            _bPosition = true;
            _imageList = new ImageList();
            _listCompeleteInfo = new List<PlcBridge.ManagedAutoCompeleteInfo>();
            _listInitLexems = new ArrayList();
            _lineSegments = new List<LineSegment>();
            _listInitLexems.AddRange(Language.Lexems);
            _isChangeCursor = false;
            _bReload = true;
            _intellisenseOpen = false;
            _bVarChange = false;
            _bHasPoint = false;
            _lastLineText = string.Empty;
            _lastLineId = 1;
            _tableHandle = IntPtr.Zero;
            _tabIndex = 0;
            _nestedType = string.Empty;
            _parentForm = null;
            edtCode.WrapAroundSearch = false;
            IsMonitor = false;
            LikeVisualStudioSearch = true;

            _varDefineData = new DataTable();
            InitVarDefineDataTable();

            edtCode.m_tip.UseXPStyle = false;
            edtCode.m_tip.UseXPStyleBorder = false;
            edtCode.m_tip.Style = EditControlStyle.BLACK;

            UpdateContextToolTip += StUpdateContextToolTip;
            ToolTipDelay = 200;

            ZoomFactorChanged += OnZoomFactorChanged;

            ((ISupportInitialize)(this)).EndInit();
            _btnZoom.ResumeLayout();
            _zoomRate.ResumeLayout();
            ResumeLayout(false); 

            context = SynchronizationContext.Current;
        }

        /// <summary>
        /// The dialog takes POU type, parent and table handle only when first created, so later
        /// changes to PouType or TableHwnd do not reach it; TabIndex is refreshed on every call,
        /// and the dialog's own CreateVar result is returned.
        /// </summary>
        public int CreateVar(string sDataType, string sVarName)
        {
            if (_autoCreator == null)
            {
                _autoCreator = new StAutoVarCreatorcs();
                _autoCreator.Init(_pouType);
                _autoCreator.ParentForm = _parentForm;
                _autoCreator.TableHandle = TableHwnd;
                _autoCreator.varDefineGrid.DataSource = _varDefineData;
            }
            _autoCreator.TabIndex = TabIndex;
            return _autoCreator.CreateVar(sDataType, sVarName);
        }

        /// <summary>
        /// A double click on a value area asks the parent to modify the value with true;
        /// StEditor_Click does the same with false.
        /// </summary>
        private void StEditor_DoubleClick(object sender, EventArgs e)
        {
            var ev = e as MouseEventArgs;
            if (ev == null)
            {
                return;
            }

            string sVarName = string.Empty;
            string sDataType = string.Empty;
            string sVarMTText = string.Empty;
            if (!TestClickModifyVarValue(new Point(ev.X, ev.Y), ref sVarName, ref sDataType, ref sVarMTText))
            {
                return;
            }

            STEditorControl? _parentControl = _parentForm as STEditorControl;
            if (_parentControl != null)
            {
                _parentControl.ModifyVarValue(sVarName, sDataType, true);
            }
        }

        /// <summary>
        /// Same hit test as the double-click handler, forwarding false as the last argument.
        /// </summary>
        private void StEditor_Click(object sender, EventArgs e)
        {
            var ev = e as MouseEventArgs;
            if (ev == null)
            {
                return;
            }

            string sVarName = string.Empty;
            string sDataType = string.Empty;
            string sVarMTText = string.Empty;
            if (!TestClickModifyVarValue(new Point(ev.X, ev.Y), ref sVarName, ref sDataType, ref sVarMTText))
            {
                return;
            }

            STEditorControl? _parentControl = _parentForm as STEditorControl;
            if (_parentControl != null)
            {
                _parentControl.ModifyVarValue(sVarName, sDataType, false);
            }
        }

        /// <summary>
        /// Hit-tests the value area drawn after a monitored variable. The click is mapped to a
        /// virtual line and column, X is shifted into text-area pixels, and the lexem at that
        /// column is tested, then once more the lexem one column to the left. On a hit, the three
        /// ref strings receive the lexem's show name, data type and value text.
        /// </summary>
        private bool TestClickModifyVarValue(Point ptClick, ref string varName, ref string dataType, ref string varMTText)
        {
            // Nothing is found while not monitoring, for a null ref argument, or for a click at
            // pixel (0, 0).
            if(!IsMonitor || varName == null || dataType == null || varMTText == null || ptClick.IsEmpty)
            {
                return false;
            }

            Point ptVirtual = PointToVirtualPosition(ptClick);
            if (ptVirtual.Y <= 0 || ptVirtual.Y > Parser.TotalLines)
            {
                return false;
            }

            // The scroll position and the text draw offset are removed so X is in the same space
            // as the lexem's XOffset.
            ptClick.X = ptClick.X - edtCode.AutoScrollPosition.X;
            ptClick.X -=edtCode.TextDrawOffset;

            var sLine = GetLine(ptVirtual.Y);
            if (sLine == null)
            {
                return false;
            }
            // At most two lexems are tried: bFind allows one retry, and none is made from column
            // 1.
            var Lexem = sLine.FindLexemByColumn(ptVirtual.X);
            bool bFind = true;
            IRenderedLexem? lexem;
            do
            {
                lexem = Lexem as IRenderedLexem;
                // Matches a lexem with a show name and data type when X lies in [XOffset + Width,
                // XOffset + Width + MTWidth]. With XOffset 40, Width 30 and MTWidth 50, pixels 70
                // to 120 hit, so a click at 90 matches.
                if (Lexem != null && lexem != null 
                    && !string.IsNullOrEmpty(lexem.VarShowName) && !string.IsNullOrEmpty(lexem.DataType)
                    && ptClick.X >= lexem.XOffset + lexem.Width && ptClick.X <= lexem.XOffset + lexem.Width + lexem.MTWidth)
                {
                    break;
                }

                if (!bFind || ptVirtual.X <= 1)
                {
                    return false;
                }

                Lexem = sLine.FindLexemByColumn(ptVirtual.X - 1);
                bFind = false;
            } while(true);

            // lexem is non-null here, since the loop breaks only when the cast succeeded.
            varName = lexem.VarShowName;
            dataType = lexem.DataType;
            varMTText = lexem.MTText;

            return true;
        }

        /// <summary>
        /// Column names must match the keys TriggerAutoDeclaration writes; InitCol, FlagCol and
        /// CommentCol are not filled there.
        /// </summary>
        private void InitVarDefineDataTable()
        {
            _varDefineData.Columns.Add("ScopeCol",typeof(string));
            _varDefineData.Columns.Add("VarNameCol", typeof(string));
            _varDefineData.Columns.Add("TypeCol", typeof(string));
            _varDefineData.Columns.Add("InitCol", typeof(string));
            _varDefineData.Columns.Add("FlagCol", typeof(string));
            _varDefineData.Columns.Add("CommentCol", typeof(string));
            _varDefineData.Columns.Add("InitScopeCol", typeof(string));
        }

        /// <summary>
        /// Fills a tooltip only when none is set yet. A monitored value text wins; otherwise the
        /// bridge resolves the variable at the mouse position from its statement context, and the
        /// tooltip lists its block type, name and type, then labelled lines for initial value,
        /// AddrMap, comment, empty-parameter support and up to 20 members.
        /// </summary>
        private void StUpdateContextToolTip(object sender, UpdateTooltipEventArgs e)
        {
            if(e.Text != string.Empty)
            {
                return;
            }

            string varName = string.Empty;
            string dataType = string.Empty;
            string varMTText = string.Empty;
            // A hit on a value area shows the value text and skips the variable lookup.
            if(TestClickModifyVarValue(new Point(e.X, e.Y), ref varName, ref dataType, ref varMTText))
            {
                e.Text = varMTText;
                return;
            }

            Point p = PointToVirtualPosition(new Point(e.X, e.Y));
            if(p.Y <= 0 || p.Y > Parser.TotalLines)
            {
                return;
            }

            var line = GetLine(p.Y);
            if (line == null || line.LineLexems.Count == 0)
            {
                return;
            }
            ILexem lexem = line.FindLexemByColumn(p.X);
            if(lexem == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(lexem.Text))
            {
                return;
            }

            // The line rebuilt from its lexem texts, passed to the bridge next to the statement
            // context.
            var sLine = string.Join("", line.LineLexems.OfType<ILexem>().Select(lex => lex.Text));
            int lineOffset = 0;
            // GetCheckString gives the text from the end of the previous statement up to this
            // line; subtracting lineOffset turns the editor line into its line number inside that
            // snippet.
            string text = GetCheckString(Text, p.Y, ref lineOffset);
            int offsetLine = p.Y - lineOffset;
            PlcBridge.ManagedVariableInfo sVar = null;
            // A negative result, no info, or an empty name leaves the tooltip empty.
            if (PlcBridge.ManageWrapper.getVarInfoOfOffset(_parentViewName, text, sLine, lexem.Text, offsetLine, p.X, ref sVar) < 0 || sVar == null || string.IsNullOrEmpty(sVar.Name))
            {
                return;
            }

            // With a negative ReadCount, the comment is filled by getDevComment before the text is
            // composed.
            if (sVar.ReadCount < 0)
            {
                PlcBridge.ManageWrapper.getDevComment(sVar.Name, ref sVar.Comment);
            }

            // With BlockType "VAR ", Name "x" and DataType "INT", the first line reads "VAR x :
            // INT".
            if (!string.IsNullOrEmpty(sVar.BlockType))
                e.Text += string.Format("{0} ", sVar.BlockType.Trim());
            e.Text += sVar.Name;
            if (!string.IsNullOrEmpty(sVar.DataType))
                e.Text += string.Format(" : {0}", sVar.DataType);
            if (!string.IsNullOrEmpty(sVar.InitValue))
                e.Text += string.Format("\n{0}:{1}", Languange.GetString("STR_36137"), sVar.InitValue);
            if (!string.IsNullOrEmpty(sVar.AddrMap))
                e.Text += string.Format("\n{0}:{1}", Languange.GetString("STR_36139"), sVar.AddrMap);
            if (!string.IsNullOrEmpty(sVar.Comment))
                e.Text += string.Format("\n{0}:{1}", Languange.GetString("STR_36138"), sVar.Comment);
            // A value of 1 picks one localized answer and any larger value the other; 0 or less
            // adds no line.
            if (sVar.SupportEmptyParam > 0)
                e.Text += string.Format("\n{0}:{1}", Languange.GetString("STR_7017", "InstructEditWnd"), sVar.SupportEmptyParam == 1 ? Languange.GetString("STR_7013", "InstructEditWnd") : Languange.GetString("STR_7014", "InstructEditWnd"));

            if(null != sVar.MemberList && sVar.MemberList.Count > 0)
            {
                // At most 20 members are listed; with 25, twenty lines are followed by one "  ..."
                // line.
                int nCount = 20;
                e.Text += string.Format("\n{0}:", Languange.GetString("STR_36140"));
                for (int i = 0; i < sVar.MemberList.Count; i++)
                {
                    if(i >= nCount)
                    {
                        e.Text += "\n";
                        e.Text += "  ...";
                        break;
                    }

                    e.Text += "\n";
                    // Each member line reads "  BlockType Name : DataType; //Comment", with empty
                    // parts left out.
                    string memberText = "  ";
                    var member = sVar.MemberList[i];
                    if (!string.IsNullOrEmpty(member.BlockType))
                        memberText += string.Format("{0} ", member.BlockType.Trim());
                    if (!string.IsNullOrEmpty(member.Name))
                        memberText += string.Format("{0} ", member.Name);
                    if (!string.IsNullOrEmpty(member.DataType))
                        memberText += string.Format(": {0}; ", member.DataType);
                    if (!string.IsNullOrEmpty(member.Comment))
                        memberText += string.Format("//{0}", member.Comment);
                    if (member.SupportEmptyParam > 0)
                        memberText += string.Format(" ({0}:{1})", Languange.GetString("STR_7017", "InstructEditWnd"), member.SupportEmptyParam == 1 ? Languange.GetString("STR_7013", "InstructEditWnd") : Languange.GetString("STR_7014", "InstructEditWnd"));
                    e.Text += memberText;
                }
            }
        }

        /// <summary>
        /// The zoom handler is removed before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ZoomFactorChanged -= OnZoomFactorChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the zoom label and button, fills the menu with four items (50%, 100%, 150%,
        /// 200%) and adds both controls to this editor; the label starts at "100%".
        /// </summary>
        private void ZoomInit()
        {
            _zoomRate.Appearance.BackColor = SystemColors.ButtonFace;
            _zoomRate.Appearance.Font = new Font("宋体", 8.5F);
            _zoomRate.Appearance.Options.UseBackColor = true;
            _zoomRate.Appearance.Options.UseFont = true;
            _zoomRate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            _zoomRate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            _zoomRate.Location = new Point(50, 60);
            _zoomRate.Name = "ZoomRate";
            _zoomRate.Padding = new Padding(5);
            _zoomRate.Size = new Size(36, 23);
            _zoomRate.Text = "100%";
            _zoomRate.Visible = true;


            _btnZoom.Appearance.ForeColor = Color.White;
            _btnZoom.Appearance.Options.UseForeColor = true;
            _btnZoom.Location = new Point(60, 60);
            _btnZoom.Name = "BtnZoom";
            _btnZoom.Padding = new Padding(2);
            _btnZoom.Size = new Size(26, 23);
            _btnZoom.Visible = true;

            // 添加缩放选项
            for (int zoom = 50; zoom <= 200; zoom += 50)
            {
                // The item is declared inside the loop body, so each lambda captures its own item.
                ToolStripMenuItem item = new ToolStripMenuItem($"{zoom}%") { CheckOnClick = true };
                item.CheckedChanged += (s, e) => ToggleZoom(item);
                _factorMenu.Items.Add(item);
            }
            _factorMenu.RenderMode = ToolStripRenderMode.System;
            _factorMenu.ItemAdded += (s, e) => { e.Item.BackColor = Color.White; };
            _btnZoom.Click += BtnSelectZoom_Click;
            _zoomRate.BringToFront();
            _btnZoom.BringToFront();

            Controls.Add(_btnZoom);
            Controls.Add(_zoomRate);
        }

        /// <summary>
        /// Opens the zoom menu just below the button.
        /// </summary>
        private void BtnSelectZoom_Click(object sender, EventArgs e)
        {
            // 显示菜单
            _factorMenu.Show(_btnZoom, new Point(0, _btnZoom.Height));
        }

        /// <summary>
        /// Runs from each item's CheckedChanged; it unchecks the other items and copies this item's
        /// text, such as "150%", into the label. Only the label changes here, not the editor's zoom
        /// factor.
        /// </summary>
        private void ToggleZoom(ToolStripMenuItem menuItem)
        {
            // 取消其他选项的选中状态
            foreach (ToolStripMenuItem item in _factorMenu.Items)
            {
                if (item != menuItem) item.Checked = false;
            }
            UpdateZoomFactor(menuItem.Text);
        }

        private void UpdateZoomFactor(string zoom)
        {
            // A null text clears the label.
            _zoomRate.Text = zoom ?? "";
        }

        // 包含变量声明的新行时，自动弹出变量声明框
        public void TriggerAutoDeclaration(object sender, TextChangedEventArgs e)
        {
            // Text-change handler that opens the declaration dialog for undeclared variables on
            // the changed line. The bridge lists variables in the statement context; those on the
            // changed line with valid names become grid rows, and the dialog is shown modally. A
            // start line past the last line does nothing.
            if (e.StartLine > Parser.TotalLines)
            {
                return;
            }
            //是否可以弹出新增变量窗口
            if(!((_parentForm as STEditorControl)?.CanAutoDeclar() ?? false))
            {
                // No parent control, or a parent that refuses, stops here.
                return;
            }
            //获取当前行变量内容，如果为空，将不会触发新增变量窗口事件
            var line = GetLineText(e.StartLine);
            // An empty changed line never opens the dialog.
            if (string.IsNullOrEmpty(line))
            {
                return;
            }
            //获取整个bloocked，查询当前行所有变量
            int lineOffset = 0;
            // Statement context from after the previous ';' or '*)' up to this line; lineOffset is
            // the number of earlier lines left out.
            string text = GetCheckString(Text, e.StartLine, ref lineOffset);
            //清除新增变量的DataGridView控件数据
            _varDefineData.Clear();
            //查找到符合的变量列表
            List<PlcBridge.ManagedVariableInfo> varInfoList = new List<PlcBridge.ManagedVariableInfo>();
            //是否找到变量
            var bFind = false;
            // The changed line's number inside the snippet, compared with each variable's
            // StartLineNumber.
            int offsetLine = e.StartLine - lineOffset;
            // A negative bridge result skips the dialog entirely.
            if (PlcBridge.ManageWrapper.getSTAutoCreateVarinfo(_parentViewName, text, varInfoList) >= 0)
            {
                string msg = string.Empty;
                List<PlcBridge.ManagedVariableInfo> managedVariableInfos = new List<PlcBridge.ManagedVariableInfo>();
                foreach (var item in varInfoList)
                {
                    // Earlier lines are skipped and the loop stops at the first later line, so it
                    // relies on the bridge returning variables in ascending line order.
                    if (item.StartLineNumber >= offsetLine)
                    {
                        if (item.StartLineNumber > offsetLine)
                        {
                            break;
                        }
                        string errMsg = string.Empty;
                        // Only names CVarDataMgr_isValidVarName accepts (a non-negative result)
                        // become rows.
                        if (PlcBridge.ManageWrapper.CVarDataMgr_isValidVarName(item.Name, ref errMsg) >= 0)
                        {
                            managedVariableInfos.Add(item);
                        }
                        continue;
                    }
                }
                if (msg.Length > 0)
                {
                    msg.Remove(msg.Length - 1, 1);
                    var str = Languange.GetString("MSG_12046", "PLCEditor", "MSG");
                    if (str.Contains("%s"))
                    {
                        str = str.Replace("%s", msg);
                    }
                    PlcBridge.ManageWrapper
                        .showMessageBox(str, 48);
                    return;
                }
                foreach (var item in managedVariableInfos)
                {
                    bFind = true;
                    var row = _varDefineData.NewRow();
                    row["VarNameCol"] = item.Name;
                    // Scope and initial scope fall back to "VAR" when BlockType is empty, and the
                    // type defaults to "BOOL".
                    row["ScopeCol"] = item.BlockType.Length > 0 ? item.BlockType : "VAR";
                    row["TypeCol"] = "BOOL";
                    if (!string.IsNullOrEmpty(item.DataType))
                    {
                        row["TypeCol"] = item.DataType;
                        // Only the part before the first comma is kept, so "A,B" becomes "A".
                        int find = item.DataType.IndexOf(',');
                        if (find != -1)
                        {
                            row["TypeCol"] = item.DataType.Substring(0, find);
                        }
                    }
                    row["InitScopeCol"] = item.BlockType.Length > 0 ? item.BlockType : "VAR";
                    _varDefineData.Rows.Add(row);
                }
                if (bFind && _varDefineData.Rows.Count > 0)
                {
                    if (_autoCreator == null)
                    {
                        _autoCreator = new StAutoVarCreatorcs();
                        _autoCreator.Init(_pouType);
                        _autoCreator.ParentForm = _parentForm;
                        _autoCreator.TableHandle = TableHwnd;
                        _autoCreator.varDefineGrid.DataSource = _varDefineData;
                    }
                    // Line number and text tell the dialog which line the variables came from.
                    _autoCreator.LineNumber = e.StartLine;
                    _autoCreator.LineText = line;
                    _autoCreator.TabIndex = TabIndex;
                    _autoCreator.varDefineGrid.RefreshDataSource();
                    _autoCreator.setDefaultButton();
                    // Modal, so the text-change handler waits here until the dialog closes.
                    _autoCreator.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Puts "//" at column 1 of every line the selection touches, or of the caret line, inside
        /// one undo group so a single undo removes them. The caret then moves two columns right to
        /// stay on the same character.
        /// </summary>
        public void CommentSelBlock()
        {
            var ptrCurrentCursorPosition = CurrentPosition;
            UndoGroupOpen();
            if (Selection != null)
            {
                // Start and end are ordered by virtual line, so a selection made upwards covers
                // the same lines.
                var ptrStart = Selection.Start.VirtualLine < Selection.End.VirtualLine ? Selection.Start : Selection.End;
                var ptrEnd = Selection.Start.VirtualLine > Selection.End.VirtualLine ? Selection.Start : Selection.End;
                for (var i = ptrStart.VirtualLine; i <= ptrEnd.VirtualLine; i++)
                {
                    edtCode.TextInsertInternal(i, 1, "//", true);
                }
            }
            else
            {
                edtCode.TextInsertInternal(CurrentLine, 1, "//", true);
            }
            UndoGroupClose();
            ptrCurrentCursorPosition.X += 2;
            CurrentPosition = ptrCurrentCursorPosition;
        }

        /// <summary>
        /// With a selection, the "(*" and "*)" markers are dropped from the selected text when both
        /// occur, and then the first "//" on each line in range is removed wherever it stands.
        /// Without a selection, only the caret line is handled. All edits form one undo group.
        /// </summary>
        public void CancelCommentBlock()
        {
            var ptrCurrentCursorPosition = CurrentPosition;
            UndoGroupOpen();
            if (Selection != null)
            {
                var ptrStart = Selection.Start.VirtualLine < Selection.End.VirtualLine ? Selection.Start : Selection.End;
                var ptrEnd = Selection.Start.VirtualLine > Selection.End.VirtualLine ? Selection.Start : Selection.End;
                int findIndex = -1;
                string strText = SelectedText;
                if(strText.Contains("(*") && strText.Contains("*)"))
                {
                    strText = RemoveMutiComment(strText);
                    SelectedText = strText;
                }
                for(var i = ptrStart.VirtualLine; i <= ptrEnd.VirtualLine; i++)
                {
                    // IndexOf is 0-based and the delete takes 1-based columns: "  // x" gives
                    // index 2, so columns 3 to 5 are deleted, removing the two slashes.
                    findIndex = GetLineText(i).IndexOf("//");
                    if (findIndex != -1)
                    {
                        edtCode.TextDeleteInternal(i, findIndex + 1, i, findIndex + 3, true);
                    }
                }
                // With a selection the caret moves left by two even if no "//" was found; without
                // one it moves only after a removal.
                ptrCurrentCursorPosition.X -= 2;
            }
            else
            {
                int findIndex = -1;
                findIndex = GetLineText(CurrentLine).IndexOf("//");
                if (findIndex != -1)
                {
                    edtCode.TextDeleteInternal(CurrentLine, findIndex + 1, CurrentLine, findIndex + 3, true);
                    ptrCurrentCursorPosition.X -= 2;
                }
            }
            UndoGroupClose();
            CurrentPosition = ptrCurrentCursorPosition;
        }

        /// <summary>
        /// Copies each keyed image into the autocomplete image set; returns -1 and copies nothing
        /// when bInit is false.
        /// </summary>
        public int LoadAutoImage(bool bInit)
        {
            if (!bInit)
                return -1;
            else 
            {
                for (int index = 0; index < _imageList.Images.Count; index++)
                {
                    string key = _imageList.Images.Keys[index];
                    ContextChoiceController.Images.AddImage(key, _imageList.Images[key]);
                }
            }           
            
            return 0;
        }

        /// <summary>
        /// Subscribes the six list handlers; returns -1 without subscribing when bInit is false.
        /// </summary>
        public int LoadAutoComplete(bool bInit)
        {
            if (!bInit)
                return -1;
            ContextChoiceOpen += StContextChoiceOpen;
            ContextChoiceClose += StContextChoiceClose;
            ContextChoiceBeforeOpen += StContextChoiceBeforeOpen;
            ContextChoiceItemSelected += StContextChoiceSelected;
            ContextChoiceSelectedTextInsert += StContextChoiceInsert;
            ContextChoiceUpdate += StContextChoiceUpdate;
            return 0;
        }

        /// <summary>
        /// Closes the list when nothing is selected, or when the caret sits one column left of the
        /// rebuild position on the same line: opened at (10, 5), a caret at (9, 5) closes it.
        /// </summary>
        public void StContextChoiceUpdate(IContextChoiceController controller)
        {
            if(controller.SelectedItem == null)
            {
                CloseContextChoice();
                return;
            }
            if (CurrentPosition.X == _autoCrrPoint.X - 1)
            {
                if(CurrentPosition.Y == _autoCrrPoint.Y)
                {
                    CloseContextChoice();
                    return;
                }
            }
        }

        /// <summary>
        /// Expands a chosen keyword into its template. In declaration mode the Up table is used and
        /// STRUCT or UNION expand only for the matching custom POU type; otherwise the word is
        /// inserted as chosen. In the other mode the Down table is used, and items without a
        /// template fall back to their InsertContent when it is set.
        /// </summary>
        public void StContextChoiceInsert(IContextChoiceController sender, ContextChoiceTextInsertEventArgs e)
        {
            var strInsert = e.InsertText;
            _currentPoint = CurrentPosition;
            if (_bPosition)
            {
                if (StLexer.DicUpAutoComplete.TryGetValue(strInsert, out var item))
                {
                    if (strInsert.Equals("STRUCT") && _pouType != (int)PouTypeFrame.PLC_FRAME_CUSTOM_ST)
                    {
                        return;
                    }
                    if (strInsert.Equals("UNION") && _pouType != (int)PouTypeFrame.PLC_FRAME_CUSTOM_UN)
                    {
                        return;
                    }
                    // Template parts are joined without separators; ProcessCursorAndInsertText
                    // indents them and strips the '^' caret marker.
                    string strAuto = string.Join(string.Empty, item.ListAutoCompelete);
                    ProcessCursorAndInsertText(ref strAuto);
                    e.InsertText = strAuto;
                }
            }
            else
            {
                if(StLexer.DicDownAutoComplete.TryGetValue(strInsert, out var item))
                {
                    string strAuto = string.Join(string.Empty, item.ListAutoCompelete);
                    ProcessCursorAndInsertText(ref strAuto);
                    e.InsertText = strAuto;
                    return;
                }
                else if (!string.IsNullOrEmpty(e.SelectedItem.InsertContent))
                {
                    e.InsertText = e.SelectedItem.InsertContent;
                }
            }           
        }

        public void StContextChoiceSelected(IContextChoiceController sender, ContextChoiceItemSelectedEventArgs e)
        {
        }

        /// <summary>
        /// Only disables items, each identified by its localized caption; nothing is re-enabled
        /// here.
        /// </summary>
        public void IsEnableItem(IContextMenuProvider contextMenuProvider)
        {
            if (!CanUndo || ReadOnly)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36009"), false);
            }
            if (!CanRedo || ReadOnly)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36010"), false);
            }
            if (!CanCut || ReadOnly)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36011"), false);
            }
            if (!CanCopy)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36012"), false);
            }
            if (!CanPaste || ReadOnly)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36013"), false);
            }
            if (!CanSelect)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36014"), false);
            }
            // These three items require monitoring mode and a caret position.
            if (!IsMonitor || CurrentPosition.IsEmpty)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36015"), false);
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36029"), false);
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36026"), false);
            }
            // These two items are disabled in read-only mode.
            if (ReadOnly)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36016"), false);
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36017"), false);
            }
            if (CurrentPosition.IsEmpty)
            {
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36027"), false);
                contextMenuProvider.SetContextMenuItemEnabled(Languange.GetString("STR_36028"), false);
            }
        }

        #region 搜索替换 Search & Replace
        /// <summary>
        /// Searches the text line by line with a literal-text regex. With findAll, every match on
        /// every line is added to results with 1-based line and column and OK is returned even with
        /// no match. Otherwise the search starts at the previous hit, marks the first match and
        /// returns OK, or cancels the selection and returns STOPSEARCH.
        /// </summary>
        public FindNextResult Find(string pouName, bool declar, string text, bool caseSensitive, bool wholeWord, bool searchInHidden, bool searchUp, bool findAll, int preLineNumber, int preColNumber, List<SRResult> results)
        {
            if (text.Length == 0)
            {
                return FindNextResult.STOPSEARCH;
            }

            (edtCode).TextToFind = text;
            // Null only for empty text, which was already handled above.
            var regex = CreateSearchRegex(text, caseSensitive, wholeWord, searchUp);
            if (regex == null)
            {
                return FindNextResult.STOPSEARCH;
            }

            // Split on "\n" only, so lines keep a trailing "\r" if the text has one; columns are
            // unaffected.
            var lines = Text.Split(new string[] { "\n" }, StringSplitOptions.None);
            if (lines.Count() == 0)
            {
                return FindNextResult.STOPSEARCH;
            }

            if (findAll)
            {
                for (int i = searchUp ? lines.Count() - 1 : 0; i >= 0 && i < lines.Count(); )
                {
                    var matchs = regex.Matches(lines[i]);
                    for (int j = 0; j < matchs.Count; j++)
                    {
                        // The fourth argument is 1 when declar is true and 2 otherwise.
                        results.Add(new SRResult(i + 1, matchs[j].Index + 1, 0, declar ? 1 : 2, pouName, matchs[j].Value, ""));
                    }

                    if (searchUp)
                    {
                        --i;
                        continue;
                    }
                    ++i;
                }
            }
            else
            {
                // preLineNumber 5 and preColNumber 8 give line index 4 and column index 7; with no
                // previous hit, the search starts at the last line going up or the first going
                // down.
                int line = preLineNumber <= 0 ? searchUp ? lines.Count() - 1 : 0 : preLineNumber - 1;
                int col = preColNumber <= 0 ? 0 : preColNumber - 1;
                while (line >= 0 && line < lines.Count())
                {
                    var lineText = lines[line];


                    // On the first line only the part after the previous column (down) or before
                    // it (up) is searched, so the previous hit is not found again; a column past
                    // the line end searches the whole line.
                    if (col >= 0 && col <= lineText.Length)
                    {
                        lineText = searchUp ? lineText.Substring(0, col) : lineText.Substring(col, lineText.Length - col);
                    }

                    var match = regex.Match(lineText);
                    if (match.Success)
                    {
                        // Going down, the cut-off prefix is added back: a match at index 2 after
                        // cutting 7 characters gives column 10. Going up, or on later lines, the
                        // index is already line-relative.
                        int nCol = !searchUp && col >= 0 ? match.Index + 1 + col : match.Index + 1;
                        results.Add(new SRResult(line + 1, nCol, 0, declar ? 1 : 2, pouName, match.Value, ""));

                        FindResult findResult = new FindResult();
                        findResult.Result = match;
                        findResult.StartPoint = edtCode.Parser.BaseStream.GetParsePoint(line + 1, nCol, true);
                        findResult.EndPoint = edtCode.Parser.BaseStream.GetParsePoint(line + 1, nCol + text.Length, true);
                        edtCode.MarkSearchResult(findResult, searchUp);
                        return FindNextResult.OK;
                    }

                    if (searchUp)
                        --line;
                    else
                        ++line;

                    // -1 fails the range test above, so every later line is searched whole.
                    col = -1;
                }

                SelectionCancel();

                return FindNextResult.STOPSEARCH;
            }
            return FindNextResult.OK;

        }

        /// <summary>
        /// Works like Find but edits the lines and writes Text back, all inside one undo group that
        /// is closed on a change and cancelled when nothing matched.
        /// </summary>
        public FindNextResult Replace(string pouName, bool declar, string findText, string replaceText, bool caseSensitive, bool wholeWord, bool searchInHidden, bool searchUp, bool replaceAll, int preLineNumber, int preColNumber, List<SRResult> results)
        {

            if (findText.Length == 0 || findText.Length == 0)
            {
                return FindNextResult.STOPSEARCH;
            }

            (edtCode).TextToFind = findText;
            var regex = CreateSearchRegex(findText, caseSensitive, wholeWord, searchUp);
            if (regex == null)
            {
                return FindNextResult.STOPSEARCH;
            }

            var lines = Text.Split(new string[] { "\n" }, StringSplitOptions.None);
            if (lines.Count() == 0)
            {
                return FindNextResult.STOPSEARCH;
            }
            // Every return after this point either closes or cancels the group.
            UndoGroupOpen();
            if (replaceAll)
            {
                bool changed = false;
                List<SRResult> replaceResults = new List<SRResult>();
                for (int i = searchUp ? lines.Count() - 1 : 0; i >= 0 && i < lines.Count();)
                {
                    var matchs = regex.Matches(lines[i]);
                    if (matchs.Count > 0)
                    {
                        changed = true;
                        var str = lines[i];
                        int offset = 0;
                        for (int j = 0; j < matchs.Count; j++)
                        {
                            // Going down, earlier replacements shift later matches by the length
                            // difference: "a a a" with "a" replaced by "bbb" gives columns 1, 5
                            // and 9.
                            int col = matchs[j].Index + offset;
                            str = str.Substring(0, col) + replaceText + str.Substring(col + matchs[j].Value.Length);
                            replaceResults.Add(new SRResult(i + 1, col + 1, 0, declar ? 1 : 2, pouName, matchs[j].Value, replaceText));
                            // Going up, matches arrive right to left, so replacements made so far
                            // lie to the right and the offset stays 0.
                            offset = searchUp ? offset : offset + replaceText.Length - findText.Length;
                        }
                        lines[i] = str;
                    }
                    if (searchUp)
                    {
                        --i;
                        continue;
                    }
                    ++i;
                }

                if (changed && replaceResults.Count > 0)
                {
                    // Upward columns are fixed per line: an entry with k matches to its left on
                    // the line gains k times the length difference. For "a a a" the raw 5, 3, 1
                    // become 9, 5, 1.
                    if (searchUp)
                    {
                        int beginLine = -1;
                        List<SRResult> sRResults = new List<SRResult>();
                        foreach (var result in replaceResults)
                        {
                            if (beginLine != result.LineNumber)
                            {
                                if (sRResults.Count > 1)
                                {
                                    foreach (var value in sRResults.Select((value, i) => (value, i)))
                                    {
                                        var item = value.value;
                                        var i = value.i;
                                        item.ColNumber += ((sRResults.Count - i - 1) * (replaceText.Length - findText.Length));
                                    }
                                }
                                sRResults.Clear();
                                sRResults.Add(result);
                            }
                            else
                            {
                                sRResults.Add(result);
                            }

                            beginLine = result.LineNumber;
                        }

                        if (sRResults.Count > 1)
                        {
                            foreach (var value in sRResults.Select((value, i) => (value, i)))
                            {
                                var result = value.value;
                                var i = value.i;
                                result.ColNumber += ((sRResults.Count - i - 1) * (replaceText.Length - findText.Length));
                            }
                        }
                    }
                    results.AddRange(replaceResults);
                    // Text is rewritten once, after all lines are replaced.
                    Text = String.Join("\n", lines);
                }

                if (changed)
                {
                    UndoGroupClose();
                    return FindNextResult.OK;
                }
                else
                {
                    UndoGroupCancel();
                    return FindNextResult.NOTFOUND;
                }
            }
            else
            {
                int line = preLineNumber <= 0 ? searchUp ? lines.Count() - 1 : 0 : preLineNumber - 1;
                int col = preColNumber <= 0 ? 0 : preColNumber - 1;
                while (line >= 0 && line < lines.Count())
                {
                    var text = lines[line];
                    if (col >= 0 && col <= text.Length)
                    {
                        text = searchUp ? text.Substring(0, col) : text.Substring(col, text.Length - col);
                    }

                    var match = regex.Match(text);
                    if (match.Success)
                    {
                        int nCol = !searchUp && col >= 0 ? match.Index + 1 + col : match.Index + 1;
                        results.Add(new SRResult(line + 1, nCol, 0, declar ? 1 : 2, pouName, match.Value, replaceText));
                        // Only this occurrence is replaced in its line, and the whole text is
                        // rewritten before the result is marked.
                        lines[line] = lines[line].Substring(0, nCol - 1) + replaceText + lines[line].Substring(nCol - 1 + match.Value.Length);
                        Text = String.Join("\n", lines);

                        FindResult findResult = new FindResult();
                        findResult.Result = match;
                        findResult.StartPoint = edtCode.Parser.BaseStream.GetParsePoint(line + 1, nCol, true);
                        // The marked range spans the replacement text, not the found text.
                        findResult.EndPoint = edtCode.Parser.BaseStream.GetParsePoint(line + 1, nCol + replaceText.Length, true);
                        edtCode.MarkSearchResult(findResult, searchUp);
                        UndoGroupClose();
                        return FindNextResult.OK;
                    }

                    if (searchUp)
                        --line;
                    else
                        ++line;

                    col = -1;
                }

                UndoGroupCancel();
                SelectionCancel();

                return FindNextResult.NOTFOUND;
            }

        }

        /// <summary>
        /// Builds a literal search regex: the text is escaped, case is ignored unless matchCase is
        /// set, and RightToLeft is added going up, so Match returns the last hit in the prefix and
        /// Matches run right to left. ExplicitCapture keeps only the named group.
        /// </summary>
        private Regex? CreateSearchRegex(string text, bool matchCase, bool wholeWord, bool searchUp)
        {
            string pattern = text;
            if (pattern == string.Empty)
            {
                return null;
            }

            RegexOptions regexOption = 0;
            pattern = Regex.Escape(pattern);

            if (!matchCase)
            {
                regexOption |= RegexOptions.IgnoreCase;
            }
            if (searchUp)
            {
                regexOption |= RegexOptions.RightToLeft;
            }

            var newOption = regexOption | RegexOptions.ExplicitCapture;

            if (wholeWord)
            {
                // Whole-word search requires a non-word character or a line edge on both sides:
                // "ab" matches in "x ab" but not in "xab".
                pattern = string.Format(@"(?<=(^|\W))(?<{0}>{1})(?=(\W|$))", "Grp_4A719BA8B7594cb08B1779B91851604D", pattern);
            }

            return new Regex(pattern, newOption);
        }
        #endregion

        /// <summary>
        /// In declaration mode the flag is set to true whatever the argument.
        /// </summary>
        public void ReceiveVarChange(bool bIsVarChange)
        {
            _bVarChange = bIsVarChange;
            if (_bPosition)
            {
                _bVarChange = true;
            }
        }

        /// <summary>
        /// The flag is raised around the base paste so a list close during it restores the caret
        /// and selects the word, and then it is cleared.
        /// </summary>
        public override void Paste()
        {
            _isChangeCursor = true;
            base.Paste();
            _isChangeCursor = false;
        }

        /// <summary>
        /// Moves the cursor to a pixel point when it differs from the current position, avoiding
        /// redundant updates; a point below the last line moves it to the end of the code.
        /// </summary>
        public void SetCursorPos(Point pt)
        {
            Point ptVirtual = PointToVirtualPosition(pt);
            // An empty virtual point sets the caret to (int.MaxValue, int.MaxValue) and leaves
            // placement to the control.
            if (ptVirtual == Point.Empty)
            {
                CurrentPosition = new Point(int.MaxValue, int.MaxValue);
                return;
            }
            // A virtual line past the last line, or the current position itself, leaves the caret
            // unchanged.
            if (ptVirtual.Y > Parser.TotalLines || CurrentPosition == ptVirtual)
            {
                return;
            }
            CurrentPosition = ptVirtual;
        }

        protected void VarSelectedToMonitor(string sVarName)
        {
            OnVarSelected?.Invoke(sVarName, string.Empty, 1, false);
        }

        private void StEditor_SizeChanged(object sender, EventArgs e)
        {
            Console.WriteLine("111");
        }

        /// <summary>
        /// KeyUp handler: Ctrl+K comments and Ctrl+U uncomments; the two checks are independent.
        /// </summary>
        private void KeyAccesstor(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.K && e.Control)
            {
                CommentSelBlock();
            }

            if (e.KeyCode == Keys.U && e.Control)
            {
                CancelCommentBlock();
            }
        }

        private void AnnotateSelBlock(object sender, EventArgs e)
        {
            CommentSelBlock();
        }

        private void CancelNoteSelBlock(object sender, EventArgs e)
        {
            CancelCommentBlock();
        }

        /// <summary>
        /// Uses the selected text when there is any, otherwise the bridge's variable name at the
        /// caret, which can be empty.
        /// </summary>
        private void AddVarToMonitorForm(object sender, EventArgs e)
        {
            string strVarName = string.IsNullOrEmpty(SelectedText) ? GetVarNameOfPos(CurrentPosition) : SelectedText;
            VarSelectedToMonitor(strVarName);
        }

        /// <summary>
        /// Resolves the name the same way and forwards it to the parent; nothing happens without a
        /// parent control.
        /// </summary>
        private void JumpToFBInstanceMonitorView(object sender, EventArgs e)
        {
            STEditorControl _parentControl = _parentForm as STEditorControl;
            if (_parentControl != null)
            {
                string strVarName = string.IsNullOrEmpty(SelectedText) ? GetVarNameOfPos(CurrentPosition) : SelectedText;
                _parentControl.JumpFBInstanceView(strVarName);
            }
        }

        private void JumpToVarLocation(object sender, EventArgs e)
        {
            STEditorControl _parentControl = _parentForm as STEditorControl;
            if (_parentControl != null)
            {
                string strVarName = string.IsNullOrEmpty(SelectedText) ? GetVarNameOfPos(CurrentPosition) : SelectedText;
                _parentControl.JumpToVarLocation(strVarName);
            }
        }

        private void JumpToDataTypeLocation(object sender, EventArgs e)
        {
            STEditorControl _parentControl = _parentForm as STEditorControl;
            if (_parentControl != null)
            {
                string strVarName = string.IsNullOrEmpty(SelectedText) ? GetVarNameOfPos(CurrentPosition) : SelectedText;
                _parentControl.JumpToDataTypeLocation(strVarName);
            }
        }

        private void ModifyVarValue(object sender, EventArgs e)
        {
            STEditorControl? _parentControl = _parentForm as STEditorControl;
            if (_parentControl != null)
            {
                // The monitored variable at the caret, or just before it (the end of a selection), as a click on its value
                // finds it: only one that shows a value (an FB instance, array or structure has no value area).
                var line = GetLine(CurrentLine);
                IRenderedLexem? lexem = line?.FindLexemByColumn(CurrentColumn) as IRenderedLexem;
                if (string.IsNullOrEmpty(lexem?.DataType) && CurrentColumn > 1)
                {
                    lexem = line?.FindLexemByColumn(CurrentColumn - 1) as IRenderedLexem;
                }
                // A null lexem makes this lifted comparison false, so nothing is forwarded.
                if (lexem?.MTWidth > 0)
                {
                    _parentControl.ModifyVarValue(lexem.VarShowName, lexem.DataType, true);
                }
            }
        }

        private void OpUndo(object sender, EventArgs e)
        {
            Undo();
        }

        private void OpRedo(object sender, EventArgs e)
        {
            Redo();
        }

        private void OpCut(object sender, EventArgs e)
        {
            Cut();
        }

        private void OpCopy(object sender, EventArgs e)
        {
            Copy();
        }

        private void OpPaste(object sender, EventArgs e)
        {
            Paste();
        }

        private void OpDel(object sender, EventArgs e)
        {
            DeleteAll();
        }

        private void OpSelAll(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void OpExpendAll(object sender, EventArgs e)
        {
            ExpandAll();
        }

        private void OpCollapseAll(object sender, EventArgs e)
        {
            CollapseAll();
        }

        /// <summary>
        /// Cancels opening only outside declaration mode in read-only mode; in declaration mode the
        /// list opens and the open handler empties it when read-only.
        /// </summary>
        private void StContextChoiceBeforeOpen(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
            if (_bPosition)
                return;
            if (!ReadOnly)
                return;
            e.Cancel = true;
        }
   
        /// <summary>
        /// Rebuilds the list on open, or keeps the current items when nothing forces a rebuild; a
        /// read-only editor gets an empty list.
        /// </summary>
        private void StContextChoiceOpen(IContextChoiceController controller)
        {
            IntellisenseOpen = true;
            if (ReadOnly)
            {
                controller.Items.Clear();
                return;
            }

            // VarHasPoint comes first, so its side effects (_nestedType, _bHasPoint, _bVarChange)
            // happen on every open. A rebuild is forced by a dotted access, the reload flag, an
            // empty list, a changed variable table, or _bVarChange.
            if (!VarHasPoint() && !IsReloadIntelligence && controller.Items.Count != 0 && !IsTableVarModify() && !_bVarChange)
            {
                return;
            }

            controller.Items.Clear();
            controller.UseAutocomplete = true;
            IsReloadIntelligence = false;
            _bVarChange = false;

            // Remembered so StContextChoiceUpdate can close the list when the caret moves back
            // past it.
            _autoCrrPoint = CurrentPosition;
            List<PlcBridge.ManagedAutoCompeleteInfo> listCompelteInfo = new List<PlcBridge.ManagedAutoCompeleteInfo>();
            if (_bPosition)
            {
                // A dotted access in declaration mode leaves the list empty once and clears the
                // flag.
                if (_bHasPoint)
                {
                    _bHasPoint = false;
                    return;
                }
                if (_parentViewName != null)
                    PlcBridge.ManageWrapper.getAutoCompleteInfo(_parentViewName, true, string.Empty, listCompelteInfo);
                foreach (var item in StLexer.ListKeyword)
                {
                    // Only keyword sets whose SetId parses to the current POU type are added.
                    if (int.Parse(item.SetId) == _pouType)
                    {
                        foreach (string kind in item.SetKeyword)
                        {
                            controller.Items.Add(kind, kind, ContextChoiceController.Images["keyword"]);
                        }
                    }
                }
                foreach (var item in listCompelteInfo)
                {
                    controller.Items.Add(item.Text, item.Tip, item.InsertData, ContextChoiceController.Images[item.DataType]);
                }
                // Returns before the shared loop, so in this branch empty and "MOD" items are not
                // filtered.
                return;
            }
            else
            {
                if (_parentViewName == null)
                    return;
                if (_bHasPoint)
                {
                    // Member items are fetched for the dotted prefix unless it is just the view
                    // name plus "." on a non-function POU; in that case nothing is fetched and
                    // _bHasPoint stays set.
                    if (!(_parentViewName + ".").Equals(_nestedType) || _pouType == (int)PouTypeFrame.PLC_FRAME_FC)
                    {
                        PlcBridge.ManageWrapper.getAutoCompleteInfo(_parentViewName, false, _nestedType, listCompelteInfo);
                        _bHasPoint = false;
                        _bVarChange = true;
                    }
                }
                else
                {
                    // Without a dot, bridge items come with every Down template key (its Decl as
                    // tip) and the fold begin and end words.
                    PlcBridge.ManageWrapper.getAutoCompleteInfo(_parentViewName, false, string.Empty, listCompelteInfo);
                    foreach (var item in StLexer.DicDownAutoComplete)
                    {
                        controller.Items.Add(item.Key, item.Value.Decl, ContextChoiceController.Images["keyword"]);
                    }
                    foreach (var item in StLexer.ListFoldEnd)
                    {
                        controller.Items.Add(item, item, ContextChoiceController.Images["keyword"]);
                    }
                    foreach (var item in StLexer.ListFoldBegin)
                    {
                        controller.Items.Add(item, item, ContextChoiceController.Images["keyword"]);
                    }
                }
            }
            
            foreach (var item in listCompelteInfo)
            {
                if(item.Text == string.Empty)
                {
                    continue;
                }

                // Empty texts and "MOD" are skipped; items whose DataType has no image use the
                // "Default" image.
                if(item.Text == "MOD")
                {
                    continue;
                }
                
                controller.Items.Add(item.Text, item.Tip, item.InsertData, ContextChoiceController.Images[item.DataType] != null ? ContextChoiceController.Images[item.DataType] : ContextChoiceController.Images["Default"]);
            }
        }

        /// <summary>
        /// After a template insertion, the caret moves to the '^' target and the word before it is
        /// selected; then the flags are reset.
        /// </summary>
        private void StContextChoiceClose(IContextChoiceController controller, DialogResult dialogresult)
        {
            if (_isChangeCursor && CurrentPosition != _currentPoint)
            {
                CurrentPosition = _currentPoint;
            }
            // SetSelecttionText reads _isChangeCursor, so the flag must be cleared only after it.
            SelectionCancel();
            SetSelecttionText();
            IntellisenseOpen = false;
            _isChangeCursor = false;
        }

        /// <summary>
        /// Selects the word just before the cursor, from its start, but only while a cursor change
        /// is pending. It returns -2 when no word (only blanks or the line start) comes before it.
        /// </summary>
        private int SetSelecttionText()
        {
            // Returns -1 without selecting when no cursor change is pending.
            if (!_isChangeCursor)
                return -1;
            var ICurrentLine = GetLine(CurrentLine);
            var renderedLexemBack = ICurrentLine.FindLexemByColumn(CurrentColumn - 1);
            if (renderedLexemBack == null || string.IsNullOrWhiteSpace(renderedLexemBack.Text))
            {
                return -2;
            }
            // Selects from the lexem's first column to the caret on the same line: caret at column
            // 12 after "count" starting at column 7 selects columns 7 to 12.
            SetSelection(renderedLexemBack.Column, CurrentLine, CurrentColumn, CurrentLine);
            return 0;
        }

        /// <summary>
        /// Detects a caret right after "." or after a partial member following ".", and builds the
        /// dotted prefix by walking lexems leftwards. nestedIndex counts columns back from the
        /// caret: in "ab.c|" with the caret at column 5, it becomes 2 + (5 - 4) = 3, column 2,
        /// inside "ab", giving _nestedType "ab.".
        /// </summary>
        private bool VarHasPoint()
        {
            var virtualLine = GetLine(CurrentLine);
            int nestedIndex = 2;
            IRenderedLexem? currentLexem = virtualLine.FindLexemByColumn(CurrentColumn - 1) as IRenderedLexem; ;
            IRenderedLexem? lastLexem = (currentLexem?.Column ?? 0) > 1 ? virtualLine.FindLexemByColumn((currentLexem?.Column ?? 0) - 1) as IRenderedLexem : null;
            bool bNested = currentLexem != null && currentLexem.Text.Equals(".") || lastLexem?.Text.Contains(".") == true;
            if (lastLexem?.Text.Contains(".") == true)
            {
                nestedIndex += CurrentColumn - (currentLexem?.Column ?? 0);
            }
            if (bNested)
            {
                //首先判断光标是在.字符之后还是之前
                StringBuilder sb = new StringBuilder();
                IRenderedLexem? tmp = null;
                if (currentLexem != null && currentLexem.Text.Equals("."))
                {
                    tmp = currentLexem;
                }
                else
                {
                    tmp = lastLexem;
                }
                //前推到ST结构体对应类型
                MergeNestedVar(ref tmp, virtualLine, ref nestedIndex, ref sb);
                // Each further "." to the left is prepended and the name before it merged:
                // "x.ab.c|" yields "x.ab.".
                while(tmp != null && tmp.Text.Equals("."))
                {
                    //后推拼接
                    sb.Insert(0, tmp.Text);
                    if(MergeNestedVar(ref tmp, virtualLine, ref nestedIndex, ref sb) < 0)
                    {
                        break;
                    }
                }
                _nestedType = sb.ToString() + ".";
                _bHasPoint = true;
                _bVarChange = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prepends to sb the name that ends at nestedIndex, including a trailing "^" or bracket
        /// index, and moves nestedIndex past it. It returns 1 with lexem set to a "." found before
        /// the name, else -1. The name lexem is found by its last column, so adding its length
        /// lands just before it.
        /// </summary>
        private int MergeNestedVar(ref IRenderedLexem lexem, ILexemLine line, ref int nestedIndex, ref StringBuilder sb)
        {
            int isSquare = 0;

            //匹配后缀数组
            IRenderedLexem? lastLexem = GetLexemAtCurrentColumn(line, nestedIndex, 0);
            IRenderedLexem? lastLastLexem = GetLexemAtCurrentColumn(line, nestedIndex - 1, 0);
            // A "^" directly before a "." or "[" is taken in; the step uses the incoming lexem's
            // length, one for a ".", so "p^.|" becomes "p^".
            if ((lastLastLexem != null && lastLastLexem.Text.Contains(".")) || (lastLastLexem != null && lastLastLexem.Text.Contains("[")))
            {
                if (lastLexem != null && lastLexem.Text.Contains("^"))
                {
                    //match ^
                    sb.Insert(0, lastLexem.Text);
                    nestedIndex += lexem?.Length ?? 0;
                    lastLexem = GetLexemAtCurrentColumn(line, nestedIndex, 0);
                }
            }
            // A closing bracket starts a leftward walk that counts bracket depth; if "[", "1" and
            // "]" are separate lexems, "arr[1].|" yields "arr[1]".
            if (lastLexem != null && lastLexem.Text.Contains("]"))
            {
                //为数组则后推
                isSquare++;
                sb.Insert(0, lastLexem.Text);
                nestedIndex += 1;
                while (isSquare > 0)
                {
                    // The walk stops before reaching column 0 or a missing lexem, even with
                    // brackets still open.
                    if (CurrentColumn - nestedIndex < 1)
                    {
                        break;
                    }

                    lastLexem = GetLexemAtCurrentColumn(line, nestedIndex, 0);
                    if (lastLexem == null)
                    {
                        break;
                    }
                    isSquare += lastLexem.Text.Equals("]") ? 1 : lastLexem.Text.Equals("[") ? -1 : 0;
                    sb.Insert(0, lastLexem.Text);
                    nestedIndex += lastLexem.Length;
                }
            }
            // A second "^" check for a pointer that follows the bracketed part.
            lastLastLexem = GetLexemAtCurrentColumn(line, nestedIndex - 1, 0);
            if ((lastLastLexem != null && lastLastLexem.Text.Contains(".")) || (lastLastLexem != null && lastLastLexem.Text.Contains("[")))
            {
                if (lastLexem != null && lastLexem.Text.Contains("^"))
                {
                    //match ^
                    sb.Insert(0, lastLexem.Text);
                    nestedIndex += lexem?.Length ?? 0;
                }
            }
            //匹配变量名
            lexem = GetLexemAtCurrentColumn(line, nestedIndex, 0);
            sb.Insert(0, lexem?.Text);
            nestedIndex += lexem?.Length ?? 0;
            //匹配下一个.
            IRenderedLexem? last = GetLexemAtCurrentColumn(line, nestedIndex, 0);
            // Another "." before the name means the chain continues; nestedIndex then points past
            // that dot.
            if (last != null && last.Text.Equals("."))
            {
                nestedIndex += 1;
                lexem = last;
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Lexem at column CurrentColumn - nestedIndex + offset; every call here passes 0 as
        /// offset.
        /// </summary>
        private IRenderedLexem? GetLexemAtCurrentColumn(ILexemLine line, int nestedIndex, int offset = 0)
        {
            return line.FindLexemByColumn(CurrentColumn - nestedIndex + offset) as IRenderedLexem;
        }

        /// <summary>
        /// Searches the parent on each call instead of using _parentForm, so it works before
        /// InitConfig.
        /// </summary>
        private bool IsTableVarModify()
        {
            STEditorControl? _parentControl = StCheck.FindParentOfType<STEditorControl>(this);
            if (_parentControl != null && _parentControl.IsVarTableModify())
            {
                return true;
            }
            return false;
        }

        private string RemoveOperators(string str)
        {
            if(str.Contains("$"))
            {
                return str;
            }
            char[] operators = { '+', '-', '*', '/', '>', '<', '=', '(', ')', ',', ' ' };

            return new string(str.Where(c => !operators.Contains(c)).ToArray());
        }

        /// <summary>
        /// Drops every "(*" and every matched "*)" but keeps the text between them: "x (* y *) z"
        /// becomes "x  y  z". A "*)" with no open "(*" before it stays.
        /// </summary>
        private string RemoveMutiComment(string input)
        {
            StringBuilder result = new StringBuilder();

            int commentLevel = 0;
            for (int i = 0; i < input.Length; i++)
            {
                if (i < input.Length - 1 && input[i] == '(' && input[i + 1] == '*')
                {
                    commentLevel++;
                    i++;
                    continue;
                }

                if (i < input.Length - 1 && input[i] == '*' && input[i + 1] == ')' && commentLevel > 0)
                {
                    commentLevel--;
                    i++;
                    continue;
                }

                result.Append(input[i]);
            }
            return result.ToString();
        }

        /// <summary>
        /// Spacing is recalculated and everything repainted after each zoom change.
        /// </summary>
        private void OnZoomFactorChanged(object sender, ValueChangedEventArgs e)
        {
            edtCode.RecalculateSpaces(VisibleLineCount);
            edtCode.InvalidateAll();
        }

        /// <summary>
        /// Prepares template text for insertion and moves _currentPoint to the '^' marker. For "
        /// IF" with the caret at column 7 and a template "IF ^ THEN\n\nEND_IF", lines after the
        /// first get four spaces, '^' at index 3 gives 3 - 2 = 1, and the caret target becomes
        /// column 8. The result goes back through the ref argument and is also returned.
        /// </summary>
        private string ProcessCursorAndInsertText(ref string strAuto)
        {
            _isChangeCursor = true;
            _currentPoint.X = CurrentColumn;
            var renderedLexemBack = GetLine(CurrentLine).FindLexemByColumn(CurrentColumn - 1);
            int newOffsetPos = 0;
            int offsetPos = 0;
            int tabOffset = 0;
            int pos = 0;
            var lines = strAuto.Split('\n');
            // At column 1, or for a one-line template, no indentation is added.
            if(CurrentColumn != 1 && lines.Length > 1)
            {
                var s = GetLineText(CurrentLine).Substring(0, CurrentColumn - 1 - renderedLexemBack.Length);
                // Every character but a tab becomes a space, so "\tab := " becomes "\t" plus six
                // spaces and keeps its displayed width.
                s = Regex.Replace(s, @"[^\t]", " ");
                lines[lines.Length - 1] = s + lines[lines.Length - 1];
                for (var i = 1; i < lines.Length - 1; ++i)
                {
                    lines[i] = s + lines[i];
                }
                strAuto = string.Join("\n", lines);
            }
                
            foreach (string str in lines)
            {
                if (str.Contains('^'))
                {
                    // The first '^' in the whole text belongs to this line, since earlier lines
                    // contain none; only that one is removed.
                    pos = strAuto.IndexOf('^');
                    tabOffset = str.IndexOf('^');
                    // On the first line the cursor offset is measured from the start of the typed
                    // word, so the word's length is subtracted. For example, '^' at index 6 with 3
                    // typed characters moves the cursor 3 columns right. On later lines the index
                    // already includes the indent, so it gives the column directly.
                    newOffsetPos += offsetPos == 0 ? tabOffset - renderedLexemBack.Length : tabOffset + 1 - CurrentColumn;
                    strAuto = strAuto.Remove(pos, 1);

                    _currentPoint.X += newOffsetPos;
                    // The target line moves down by the number of template lines before the marker
                    // line.
                    _currentPoint.Y += offsetPos;
                    break;
                }
                offsetPos++;
            }
            return strAuto;
        }

        /// <summary>
        /// Appends bridge entries to the baseline: -1 without a view name, -2 when bInit is false,
        /// else 0. Unlike the custom set, types other than NULL, EDT_UNIT or the instance classes
        /// become STRUCT, and "MOD" is skipped. Entries are appended, so each call with bInit true
        /// adds them again.
        /// </summary>
        private int LoadInnerHightLight(bool bInit)
        {
            List<PlcBridge.ManagedAutoCompeleteInfo> listCompelteInfo = new List<PlcBridge.ManagedAutoCompeleteInfo>();
            if (_parentViewName == null)
                return -1;
            if (!bInit)
                return -2;
            PlcBridge.ManageWrapper.getAutoInnerCompleteInfo(_parentViewName, _bPosition, string.Empty, listCompelteInfo);
            string strText = string.Empty;
            foreach (var item in listCompelteInfo)
            {
                strText = RemoveOperators(item.Text);
                if (strText == "MOD")
                    continue;
                ConfigLexem configLexem;
                if (item.Type == PlcBridge.ClassType.NULL || item.Type == PlcBridge.ClassType.EDT_UNIT)
                {
                     configLexem = new ConfigLexem(strText, string.Empty, Lanvaria.Windows.Forms.Edit.Enums.FormatType.NONENUM, false);
                }
                else if(item.Type == PlcBridge.ClassType.PROGRAM || item.Type == PlcBridge.ClassType.GLOBAL || item.Type == PlcBridge.ClassType.CONDITION || item.Type == PlcBridge.ClassType.INTERRUPT || item.Type == PlcBridge.ClassType.TIMER || item.Type == PlcBridge.ClassType.MODULE)
                {
                     configLexem = new ConfigLexem(strText, string.Empty, Lanvaria.Windows.Forms.Edit.Enums.FormatType.INSTANCET, false);
                }
                else
                {
                     configLexem = new ConfigLexem(strText, string.Empty, Lanvaria.Windows.Forms.Edit.Enums.FormatType.STRUCT, false);
                }
                _listInitLexems.Add(configLexem);
            }
            return 0;
        }

        private string GetCheckString(string text, int line, ref int offsetLine)
        {
            // Empty text, a line of 0 or less, or a line past the end returns an empty string and
            // leaves offsetLine unchanged.
            if (string.IsNullOrEmpty(text) || line <= 0)
            {
                return string.Empty;
            }

            // Lines are split on "\r\n" only.
            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            if(lines.Count() < line)
            {
                return string.Empty;
            }

            var checkLine = lines.Where((s, index) => index < line - 1).ToArray() ?? Array.Empty<string>();

            string checkText = checkLine.Count() > 0 ?  string.Join("\r\n", checkLine) + "\r\n" : string.Empty ;
            int index = checkText.LastIndexOf("*)");
            if (index >= 0)
            {
                checkText = checkText.Substring(index + 2);
            }
            index = checkText.LastIndexOf(";");
            if (checkText.LastIndexOf("(*") < 0 && index >= 0)
            {
                checkText = checkText.Substring(index + 1);
            }
            var checkVarName = checkText + lines[line - 1];
            var virtualCheck = checkVarName.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            offsetLine = checkLine.Count() + 1 - virtualCheck.Count();
            return checkVarName;
        }

        /// <summary>
        /// The bridge expands the lexem at a position into the full variable name using the whole
        /// line text and the column; an empty line, no lexem, empty lexem text or a negative bridge
        /// result gives an empty string.
        /// </summary>
        private string GetVarNameOfPos(Point pos)
        {
            var virtualLine = GetLine(pos.Y);
            if (virtualLine == null || virtualLine.LineLexems.Count == 0)
            {
                return string.Empty;
            }
            ILexem lexem = virtualLine.FindLexemByColumn(pos.X);
            if (lexem == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(lexem.Text))
            {
                return string.Empty;
            }

            var sLine = string.Join("", virtualLine.LineLexems.OfType<ILexem>().Select(lexem => lexem.Text));
            string checkVarName = string.Empty;
            if (PlcBridge.ManageWrapper.getSTVarNameOfPos(_parentViewName, sLine, lexem.Text, pos.X, ref checkVarName) < 0)
            {
                return string.Empty;
            }
            return checkVarName;
        }
    }
}
