/*
 * Gives each FormatType a font and colours scaled by the zoom, measures text for layout, and keeps
 * named layers of range formats. Build walks every value of FormatType, takes its FormatInfo from
 * the language (or a default one when the language is not a ConfigLanguage), creates the font at
 * FontSize times the zoom and keeps the tallest font height for LineHeight. CharWidth measures
 * each character once per font on a one-pixel bitmap and caches the result. MeasureText adds those
 * widths and moves tabs to tab stops. A layer is created the first time its name is looked up, and
 * it holds DynamicFormat ranges that compare by stream offset through CoordinatePoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit.Implementation.Formatting
{
    /// <summary>Font and colours a FormatType is drawn with, at the current zoom.</summary>
    public class Format
    {
        public Format(FormatType type, Font font, Color foreColor, Color backColor)
        {
            Type = type;
            Font = font;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public FormatType Type { get; }
        /// <summary>
        /// Created by FormatManager.Build at the zoom in force then; a zoom change or Reload
        /// replaces the whole Format rather than changing this font.
        /// </summary>
        public Font Font { get; }
        public Color ForeColor { get; }
        public Color BackColor { get; }
    }

    /// <summary>A back colour, fore colour and border format.</summary>
    public class SnippetFormat : ISnippetFormat
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public FrameBorderStyle BorderStyle { get; set; }
        public BorderWeight BorderWeight { get; set; }
        public HatchStyle HatchStyle { get; set; }
        public bool UseHatchFill { get; set; }
    }

    /// <summary>A format over a range of text; the range follows edits.</summary>
    public class DynamicFormat
    {
        public DynamicFormat(CoordinatePoint start, CoordinatePoint end, ISnippetFormat format)
        {
            Start = start;
            End = end;
            Format = format;
        }

        /// <summary>
        /// Start and End compare by physical stream offset, so a layer's overlap and point tests
        /// follow the text as edits shift these points.
        /// </summary>
        public CoordinatePoint Start { get; set; }
        public CoordinatePoint End { get; set; }
        public ISnippetFormat Format { get; }
    }

    public interface IDynamicFormatsLayer
    {
        string Name { get; }
        IList Formats { get; }
        DynamicFormat Add(CoordinatePoint start, CoordinatePoint end, ISnippetFormat format);
        void Remove(DynamicFormat format);
        void Clear();
        /// <summary>Formats overlapping the range from a to b.</summary>
        IList this[CoordinatePoint a, CoordinatePoint b] { get; }
        /// <summary>Whether the point lies in a format; the ends count when asked.</summary>
        bool PointInLayer(CoordinatePoint point, bool includeStart, bool includeEnd);
    }

    public class DynamicFormatsLayer : IDynamicFormatsLayer
    {
        private readonly ArrayList m_formats = new ArrayList();

        public DynamicFormatsLayer(string name)
        {
            Name = name;
        }

        public string Name { get; }
        /// <summary>
        /// Returns the live list, not a copy, so adding or removing through it changes the layer;
        /// GetFormatsWithEndAt reads this same list.
        /// </summary>
        public IList Formats => m_formats;

        public DynamicFormat Add(CoordinatePoint start, CoordinatePoint end, ISnippetFormat format)
        {
            // Clone builds a new tracked point at the same offset, so the stored range keeps
            // following inserts and deletes even after the caller moves or disposes its own
            // points.
            DynamicFormat f = new DynamicFormat(start.Clone(), end.Clone(), format);
            m_formats.Add(f);
            return f;
        }

        /// <summary>
        /// DynamicFormat does not override Equals, so only this same object is removed; another
        /// format with the same range stays.
        /// </summary>
        public void Remove(DynamicFormat format) => m_formats.Remove(format);

        public void Clear() => m_formats.Clear();

        public IList this[CoordinatePoint a, CoordinatePoint b]
        {
            get
            {
                ArrayList list = new ArrayList();
                // A missing end gives an empty list rather than a comparison on null, because the
                // relational operators read Offset from both sides.
                if (a is null || b is null)
                {
                    return list;
                }
                foreach (DynamicFormat f in m_formats)
                {
                    // The test includes both ends: a format at offsets 5..10 is returned for a=10,
                    // b=20 and for a=0, b=5, because the points touch.
                    if (f.Start <= b && f.End >= a)
                    {
                        list.Add(f);
                    }
                }
                return list;
            }
        }

        public bool PointInLayer(CoordinatePoint point, bool includeStart, bool includeEnd)
        {
            if (point is null)
            {
                return false;
            }
            foreach (DynamicFormat f in m_formats)
            {
                // The interior always matches. The start matches only when includeStart is set and
                // the format is not empty. The end matches when includeEnd is set, even for an
                // empty format. For 5..10, point 5 needs includeStart and point 10 needs
                // includeEnd; an empty 7..7 matches point 7 only through includeEnd.
                if ((point > f.Start && point < f.End) || (includeStart && point == f.Start && f.Start != f.End) || (includeEnd && point == f.End))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Formats of a language: a font and colours per FormatType scaled by the zoom factor, the
    /// tab settings, character widths and the named layers of dynamic formats.
    /// </summary>
    public class FormatManager
    {
        private readonly Dictionary<FormatType, Format> m_formats = new Dictionary<FormatType, Format>();
        private readonly Dictionary<string, IDynamicFormatsLayer> m_layers = new Dictionary<string, IDynamicFormatsLayer>();
        /// <summary>
        /// Cleared together with m_formats in Build, because every rebuild creates new Font objects
        /// and the old keys would not be looked up again.
        /// </summary>
        private readonly Dictionary<Font, Dictionary<char, float>> m_charWidths = new Dictionary<Font, Dictionary<char, float>>();
        /// <summary>
        /// Serves only as the surface for m_graphics; measuring needs a Graphics, but nothing is
        /// drawn here.
        /// </summary>
        private readonly Bitmap m_bitmap = new Bitmap(1, 1);
        private readonly Graphics m_graphics;
        private float m_zoom = 1f;

        public FormatManager(IConfigLanguage language)
        {
            // Must come before Build, which measures the font heights with this Graphics.
            m_graphics = Graphics.FromImage(m_bitmap);
            Language = language;
            Build();
        }

        public IConfigLanguage Language { get; }

        private int m_spacesInTab;

        /// <summary>Tab width in spaces: set on the editor, else the language's.</summary>
        public int SpacesInTab
        {
            // Zero or less falls back to the language's value, and to 4 when the language is not a
            // ConfigLanguage; setting 0 brings the fallback back.
            get => m_spacesInTab > 0 ? m_spacesInTab : (Language as ConfigLanguage)?.SpacesInTab ?? 4;
            set => m_spacesInTab = value;
        }

        /// <summary>
        /// When the language is not a ConfigLanguage, tabs are used.
        /// </summary>
        public bool UseTabs => (Language as ConfigLanguage)?.UseTabs ?? true;

        public string TabReplaceString => new string(' ', SpacesInTab);

        public float ZoomFactor
        {
            get => m_zoom;
            set
            {
                // Changes of 0.0001 or less are ignored, so setting the same zoom again does not
                // recreate every font and empty the width cache.
                if (Math.Abs(value - m_zoom) > 0.0001f)
                {
                    m_zoom = value;
                    Build();
                }
            }
        }

        /// <summary>Height of a line: the tallest font plus two pixels.</summary>
        public float LineHeight { get; private set; }

        /// <summary>
        /// Always measured in the Text format's font, so tab stops in MeasureText are multiples of
        /// this width whatever font the text uses.
        /// </summary>
        public float SpaceWidth => CharWidth(this[FormatType.Text].Font, ' ');

        /// <summary>
        /// Build adds an entry for every FormatType value, so the fall back to Text only applies to
        /// values cast from outside the enum.
        /// </summary>
        public Format this[FormatType type] => m_formats.TryGetValue(type, out Format f) ? f : m_formats[FormatType.Text];

        public IDynamicFormatsLayer this[string layerName]
        {
            get
            {
                // Reading never returns null: any name, even a new one, creates and stores an
                // empty layer.
                if (!m_layers.TryGetValue(layerName, out IDynamicFormatsLayer layer))
                {
                    layer = new DynamicFormatsLayer(layerName);
                    m_layers.Add(layerName, layer);
                }
                return layer;
            }
        }

        public IEnumerable<IDynamicFormatsLayer> Layers => m_layers.Values;

        /// <summary>
        /// Scans every layer for formats that end exactly at the point and are not empty there; a
        /// null point gives an empty list.
        /// </summary>
        public ArrayList GetFormatsWithEndAt(CoordinatePoint point)
        {
            ArrayList list = new ArrayList();
            if (point is null)
            {
                return list;
            }
            foreach (IDynamicFormatsLayer layer in m_layers.Values)
            {
                foreach (DynamicFormat f in layer.Formats)
                {
                    if (f.End == point && f.Start != point)
                    {
                        list.Add(f);
                    }
                }
            }
            return list;
        }

        public float CharWidth(Font font, char c)
        {
            if (!m_charWidths.TryGetValue(font, out Dictionary<char, float> widths))
            {
                widths = new Dictionary<char, float>();
                m_charWidths.Add(font, widths);
            }
            if (!widths.TryGetValue(c, out float w))
            {
                // Works on a clone so the shared GenericTypographic instance is not changed; the
                // using block disposes the clone.
                using (StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone())
                {
                    // Without this flag, trailing spaces are left out of the measurement and a run
                    // of spaces measures zero wide.
                    sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                    // Measures ten copies and divides by ten to get the advance per character in a
                    // run, which may be a fraction: 73 pixels for ten gives 7.3. The layout width
                    // of 10000 keeps the run on one line.
                    w = m_graphics.MeasureString(new string(c, 10), font, 10000, sf).Width / 10f;
                }
                widths.Add(c, w);
            }
            return w;
        }

        /// <summary>Width of text drawn from x (tabs advance to the next tab stop).</summary>
        public float MeasureText(string text, Font font, float x)
        {
            // x is the absolute position on the line, so tab stops line up across lexems; only the
            // advance from the start is returned.
            float start = x;
            float tab = SpacesInTab * SpaceWidth;
            foreach (char c in text)
            {
                if (c == '\t')
                {
                    // Example: 4 spaces of width 7 give tab 28; from x=30, floor(30/28+0.001)+1 =
                    // 2, so x becomes 56. From exactly 28 it also goes to 56, so a tab at a stop
                    // moves a full tab. The 0.001 makes a float error such as 27.9999 count as the
                    // stop at 28.
                    x = (float)(Math.Floor(x / tab + 0.001) + 1) * tab;
                }
                else
                {
                    x += CharWidth(font, c);
                }
            }
            return x - start;
        }

        /// <summary>Builds the fonts and colours again from the language (after its formats changed).</summary>
        public void Reload() => Build();

        private void Build()
        {
            m_formats.Clear();
            // Widths depend on the font objects about to be replaced, so the cache is emptied here
            // as well.
            m_charWidths.Clear();
            ConfigLanguage language = Language as ConfigLanguage;
            float height = 0;
            foreach (FormatType type in Enum.GetValues(typeof(FormatType)))
            {
                // Without a ConfigLanguage, each type gets a FormatInfo that sets only Type;
                // CreateFont still keeps the size at least 1 and uses a monospace family if the
                // name is not installed.
                FormatInfo info = language != null ? language.GetFormat(type) : new FormatInfo { Type = type };
                Font font = CreateFont(info.FontName, info.FontSize * m_zoom, info.FontStyle);
                m_formats[type] = new Format(type, font, info.ForeColor, info.BackColor);
                height = Math.Max(height, font.GetHeight(m_graphics));
            }
            // Example: a tallest font of 15.3 pixels gives ceiling 16 plus 2, so LineHeight is 18.
            LineHeight = (float)Math.Ceiling(height) + 2;
        }

        /// <summary>
        /// Static and filled on the first CreateFont call, then shared by every manager in the
        /// process; fonts installed after that are not seen.
        /// </summary>
        private static HashSet<string> s_installed;

        private static Font CreateFont(string name, float size, FontStyle style)
        {
            // The Font constructor rejects sizes of zero or below, which a size of 0 or a very
            // small zoom could otherwise give.
            size = Math.Max(1f, size);
            if (s_installed == null)
            {
                s_installed = new HashSet<string>(FontFamily.Families.Select(f => f.Name), StringComparer.OrdinalIgnoreCase);
            }
            bool installed = s_installed.Contains(name);
            // The name check ignores case; a name that is not installed gets the generic monospace
            // family at the same size and style.
            return installed ? new Font(name, size, style) : new Font(FontFamily.GenericMonospace, size, style);
        }
    }
}
