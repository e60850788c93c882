/*
 * Three colour tables for TextBoxExt's Office 2016 themes, each a TextBoxExtRenderer subclass
 * whose constructor fills inherited colour fields from HTML hex strings. The classes differ only
 * in their values. TextBoxExt gets a table through TextBoxExtRenderer.GetColorTable and reads from
 * it the text, fill and border colours for its enabled, disabled, hovered and focused states.
 */
using System.Drawing;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// 文本框外观类: Office 2016 White
    /// </summary>
    internal class Office2016WhiteTextBoxExtRenderer : TextBoxExtRenderer
    {
        /// <summary>
        /// ColorTranslator.FromHtml parses each "#rrggbb" string into an opaque colour. Ten fields
        /// are set, one per colour role.
        /// </summary>
        public Office2016WhiteTextBoxExtRenderer()
        {
            this.textBoxEnableTextColor = ColorTranslator.FromHtml("#262626");
            this.textBoxSelectedTextColor = ColorTranslator.FromHtml("#262626");
            this.textBoxSelectionTextColor = ColorTranslator.FromHtml("#cde6f7");
            this.textBoxEnableBorderColor = ColorTranslator.FromHtml("#d4d4d4");
            this.textBoxDisableBorderColor = ColorTranslator.FromHtml("#e1e1e1");
            this.textBoxDisableTextColor = ColorTranslator.FromHtml("#c6c6c6");
            // Hover and focused frames share one value here, so GetBorderColor draws the same
            // frame whether the box is hovered or focused. Enabled and selected text colours are
            // also equal.
            this.textBoxHoverBorderColor = ColorTranslator.FromHtml("#ababab");
            this.textBoxSelectedBorderColor = ColorTranslator.FromHtml("#ababab");
            this.textBoxFillColor = ColorTranslator.FromHtml("#ffffff");
            this.textBoxDisableFillColor = ColorTranslator.FromHtml("#f7f7f7");
        }
    }

    /// <summary>
    /// 文本框外观类: Office 2016 Black
    /// </summary>
    internal class Office2016BlackTextBoxExtRenderer : TextBoxExtRenderer
    {
        /// <summary>
        /// Same ten roles as the White table. Here too the hovered and focused frame colours match,
        /// and so do the enabled and selected text colours.
        /// </summary>
        public Office2016BlackTextBoxExtRenderer()
        {
            this.textBoxEnableTextColor = ColorTranslator.FromHtml("#ffffff");
            this.textBoxSelectedTextColor = ColorTranslator.FromHtml("#ffffff");
            this.textBoxSelectionTextColor = ColorTranslator.FromHtml("#5f5f5f");
            this.textBoxEnableBorderColor = ColorTranslator.FromHtml("#6a6a6a");
            this.textBoxDisableBorderColor = ColorTranslator.FromHtml("#444444");
            this.textBoxDisableTextColor = ColorTranslator.FromHtml("#7a7a7a");
            this.textBoxHoverBorderColor = ColorTranslator.FromHtml("#989898");
            this.textBoxSelectedBorderColor = ColorTranslator.FromHtml("#989898");
            this.textBoxFillColor = ColorTranslator.FromHtml("#363636");
            this.textBoxDisableFillColor = ColorTranslator.FromHtml("#2b2b2b");
        }
    }

    /// <summary>
    /// 文本框外观类: Office 2016 Dark Gray
    /// </summary>
    internal class Office2016DaryGrayTextBoxExtRenderer : TextBoxExtRenderer
    {
        /// <summary>
        /// Same ten roles and the same pairing of hover with focused frame colour. In this table
        /// the disabled text colour equals the enabled frame colour.
        /// </summary>
        public Office2016DaryGrayTextBoxExtRenderer()
        {
            this.textBoxEnableTextColor = ColorTranslator.FromHtml("#262626");
            this.textBoxSelectedTextColor = ColorTranslator.FromHtml("#262626");
            this.textBoxSelectionTextColor = ColorTranslator.FromHtml("#9fb8d6");
            this.textBoxEnableBorderColor = ColorTranslator.FromHtml("#8a8a8a");
            this.textBoxDisableBorderColor = ColorTranslator.FromHtml("#b0b0b0");
            this.textBoxDisableTextColor = ColorTranslator.FromHtml("#8a8a8a");
            this.textBoxHoverBorderColor = ColorTranslator.FromHtml("#5f5f5f");
            this.textBoxSelectedBorderColor = ColorTranslator.FromHtml("#5f5f5f");
            this.textBoxFillColor = ColorTranslator.FromHtml("#d4d4d4");
            this.textBoxDisableFillColor = ColorTranslator.FromHtml("#c6c6c6");
        }
    }
}
