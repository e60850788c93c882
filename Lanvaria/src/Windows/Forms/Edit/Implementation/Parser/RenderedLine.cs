using System;
using System.Collections;
using System.Collections.Generic;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit.Implementation.Parser
{
    /// <summary>A lexem of a line: its text, 1-based virtual column, format and config lexem.</summary>
    public class Lexem : ILexem
    {
        public string Text { get; internal set; }
        public virtual int Length => Text.Length;
        public int Column { get; internal set; }
        public ConfigLexem Config { get; internal set; }
        public ICollapser Collapser { get; internal set; }
        public FormatType Format { get; internal set; }
        /// <summary>Character offset of the lexem's start in the stream.</summary>
        internal int PhysOffset;

        public override string ToString() => Text;
    }

    /// <summary>A lexem with its measured place and the monitor value shown after it.</summary>
    public class RenderedLexem : Lexem, IRenderedLexem
    {
        public float XOffset { get; set; }
        public float Width { get; set; }
        public int SubLine { get; set; }
        public bool IsCollapsedMarker { get; internal set; }
        public string VarName { get; set; }
        public string VarShowName { get; set; }
        public string DataType { get; set; }
        public string MTText { get; set; }
        public int ReadCount { get; set; }
        public int JinZhi { get; set; }
        public float MTWidth { get; set; }
    }

    /// <summary>A collapsible region from a begin lexem to its end lexem.</summary>
    public class Collapser : ICollapser
    {
        private readonly LexemParser m_parser;

        internal Collapser(LexemParser parser, int beginOffset, int endOffset, int hideStart, ConfigLexem config)
        {
            m_parser = parser;
            BeginOffset = beginOffset;
            EndOffset = endOffset;
            HideStart = hideStart;
            Config = config;
            Start = parser.BaseStream.CreatePoint(beginOffset, false);
            End = parser.BaseStream.CreatePoint(endOffset, false);
        }

        internal int BeginOffset { get; }
        internal int EndOffset { get; }
        /// <summary>Where the hidden text starts: the end of the begin line.</summary>
        internal int HideStart { get; }
        public ConfigLexem Config { get; }
        public IParsePoint Start { get; }
        public IParsePoint End { get; }
        internal bool collapsed;

        public bool Collapsed
        {
            get => collapsed;
            set => m_parser.SetCollapsed(this, value);
        }

        /// <summary>The text hidden while collapsed.</summary>
        public string HiddenText => m_parser.BaseStream.GetText(BeginOffset, EndOffset - BeginOffset);
    }

    /// <summary>A displayed (virtual) line; a collapsed region makes it span several physical lines.</summary>
    public class RenderedLine : ILexemLine
    {
        internal struct Segment
        {
            public int VCol;
            public int Off;
            public int Len;
            public Collapser Marker;
        }

        private readonly LexemParser m_parser;
        internal readonly List<Segment> Segments = new List<Segment>();

        internal RenderedLine(LexemParser parser, int index)
        {
            m_parser = parser;
            LineIndex = index;
        }

        public int LineIndex { get; internal set; }
        public float Y { get; internal set; }
        public float Height { get; internal set; }
        public float Width { get; internal set; }
        public IList LineLexems { get; } = new ArrayList();
        public int LineLength { get; internal set; }
        public IParsePoint LineStartPoint { get; internal set; }
        public IParsePoint LineEndPoint { get; internal set; }
        public int SubLinesCount => 1;
        public float[] SubLineHeight => new[] { Height };
        /// <summary>Whether the line was edited since the text was loaded.</summary>
        public bool Changed { get; internal set; }
        public bool Measured { get; internal set; }
        internal int FirstPhysicalLine;
        internal int LastPhysicalLine;

        public ILexem FindLexemByColumn(int column)
        {
            foreach (RenderedLexem lexem in LineLexems)
            {
                if (column >= lexem.Column && column < lexem.Column + lexem.Length)
                {
                    return lexem;
                }
            }
            return null;
        }

        public CoordinatePoint GetStartPoint() => m_parser.GetCoordinatePoint(LineStartPoint, true, false);

        /// <summary>Forces the line to be measured again before it is drawn.</summary>
        public void DropMeasureInfo() => Measured = false;

        /// <summary>The displayed text, with a collapsed region shown as its collapse name.</summary>
        public string Text
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (RenderedLexem lexem in LineLexems)
                {
                    sb.Append(lexem.Text);
                }
                return sb.ToString();
            }
        }
    }
}

namespace Lanvaria.Windows.Forms.Edit.Implementation.Parser.Strcuture
{
    /// <summary>A structure of the text (a collapsible region).</summary>
    public class BaseStructureDefinition
    {
        public BaseStructureDefinition(Collapser collapser)
        {
            Collapser = collapser;
        }

        public Collapser Collapser { get; }
    }
}
