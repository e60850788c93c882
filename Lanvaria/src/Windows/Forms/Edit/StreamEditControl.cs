/*
 * Edits text for the stream editor control by validating inserts and deletes and passing them to
 * the parser, while keeping read-only format layers, collapsed regions, undo grouping and the
 * caret in step. It also paints line background formats into dynamic format layers. Each insert
 * and delete records its range in m_lastOperation, and the next call compares against it to decide
 * whether to push a new undo marker, so contiguous edits can share one group. Switching
 * single-line mode removes line breaks and later puts them back through the same internal insert
 * and delete methods, inside one undo group. Other members turn mouse coordinates into caret
 * positions, toggle collapsible regions on click, pick a language from a file extension and count
 * nested long operations.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Threading;
using System.Collections.Generic;

using Lanvaria.Windows.Forms.Edit.Interfaces;
using Lanvaria.Windows.Forms.Edit.Implementation.Docking;
using Lanvaria.Windows.Forms.Edit.Implementation.Accessibility;
using Lanvaria.Windows.Forms.Edit.Implementation.ToolTipping;
using Lanvaria.Windows.Forms.Edit.Implementation.Formatting;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Implementation;
using Lanvaria.Windows.Forms.Edit.IO;
using Lanvaria.Windows.Forms.Edit.Utils;
using Lanvaria.Windows.Forms.Edit.Configuration;
using Lanvaria.Windows.Forms.Edit.Configuration.Parameters;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Args;
using Lanvaria.Windows.Forms.Edit.Exceptions;
using Lanvaria.Windows.Forms.Localization;
using Lanvaria.Windows.Forms.Edit.Implementation.RenderingManagement;
using Lanvaria.Windows.Forms.Edit.Implementation.AutoOutlining;
using Lanvaria.Windows.Forms.Edit.Designer;
using Lanvaria.Windows.Forms.Edit.Design;
using Lanvaria.Shared.Utils.KeyBinding;
using Lanvaria.Shared.Utils;
using Lanvaria.Shared.Utils.KeyBinding.Commands;
using Lanvaria.Windows.Forms.Edit.Interfaces.FileTable;
using Lanvaria.Windows.Forms.Edit.Implementation.Exceptions;
using Lanvaria.Windows.Forms.Edit.Interfaces.Internal;
using Lanvaria.Windows.Forms.Edit.Implementation.Intern;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using Lanvaria.Windows.Forms.Edit.Implementation.SnippetsManagement;
using Lanvaria.Windows.Forms.Edit.Interfaces.CodeSnippets;
using System.Windows.Forms.Design;
using Lanvaria.Windows.Forms.Edit.Configuration.Parameters.Configuration;
using System.Xml.Serialization;
using Lanvaria.Windows.Forms.Edit.Lib;
using Lanvaria.Windows.Forms.Edit.Implementation.Formatting.DefaultLayers;


namespace Lanvaria.Windows.Forms.Edit
{
    public partial class StreamEditControl: IntelliScrollableControl, IKeyBinderContainer, ILongOperationControllerInternal
    {


        /// <summary>
        /// 选中区域的背景颜色
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="format"></param>
        protected void SetRangeBackcolor(CoordinatePoint start, CoordinatePoint end, ISnippetFormat format)
        {
            if (format == null)
            {
                throw new ArgumentNullException("format");
            }
            if (start == null)
            {
                throw new ArgumentNullException("start");
            }
            if (end == null)
            {
                throw new ArgumentNullException("end");
            }
            // A border counts only when it has a color and a thin solid frame; any other border
            // style or weight leaves isBorderColorToSet false.
            bool isBackColorToSet = format.BackColor != Color.Empty;
            bool isBorderColorToSet = format.BorderColor != Color.Empty && format.BorderStyle != FrameBorderStyle.None && format.BorderStyle == FrameBorderStyle.Solid && format.BorderWeight == BorderWeight.Thin;
            // When the selection extends to the far right, the full format, border included, is
            // added to the over layer as one entry from start to end.
            if (isBorderColorToSet && ExtendSelectionToFarRight)
            {
                m_formatManager[DEF_LAYER_NAME_LINEBACKCOLOR_OVER].Add(start, end, format);
            }
            if (isBackColorToSet)
            {
                if (isBorderColorToSet && ExtendSelectionToFarRight)
                {
                    // The back color is registered again with Color.Empty as its border color, so
                    // the entry added to the dynamic layer carries no border of its own.
                    format = RegisterBackColorFormat(format.BackColor, format.ForeColor, Color.Empty, format.HatchStyle, format.UseHatchFill);
                }
                IDynamicFormatsLayer layer = m_formatManager[DEF_LAYER_NAME_LINEBACKCOLOR_DYNAMIC];

                // Without far-right extension, ApplyFormatToEachLine splits the range and applies
                // the format line by line; otherwise a single range entry covers start to end.
                if (!ExtendSelectionToFarRight)
                {
                    ApplyFormatToEachLine(layer, start, end, format);
                }
                else
                {
                    layer.Add(start, end, format);
                }
            }
            // The whole control is repainted even when neither a back color nor a border was set.
            InvalidateAll();
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        /// <param name="iLine"></param>
        /// <returns></returns>
        protected IList GetLineBackColors(int iLine)
        {
            // An index that does not yield a RenderedLine raises ArgumentOutOfRangeException.
            RenderedLine line = GetLine(iLine) as RenderedLine;
            if (line == null)
            {
                throw new ArgumentOutOfRangeException("iLine", ExceptionTextLocalizer.DEF_EXCEPTION_UNNAMED_73);
            }
            CoordinatePoint start = line.GetStartPoint();
            // The end point comes from the line's end parse point, so the query spans the entire
            // line.
            CoordinatePoint end = m_parser.GetCoordinatePoint(line.LineEndPoint, false, true);
            // Entries from the dynamic back-color layer and the over layer for the same span are
            // merged into one list. That list holds plain back colors as well as far-right
            // bordered formats.
            ArrayList list = (ArrayList)m_formatManager[DEF_LAYER_NAME_LINEBACKCOLOR_DYNAMIC][start, end];
            IDynamicFormatsLayer layer = m_formatManager[DEF_LAYER_NAME_LINEBACKCOLOR_OVER];

            list.AddRange(layer[start, end]);

            if (list == null)
            {
                list = new ArrayList();
            }
            return list;
        }




        #region 重新计算光标位置
        protected virtual void OnSingeLineChanged()
        {
            // Subscribers are notified before any text changes.
            if (SingleLineChanged != null)
            {
                SingleLineChanged(this, EventArgs.Empty);
            }

            // Updates are locked and all edits form one undo group, so the whole conversion
            // repaints once and undoes as a single step.
            LockUpdate();

            // Both scrollbars are shown only when DisableScrollers is false.
            VScroll = HScroll = !DisableScrollers;

            UndoGroupOpen();
            if (SingleLineMode)
            {
                // The start point of each line whose break is removed is kept in m_listNewLines,
                // so leaving single-line mode can put the breaks back.
                m_listNewLines.Clear();

                for (int i = Parser.TotalLines; i > 1; i--)
                {
                    m_listNewLines.Add(((RenderedLine)GetLine(i)).LineStartPoint);

                    TextDeleteInternal(i, 0, i, 1, false);//移除换行符
                }
            }
            else
            {
                for (int i = 0; i < m_listNewLines.Count; i++)
                {
                    IParsePoint point = m_listNewLines[i] as IParsePoint;
                    // Stored points that the parser no longer reports as valid are skipped, so
                    // their breaks are not restored.
                    if (point.IsValid)
                    {
                        CoordinatePoint p = Parser.GetCoordinatePoint(point, true, false);
                        TextInsertInternal(p.VirtualLine, p.VirtualColumn, Parser.BaseStream.NewLineStr, false);
                        // The temporary coordinate point is disposed once the break has been
                        // inserted.
                        p.Dispose();
                    }
                }
            }
            CurrentPosition = new Point(1, 1);

            UndoGroupClose();

            UnlockUpdate();
            // With scrollers enabled, OnDisableScrollersChanged takes care of the refresh;
            // otherwise the whole control is invalidated.
            if (!DisableScrollers)
            {
                OnDisableScrollersChanged();
            }
            else
            {
                InvalidateAll();
            }
        }
        #endregion

        protected void CheckControlState()
        {
            // Checks the parser, stream wrapper, configuration and cursor manager in that order
            // and throws on the first one that is null.
            if (m_parser == null)
            {
                throw new NullReferenceException(ExceptionTextLocalizer.DEF_EXCEPTION_UNNAMED_77);
            }
            if (m_wrapper == null)
            {
                throw new NullReferenceException(ExceptionTextLocalizer.DEF_EXCEPTION_UNNAMED_78);
            }
            if (m_Configuration == null)
            {
                throw new NullReferenceException(ExceptionTextLocalizer.DEF_EXCEPTION_UNNAMED_79);
            }
            if (m_CursorManager == null)
            {
                throw new NullReferenceException(ExceptionTextLocalizer.DEF_EXCEPTION_UNNAMED_80);
            }
        }

        #region 展开当前行
        protected bool ExpandCurrentLine()
        {
            // Collapsed regions can be nested, so the collapsers on the current line are gathered
            // again after each expansion pass until none of them are collapsed.
            do
            {
                this.m_listNotCollapsed.Clear();
                this.m_listCollapsed.Clear();
                FillLineCollapsers(this.CurrentLineInstanceInternal, this.m_listCollapsed, this.m_listNotCollapsed);
                // Returns false as soon as ProcessCollapsing does not expand, which leaves some
                // regions collapsed. TextInsertInternal then checks whether the caret sits over a
                // collapsed region.
                if ((m_listCollapsed.Count > 0) && !ProcessCollapsing(m_listCollapsed, false))
                {
                    return false;
                }
            }
            while (m_listCollapsed.Count > 0);
            return true;
        }
        #endregion

        protected string GetCurrentWord(out int iWordColumn)
        {
            IRenderedLexem lexemUnderCursor = this.GetLexemUnderCursor();
            // With no lexem under the caret, iWordColumn is 0 and the result is empty. Otherwise
            // the whole lexem text and its start column are returned, not just the part before the
            // caret.
            iWordColumn = 0;
            if (lexemUnderCursor == null)
            {
                return string.Empty;
            }
            iWordColumn = lexemUnderCursor.Column;
            return lexemUnderCursor.Text;
        }

        #region 按照制表位插入文本
        protected void TextInsertInternalRespectingTabStops(int iLine, int iColumn, string str)
        {
            if (RespectTabStopsOnInsertingText)
            {
                ArrayList arList = new ArrayList();
                // Splits str into runs so that each tab is an item of its own. For example,
                // "a\tbc\t" becomes "a", "\t", "bc", "\t"; a trailing empty remainder is not
                // added.
                for (int i = str.IndexOf('\t'); i != -1; i = str.IndexOf('\t'))
                {

                    if (i > 0)
                    {
                        arList.Add(str.Substring(0, i));
                    }
                    arList.Add("\t");
                    str = str.Remove(0, i + 1);//右移
                }

                if (str != string.Empty)
                {
                    arList.Add(str);
                }
                //执行插入
                LockUpdate();
                int j = 0, iLineEdit = iLine, iColumnEdit = iColumn;
                // Each piece is inserted where the previous one left the caret. A lone tab
                // therefore reaches the tab-stop branch of TextInsertInternal, which only handles
                // a string that is exactly one tab.
                for (; j < arList.Count; j++)
                {
                    TextInsertInternal(iLineEdit, iColumnEdit, arList[j] as string, true, true);
                    // These read the caret, which TextInsertInternal moves to the end of the
                    // inserted text because update is passed as true.
                    iLineEdit = CurrentLine;
                    iColumnEdit = CurrentColumn;
                }

                UnlockUpdate();
            }
            else
            {
                // Without the setting the string is inserted whole, so a tab is widened to a stop
                // only when str is exactly one tab.
                TextInsertInternal(iLine, iColumn, str, true, true);
            }
        }
        #endregion

        protected void TextInsertInternal(int iLine, int iColumn, string str)
        {
            // Inserts with repaint, caret update and tab-stop handling all enabled.
            this.TextInsertInternal(iLine, iColumn, str, true, true);
        }

        public void TextInsertInternal(int iLine, int iColumn, string str, bool update)
        {
            // Tab-stop handling stays on; only the repaint and the caret move depend on update.
            this.TextInsertInternal(iLine, iColumn, str, update, true);
        }

        #region 解析插入文字
        /// <summary>
        /// 
        /// </summary>
        /// <param name="iLine"></param>
        /// <param name="iColumn"></param>
        /// <param name="str">要插入的字符串</param>
        /// <param name="update">是否刷新</param>
        /// <param name="bUseTabStops"></param>
        protected void TextInsertInternal(int iLine, int iColumn, string str, bool update, bool bUseTabStops)
        {
            // Null is ignored. In single-line mode line breaks are stripped first, so a string
            // made only of line breaks becomes empty and is ignored as well.
            if (str == null)
            {
                return;
            }
            if (base.SingleLineMode)
            {
                str = str.Replace("\n", "").Replace("\r", "");
            }
            if ((str == string.Empty) || this.ReadOnly)
            {
                return;
            }
            #region 优化代码
            // 删除编辑的部分代码
            if (m_codeSnippetsManager.Activated)
            {
                // When a snippet is active, its member text is removed before the new text goes
                // in.
                m_codeSnippetsManager.DeleteSnippetMemberText();
            }
            #endregion
            #region 将进行编码转换的代码取出
            // This block runs only when the wrapper encoding is not UTF-16 and the text holds
            // non-ASCII characters that do not survive a round trip through the current encoding.
            if ((Encoding.UTF8.GetByteCount(str) > str.Length) && (m_wrapper.Encoding.GetString(m_wrapper.Encoding.GetBytes(str)) != str) && (m_wrapper.Encoding != Encoding.Unicode))
            {
                // The read-only layer is stored in the readOnly_layer field here.
                readOnly_layer = m_formatManager[DEF_LAYER_NAME_READONLY];
                // The stream switches to UTF-16 only when the insert point is outside the
                // read-only layer.
                if (!readOnly_layer.PointInLayer(m_parser.GetCoordinatePoint(iLine, iColumn), !m_bInsertingBeforeReadonlyNewLine, false))
                {
                    ChangeEncoding(Encoding.Unicode, true);
                }
                // A FileEditControl gets m_encode set to UTF-16 even when the insert point is
                // read-only and the stream encoding stays as it was.
                if (this is FileEditControl)
                {
                    (this as FileEditControl).m_encode = Encoding.Unicode;
                }

            }
            #endregion
            CoordinatePoint p = null;
            CoordinatePoint start;
            // On an indent click the text is inserted at column 1, and p keeps the requested
            // point, which later decides where the end of the insert is read.
            if (FromIndentClick)
            {
                p = m_parser.GetCoordinatePoint(iLine, iColumn);
                start = m_parser.GetCoordinatePoint(iLine, 1);
            }
            else
            {
                start = m_parser.GetCoordinatePoint(iLine, iColumn);
            }
            // A null start means the column lies past the end of the line, so the text is padded
            // with spaces from the line end. For example, with line length 5 and iColumn 9, endColumn is
            // 6 and three spaces are prepended at column 6.
            if (start == null)
            {
                int endColumn = m_parser.GetLine(iLine).LineLength + 1;
                start = m_parser.GetCoordinatePoint(iLine, endColumn);
                str = new string(' ', iColumn - endColumn) + str;
                if (start == null)
                {
                    throw new Exception(ExceptionTextLocalizer.DEF_EXCEPTION_UNNAMED_81);
                }
            }
            // Physical coordinates are refreshed before expanding and virtual coordinates after
            // it, since expanding collapsed regions can shift virtual lines.
            start.UpdatePhysicalCoordinates();
            Point position = this.CurrentPosition;
            bool overCollapsed = false;
            // If the current line cannot be fully expanded, the caret is restored, and the insert
            // is dropped only when the caret sits over a collapsed region.
            if (!this.ExpandCurrentLine())
            {
                this.CurrentPosition = position;
                overCollapsed = this.CursorOverCollapsedRegion();
            }
            if (overCollapsed)
            {
                return;
            }
            start.UpdateVirtualCoordinates();
            IDynamicFormatsLayer readOnlyLayer = this.m_formatManager[this.DEF_LAYER_NAME_READONLY];
            // m_bInsertingBeforeReadonlyNewLine allows text just before a read-only line break. It
            // turns on when such inserts are allowed and the column is 1. While it is on, it stays
            // on only if this insert continues exactly at the end of the previous insert.
            if (!this.m_bInsertingBeforeReadonlyNewLine)
            {
                this.m_bInsertingBeforeReadonlyNewLine = ((this.m_bAllowInsertBeforeReadonlyNewLine && (iColumn == 1)));
            }
            else
            {
                this.m_bInsertingBeforeReadonlyNewLine = (this.m_lastOperation.Insert && (this.CurrentLine == this.m_lastOperation.EndLine)) && (this.CurrentColumn == this.m_lastOperation.EndColumn);
            }
            // Nothing is inserted, and no state is changed, when the start lies inside the
            // read-only layer.
            if (readOnlyLayer.PointInLayer(start, !this.m_bInsertingBeforeReadonlyNewLine, false))
            {
                return;
            }
            #region 从这里开始编辑文本
            // The selection is locked for the edit and unlocked at the end; every early return in
            // this method happens before the lock.
            this.LockSelection();
            FormatManager formats = this.m_parser.Formats;
            // The tab-stop branch runs only for a single tab, with both the control's tab-stop
            // setting and the bUseTabStops argument on.
            if ((("\t" == str) && this.m_bUseTabStops) && bUseTabStops)
            {
                int stopIndex;
                bool stopFound = false;
                int subLineOffset = 0;
                #region 相应 制表符 插入
                RenderedLine line = (RenderedLine)this.m_parser.GetLine(iLine);
                int visualColumn = iColumn;
                RenderedLexem lexem = (RenderedLexem)line.FindLexemByColumn(iColumn);
                // When no lexem sits at the column, the last sub-line of the wrapped line is used.
                int subLine = (lexem == null) ? (line.SubLineHeight.Length - 1) : lexem.SubLine;
                int index = 0;
                int lexemCount = line.LineLexems.Count;
                // subLineOffset sums the lexem lengths on earlier sub-lines, so tab stops are measured from
                // the start of the wrapped sub-line. visualColumn widens each tab before iColumn on the
                // same sub-line to SpacesInTab cells. For example, with SpacesInTab 4 and one tab
                // before column 5, visualColumn = 5 + 3 = 8.
                while (index < lexemCount)
                {
                    RenderedLexem lineLexem = (RenderedLexem)line.LineLexems[index];
                    if (lineLexem.Column > iColumn)
                    {
                        break;
                    }
                    if (subLine != lineLexem.SubLine)
                    {
                        subLineOffset += lineLexem.Length;
                    }
                    else
                    {
                        int charIndex = 0;
                        while ((charIndex < lineLexem.Text.Length) && ((lineLexem.Column + charIndex) < iColumn))
                        {
                            if ('\t' == lineLexem.Text[charIndex])
                            {
                                visualColumn += formats.SpacesInTab - 1;
                            }
                            charIndex++;
                        }
                    }
                    index++;
                }
                #endregion
                //按照制表位放置换行符
                stopIndex = 0;
                // Looks for the first tab stop, shifted by subLineOffset, that lies to the right
                // of visualColumn.
                int stopCount = this.m_arrTabStops.Length;
                while (stopIndex < stopCount)
                {
                    if (this.m_arrTabStops[stopIndex] + subLineOffset > visualColumn)
                    {
                        stopFound = true;
                        break;
                    }
                    stopIndex++;
                }
                if (stopFound)
                {
                    // Example: stop 12, subLineOffset 0, visualColumn 8 gives 4 cells, which is one tab when
                    // SpacesInTab is 4. Six cells would give "\t" plus two spaces. If no stop lies
                    // beyond the column, str stays a single tab.
                    int cells = (this.m_arrTabStops[stopIndex] + subLineOffset) - visualColumn;
                    int spacesInTab = formats.SpacesInTab;
                    if (spacesInTab <= cells)
                    {
                        str = new string('\t', cells / spacesInTab) + new string(' ', cells % spacesInTab);
                    }
                    else
                    {
                        str = new string(' ', cells);
                    }
                }
            }
            #region 将传入参数按照制表符替换
            // When tabs are not used, every tab, including those produced by the tab-stop step,
            // becomes the format's tab replacement string.
            if (!this.m_bUseTabs)
            {
                str = str.Replace("\t", formats.TabReplaceString);
            }
            #endregion
            // The line and its sub-line count are read before the insert, so a change in wrapping
            // can be detected afterwards.
            RenderedLine lineBefore = update ? (this.m_parser.GetLine(iLine) as RenderedLine) : null;
            int subLinesCount = update ? lineBefore.SubLinesCount : 0;
            // The undo queue length before the insert shows later whether the parser added an undo
            // entry.
            int undoQueueLength = this.m_parser.UndoQueueLength;
            this.m_bModified = true;
            this.m_parser.InsertText(str, start);
            // The end point is read back after the parser inserts, from start's physical point, or
            // from p's on an indent click.
            CoordinatePoint end = !this.FromIndentClick ? this.m_parser.GetCoordinatePoint(start.PhysicalPoint, true) : this.m_parser.GetCoordinatePoint(p.PhysicalPoint, true);
            // A new undo marker starts a group unless this insert continues the previous
            // single-line insert at its end and both texts are spaces or both are not spaces. For
            // example, typing "a" then "b" stays one group, "a" then " " starts a new one, and " "
            // then " " stays together.
            if ((this.m_bGroupUndo && (this.m_parser.UndoQueueLength != undoQueueLength)) && (!this.m_lastOperation.Insert || (((" " != str) || (" " != this.m_lastOperation.InsertText)) && ((" " == str) || (" " == this.m_lastOperation.InsertText))) || (start.VirtualLine != this.m_lastOperation.EndLine) || (start.VirtualColumn != this.m_lastOperation.EndColumn) || (this.m_lastOperation.EndLine != this.m_lastOperation.StartLine)))
            {
                this.m_UndoMarkers.Push(this.m_parser.UndoQueueLength - 1);
            }
            if (update)
            {
                RenderedLine firstLine = this.m_parser.GetLine(iLine) as RenderedLine;
                RenderedLine lastLine = (iLine != end.VirtualLine) ? ((RenderedLine)this.m_parser.GetLine(end.VirtualLine)) : firstLine;
                this.m_parser.MeasureLine(lastLine);
                // A changed sub-line count means the wrapping changed, so everything is repainted.
                // Otherwise only the band from the first to the last touched line is invalidated,
                // 5 pixels above and 6 below.
                if (firstLine.SubLinesCount != subLinesCount)
                {
                    this.InvalidateAll();
                }
                else
                {
                    this.InvalidateAll(new Rectangle(0, (int)(firstLine.Y - 5.0), 0x7fffffff, (int)Math.Ceiling((double)(((lastLine.Height + lastLine.Y) - firstLine.Y) + 10.0 + 1.0))));
                }
                // The caret moves to the end of the inserted text; with update false it is not
                // moved here.
                this.CurrentPosition = new Point(end.VirtualColumn, end.VirtualLine);
            }
            // The next insert reads this record for undo grouping and the read-only newline check,
            // and the next delete reads it for its grouping.
            this.m_lastOperation.Insert = true;
            this.m_lastOperation.InsertText = str;
            this.m_lastOperation.StartColumn = start.VirtualColumn;
            this.m_lastOperation.StartLine = start.VirtualLine;
            this.m_lastOperation.EndColumn = end.VirtualColumn;
            this.m_lastOperation.EndLine = end.VirtualLine;
            // For a FileEditControl, FileModified is true when the undo queue is not empty and
            // false when it is.
            if (this is FileEditControl && this.m_parser.UndoQueueLength != 0)
            {
                (this as FileEditControl).FileModified = true;
            }
            else if (this is FileEditControl)
            {
                (this as FileEditControl).FileModified = false;
            }
            #region 更改状态变化
            this.RaiseUpdateChangedStateEvent();
            #endregion
            this.UnlockSelection();
            #endregion
        }
        #endregion

        protected void TextDeleteInternal(int iLineStart, int iColumnStart, int iLineEnd, int iColumnEnd)
        {
            // The control's full text is kept in originalText before the delete runs with repaint.
            originalText = this.Text;
            TextDeleteInternal(iLineStart, iColumnStart, iLineEnd, iColumnEnd, true);
        }

        public void TextDeleteInternal(int iLineStart, int iColumnStart, int iLineEnd, int iColumnEnd, bool update)
        {
            if (this.ReadOnly)
            {
                return;
            }
            CoordinatePoint start = this.m_parser.GetCoordinatePoint(iLineStart, iColumnStart);
            CoordinatePoint end = this.m_parser.GetCoordinatePoint(iLineEnd, iColumnEnd);
            IDynamicFormatsLayer layer = this.m_formatManager[this.DEF_LAYER_NAME_READONLY];
            // Nothing is deleted when the selected text cannot be edited. The same holds when
            // either end lies in the read-only layer, unless AllowDeleteReadOnlyRegion is set.
            if (!this.CanEditSelectedText() || ((layer.PointInLayer(start, false, false) || layer.PointInLayer(end, false, false)) && !this.AllowDeleteReadOnlyRegion))
            {
                return;
            }
            // The selection is ended and cancelled before the empty-range check, so an empty
            // delete still clears it.
            this.StopSelection();
            this.SelectionCancel();
            if ((iLineStart == iLineEnd) && (iColumnStart == iColumnEnd))
            {
                return;
            }
            // Both ends snap to the nearest parse point on the left. When the selection is empty,
            // selection is enabled and block selection is off, the end snaps to the right instead.
            CoordinatePoint snappedStart = this.GetNearestParsePointLeft(iLineStart, iColumnStart);
            CoordinatePoint snappedEnd = this.GetNearestParsePointLeft(iLineEnd, iColumnEnd);
            if ((this.m_selection.IsEmpty() && (this.SelectionMode != SelectionModes.None)) && !this.EnableBlockSelection)
            {
                snappedEnd = this.GetNearestParsePointRight(iLineEnd, iColumnEnd);
            }
            // An indent click deletes from column 1 of the start line to the exact end point,
            // without snapping.
            if (this.FromIndentClick)
            {
                snappedStart = this.m_parser.GetCoordinatePoint(iLineStart, 1);
                snappedEnd = this.m_parser.GetCoordinatePoint(iLineEnd, iColumnEnd);
            }
            // Snapping can make the range empty or reversed, and then nothing is deleted.
            if (!(snappedStart < snappedEnd))
            {
                return;
            }
            this.m_bModified = true;
            string text = m_parser.BaseStream.GetTextInRange(snappedStart.PhysicalPoint, snappedEnd.PhysicalPoint, true);
            // When selection mode is None and selectionToInsert has entries, a range that is
            // exactly a CRLF break is kept.
            if ((SelectionMode == SelectionModes.None) && (selectionToInsert.Count != 0) && text == "\r\n")
            {
                return;
            }
            this.m_parser.DeleteText(snappedStart, snappedEnd);
            // A new undo marker starts a group after any insert, or when neither end of this range
            // touches the previous delete's start. Repeated Backspace, whose end meets the last
            // start, stays in one group, and so does repeated Delete, whose start matches it.
            if (this.m_bGroupUndo && (this.m_lastOperation.Insert || (((snappedStart.VirtualLine != this.m_lastOperation.StartLine) || (snappedStart.VirtualColumn != this.m_lastOperation.StartColumn)) && ((snappedEnd.VirtualLine != this.m_lastOperation.StartLine) || (snappedEnd.VirtualColumn != this.m_lastOperation.StartColumn)))))
            {
                this.m_UndoMarkers.Push(this.m_parser.UndoQueueLength - 1);
            }
            if (update)
            {
                // A multi-line delete repaints from the start line down. A single-line delete
                // repaints only when the line has border formats, with 5 pixels of padding on each
                // side; otherwise no invalidation is issued here.
                if (snappedStart.VirtualLine != snappedEnd.VirtualLine)
                {
                    this.InvalidateAll(new Rectangle(0, (int)((RenderedLine)this.m_parser.GetLine(snappedStart.VirtualLine)).Y, 0x7fffffff, 0x7fffffff));
                }
                else
                {
                    RenderedLine line = (RenderedLine)this.m_parser.GetLine(snappedStart.VirtualLine);
                    if (this.m_formatManager[this.DEF_LAYER_NAME_BORDER_DYNAMIC][this.m_parser.GetCoordinatePoint(line.LineStartPoint), this.m_parser.GetCoordinatePoint(line.LineEndPoint)].Count >= 1)
                    {
                        this.InvalidateAll(new Rectangle(0, ((int)line.Y) - 5, 0x7fffffff, ((int)line.Height) + 10));
                    }
                }
                // The caret moves to the start of the deleted range.
                this.CurrentPosition = new Point(snappedStart.VirtualColumn, snappedStart.VirtualLine);
            }
            this.m_lastOperation.Insert = false;
            this.m_lastOperation.InsertText = string.Empty;
            this.m_lastOperation.StartColumn = snappedStart.VirtualColumn;
            this.m_lastOperation.StartLine = snappedStart.VirtualLine;
            this.m_lastOperation.EndColumn = snappedEnd.VirtualColumn;
            this.m_lastOperation.EndLine = snappedEnd.VirtualLine;
            #region 更改状态变化
            this.RaiseUpdateChangedStateEvent();
            #endregion
        }

        #region 配置编辑器重置原来的语言配置
        protected virtual void OnConfigurationChanged()
        {
            RaiseConfigurationChangedEvent();

            // 设置重置原来的语言
            ResetColoring(this.Language);
            // The flag is set only after the coloring has been reset to the current language.
            canResetColorSetting = true;
        }
        #endregion

        #region 语言类型改变时调用
        protected virtual void OnLanguageChanged()
        {
            RaiseLanguageChangedEvent();

            m_bUpdateScrollInfo = true;
        }
        #endregion

        #region 关闭文件流
        protected virtual bool CloseStream()
        {
            // The snippet manager is deactivated even when no stream is open.
            if (m_codeSnippetsManager != null)
            {
                m_codeSnippetsManager.Activated = false;
            }

            //在编辑器处理器相关设置被抛弃
            if (m_wrapper != null)
            {
                // When a ChangingStream handler cancels, the method returns false and the stream
                // stays open; this is the only case that reports failure.
                if (!this.RaiseChangingStreamEvent())
                {
                    return false;
                }

                StopSelection();
                SelectionCancel();
                //保存上次使用的语言配置和状态
                if ((m_parser != null) && (m_parser.Formats as IConfigLanguage) != null)
                {
                    previousLanguage = m_parser.Formats as IConfigLanguage;
                }

                // The parser is destroyed before the wrapper is closed and cleared, and the
                // modified flag is reset, leaving no open stream.
                DestroyParser();//语法分析器
                m_wrapper.Close(false);
                m_wrapper = null;
                m_bModified = false;
            }
            // Also returns true when no stream was open.
            return true;
        }
        #endregion

        #region 统一处理代替编辑器控件的事件，启动事件
        protected void ProcessOperationStart(ILongOperation operation)
        {
            // m_operationLevel counts nested operations; ProcessOperationEnd lowers it and
            // restores the default cursor when it reaches zero.
            m_operationLevel++;
            if (threadingTimer == null)
            {
                // A one-shot timer calls SetWaitCursor after DEF_LONGOP_TIMER_DELAY with this
                // operation as its state, and is created only while threadingTimer is null.
                threadingTimer = new System.Threading.Timer(SetWaitCursor, operation, DEF_LONGOP_TIMER_DELAY, System.Threading.Timeout.Infinite);
            }
            if (OperationStarted == null)
            {
                return;
            }
            OperationStarted(operation);
        }
        #endregion

        #region 统一处理代替编辑器控件的事件，结束事件
        protected void ProcessOperationEnd(ILongOperation operation)
        {
            // An end without a matching start is ignored and raises no OperationStopped event.
            if (m_operationLevel == 0)
            {
                return;
            }
            m_operationLevel--;
            if (m_operationLevel == 0)
            {
                Cursor.Current = DefaultCursor;
            }
            if (OperationStopped == null)
            {
                return;
            }
            OperationStopped(operation);
        }
        #endregion

        #region 获取要显示的下一行（位于屏幕底部的行之后的行）
        /// <summary>
        /// 获取要显示的下一行（位于屏幕底部的行之后的行）
        /// </summary>
        public RenderedLine GetNextPreRenderedLine(RenderedLine line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            int nextIndex = line.LineIndex + 1;
            // Returns null past TotalLines, the last line number.
            if (nextIndex > m_parser.TotalLines)
            {
                return null;
            }
            return (m_parser.GetLine(nextIndex) as RenderedLine);
        }
        #endregion

        #region 获取特定文件的语法分析器配置
        protected IConfigLanguage GetFileLanguage(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            if (fileName == "")
            {
                throw new ArgumentException(ExceptionTextLocalizer.DEF_EXCEPTION_UNNAMED_68);
            }
            BeginConfigurationChange();
            IConfigLanguage language = null;
            string extension = Path.GetExtension(fileName);
            if ((extension != null) && (extension != string.Empty))
            {
                // The leading dot is stripped, so "a.cs" looks up "cs". A name with no extension
                // or an unknown one gets the configuration's default language.
                language = m_Configuration.GetLanguage(extension.Remove(0, 1));
            }
            if (language == null)
            {
                language = m_Configuration.DefaultLanguage;
            }
            EndConfigurationChange(false);
            return language;
        }
        #endregion

        #region 获取某一行的长度
        protected int GetLineLength(int iLine)
        {
            return ((m_parser.GetLine(iLine) as RenderedLine).LineLength);
        }
        #endregion

        protected virtual void SetCursorToClientPoint(int x, int y)
        {
            // Client coordinates are shifted by AutoScrollPosition here, and SetCursorToPoint
            // subtracts it again after clamping.
            SetCursorToPoint(x + AutoScrollPosition.X, y + AutoScrollPosition.Y);
        }

        #region 将光标设置到特定点
        /// <summary>
        /// point.X = -1 点被放置在行尾(虚拟光标)
        /// point.Y = -1 点被放置在文件的末尾(虚拟光标)
        /// </summary>
        /// <param name="x">物理坐标，相对于绘图区域的左上角</param>
        /// <param name="y"></param>
        protected virtual void SetCursorToPoint(int x, int y)
        {
            Point logical = Point.Empty;
            // In right-to-left layout x is clamped between 0 and TextDrawOffset - 2. Otherwise it
            // is clamped between TextDrawOffset + 3 and the client right edge minus 2, then made
            // relative to the text area. In both cases y is clamped between 0 and the client
            // bottom minus 2.
            if (this.RightToLeft == RightToLeft.Yes)
            {
                logical = new Point((Math.Max(Math.Min(x, this.TextDrawOffset - 2), 0) - this.AutoScrollPosition.X), (Math.Max(Math.Min(y, (this.ClientRectangle.Bottom - 2)), 0) - this.AutoScrollPosition.Y));
            }
            else
            {
                logical = new Point(Math.Max(Math.Min(x, (this.ClientRectangle.Right - 2)), this.TextDrawOffset + 3) - this.AutoScrollPosition.X, (Math.Max(Math.Min(y, (this.ClientRectangle.Bottom - 2)), 0) - this.AutoScrollPosition.Y));
                logical.X -= this.TextDrawOffset;
            }

            #region 光标获取点设置选择
            // Block selection passes altkey as the virtual-space flag and other modes pass
            // VirtualSpaceMode; with selection mode None, virtual space is always allowed.
            Point position = !this.EnableBlockSelection ? this.m_CursorManager.PositionConverter.GraphicalToVirtual(logical, this.VirtualSpaceMode) : this.m_CursorManager.PositionConverter.GraphicalToVirtual(logical, this.altkey);
            if (this.SelectionMode == SelectionModes.None)
            {
                position = this.m_CursorManager.PositionConverter.GraphicalToVirtual(logical, true);
            }
            RectangleF charRect = this.m_CursorManager.PositionConverter.VirtualToGraphical(position);
            // A click on the right half of a character moves the caret past it. For example, with
            // a character spanning x 10 to 20, a click at x 15 gives the next column. At a text
            // font size of 7 or less this step is undone.
            if ((((double)logical.X) >= (charRect.X + (charRect.Width / 2.0))) && (((double)logical.X) <= charRect.Right))
            {
                position.X++;
                if (this.Parser.Formats[FormatType.Text].Font.Size <= 7.0)
                {
                    position.X--;
                }
            }
            // CurrentPosition is assigned only when the computed position differs from the caret.
            if ((position.X != this.CurrentColumn) || (position.Y != this.CurrentLine))
            {
                this.CurrentPosition = position;
            }
            #endregion
        }
        #endregion

        protected CoordinatePoint GetNearestParsePointRight(int iLine, int iColumn)
        {
            return this.Parser.GetNearestParsePointRight(iLine, iColumn);
        }

        protected CoordinatePoint GetNearestParsePointLeft(int iLine, int iColumn)
        {
            return this.Parser.GetNearestParsePointLeft(iLine, iColumn);
        }

        #region 判断是否要折叠
        private bool NeedCollapse(RenderedLine rLine)
        {
            // Returns true for every line, so ProcessClickOnLineCollapse never stops at this
            // check.
            return true;
        }
        #endregion

        #region 判断行的点击是否正确(针对空白行进行展开的问题)
        /// <summary>
        /// 判断行的点击是否正确(针对空白行进行展开的问题)
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool NeedClickOnCollapse(ILexemLine line)
        {
            string lexemText = string.Empty;
            ILexem lexem = null;
            bool needClick = true;

            if (line != null && line.LineLexems != null)
            {
                // Scans for the first lexem with non-whitespace text; if every lexem is blank,
                // lexem ends as the last one.
                for (int i = 0; line.LineLexems.Count > i; i++)
                {
                    if (line.LineLexems[i] is ILexem)
                    {
                        lexem = line.LineLexems[i] as ILexem;
                    }
                    if (lexem == null || !IsNullOrWhiteSpace(lexem.Text))
                    {
                        break;
                    }
                }
            }

            #region 判断是否为折叠行
            // A line whose chosen lexem has no collapser needs no click, and a collapsed one
            // always does.
            if (lexem != null && lexem.Collapser != null)
            {
                if (lexem.Collapser.Collapsed)
                {
                    needClick = true;
                }
                else
                {
                    if (line != null && line.LineLexems != null)
                    {
                        for (int j = 0; j < line.LineLexems.Count; j++)
                        {
                            if (line.LineLexems[j] is ILexem)
                            {
                                lexemText = lexemText + (line.LineLexems[j] as ILexem).Text;
                            }
                        }
                    }
                    // For an expanded region whose begin and non-empty end markers both appear in
                    // the joined line text, the region opens and closes on this line, so the
                    // result follows EnableInlineCollapsing. Any other expanded case stays true.
                    if (lexem.Config != null && lexemText.Trim().Contains(lexem.Config.BeginBlock) && lexemText.Trim().Contains(lexem.Config.EndBlock) && lexem.Config.EndBlock != "")
                    {
                        needClick = EnableInlineCollapsing;
                    }
                }
            }
            else
            {
                needClick = false;
            }
            #endregion
            return needClick;
        }
        #endregion

        #region 判断字符来源物理是否为空格
        /// <summary>
        /// 判断字符来源书文件是否为空格
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool IsNullOrWhiteSpace(string value)
        {
            // Null and empty strings count as whitespace.
            if (value != null)
            {
                for (int i = 0; i < value.Length; i++)
                {
                    if (!char.IsWhiteSpace(value[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region 处理行点击行（用于折叠行之类的）
        protected virtual void ProcessClickOnLineCollapse(ILexemLine line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            // The shared collapser lists are cleared before they are filled for this line.
            m_listCollapsed.Clear();
            m_listNotCollapsed.Clear();
            RenderedLine renderedLine = line as RenderedLine;
            if (!NeedCollapse(renderedLine))
            {
                return;
            }

            // For a container EditControl with no top-level control and no parent form, a click is
            // ignored when NeedClickOnCollapse rejects the line.
            if (this.GetContainerControl() is EditControl && (this.GetContainerControl() as EditControl).TopLevelControl == null
                && (this.GetContainerControl() as EditControl).ParentForm == null && !NeedClickOnCollapse(line))
            {
                return;
            }

            FillLineCollapsers(renderedLine, m_listCollapsed, m_listNotCollapsed);

            bool lineCollapsers = m_listCollapsed.Count > 0;

            #region  根据判断字符给 multiEndBlock赋值
            // multiEndBlock ends false if any lexem reads exactly "Then " or "then ", and true if
            // none does. A line with no lexems leaves it unchanged.
            foreach (ILexem s in renderedLine.LineLexems)
            {
                if (s.Text == "Then " || s.Text == "then ")
                {
                    this.multiEndBlock = false;
                    break;
                }
                this.multiEndBlock = true;
            }
            #endregion

            // A line that has collapsed regions gets them expanded; otherwise its open regions are
            // collapsed, with the second argument true in that case.
            ProcessCollapsing(!lineCollapsers ? m_listNotCollapsed : m_listCollapsed, !lineCollapsers);
            if (renderedLine != null)
            {
                // When the line is a RenderedLine, the caret moves to the start of the clicked
                // line.
                this.CurrentLine = renderedLine.LineIndex;
                this.MoveToLineStart();
            }
            this.Refresh();
            // Refresh paints at once, and Invalidate(true) also marks child controls for
            // repainting.
            this.Invalidate(true);
        }
        #endregion

        #region 寻找补充的正则表达式
        protected int FindCancelAddLexem(ILexemLine line)
        {
            // Lexems are checked in order. The method returns 1 at the first whose text contains
            // "ELS", 2 at the first containing "END_IF", and 0 if neither appears; a lexem
            // containing both gives 1.
            foreach (IRenderedLexem lexem in line.LineLexems)
            {
                if (lexem.Text.Contains("ELS"))
                {
                    return 1;
                }
                if (lexem.Text.Contains("END_IF"))
                {
                    return 2;
                }
            }
            return 0;
        }

        #endregion

        #region 判断字符折叠情况
        protected LexemCollapsingType GetLexemCollapsingType(ILexem lexem)
        {
            // config is null when the lexem's config is not collapsable, which leads to None
            // unless the lexem is collapsed.
            ICollapsableConfigLexem config = lexem.Config as ICollapsableConfigLexem;
            LexemCollapsingType none = LexemCollapsingType.None;
            // A collapsed collapser takes precedence over the config, so a collapsed region start
            // reports CollapsedLexem. Begin text is tested before end text.
            if ((lexem.Collapser != null) && lexem.Collapser.Collapsed)
            {
                return LexemCollapsingType.CollapsedLexem;
            }
            if ((config != null) && config.IsCollapsable)
            {
                if (config.IsEqualToBegin(lexem.Text))
                {
                    return LexemCollapsingType.RegionStart;
                }
                if (config.IsEqualToEnd(lexem.Text))
                {
                    return LexemCollapsingType.RegionEnd;
                }
            }
            return none;
        }
        #endregion
    }

}
