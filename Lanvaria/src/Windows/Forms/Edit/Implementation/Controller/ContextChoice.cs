/*
 * Provides the editor's autocomplete list: items with text, tooltip, insert text and image, a
 * keyed image store, the controller that runs the list, the borderless popup that draws it, a
 * parameter-hint class and a context menu whose items are found by their text. The controller
 * reads the word before the caret from its StreamEditControl owner. It raises the owner's
 * context-choice events so the host can cancel, fill or adjust the list, then copies matching
 * Items into its shown list and hands that list to the popup. While the list is visible, key
 * presses reach the controller through ProccessKeys and caret moves through Update. Accept
 * replaces the word through the owner, and Close hides the popup, which is kept for the next
 * opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit.Implementation.Language;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit.Implementation.Controller
{
    /// <summary>
    /// Read-only item: the constructor turns a null text into an empty string and a null insert
    /// text into the text, so Text and InsertContent are never null, while ToolTip and Image may
    /// be.
    /// </summary>
    public class ContextChoiceItem : IContextChoiceItem
    {
        public ContextChoiceItem(string text, string tip, string insertContent, Image image)
        {
            Text = text ?? string.Empty;
            ToolTip = tip;
            InsertContent = insertContent ?? Text;
            Image = image;
        }

        public string Text { get; }
        public string ToolTip { get; }
        public string InsertContent { get; }
        public Image Image { get; }

        public override string ToString() => Text;
    }

    /// <summary>
    /// Keeps items in the order they are added; duplicates are kept, and Clear is the only way to
    /// remove any.
    /// </summary>
    public class ContextChoiceItemCollection : IContextChoiceItemCollection
    {
        private readonly List<IContextChoiceItem> m_items = new List<IContextChoiceItem>();

        public int Count => m_items.Count;
        public IContextChoiceItem this[int index] => m_items[index];
        public void Clear() => m_items.Clear();

        /// <summary>
        /// The insert text is the display text here; a null text ends up as an empty insert text
        /// through the item constructor.
        /// </summary>
        public IContextChoiceItem Add(string text, string tip, Image image) => Add(text, tip, text, image);

        public IContextChoiceItem Add(string text, string tip, string insertData, Image image)
        {
            ContextChoiceItem item = new ContextChoiceItem(text, tip, insertData, image);
            m_items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    public class ContextChoiceImages : IContextChoiceImages
    {
        private readonly Dictionary<string, Image> m_images = new Dictionary<string, Image>();

        /// <summary>
        /// Returns null for a null key or an unknown key instead of throwing.
        /// </summary>
        public Image this[string key] => key != null && m_images.TryGetValue(key, out Image image) ? image : null;

        /// <summary>
        /// A null key is ignored; adding an existing key replaces its image.
        /// </summary>
        public void AddImage(string key, Image image)
        {
            if (key != null)
            {
                m_images[key] = image;
            }
        }
    }

    /// <summary>
    /// The autocomplete list. It opens at the start of a word (or after a dot), lets the host fill
    /// the items, filters them by the word typed so far, and replaces that word with the chosen
    /// item's insert text.
    /// </summary>
    public class ContextChoiceController : IContextChoiceController
    {
        private readonly StreamEditControl m_owner;
        private ContextChoiceForm m_form;
        /// <summary>
        /// Items that pass the current filter, in Items order; SelectedIndex and SelectedItem index
        /// into this list, not into Items.
        /// </summary>
        private readonly List<IContextChoiceItem> m_shown = new List<IContextChoiceItem>();
        /// <summary>
        /// Line and 1-based column where the word before the caret began when the list opened;
        /// Update closes the list once the caret leaves that word, and Accept replaces from this
        /// position.
        /// </summary>
        private int m_openLine;
        private int m_openColumn;

        public ContextChoiceController(StreamEditControl owner)
        {
            m_owner = owner;
        }

        public bool IsVisible { get; private set; }
        public ContextChoiceSelectionMode SelectedMode { get; set; } = ContextChoiceSelectionMode.NORMAL;
        public bool UseAutocomplete { get; set; } = true;
        public IContextChoiceImages Images { get; } = new ContextChoiceImages();
        public IContextChoiceItemCollection Items { get; } = new ContextChoiceItemCollection();
        public bool AutoCompleteStringShown => false;
        public string PrefixText { get; private set; } = string.Empty;
        public int SelectedIndex { get; private set; } = -1;

        /// <summary>
        /// Null while nothing is selected, including SelectedIndex 0 on an empty shown list, which
        /// Filter produces when the prefix is empty.
        /// </summary>
        public IContextChoiceItem SelectedItem => SelectedIndex >= 0 && SelectedIndex < m_shown.Count ? m_shown[SelectedIndex] : null;

        /// <summary>
        /// Returns the run of identifier characters that ends just before the caret and sets start
        /// to its 0-based index. CurrentColumn is 1-based, so the caret at column 7 of foo.ba gives
        /// end 6; scanning back over a and b stops at the dot, so start is 4 and the word is ba. A
        /// caret in virtual space past the line end is cut to the line length.
        /// </summary>
        private string WordBeforeCaret(out int start)
        {
            string line = m_owner.CurrentLineText;
            int end = Math.Min(m_owner.CurrentColumn - 1, line.Length);
            start = end;
            while (start > 0 && SyntaxLexer.IsIdentPart(line[start - 1]))
            {
                start--;
            }
            return line.Substring(start, end - start);
        }

        /// <summary>Opens the list at the caret; the BeforeOpen handlers may cancel.</summary>
        public bool Open()
        {
            // The list is not offered when autocomplete is off or the owner has no parser, and no
            // event is raised then.
            if (!UseAutocomplete || m_owner.Parser == null)
            {
                return false;
            }
            CancelEventArgs before = new CancelEventArgs();
            // BeforeOpen runs before anything is read or changed, so a cancel leaves PrefixText
            // and the open position as they were.
            m_owner.RaiseContextChoiceBeforeOpen(before);
            if (before.Cancel)
            {
                return false;
            }
            PrefixText = WordBeforeCaret(out int start);
            m_openLine = m_owner.CurrentLine;
            // Stored 1-based to match CurrentColumn; in the example above it is 5.
            m_openColumn = start + 1;
            // Open is raised before filtering, so items the host adds in its handler belong to
            // this opening; Items is not cleared here, so entries from an earlier opening remain
            // unless the host clears them.
            m_owner.RaiseContextChoiceOpen(this);
            Filter();
            // With nothing to show the list does not open and IsVisible stays false, so no Close
            // event follows.
            if (m_shown.Count == 0)
            {
                return false;
            }
            IsVisible = true;
            ShowForm();
            return true;
        }

        private void Filter()
        {
            m_shown.Clear();
            bool filter = m_owner.FilterAutoCompleteItems;
            foreach (IContextChoiceItem item in Items)
            {
                // The prefix match is ordinal and ignores case; when the owner turns filtering off
                // or the prefix is empty, every item is shown.
                if (!filter || PrefixText.Length == 0 || item.Text.StartsWith(PrefixText, StringComparison.OrdinalIgnoreCase))
                {
                    m_shown.Add(item);
                }
            }
            // With filtering on, every shown item matches, so this finds 0; with filtering off it
            // finds the first matching item among all of them. An empty prefix selects 0 even on
            // an empty list.
            int index = PrefixText.Length == 0 ? 0 : m_shown.FindIndex(i => i.Text.StartsWith(PrefixText, StringComparison.OrdinalIgnoreCase));
            // In STRICT mode a word that matches nothing leaves SelectedIndex at -1, so Enter or
            // Tab closes without inserting; other modes fall back to the first shown item.
            if (index < 0 && SelectedMode != ContextChoiceSelectionMode.STRICT)
            {
                index = m_shown.Count > 0 ? 0 : -1;
            }
            SelectedIndex = index;
            m_form?.SetItems(m_shown, SelectedIndex);
        }

        /// <summary>Follows the caret: filters by the word typed so far, closes when the caret leaves the word.</summary>
        public void Update()
        {
            if (!IsVisible)
            {
                return;
            }
            // Moving to another line, or left of the word start (for example by deleting its first
            // character), closes the list.
            if (m_owner.CurrentLine != m_openLine || m_owner.CurrentColumn < m_openColumn)
            {
                Close(DialogResult.Cancel);
                return;
            }
            PrefixText = WordBeforeCaret(out int start);
            // A changed word start means a non-identifier character was typed. Opened at column 5
            // with ba, typing a space puts the caret at 8 with an empty word starting at index 7,
            // and 7 + 1 is not 5, so the list closes.
            if (start + 1 != m_openColumn)
            {
                Close(DialogResult.Cancel);
                return;
            }
            Filter();
            // The Update event follows filtering, so handlers see the new prefix and shown list;
            // IsVisible is checked again because a handler may have closed the list.
            m_owner.RaiseContextChoiceUpdate(this);
            if (IsVisible && m_shown.Count == 0)
            {
                Close(DialogResult.Cancel);
            }
        }

        /// <summary>Keys while the list is open: moving, accepting (Enter, Tab) and closing (Escape).</summary>
        public void ProccessKeys(KeyEventArgs e)
        {
            if (!IsVisible)
            {
                return;
            }
            // Keys not listed here stay unhandled and go on to the editor.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    Select(SelectedIndex - 1);
                    e.Handled = true;
                    break;
                case Keys.Down:
                    Select(SelectedIndex + 1);
                    e.Handled = true;
                    break;
                // Page keys move eight rows; Select clamps the result, so paging past either end
                // stops on the first or last item.
                case Keys.PageUp:
                    Select(SelectedIndex - 8);
                    e.Handled = true;
                    break;
                case Keys.PageDown:
                    Select(SelectedIndex + 8);
                    e.Handled = true;
                    break;
                // Without a selected item the list closes but the key stays unhandled, so the
                // editor still gets its Enter or Tab.
                case Keys.Enter:
                case Keys.Tab:
                    if (SelectedItem != null)
                    {
                        Accept();
                        e.Handled = true;
                    }
                    else
                    {
                        Close(DialogResult.Cancel);
                    }
                    break;
                case Keys.Escape:
                    Close(DialogResult.Cancel);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Clamps any index into the shown range, so -1 from the ListBox becomes 0; does nothing
        /// while the shown list is empty.
        /// </summary>
        public void Select(int index)
        {
            if (m_shown.Count == 0)
            {
                return;
            }
            SelectedIndex = Math.Max(0, Math.Min(m_shown.Count - 1, index));
            m_form?.SetSelected(SelectedIndex);
            // ItemSelected is raised on every call, even when the clamped index has not changed.
            m_owner.RaiseContextChoiceItemSelected(this, new ContextChoiceItemSelectedEventArgs(SelectedItem));
        }

        /// <summary>Replaces the typed word with the selected item's insert text and closes the list.</summary>
        public void Accept()
        {
            IContextChoiceItem item = SelectedItem;
            if (item == null)
            {
                Close(DialogResult.Cancel);
                return;
            }
            // Handlers of the text-insert event may change args.InsertText; a null result inserts
            // nothing, so the typed word is only removed.
            ContextChoiceTextInsertEventArgs args = new ContextChoiceTextInsertEventArgs(item.InsertContent, item);
            m_owner.RaiseContextChoiceSelectedTextInsert(this, args);
            // Uses the line and column stored at opening, and replaces before the close event is
            // raised.
            m_owner.ReplaceWordBeforeCaret(m_openLine, m_openColumn, args.InsertText ?? string.Empty);
            Close(DialogResult.OK);
        }

        public void Close() => Close(DialogResult.Cancel);

        /// <summary>
        /// True means cancel; false closes with OK.
        /// </summary>
        public void Close(bool cancel) => Close(cancel ? DialogResult.Cancel : DialogResult.OK);

        public void Close(DialogResult result)
        {
            // This guard makes repeated calls do nothing, so Close is raised once per opening.
            if (!IsVisible)
            {
                return;
            }
            IsVisible = false;
            if (m_form != null && !m_form.IsDisposed)
            {
                // The popup is hidden rather than disposed, and ShowForm reuses it next time.
                m_form.Hide();
            }
            m_owner.RaiseContextChoiceClose(this, result);
        }

        private void ShowForm()
        {
            if (m_form == null || m_form.IsDisposed)
            {
                m_form = new ContextChoiceForm(this);
            }
            m_form.ApplyLook(m_owner);
            m_form.SetItems(m_shown, SelectedIndex);
            Rectangle caret = m_owner.CursorManager.CursorGraphicalCoordinates.Rectangle;
            // The caret rectangle is in document pixels, so the text offset and AutoScrollPosition
            // (zero or negative when scrolled) are added to reach client pixels; the list starts 2
            // px under the caret's bottom edge.
            Point client = new Point(caret.X + m_owner.TextDrawOffset + m_owner.AutoScrollPosition.X, caret.Bottom + m_owner.AutoScrollPosition.Y + 2);
            // PointToScreen needs a window handle, so without one the client point is used as it
            // is.
            Point screen = m_owner.IsHandleCreated ? m_owner.PointToScreen(client) : client;
            m_form.Location = screen;
            if (!m_form.Visible)
            {
                // The popup is owned by the editor's top-level form, so it stays with that form;
                // Owner is set only when it differs.
                Form top = m_owner.FindForm();
                if (top != null && m_form.Owner != top)
                {
                    m_form.Owner = top;
                }
                m_form.Show();
                // Focus goes back to the editor after showing, so the editor keeps the keyboard
                // rather than the ListBox.
                if (m_owner.CanFocus)
                {
                    m_owner.Focus();
                }
            }
        }
    }

    /// <summary>The popup window of the autocomplete list.</summary>
    internal class ContextChoiceForm : Form
    {
        private readonly ContextChoiceController m_controller;
        private readonly ListBox m_list = new ListBox();

        /// <summary>
        /// Builds a borderless, top-most popup; its 1 px padding lets the form's BackColor, set to
        /// the border color in ApplyLook, show as a frame around the docked list.
        /// </summary>
        public ContextChoiceForm(ContextChoiceController controller)
        {
            m_controller = controller;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Padding = new Padding(1);
            m_list.Dock = DockStyle.Fill;
            m_list.BorderStyle = BorderStyle.None;
            m_list.DrawMode = DrawMode.OwnerDrawFixed;
            // With IntegralHeight off, the list fills the size from ApplyLook exactly instead of
            // rounding to whole rows.
            m_list.IntegralHeight = false;
            m_list.DrawItem += OnDrawItem;
            // A double-click first copies the ListBox selection to the controller, then accepts
            // it.
            m_list.DoubleClick += (s, e) =>
            {
                m_controller.Select(m_list.SelectedIndex);
                m_controller.Accept();
            };
            m_list.Click += (s, e) => m_controller.Select(m_list.SelectedIndex);
            Controls.Add(m_list);
        }

        /// <summary>
        /// Showing without activation keeps the editor's window active while the list is up.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        public void ApplyLook(StreamEditControl owner)
        {
            EditControl host = owner.EditControl;
            // Without a host EditControl, fixed defaults are used for size and colors, and the
            // owner's font for text.
            Size = host != null ? host.ContextChoiceSize : new Size(240, 166);
            BackColor = host != null ? host.ContextChoiceBorderColor : Color.FromArgb(212, 212, 212);
            m_list.BackColor = host != null ? host.ContextChoiceBackColor : Color.White;
            m_list.ForeColor = host != null ? host.ContextChoiceForeColor : Color.Black;
            m_list.Font = host?.ContextChoiceFont ?? owner.Font;
            // Rows are at least 18 px tall and 4 px taller than the font.
            m_list.ItemHeight = Math.Max(18, m_list.Font.Height + 4);
        }

        public void SetItems(IList<IContextChoiceItem> items, int selected)
        {
            m_list.BeginUpdate();
            m_list.Items.Clear();
            foreach (IContextChoiceItem item in items)
            {
                m_list.Items.Add(item);
            }
            m_list.EndUpdate();
            SetSelected(selected);
        }

        /// <summary>
        /// Out-of-range indices, such as -1 from STRICT filtering, clear the selection instead of
        /// throwing.
        /// </summary>
        public void SetSelected(int index)
        {
            if (index >= 0 && index < m_list.Items.Count)
            {
                m_list.SelectedIndex = index;
            }
            else
            {
                m_list.ClearSelected();
            }
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            // An index below zero has no item to draw, so the call draws nothing.
            if (e.Index < 0)
            {
                return;
            }
            IContextChoiceItem item = (IContextChoiceItem)m_list.Items[e.Index];
            bool selected = (e.State & DrawItemState.Selected) != 0;
            // Selected rows get a fixed highlight color; other rows get the list's back color.
            using (SolidBrush back = new SolidBrush(selected ? Color.FromArgb(204, 232, 255) : m_list.BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            int x = e.Bounds.X + 2;
            if (item.Image != null)
            {
                int h = e.Bounds.Height - 2;
                e.Graphics.DrawImage(item.Image, new Rectangle(x, e.Bounds.Y + 1, h, h));
            }
            // The text always skips an image-sized slot, so rows with and without images line up.
            x += e.Bounds.Height + 2;
            TextRenderer.DrawText(e.Graphics, item.Text, m_list.Font, new Point(x, e.Bounds.Y + 2), m_list.ForeColor);
        }
    }

    /// <summary>A parameter hint; this editor shows none.</summary>
    public class ContextPrompt
    {
        private readonly StreamEditControl m_owner;

        public ContextPrompt(StreamEditControl owner)
        {
            m_owner = owner;
        }

        public bool IsVisible { get; private set; }

        /// <summary>
        /// Returns true only when Escape closes a shown hint, so the caller can treat that key as
        /// handled.
        /// </summary>
        public bool ProcessKey(Keys keyData)
        {
            if (IsVisible && keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return false;
        }

        public void Close()
        {
            IsVisible = false;
        }
    }

    /// <summary>The editor's context menu; items are found by their text.</summary>
    public class ContextMenuStrip : System.Windows.Forms.ContextMenuStrip, IContextMenuProvider
    {
        /// <summary>
        /// The item's Name is set to its text as well; FindItem compares Text.
        /// </summary>
        public void AddContextMenuItem(string text, EventHandler handler)
        {
            Items.Add(new ToolStripMenuItem(text, null, handler) { Name = text });
        }

        public void AddContextMenuSeparator()
        {
            Items.Add(new ToolStripSeparator());
        }

        /// <summary>
        /// Returns the first item whose Text equals the given text exactly (case-sensitive), or
        /// null.
        /// </summary>
        public ToolStripItem FindItem(string text)
        {
            foreach (ToolStripItem item in Items)
            {
                if (item.Text == text)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// An unknown text is ignored.
        /// </summary>
        public void SetContextMenuItemEnabled(string itemText, bool enabled)
        {
            ToolStripItem item = FindItem(itemText);
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }
    }
}
