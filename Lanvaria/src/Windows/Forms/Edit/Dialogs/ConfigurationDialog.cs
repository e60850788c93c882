/*
 * Builds the dialog in code: the language and format lists sit on the left, and the size, style,
 * colour, preview and OK/Cancel controls sit on the right. Each control change is written straight
 * into the FormatInfo of the selected language and format, so the configuration is live while the
 * dialog is open. To allow Cancel, the constructor first snapshots a copy of every language's
 * formats. OnClosed restores that snapshot on any result other than OK. On OK it resets every
 * language's caches. m_loading stops StoreFormat from writing back while LoadFormat fills the
 * controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit.Dialogs
{
    /// <summary>Edits the fonts and colours of a language's formats; OK applies them to the editors using it.</summary>
    public class ConfigurationDialog : Form
    {
        private readonly Config m_config;
        private readonly ComboBox m_languages = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly ListBox m_formats = new ListBox { Width = 200, Height = 150 };
        private readonly NumericUpDown m_size = new NumericUpDown { Minimum = 6, Maximum = 48, DecimalPlaces = 1, Width = 80 };
        private readonly CheckBox m_bold = new CheckBox { Text = "Bold", AutoSize = true };
        private readonly CheckBox m_italic = new CheckBox { Text = "Italic", AutoSize = true };
        private readonly Button m_color = new Button { Text = "Fore color...", Width = 110 };
        private readonly Label m_preview = new Label { Text = "Preview 123", AutoSize = false, Size = new Size(200, 40), BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter };
        private bool m_loading;
        /// <summary>
        /// One entry per language and FormatType. A null copy marks a format the language did not
        /// have when the dialog opened, and OnClosed removes it on Cancel.
        /// </summary>
        private readonly System.Collections.Generic.List<(ConfigLanguage language, FormatType type, FormatInfo copy)> m_saved = new System.Collections.Generic.List<(ConfigLanguage, FormatType, FormatInfo)>();

        public ConfigurationDialog(Config configurator, IConfigLanguage activeLang)
        {
            // A null configurator gives a fresh Config. Any languages it holds fill the list
            // below.
            m_config = configurator ?? new Config();
            Text = "Editor Configuration";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 260);
            FlowLayoutPanel left = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 215, FlowDirection = FlowDirection.TopDown, Padding = new Padding(6) };
            left.Controls.Add(m_languages);
            left.Controls.Add(m_formats);
            FlowLayoutPanel right = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(6) };
            right.Controls.Add(new Label { Text = "Size", AutoSize = true });
            right.Controls.Add(m_size);
            right.Controls.Add(m_bold);
            right.Controls.Add(m_italic);
            right.Controls.Add(m_color);
            right.Controls.Add(m_preview);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            right.Controls.Add(ok);
            right.Controls.Add(cancel);
            // The Fill panel is added before the Left panel. WinForms docks the later-added
            // control first, so the left panel claims its 215 pixels and the right panel fills the
            // rest.
            Controls.Add(right);
            Controls.Add(left);
            AcceptButton = ok;
            CancelButton = cancel;
            foreach (ConfigLanguage language in m_config.Languages)
            {
                m_languages.Items.Add(language.Name);
                foreach (FormatType type in Enum.GetValues(typeof(FormatType)))
                {
                    bool existed = language.Formats.TryGetValue(type, out FormatInfo f);
                    // The copy is a new FormatInfo holding all six values, so later edits to the
                    // live object do not reach the snapshot.
                    m_saved.Add((language, type, existed ? new FormatInfo { Type = type, FontName = f.FontName, FontSize = f.FontSize, FontStyle = f.FontStyle, ForeColor = f.ForeColor, BackColor = f.BackColor } : null));
                }
            }
            foreach (FormatType type in Enum.GetValues(typeof(FormatType)))
            {
                m_formats.Items.Add(type);
            }
            // The handlers are attached before the selections below, so setting SelectedIndex
            // there raises LoadFormat and fills the controls.
            m_languages.SelectedIndexChanged += (s, e) => LoadFormat();
            m_formats.SelectedIndexChanged += (s, e) => LoadFormat();
            m_size.ValueChanged += (s, e) => StoreFormat();
            m_bold.CheckedChanged += (s, e) => StoreFormat();
            m_italic.CheckedChanged += (s, e) => StoreFormat();
            m_color.Click += (s, e) =>
            {
                using (ColorDialog dialog = new ColorDialog { Color = m_preview.ForeColor })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        SetForeColor(dialog.Color);
                    }
                }
            };
            // IndexOf returns -1 for a name not in the list. Math.Max then turns that into 0, the
            // first language. With no languages, the index is -1 and nothing is selected.
            int index = activeLang == null ? 0 : m_languages.Items.IndexOf(activeLang.Name);
            m_languages.SelectedIndex = m_languages.Items.Count > 0 ? Math.Max(0, index) : -1;
            m_formats.SelectedIndex = 0;
        }

        /// <summary>The language being edited.</summary>
        public ConfigLanguage SelectedLanguage => m_languages.SelectedItem == null ? null : m_config.GetLanguage((string)m_languages.SelectedItem) as ConfigLanguage;

        /// <summary>
        /// With no format selected, the Text format is used.
        /// </summary>
        public FormatType SelectedFormat => m_formats.SelectedItem is FormatType t ? t : FormatType.Text;

        private FormatInfo CurrentInfo()
        {
            ConfigLanguage language = SelectedLanguage;
            if (language == null)
            {
                return null;
            }
            // A format the language lacks is created from its Text format and stored at once, so
            // merely viewing it adds it. The Cancel snapshot holds null for it, so Cancel removes
            // it again.
            if (!language.Formats.TryGetValue(SelectedFormat, out FormatInfo info))
            {
                FormatInfo text = language.GetFormat(FormatType.Text);
                // Only the font name, size and fore colour are taken from Text; FontStyle and
                // BackColor keep the FormatInfo defaults.
                info = new FormatInfo { Type = SelectedFormat, FontName = text.FontName, FontSize = text.FontSize, ForeColor = text.ForeColor };
                language.Formats[SelectedFormat] = info;
            }
            return info;
        }

        private void LoadFormat()
        {
            FormatInfo info = CurrentInfo();
            if (info == null)
            {
                return;
            }
            // Setting Value and Checked raises ValueChanged and CheckedChanged, and so
            // StoreFormat. Without this flag, a half-loaded state, such as the new size with the
            // old bold flag, would be written into the format.
            m_loading = true;
            // Clamping keeps Value within the control's 6–48 range, outside which setting it
            // throws. For example, a 72-point format shows 48, but the stored 72 stays unchanged
            // because m_loading blocks StoreFormat.
            m_size.Value = (decimal)Math.Max(6f, Math.Min(48f, info.FontSize));
            m_bold.Checked = (info.FontStyle & FontStyle.Bold) != 0;
            m_italic.Checked = (info.FontStyle & FontStyle.Italic) != 0;
            m_loading = false;
            UpdatePreview(info);
        }

        private void StoreFormat()
        {
            FormatInfo info = CurrentInfo();
            if (m_loading || info == null)
            {
                return;
            }
            info.FontSize = (float)m_size.Value;
            // Regular is zero, so the result is Regular, Bold, Italic or both. Any other style
            // bits the format had, such as Underline, are dropped on the first edit.
            info.FontStyle = (m_bold.Checked ? FontStyle.Bold : FontStyle.Regular) | (m_italic.Checked ? FontStyle.Italic : FontStyle.Regular);
            UpdatePreview(info);
        }

        /// <summary>Sets the fore colour of the selected format.</summary>
        public void SetForeColor(Color color)
        {
            FormatInfo info = CurrentInfo();
            if (info != null)
            {
                info.ForeColor = color;
                UpdatePreview(info);
            }
        }

        private void UpdatePreview(FormatInfo info)
        {
            m_preview.ForeColor = info.ForeColor;
            // The preview always uses the generic monospace family and shows only size, style and
            // fore colour, not the format's FontName.
            m_preview.Font = new Font(FontFamily.GenericMonospace, info.FontSize, info.FontStyle);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Any close other than OK restores the snapshot, including closing from the title bar.
            if (DialogResult != DialogResult.OK)
            {
                foreach ((ConfigLanguage language, FormatType type, FormatInfo copy) in m_saved)
                {
                    if (copy != null)
                    {
                        // Restoring puts the snapshot object itself back, so the edited FormatInfo
                        // is no longer in the language's map.
                        language.Formats[type] = copy;
                    }
                    else
                    {
                        language.Formats.Remove(type);
                    }
                }
                return;
            }
            foreach (ConfigLanguage language in m_config.Languages)
            {
                // This runs only on OK. A cancelled close returns above, so only applied edits
                // reach it.
                language.ResetCaches();
            }
        }
    }
}
