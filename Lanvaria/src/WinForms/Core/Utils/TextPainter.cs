using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.WinForms.Core.Utils
{
    /// <summary>
    /// Measures text for the controls that draw it themselves.
    /// </summary>
    public static class TextPainter
    {
        /// <summary>
        /// The size of the plain text of an RTF string, limited to maxSize; Size.Empty when the string
        /// is not RTF or holds no text.
        /// </summary>
        public static Size GetRichTextSize(string rtfText, Size maxSize, Font font, bool wordWrap, RightToLeft rightToLeft)
        {
            if (string.IsNullOrEmpty(rtfText) || !rtfText.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
            {
                return Size.Empty;
            }
            string text;
            using (RichTextBox richText = new RichTextBox())
            {
                richText.Font = font;
                richText.WordWrap = wordWrap;
                richText.RightToLeft = rightToLeft;
                try
                {
                    richText.Rtf = rtfText;
                }
                catch (ArgumentException)
                {
                    return Size.Empty;
                }
                text = richText.Text;
            }
            if (text.Length == 0)
            {
                return Size.Empty;
            }
            TextFormatFlags flags = wordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
            Size size = TextRenderer.MeasureText(text, font, maxSize, flags);
            return new Size(Math.Min(size.Width, maxSize.Width), Math.Min(size.Height, maxSize.Height));
        }
    }
}
