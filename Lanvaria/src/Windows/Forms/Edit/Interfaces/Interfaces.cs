/*
 * Contracts between the editor and its text model, languages, popups and formatting: places in the
 * text and collapsible regions, lexems and lines, language configuration, the context-choice popup
 * with its items and images, context-menu hooks, and the format drawn over a range. The members'
 * behaviour comes from the types that implement them; the editor reads lexems and lines through
 * these interfaces.
 */
using System;
using System.Collections;
using System.Drawing;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;

namespace Lanvaria.Windows.Forms.Edit.Interfaces
{
    /// <summary>A place in the text (1-based physical line and column) that follows inserts and deletes.</summary>
    public interface IParsePoint
    {
        int Line { get; }
        int Position { get; }
        bool IsValid { get; }
    }

    /// <summary>A collapsible region: its state and its two ends.</summary>
    public interface ICollapser
    {
        bool Collapsed { get; set; }
        IParsePoint Start { get; }
        IParsePoint End { get; }
    }

    public interface ILexem
    {
        string Text { get; }
        int Length { get; }
        /// <summary>
        /// Column of the lexem on its line; the editor compares it with the caret column to tell
        /// whether the caret lies past the lexem's start.
        /// </summary>
        int Column { get; }
        ConfigLexem Config { get; }
        ICollapser Collapser { get; }
        FormatType Format { get; }
    }

    public interface IRenderedLexem : ILexem
    {
        /// <summary>
        /// X offset and width as floats, in pixels of the drawn lexem.
        /// </summary>
        float XOffset { get; set; }
        float Width { get; set; }
        string VarName { get; set; }
        string VarShowName { get; set; }
        string DataType { get; set; }
        string MTText { get; set; }
        int ReadCount { get; set; }
        int JinZhi { get; set; }
        float MTWidth { get; set; }
    }

    public interface ILine
    {
        int LineIndex { get; }
        int LineLength { get; }
    }

    public interface ILexemLine : ILine
    {
        /// <summary>
        /// A non-generic IList, so callers cast each element to the lexem type they need.
        /// </summary>
        IList LineLexems { get; }
        /// <summary>
        /// The editor treats null as no lexem at that column and then tries the column before it.
        /// </summary>
        ILexem FindLexemByColumn(int column);
    }

    public interface IConfigLanguage
    {
        string Name { get; }
        /// <summary>The language's lexems (ConfigLexem); read by the lexer only in ResetCaches.</summary>
        ArrayList Lexems { get; }
        ConfigLexem FindConfig(int id);
        void ResetCaches();
        event EventHandler CachesReset;
    }

    public interface ICollapsableConfigLexem
    {
        bool IsCollapsable { get; }
        /// <summary>
        /// Tests a text against the opening and the closing marker of a collapsible region.
        /// </summary>
        bool IsEqualToBegin(string text);
        bool IsEqualToEnd(string text);
    }

    public interface IContextChoiceItem
    {
        string Text { get; }
        string ToolTip { get; }
        string InsertContent { get; }
        Image Image { get; }
    }

    public interface IContextChoiceItemCollection : IEnumerable
    {
        int Count { get; }
        IContextChoiceItem this[int index] { get; }
        void Clear();
        /// <summary>
        /// The overloads differ in insertData, which InsertContent returns; each call returns the
        /// item it created.
        /// </summary>
        IContextChoiceItem Add(string text, string tip, Image image);
        /// <summary>
        /// With this overload the inserted content can differ from the displayed Text.
        /// </summary>
        IContextChoiceItem Add(string text, string tip, string insertData, Image image);
    }

    public interface IContextChoiceImages
    {
        /// <summary>The image under the key, or null when there is none.</summary>
        Image this[string key] { get; }
        void AddImage(string key, Image image);
    }

    public interface IContextChoiceController
    {
        bool IsVisible { get; }
        /// <summary>
        /// How the popup's current item is chosen, as set by ContextChoiceSelectionMode.
        /// </summary>
        ContextChoiceSelectionMode SelectedMode { get; set; }
        bool UseAutocomplete { get; set; }
        IContextChoiceItem SelectedItem { get; }
        IContextChoiceImages Images { get; }
        IContextChoiceItemCollection Items { get; }
        /// <summary>The word typed since the popup opened.</summary>
        string PrefixText { get; }
    }

    public interface IContextMenuProvider
    {
        void AddContextMenuItem(string text, EventHandler handler);
        void AddContextMenuSeparator();
        /// <summary>
        /// The menu item is found by its display text.
        /// </summary>
        void SetContextMenuItemEnabled(string itemText, bool enabled);
    }

    /// <summary>A back colour, fore colour and border drawn over a range.</summary>
    public interface ISnippetFormat
    {
        Color BackColor { get; }
        Color ForeColor { get; }
        Color BorderColor { get; }
        FrameBorderStyle BorderStyle { get; }
        BorderWeight BorderWeight { get; }
        System.Drawing.Drawing2D.HatchStyle HatchStyle { get; }
        /// <summary>
        /// When true, HatchStyle fills the range instead of a plain back colour.
        /// </summary>
        bool UseHatchFill { get; }
    }
}
