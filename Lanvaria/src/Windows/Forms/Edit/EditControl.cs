/*
 * FileEditControl is the editing surface with a file encoding and a modified flag added.
 * EditControl is a UserControl that creates one such surface, docks it to fill, and exposes the
 * surface's properties and commands mostly as direct pass-throughs. The surface's keyboard, mouse
 * and focus events are routed to this control's own On... methods, and its editor events are
 * raised again from this control. Handlers therefore attach to EditControl rather than to edtCode.
 * Several visual setters call InvalidateAll after the change so that it is painted at once.
 * BeginInit/EndInit nest and lock the surface's updates only at the outermost level. A few
 * settings are only stored on this control and are not passed to the surface.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Lanvaria.Drawing;
using Lanvaria.Windows.Forms.Edit.Args;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit
{
    /// <summary>The editing surface of an EditControl; it also keeps the file's encoding and modified state.</summary>
    public class FileEditControl : StreamEditControl
    {
        /// <summary>
        /// This public field starts as Encoding.Unicode, which is UTF-16 little-endian. Nothing in
        /// this class reads or changes it.
        /// </summary>
        public Encoding m_encode = Encoding.Unicode;

        /// <summary>
        /// This is a plain flag; nothing shown here sets it.
        /// </summary>
        public bool FileModified { get; set; }
    }

    /// <summary>
    /// A code editor: hosts the editing surface edtCode (a FileEditControl filling it) and offers
    /// its text, caret, selection, undo, commands, configuration, autocomplete, tooltips and menu.
    /// </summary>
    public class EditControl : UserControl, ISupportInitialize
    {
        /// <summary>
        /// This is the single surface, created in the constructor. Because it is a public field,
        /// callers can also reach it directly and bypass this wrapper.
        /// </summary>
        public FileEditControl edtCode;
        /// <summary>
        /// This backs ContextTooltipBackgroundBrush; only the brush's BackColor reaches the
        /// tooltip.
        /// </summary>
        private BrushInfo m_tooltipBrush;
        /// <summary>
        /// This is the border colour returned before the setter runs. It is only pushed to the
        /// tooltip when ContextTooltipBorderColor is assigned.
        /// </summary>
        private Color m_tooltipBorder = Color.FromArgb(212, 212, 212);

        public EditControl()
        {
            edtCode = new FileEditControl { Dock = DockStyle.Fill, Name = "edtCode" };
            // The surface's BeginInit and EndInit run as an empty pair before it is added, so its
            // initialization is finished by the time it is hosted.
            edtCode.BeginInit();
            edtCode.EndInit();
            Controls.Add(edtCode);
            // Each lambda drops the surface as sender and calls this control's own On... method.
            // Handlers on EditControl's KeyDown, MouseClick and the other input events therefore
            // fire for input on the surface, with this control as sender.
            edtCode.KeyUp += (s, e) => OnKeyUp(e);
            edtCode.KeyDown += (s, e) => OnKeyDown(e);
            edtCode.KeyPress += (s, e) => OnKeyPress(e);
            edtCode.MouseClick += (s, e) => OnMouseClick(e);
            edtCode.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            edtCode.MouseLeave += (s, e) => OnMouseLeave(e);
            edtCode.MouseDown += (s, e) => OnMouseDown(e);
            edtCode.MouseUp += (s, e) => OnMouseUp(e);
            edtCode.MouseMove += (s, e) => OnMouseMove(e);
            edtCode.Click += (s, e) => OnClick(e);
            edtCode.DoubleClick += (s, e) => OnDoubleClick(e);
            edtCode.GotFocus += (s, e) => OnGotFocus(e);
            edtCode.LostFocus += (s, e) => OnLostFocus(e);
            // Events with a sender are raised again with this control as sender. The
            // null-conditional call does nothing when no handler is attached.
            edtCode.LineChanged += (s, e) => LineChanged?.Invoke(this, e);
            edtCode.LineInserted += (s, e) => LineInserted?.Invoke(this, e);
            edtCode.LineDeleted += (s, e) => LineDeleted?.Invoke(this, e);
            edtCode.TextChanged += (s, e) => TextChanged?.Invoke(this, e);
            edtCode.ZoomFactorChanged += (s, e) => ZoomFactorChanged?.Invoke(this, e);
            edtCode.UpdateContextToolTip += (s, e) => UpdateContextToolTip?.Invoke(this, e);
            // Delegates that have no sender argument pass their arguments through unchanged.
            edtCode.MenuFill += p => MenuFill?.Invoke(p);
            edtCode.ContextChoiceBeforeOpen += (s, e) => ContextChoiceBeforeOpen?.Invoke(this, e);
            edtCode.ContextChoiceOpen += c => ContextChoiceOpen?.Invoke(c);
            edtCode.ContextChoiceUpdate += c => ContextChoiceUpdate?.Invoke(c);
            edtCode.ContextChoiceClose += (c, r) => ContextChoiceClose?.Invoke(c, r);
            edtCode.ContextChoiceItemSelected += (c, e) => ContextChoiceItemSelected?.Invoke(c, e);
            edtCode.ContextChoiceSelectedTextInsert += (c, e) => ContextChoiceSelectedTextInsert?.Invoke(c, e);
            edtCode.IndicatorMarginClick += (s, e) => IndicatorMarginClick?.Invoke(this, e);
            edtCode.IndicatorMarginDoubleClick += (s, e) => IndicatorMarginDoubleClick?.Invoke(this, e);
            // This is the default size; the surface follows it through Dock.Fill.
            Size = new Size(300, 200);
        }

        #region ISupportInitialize
        /// <summary>
        /// This is the depth of BeginInit calls not yet matched by EndInit.
        /// </summary>
        private int m_initLevel;

        public void BeginInit()
        {
            // The post-increment makes only the call that moves the depth from 0 to 1 lock the
            // surface. For example, Begin, Begin, End, End locks once and unlocks only at the last
            // End.
            if (m_initLevel++ == 0)
            {
                edtCode.LockUpdate();
            }
        }

        public void EndInit()
        {
            // The first check keeps an unmatched EndInit from driving the depth negative or
            // unlocking. Only the step from 1 to 0 unlocks.
            if (m_initLevel > 0 && --m_initLevel == 0)
            {
                edtCode.UnlockUpdate();
            }
        }
        #endregion

        #region Settings
        /// <summary>
        /// These five settings are kept only on this control; nothing here passes them to the
        /// surface.
        /// </summary>
        public bool ShowHorizontalSplitters { get; set; }
        public bool ShowVerticalSplitters { get; set; }
        public bool EnableRTL { get; set; }
        public ScrollBarCustomDrawStyles ScrollVisualStyle { get; set; }
        public bool AccessibilityEnabled { get; set; }

        public AutoIndentMode AutoIndentMode { get => edtCode.AutoIndentMode; set => edtCode.AutoIndentMode = value; }
        public bool EnableSmartInBlockIndent { get => edtCode.EnableSmartInBlockIndent; set => edtCode.EnableSmartInBlockIndent = value; }
        /// <summary>
        /// Setters that change margins, guides or the line highlight call InvalidateAll, so the
        /// whole surface repaints with the new setting.
        /// </summary>
        public bool ShowOutliningCollapsers { get => edtCode.ShowCollapse; set { edtCode.ShowCollapse = value; edtCode.InvalidateAll(); } }
        public bool ShowIndicatorMargin { get => edtCode.ShowIndicatorMargin; set { edtCode.ShowIndicatorMargin = value; edtCode.InvalidateAll(); } }
        public bool ShowSelectionMargin { get => edtCode.ShowSelectionMargin; set => edtCode.ShowSelectionMargin = value; }
        public bool ShowLineNumbers { get => edtCode.ShowLineNumbers; set { edtCode.ShowLineNumbers = value; edtCode.InvalidateAll(); } }
        public bool WordWrap { get => edtCode.WordWrap; set => edtCode.WordWrap = value; }
        public bool ShowIndentationGuidelines { get => edtCode.ShowIndentationGuidelines; set { edtCode.ShowIndentationGuidelines = value; edtCode.InvalidateAll(); } }
        public bool UseAutoreplaceTriggers { get => edtCode.UseAutoreplaceTriggers; set => edtCode.UseAutoreplaceTriggers = value; }

        public int TabSize
        {
            get => edtCode.TabSize;
            set => edtCode.TabSize = value;
        }

        public bool AllowZoom { get => edtCode.AllowZoom; set => edtCode.AllowZoom = value; }
        public float MinimumZoomFactor { get => edtCode.MinimumZoomFactor; set => edtCode.MinimumZoomFactor = value; }
        public float MaximumZoomFactor { get => edtCode.MaximumZoomFactor; set => edtCode.MaximumZoomFactor = value; }
        public float ZoomFactor { get => edtCode.ZoomFactor; set => edtCode.ZoomFactor = value; }
        public bool HighlightCurrentLine { get => edtCode.HighlightCurrentLine; set { edtCode.HighlightCurrentLine = value; edtCode.InvalidateAll(); } }
        public Color CurrentLineHighlightColor { get => edtCode.CurrentLineHighlightColor; set => edtCode.CurrentLineHighlightColor = value; }
        public Color SelectionTextColor { get => edtCode.SelectionTextColor; set => edtCode.SelectionTextColor = value; }
        public bool ShowOutliningTooltip { get => edtCode.ShowOutliningTooltip; set => edtCode.ShowOutliningTooltip = value; }
        public bool ShowContextTooltip { get => edtCode.ShowContextTooltip; set => edtCode.ShowContextTooltip = value; }

        public BrushInfo ContextTooltipBackgroundBrush
        {
            get => m_tooltipBrush;
            set
            {
                m_tooltipBrush = value;
                // A null brush is stored, but the tooltip keeps its previous background colour.
                if (value != null)
                {
                    edtCode.m_tip.BackColor = value.BackColor;
                }
            }
        }

        public Color ContextTooltipBorderColor
        {
            get => m_tooltipBorder;
            set
            {
                m_tooltipBorder = value;
                // Unlike the brush, the border colour goes straight to the tooltip, including
                // Color.Empty.
                edtCode.m_tip.BorderColor = value;
            }
        }

        public int MarkerAreaWidth { get => edtCode.MarkerAreaWidth; set { edtCode.MarkerAreaWidth = value; edtCode.InvalidateAll(); } }
        public bool FilterAutoCompleteItems { get => edtCode.FilterAutoCompleteItems; set => edtCode.FilterAutoCompleteItems = value; }
        /// <summary>
        /// The context choice appearance settings below are stored here with defaults. This control
        /// does not apply them to the surface.
        /// </summary>
        public Color ContextChoiceBorderColor { get; set; } = Color.FromArgb(212, 212, 212);
        public Size ContextChoiceSize { get; set; } = new Size(240, 166);
        public Color ContextChoiceBackColor { get; set; } = Color.White;
        public Color ContextChoiceForeColor { get; set; } = Color.Black;
        public Font ContextChoiceFont { get; set; }
        public bool LikeVisualStudioSearch { get => edtCode.LikeVisualStudioSearch; set => edtCode.LikeVisualStudioSearch = value; }
        public int ToolTipDelay { get => edtCode.ToolTipDelay; set => edtCode.ToolTipDelay = value; }
        public bool ReadOnly { get => edtCode.ReadOnly; set => edtCode.ReadOnly = value; }
        /// <summary>Whether live monitor values are shown after their variables.</summary>
        public bool CanMonitor { get; set; }
        #endregion

        #region Configuration
        /// <summary>The configuration the languages come from.</summary>
        public Config Configurator => edtCode.Configurator;

        /// <summary>Uses a language of the configuration by name (the built-in ST when there is none).</summary>
        public void ApplyConfiguration(string languageName)
        {
            // A null or unknown name falls back to DefaultLanguage, the first language of the
            // configuration. GetLanguage tries names before extensions, so "st" finds the built-in
            // ST by its extension.
            IConfigLanguage language = Configurator.GetLanguage(languageName) ?? Configurator.DefaultLanguage;
            edtCode.Language = language;
        }

        public IConfigLanguage Language => edtCode.Language;

        public LexemParser Parser => edtCode.Parser;
        #endregion

        #region Text and lines
        public override string Text
        {
            get => edtCode.Text;
            set => edtCode.Text = value;
        }

        /// <summary>
        /// This hides Control.TextChanged with another delegate type. The constructor's forwarding
        /// raises this event, so handlers attached through a Control-typed reference are not called
        /// by it.
        /// </summary>
        public new event TextChangedEventHandler TextChanged;
        public event TextChangedEventHandler LineChanged;
        public event LinesEventHandler LineInserted;
        public event LinesEventHandler LineDeleted;

        /// <summary>
        /// These three return true when at least one handler is attached to the matching event.
        /// </summary>
        public bool IsLineChangedInvoked() => LineChanged != null;
        public bool IsLineInsertedInvoked() => LineInserted != null;
        public bool IsLineDeletedInvoked() => LineDeleted != null;

        public ILexemLine GetLine(int line) => edtCode.GetLine(line);

        public string GetLineText(int line) => edtCode.GetLineText(line);

        /// <summary>Number of displayed lines (a collapsed region counts as one).</summary>
        public int VisibleLineCount => edtCode.Parser?.TotalLines ?? 0;

        public int PhysicalLineCount => edtCode.PhysicalLineCount;

        /// <summary>The displayed lines' texts.</summary>
        public string[] Lines
        {
            get
            {
                int count = VisibleLineCount;
                string[] lines = new string[count];
                for (int i = 0; i < count; i++)
                {
                    lines[i] = edtCode.GetLineText(i + 1);
                }
                return lines;
            }
        }

        public void InsertText(int line, int column, string text) => edtCode.InsertText(line, column, text);

        public Point PointToVirtualPosition(Point clientPoint) => edtCode.PointToVirtualPosition(clientPoint);

        public void SetUnderline(Point start, Point end, Color color) => edtCode.SetUnderline(start, end, color);

        public void RemoveUnderline(Point start, Point end) => edtCode.RemoveUnderline(start, end);
        #endregion

        #region Caret and selection
        public Point CurrentPosition
        {
            get => edtCode.CurrentPosition;
            set => edtCode.CurrentPosition = value;
        }

        public int CurrentLine => edtCode.CurrentLine;
        public int CurrentColumn => edtCode.CurrentColumn;

        /// <summary>The selection, or null when nothing is selected.</summary>
        public ComplexTextRange Selection => edtCode.Selection.IsEmpty() ? null : edtCode.Selection;

        public string SelectedText
        {
            get => edtCode.SelectedText;
            set => edtCode.SelectedText = value;
        }

        public void SetSelection(int startColumn, int startLine, int endColumn, int endLine) => edtCode.SetSelection(startColumn, startLine, endColumn, endLine);

        /// <summary>
        /// Both surface calls are made: first the selection in progress is stopped, then the range
        /// is cleared.
        /// </summary>
        public void SelectionCancel()
        {
            edtCode.StopSelection();
            edtCode.SelectionCancel();
        }

        /// <summary>
        /// When no column is given, the caret goes to the start of the line.
        /// </summary>
        public void GoTo(int line, int column = 1) => edtCode.GoTo(line, column);
        #endregion

        #region Undo and commands
        /// <summary>
        /// The undo grouping and undo history calls are forwarded unchanged to the surface.
        /// </summary>
        public void UndoGroupOpen() => edtCode.UndoGroupOpen();
        public void UndoGroupClose() => edtCode.UndoGroupClose();
        public void UndoGroupCancel() => edtCode.UndoGroupCancel();
        public void ResetUndoInfo() => edtCode.ResetUndoInfo();
        public void Undo() => edtCode.Undo();
        public void Redo() => edtCode.Redo();
        public void Cut() => edtCode.Cut();
        public void Copy() => edtCode.Copy();
        /// <summary>
        /// Only Paste is virtual, so a derived control can change what pasting does while the other
        /// commands stay fixed.
        /// </summary>
        public virtual void Paste() => edtCode.Paste();
        public void DeleteAll() => edtCode.DeleteAll();
        public void SelectAll() => edtCode.SelectAll();
        public void ExpandAll() => edtCode.ExpandAll();
        public void CollapseAll() => edtCode.CollapseAll();
        public bool CanUndo => edtCode.CanUndo;
        public bool CanRedo => edtCode.CanRedo;
        public bool CanCut => edtCode.CanCut;
        public bool CanCopy => edtCode.CanCopy;
        public bool CanPaste => edtCode.CanPaste;
        /// <summary>
        /// This opens the surface's own find dialog.
        /// </summary>
        public void FindDialog() => edtCode.FindDialog();
        #endregion

        #region Zoom
        public event ValueChangedEventHandler ZoomFactorChanged;
        #endregion

        #region Autocomplete, tooltip and menu
        public IContextChoiceController ContextChoiceController => edtCode.ContextChoiceController;
        public void CloseContextChoice() => edtCode.CloseContextChoice();
        public void CloseContextPrompt() => edtCode.CloseContextPrompt();

        public event CancelEventHandler ContextChoiceBeforeOpen;
        public event ContextChoiceEventHandler ContextChoiceOpen;
        public event ContextChoiceEventHandler ContextChoiceUpdate;
        public event ContextChoiceCloseEventHandler ContextChoiceClose;
        public event ContextChoiceItemSelectedEventHandler ContextChoiceItemSelected;
        public event ContextChoiceTextInsertEventHandler ContextChoiceSelectedTextInsert;
        public event UpdateTooltipEventHandler UpdateContextToolTip;
        public event ContextMenuFillEventHandler MenuFill;
        public event IndicatorClickEventHandler IndicatorMarginClick;
        public event IndicatorClickEventHandler IndicatorMarginDoubleClick;
        #endregion

        /// <summary>
        /// This hides Control.Focus and moves focus to the surface. A call through a Control-typed
        /// reference still uses the base method.
        /// </summary>
        public new bool Focus() => edtCode.Focus();

        /// <summary>
        /// Focus normally sits on the child surface, so this reports true when either the surface
        /// or the wrapper itself has it.
        /// </summary>
        public override bool Focused => edtCode.Focused || base.Focused;
    }
}
