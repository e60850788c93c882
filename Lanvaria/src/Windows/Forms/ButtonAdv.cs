using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// A button that can paint a flat Metro face. In Metro appearance the face is MetroColor, or
    /// BackColor while MetroColor is empty; text, image and the Paint event stay the button's own.
    /// </summary>
    public class ButtonAdv : Button
    {
        private ButtonAppearance m_appearance = ButtonAppearance.Normal;
        private ButtonAdvBorderStyle m_borderStyleAdv = ButtonAdvBorderStyle.None;
        private Color m_metroColor = Color.Empty;
        private Size m_beforeTouchSize = Size.Empty;
        private bool m_keepFocusRectangle = true;

        public ButtonAdv()
        {
            FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// Metro paints a flat face in MetroColor; Normal paints the system button.
        /// </summary>
        [DefaultValue(ButtonAppearance.Normal)]
        public ButtonAppearance Appearance
        {
            get { return m_appearance; }
            set
            {
                m_appearance = value;
                FlatStyle = value == ButtonAppearance.Metro ? FlatStyle.Flat : FlatStyle.Standard;
                ApplyBorder();
                Invalidate();
            }
        }

        /// <summary>
        /// Face colour in Metro appearance. Empty means the face takes BackColor.
        /// </summary>
        public Color MetroColor
        {
            get { return m_metroColor; }
            set
            {
                m_metroColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Face colour: MetroColor in Metro appearance when it is set, else the back colour.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (m_appearance == ButtonAppearance.Metro && !m_metroColor.IsEmpty)
                    return m_metroColor;
                return base.BackColor;
            }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// Solid draws a one-pixel border around the Metro face in the text colour.
        /// </summary>
        [DefaultValue(ButtonAdvBorderStyle.None)]
        public ButtonAdvBorderStyle BorderStyleAdv
        {
            get { return m_borderStyleAdv; }
            set
            {
                m_borderStyleAdv = value;
                ApplyBorder();
                Invalidate();
            }
        }

        /// <summary>
        /// The size the button had before touch mode scaled it.
        /// </summary>
        public Size BeforeTouchSize
        {
            get { return m_beforeTouchSize; }
            set { m_beforeTouchSize = value; }
        }

        /// <summary>
        /// Marks a button of a backstage view.
        /// </summary>
        [DefaultValue(false)]
        public bool IsBackStageButton { get; set; }

        /// <summary>
        /// False hides the focus rectangle even when the button has the focus.
        /// </summary>
        [DefaultValue(true)]
        public bool KeepFocusRectangle
        {
            get { return m_keepFocusRectangle; }
            set
            {
                m_keepFocusRectangle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Marks the message box's spacing button, which keeps its own font.
        /// </summary>
        [DefaultValue(false)]
        public bool MessageBoxAdvOptionButton { get; set; }

        /// <summary>
        /// Paints with the control's visual style.
        /// </summary>
        [DefaultValue(false)]
        public bool UseVisualStyle { get; set; }

        protected override bool ShowFocusCues
        {
            get { return m_keepFocusRectangle && base.ShowFocusCues; }
        }

        private void ApplyBorder()
        {
            FlatAppearance.BorderSize = m_borderStyleAdv == ButtonAdvBorderStyle.Solid ? 1 : 0;
            FlatAppearance.BorderColor = m_borderStyleAdv == ButtonAdvBorderStyle.Solid ? ForeColor : Color.Empty;
        }

        protected override void OnForeColorChanged(System.EventArgs e)
        {
            base.OnForeColorChanged(e);
            ApplyBorder();
        }
    }
}
