/*
 * Paints the editor. OnPaint clears the background and, when a parser exists, walks the rendered
 * lines from the one at the scroll position until a line starts below the view. It draws in a
 * fixed order: current-line highlight, layer background colours, selection, indentation guides,
 * lexem text with collapsed markers and monitor boxes, then wavy underlines. Drawing is clipped to
 * the text area during that loop, and the clip is restored before DrawMargins paints bookmarks,
 * line numbers and collapse glyphs on the left. FillRange and DrawRun convert between the parser's
 * offset, virtual and graphical coordinates, shifted by the scroll origin. Control with the mouse
 * wheel changes the zoom instead of scrolling.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation;
using Lanvaria.Windows.Forms.Edit.Implementation.Formatting;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;

namespace Lanvaria.Windows.Forms.Edit
{
    public partial class StreamEditControl
    {
        /// <summary>
        /// One shared format for every text draw; it measures trailing spaces and never wraps, so a
        /// run is drawn at the width the layout measured.
        /// </summary>
        private static readonly StringFormat s_typographic = CreateTypographic();

        public Color LineNumbersColor { get; set; } = Color.FromArgb(43, 145, 175);
        public Color MarginBackColor { get; set; } = Color.FromArgb(245, 245, 245);
        public Color CollapseGlyphColor { get; set; } = Color.Gray;
        public Color MonitorValueBackColor { get; set; } = Color.FromArgb(255, 255, 210);

        private static StringFormat CreateTypographic()
        {
            // Cloned so the flag changes do not alter the shared GenericTypographic instance.
            StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone();
            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
            return sf;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // With Control held, the wheel only changes the zoom, and is swallowed even when zoom
            // is disabled.
            if ((ModifierKeys & Keys.Control) != 0)
            {
                if (AllowZoom)
                {
                    // Steps by 0.1 and rounds to two decimals so repeated steps do not drift; 1.0
                    // becomes 1.1 or 0.9.
                    ZoomFactor = (float)Math.Round(ZoomFactor + (e.Delta > 0 ? 0.1f : -0.1f), 2);
                }
                return;
            }
            // Any open list, prompt or tip is closed before an ordinary scroll.
            CloseIntellisense();
            base.OnMouseWheel(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The background is cleared before the parser check, so a control with no parser still
            // paints a blank area.
            g.Clear(BackColor);
            if (m_parser == null)
            {
                return;
            }
            if (m_bUpdateScrollInfo)
            {
                UpdateScrollInfo();
            }
            int textLeft = TextDrawOffset;
            int viewRight = ClientSize.Width - ScrollOffsetRight;
            int viewBottom = ClientSize.Height - ScrollOffsetBottom;
            // AutoScrollPosition is zero or negative when scrolled, so adding it moves content up
            // and left; after scrolling 100 pixels down, a line at Y 120 is drawn at 20.
            Point origin = new Point(textLeft + AutoScrollPosition.X, AutoScrollPosition.Y);
            int total = m_parser.TotalLines;
            RenderedLine first = m_parser.GetLineByY(-AutoScrollPosition.Y);
            // When no line lies at the scroll position, starting after the last line makes both
            // drawing loops draw nothing.
            int firstIndex = first?.LineIndex ?? total + 1;
            FormatManager formats = m_parser.Formats;
            float tabWidth = formats.SpacesInTab * formats.SpaceWidth;

            Region clip = g.Clip;
            // The saved clip is restored after the text loop; until then drawing is limited to the
            // text area, so horizontally scrolled content cannot cover the margins or scroll bars.
            g.SetClip(new Rectangle(textLeft, 0, Math.Max(0, viewRight - textLeft), viewBottom));
            for (int i = firstIndex; i <= total; i++)
            {
                RenderedLine line = (RenderedLine)m_parser.GetLine(i);
                float y = line.Y + origin.Y;
                // Lines are in Y order, so the first one starting below the view ends the loop.
                if (y > viewBottom)
                {
                    break;
                }
                // Lines are measured only when they are about to be painted.
                m_parser.EnsureMeasured(line);
                // The current line is highlighted only while nothing is selected.
                if (HighlightCurrentLine && i == CurrentLine && m_selection.IsEmpty())
                {
                    using (SolidBrush b = new SolidBrush(CurrentLineHighlightColor))
                    {
                        g.FillRectangle(b, textLeft, y, viewRight - textLeft, line.Height);
                    }
                }
                foreach (IDynamicFormatsLayer layer in formats.Layers)
                {
                    // The underline layer is drawn after the text as wavy lines, and the
                    // border-dynamic layer is not painted here; only formats with a back colour
                    // are filled.
                    if (layer.Name == DEF_LAYER_NAME_UNDERLINE || layer.Name == DEF_LAYER_NAME_BORDER_DYNAMIC)
                    {
                        continue;
                    }
                    foreach (DynamicFormat f in layer.Formats)
                    {
                        if (f.Format.BackColor != Color.Empty)
                        {
                            FillRange(g, line, origin, f.Start, f.End, f.Format.BackColor, false);
                        }
                    }
                }
                // Selection is filled after layer backgrounds, so it covers them.
                foreach (TextRange r in m_selection.Ranges)
                {
                    if (!r.IsEmpty)
                    {
                        FillRange(g, line, origin, r.Top, r.Bottom, SelectionTextColor, ExtendSelectionToFarRight);
                    }
                }
                if (ShowIndentationGuidelines && tabWidth > 0)
                {
                    DrawIndentGuides(g, line, origin, y, tabWidth);
                }
                foreach (RenderedLexem lexem in line.LineLexems)
                {
                    // Lexems past the right edge end the line; ones wholly left of the text area,
                    // including their monitor box width, are skipped.
                    float x = origin.X + lexem.XOffset;
                    if (x > viewRight)
                    {
                        break;
                    }
                    if (x + lexem.Width + lexem.MTWidth < textLeft)
                    {
                        continue;
                    }
                    // A collapsed marker is drawn as a framed box with its text in the collapse
                    // glyph colour, and never through DrawRun.
                    if (lexem.IsCollapsedMarker)
                    {
                        using (Pen pen = new Pen(CollapseGlyphColor))
                        {
                            g.DrawRectangle(pen, x + 1, y + 1, lexem.Width - 3, line.Height - 3);
                        }
                        using (SolidBrush b = new SolidBrush(CollapseGlyphColor))
                        {
                            g.DrawString(lexem.Text, formats[FormatType.Text].Font, b, x + 3, y + 1, s_typographic);
                        }
                        continue;
                    }
                    // Whitespace-only lexems draw nothing; lexems with text go through DrawRun so
                    // embedded tabs land on tab stops.
                    if (!string.IsNullOrWhiteSpace(lexem.Text))
                    {
                        Format format = formats[lexem.Format];
                        using (SolidBrush b = new SolidBrush(format.ForeColor))
                        {
                            DrawRun(g, lexem.Text, format.Font, b, x, y + 1, lexem.XOffset, formats);
                        }
                    }
                    // A monitor value is boxed just right of the lexem, inset by one pixel on each
                    // side.
                    if (lexem.MTWidth > 0 && !string.IsNullOrEmpty(lexem.MTText))
                    {
                        RectangleF slot = new RectangleF(x + lexem.Width + 1, y + 1, lexem.MTWidth - 2, line.Height - 2);
                        using (SolidBrush back = new SolidBrush(MonitorValueBackColor))
                        {
                            g.FillRectangle(back, slot);
                        }
                        g.DrawRectangle(Pens.DarkGray, slot.X, slot.Y, slot.Width, slot.Height);
                        g.DrawString(lexem.MTText, formats[FormatType.Text].Font, Brushes.Black, slot.X + 2, slot.Y, s_typographic);
                    }
                }
                // Underline formats are drawn over the text as wavy lines in their border colour.
                foreach (DynamicFormat f in formats[DEF_LAYER_NAME_UNDERLINE].Formats)
                {
                    FillRange(g, line, origin, f.Start, f.End, f.Format.BorderColor, false, true);
                }
            }
            // The drag-drop rectangle is stored in content coordinates and shifted by the scroll
            // origin here.
            if (DragDropRectangle != RectangleF.Empty)
            {
                g.FillRectangle(Brushes.Black, DragDropRectangle.X + origin.X, DragDropRectangle.Y + origin.Y, DragDropRectangle.Width, DragDropRectangle.Height);
            }
            // The caret is drawn only when focused: in ForeColor when editable, in gray when
            // read-only.
            if (Focused && !ReadOnly)
            {
                m_CursorManager.Draw(g, origin, ForeColor);
            }
            else if (Focused)
            {
                m_CursorManager.Draw(g, origin, Color.Gray);
            }
            g.Clip = clip;
            DrawMargins(g, firstIndex, total, origin, viewBottom);
        }

        /// <summary>Draws text from x, moving tabs to their tab stops (measured from the line start).</summary>
        private static void DrawRun(Graphics g, string text, Font font, Brush brush, float x, float y, float lineX, FormatManager formats)
        {
            // Text without tabs is drawn in one call. Otherwise each run between tabs is drawn,
            // then measured at lineX + dx, its position from the line start, so MeasureText can
            // size the following tab to its stop. For "a\tb", "a" is drawn, its width is added,
            // the tab's width at that position is added, then "b" is drawn.
            if (text.IndexOf('\t') < 0)
            {
                g.DrawString(text, font, brush, x, y, s_typographic);
                return;
            }
            int start = 0;
            float dx = 0;
            // Going up to text.Length flushes the last run; adjacent tabs leave empty runs, which
            // are skipped.
            for (int k = 0; k <= text.Length; k++)
            {
                if (k == text.Length || text[k] == '\t')
                {
                    if (k > start)
                    {
                        string run = text.Substring(start, k - start);
                        g.DrawString(run, font, brush, x + dx, y, s_typographic);
                        dx += formats.MeasureText(run, font, lineX + dx);
                    }
                    if (k < text.Length)
                    {
                        dx += formats.MeasureText("\t", font, lineX + dx);
                    }
                    start = k + 1;
                }
            }
        }

        /// <summary>Fills the part of a range that lies on a line, or draws a wavy line under it.</summary>
        private void FillRange(Graphics g, RenderedLine line, Point origin, CoordinatePoint top, CoordinatePoint bottom, Color color, bool farRight, bool wave = false)
        {
            // A missing end point draws nothing, and reversed end points are swapped so callers
            // can pass them in either order.
            if (top is null || bottom is null)
            {
                return;
            }
            if (top > bottom)
            {
                CoordinatePoint t = top;
                top = bottom;
                bottom = t;
            }
            // The line covers the offsets from its first segment to the end of its last one, or to
            // the end offset of the collapsed marker when the line ends with one.
            int lineStart = line.Segments[0].Off;
            RenderedLine.Segment last = line.Segments[line.Segments.Count - 1];
            int lineEnd = last.Marker != null ? last.Marker.EndOffset : last.Off + last.Len;
            // Ranges that miss the line are skipped, including one that ends exactly at the line's
            // start after starting earlier, so a selection ending at column 1 leaves that line
            // unpainted.
            if (top.Offset > lineEnd || bottom.Offset < lineStart || (bottom.Offset == lineStart && top.Offset < lineStart))
            {
                return;
            }
            // A range starting on an earlier line is clamped to column 1, and one ending on a
            // later line to one past the line's last column.
            int colA = top.Offset >= lineStart ? m_parser.OffsetToVirtual(top.Offset).X : 1;
            int colB = bottom.Offset <= lineEnd ? m_parser.OffsetToVirtual(bottom.Offset).X : line.LineLength + 1;
            float xA = m_parser.VirtualToGraphical(new Point(colA, line.LineIndex)).X;
            float xB = m_parser.VirtualToGraphical(new Point(colB, line.LineIndex)).X;
            // When farRight is set and the range goes past this line, one space width is added so
            // the line break shows as selected.
            if (bottom.Offset > lineEnd)
            {
                xB += farRight ? m_formatManager.SpaceWidth : 0;
            }
            if (xB <= xA)
            {
                return;
            }
            // The wave sits 2 pixels above the line's bottom and repeats every 4 pixels, rising 2
            // pixels, with its points clamped to the range's right edge.
            if (wave)
            {
                float y = origin.Y + line.Y + line.Height - 2, right = origin.X + xB;
                using (Pen pen = new Pen(color))
                {
                    for (float x = origin.X + xA; x < right; x += 4)
                    {
                        g.DrawLines(pen, new[] { new PointF(x, y), new PointF(Math.Min(x + 2, right), y - 2), new PointF(Math.Min(x + 4, right), y) });
                    }
                }
                return;
            }
            using (SolidBrush b = new SolidBrush(color))
            {
                g.FillRectangle(b, origin.X + xA, origin.Y + line.Y, xB - xA, line.Height);
            }
        }

        private void DrawIndentGuides(Graphics g, RenderedLine line, Point origin, float y, float tabWidth)
        {
            // Guides are drawn only inside the leading whitespace, before the first lexem with
            // visible text; a blank line gets none because lead stays 0. With a tab width of 28
            // and text starting at 60, guides fall at 28 and 56.
            float lead = 0;
            foreach (RenderedLexem lexem in line.LineLexems)
            {
                if (!string.IsNullOrWhiteSpace(lexem.Text))
                {
                    lead = lexem.XOffset;
                    break;
                }
            }
            using (Pen pen = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
            {
                for (float x = tabWidth; x < lead; x += tabWidth)
                {
                    g.DrawLine(pen, origin.X + x, y, origin.X + x, y + line.Height);
                }
            }
        }

        private void DrawMargins(Graphics g, int firstIndex, int total, Point origin, int viewBottom)
        {
            int textLeft = TextDrawOffset;
            using (SolidBrush back = new SolidBrush(MarginBackColor))
            {
                // The margin fill stops 2 pixels short of the text area.
                g.FillRectangle(back, 0, 0, textLeft - 2, viewBottom);
            }
            FormatManager formats = m_parser.Formats;
            Font font = formats[FormatType.Text].Font;
            // Line numbers are right-aligned to 4 pixels before the collapse area, but never start
            // left of the indicator margin.
            int numbersLeft = ShowIndicatorMargin ? MarkerAreaWidth : 0;
            int numbersRight = CollapsingAreaOffset - 4;
            // Bookmarked physical lines are collected once per paint instead of once per line.
            System.Collections.Generic.List<int> bookmarks = new System.Collections.Generic.List<int>();
            foreach (Bookmark b in Bookmarks.Items)
            {
                bookmarks.Add(b.Line);
            }
            // Expanded regions are kept as virtual line spans longer than one line; they supply
            // the connecting lines drawn under each box.
            System.Collections.Generic.List<(int begin, int end)> open = new System.Collections.Generic.List<(int, int)>();
            foreach (Collapser c in m_parser.Regions)
            {
                if (!c.collapsed)
                {
                    int b = m_parser.VirtualLineOfPhysical(c.Start.Line), e = m_parser.VirtualLineOfPhysical(c.End.Line);
                    if (e > b)
                    {
                        open.Add((b, e));
                    }
                }
            }
            using (SolidBrush numbers = new SolidBrush(LineNumbersColor))
            using (Pen glyph = new Pen(CollapseGlyphColor))
            {
                for (int i = firstIndex; i <= total; i++)
                {
                    RenderedLine line = (RenderedLine)m_parser.GetLine(i);
                    float y = line.Y + origin.Y;
                    if (y > viewBottom)
                    {
                        break;
                    }
                    if (ShowIndicatorMargin)
                    {
                        // One rendered line can cover several physical lines; it gets a bookmark
                        // mark if any of them is bookmarked.
                        for (int p = line.FirstPhysicalLine; p <= line.LastPhysicalLine; p++)
                        {
                            if (bookmarks.Contains(p))
                            {
                                g.FillRectangle(Brushes.SteelBlue, 3, y + 2, MarkerAreaWidth - 6, line.Height - 4);
                                break;
                            }
                        }
                    }
                    if (ShowLineNumbers)
                    {
                        // Each rendered line is numbered by its first physical line.
                        string number = line.FirstPhysicalLine.ToString();
                        SizeF size = g.MeasureString(number, font, 1000, s_typographic);
                        g.DrawString(number, font, numbers, Math.Max(numbersLeft, numbersRight - size.Width), y + 1, s_typographic);
                    }
                    if (ShowCollapse)
                    {
                        int cx = CollapsingAreaOffset;
                        int mid = cx + DEF_COLLAPSE_AREA / 2;
                        bool boxDrawn = false;
                        foreach (RenderedLexem lexem in line.LineLexems)
                        {
                            // A box is drawn for a region starting on this line when it is
                            // collapsed or still reaches a later line; the minus is always drawn,
                            // and the vertical stroke that makes it a plus only for a collapsed
                            // region.
                            if (lexem.Collapser is Collapser c && !lexem.IsCollapsedMarker && m_parser.VirtualLineOfPhysical(c.Start.Line) == i
                                && (c.collapsed || m_parser.VirtualLineOfPhysical(c.End.Line) > i))
                            {
                                float top = y + (line.Height - 9) / 2;
                                g.FillRectangle(Brushes.White, cx + 1, top, 8, 8);
                                g.DrawRectangle(glyph, cx + 1, top, 8, 8);
                                g.DrawLine(glyph, cx + 3, top + 4, cx + 7, top + 4);
                                if (c.collapsed)
                                {
                                    g.DrawLine(glyph, cx + 5, top + 2, cx + 5, top + 6);
                                }
                                boxDrawn = true;
                                break;
                            }
                        }
                        if (!boxDrawn)
                        {
                            // Without a box, a line inside an expanded region gets a vertical
                            // connector; the region's last line gets only half of it plus a short
                            // tick to the right.
                            foreach ((int begin, int end) r in open)
                            {
                                if (i > r.begin && i <= r.end)
                                {
                                    g.DrawLine(glyph, mid, y, mid, i == r.end ? y + line.Height / 2 : y + line.Height);
                                    if (i == r.end)
                                    {
                                        g.DrawLine(glyph, mid, y + line.Height / 2, mid + 4, y + line.Height / 2);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
