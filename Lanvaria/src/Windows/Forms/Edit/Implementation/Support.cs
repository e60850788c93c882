/*
 * Support types for the editor live here: a wrapper that passes its encoding through to the base
 * stream, an invalidator that repaints parts of a control, and bookmarks held as parse points on
 * physical lines. There are also snippet types whose methods have empty bodies, a keyboard-layout
 * name query and the accessible object of the editing surface. Bookmarks read the cursor and the
 * parser from the owning StreamEditControl. They jump through it to virtual lines, so collapsed
 * regions are taken into account.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit.Implementation.Parser;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit.Implementation.IO
{
    /// <summary>The open text: its store and the encoding it is saved with.</summary>
    public class StreamWrapper
    {
        public StreamWrapper(BaseStream stream)
        {
            Stream = stream;
        }

        public BaseStream Stream { get; }

        /// <summary>
        /// Reads and writes go straight to the wrapped stream, so the wrapper and the stream never
        /// hold different encodings.
        /// </summary>
        public Encoding Encoding
        {
            get => Stream.Encoding;
            set => Stream.Encoding = value;
        }

        public bool Closed { get; private set; }

        /// <summary>
        /// Sets the Closed flag; nothing else happens here.
        /// </summary>
        public void Close(bool save)
        {
            Closed = true;
        }
    }
}

namespace Lanvaria.Windows.Forms.Edit.Implementation
{
    /// <summary>Repaints areas of a control.</summary>
    public class TracerInvalidation
    {
        private readonly Control m_owner;

        public TracerInvalidation(Control owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Repaints only the given rectangle of the owner, in its client coordinates.
        /// </summary>
        public void Invalidate(Rectangle rect) => m_owner.Invalidate(rect);
    }

    /// <summary>A bookmark on a line.</summary>
    public class Bookmark
    {
        internal Bookmark(ParsePoint point)
        {
            Point = point;
        }

        internal ParsePoint Point { get; }
        public int Line => Point.Line;
    }

    /// <summary>Bookmarks of an editor, kept on physical lines that follow edits.</summary>
    public class Bookmarks
    {
        private readonly StreamEditControl m_owner;
        private readonly List<Bookmark> m_marks = new List<Bookmark>();

        public Bookmarks(StreamEditControl owner)
        {
            m_owner = owner;
        }

        public IList<Bookmark> Items
        {
            get
            {
                // Pruning on each read drops bookmarks whose point is no longer valid or belongs
                // to a different stream, for example after other text is loaded into the parser.
                // With no parser, a point is kept only if its stream is null.
                m_marks.RemoveAll(b => !b.Point.IsValid || b.Point.Stream != m_owner.Parser?.BaseStream);
                return m_marks;
            }
        }

        private int CurrentPhysicalLine => ((ParsePoint)m_owner.GetRealCursorPosition())?.Line ?? 1;

        /// <summary>The bookmark on a physical line, or null.</summary>
        public object GetCustomBookmark(int line) => Items.FirstOrDefault(b => b.Line == line);

        public void BookmarkToggle()
        {
            int line = CurrentPhysicalLine;
            // Toggling removes the bookmark on the cursor line if there is one. Otherwise it adds
            // one at column 1 of that line, but only when a parser exists.
            Bookmark mark = Items.FirstOrDefault(b => b.Line == line);
            if (mark != null)
            {
                m_marks.Remove(mark);
            }
            else if (m_owner.Parser != null)
            {
                m_marks.Add(new Bookmark((ParsePoint)m_owner.Parser.BaseStream.GetParsePoint(line, 1, true)));
            }
            m_owner.InvalidateAll();
        }

        public void BookmarkNext() => Jump(true);

        public void BookmarkPrevious() => Jump(false);

        private void Jump(bool next)
        {
            int line = CurrentPhysicalLine;
            List<int> lines = Items.Select(b => b.Line).OrderBy(l => l).ToList();
            if (lines.Count == 0)
            {
                return;
            }
            int target = next ? lines.FirstOrDefault(l => l > line) : lines.LastOrDefault(l => l < line);
            if (target == 0)
            {
                target = next ? lines[0] : lines[lines.Count - 1];
            }
            // Bookmarks store physical lines, but GoTo takes a displayed line, so the target is
            // mapped through the parser first.
            m_owner.GoTo(m_owner.Parser.VirtualLineOfPhysical(target), 1);
        }

        public void BookmarkClear()
        {
            m_marks.Clear();
            m_owner.InvalidateAll();
        }
    }
}

namespace Lanvaria.Windows.Forms.Edit.Implementation.SnippetsManagement
{
    /// <summary>Code snippets; not offered by this editor, so it never becomes active.</summary>
    public class CodeSnippetsManager
    {
        public bool Activated { get; set; }

        public void DeleteSnippetMemberText()
        {
        }

        public void ProcessKeys(KeyEventArgs e)
        {
        }

        public void ProcessKeys(KeyPressEventArgs e)
        {
        }
    }

    /// <summary>The snippets popup; never shown.</summary>
    public class CodeSnippetsPopupController
    {
        public bool IsVisible => false;

        public void ProccessKeys(KeyEventArgs e)
        {
        }
    }
}

namespace Lanvaria.Windows.Forms.Edit.Utils
{
    /// <summary>System queries, answered in managed code.</summary>
    internal static class WinAPI
    {
        /// <summary>Writes the name of the input language's keyboard layout (8 hex digits).</summary>
        public static bool GetKeyboardLayoutName(StringBuilder name)
        {
            InputLanguage language = InputLanguage.CurrentInputLanguage;
            if (language == null)
            {
                return false;
            }
            // Clearing first leaves only the new name in the caller's buffer.
            name.Clear();
            // Only the low 16 bits of the culture's LCID are used, padded to 8 uppercase hex
            // digits; an LCID of 0x0409 gives "00000409".
            name.Append((language.Culture.LCID & 0xFFFF).ToString("X8"));
            return true;
        }
    }
}

namespace Lanvaria.Windows.Forms.Edit.Accessibility
{
    /// <summary>Accessibility of the editing surface: its name, role and text.</summary>
    public class StreamEditControlAccessibility : Control.ControlAccessibleObject
    {
        private readonly StreamEditControl m_owner;

        public StreamEditControlAccessibility(StreamEditControl owner) : base(owner)
        {
            m_owner = owner;
        }

        public override AccessibleRole Role => AccessibleRole.Text;

        /// <summary>
        /// Assistive tools read and replace the editor's whole text through the control's Text
        /// property.
        /// </summary>
        public override string Value
        {
            get => m_owner.Text;
            set => m_owner.Text = value;
        }
    }
}
