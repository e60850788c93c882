using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// 文本框: a text box coloured by an Office 2016 colour table (text, fill and a frame that
    /// changes on hover and focus) that can mark text running past its visible area.
    /// The frame and the mark are drawn in the non-client area, where the system draws it.
    /// </summary>
    public class TextBoxExt : TextBox
    {
        /// <summary>
        /// 外观
        /// </summary>
        public enum theme
        {
            Office2016Colorful,
            Office2016White,
            Office2016Black,
            Office2016DarkGray
        }

        private const int WM_NCPAINT = 0x0085;
        private const int RDW_INVALIDATE = 0x0001;
        private const int RDW_FRAME = 0x0400;
        private const int RDW_UPDATENOW = 0x0100;

        /// <summary>True where the non-client area can be drawn through user32 (not under Mono).</summary>
        private static readonly bool s_bNativeFrame = Lanvaria.WinForms.Core.NativePaint.NativeMethods.IsNativeWindows;

        [DllImport("user32")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32")]
        private static extern bool RedrawWindow(IntPtr hWnd, IntPtr rect, IntPtr region, int flags);

        private theme m_theme = theme.Office2016Colorful;
        private TextBoxExtRenderer m_colorTable;
        private bool m_bShowOverflowIndicator;
        private bool m_bHovered;
        private TextBoxExtSubClass m_subClass;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TextBoxExt()
        {
            this.m_colorTable = TextBoxExtRenderer.GetColorTable(this.m_theme);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.ApplyColors();
        }

        /// <summary>
        /// Gets or sets the colour theme; the colour table, the colours and the frame follow it.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(theme.Office2016Colorful)]
        [Description("The Office 2016 colour theme of the text box.")]
        public theme Theme
        {
            get { return this.m_theme; }
            set
            {
                this.m_theme = value;
                this.m_colorTable = TextBoxExtRenderer.GetColorTable(value);
                this.ApplyColors();
                this.UpdateNCArea();
            }
        }

        /// <summary>
        /// The colour table of the current theme.
        /// </summary>
        internal TextBoxExtRenderer ColorTable
        {
            get { return this.m_colorTable; }
        }

        /// <summary>
        /// Gets or sets whether a mark is drawn on the frame while the text runs past the visible area.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Shows a mark on the frame while the text is wider than the box.")]
        public bool ShowOverflowIndicator
        {
            get { return this.m_bShowOverflowIndicator; }
            set
            {
                this.m_bShowOverflowIndicator = value;
                this.UpdateNCArea();
            }
        }

        /// <summary>
        /// The overflow state drawn last, so the frame is redrawn only when it changes.
        /// </summary>
        internal bool OverFlowIndicatorLastState { get; set; }

        /// <summary>
        /// True when a single-line text is wider than the visible area.
        /// </summary>
        internal bool GetOverflowIndicatorState()
        {
            if (this.Multiline || this.Text.Length == 0)
            {
                return false;
            }
            Size size = TextRenderer.MeasureText(this.Text, this.Font, Size.Empty, TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
            return size.Width > this.ClientSize.Width;
        }

        /// <summary>
        /// Records the overflow state and redraws the frame.
        /// </summary>
        internal void UpdateNCArea()
        {
            this.OverFlowIndicatorLastState = this.GetOverflowIndicatorState();
            if (s_bNativeFrame && this.IsHandleCreated)
            {
                RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero, RDW_FRAME | RDW_INVALIDATE | RDW_UPDATENOW);
            }
            else
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Sets the text, fill and selection colours from the colour table for the enabled state.
        /// </summary>
        protected virtual void ApplyColors()
        {
            if (this.m_colorTable == null)
            {
                return;
            }
            this.ForeColor = this.Enabled ? this.m_colorTable.TextBoxEnableTextColor : this.m_colorTable.TextBoxDisableTextColor;
            this.BackColor = this.Enabled ? this.m_colorTable.TextBoxFillColor : this.m_colorTable.TextBoxDisableFillColor;
        }

        /// <summary>
        /// The frame colour for the current state: disabled, focused, hovered or normal.
        /// </summary>
        internal Color GetBorderColor()
        {
            if (!this.Enabled)
            {
                return this.m_colorTable.TextBoxDisableBorderColor;
            }
            if (this.Focused)
            {
                return this.m_colorTable.TextBoxSelectedBorderColor;
            }
            return this.m_bHovered ? this.m_colorTable.TextBoxHoverBorderColor : this.m_colorTable.TextBoxEnableBorderColor;
        }

        /// <summary>
        /// Draws the frame, and the overflow mark at its right end, into the window's non-client area.
        /// </summary>
        private void DrawFrame()
        {
            if (this.m_colorTable == null || this.BorderStyle == BorderStyle.None)
            {
                return;
            }
            IntPtr hdc = GetWindowDC(this.Handle);
            if (hdc == IntPtr.Zero)
            {
                return;
            }
            try
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                {
                    Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                    using (Pen pen = new Pen(this.GetBorderColor()))
                    {
                        g.DrawRectangle(pen, rect);
                    }
                    if (this.m_bShowOverflowIndicator && this.OverFlowIndicatorLastState)
                    {
                        using (Pen pen = new Pen(this.m_colorTable.TextBoxSelectedBorderColor, 2))
                        {
                            g.DrawLine(pen, rect.Right - 1, 3, rect.Right - 1, rect.Bottom - 3);
                        }
                    }
                }
            }
            finally
            {
                ReleaseDC(this.Handle, hdc);
            }
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_NCPAINT && s_bNativeFrame)
            {
                this.DrawFrame();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The colour messages it listens to come only from the system's edit window.
            if (!s_bNativeFrame)
            {
                return;
            }
            this.m_subClass = new TextBoxExtSubClass(this);
            this.m_subClass.AttachHandle(this.Handle);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.m_subClass != null)
            {
                this.m_subClass.StopListening();
                this.m_subClass.DetachHandle();
                this.m_subClass = null;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.ApplyColors();
            this.UpdateNCArea();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.m_bHovered = true;
            this.UpdateNCArea();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.m_bHovered = false;
            this.UpdateNCArea();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.UpdateNCArea();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.UpdateNCArea();
        }
    }
}
