/*
 * The core of a text editing control on top of the scrolling base: it owns a LexemParser over a
 * stream, a cursor manager, the selection, undo grouping state, popups and the tip window, and
 * ties them together. OpenStream and CreateParser build a fresh parser and subscribe to its text
 * events, which mark scroll info stale and repaint unless LockUpdate holds. Caret moves go through
 * CurrentPosition, which clamps to the text; UpdateScrollInfo then resizes the bars and scrolls
 * the caret into view. Client points map to (column, line) positions through TextDrawOffset and
 * AutoScrollPosition, the same origin the cursor manager draws from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Lanvaria.Shared.Utils.KeyBinding;
using Lanvaria.Shared.Utils.KeyBinding.Implementation;
using Lanvaria.Windows.Forms.Edit.Args;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;
using Lanvaria.Windows.Forms.Edit.Implementation.Controller;
using Lanvaria.Windows.Forms.Edit.Implementation.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Formatting;
using Lanvaria.Windows.Forms.Edit.Implementation.IO;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Implementation.SnippetsManagement;
using Lanvaria.Windows.Forms.Edit.Implementation.ToolTipping;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit
{
    /// <summary>The last insert or delete, used to group typing into one undo step.</summary>
    public class LastOperation
    {
        public bool Insert;
        /// <summary>
        /// Starts as the empty string so readers never meet null.
        /// </summary>
        public string InsertText = string.Empty;
        public int StartLine;
        public int StartColumn;
        public int EndLine;
        public int EndColumn;
    }

    /// <summary>Texts of the editor's exceptions.</summary>
    public static class ExceptionTextLocalizer
    {
        public const string DEF_EXCEPTION_UNNAMED_68 = "The file name must not be empty.";
        public const string DEF_EXCEPTION_UNNAMED_73 = "The line does not exist.";
        public const string DEF_EXCEPTION_UNNAMED_77 = "The editor has no parser.";
        public const string DEF_EXCEPTION_UNNAMED_78 = "The editor has no open stream.";
        public const string DEF_EXCEPTION_UNNAMED_79 = "The editor has no configuration.";
        public const string DEF_EXCEPTION_UNNAMED_80 = "The editor has no cursor.";
        public const string DEF_EXCEPTION_UNNAMED_81 = "The insertion point is outside the text.";
    }

    public partial class StreamEditControl
    {
        #region Constants
        protected readonly string DEF_LAYER_NAME_READONLY = "ReadOnly";
        protected readonly string DEF_LAYER_NAME_LINEBACKCOLOR_DYNAMIC = "LineBackColorDynamic";
        protected readonly string DEF_LAYER_NAME_LINEBACKCOLOR_OVER = "LineBackColorOver";
        protected readonly string DEF_LAYER_NAME_BORDER_DYNAMIC = "BorderDynamic";
        protected readonly string DEF_LAYER_NAME_UNDERLINE = "Underline";
        protected readonly string DEF_LAYER_NAME_SEARCH = "SearchMark";
        /// <summary>
        /// Width in pixels of the collapse glyph column, added to TextDrawOffset while ShowCollapse
        /// is on.
        /// </summary>
        protected const int DEF_COLLAPSE_AREA = 12;
        protected const float DEF_LINE_SCROLLING_STEP_SLOW = 3f;
        protected const int DEF_LONGOP_TIMER_DELAY = 500;
        protected const int DEF_NUMBERS_SIZE = 1000;
        /// <summary>
        /// Width in pixels of the selection margin, added to TextDrawOffset and used by the
        /// selection-area hit test.
        /// </summary>
        protected const int DEF_SELECTION_MARGIN = 6;
        #endregion

        #region Fields
        protected LexemParser m_parser;
        protected StreamWrapper m_wrapper;
        /// <summary>
        /// Read through the current parser on each access, so it is null while no parser exists and
        /// follows a parser replaced by CreateParser.
        /// </summary>
        protected FormatManager m_formatManager => m_parser?.Formats;
        protected Config m_Configuration = new Config();
        public CursorManager m_CursorManager;
        protected KeyProcessor m_keyBinder;
        protected ComplexTextRange m_selection = new ComplexTextRange();
        protected LastOperation m_lastOperation = new LastOperation();
        /// <summary>
        /// Undo queue lengths recorded before grouped changes; the Text setter pushes the length
        /// from before its delete and insert.
        /// </summary>
        protected Stack<int> m_UndoMarkers = new Stack<int>();
        protected bool m_bGroupUndo = true;
        protected bool m_bModified;
        protected int[] m_arrTabStops = new int[0];
        protected bool m_bUseTabStops;
        protected bool m_bUseTabs = true;
        protected bool m_bAllowInsertBeforeReadonlyNewLine;
        protected bool m_bInsertingBeforeReadonlyNewLine;
        protected IDynamicFormatsLayer readOnly_layer;
        protected CodeSnippetsManager m_codeSnippetsManager = new CodeSnippetsManager();
        protected CodeSnippetsPopupController m_codeSnippetsPopupController = new CodeSnippetsPopupController();
        protected ContextPrompt m_contextPrompt;
        protected ContextChoiceController m_controllerContextChoice;
        protected IntellisenseType m_IntellisenseType = IntellisenseType.ContextChoice;
        public ToolTipWindow m_tip;
        protected TracerInvalidation m_tracerInvalidation;
        protected ArrayList m_listCollapsed = new ArrayList();
        protected ArrayList m_listNotCollapsed = new ArrayList();
        protected ArrayList m_listNewLines = new ArrayList();
        protected bool multiEndBlock = true;
        protected ArrayList selectionToInsert = new ArrayList();
        protected string originalText = string.Empty;
        protected IConfigLanguage previousLanguage;
        protected bool canResetColorSetting;
        protected System.Threading.Timer threadingTimer;
        protected int m_operationLevel;
        protected bool isShowing;
        protected bool m_bUpdateScrollInfo;
        protected bool m_bClosing;
        protected RenderedLine m_lastLineForBeforeCoordsChanged;
        protected int m_lastBottomYForBeforeCoordsChanged;
        protected ArrayList m_endingFormats;
        protected int m_iPrintPageNumber;
        protected bool m_bShowUserMargin;
        protected int m_iUserMarginWidth = 20;
        protected bool m_bAllowMouseCursorChange = true;
        protected bool m_bAlwaysShowScrollers;
        protected bool m_bDisableScrollers;
        protected bool m_bLoadConfigFile;
        protected bool m_bInsertDroppedFileIntoText = true;
        protected ComplexTextRange m_rangeDragging;
        protected bool m_bDraggingSelectedText;
        protected bool m_bClickedInSelection;
        protected bool m_bClickedInSelectionMargin;
        protected bool m_bClickedInText;
        protected bool m_bDoubleClicked;
        protected Point m_doubleClickedPoint;
        protected Point m_pointClickPosition;
        protected Point m_mouseDownPoint;
        protected int m_iLastLineInLineSelection = -1;
        protected bool m_bSelecting;
        protected bool m_blockAlt;
        protected bool altkey;
        protected bool m_bAltPressed;
        protected bool m_bKeyPressHandled;
        protected bool m_bKeyUpHandled;
        protected bool m_MouseOperation;
        protected bool m_KeyOperation;
        protected bool m_BlockSelectionModeDeactivate;
        protected bool m_bTransferFocusOnTab;
        protected bool isKeyPressed;
        protected bool isMouseUp = true;
        protected bool isToolTipOn;
        protected Point m_position;
        protected bool editline;
        protected Point MouseMovePoint;
        protected Point MousedownPoint;
        protected Point Mouseuppoint;
        protected int phyLineCount;
        /// <summary>"UnDo" or "ReDo" while an undo or redo runs, else empty.</summary>
        protected string undoOrRedo = string.Empty;
        protected RectangleF DragDropRectangle = RectangleF.Empty;
        protected DragDropEffects DragResult = DragDropEffects.None;
        /// <summary>
        /// Nesting count of LockUpdate; while above zero, text changes and InvalidateAll do not
        /// repaint.
        /// </summary>
        private int m_updateLock;
        private int m_selectionLock;
        private int m_undoGroupLevel;
        private bool m_readOnly;
        /// <summary>
        /// Kept here and copied into each new parser's Formats, so the zoom survives a language
        /// change.
        /// </summary>
        private float m_zoomFactor = 1f;
        /// <summary>
        /// Pixel width of the line-number margin, set by RecalculateSpaces and read by
        /// CollapsingAreaOffset.
        /// </summary>
        private int m_lineNumbersWidth;
        private IConfigLanguage m_language;
        private EditControlStyle m_style = EditControlStyle.Default;
        #endregion

        public StreamEditControl()
        {
            // The parser is handed over as a delegate, so the cursor manager reaches the current
            // parser even after CreateParser replaces it.
            m_CursorManager = new CursorManager(this, () => m_parser);
            // Client point where document (0, 0) is drawn: the left margins plus the negative
            // scroll offsets, e.g. TextDrawOffset 60 scrolled 100 px down gives (60, -100).
            m_CursorManager.DrawOrigin = () => new Point(TextDrawOffset + AutoScrollPosition.X, AutoScrollPosition.Y);
            m_CursorManager.LineChanged += OnCursorManagerLineChanged;
            m_CursorManager.CoordinatesChanged += OnCursorManagerCoordinatesChanged;
            m_CursorManager.BeforeCoordinatesChange += OnCursorManagerBeforeCoordinatesChange;
            m_controllerContextChoice = new ContextChoiceController(this);
            m_contextPrompt = new ContextPrompt(this);
            m_tip = new ToolTipWindow();
            m_tracerInvalidation = new TracerInvalidation(this);
            Bookmarks = new Bookmarks(this);
            BackColor = SystemColors.Window;
            Cursor = Cursors.IBeam;
            AllowDrop = true;
            // The language is set before OpenStream, which builds the parser for it.
            m_language = m_Configuration.DefaultLanguage;
            // An empty stream gives the control a parser from construction on.
            OpenStream(string.Empty);
            InitializeToolTipTimer();
        }

        #region Stream and parser
        /// <summary>Opens a new text stream with the given text under the current language.</summary>
        protected void OpenStream(string text)
        {
            // Each call replaces the wrapper and its stream; CreateParser detaches the previous
            // parser.
            m_wrapper = new StreamWrapper(new BaseStream());
            CreateParser(m_language);
            if (!string.IsNullOrEmpty(text))
            {
                // Undo recording is off while the initial text goes in, so loading it adds nothing
                // to the undo queue.
                m_parser.RecordUndo = false;
                m_parser.Insert(0, NormalizeNewLines(text), TextChange.Inserted, false);
                m_parser.RecordUndo = true;
            }
        }

        protected void CreateParser(IConfigLanguage language)
        {
            if (m_parser != null)
            {
                // The old parser is unsubscribed and detached first so its events no longer reach
                // this control.
                DestroyParser();
            }
            m_parser = new LexemParser(m_wrapper.Stream, language);
            m_parser.Formats.ZoomFactor = m_zoomFactor;
            // An explicit tab size (above zero) overrides the language's; zero keeps the
            // language's spaces per tab.
            if (m_tabSize > 0)
            {
                m_parser.Formats.SpacesInTab = m_tabSize;
            }
            m_parser.TextInserting += OnTextInserting;
            m_parser.TextDeleting += OnTextDeleting;
            m_parser.TextInserted += OnTextInserted;
            m_parser.TextDeleted += OnTextDeleted;
            // Added next to the specific handlers on both events, so every insert and delete also
            // marks scroll info stale and repaints.
            m_parser.TextInserted += OnParserTextChanged;
            m_parser.TextDeleted += OnParserTextChanged;
            m_parser.LexemsChanged += OnParserLexemsChanged;
            m_bUseTabs = m_parser.Formats.UseTabs;
            // The line-number margin is sized for the new parser's line count.
            RecalculateSpaces(m_parser.TotalLines);
        }

        protected void DestroyParser()
        {
            if (m_parser == null)
            {
                return;
            }
            m_parser.TextInserting -= OnTextInserting;
            m_parser.TextDeleting -= OnTextDeleting;
            m_parser.TextInserted -= OnTextInserted;
            m_parser.TextDeleted -= OnTextDeleted;
            m_parser.TextInserted -= OnParserTextChanged;
            m_parser.TextDeleted -= OnParserTextChanged;
            m_parser.LexemsChanged -= OnParserLexemsChanged;
            m_parser.Detach();
            m_parser = null;
        }

        private void OnParserTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only flagged here; UpdateScrollInfo recomputes the bars later and clears the flag.
            m_bUpdateScrollInfo = true;
            if (m_updateLock == 0)
            {
                Invalidate();
            }
        }

        private void OnParserLexemsChanged(object sender, EventArgs e)
        {
            InvalidateAll();
        }

        /// <summary>
        /// CR LF and lone CR first become LF, then each LF becomes CR LF, so "a\rb\nc\r\nd" ends as
        /// "a\r\nb\r\nc\r\nd"; going through LF first keeps existing CR LF pairs from doubling.
        /// </summary>
        protected static string NormalizeNewLines(string text) => text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");

        /// <summary>Starts an empty text.</summary>
        public void New()
        {
            // When CloseStream returns false the current text stays as it is.
            if (!CloseStream())
            {
                return;
            }
            OpenStream(string.Empty);
            ResetUndoInfo();
            CurrentPosition = new Point(1, 1);
            InvalidateAll();
        }

        /// <summary>Closes the text and starts an empty one.</summary>
        public new void Close()
        {
            New();
        }

        protected void ChangeEncoding(Encoding encoding, bool notify)
        {
            if (m_wrapper != null)
            {
                m_wrapper.Encoding = encoding;
            }
        }

        /// <summary>
        /// False when a ChangingStream handler set Cancel; with no handlers it returns true.
        /// </summary>
        protected bool RaiseChangingStreamEvent()
        {
            CancelEventArgs e = new CancelEventArgs();
            ChangingStream?.Invoke(this, e);
            return !e.Cancel;
        }

        public event CancelEventHandler ChangingStream;
        #endregion

        #region Properties
        [Browsable(false)]
        public LexemParser Parser => m_parser;

        public CursorManager CursorManager => m_CursorManager;

        public Config Configurator
        {
            get => m_Configuration;
            // Null is replaced by a new default Config, so the getter does not return null.
            set => m_Configuration = value ?? new Config();
        }

        /// <summary>The language of the text; setting it re-lexes the text.</summary>
        public IConfigLanguage Language
        {
            get => m_language;
            set
            {
                // Null or the same language changes nothing; otherwise the parser is rebuilt for
                // the new language, which lexes the stream again.
                if (value == null || value == m_language)
                {
                    return;
                }
                m_language = value;
                CreateParser(value);
                OnLanguageChanged();
                // The cursor manager updates after the new parser exists, since it reads positions
                // through it.
                m_CursorManager.Update();
                InvalidateAll();
            }
        }

        public bool ReadOnly
        {
            get => m_readOnly;
            set
            {
                m_readOnly = value;
                InvalidateAll();
            }
        }

        public bool EnableBlockSelection { get; set; }
        public SelectionMode SelectionMode { get; set; } = SelectionMode.Stream;
        public bool VirtualSpaceMode { get; set; }
        public bool WordWrap { get; set; }
        public bool FromIndentClick { get; set; }
        public bool RespectTabStopsOnInsertingText { get; set; }
        public bool AllowDeleteReadOnlyRegion { get; set; }
        public bool ExtendSelectionToFarRight { get; set; } = true;
        public bool EnableInlineCollapsing { get; set; }
        public bool HighlightCurrentLine { get; set; }
        public Color CurrentLineHighlightColor { get; set; } = Color.FromArgb(255, 242, 157);
        public Color SelectionTextColor { get; set; } = Color.FromArgb(173, 214, 255);
        public bool ShowIndentationGuidelines { get; set; }
        public bool ShowLineNumbers { get; set; } = true;

        /// <summary>Tab width in spaces (the language's until set).</summary>
        public int TabSize
        {
            // Zero means unset: the parser's SpacesInTab is used, or 4 without a parser.
            get => m_tabSize > 0 ? m_tabSize : m_parser?.Formats.SpacesInTab ?? 4;
            set
            {
                // Values below 1 become 1; the value is stored so CreateParser applies it to later
                // parsers too.
                m_tabSize = Math.Max(1, value);
                if (m_parser != null)
                {
                    m_parser.Formats.SpacesInTab = m_tabSize;
                    // The parser is invalidated so lines are measured with the new tab width
                    // before the cursor is recomputed.
                    m_parser.Invalidate();
                    m_CursorManager.Update();
                }
                InvalidateAll();
            }
        }
        private int m_tabSize;
        public bool ShowIndicatorMargin { get; set; } = true;
        public bool ShowSelectionMargin { get; set; }
        public int MarkerAreaWidth { get; set; } = 16;
        public AutoIndentMode AutoIndentMode { get; set; } = AutoIndentMode.NORMAL;
        public bool EnableSmartInBlockIndent { get; set; }
        public bool UseAutoreplaceTriggers { get; set; }
        public bool ShowOutliningTooltip { get; set; } = true;
        public bool ShowContextTooltip { get; set; } = true;
        public int ToolTipDelay { get; set; } = 500;
        public bool AllowZoom { get; set; } = true;
        public float MinimumZoomFactor { get; set; } = 0.5f;
        public float MaximumZoomFactor { get; set; } = 2f;
        public bool WrapAroundSearch { get; set; } = true;
        public bool LikeVisualStudioSearch { get; set; }
        public string TextToFind { get; set; } = string.Empty;
        public bool InsertMode
        {
            get => m_CursorManager.InsertMode;
            set
            {
                m_CursorManager.InsertMode = value;
                m_CursorManager.Update();
                OnInsertModeChanged();
            }
        }

        /// <summary>Collapse glyphs are shown.</summary>
        public bool ShowCollapse { get; set; } = true;

        public bool ShowUserMargin
        {
            get => m_bShowUserMargin;
            set => m_bShowUserMargin = value;
        }

        public MarginPlacement UserMarginPlacement { get; set; } = MarginPlacement.Right;
        public int UserMarginWidth => m_iUserMarginWidth;
        public int LeftUserMarginOffset => 0;

        /// <summary>X of the collapse glyph column.</summary>
        public int CollapsingAreaOffset => (ShowIndicatorMargin ? MarkerAreaWidth : 0) + (ShowLineNumbers ? m_lineNumbersWidth : 0);

        /// <summary>X where the text area starts (the width of the left margins).</summary>
        public int TextDrawOffset => CollapsingAreaOffset + (ShowCollapse ? DEF_COLLAPSE_AREA : 0) + (ShowSelectionMargin ? DEF_SELECTION_MARGIN : 0) + 4;

        /// <summary>
        /// The scroll base subtracts the left margins from the horizontal view: indicator 16 + line
        /// numbers 32 + collapse 12 + 4 gives 64 px with the selection margin off.
        /// </summary>
        public override int ScrollOffsetLeft => TextDrawOffset;

        public bool DisableScrollers
        {
            get => m_bDisableScrollers;
            set
            {
                m_bDisableScrollers = value;
                OnDisableScrollersChanged();
            }
        }

        public bool DisableHorizontalScroller { get; set; }
        public bool DisableVerticalScroller { get; set; }

        public bool TransferFocusOnTab
        {
            get => m_bTransferFocusOnTab;
            set => m_bTransferFocusOnTab = value;
        }

        /// <summary>
        /// True only while the controller exists and its popup is visible.
        /// </summary>
        public bool ContextChoiceOn => m_controllerContextChoice != null && m_controllerContextChoice.IsVisible;
        public bool ContextPromptOn => m_contextPrompt != null && m_contextPrompt.IsVisible;
        public IContextChoiceController ContextChoiceController => m_controllerContextChoice;
        public bool IsSelecting { get; set; }
        public Cursor SelectLineCursor => Cursors.Arrow;
        public Form ContextMenuOptionsForm { get; set; }
        public EditControlStyle Style
        {
            get => m_style;
            set => m_style = value;
        }
        public Bookmarks Bookmarks { get; }
        public object IndentGuideline { get; set; }
        public bool Modified => m_bModified;

        /// <summary>The EditControl that hosts this control, if any.</summary>
        public EditControl EditControl => GetContainerControl() as EditControl;

        protected EditControl editControl => EditControl;

        public ComplexTextRange Selection => m_selection;

        public float ZoomFactor
        {
            get => m_zoomFactor;
            set
            {
                // Clamped into MinimumZoomFactor..MaximumZoomFactor, 0.5..2 by default, so 3
                // becomes 2.
                float z = Math.Max(MinimumZoomFactor, Math.Min(MaximumZoomFactor, value));
                // Changes under 0.0001 are ignored, so setting the same zoom raises no event.
                if (Math.Abs(z - m_zoomFactor) < 0.0001f)
                {
                    return;
                }
                float old = m_zoomFactor;
                m_zoomFactor = z;
                if (m_parser != null)
                {
                    m_parser.Formats.ZoomFactor = z;
                    m_parser.Invalidate();
                    // The line-number margin depends on the zoomed digit width, so it is
                    // recomputed.
                    RecalculateSpaces(m_parser.TotalLines);
                }
                UpdateScrollInfo();
                InvalidateAll();
                // Raised last, with the old and new factor, after the view was updated.
                ZoomFactorChanged?.Invoke(this, new ValueChangedEventArgs(old, z));
            }
        }

        public event ValueChangedEventHandler ZoomFactorChanged;

        public override string Text
        {
            get => m_parser == null ? string.Empty : m_parser.BaseStream.Text;
            set
            {
                if (m_parser == null)
                {
                    OpenStream(string.Empty);
                }
                // Null becomes the empty text, and newlines are normalized to CR LF.
                string text = NormalizeNewLines(value ?? string.Empty);
                StopSelection();
                SelectionCancel();
                // Queue length before the replacement; it is pushed as a marker only when grouping
                // is on and the delete or insert recorded something, so both edits sit after one
                // marker.
                int marker = m_parser.UndoQueueLength;
                m_parser.Delete(0, m_parser.BaseStream.Length, TextChange.Deleted, true);
                m_parser.Insert(0, text, TextChange.Inserted, true);
                if (m_parser.UndoQueueLength > marker && m_bGroupUndo)
                {
                    m_UndoMarkers.Push(marker);
                }
                // A fresh LastOperation, so later typing is not grouped with the replacement.
                m_lastOperation = new LastOperation();
                m_bModified = true;
                CurrentPosition = new Point(1, 1);
                RecalculateSpaces(m_parser.TotalLines);
                UpdateScrollInfo();
                InvalidateAll();
                RaiseUpdateChangedStateEvent();
            }
        }
        #endregion

        #region Caret
        /// <summary>Caret place: X the 1-based column, Y the 1-based line.</summary>
        public Point CurrentPosition
        {
            get => m_CursorManager.CursorVirtualCoordinates.Position;
            set
            {
                if (m_parser == null)
                {
                    return;
                }
                // Line clamped into 1..TotalLines: 500 in a 120-line text becomes 120.
                int line = Math.Max(1, Math.Min(value.Y, m_parser.TotalLines));
                RenderedLine rl = (RenderedLine)m_parser.GetLine(line);
                int col = Math.Max(1, value.X);
                // Unless in virtual space mode or with SelectionMode None, the column is capped at
                // one past the line end: column 40 on a 10-character line becomes 11.
                if (!VirtualSpaceMode && SelectionMode != SelectionMode.None)
                {
                    col = Math.Min(col, rl.LineLength + 1);
                }
                m_CursorManager.CursorVirtualCoordinates.Position = new Point(col, line);
            }
        }

        public int CurrentLine
        {
            get => CurrentPosition.Y;
            // Keeps the other coordinate and goes through the same clamping as CurrentPosition.
            set => CurrentPosition = new Point(CurrentColumn, value);
        }

        public int CurrentColumn
        {
            get => CurrentPosition.X;
            set => CurrentPosition = new Point(value, CurrentLine);
        }

        protected RenderedLine CurrentLineInstanceInternal => m_parser?.GetLine(CurrentLine) as RenderedLine;

        public string CurrentLineText => CurrentLineInstanceInternal?.Text ?? string.Empty;

        /// <summary>The caret as a physical parse point.</summary>
        public IParsePoint GetRealCursorPosition()
        {
            // Null when no parse point is found for the caret place.
            CoordinatePoint p = GetNearestParsePointLeft(CurrentLine, CurrentColumn);
            return p?.PhysicalPoint;
        }

        public void GoTo(int line, int column = 1)
        {
            if (m_parser == null)
            {
                return;
            }
            // The requested place is snapped to the parse point the parser returns, and the caret
            // goes to that point's virtual line and column.
            CoordinatePoint p = m_parser.GetNearestParsePointLeft(Math.Max(1, line), Math.Max(1, column));
            StopSelection();
            SelectionCancel();
            CurrentPosition = new Point(p.VirtualColumn, p.VirtualLine);
            UpdateScrollInfo();
        }

        public void MoveToLineStart()
        {
            int indent = IndentLength(CurrentLineText);
            // Toggles between the end of the indent and column 1: with 4 leading spaces the caret
            // goes to column 5, and from column 5 to column 1.
            int target = CurrentColumn == indent + 1 ? 1 : indent + 1;
            CurrentColumn = target;
        }

        public void MoveToLineEnd()
        {
            RenderedLine line = CurrentLineInstanceInternal;
            if (line != null)
            {
                // Column one past the last character.
                CurrentColumn = line.LineLength + 1;
            }
        }

        /// <summary>Number of spaces and tabs at the start of a text.</summary>
        protected static int IndentLength(string text)
        {
            int n = 0;
            while (n < text.Length && (text[n] == ' ' || text[n] == '\t'))
            {
                n++;
            }
            return n;
        }

        protected IRenderedLexem GetLexemUnderCursor()
        {
            RenderedLine line = CurrentLineInstanceInternal;
            if (line == null)
            {
                return null;
            }
            // Tries the caret column, then the column before it, so a caret just after a word
            // still finds that word.
            return (line.FindLexemByColumn(CurrentColumn) ?? line.FindLexemByColumn(CurrentColumn - 1)) as IRenderedLexem;
        }

        protected bool CursorOverCollapsedRegion()
        {
            RenderedLine line = CurrentLineInstanceInternal;
            RenderedLexem lexem = line?.FindLexemByColumn(CurrentColumn) as RenderedLexem;
            // True only when the caret lies inside a collapsed marker lexem, past its first
            // column.
            return lexem != null && lexem.IsCollapsedMarker && CurrentColumn > lexem.Column;
        }

        protected void UpdateLastCursorPosition()
        {
            m_position = Control.MousePosition;
        }

        protected void RaiseCursorPositionChangedEvent() => CursorPositionChanged?.Invoke(this, EventArgs.Empty);

        public event EventHandler CursorPositionChanged;
        #endregion

        #region Lines
        public ILexemLine GetLine(int line) => m_parser?.GetLine(line);

        public RenderedLine GetLineByY(int y) => m_parser?.GetLineByY(y);

        protected RenderedLine InternalGetLine(int line) => InternalGetLine(line, false);

        protected RenderedLine InternalGetLine(int line, bool measure)
        {
            // Out-of-range numbers give the first or last line; with measure set the parser
            // measures the line before it is returned.
            RenderedLine rl = m_parser.GetLine(Math.Max(1, Math.Min(line, m_parser.TotalLines))) as RenderedLine;
            if (measure && rl != null)
            {
                m_parser.EnsureMeasured(rl);
            }
            return rl;
        }

        /// <summary>The line at a client Y.</summary>
        protected RenderedLine InternalGetLineByVirtualY(int y)
        {
            // Client Y becomes document Y by subtracting the negative scroll offset; below the
            // text the last line is returned, and null only when there are no lines.
            RenderedLine line = m_parser.GetLineByY(y - AutoScrollPosition.Y);
            return line ?? (m_parser.TotalLines > 0 ? (RenderedLine)m_parser.GetLine(m_parser.TotalLines) : null);
        }

        public string GetLineText(int line) => (m_parser?.GetLine(line) as RenderedLine)?.Text ?? string.Empty;

        public int PhysicalLineCount => m_parser?.BaseStream.LineCount ?? 0;

        protected void UpdateLinesMeasuring(int line)
        {
            RenderedLine rl = m_parser.GetLine(line) as RenderedLine;
            if (rl != null)
            {
                m_parser.MeasureLine(rl);
            }
        }

        protected void RemeasureLinesWrapping()
        {
            UpdateScrollInfo();
        }

        public static bool IsMultiByte(string text)
        {
            foreach (char c in text)
            {
                // Any character above 0x7F, outside ASCII, counts; empty text gives false.
                if (c > 0x7f)
                {
                    return true;
                }
            }
            return false;
        }

        protected static double GetDistance(int dx, int dy) => Math.Sqrt((double)dx * dx + (double)dy * dy);
        #endregion

        #region Margins, scrolling and invalidation
        /// <summary>Recomputes the width of the line-number margin for the given line count.</summary>
        public void RecalculateSpaces(int lineCount)
        {
            // At least two digits: 9 lines reserve 2 digits, 1234 lines reserve 4, and a count of
            // zero or less counts as 1.
            int digits = Math.Max(2, Math.Max(1, lineCount).ToString().Length);
            // Width of '0' in the text font, or 8 px without a parser; 4 digits at 7.5 px give
            // ceil(30) + 8 = 38 px.
            float w = m_parser != null ? m_parser.Formats.CharWidth(m_parser.Formats[FormatType.Text].Font, '0') : 8f;
            m_lineNumbersWidth = (int)Math.Ceiling(digits * w) + 8;
            // The text offset moved with the margin, so the cursor manager recomputes its
            // coordinates.
            m_CursorManager?.Update();
        }

        protected override Size VirtualSize
        {
            get
            {
                if (m_parser == null)
                {
                    return Size.Empty;
                }
                // Width is the parser's virtual width plus 40 px, height the line count times line
                // height plus 4: 100 lines at 15 px give 1504.
                return new Size((int)Math.Ceiling(m_parser.VirtualWidth) + 40, (int)Math.Ceiling(m_parser.TotalLines * m_parser.LineHeight) + 4);
            }
        }

        protected override float ScrollLineHeight => m_parser?.LineHeight ?? 16f;

        public void LockUpdate()
        {
            m_updateLock++;
        }

        public void UnlockUpdate()
        {
            // Only the unlock that brings the count to zero updates scroll info and repaints;
            // unlocking at zero does nothing.
            if (m_updateLock > 0 && --m_updateLock == 0)
            {
                UpdateScrollInfo();
                InvalidateAll();
            }
        }

        public void InvalidateAll()
        {
            if (m_updateLock == 0)
            {
                Invalidate();
            }
        }

        /// <summary>Repaints a band given in document Y (the X range is ignored).</summary>
        public void InvalidateAll(Rectangle rect) => InvalidateAll();

        protected bool IsRedrawingRequiredBackground() => true;

        protected bool CheckForGripper(Control control) => false;

        protected void OnDisableScrollersChanged()
        {
            UpdateScrollBarsVisibility();
            UpdateScrollBarsSize();
            InvalidateAll();
        }

        /// <summary>Updates the scroll bars and scrolls the caret into view.</summary>
        public void UpdateScrollInfo()
        {
            if (m_parser == null)
            {
                return;
            }
            UpdateScrollBarsVisibility();
            UpdateScrollBarsSize();
            EnsureCaretVisible();
            m_bUpdateScrollInfo = false;
        }

        protected void EnsureCaretVisible()
        {
            // Caret rectangle in document pixels, compared with the visible band below.
            Rectangle r = m_CursorManager.CursorGraphicalCoordinates.Rectangle;
            int viewH = ClientSize.Height - ScrollOffsetBottom;
            // Visible text width excludes the left margins and the vertical bar.
            int viewW = ClientSize.Width - ScrollOffsetRight - TextDrawOffset;
            if (viewH <= 0 || viewW <= 0)
            {
                return;
            }
            int x = -AutoScrollPosition.X, y = -AutoScrollPosition.Y;
            if (r.Top < y)
            {
                // Vertically the view moves just enough: a caret above it ends at the top edge,
                // one below at the bottom edge.
                y = r.Top;
            }
            else if (r.Bottom > y + viewH)
            {
                y = r.Bottom - viewH;
            }
            if (r.Left < x)
            {
                // Horizontally a quarter view of slack is kept: with a 400 px view and a caret
                // ending at 1000, x becomes 1000 - 400 + 100 = 700, leaving 100 px right of the
                // caret.
                x = Math.Max(0, r.Left - viewW / 4);
            }
            else if (r.Right > x + viewW)
            {
                x = r.Right - viewW + viewW / 4;
            }
            if (x != -AutoScrollPosition.X || y != -AutoScrollPosition.Y)
            {
                // Assigned only on change; the setter clamps it and repaints.
                AutoScrollPosition = new Point(x, y);
            }
        }
        #endregion

        #region Hit tests
        public bool PointBelongToTextArea(Point pt)
        {
            // The text area lies between the left margins and the vertical bar, above the
            // horizontal bar.
            return pt.X >= TextDrawOffset && pt.X < ClientSize.Width - ScrollOffsetRight && pt.Y >= 0 && pt.Y < ClientSize.Height - ScrollOffsetBottom;
        }

        public bool PointBelongToSelectionArea(Point pt)
        {
            // The 6 px selection margin plus the 4 px gap just left of the text.
            return ShowSelectionMargin && pt.X >= TextDrawOffset - DEF_SELECTION_MARGIN - 4 && pt.X < TextDrawOffset && pt.Y < ClientSize.Height - ScrollOffsetBottom;
        }

        public bool PointBelongToIndicatorMargin(Point pt)
        {
            return ShowIndicatorMargin && pt.X >= 0 && pt.X < MarkerAreaWidth && pt.Y < ClientSize.Height - ScrollOffsetBottom;
        }

        public bool PointBelongsToSelection(Point pt)
        {
            Point v = PointToVirtualPosition(pt);
            // Point.Empty marks a point below the text, which is never in the selection.
            if (v == Point.Empty || m_selection.IsEmpty())
            {
                return false;
            }
            CoordinatePoint p = m_parser.GetCoordinatePoint(v.Y, v.X, false);
            return p != null && m_selection.Contains(p);
        }

        /// <summary>Virtual (column, line) under a client point; Point.Empty below the last line.</summary>
        public Point PointToVirtualPosition(Point pt)
        {
            if (m_parser == null)
            {
                return Point.Empty;
            }
            // Left margins are removed and the scroll offset added back (AutoScrollPosition.X is
            // negative); clicks in the margin give 0.
            int x = Math.Max(0, pt.X - TextDrawOffset - AutoScrollPosition.X);
            int y = pt.Y - AutoScrollPosition.Y;
            if (y < 0 || m_parser.GetLineByY(y) == null)
            {
                return Point.Empty;
            }
            Point v = m_parser.GraphicalToVirtual(new Point(x, y), VirtualSpaceMode);
            RectangleF r = m_parser.VirtualToGraphical(v);
            // Rounds to the nearer column boundary: a point in the right half of a character moves
            // past it, unless that character lies past the line end.
            if (x >= r.X + r.Width / 2 && x <= r.Right && v.X <= ((RenderedLine)m_parser.GetLine(v.Y)).LineLength)
            {
                v.X++;
            }
            return v;
        }
        #endregion

        #region State events
        public event EventHandler UpdateChangedState;
        public event EventHandler ConfigurationChanged;
        public event EventHandler LanguageChanged;
        public event EventHandler InsertModeChanged;
        public event EventHandler SingleLineChanged;
        public event LongOperationEventHandler OperationStarted;
        public event LongOperationEventHandler OperationStopped;
        public new event TextChangedEventHandler TextChanged;
        public event TextChangingEventHandler TextChanging;
        public event TextChangedEventHandler LineChanged;
        public event LinesEventHandler LineInserted;
        public event LinesEventHandler LineDeleted;
        public event IndicatorClickEventHandler IndicatorMarginClick;
        public event IndicatorClickEventHandler IndicatorMarginDoubleClick;
        public event PrintHeadlineEventHandler PrintHeader;
        public event PrintHeadlineEventHandler PrintFooter;

        protected void RaiseUpdateChangedStateEvent() => UpdateChangedState?.Invoke(this, EventArgs.Empty);
        protected void RaiseConfigurationChangedEvent() => ConfigurationChanged?.Invoke(this, EventArgs.Empty);
        protected void RaiseLanguageChangedEvent() => LanguageChanged?.Invoke(this, EventArgs.Empty);
        protected void RaiseInsertModeChangedEvent() => InsertModeChanged?.Invoke(this, EventArgs.Empty);

        protected void BeginConfigurationChange()
        {
            // Configuration changes nest through the same update lock, so repainting waits for the
            // last end.
            LockUpdate();
        }

        protected void EndConfigurationChange(bool notify)
        {
            UnlockUpdate();
            if (notify)
            {
                OnConfigurationChanged();
            }
        }

        /// <summary>Applies a language's colours again (after a configuration change).</summary>
        protected void ResetColoring(IConfigLanguage language)
        {
            // Re-lexing happens only for the parser's current language; the control repaints in
            // every case.
            if (m_parser != null && language != null && m_parser.Language == language)
            {
                m_parser.Invalidate();
            }
            InvalidateAll();
        }
        #endregion

        #region Long operations
        private class LongOperation : ILongOperation
        {
            private readonly StreamEditControl m_owner;

            public LongOperation(StreamEditControl owner, string name)
            {
                m_owner = owner;
                Name = name;
            }

            public string Name { get; }

            /// <summary>
            /// Disposing the token ends the operation, so a using block brackets it.
            /// </summary>
            public void Dispose() => m_owner.ProcessOperationEnd(this);
        }

        public ILongOperation StartOperation(string name)
        {
            LongOperation operation = new LongOperation(this, name);
            ProcessOperationStart(operation);
            return operation;
        }

        protected void SetWaitCursor(object state)
        {
            // BeginInvoke needs a handle and runs the cursor change on the control's thread; the
            // level is checked again there because the operation may have ended in between.
            if (IsHandleCreated && m_operationLevel > 0)
            {
                BeginInvoke((MethodInvoker)(() =>
                {
                    if (m_operationLevel > 0)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                    }
                }));
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_bClosing = true;
                m_CursorManager.Dispose();
                m_hoverTimer?.Dispose();
                m_controllerContextChoice?.Close();
                m_tip?.Dispose();
                threadingTimer?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
