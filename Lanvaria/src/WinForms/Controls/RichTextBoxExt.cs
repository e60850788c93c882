using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lanvaria.WinForms.Core.NativePaint;

namespace Lanvaria.WinForms.Controls
{
    /// <summary>
    /// A rich text box that can render its formatted text onto another device context, as the title
    /// bar does with an RTF caption.
    /// </summary>
    public class RichTextBoxExt : RichTextBox
    {
        private const int WM_USER = 0x0400;
        private const int EM_FORMATRANGE = WM_USER + 57;

        [StructLayout(LayoutKind.Sequential)]
        private struct CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public RECT rc;
            public RECT rcPage;
            public CHARRANGE chrg;
        }

        /// <summary>True where the rich edit window can render itself (not under Mono).</summary>
        private static readonly bool s_bNative = NativeMethods.IsNativeWindows;

        /// <summary>
        /// Draws the whole text, formatted, into rect of the device context hdc. Where the rich edit
        /// window cannot render, the plain text is drawn in the box's font and colour.
        /// </summary>
        public void DrawRichText(IntPtr hdc, Rectangle rect)
        {
            if (!s_bNative)
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                {
                    TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis
                        | (this.WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
                    if (this.RightToLeft == RightToLeft.Yes)
                    {
                        flags |= TextFormatFlags.RightToLeft;
                    }
                    TextRenderer.DrawText(g, this.Text, this.Font, rect, this.ForeColor, flags);
                }
                return;
            }

            // The rich edit control measures in twips (1/1440 inch); a pixel is 15 twips at 96 dpi.
            FORMATRANGE range = new FORMATRANGE();
            range.hdc = hdc;
            range.hdcTarget = hdc;
            range.rc.left = rect.Left * 15;
            range.rc.top = rect.Top * 15;
            range.rc.right = rect.Right * 15;
            range.rc.bottom = rect.Bottom * 15;
            range.rcPage = range.rc;
            range.chrg.cpMin = 0;
            range.chrg.cpMax = -1;
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(range));
            try
            {
                Marshal.StructureToPtr(range, lParam, false);
                NativeMethods.SendMessage(this.Handle, EM_FORMATRANGE, (IntPtr)1, lParam);
                NativeMethods.SendMessage(this.Handle, EM_FORMATRANGE, IntPtr.Zero, IntPtr.Zero);
            }
            finally
            {
                Marshal.FreeCoTaskMem(lParam);
            }
        }
    }
}
