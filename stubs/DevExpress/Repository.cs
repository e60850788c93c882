// Stands in for DevExpress.XtraEditors.Repository: the editor settings a grid or tree column edits its cells with. Each
// item makes a WinForms control as the cell's in-place editor and reads and writes that control's value.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool _settingValue;

        public bool AutoHeight { get; set; } = true;

        public string Name { get; set; }

        /// <summary>Raised, with the editor as sender, when the user changes an editor's value.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>
        /// Empty in this stub, and so is EndInit. The DevExpress item holds back its change
        /// notifications between BeginInit and EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Makes an in-place editor.</summary>
        internal Control CreateEditor()
        {
            Control editor = CreateEditorCore();
            HookValueChanged(editor, () =>
            {
                if (!_settingValue)
                {
                    EditValueChanged?.Invoke(editor, EventArgs.Empty);
                }
            });
            return editor;
        }

        internal void SetEditValue(Control editor, object value)
        {
            _settingValue = true;
            try
            {
                SetEditValueCore(editor, value is DBNull ? null : value);
                // The whole text is selected, so typing replaces it.
                (editor as TextBoxBase ?? (editor as ButtonEditBox)?.Box)?.SelectAll();
            }
            finally
            {
                _settingValue = false;
            }
        }

        internal virtual object GetEditValue(Control editor)
        {
            return editor.Text;
        }

        /// <summary>Whether the editor's drop-down is open, so losing focus to it does not end the edit.</summary>
        internal virtual bool IsPopupOpen(Control editor)
        {
            return editor is ButtonEditBox box && box.PopupOpen;
        }

        internal virtual void ClosePopup(Control editor)
        {
            (editor as ButtonEditBox)?.ClosePopup();
        }

        protected virtual Control CreateEditorCore()
        {
            return new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
        }

        protected virtual void SetEditValueCore(Control editor, object value)
        {
            editor.Text = value?.ToString() ?? string.Empty;
        }

        protected virtual void HookValueChanged(Control editor, Action changed)
        {
            Control text = editor is ButtonEditBox box ? box.Box : editor;
            text.TextChanged += (s, e) => changed();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        /// <summary>The most characters the text may hold; 0 for no limit.</summary>
        public int MaxLength { get; set; }

        protected override Control CreateEditorCore()
        {
            TextBox box = (TextBox)base.CreateEditorCore();
            if (MaxLength > 0)
            {
                box.MaxLength = MaxLength;
            }
            return box;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        protected override Control CreateEditorCore()
        {
            return new CheckBox { BackColor = SystemColors.Window };
        }

        protected override void SetEditValueCore(Control editor, object value)
        {
            ((CheckBox)editor).Checked = value is bool b ? b : string.Equals(value?.ToString(), "true", StringComparison.OrdinalIgnoreCase);
        }

        internal override object GetEditValue(Control editor)
        {
            return ((CheckBox)editor).Checked;
        }

        protected override void HookValueChanged(Control editor, Action changed)
        {
            ((CheckBox)editor).CheckedChanged += (s, e) => changed();
        }
    }

    public class RepositoryItemRichTextEdit : RepositoryItem
    {
        /// <summary>Whether the caret shows while the text is read-only.</summary>
        public bool ShowCaretInReadOnly { get; set; } = true;

        protected override Control CreateEditorCore()
        {
            return new RichTextBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
        }
    }

    /// <summary>An editor with buttons beside its text.</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();

        /// <summary>Whether the text can be typed; otherwise a click on it presses the first button.</summary>
        protected virtual bool TextEditable => true;

        protected override Control CreateEditorCore()
        {
            ButtonEditBox editor = new ButtonEditBox(Buttons, TextEditable);
            if (MaxLength > 0)
            {
                editor.Box.MaxLength = MaxLength;
            }
            editor.ButtonClick += (s, e) => OnButtonClick(editor);
            return editor;
        }

        protected override void SetEditValueCore(Control editor, object value)
        {
            ((ButtonEditBox)editor).Box.Text = value?.ToString() ?? string.Empty;
        }

        internal override object GetEditValue(Control editor)
        {
            return ((ButtonEditBox)editor).Box.Text;
        }

        internal virtual void OnButtonClick(ButtonEditBox editor)
        {
        }
    }

    /// <summary>A drop-down list of items; with DisableTextEditor a value can only be picked from it.</summary>
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public List<object> Items { get; } = new List<object>();

        public TextEditStyles TextEditStyle { get; set; }

        protected override Control CreateEditorCore()
        {
            ComboBox combo = new ComboBox
            {
                DropDownStyle = TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown,
                FlatStyle = FlatStyle.Flat
            };
            combo.Items.AddRange(Items.ToArray());
            if (MaxLength > 0)
            {
                combo.MaxLength = MaxLength;
            }
            return combo;
        }

        protected override void SetEditValueCore(Control editor, object value)
        {
            ComboBox combo = (ComboBox)editor;
            int index = combo.Items.IndexOf(value);
            if (index < 0 && value != null)
            {
                index = combo.FindStringExact(value.ToString());
            }
            combo.SelectedIndex = index;
            if (combo.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                combo.Text = value?.ToString() ?? string.Empty;
            }
            // A value the list does not hold stays the value until another is picked.
            combo.Tag = index < 0 ? value : null;
        }

        internal override object GetEditValue(Control editor)
        {
            ComboBox combo = (ComboBox)editor;
            if (combo.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                return combo.SelectedItem ?? combo.Tag;
            }
            return combo.Text;
        }

        internal override bool IsPopupOpen(Control editor)
        {
            return ((ComboBox)editor).DroppedDown;
        }

        internal override void ClosePopup(Control editor)
        {
            ((ComboBox)editor).DroppedDown = false;
        }

        protected override void HookValueChanged(Control editor, Action changed)
        {
            ComboBox combo = (ComboBox)editor;
            combo.SelectedIndexChanged += (s, e) => changed();
            if (combo.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                combo.TextUpdate += (s, e) => changed();
            }
        }
    }

    /// <summary>The font names of the system, to pick from or type.</summary>
    public class RepositoryItemFontEdit : RepositoryItemComboBox
    {
        protected override Control CreateEditorCore()
        {
            ComboBox combo = (ComboBox)base.CreateEditorCore();
            if (Items.Count == 0)
            {
                combo.Items.AddRange(FontFamily.Families.Select(f => (object)f.Name).ToArray());
            }
            return combo;
        }
    }

    /// <summary>Items checked in a drop-down list; the value is the checked items joined by ", ".</summary>
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public List<CheckedListBoxItem> Items { get; } = new List<CheckedListBoxItem>();

        public bool PopupSizeable { get; set; } = true;

        /// <summary>Whether the drop-down has OK and Cancel buttons; without them a check applies at once.</summary>
        public bool ShowButtons { get; set; } = true;

        public bool ShowPopupCloseButton { get; set; } = true;

        public bool SelectAllItemVisible { get; set; } = true;

        protected override bool TextEditable => false;

        /// <summary>
        /// The list this stub opens has no OK or Cancel buttons and no select-all item, whatever
        /// ShowButtons and SelectAllItemVisible say. Each check also rewrites the text at once.
        /// DevExpress adds those parts when the options are true, and with OK and Cancel shown a
        /// check applies only on OK. PopupSizeable and ShowPopupCloseButton are not passed to the
        /// drop-down here either.
        /// </summary>
        internal override void OnButtonClick(ButtonEditBox editor)
        {
            List<string> checkedValues = Split(editor.Box.Text);
            CheckedListBox list = new CheckedListBox
            {
                CheckOnClick = true,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                IntegralHeight = false,
                Font = editor.Font
            };
            foreach (CheckedListBoxItem item in Items)
            {
                list.Items.Add(item, checkedValues.Contains(item.ToString()));
            }
            int itemHeight = list.Items.Count > 0 ? list.GetItemRectangle(0).Height : list.ItemHeight;
            list.Height = Math.Max(1, list.Items.Count) * itemHeight + 4;
            list.ItemCheck += (s, e) =>
            {
                List<string> values = new List<string>();
                for (int i = 0; i < list.Items.Count; i++)
                {
                    bool isChecked = i == e.Index ? e.NewValue == CheckState.Checked : list.GetItemChecked(i);
                    if (isChecked)
                    {
                        values.Add(list.Items[i].ToString());
                    }
                }
                editor.Box.Text = string.Join(", ", values);
            };
            editor.ShowPopup(list);
        }

        private static List<string> Split(string text)
        {
            return (text ?? string.Empty).Split(',').Select(v => v.Trim()).Where(v => v.Length > 0).ToList();
        }
    }

    /// <summary>Shows a given control in its drop-down and tells how the drop-down was closed.</summary>
    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        public PopupContainerControl PopupControl { get; set; }

        /// <summary>
        /// This option and ShowPopupCloseButton are not read by this item or passed to ShowPopup.
        /// DevExpress lets the user resize the drop-down and shows a close button when they are
        /// true.
        /// </summary>
        public bool PopupSizeable { get; set; } = true;

        public bool ShowPopupCloseButton { get; set; } = true;

        public event ClosedEventHandler Closed;

        internal override void OnButtonClick(ButtonEditBox editor)
        {
            if (PopupControl == null)
            {
                return;
            }
            editor.ShowPopup(PopupControl, cancelled =>
                Closed?.Invoke(editor, new ClosedEventArgs(cancelled ? PopupCloseMode.Cancel : PopupCloseMode.Normal)));
        }
    }
}
