/*
 * Lexes the text, finds collapsible regions and lays out virtual lines only when asked.
 * EnsureBuilt runs at the next query after m_dirty is set by an edit, a collapse change,
 * Invalidate or a cache reset. It lexes every physical line in order with the comment state
 * carried over, pairs begin and end keywords into Collapser regions, then builds the RenderedLines
 * and the map from physical to virtual lines. The coordinate methods convert between offsets,
 * virtual (column, line) and pixels through each line's segments and measured lexems. Insert and
 * Delete raise a cancellable event, edit the BaseStream, record undo entries and raise a changed
 * event; Undo and Redo move groups between the undo list and a redo stack.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;
using Lanvaria.Windows.Forms.Edit.Implementation.Formatting;
using Lanvaria.Windows.Forms.Edit.Implementation.IO;
using Lanvaria.Windows.Forms.Edit.Implementation.Language;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser.Strcuture;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit.Implementation.Parser
{
    /// <summary>
    /// Splits the stream into lexems, finds the collapsible regions and builds the displayed
    /// (virtual) lines, in which a collapsed region is one line. It edits the stream, keeps the
    /// undo queue and raises the text events.
    /// </summary>
    public class LexemParser
    {
        /// <summary>
        /// Offset is a stream offset and Text the text inserted or deleted there, so undoing an
        /// insert deletes Text.Length characters at Offset.
        /// </summary>
        private class UndoEntry
        {
            public bool Insert;
            public int Offset;
            public string Text;
        }

        private readonly BaseStream m_stream;
        private readonly List<RenderedLine> m_lines = new List<RenderedLine>();
        private readonly List<Collapser> m_regions = new List<Collapser>();
        /// <summary>
        /// Tracked points at the begin offsets of collapsed regions. They move with edits, and
        /// FindRegions matches new regions against them, so a collapsed region stays collapsed
        /// after text is lexed again.
        /// </summary>
        private readonly List<ParsePoint> m_collapsedMarks = new List<ParsePoint>();
        /// <summary>
        /// Physical line numbers edited since the last ResetUndo; BuildLines copies them into
        /// RenderedLine.Changed.
        /// </summary>
        private readonly HashSet<int> m_changedLines = new HashSet<int>();
        private readonly List<UndoEntry> m_undo = new List<UndoEntry>();
        /// <summary>
        /// Each entry is one undone group, kept in the order the entries had in the undo list.
        /// </summary>
        private readonly Stack<List<UndoEntry>> m_redo = new Stack<List<UndoEntry>>();
        /// <summary>
        /// Indexed by 1-based physical line, with index 0 unused; the value is the virtual line.
        /// Lines hidden in a collapsed region map to the virtual line that shows the region.
        /// </summary>
        private int[] m_physToVirt = new int[2];
        /// <summary>
        /// Starts true, so the first query builds the lines.
        /// </summary>
        private bool m_dirty = true;

        public LexemParser(BaseStream stream, IConfigLanguage language)
        {
            m_stream = stream;
            Language = language;
            Formats = new FormatManager(language);
            if (language != null)
            {
                // The language holds this handler; Detach removes it when the parser is dropped.
                language.CachesReset += OnLanguageCachesReset;
            }
        }

        public BaseStream BaseStream => m_stream;
        public IConfigLanguage Language { get; }
        public FormatManager Formats { get; }
        public bool isEmptySpaceInserted;
        /// <summary>When set, "\r\n" in the text of insert events is reported as "\n" (typed input).</summary>
        public bool NormalizeEventNewLines { get; set; }

        public event TextChangingEventHandler TextInserting;
        public event TextChangedEventHandler TextInserted;
        public event TextChangingEventHandler TextDeleting;
        public event TextChangedEventHandler TextDeleted;
        /// <summary>Raised when the lines were rebuilt because the language's caches were reset.</summary>
        public event EventHandler LexemsChanged;

        public int UndoQueueLength => m_undo.Count;
        public int RedoQueueLength => m_redo.Count;
        public bool RecordUndo { get; set; } = true;

        public int TotalLines
        {
            get
            {
                EnsureBuilt();
                return m_lines.Count;
            }
        }

        public float LineHeight => Formats.LineHeight;

        /// <summary>
        /// Only lines measured so far count, so the width can grow as more lines are measured for
        /// drawing or hit tests.
        /// </summary>
        public float VirtualWidth
        {
            get
            {
                EnsureBuilt();
                float w = 0;
                foreach (RenderedLine line in m_lines)
                {
                    if (line.Measured)
                    {
                        w = Math.Max(w, line.Width);
                    }
                }
                return w;
            }
        }

        public IList<Collapser> Regions
        {
            get
            {
                EnsureBuilt();
                return m_regions;
            }
        }

        /// <summary>Stops following the language's cache resets.</summary>
        public void Detach()
        {
            if (Language != null)
            {
                Language.CachesReset -= OnLanguageCachesReset;
            }
        }

        private void OnLanguageCachesReset(object sender, EventArgs e)
        {
            // Fonts are reloaded before the measure info is dropped, so the next measuring uses
            // the new fonts; Invalidate then makes the next query lex again with the current
            // keywords.
            Formats.Reload();
            foreach (RenderedLine line in m_lines)
            {
                line.DropMeasureInfo();
            }
            Invalidate();
            LexemsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Marks the lines for rebuilding (after a change of text, zoom or keywords).</summary>
        public void Invalidate() => m_dirty = true;

        public void UpdateLineInformation() => EnsureBuilt();

        public ILexemLine GetLine(int line)
        {
            EnsureBuilt();
            return line >= 1 && line <= m_lines.Count ? m_lines[line - 1] : null;
        }

        public RenderedLine GetLineByY(float y)
        {
            EnsureBuilt();
            if (y < 0)
            {
                return null;
            }
            // All lines have the same height, so the index comes from a division: with LineHeight
            // 18, y=40 gives index 2, the third line.
            int index = (int)(y / LineHeight);
            return index < m_lines.Count ? m_lines[index] : null;
        }

        public int VirtualLineOfPhysical(int physicalLine)
        {
            EnsureBuilt();
            // Physical lines outside the map are moved to its first or last entry.
            return m_physToVirt[Math.Max(1, Math.Min(physicalLine, m_physToVirt.Length - 1))];
        }

        #region Building
        private void EnsureBuilt()
        {
            if (!m_dirty)
            {
                return;
            }
            // Cleared before building, so a query reached during the build returns at once instead
            // of starting another build.
            m_dirty = false;
            IDictionary<string, ConfigLexem> keywords = (Language as ConfigLanguage)?.Keywords;
            int count = m_stream.LineCount;
            List<List<LexToken>> tokens = new List<List<LexToken>>(count);
            // The state passes from each line to the next, so a (* left open on one line makes the
            // following lines comments until *).
            int state = SyntaxLexer.StateNormal;
            for (int i = 1; i <= count; i++)
            {
                List<LexToken> list = new List<LexToken>();
                state = SyntaxLexer.Lex(m_stream.GetLineText(i), state, keywords, list);
                tokens.Add(list);
            }
            FindRegions(tokens);
            BuildLines(tokens);
        }

        private void FindRegions(List<List<LexToken>> tokens)
        {
            m_regions.Clear();
            // Drops marks whose place was deleted; BaseStream.Delete made them invalid.
            m_collapsedMarks.RemoveAll(p => !p.IsValid);
            // Open begin words, each with its begin offset and physical line.
            Stack<(ConfigLexem config, int offset, int line)> open = new Stack<(ConfigLexem, int, int)>();
            for (int line = 1; line <= tokens.Count; line++)
            {
                int lineStart = m_stream.GetLineStart(line);
                string text = m_stream.GetLineText(line);
                foreach (LexToken t in tokens[line - 1])
                {
                    if (t.Config == null || !t.Config.IsCollapsable)
                    {
                        continue;
                    }
                    string word = text.Substring(t.Start, t.Length);
                    if (t.Config.IsEqualToBegin(word))
                    {
                        open.Push((t.Config, lineStart + t.Start, line));
                    }
                    else if (t.Config.IsEqualToEnd(word) && open.Any(o => o.config.IsEqualToEnd(word)))
                    {
                        // Several blocks may end with the same word (END_VAR): it closes the innermost of them.
                        (ConfigLexem config, int offset, int line) begin;
                        // Pops until a begin that this word closes; begins in between that it does
                        // not close are dropped unmatched. An end word that no open begin ends
                        // with was skipped by the test above.
                        do
                        {
                            begin = open.Pop();
                        }
                        while (!begin.config.IsEqualToEnd(word));
                        // A region whose begin and end share a line is not kept, since it has no
                        // line to hide; otherwise the region runs from the begin word to just past
                        // the end word.
                        if (begin.line < line)
                        {
                            Collapser c = new Collapser(this, begin.offset, lineStart + t.Start + t.Length, m_stream.GetLineEnd(begin.line), begin.config);
                            // Collapsed if a mark from before the rebuild sits at this begin
                            // offset.
                            c.collapsed = m_collapsedMarks.Any(p => p.Offset == begin.offset);
                            m_regions.Add(c);
                        }
                    }
                }
            }
            // Regions are added in the order their ends appear; sorting by begin puts an outer
            // region before the regions nested in it, which GetOuterCollapsableRegion depends on.
            m_regions.Sort((a, b) => a.BeginOffset.CompareTo(b.BeginOffset));
        }

        private void BuildLines(List<List<LexToken>> tokens)
        {
            m_lines.Clear();
            int count = tokens.Count;
            // One entry per physical line plus the unused index 0.
            m_physToVirt = new int[count + 1];
            float height = LineHeight;
            int physical = 1;
            // Index of the first token of the current physical line still to show; it is past zero
            // only when a collapsed region ends partway through that line.
            int firstToken = 0;
            while (physical <= count)
            {
                RenderedLine line = new RenderedLine(this, m_lines.Count + 1) { Y = m_lines.Count * height, Height = height };
                line.FirstPhysicalLine = physical;
                line.Changed = m_changedLines.Contains(physical);
                int vcol = 1;
                int segStart = m_stream.GetLineStart(physical) + (firstToken > 0 ? tokens[physical - 1][firstToken - 1].Start + tokens[physical - 1][firstToken - 1].Length : 0);
                // Not tracked: the lines are built again after any edit, so this point does not
                // need to follow edits.
                line.LineStartPoint = m_stream.CreatePoint(segStart, false);
                // Each pass adds one physical line, or the rest of it after a collapsed region, to
                // this virtual line; the loop goes on while the pass ends in a collapsed region.
                while (true)
                {
                    m_physToVirt[physical] = line.LineIndex;
                    int lineStart = m_stream.GetLineStart(physical);
                    string text = m_stream.GetLineText(physical);
                    // Column within the physical text where this segment starts: 0 for a whole
                    // line, or the place after the end word for the rest of a line.
                    int from = segStart - lineStart;
                    // Maps virtual columns from vcol on to stream offsets from segStart on, for
                    // Len characters.
                    line.Segments.Add(new RenderedLine.Segment { VCol = vcol, Off = segStart, Len = text.Length - from });
                    Collapser hide = null;
                    List<LexToken> list = tokens[physical - 1];
                    for (int i = firstToken; i < list.Count; i++)
                    {
                        LexToken t = list[i];
                        RenderedLexem lexem = new RenderedLexem
                        {
                            Text = text.Substring(t.Start, t.Length),
                            Column = vcol + t.Start - from,
                            Config = t.Config,
                            Format = t.Format,
                            PhysOffset = lineStart + t.Start,
                        };
                        if (t.Config != null && t.Config.IsCollapsable)
                        {
                            Collapser c = m_regions.FirstOrDefault(r => r.BeginOffset == lexem.PhysOffset);
                            if (c != null)
                            {
                                lexem.Collapser = c;
                                // When several collapsed regions begin on this line, the one that
                                // ends last hides, and the regions inside it vanish with it. The
                                // rest of the begin line is still shown, and the marker follows
                                // it.
                                if (c.collapsed && (hide == null || c.EndOffset > hide.EndOffset))
                                {
                                    hide = c;
                                }
                            }
                        }
                        line.LineLexems.Add(lexem);
                    }
                    vcol += text.Length - from;
                    if (hide == null)
                    {
                        break;
                    }
                    ConfigLexem config = hide.Config;
                    string name = string.IsNullOrEmpty(config.CollapseName) ? "..." : config.CollapseName;
                    line.LineLexems.Add(new RenderedLexem
                    {
                        Text = name,
                        Column = vcol,
                        Config = config,
                        Format = FormatType.Text,
                        Collapser = hide,
                        IsCollapsedMarker = true,
                        PhysOffset = hide.HideStart,
                    });
                    // A segment with Marker set is one unit: VirtualToOffset and OffsetToVirtual
                    // map its columns to the region's edges, not to characters.
                    line.Segments.Add(new RenderedLine.Segment { VCol = vcol, Off = hide.HideStart, Len = name.Length, Marker = hide });
                    vcol += name.Length;
                    // Jumps to the physical line holding the region's end; the lines in between
                    // map to this virtual line and get no line of their own.
                    int endLine = m_stream.LineOfOffset(hide.EndOffset);
                    for (int p = physical + 1; p < endLine; p++)
                    {
                        m_physToVirt[p] = line.LineIndex;
                    }
                    physical = endLine;
                    segStart = hide.EndOffset;
                    int endLineStart = m_stream.GetLineStart(physical);
                    firstToken = 0;
                    // Skips the tokens that start before the region's end, that is the end word
                    // and what came before it. In "END_IF; x" only ;, the blank and x go on this
                    // virtual line.
                    while (firstToken < tokens[physical - 1].Count && endLineStart + tokens[physical - 1][firstToken].Start < segStart)
                    {
                        firstToken++;
                    }
                }
                line.LastPhysicalLine = physical;
                // Counts every virtual column, the marker text included.
                line.LineLength = vcol - 1;
                line.LineEndPoint = m_stream.CreatePoint(m_stream.GetLineEnd(physical), false);
                m_lines.Add(line);
                // Continues after the last physical line this virtual line took in.
                physical++;
                firstToken = 0;
            }
        }
        #endregion

        #region Coordinates
        /// <summary>Stream offset of a virtual line and column; -1 when the column lies past the line end.</summary>
        public int VirtualToOffset(int line, int column, bool snapLeft)
        {
            EnsureBuilt();
            if (line < 1 || line > m_lines.Count || column < 1)
            {
                return -1;
            }
            foreach (RenderedLine.Segment s in m_lines[line - 1].Segments)
            {
                if (s.Marker != null)
                {
                    // A marker covers the columns after its VCol up to VCol+Len. With a text
                    // segment VCol 1 Len 10 and a marker VCol 11 Len 3, column 11 still maps to
                    // the text end. Columns 12 and 13 give the marker's offset when snapLeft is
                    // set and the region end otherwise. Column 14 always gives the region end.
                    if (column > s.VCol && column <= s.VCol + s.Len)
                    {
                        return snapLeft && column < s.VCol + s.Len ? s.Off : s.Marker.EndOffset;
                    }
                }
                else if (column >= s.VCol && column <= s.VCol + s.Len)
                {
                    // A text segment also takes the column just past its last character, where the
                    // caret goes at the end; columns beyond every segment give -1.
                    return s.Off + column - s.VCol;
                }
            }
            return -1;
        }

        /// <summary>Virtual (column, line) of a stream offset.</summary>
        public Point OffsetToVirtual(int offset)
        {
            EnsureBuilt();
            offset = Math.Max(0, Math.Min(offset, m_stream.Length));
            int physical = m_stream.LineOfOffset(offset);
            // Offsets inside a line break move back to the end of the line.
            if (offset > m_stream.GetLineEnd(physical))
            {
                offset = m_stream.GetLineEnd(physical);
            }
            int virt = m_physToVirt[Math.Min(physical, m_physToVirt.Length - 1)];
            RenderedLine line = m_lines[virt - 1];
            foreach (RenderedLine.Segment s in line.Segments)
            {
                if (s.Marker == null && offset >= s.Off && offset <= s.Off + s.Len)
                {
                    return new Point(s.VCol + offset - s.Off, virt);
                }
                // Offsets strictly inside a hidden region show at the marker's column.
                if (s.Marker != null && offset > s.Off && offset < s.Marker.EndOffset)
                {
                    return new Point(s.VCol, virt);
                }
            }
            // No segment holds the offset, so it is placed just after the line's last column.
            return new Point(line.LineLength + 1, virt);
        }

        public CoordinatePoint GetCoordinatePoint(int line, int column) => GetCoordinatePoint(line, column, true);

        /// <summary>The point at a virtual line and column; null when the column lies past the line end.</summary>
        public CoordinatePoint GetCoordinatePoint(int line, int column, bool attach)
        {
            int offset = VirtualToOffset(line, column, false);
            // Callers must handle null here, since a column past the line end has no offset.
            if (offset < 0)
            {
                return null;
            }
            return new CoordinatePoint(this, m_stream.CreatePoint(offset, attach), line, column) ;
        }

        public CoordinatePoint GetCoordinatePoint(IParsePoint point) => GetCoordinatePoint(point, true, false);

        public CoordinatePoint GetCoordinatePoint(IParsePoint point, bool attach) => GetCoordinatePoint(point, attach, false);

        public CoordinatePoint GetCoordinatePoint(IParsePoint point, bool attach, bool unused)
        {
            if (point == null)
            {
                return null;
            }
            // Any other IParsePoint implementation is resolved through its line and column in the
            // stream.
            int offset = point is ParsePoint pp ? pp.Offset : m_stream.OffsetOf(point.Line, point.Position);
            Point v = OffsetToVirtual(offset);
            return new CoordinatePoint(this, m_stream.CreatePoint(offset, attach), v.Y, v.X) ;
        }

        public CoordinatePoint GetNearestParsePointLeft(int line, int column) => GetNearest(line, column, true);

        public CoordinatePoint GetNearestParsePointRight(int line, int column) => GetNearest(line, column, false);

        private CoordinatePoint GetNearest(int line, int column, bool left)
        {
            EnsureBuilt();
            line = Math.Max(1, Math.Min(line, m_lines.Count));
            RenderedLine rl = m_lines[line - 1];
            // Clamped so the column lies between 1 and one past the line end, which
            // VirtualToOffset always resolves.
            column = Math.Max(1, Math.Min(column, rl.LineLength + 1));
            int offset = VirtualToOffset(line, column, left);
            // The virtual place is recomputed from the offset, so it can differ from the requested
            // column when that column fell inside a collapsed marker.
            Point v = OffsetToVirtual(offset);
            return new CoordinatePoint(this, m_stream.CreatePoint(offset, true), v.Y, v.X);
        }
        #endregion

        #region Measuring
        public void MeasureLine(RenderedLine line)
        {
            if (line == null)
            {
                return;
            }
            float x = 0;
            foreach (RenderedLexem lexem in line.LineLexems)
            {
                Font font = Formats[lexem.Format].Font;
                lexem.XOffset = x;
                // A marker is measured from x=0 and gets 6 pixels more; text is measured from its
                // real x, so tabs stop at the right places.
                lexem.Width = lexem.IsCollapsedMarker ? Formats.MeasureText(lexem.Text, font, 0) + 6 : Formats.MeasureText(lexem.Text, font, x);
                // A positive MTWidth leaves room after the lexem; the next lexem's XOffset starts
                // past it, and this lexem's Width leaves it out.
                x += lexem.Width + (lexem.MTWidth > 0 ? lexem.MTWidth : 0);
            }
            line.Width = x;
            line.Measured = true;
        }

        /// <summary>Measures the line unless it is measured already.</summary>
        public void EnsureMeasured(RenderedLine line)
        {
            if (!line.Measured)
            {
                MeasureLine(line);
            }
        }

        /// <summary>X where the measured line's text ends (before a monitor value drawn after it).</summary>
        private static float TextEnd(RenderedLine line)
        {
            if (line.LineLexems.Count == 0)
            {
                return 0;
            }
            RenderedLexem last = (RenderedLexem)line.LineLexems[line.LineLexems.Count - 1];
            return last.XOffset + last.Width;
        }

        /// <summary>Rectangle of the character at a virtual (column, line), in document pixels without the margins.</summary>
        public RectangleF VirtualToGraphical(Point position)
        {
            EnsureBuilt();
            int lineIndex = Math.Max(1, Math.Min(position.Y, m_lines.Count));
            RenderedLine line = m_lines[lineIndex - 1];
            EnsureMeasured(line);
            float space = Formats.SpaceWidth;
            foreach (RenderedLexem lexem in line.LineLexems)
            {
                // Finds the lexem that covers the column.
                if (position.X >= lexem.Column && position.X < lexem.Column + lexem.Length)
                {
                    Font font = Formats[lexem.Format].Font;
                    if (lexem.IsCollapsedMarker)
                    {
                        // Only the marker's first column gets its width; its other columns give a
                        // zero-width rectangle at the marker.
                        return new RectangleF(lexem.XOffset, line.Y, position.X == lexem.Column ? lexem.Width : 0, line.Height);
                    }
                    int k = position.X - lexem.Column;
                    // The prefix is measured from the lexem's XOffset, so tabs in it reach the
                    // same stops as when the line was measured.
                    float x = lexem.XOffset + Formats.MeasureText(lexem.Text.Substring(0, k), font, lexem.XOffset);
                    float w = Formats.MeasureText(lexem.Text.Substring(k, 1), font, x);
                    return new RectangleF(x, line.Y, w, line.Height);
                }
            }
            // Beyond the text each virtual column is one space wide: with LineLength 10, column
            // 13, a text end of 70 and space 7, x = 70 + 2*7 = 84.
            return new RectangleF(TextEnd(line) + (position.X - line.LineLength - 1) * space, line.Y, space, line.Height);
        }

        /// <summary>Virtual (column, line) of the character under a document pixel point.</summary>
        public Point GraphicalToVirtual(Point point, bool virtualSpace)
        {
            EnsureBuilt();
            // BuildLines always makes at least one line, so clamping to the last line gives a
            // valid index.
            int index = point.Y < 0 ? 0 : (int)(point.Y / LineHeight);
            index = Math.Min(index, m_lines.Count - 1);
            RenderedLine line = m_lines[index];
            EnsureMeasured(line);
            foreach (RenderedLexem lexem in line.LineLexems)
            {
                // Takes the first lexem whose right edge lies past the point.
                if (point.X < lexem.XOffset + lexem.Width)
                {
                    // A marker, or a point in the gap before a lexem (such as MTWidth room), gives
                    // the lexem's first column.
                    if (lexem.IsCollapsedMarker || point.X < lexem.XOffset)
                    {
                        return new Point(lexem.Column, line.LineIndex);
                    }
                    Font font = Formats[lexem.Format].Font;
                    float x = lexem.XOffset;
                    for (int k = 0; k < lexem.Text.Length; k++)
                    {
                        float w = Formats.MeasureText(lexem.Text.Substring(k, 1), font, x);
                        if (point.X < x + w)
                        {
                            return new Point(lexem.Column + k, line.LineIndex);
                        }
                        x += w;
                    }
                }
            }
            int column = line.LineLength + 1;
            if (virtualSpace)
            {
                // Adds whole space widths past the text end: with a text end of 70, x=90 and space
                // 7, 20/7 gives 2, so the column is LineLength+3.
                column += Math.Max(0, (int)((point.X - TextEnd(line)) / Formats.SpaceWidth));
            }
            return new Point(column, line.LineIndex);
        }
        #endregion

        #region Collapsing
        internal void SetCollapsed(Collapser collapser, bool value)
        {
            // Nothing is marked dirty when the state does not change.
            if (collapser.collapsed == value)
            {
                return;
            }
            collapser.collapsed = value;
            // Old marks at this begin offset are removed first, so collapsing twice leaves only
            // one mark.
            m_collapsedMarks.RemoveAll(p => p.Offset == collapser.BeginOffset);
            if (value)
            {
                m_collapsedMarks.Add(m_stream.CreatePoint(collapser.BeginOffset, true));
            }
            // The lines are only marked for rebuilding here; the next query rebuilds them.
            m_dirty = true;
        }

        public void CollapseAll()
        {
            // Marks every region, nested ones too; after the rebuild only the outermost of each
            // nest shows as a marker.
            foreach (Collapser c in Regions.ToList())
            {
                SetCollapsed(c, true);
            }
        }

        public void ExpandAll()
        {
            foreach (Collapser c in Regions.ToList())
            {
                SetCollapsed(c, false);
            }
        }

        /// <summary>The outermost collapsible region that holds the point, or the innermost when outer is false.</summary>
        public BaseStructureDefinition GetOuterCollapsableRegion(IParsePoint point, bool outer)
        {
            int offset = ((ParsePoint)point).Offset;
            Collapser found = null;
            foreach (Collapser c in Regions)
            {
                // A region contains both its begin and end offsets. Because Regions is sorted by
                // begin, the first match is the outermost region, and the last match, kept when
                // outer is false, is the innermost.
                if (offset >= c.BeginOffset && offset <= c.EndOffset && (found == null || !outer))
                {
                    found = c;
                    if (outer)
                    {
                        break;
                    }
                }
            }
            return found == null ? null : new BaseStructureDefinition(found);
        }

        /// <summary>Expands the collapsed regions that hide any part of the range.</summary>
        public void EnsureVisibility(IParsePoint start, IParsePoint end)
        {
            int a = ((ParsePoint)start).Offset, b = ((ParsePoint)end).Offset;
            foreach (Collapser c in Regions.ToList())
            {
                // Expands each collapsed region whose hidden part overlaps the range, nested ones
                // included.
                if (c.collapsed && b > c.HideStart && a < c.EndOffset)
                {
                    SetCollapsed(c, false);
                }
            }
        }
        #endregion

        #region Editing
        public void InsertText(string text, CoordinatePoint at)
        {
            // Recorded for undo; with the type Inserted it also clears the redo stack.
            Insert(at.Offset, text, TextChange.Inserted, true);
        }

        public void DeleteText(CoordinatePoint start, CoordinatePoint end)
        {
            int a = Math.Min(start.Offset, end.Offset), b = Math.Max(start.Offset, end.Offset);
            Delete(a, b - a, TextChange.Deleted, true);
        }

        /// <summary>Inserts at a stream offset; false when a TextInserting handler cancels.</summary>
        public bool Insert(int offset, string text, TextChange type, bool record)
        {
            // Empty text changes nothing and raises no event.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            // Taken before the edit, so both events report where the text went in.
            Point v = OffsetToVirtual(offset);
            TextChangingEventArgs changing = new TextChangingEventArgs(text, v.Y, v.X);
            TextInserting?.Invoke(this, changing);
            if (changing.Cancel)
            {
                return false;
            }
            int firstLine = m_stream.LineOfOffset(offset);
            m_stream.Insert(offset, text);
            // Marks every line from the insert point to the line holding the end of the new text.
            MarkChanged(firstLine, m_stream.LineOfOffset(offset + text.Length));
            if (record && RecordUndo)
            {
                m_undo.Add(new UndoEntry { Insert = true, Offset = offset, Text = text });
                // Only a new Inserted edit clears redo. Undo and Redo call this with record false,
                // so their replays keep the redo stack.
                if (type == TextChange.Inserted)
                {
                    m_redo.Clear();
                }
            }
            // The lines are rebuilt at the next query, so a TextInserted handler that reads lines
            // gets the new layout.
            m_dirty = true;
            // Only the event text is changed; the stream keeps the text as it was passed.
            string eventText = NormalizeEventNewLines ? text.Replace("\r\n", "\n") : text;
            TextInserted?.Invoke(this, new TextChangedEventArgs(eventText, v.Y, v.X, type));
            return true;
        }

        public bool Delete(int offset, int length, TextChange type, bool record)
        {
            if (length <= 0)
            {
                return false;
            }
            Point v = OffsetToVirtual(offset);
            // Read before deleting, for the events and the undo entry.
            string text = m_stream.GetText(offset, length);
            TextChangingEventArgs changing = new TextChangingEventArgs(text, v.Y, v.X);
            TextDeleting?.Invoke(this, changing);
            if (changing.Cancel)
            {
                return false;
            }
            m_stream.Delete(offset, length);
            int line = m_stream.LineOfOffset(offset);
            // After the delete the removed lines have joined the line at the offset, so only that
            // line is marked.
            MarkChanged(line, line);
            if (record && RecordUndo)
            {
                m_undo.Add(new UndoEntry { Insert = false, Offset = offset, Text = text });
                if (type == TextChange.Deleted)
                {
                    m_redo.Clear();
                }
            }
            m_dirty = true;
            TextDeleted?.Invoke(this, new TextChangedEventArgs(text, v.Y, v.X, type));
            return true;
        }

        private void MarkChanged(int from, int to)
        {
            for (int i = from; i <= to; i++)
            {
                m_changedLines.Add(i);
            }
        }

        /// <summary>Undoes the queue entries from its end down to index; returns the offset where the caret goes, or -1.</summary>
        public int Undo(int toIndex)
        {
            toIndex = Math.Max(0, toIndex);
            if (toIndex >= m_undo.Count)
            {
                return -1;
            }
            List<UndoEntry> group = new List<UndoEntry>();
            int caret = -1;
            // Goes from the newest entry down, so each entry's offset is valid at the time it is
            // undone. For [insert "ab" at 0, insert "c" at 2], Undo(0) deletes 1 at 2 and then 2
            // at 0; the caret ends at the oldest entry's place.
            for (int i = m_undo.Count - 1; i >= toIndex; i--)
            {
                UndoEntry e = m_undo[i];
                m_undo.RemoveAt(i);
                if (e.Insert)
                {
                    Delete(e.Offset, e.Text.Length, TextChange.UnInsert, false);
                    caret = e.Offset;
                }
                else
                {
                    Insert(e.Offset, e.Text, TextChange.UnDelete, false);
                    caret = e.Offset + e.Text.Length;
                }
                // Stored oldest first, so Redo replays the group forward.
                group.Insert(0, e);
            }
            m_redo.Push(group);
            return caret;
        }

        /// <summary>Redoes the last undone group; returns the index of its first queue entry and the caret offset.</summary>
        public int Redo(out int caret)
        {
            caret = -1;
            if (m_redo.Count == 0)
            {
                return -1;
            }
            // Where the redone entries start in the undo list; passing it to Undo reverses the
            // same group again.
            int first = m_undo.Count;
            // Entries are replayed oldest first; the caret ends after the last insert or at the
            // last delete offset.
            foreach (UndoEntry e in m_redo.Pop())
            {
                if (e.Insert)
                {
                    Insert(e.Offset, e.Text, TextChange.ReInsert, false);
                    caret = e.Offset + e.Text.Length;
                }
                else
                {
                    Delete(e.Offset, e.Text.Length, TextChange.ReDelete, false);
                    caret = e.Offset;
                }
                m_undo.Add(e);
            }
            return first;
        }

        /// <summary>Forgets the last undone group (an undo that is not to be redone).</summary>
        public void DropLastRedo()
        {
            if (m_redo.Count > 0)
            {
                m_redo.Pop();
            }
        }

        public void ResetUndo()
        {
            m_undo.Clear();
            m_redo.Clear();
            // Also forgets the changed-line marks; RenderedLine.Changed shows this after the next
            // rebuild.
            m_changedLines.Clear();
        }
        #endregion
    }
}
