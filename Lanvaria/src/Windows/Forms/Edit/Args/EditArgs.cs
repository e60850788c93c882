/*
 * Event arguments, delegates and long-operation interfaces for the editor. They cover text and
 * line changes, value changes, tooltips, context choice lists, coordinate moves, indicator clicks,
 * print headlines and long operations. Several types carry settable members, such as Cancel, Text,
 * InsertText and HeadlineHeight, through which a handler answers the code that raised the event.
 * The Args namespace also declares KeyEventArgs and MouseEventArgs as plain subclasses of the
 * Windows Forms types.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit
{
    /// <summary>A text change: the text, where it starts (1-based line and column) and its kind.</summary>
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text, int startLine, int startColumn, TextChange type)
        {
            Text = text;
            StartLine = startLine;
            StartColumn = startColumn;
            Type = type;
        }

        public string Text { get; }
        public int StartLine { get; }
        public int StartColumn { get; }
        public TextChange Type { get; }
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    /// <summary>A coming text change; setting Cancel refuses it.</summary>
    public class TextChangingEventArgs : EventArgs
    {
        public TextChangingEventArgs(string text, int startLine, int startColumn)
        {
            Text = text;
            StartLine = startLine;
            StartColumn = startColumn;
        }

        public string Text { get; }
        public int StartLine { get; }
        public int StartColumn { get; }
        /// <summary>
        /// Starts false. All handlers share one args object, so the last handler to assign Cancel
        /// decides it.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);

    public class ValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// These are public mutable fields, not properties, so any handler can overwrite the values
        /// that later handlers see.
        /// </summary>
        public object oldValue;
        public object newValue;

        public ValueChangedEventArgs(object oldValue, object newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }
    }

    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

    /// <summary>Asks the host for a tooltip at client point X, Y; a filled Text is shown.</summary>
    public class UpdateTooltipEventArgs : EventArgs
    {
        public UpdateTooltipEventArgs(int x, int y)
        {
            X = x;
            Y = y;
            // Text starts empty rather than null, so the raiser can test for a filled text without
            // a null check.
            Text = string.Empty;
        }

        public int X { get; }
        public int Y { get; }
        public string Text { get; set; }
    }

    public delegate void UpdateTooltipEventHandler(object sender, UpdateTooltipEventArgs e);

    public class ContextChoiceTextInsertEventArgs : EventArgs
    {
        public ContextChoiceTextInsertEventArgs(string insertText, IContextChoiceItem selectedItem)
        {
            InsertText = insertText;
            SelectedItem = selectedItem;
        }

        /// <summary>
        /// Settable, so a handler can replace the text that will be inserted for the chosen item.
        /// </summary>
        public string InsertText { get; set; }
        /// <summary>
        /// SelectedItem is a public field, not a property, and a handler may reassign it.
        /// </summary>
        public IContextChoiceItem SelectedItem;
    }

    public class ContextChoiceItemSelectedEventArgs : EventArgs
    {
        public ContextChoiceItemSelectedEventArgs(IContextChoiceItem item)
        {
            Item = item;
        }

        public IContextChoiceItem Item { get; }
    }

    /// <summary>
    /// These context delegates take the controller or provider itself instead of the usual sender
    /// and args pair.
    /// </summary>
    public delegate void ContextChoiceEventHandler(IContextChoiceController controller);
    public delegate void ContextChoiceCloseEventHandler(IContextChoiceController controller, DialogResult result);
    public delegate void ContextChoiceItemSelectedEventHandler(IContextChoiceController controller, ContextChoiceItemSelectedEventArgs e);
    public delegate void ContextChoiceTextInsertEventHandler(IContextChoiceController controller, ContextChoiceTextInsertEventArgs e);
    public delegate void ContextMenuFillEventHandler(IContextMenuProvider provider);

    public class CoordinatesChangeEventArgs : EventArgs
    {
        public CoordinatesChangeEventArgs(Point oldPoint, Point newPoint)
        {
            OldPoint = oldPoint;
            NewPoint = newPoint;
        }

        public Point OldPoint { get; }
        public Point NewPoint { get; }
    }

    public delegate void CoordinatesChangeEventHandler(object sender, CoordinatesChangeEventArgs e);

    public class IndicatorClickEventArgs : EventArgs
    {
        public IndicatorClickEventArgs(int line, object bookmark)
        {
            Line = line;
            Bookmark = bookmark;
        }

        public int Line { get; }
        public object Bookmark { get; }
    }

    public delegate void IndicatorClickEventHandler(object sender, IndicatorClickEventArgs e);

    /// <summary>Header or footer of a printed page; the handler draws it and sets its height.</summary>
    public class PrintHeadlineEventArgs : EventArgs
    {
        public PrintHeadlineEventArgs(Graphics graphics, Rectangle bounds, int pageNumber, string text)
        {
            Graphics = graphics;
            Bounds = bounds;
            PageNumber = pageNumber;
            Text = text;
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public int PageNumber { get; }
        public string Text { get; set; }
        /// <summary>
        /// Stays 0 unless a handler sets it.
        /// </summary>
        public int HeadlineHeight { get; set; }
    }

    public delegate void PrintHeadlineEventHandler(object sender, PrintHeadlineEventArgs e);

    /// <summary>A long operation that shows the wait cursor while it runs.</summary>
    public interface ILongOperation : IDisposable
    {
        string Name { get; }
    }

    public delegate void LongOperationEventHandler(ILongOperation operation);

    public interface ILongOperationController
    {
        event LongOperationEventHandler OperationStarted;
        event LongOperationEventHandler OperationStopped;
    }

    public interface ILongOperationControllerInternal
    {
        /// <summary>
        /// The returned operation is IDisposable, so a caller can wrap its work in a using block.
        /// </summary>
        ILongOperation StartOperation(string name);
    }
}

namespace Lanvaria.Windows.Forms.Edit.Args
{
    /// <summary>Lines inserted or deleted: their texts, first line and column, count and kind.</summary>
    public class LinesEventArgs : EventArgs
    {
        public LinesEventArgs(string[] lines, int line, int column, int count, TextChange type)
        {
            Lines = lines;
            Line = line;
            Column = column;
            Count = count;
            Type = type;
        }

        /// <summary>
        /// Count is stored separately from Lines and is not derived from the array's length here.
        /// </summary>
        public string[] Lines { get; }
        public int Line { get; }
        public int Column { get; }
        public int Count { get; }
        public TextChange Type { get; }
    }

    public delegate void LinesEventHandler(object sender, LinesEventArgs e);

    /// <summary>
    /// Inside this namespace the name hides System.Windows.Forms.KeyEventArgs, so a file that
    /// imports both namespaces must qualify it.
    /// </summary>
    public class KeyEventArgs : System.Windows.Forms.KeyEventArgs
    {
        public KeyEventArgs(Keys keyData) : base(keyData)
        {
        }
    }

    /// <summary>
    /// Same as KeyEventArgs above: the name is ambiguous in any file that imports both this
    /// namespace and System.Windows.Forms.
    /// </summary>
    public class MouseEventArgs : System.Windows.Forms.MouseEventArgs
    {
        public MouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta)
        {
        }
    }
}
