namespace Lanvaria.Windows.Forms.Edit.Enums
{
    /// <summary>Format kinds a lexem is drawn with.</summary>
    public enum FormatType
    {
        Text,
        KeyWord,
        Comment,
        String,
        Number,
        Operator,
        NONENUM,
        STRUCT,
        INSTANCET,
    }

    public enum AutoIndentMode
    {
        None,
        NORMAL,
    }

    /// <summary>Kind of a text change reported by the text and line events.</summary>
    public enum TextChange
    {
        Inserted,
        Deleted,
        UnInsert,
        UnDelete,
        ReInsert,
        ReDelete,
    }

    public enum MarginPlacement
    {
        Left,
        Right,
    }

    public enum LexemCollapsingType
    {
        None,
        RegionStart,
        RegionEnd,
        CollapsedLexem,
    }

    public enum FrameBorderStyle
    {
        None,
        Solid,
        Dashed,
    }

    public enum BorderWeight
    {
        Thin,
        Thick,
    }
}

namespace Lanvaria.Windows.Forms.Edit.Implementation.Enums
{
}

namespace Lanvaria.Windows.Forms.Edit
{
    public enum IntellisenseType
    {
        ContextChoice,
        ContextPrompt,
    }

    /// <summary>How text is selected with the mouse and keys.</summary>
    public enum SelectionMode
    {
        None,
        Stream,
        Block,
    }

    /// <summary>Constant names for the selection modes.</summary>
    public static class SelectionModes
    {
        public const SelectionMode None = SelectionMode.None;
        public const SelectionMode Stream = SelectionMode.Stream;
        public const SelectionMode Block = SelectionMode.Block;
    }

    /// <summary>Result of a find step; FoundMatch, Found and OK are the same value, as are NotFound and NOTFOUND.</summary>
    public enum FindNextResult
    {
        FoundMatch = 0,
        Found = FoundMatch,
        OK = FoundMatch,
        NotFound = 1,
        NOTFOUND = NotFound,
        STOPSEARCH = 2,
    }

    public enum ContextChoiceSelectionMode
    {
        NORMAL,
        STRICT,
    }

    public enum EditControlStyle
    {
        Default,
        BLACK,
    }
}

namespace Lanvaria.Windows.Forms
{
    public enum ScrollDirection
    {
        ScrollUp,
        ScrollDown,
    }

    public enum ScrollMode
    {
        Line,
        Pixel,
    }
}
