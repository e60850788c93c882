namespace Lanvaria.Windows.Forms {
    internal class ButtonExt : ButtonAdv {
        private bool m_CustomButton;
        internal bool CustomButton {
            get { return m_CustomButton; }
            set { m_CustomButton = value; }
        }
        private System.Drawing.Color m_BorderColor = System.Drawing.Color.Empty;
        internal System.Drawing.Color BorderColor {
            get { return m_BorderColor; }
            set {
                m_BorderColor = value;
                // Invalidate makes the control repaint, so OnPaint redraws the border in the new
                // color.
                Invalidate();
            }
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            // The border is drawn after the base painting, so it lies on top of it.
            base.OnPaint(e);
            System.Drawing.Pen pen = new System.Drawing.Pen(this.BorderColor, 1f);
            System.Drawing.Rectangle rect = DisplayRectangle;
            // DrawRectangle covers width+1 by height+1 pixels, so a 100x30 display area gives an
            // outline over columns 0–98 and rows 0–29.
            System.Drawing.Rectangle drawRect = new System.Drawing.Rectangle(0, 0, rect.Width - 2, rect.Height - 1);
            e.Graphics.DrawRectangle(pen, drawRect);
        }
    }
}
