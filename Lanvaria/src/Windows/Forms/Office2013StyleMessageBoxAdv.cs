/*
 * Builds and runs a themed message-box form that shows a message, an optional icon or image, an
 * optional collapsible details pane, and either a standard button set or buttons named by the
 * caller. Construction reads shared settings from MessageBoxAdv (details text, fonts, maximum
 * size, resizability), fills the buttons panel, applies fonts and reading-direction options, then
 * sizes the form from the measured text, the buttons' total width and the screen's working area.
 * Standard buttons come from static tables keyed by MessageBoxButtons and DialogResult and are
 * found in the panel by control name. Custom buttons are created at run time and report their
 * 1-based position through ClickedIndex. Closing is vetoed unless the DialogResult belongs to the
 * shown set, or is Cancel on a cancelable set, and every button's paint handler reads one shared
 * border color field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Lanvaria.Runtime.InteropServices;
using Lanvaria.Windows.Forms.Localization;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The form also implements IMessageFilter so that PreFilterMessage can turn an unmodified
    /// Escape key press aimed at this dialog or any of its children into a result.
    /// </summary>
    public class Office2013StyleMessageBoxAdv : MetroForm, IMessageFilter
    {
        /// <summary>
        /// Horizontal gap in pixels used on each side of the text and image when GetClientSize and
        /// the sizing passes compute widths; it is also the starting width of every button-width
        /// total.
        /// </summary>
        private const int c_nHorzPad = 10;
        /// <summary>
        /// Vertical gap in pixels added above the text and below the buttons panel by
        /// GetClientSize.
        /// </summary>
        private const int c_nVertPad = 10;
        /// <summary>
        /// Form height recorded after the details pane is expanded; SetMessageBoxHeight restores it
        /// on the next collapse when the box can resize.
        /// </summary>
        int heightBeforeCollapse;
        /// <summary>
        /// Form height recorded after the details pane is collapsed; zero until the first collapse,
        /// and SetMessageBoxHeight treats zero as "add 100 pixels" on expand.
        /// </summary>
        int heightBeforeExpand;
        /// <summary>
        /// Height of a representative button after ButtonFont is applied; panel1 is set to this
        /// value plus 11, so a 23-pixel button gives a 34-pixel panel.
        /// </summary>
        int btnHeight;
        /// <summary>
        /// Details text copied from MessageBoxAdv.detailsText; it stays null when that text is
        /// empty, and null is the test most methods use to decide whether the details and spacer
        /// buttons take part in layout and indexing.
        /// </summary>
        internal string details;
        internal ButtonAdv m_ok;
        public ButtonAdv m_cancel;
        public ButtonAdv m_yes;
        public ButtonAdv m_ignore;
        public ButtonAdv m_retry;
        public ButtonAdv m_abort;
        public ButtonAdv m_no;
        internal Label m_text;
        private MessageBoxButtons m_buttons;
        /// <summary>
        /// Captions of the custom buttons; null for boxes built with a MessageBoxButtons value,
        /// which ValidateMessageBoxSize uses to pick the sizing pass.
        /// </summary>
        private string[] m_custombuttons;
        private MessageBoxIcon m_icon;
        private MessageBoxDefaultButton m_defaultButton;
        private MessageBoxOptions m_options;
        /// <summary>
        /// Owner window used only to choose the screen whose working area limits the dialog size;
        /// null falls back to the primary screen.
        /// </summary>
        private IWin32Window m_owner;
        /// <summary>
        /// Caller's help handler, invoked after the base help-button processing in
        /// OnHelpButtonClicked.
        /// </summary>
        private CancelEventHandler m_helpButtonClicked;
        /// <summary>
        /// Buttons for each MessageBoxButtons value, indexed by its integer value, in the order
        /// they are laid out and counted by the default-button setting.
        /// </summary>
        private static DialogResult[][] s_buttons;
        /// <summary>
        /// Designer control names indexed by DialogResult value; GetButton uses them as keys into
        /// the buttons panel, so they must match the Name set in InitializeComponent.
        /// </summary>
        private static string[] s_buttonNames;
        /// <summary>
        /// Localized-string IDs indexed by DialogResult value and read by GetLocString.
        /// </summary>
        private static SystemLocStrings[] s_buttonLocIDs;

        #region Window Style

        /// <summary>
        /// Returns 1 when the native lock or unlock call succeeds and 0 otherwise; passing
        /// IntPtr.Zero releases the lock.
        /// </summary>
        private static long LockWindowUpdate(IntPtr Handle) { return NativeMethods.LockWindowUpdate(Handle) ? 1 : 0; }

        #endregion       

        #region Constructor

        /// <summary>
        /// Fills the static lookup tables once per type, before any instance can call GetButtons or
        /// GetButton.
        /// </summary>
        static Office2013StyleMessageBoxAdv()
        {
            Initialize();
        }

        #endregion

        /// <summary>
        /// Zero-width spacer added to the buttons panel when the box is resizable and has details;
        /// OnResize widens it so the details button stays on the left and the other buttons are
        /// pushed to the right.
        /// </summary>
        Control detailButtonSpace = new Control();
        Office2013Theme s_office2013theme;

        /// <summary>
        /// Position of the clicked custom button counted from 1 among the custom buttons, or -1 if
        /// none was clicked; Btn_Click computes it from panel child indexes.
        /// </summary>
        public int ClickedIndex = -1;
        /// <summary>
        /// Custom buttons in creation order; its count also tells OnResize and GetPanelHeight that
        /// the box uses custom buttons.
        /// </summary>
        private List<ButtonAdv> CustomBtnCollection = new List<ButtonAdv>();
        /// <summary>
        /// Empty by default; copied onto each custom button at creation and again by
        /// updateCustomButtonColor.
        /// </summary>
        internal Color CustomButtonsForeColor = Color.Empty;
        internal Color CustomButtonsBackColor = Color.Empty;
        /// <summary>
        /// Lets the high-DPI path create the custom buttons early and stops the constructor from
        /// creating them a second time; it is reset to true once the constructor has passed that
        /// point.
        /// </summary>
        bool canInitializeCustomButtons = true;
        /// <summary>
        /// Single border color shared by every button's paint handler, so whichever button last
        /// raised an enter, leave or down event decides the border all buttons draw on their next
        /// repaint.
        /// </summary>
        internal Color bordercolor = Color.Black;

        /// <summary>
        /// When the box can resize, the panels are re-docked so the buttons sit at the top of
        /// panel1, the details text fills the rest, and the content panel stays at the top of the
        /// form.
        /// </summary>
        public Office2013StyleMessageBoxAdv()
        {
            InitializeComponent();
            if (MessageBoxAdv.CanResize)
            {
                m_buttonsPanel.Dock = DockStyle.Top;
                messageBoxAdvDetailsContainer1.Dock = DockStyle.Fill;
                if (this.RightToLeft == RightToLeft.Yes)
                    messageBoxAdvDetailsContainer1.RichTextBox.Dock = DockStyle.Top;
                panel2.Dock = DockStyle.Top;
                panel1.BringToFront();
            }
        }
        /// <summary>
        /// Returns the larger of the seed and the widest button in the given set; with buttons 75
        /// and 90 wide and a seed of 80 it returns 90.
        /// </summary>
        private int GetMaximumWidth(DialogResult[] buttonsAdv, int maximumWidth)
        {
            foreach (DialogResult dr in buttonsAdv)
                maximumWidth = Math.Max(GetButton(dr).Width, maximumWidth);
            return maximumWidth;
        }
        /// <summary>
        /// Returns one-third more than a button's height, with integer division, so a 23-pixel
        /// button gives 23 + 7 = 30. With details the details button is used; otherwise the loops
        /// return on their first custom or standard button, and the details-based value is only a
        /// fallback.
        /// </summary>
        internal int GetPanelHeight()
        {
            int height = m_details.Height + (m_details.Height / 3);
            if (details != null)
                return height;
            else if (CustomBtnCollection != null && CustomBtnCollection.Count > 0)
            {
                foreach (ButtonAdv btn in CustomBtnCollection)
                    return btn.Height + (btn.Height / 3);
            }
            else
            {
                DialogResult[] buttonsAdv = GetButtons();
                for (int i = 0; i < buttonsAdv.Length; i++)
                {
                    ButtonAdv m_Button = GetButton(buttonsAdv[i]);
                    return m_Button.Height + (m_Button.Height / 3);
                }
            }
            return height;
        }

        /// <summary>
        /// Standard-button constructor. At DPI above 96 the sizing and button passes run once
        /// early, so panel1 can take its height from buttons that are already sized, and then run
        /// again after the fonts are applied. At 96 DPI panel1 is set to 1.5 times the details
        /// button height, for example 23 + 11 = 34.
        /// </summary>
        public Office2013StyleMessageBoxAdv(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool bShowHelpButton, CancelEventHandler helpButtonClickHandler, Image image, Size sizeImage)
            : this()
        {
            // MessageBoxAdv.detailsText is shared state, so details only appear when the caller
            // set it before this form was built.
            if (MessageBoxAdv.detailsText != string.Empty)
            {
                this.details = MessageBoxAdv.detailsText;
                messageBoxAdvDetailsContainer1.RichTextBox.Text = details;
                m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                m_details.ImageAlign = ContentAlignment.MiddleLeft;
                m_details.TextImageRelation = TextImageRelation.ImageBeforeText;

            }
            // The details pane starts collapsed; M_default_Click1 toggles it later.
            messageBoxAdvDetailsContainer1.ToggleVisibility(false);
            if (DpiAware.GetCurrentDpi() > 96)
                this.InitializeSizes();
            else
                panel1.Height = m_details.Height + (m_details.Height / 2);

            m_buttons = buttons;
            m_icon = icon;
            m_defaultButton = defaultButton;
            m_options = options;
            m_helpButtonClicked = helpButtonClickHandler;
            m_owner = owner;

            // OK. Set up the dialog
            m_text.Text = text;
            if (DpiAware.GetCurrentDpi() > 96)
                this.InitializeButtons();
            if (DpiAware.GetCurrentDpi() > 96)
                panel1.Height = GetPanelHeight();

            // Leaves 70 pixels of the configured maximum width for the image and paddings, so the
            // label wraps before the form reaches its maximum.
            m_text.MaximumSize = Size.Subtract(MessageBoxAdv.MaximumSize, new Size(70, 0));

            Text = caption;
            HelpButton = bShowHelpButton;
            CaptionAlign = MessageBoxAdv.CaptionAlign;
            DropShadow = MessageBoxAdv.DropShadow;
            CaptionBarHeight = 35;

            InitializeImage(image, sizeImage);
            InitializeButtons();
            ApplyFontSettings(buttons);
            InitializeOptions();
            InitializeSizes();
            if (DpiAware.GetCurrentDpi() > 96)
                InitializeSizes();
            else
                panel1.Height = m_details.Height + (m_details.Height / 2);
            ApplyFontSettings(buttons);
            // An explicit maximum size wins; otherwise a fixed-size box keeps its measured width
            // as its maximum, so only the height limit comes from MessageBoxAdv.
            if (MessageBoxAdv.isMaximumSizeChanged == true)
                this.MaximumSize = MessageBoxAdv.MaximumSize;
            else if (MessageBoxAdv.CanResize == false)
                this.MaximumSize = new Size(this.Size.Width, MessageBoxAdv.MaximumSize.Height);
        }

        /// <summary>
        /// Convenience overload with no custom image, so InitializeImage falls back to the system
        /// icon chosen by the icon argument; the details button gets its expand glyph even when no
        /// details text exists.
        /// </summary>
        public Office2013StyleMessageBoxAdv(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool bShowHelpButton, CancelEventHandler helpButtonClickHandler)
            : this(owner, text, caption, buttons, icon, defaultButton, options, bShowHelpButton, helpButtonClickHandler, null, Size.Empty)
        {
            m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
            m_details.ImageAlign = ContentAlignment.MiddleLeft;
            m_details.TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        #region CustomeButtons

        /// <summary>
        /// Custom-button constructor. It follows the same steps as the standard one, but builds
        /// ButtonExt controls from the given captions and sizes them with
        /// InitializeCustomButtonSizes.
        /// </summary>
        public Office2013StyleMessageBoxAdv(IWin32Window owner, string text, string caption, string[] buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool bShowHelpButton, CancelEventHandler helpButtonClickHandler, Image image, Size sizeImage,Office2013Theme theme)
            : this()
        {
            if (MessageBoxAdv.detailsText != string.Empty)
            {
                this.details = MessageBoxAdv.detailsText;
                messageBoxAdvDetailsContainer1.RichTextBox.Text = details;
                m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                m_details.ImageAlign = ContentAlignment.MiddleLeft;
                m_details.TextImageRelation = TextImageRelation.ImageBeforeText;

            }
            messageBoxAdvDetailsContainer1.ToggleVisibility(false);
            if (DpiAware.GetCurrentDpi() > 96)
                this.InitializeCustomButtonSizes();
            else
                panel1.Height = m_details.Height + (m_details.Height / 2);

            m_custombuttons = buttons;
            m_icon = icon;
            m_defaultButton = defaultButton;
            m_options = options;
            m_helpButtonClicked = helpButtonClickHandler;
            m_owner = owner;

            // OK. Set up the dialog
            m_text.Text = text;

            // At high DPI the buttons are created before panel1's height is taken from them, and
            // the flag stops the later call from adding a second set.
            if (DpiAware.GetCurrentDpi() > 96)
            {
                InitializeCustomButtons(m_custombuttons);
                canInitializeCustomButtons = false;
            }
            if (DpiAware.GetCurrentDpi() > 96)
                panel1.Height = GetPanelHeight();
            
            m_text.MaximumSize = Size.Subtract(MessageBoxAdv.MaximumSize, new Size(70, 0));
            Text = caption;
            HelpButton = bShowHelpButton;
            CaptionAlign = MessageBoxAdv.CaptionAlign;
            DropShadow = MessageBoxAdv.DropShadow;
            CaptionBarHeight = 35;
            // The theme must be set before InitializeCustomButtons on the normal path, because
            // that method picks the border color from it.
            this.Office2013Theme = theme;
            this.CaptionBarHeight = 35;
            this.Office2013Theme = theme;
            InitializeImage(image, sizeImage);

            if (canInitializeCustomButtons)
                InitializeCustomButtons(m_custombuttons);
            canInitializeCustomButtons = true;
            ApplyFontSettings(buttons);
            InitializeOptions();
            InitializeCustomButtonSizes();
            if (MessageBoxAdv.isMaximumSizeChanged == true)
                this.MaximumSize = MessageBoxAdv.MaximumSize;
            else if (MessageBoxAdv.CanResize == false)
                this.MaximumSize = new Size(this.Size.Width, MessageBoxAdv.MaximumSize.Height);
        }

        /// <summary>
        /// Press colors for a custom button; unlike the standard buttons, these handlers color the
        /// sender's own border rather than the shared field.
        /// </summary>
        private void CustomButtonsMouseDown(object sender, MouseEventArgs e)
        {
            (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#2b579a");
            (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        /// <summary>
        /// Restores the resting colors for the current theme; for a theme other than the three
        /// listed the button keeps its hover or press colors.
        /// </summary>
        private void CustomButtonsMouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#444444");
                (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#ababab");
                (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#ababab");
                (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }
        private void CustomButtonsMouseEnter(object sender, EventArgs e)
        {
            (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#2b579a");
            (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Each table is built only if it is still null, so repeated calls leave the existing
        /// tables in place.
        /// </summary>
        private static void Initialize()
        {
            if (s_buttons == null)
            {
                s_buttons = new DialogResult[][]  {
                /*OK*/				new DialogResult[] {DialogResult.OK},
                /*OKCancel*/		new DialogResult[] {DialogResult.OK, DialogResult.Cancel},
                /*AbortRetryIgnore*/new DialogResult[] {DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore},
                /*YesNoCancel*/		new DialogResult[] {DialogResult.Yes, DialogResult.No, DialogResult.Cancel},
                /*YesNo*/			new DialogResult[] {DialogResult.Yes, DialogResult.No},
                /*RetryCancel*/		new DialogResult[] {DialogResult.Retry, DialogResult.Cancel}};

            }

            if (s_buttonNames == null)
            {
                // Entry 0 stands for DialogResult.None and has no button, so GetButton must never
                // be called with None.
                s_buttonNames = new string[8]{
                /*Not Used*/		null,
                /*OK*/				"m_ok",
                /*Cancel*/			"m_cancel",
                /*Abort*/			"m_abort",
                /*Retry*/			"m_retry",
                /*Ignore*/			"m_ignore",
                /*Yes*/				"m_yes",
                /*No*/				"m_no",                                                
            };
            }

            if (s_buttonLocIDs == null)
            {

                s_buttonLocIDs = new SystemLocStrings[8] {
                /*Not Used*/		SystemLocStrings.Close,
                /*OK*/				SystemLocStrings.OK,
                /*Cancel*/			SystemLocStrings.Cancel,
                /*Abort*/			SystemLocStrings.Abort,
                /*Retry*/			SystemLocStrings.Retry,
                /*Ignore*/			SystemLocStrings.Ignore,
                /*Yes*/				SystemLocStrings.Yes,
                /*No*/				SystemLocStrings.No,                                  
                              };
            }
        }
        /// <summary>
        /// Creates one ButtonExt per caption and places it after the details and spacer buttons.
        /// The first custom button gets child index 1 with no details, or index 3 with details, and
        /// the resizable spacer is then moved to index 1, which puts the first custom button at
        /// index 4. Btn_Click relies on this order when it subtracts 3, 2 or 0.
        /// </summary>
        private void InitializeCustomButtons(string[] m_customBtnCollection)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = Color.FromArgb(171, 171, 171);
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = Color.FromArgb(171, 171, 171);
            }
            int count = 0;
            if (MessageBoxAdv.detailsText != string.Empty)
            {
                if (MessageBoxAdv.CanResize)
                {

                    detailButtonSpace.Width = 0;
                    m_buttonsPanel.Controls.Add(detailButtonSpace);
                }
            }
            // The details button and its spacer take the first two tab and child positions, so
            // custom buttons start at 3.
            if (details != null && details != string.Empty)
            {
                string dtext = Localization.SR.GetString("Info");
                // The localized caption replaces the designer text only when a translation other
                // than the key itself came back.
                if (dtext != null && dtext != "Info")
                    m_details.Text = Localization.SR.GetString("Info");
                ++count;
                ++count;
            }
            foreach (string btn in m_customBtnCollection)
            {
                ButtonExt btnExt = new ButtonExt();
                btnExt.Text = btn;
                btnExt.AutoSize = true;

                btnExt.CustomButton = true;
                btnExt.Appearance = ButtonAppearance.Metro;
                btnExt.IsBackStageButton = false;
                btnExt.Margin = new Padding(5, 5, 5, 8);
                btnExt.Name = btn;
                // The leading ampersand makes the first character the access key; the paint
                // handler and ApplyFontSettings match buttons by this "&" plus caption form.
                btnExt.Text = "&" + btn;
                btnExt.UseVisualStyle = true;

                btnExt.MouseEnter += new EventHandler(CustomButtonsMouseEnter);
                btnExt.MouseLeave += new EventHandler(CustomButtonsMouseLeave);
                btnExt.MouseDown += new MouseEventHandler(CustomButtonsMouseDown);
                btnExt.Visible = true;
                btnExt.Paint += CustomButtons_Paint;
                btnExt.MetroColor = CustomButtonsBackColor;
                btnExt.ForeColor = CustomButtonsForeColor;
                // The count doubles as tab index and child index, so tab order follows visual
                // order.
                btnExt.TabIndex = ++count;

                btnExt.Click += new EventHandler(this.Btn_Click);
                m_buttonsPanel.Controls.Add(btnExt);
                CustomBtnCollection.Add(btnExt);
                m_buttonsPanel.Controls.SetChildIndex(btnExt, count);

            }

            if (MessageBoxAdv.detailsText != string.Empty)
            {
                if (MessageBoxAdv.CanResize)
                {
                    m_buttonsPanel.Controls.SetChildIndex(detailButtonSpace, 1);
                }
            }
            // Without a control box there is no close button, and PreFilterMessage ignores Escape
            // because it requires ControlBox.
            ControlBox = false;

        }
        /// <summary>
        /// Draws a one-pixel frame 2 pixels narrower and 1 pixel shorter than the reference size,
        /// so a 75x23 button gets a 73x22 rectangle from the origin. Above 96 DPI the reference is
        /// the painted button's own display area; otherwise it is the details button's bounds, or
        /// the bounds of the last custom button matched in panel order.
        /// </summary>
        private void CustomButtons_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = Rectangle.Empty;
            if (MessageBoxAdv.detailsText != string.Empty)
            {
                DispRectangle = m_details.Bounds;
            }
            else
            {
                foreach (var ctrl in m_buttonsPanel.Controls)
                {
                    foreach (string customButton in m_custombuttons)
                    {
                        if ((ctrl as ButtonAdv).Text == "&" + customButton && (ctrl as ButtonAdv) is ButtonExt && (ctrl as ButtonExt).CustomButton)
                        {
                            DispRectangle = (ctrl as ButtonAdv).Bounds;
                        }
                    }
                }
            }
            Rectangle rect = Rectangle.Empty;
            if (DpiAware.GetCurrentDpi() > 96)
            {
                Rectangle DispRectanglesd = (sender as ButtonExt).DisplayRectangle;
                rect = new Rectangle(0, 0, DispRectanglesd.Width - 2, DispRectanglesd.Height - 1);
            }
            else
            {
                rect = new Rectangle(0, 0, DispRectangle.Width - 2, DispRectangle.Height - 1);
            }
            e.Graphics.DrawRectangle(p, rect);

        }

        /// <summary>
        /// Reapplies the two custom color fields to every custom button, so changes to those fields
        /// after construction take effect.
        /// </summary>
        internal void updateCustomButtonColor()
        {
            foreach (ButtonAdv btnAdv in CustomBtnCollection)
            {
                btnAdv.MetroColor = CustomButtonsBackColor;
                btnAdv.ForeColor = CustomButtonsForeColor;
            }
        }

        /// <summary>
        /// With details the first custom button sits at child index 4 (resizable) or 3 (fixed), and
        /// without details at index 1, so subtracting 3, 2 or 0 gives 1 for the first custom
        /// button. The handler then unhooks itself from every button so later clicks during closing
        /// cannot change the index.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            ClickedIndex = details != null ?
                (CustomBtnCollection != null &&
                CustomBtnCollection.Count > 0 && MessageBoxAdv.CanResize) ?
                m_buttonsPanel.Controls.IndexOf((sender as ButtonAdv)) - 3 :
                m_buttonsPanel.Controls.IndexOf((sender as ButtonAdv)) - 2 :
                m_buttonsPanel.Controls.IndexOf((sender as ButtonAdv));
            for (int ctrlIntIndex = 0; ctrlIntIndex < m_buttonsPanel.Controls.Count; ctrlIntIndex++)
                if (m_buttonsPanel.Controls[ctrlIntIndex] is ButtonAdv)
                    (m_buttonsPanel.Controls[ctrlIntIndex] as ButtonAdv).Click -= new EventHandler(Btn_Click);
            Close();
        }
        /// <summary>
        /// Shows the standard buttons for m_buttons in table order after the details and spacer
        /// slots, localizes their captions, and makes the button chosen by m_defaultButton the
        /// AcceptButton. For YesNoCancel with Button2 and no details, Yes, No and Cancel get child
        /// indexes 1, 2 and 3, and No becomes the AcceptButton.
        /// </summary>
        private void InitializeButtons()
        {
            if (MessageBoxAdv.detailsText != string.Empty)
            {
                if (MessageBoxAdv.CanResize)
                {
                    detailButtonSpace.Width = 0;
                    m_buttonsPanel.Controls.Add(detailButtonSpace);
                }
            }
            DialogResult[] buttonsAdv = GetButtons();
            int nextControlIndex = 0;
            if (details != null)
            {
                string dtext = Localization.SR.GetString("Info");
                if (dtext != null && dtext != "Info")
                    m_details.Text = Localization.SR.GetString("Info");
                nextControlIndex += 2;
            }
            foreach (DialogResult btn in buttonsAdv)
            {
                ButtonAdv b = GetButton(btn);
                // The DialogResult name, such as "Yes", is the localization key; an empty or null
                // lookup keeps the designer caption.
                string text = Localization.SR.GetString(btn.ToString());
                if (!string.IsNullOrEmpty(text))
                    b.Text = text;
                b.TabIndex = ++nextControlIndex;
                m_buttonsPanel.Controls.SetChildIndex(b, nextControlIndex);
                b.Visible = true;
                // At high DPI every button is widened to the widest of the set (at least the
                // details button's width) or its measured width, whichever is larger, so all
                // buttons share one width.
                if (DpiAware.GetCurrentDpi() > 96)
                    b.Width = Math.Max(GetMaximumWidth(buttonsAdv, m_details.Width), MessageBoxAdv.GetButtonWidth(b, this.CreateGraphics()));
            }

            // Set the default button if specified
            int defaultButton = -1;
            switch (m_defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    defaultButton = 0;
                    break;
                case MessageBoxDefaultButton.Button2:
                    defaultButton = 1;
                    break;
                case MessageBoxDefaultButton.Button3:
                    defaultButton = 2;
                    break;
            }
            if (MessageBoxAdv.detailsText != string.Empty)
            {
                if (MessageBoxAdv.CanResize)
                {
                    m_buttonsPanel.Controls.SetChildIndex(detailButtonSpace, 1);
                }
            }
            // A default button beyond the set (Button3 in a two-button set) leaves AcceptButton
            // unset. When details exist, focus goes to the details button instead of the default
            // button.
            if (defaultButton >= 0 && defaultButton < buttonsAdv.Length)
            {
                ButtonAdv newDefaultButton = GetButton(buttonsAdv[defaultButton]);
                AcceptButton = newDefaultButton;
                if (details != null)
                    m_details.Select();
                else
                    newDefaultButton.Select();
            }

            // Sets without a cancel meaning (AbortRetryIgnore, YesNo) lose the close box, which
            // also disables the Escape handling in PreFilterMessage.
            ControlBox = IsCancelable;
        }

        /// <summary>
        /// Indexes the static table by the integer value of m_buttons, so m_buttons must be one of
        /// the six values it covers.
        /// </summary>
        private DialogResult[] GetButtons()
        {
            return s_buttons[(int)m_buttons];
        }

        /// <summary>
        /// A caller image is shown at sizeImage, or at its own size when sizeImage is empty, and
        /// only beeps; without one the system icon and its matching sound are used. The sound plays
        /// once, here, during construction.
        /// </summary>
        private void InitializeImage(Image image, Size sizeImage)
        {
            SystemSound s = SystemSounds.Beep;

            if (image == null) s = InitializeSysIcon();
            else
            {
                m_image.Size = sizeImage.IsEmpty ? image.Size : sizeImage;
                m_image.Image = image;
                m_image.Visible = true;
            }

            s.Play();
        }

        /// <summary>
        /// Error and Stop share Hand's value, Warning shares Exclamation's and Information shares
        /// Asterisk's, so these four cases cover all named icons; None shows no image and returns
        /// the plain beep. The shared system icon is cloned, turned into a bitmap and the clone
        /// disposed.
        /// </summary>
        private SystemSound InitializeSysIcon()
        {
            Icon iconSys = null;
            SystemSound s;
            switch (m_icon)
            {
                case MessageBoxIcon.Hand:
                    iconSys = SystemIcons.Hand;
                    s = SystemSounds.Hand;
                    break;
                case MessageBoxIcon.Question:
                    iconSys = SystemIcons.Question;
                    s = SystemSounds.Question;
                    break;
                case MessageBoxIcon.Exclamation:
                    iconSys = SystemIcons.Exclamation;
                    s = SystemSounds.Exclamation;
                    break;
                case MessageBoxIcon.Asterisk:
                    iconSys = SystemIcons.Asterisk;
                    s = SystemSounds.Asterisk;
                    break;
                default:
                    s = SystemSounds.Beep;
                    break;
            }

            if (iconSys != null)
            {
                iconSys = (Icon)iconSys.Clone();
                m_image.Size = iconSys.Size;
                m_image.Image = iconSys.ToBitmap();
                m_image.Visible = true;
                iconSys.Dispose();
            }
            return s;
        }

        /// <summary>
        /// RtlReading mirrors both text direction and layout; RightAlign only right-aligns the
        /// message text.
        /// </summary>
        private void InitializeOptions()
        {
            if ((m_options & MessageBoxOptions.RtlReading) != 0)
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
            if ((m_options & MessageBoxOptions.RightAlign) != 0)
                m_text.TextAlign = ContentAlignment.MiddleRight;
        }

        /// <summary>
        /// Same sizing pass as InitializeSizes, but the buttons' width comes from
        /// GetCustomButtonsWidth; the steps and worked numbers described there apply here
        /// unchanged.
        /// </summary>
        private void InitializeCustomButtonSizes()
        {
            int validationValue = 0;
            // The difference between outer bounds and client area is the border and caption size,
            // added back when checking against the screen.
            Size margin = Size.Subtract(Bounds.Size, ClientSize);
            Screen scr = m_owner != null && m_owner.Handle != IntPtr.Zero ? Screen.FromHandle(m_owner.Handle) : Screen.PrimaryScreen;
            Size maxDlg = scr.WorkingArea.Size;

            Size textSize = m_text.GetPreferredSize(Size.Empty);

            if (TextRenderer.MeasureText(Text, CaptionFont).Width > textSize.Width)
                textSize.Width = TextRenderer.MeasureText(Text, CaptionFont).Width + 25;

            int maxTextWidth = maxDlg.Width - margin.Width - c_nHorzPad * 2;
            if (IsImageShown) maxTextWidth -= c_nHorzPad + m_image.Width;

            float k = (float)maxTextWidth / textSize.Height;
            float h = Math.Max((float)Math.Sqrt((double)textSize.Height * textSize.Width / k + validationValue), (float)textSize.Height);
            if (IsImageShown) h = Math.Max(h, (float)m_image.Height);

            textSize = new Size((int)Math.Round(k * h + validationValue), (int)Math.Round(h));

            textSize = m_text.GetPreferredSize(textSize);


            if (TextRenderer.MeasureText(Text, CaptionFont).Width > textSize.Width + validationValue)
                textSize.Width = TextRenderer.MeasureText(Text, CaptionFont).Width + 25;

            if (IsImageShown) textSize.Height = Math.Max(textSize.Height, m_image.Height);

            Size tempClientSize = GetClientSize(textSize);
            int btnsWidth = GetCustomButtonsWidth();

            if (btnsWidth > tempClientSize.Width + validationValue)
            {
                float w = (float)textSize.Width;
                float oldHeight = textSize.Height;
                textSize.Width = btnsWidth - (tempClientSize.Width - textSize.Width);
                h = Math.Max(w * oldHeight / textSize.Width, (float)textSize.Height);
                if (IsImageShown) h = Math.Max(h, (float)m_image.Height);
                textSize.Height = (int)Math.Round(h);

                tempClientSize = GetClientSize(textSize);
            }
            else
                SetButonsPadding(tempClientSize, btnsWidth);

            Size size = Size.Add(tempClientSize, margin);
            Size diff = Size.Subtract(maxDlg, size);

            if (diff.Width > 0) diff.Width = 0;
            if (diff.Height > 0) diff.Height = 0;


            if (!diff.IsEmpty)
            {
                tempClientSize = Size.Add(tempClientSize, diff);
                textSize = Size.Add(textSize, diff);

                if (btnsWidth < tempClientSize.Width + validationValue) SetButonsPadding(tempClientSize, btnsWidth);
            }

            ClientSize = tempClientSize;
            m_text.ClientSize = textSize;
        }

        /// <summary>
        /// Sizes the form for the standard buttons. It first picks a text box of the same area as
        /// the single-line text with width-to-height ratio k, where k is the widest usable text
        /// width over one line's height, and never lets it get shorter than one line. Then it
        /// widens the text if the buttons need more room, and finally shrinks the result to fit the
        /// screen's working area.
        /// </summary>
        private void InitializeSizes()
        {
            int validationValue = 0;
            Size margin = Size.Subtract(Bounds.Size, ClientSize);
            Screen scr = m_owner != null && m_owner.Handle != IntPtr.Zero ? Screen.FromHandle(m_owner.Handle) : Screen.PrimaryScreen;
            Size maxDlg = scr.WorkingArea.Size;

            Size textSize = m_text.GetPreferredSize(Size.Empty);

            // A caption wider than the message widens the text area to the caption width plus 25
            // pixels, so the caption is not clipped.
            if (TextRenderer.MeasureText(Text, CaptionFont).Width > textSize.Width)
                textSize.Width = TextRenderer.MeasureText(Text, CaptionFont).Width + 25;

            int maxTextWidth = maxDlg.Width - margin.Width - c_nHorzPad * 2;
            if (IsImageShown) maxTextWidth -= c_nHorzPad + m_image.Width;

            // With a 1920-pixel working area, a 16-pixel margin and no image, maxTextWidth is 1920
            // - 16 - 20 = 1884; for 1000x20 text k is 94.2, sqrt(20 * 1000 / 94.2) is about 14.6,
            // so h becomes the 20-pixel floor and the proposed size is 1884x20.
            float k = (float)maxTextWidth / textSize.Height;
            float h = Math.Max((float)Math.Sqrt((double)textSize.Height * textSize.Width / k + validationValue), (float)textSize.Height);
            if (IsImageShown) h = Math.Max(h, (float)m_image.Height);

            textSize = new Size((int)Math.Round(k * h + validationValue), (int)Math.Round(h));

            // The label's own preferred size for the proposed box decides the final wrapping,
            // within the MaximumSize set in the constructor.
            textSize = m_text.GetPreferredSize(textSize);


            if (TextRenderer.MeasureText(Text, CaptionFont).Width > textSize.Width + validationValue)
                textSize.Width = TextRenderer.MeasureText(Text, CaptionFont).Width + 25;

            if (IsImageShown) textSize.Height = Math.Max(textSize.Height, m_image.Height);

            Size tempClientSize = GetClientSize(textSize);
            int btnsWidth = GetButtonsWidth();

            // When the buttons are wider than the text area, the text is widened until the client
            // width equals the buttons' width, and its height is rescaled to keep the area but
            // never drops below its current height. Otherwise the buttons are padded inside the
            // wider client area.
            if (btnsWidth > tempClientSize.Width + validationValue)
            {
                float w = (float)textSize.Width;
                float oldHeight = textSize.Height;
                textSize.Width = btnsWidth - (tempClientSize.Width - textSize.Width);
                h = Math.Max(w * oldHeight / textSize.Width, (float)textSize.Height);
                if (IsImageShown) h = Math.Max(h, (float)m_image.Height);
                textSize.Height = (int)Math.Round(h);

                tempClientSize = GetClientSize(textSize);
            }
            else
                SetButonsPadding(tempClientSize, btnsWidth);

            Size size = Size.Add(tempClientSize, margin);
            // Only overflow is kept: positive slack is zeroed, so a 1200-pixel form on a
            // 1080-pixel working area shrinks both client and text by 120 pixels, and a form that
            // fits is left alone.
            Size diff = Size.Subtract(maxDlg, size);

            if (diff.Width > 0) diff.Width = 0;
            if (diff.Height > 0) diff.Height = 0;


            if (!diff.IsEmpty)
            {
                tempClientSize = Size.Add(tempClientSize, diff);
                textSize = Size.Add(textSize, diff);

                // After shrinking, the buttons may now fit, so their padding is recomputed for the
                // smaller client width.
                if (btnsWidth < tempClientSize.Width + validationValue) SetButonsPadding(tempClientSize, btnsWidth);
            }

            ClientSize = tempClientSize;
            m_text.ClientSize = textSize;
        }

        /// <summary>
        /// True once InitializeImage or InitializeSysIcon has assigned a picture; every width and
        /// height step that reserves room for the image uses this test.
        /// </summary>
        private bool IsImageShown
        {
            get { return m_image.Image != null; }
        }

        /// <summary>
        /// Font pass for custom buttons. ButtonFont is applied only to ButtonExt controls whose
        /// text matches "&amp;" plus a caption, and btnHeight is taken from the last match. If
        /// nothing matches, btnHeight keeps its earlier value, which starts at zero, and panel1
        /// becomes that value plus 11.
        /// </summary>
        private void ApplyFontSettings(string[] buttons)
        {
            if (MessageBoxAdv.CaptionFont != null)
                CaptionFont = MessageBoxAdv.CaptionFont;
            if (MessageBoxAdv.DetailsFont != null)
                messageBoxAdvDetailsContainer1.RichTextBox.Font = MessageBoxAdv.DetailsFont;
            if (MessageBoxAdv.ButtonFont != null)
            {
                foreach (var ctrl in m_buttonsPanel.Controls)
                {
                    foreach (string customButton in buttons)
                    {
                        if (ctrl is ButtonExt && (ctrl as ButtonAdv).Text == "&" + customButton && (ctrl as ButtonExt).CustomButton)
                        {
                            (ctrl as ButtonAdv).Font = MessageBoxAdv.ButtonFont;
                            btnHeight = (ctrl as ButtonAdv).Height;
                        }
                    }
                }
                if (MessageBoxAdv.detailsText != string.Empty)
                    m_details.Font = MessageBoxAdv.ButtonFont;
                panel1.Height = btnHeight + 11;


            }
            if (MessageBoxAdv.MessageFont != null)
                m_text.Font = MessageBoxAdv.MessageFont;
        }

        /// <summary>
        /// Only a resizable box re-lays out on resize. Without details, the left padding equals the
        /// client width minus the buttons' width, which pins the buttons to the right edge. With
        /// details, panel1 tracks the form height while the pane is open, and the spacer fills the
        /// gap between the details button and the rest.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (MessageBoxAdv.CanResize)
            {
                if (MessageBoxAdv.detailsText == string.Empty)
                {
                    m_buttonsPanel.Padding = new Padding(CustomBtnCollection != null && CustomBtnCollection.Count > 0 ? ClientSize.Width - GetCustomButtonsWidth() : ClientSize.Width - GetButtonsWidth(), 0, 10, 0);
                }
                else if (MessageBoxAdv.detailsText != string.Empty)
                {
                    if (messageBoxAdvDetailsContainer1.Visible)
                        panel1.Height = this.Height - panel2.Height;
                    detailButtonSpace.BackColor = ColorTable.FormBackground;
                    detailButtonSpace.Width = CustomBtnCollection != null && CustomBtnCollection.Count > 0 ? ClientSize.Width - GetCustomButtonsWidth() -
                                                                    detailButtonSpace.Margin.Horizontal : ClientSize.Width - GetButtonsWidth() - detailButtonSpace.Margin.Horizontal;
                }
            }

            base.OnResize(e);
        }

        /// <summary>
        /// Font pass for standard buttons. ButtonFont goes to every ButtonAdv except the spacer,
        /// which is flagged as an option button. The height of a button from the current set then
        /// sets panel1 to that height plus 11, covering each of the six MessageBoxButtons values.
        /// </summary>
        private void ApplyFontSettings(MessageBoxButtons buttons)
        {
            if (MessageBoxAdv.CaptionFont != null)
                CaptionFont = MessageBoxAdv.CaptionFont;
            if (MessageBoxAdv.DetailsFont != null)
                messageBoxAdvDetailsContainer1.RichTextBox.Font = MessageBoxAdv.DetailsFont;
            if (MessageBoxAdv.ButtonFont != null)
            {

                foreach (Control ctrl in m_buttonsPanel.Controls)
                {
                    ButtonAdv button = ctrl as ButtonAdv;
                    if (button != null && !button.MessageBoxAdvOptionButton)
                        button.Font = MessageBoxAdv.ButtonFont;

                }
                switch (buttons)
                {
                    case MessageBoxButtons.OK:
                        btnHeight = m_ok.Height;
                        break;
                    case MessageBoxButtons.OKCancel:
                        btnHeight = m_ok.Height;
                        break;
                    case MessageBoxButtons.AbortRetryIgnore:
                        btnHeight = m_retry.Height;
                        break;
                    case MessageBoxButtons.RetryCancel:
                        btnHeight = m_retry.Height;
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        btnHeight = m_yes.Height;
                        break;
                    case MessageBoxButtons.YesNo:
                        btnHeight = m_yes.Height;
                        break;
                }
                panel1.Height = btnHeight + 11;
            }
            if (MessageBoxAdv.MessageFont != null)
                m_text.Font = MessageBoxAdv.MessageFont;
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Finds the designer button by its control name through the s_buttonNames table; None (0)
        /// maps to a null key, and the result is null if no control has that name.
        /// </summary>
        private ButtonAdv GetButton(DialogResult btn)
        {
            return
                (ButtonAdv)m_buttonsPanel.Controls[s_buttonNames[(int)btn]];
        }

        /// <summary>
        /// Centres the buttons with half the spare width, so a 300-pixel client and 180 pixels of
        /// buttons give a 60-pixel pad. With details, the spacer button is widened by all of the
        /// spare width instead, pushing the details button and the rest apart. On the left-to-right
        /// resizable path, the left pad is measured against the form's current ClientSize.
        /// </summary>
        private void SetButonsPadding(Size clientSize, int btnsWidth)
        {
            int offset = (clientSize.Width - btnsWidth) / 2;
            Padding pad = m_buttonsPanel.Padding;
            if (this.RightToLeft == RightToLeft.Yes)
            {
                if (MessageBoxAdv.ButtonFont == null)
                {
                    if (details == null)
                    {
                        pad.Right = offset;
                    }
                    else
                    {
                        {
                            m_spaceBtn.Width = m_spaceBtn.Width + (clientSize.Width - btnsWidth);
                            btnsWidth = btnsWidth + (clientSize.Width - btnsWidth);
                        }
                    }
                }
                else
                {
                    if (details == null)
                    {
                        pad.Right = offset;
                    }
                    else
                    {
                        m_spaceBtn.Width = m_spaceBtn.Width + (clientSize.Width - btnsWidth);
                        btnsWidth = btnsWidth + (clientSize.Width - btnsWidth);
                    }
                }

            }
            else
            {
                if (MessageBoxAdv.ButtonFont == null)
                {
                    if (details == null)
                    {
                        pad.Left = MessageBoxAdv.CanResize ? ClientSize.Width - GetButtonsWidth() : offset;

                    }
                    else
                    {
                        m_spaceBtn.Width = m_spaceBtn.Width + (clientSize.Width - btnsWidth);
                        btnsWidth = btnsWidth + (clientSize.Width - btnsWidth);
                    }
                }
                else
                {
                    if (details == null)
                    {
                        pad.Left = MessageBoxAdv.CanResize ? ClientSize.Width - GetButtonsWidth() : offset;
                    }
                    else
                    {
                        {
                            m_spaceBtn.Width = m_spaceBtn.Width + (clientSize.Width - btnsWidth);
                            btnsWidth = btnsWidth + (clientSize.Width - btnsWidth);
                        }
                    }
                }

            }
            // Padding is a struct, so the changed copy only takes effect when it is assigned back
            // to the panel.
            m_buttonsPanel.Padding = pad;
        }

        /// <summary>
        /// Width is the text plus 10 on each side, plus the image with 10 on each side when shown;
        /// height is the text plus 10 above, 5 of gap, panel1 and 10 below. Text of 200x40, a
        /// 32-pixel image and a 34-pixel panel1 give 272x99.
        /// </summary>
        private Size GetClientSize(Size textSize)
        {
            Size tempClientSize = new Size();
            tempClientSize.Width = c_nHorzPad + textSize.Width + c_nHorzPad;
            if (IsImageShown) tempClientSize.Width += c_nHorzPad + m_image.Width + c_nHorzPad;
            tempClientSize.Height = details == null || details != string.Empty ? c_nVertPad + textSize.Height + 5 + panel1.Height + c_nVertPad : c_nVertPad + textSize.Height + 5 + panel1.Height + c_nVertPad;
            return tempClientSize;
        }

        /// <summary>
        /// Starts at 10 and adds each custom button's width plus horizontal margin, plus the
        /// details and spacer buttons when details exist; it also shows or hides those two buttons
        /// as a side effect. Two 75-pixel buttons with 5-pixel margins give 10 + 85 + 85 = 180.
        /// </summary>
        private int GetCustomButtonsWidth()
        {
            int width = c_nHorzPad;
            if (details != null)
            {
                m_details.Visible = true;
                m_spaceBtn.Visible = true;
                width += m_details.Width + m_details.Margin.Horizontal + m_spaceBtn.Width + m_spaceBtn.Margin.Horizontal;
            }
            else
            {
                m_details.Visible = false;
                m_spaceBtn.Visible = false;
            }
            foreach (ButtonAdv btn in CustomBtnCollection)
            {
                width += btn.Width + btn.Margin.Horizontal;
            }

            return width;

        }

        /// <summary>
        /// Same total as GetCustomButtonsWidth but over the standard set from GetButtons, including
        /// the same side effect on the details and spacer buttons' visibility.
        /// </summary>
        private int GetButtonsWidth()
        {
            int width = c_nHorzPad;
            if (details != null)
            {
                m_details.Visible = true;
                m_spaceBtn.Visible = true;
                width += m_details.Width + m_details.Margin.Horizontal + m_spaceBtn.Width + m_spaceBtn.Margin.Horizontal;
            }
            else
            {
                m_details.Visible = false;
                m_spaceBtn.Visible = false;
            }

            DialogResult[] buttonsAdv = GetButtons();
            foreach (DialogResult dlgResult in buttonsAdv)
            {
                ButtonAdv btn = GetButton(dlgResult);
                width += btn.Width + btn.Margin.Horizontal;
            }
            return width;
        }

        /// <summary>
        /// Maps the DialogResult through s_buttonLocIDs and asks the native helper for the string;
        /// any exception is swallowed and null returned.
        /// </summary>
        private string GetLocString(DialogResult btn)
        {
            string retStr = null;

            SystemLocStrings str = s_buttonLocIDs[(int)btn];
            try
            {
                retStr = NativeMethods.MB_GetString((int)str);
            }
            catch
            {
            }
            return retStr;
        }

        /// <summary>
        /// False only for AbortRetryIgnore and YesNo; every other set accepts Cancel as a way to
        /// close.
        /// </summary>
        private bool IsCancelable
        {
            get
            {
                bool cancel = true;
                switch (m_buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.YesNo:
                        cancel = false;
                        break;
                }
                return cancel;
            }
        }

        #endregion

        #region WindowsProcedure

        /// <summary>
        /// When the system setting to snap the pointer to the default button is on, the move is
        /// posted with BeginInvoke so it runs after the handle is created and the form is laid out.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            //Include support for Snap to Default
            if (SystemInformation.IsSnapToDefaultEnabled)
                BeginInvoke(new MethodInvoker(SnapToDefault));
        }

        /// <summary>
        /// Moves the pointer to the centre of the AcceptButton, converted to screen coordinates;
        /// nothing happens when no default button was set.
        /// </summary>
        private void SnapToDefault()
        {
            Control buttonAdv = AcceptButton as Control;
            if (buttonAdv == null)
                return;
            Point position = new Point(buttonAdv.Width / 2, buttonAdv.Height / 2);
            Cursor.Position = buttonAdv.PointToScreen(position);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Closing is cancelled unless DialogResult is one of the shown set's results, or is Cancel
        /// on a cancelable set. For YesNo a Cancel result keeps the dialog open, while for OKCancel
        /// Cancel is in the set and the dialog closes.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            bool correctDR = true;
            foreach (DialogResult dr in GetButtons())
            {
                if (dr == DialogResult)
                {
                    correctDR = false;
                    break;
                }
            }

            e.Cancel = correctDR && (!IsCancelable || DialogResult != DialogResult.Cancel);

        }

        /// <summary>
        /// The caller's handler receives the same event args, so it can set Cancel after the base
        /// class has run.
        /// </summary>
        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);
            if (m_helpButtonClicked != null)
                m_helpButtonClicked(this, e);
        }

        #endregion

        #region Public Property

        /// <summary>
        /// Backed by an instance field, so each dialog has its own theme; the theme only affects
        /// colors chosen in the mouse-leave, details-click and custom-button handlers.
        /// </summary>
        public Office2013Theme Office2013Theme
        {
            get { return s_office2013theme; }
            set { s_office2013theme = value; }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Matches only an Escape key-down with no modifier keys, because OR-ing any modifier bit
        /// into the key code no longer equals Escape. It acts only while the close box is shown,
        /// and only for this window or its children. An OK-only box then gets OK and every other
        /// set gets Cancel. It returns false, so the key is still dispatched normally.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (IsHandleCreated && m.Msg == NativeMethods.WM_KEYDOWN && ((int)m.WParam | (int)ModifierKeys) == (int)Keys.Escape && ControlBox)
            {
                if (Handle == m.HWnd || NativeMethods.IsChild(Handle, m.HWnd))
                {
                    DialogResult = m_buttons == MessageBoxButtons.OK ? DialogResult.OK : DialogResult.Cancel;
                }
            }
            return false;
        }

        /// <summary>
        /// Disposes the designer's component container before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion      

        #region Macros

        /// <summary>
        /// The integer value of each member is what GetLocString passes to the native string
        /// lookup, so reordering or inserting members changes which string is fetched.
        /// </summary>
        enum SystemLocStrings
        {
            OK,
            Cancel,
            Abort,
            Retry,
            Ignore,
            Yes,
            No,
            Close,
            Help,
            TryAgain,
            Continue
        }

        #endregion

        #region Windows Form Designer generated code

        private Panel panel1;
        /// <summary>
        /// Holds the rich-text details; its visibility is switched by ToggleVisibility from the
        /// constructors and M_default_Click1.
        /// </summary>
        internal MessageBoxAdvDetailsContainer messageBoxAdvDetailsContainer1;
        private Panel panel2;
        internal FlowLayoutPanel m_contentPanel;
        private PictureBox m_image;
        /// <summary>
        /// Child order matters here: the details button is index 0 and the spacer button index 1,
        /// and the index arithmetic in InitializeButtons, InitializeCustomButtons and Btn_Click
        /// depends on that.
        /// </summary>
        internal FlowLayoutPanel m_buttonsPanel;
        /// <summary>
        /// Named "m_default" in the designer, so GetButton never finds it by name; it is reached
        /// only through this field.
        /// </summary>
        internal ButtonAdv m_details;
        internal ButtonAdv m_spaceBtn;
        private IContainer components = null;

        /// <summary>
        /// Creates every standard button hidden and named to match s_buttonNames, adds them to the
        /// non-wrapping buttons panel in a fixed child order with the details and spacer buttons
        /// first, docks panel1 at the bottom and panel2 with the message and image to fill the
        /// form, and wires the hover, press and paint handlers that share bordercolor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_details = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_spaceBtn = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_ok = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_yes = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_abort = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_retry = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_ignore = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_no = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_cancel = new Lanvaria.Windows.Forms.ButtonAdv();
            this.m_buttonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.messageBoxAdvDetailsContainer1 = new Lanvaria.Windows.Forms.MessageBoxAdvDetailsContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_contentPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_image = new System.Windows.Forms.PictureBox();
            this.m_text = new System.Windows.Forms.Label();
            this.m_buttonsPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.m_contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_image)).BeginInit();
            this.SuspendLayout();
            // 
            // m_details
            // 
            this.m_details.AutoSize = true;
            this.m_details.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_details.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_details.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_details.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_details.ForeColor = System.Drawing.Color.White;
            this.m_details.IsBackStageButton = false;
            this.m_details.Location = new System.Drawing.Point(5, 5);
            this.m_details.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_details.Name = "m_default";
            this.m_details.Size = new System.Drawing.Size(75, 23);
            this.m_details.TabIndex = 0;
            this.m_details.Visible = false;
            this.m_details.Text = "&Details";
            this.m_details.MouseEnter += new System.EventHandler(this.m_details_MouseEnter);
            this.m_details.MouseLeave += new System.EventHandler(this.m_details_MouseLeave);
            this.m_details.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_details_MouseDown);
            this.m_details.Paint += new System.Windows.Forms.PaintEventHandler(this.m_details_Paint);
            this.m_details.UseVisualStyle = true;
            this.m_details.Click += new System.EventHandler(this.M_default_Click1);
            // 
            // m_spaceBtn
            // 
            this.m_spaceBtn.AutoSize = true;
            this.m_spaceBtn.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_spaceBtn.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_spaceBtn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_spaceBtn.MessageBoxAdvOptionButton = true;
            this.m_spaceBtn.ForeColor = System.Drawing.Color.White;
            this.m_spaceBtn.IsBackStageButton = false;
            this.m_spaceBtn.Location = new System.Drawing.Point(5, 5);
            this.m_spaceBtn.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_spaceBtn.Name = "m_space";
            this.m_spaceBtn.Size = new System.Drawing.Size(75, 23);
            this.m_spaceBtn.TabStop = false;
            this.m_spaceBtn.TabIndex = 1;
            this.m_spaceBtn.Text = "";
            this.m_spaceBtn.Visible = false;
            this.m_spaceBtn.UseVisualStyle = true;
            this.m_spaceBtn.KeepFocusRectangle = false;
            // 
            // m_ok
            // 
            this.m_ok.AutoSize = true;
            this.m_ok.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_ok.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.IsBackStageButton = false;
            this.m_ok.Location = new System.Drawing.Point(600, 5);
            this.m_ok.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_ok.Name = "m_ok";
            this.m_ok.Size = new System.Drawing.Size(75, 23);
            this.m_ok.TabIndex = 2;
            this.m_ok.Text = "&OK";
            this.m_ok.UseVisualStyle = true;
            this.m_ok.Visible = false;
            this.m_ok.MouseEnter += new System.EventHandler(this.m_ok_MouseEnter);
            this.m_ok.MouseLeave += new System.EventHandler(this.m_ok_MouseLeave);
            this.m_ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ok_MouseDown);
            this.m_ok.Paint += new System.Windows.Forms.PaintEventHandler(this.m_ok_Paint);
            // 
            // m_yes
            // 
            this.m_yes.AutoSize = true;
            this.m_yes.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_yes.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_yes.IsBackStageButton = false;
            this.m_yes.Location = new System.Drawing.Point(515, 5);
            this.m_yes.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_yes.Name = "m_yes";
            this.m_yes.Size = new System.Drawing.Size(75, 23);
            this.m_yes.TabIndex = 3;
            this.m_yes.Text = "&Yes";
            this.m_yes.UseVisualStyle = true;
            this.m_yes.Visible = false;
            this.m_yes.MouseEnter += new System.EventHandler(this.m_yes_MouseEnter);
            this.m_yes.MouseLeave += new System.EventHandler(this.m_yes_MouseLeave);
            this.m_yes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_yes_MouseDown);
            this.m_yes.Paint += new System.Windows.Forms.PaintEventHandler(this.m_yes_Paint);
            // 
            // m_abort
            // 
            this.m_abort.AutoSize = true;
            this.m_abort.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_abort.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_abort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.m_abort.IsBackStageButton = false;
            this.m_abort.Location = new System.Drawing.Point(430, 5);
            this.m_abort.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_abort.Name = "m_abort";
            this.m_abort.Size = new System.Drawing.Size(75, 23);
            this.m_abort.TabIndex = 4;
            this.m_abort.Text = "&Abort";
            this.m_abort.UseVisualStyle = true;
            this.m_abort.Visible = false;
            this.m_abort.BorderStyleAdv = Lanvaria.Windows.Forms.ButtonAdvBorderStyle.Solid;
            this.m_abort.MouseEnter += new System.EventHandler(this.m_abort_MouseEnter);
            this.m_abort.MouseLeave += new System.EventHandler(this.m_abort_MouseLeave);
            this.m_abort.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_abort_MouseDown);
            this.m_abort.Paint += new System.Windows.Forms.PaintEventHandler(this.m_abort_Paint);
            // 
            // m_retry
            // 
            this.m_retry.AutoSize = true;
            this.m_retry.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_retry.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_retry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.m_retry.IsBackStageButton = false;
            this.m_retry.Location = new System.Drawing.Point(90, 5);
            this.m_retry.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_retry.Name = "m_retry";
            this.m_retry.Size = new System.Drawing.Size(75, 23);
            this.m_retry.TabIndex = 5;
            this.m_retry.Text = "&Retry";
            this.m_retry.UseVisualStyle = true;
            this.m_retry.Visible = false;
            this.m_retry.MouseEnter += new System.EventHandler(this.m_retry_MouseEnter);
            this.m_retry.MouseLeave += new System.EventHandler(this.m_retry_MouseLeave);
            this.m_retry.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_retry_MouseDown);
            this.m_retry.Paint += new System.Windows.Forms.PaintEventHandler(this.m_retry_Paint);
            // 
            // m_ignore
            // 
            this.m_ignore.AutoSize = true;
            this.m_ignore.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_ignore.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_ignore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.m_ignore.IsBackStageButton = false;
            this.m_ignore.Location = new System.Drawing.Point(345, 5);
            this.m_ignore.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_ignore.Name = "m_ignore";
            this.m_ignore.Size = new System.Drawing.Size(75, 23);
            this.m_ignore.TabIndex = 6;
            this.m_ignore.Text = "&Ignore";
            this.m_ignore.UseVisualStyle = true;
            this.m_ignore.Visible = false;
            this.m_ignore.MouseEnter += new System.EventHandler(this.m_ignore_MouseEnter);
            this.m_ignore.MouseLeave += new System.EventHandler(this.m_ignore_MouseLeave);
            this.m_ignore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ignore_MouseDown);
            this.m_ignore.Paint += new System.Windows.Forms.PaintEventHandler(this.m_ignore_Paint);
            // 
            // m_no
            // 
            this.m_no.AutoSize = true;
            this.m_no.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_no.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_no.MetroColor = System.Drawing.ColorTranslator.FromHtml("#f6f6f6");
            this.m_no.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_no.IsBackStageButton = false;
            this.m_no.Location = new System.Drawing.Point(260, 5);
            this.m_no.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_no.Name = "m_no";
            this.m_no.Size = new System.Drawing.Size(75, 23);
            this.m_no.TabIndex = 0;
            this.m_no.Text = "&No";
            this.m_no.UseVisualStyle = true;
            this.m_no.Visible = false;
            this.m_no.Paint += new System.Windows.Forms.PaintEventHandler(this.m_no_Paint);
            this.m_no.MouseEnter += new System.EventHandler(this.m_no_MouseEnter);
            this.m_no.MouseLeave += new System.EventHandler(this.m_no_MouseLeave);
            this.m_no.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_no_MouseDown);
            // 
            // m_cancel
            // 
            this.m_cancel.AutoSize = true;
            this.m_cancel.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_cancel.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.IsBackStageButton = false;
            this.m_cancel.Location = new System.Drawing.Point(175, 5);
            this.m_cancel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.Size = new System.Drawing.Size(75, 23);
            this.m_cancel.TabIndex = 0;
            this.m_cancel.Text = "&Cancel";
            this.m_cancel.UseVisualStyle = true;
            this.m_cancel.Visible = false;
            this.m_cancel.MouseEnter += new System.EventHandler(this.m_cancel_MouseEnter);
            this.m_cancel.MouseLeave += new System.EventHandler(this.m_cancel_MouseLeave);
            this.m_cancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_cancel_MouseDown);
            this.m_cancel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_cancel_Paint);
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.AutoSize = true;
            this.m_buttonsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_buttonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonsPanel.Controls.Add(this.m_details);
            this.m_buttonsPanel.Controls.Add(this.m_spaceBtn);
            this.m_buttonsPanel.Controls.Add(this.m_retry);
            this.m_buttonsPanel.Controls.Add(this.m_cancel);
            this.m_buttonsPanel.Controls.Add(this.m_no);
            this.m_buttonsPanel.Controls.Add(this.m_ignore);
            this.m_buttonsPanel.Controls.Add(this.m_abort);
            this.m_buttonsPanel.Controls.Add(this.m_yes);
            this.m_buttonsPanel.Controls.Add(this.m_ok);
            this.m_buttonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_buttonsPanel.Location = new System.Drawing.Point(0, 0);
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.Size = new System.Drawing.Size(591, 100);
            this.m_buttonsPanel.TabIndex = 0;
            this.m_buttonsPanel.WrapContents = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.messageBoxAdvDetailsContainer1);
            this.panel1.Controls.Add(this.m_buttonsPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(5, 102);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(591, 130);
            this.panel1.TabIndex = 1;
            // 
            // messageBoxAdvDetailsContainer1
            // 
            this.messageBoxAdvDetailsContainer1.BackColor = System.Drawing.Color.Transparent;
            this.messageBoxAdvDetailsContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.messageBoxAdvDetailsContainer1.Location = new System.Drawing.Point(0, 36);
            this.messageBoxAdvDetailsContainer1.Name = "messageBoxAdvDetailsContainer1";
            this.messageBoxAdvDetailsContainer1.ParentContainer = this.panel1;
            this.messageBoxAdvDetailsContainer1.Size = new System.Drawing.Size(591, 85);
            this.messageBoxAdvDetailsContainer1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_contentPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(5, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(591, 102);
            this.panel2.TabIndex = 2;
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.AutoSize = true;
            this.m_contentPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_contentPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_contentPanel.Controls.Add(this.m_image);
            this.m_contentPanel.Controls.Add(this.m_text);
            this.m_contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_contentPanel.Location = new System.Drawing.Point(0, 0);
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.Size = new System.Drawing.Size(591, 102);
            this.m_contentPanel.TabIndex = 1;
            this.m_contentPanel.WrapContents = false;
            // 
            // m_image
            // 
            this.m_image.BackColor = System.Drawing.Color.Transparent;
            this.m_image.Location = new System.Drawing.Point(5, 10);
            this.m_image.Margin = new System.Windows.Forms.Padding(5, 10, 10, 5);
            this.m_image.Name = "m_image";
            this.m_image.Size = new System.Drawing.Size(48, 48);
            this.m_image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_image.TabIndex = 2;
            this.m_image.TabStop = false;
            this.m_image.Visible = false;
            // 
            // m_text
            // 
            this.m_text.BackColor = System.Drawing.Color.Transparent;
            this.m_text.Location = new System.Drawing.Point(73, 10);
            this.m_text.Margin = new System.Windows.Forms.Padding(10, 10, 5, 5);
            this.m_text.Name = "m_text";
            this.m_text.Size = new System.Drawing.Size(513, 48);
            this.m_text.TabIndex = 0;
            this.m_text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Office2013StyleMessageBoxAdv
            // 
            this.ClientSize = new System.Drawing.Size(601, 264);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxMetroStyleFormAdv";
            this.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.m_buttonsPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.m_contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_image)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Toggles the details pane while window painting is locked, so the intermediate resize is
        /// not drawn. Collapsing shrinks panel1 back to the button row and records
        /// heightBeforeExpand; expanding grows panel1 by the pane's height, or to a fixed 130 at 96
        /// DPI, and records heightBeforeCollapse. ValidateMessageBoxSize and SetMessageBoxHeight
        /// then adjust the form, and the lock is released at the end.
        /// </summary>
        private void M_default_Click1(object sender, EventArgs e)
        {
            LockWindowUpdate(this.Handle);
            // The shared border color is reset to the theme's resting value so the button does not
            // keep its press color after the layout change.
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
            }
            if (MessageBoxAdv.ButtonFont == null)
            {
                if (messageBoxAdvDetailsContainer1.IsVisible)
                {
                    messageBoxAdvDetailsContainer1.ToggleVisibility(false);
                    panel1.Height = m_details.Height + (m_details.Height / 2);
                    m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                    heightBeforeExpand = this.Height;
                    ValidateMessageBoxSize();
                }
                else
                {
                    messageBoxAdvDetailsContainer1.ToggleVisibility(true);
                    if (DpiAware.GetCurrentDpi() > 96)
                        panel1.Height = GetPanelHeight() + messageBoxAdvDetailsContainer1.Height;
                    else
                        panel1.Height = 130;
                    m_details.Image = MessageBoxAdv.GetButtonImage("Collapse.png");
                    ValidateMessageBoxSize();
                    heightBeforeCollapse = this.Height;
                }
            }
            else
            {
                if (messageBoxAdvDetailsContainer1.IsVisible)
                {
                    messageBoxAdvDetailsContainer1.ToggleVisibility(false);
                    panel1.Height = m_details.Height + 11;
                    m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                    heightBeforeExpand = this.Height;
                    ValidateMessageBoxSize();
                }
                else
                {
                    messageBoxAdvDetailsContainer1.ToggleVisibility(true);
                    panel1.Height = m_details.Height + 11 + messageBoxAdvDetailsContainer1.Height;
                    m_details.Image = MessageBoxAdv.GetButtonImage("Collapse.png");
                    ValidateMessageBoxSize();
                    heightBeforeCollapse = this.Height;
                }
            }
            // In right-to-left layout, an empty details box is refilled from
            // MessageBoxAdv.detailsText when it is opened.
            if (messageBoxAdvDetailsContainer1.IsVisible && this.RightToLeft == RightToLeft.Yes)
            {
                if (messageBoxAdvDetailsContainer1.RichTextBox.Text == string.Empty)
                {
                    if (MessageBoxAdv.detailsText != string.Empty)
                    {
                        messageBoxAdvDetailsContainer1.RichTextBox.Text = MessageBoxAdv.detailsText;
                    }
                }
            }
            SetMessageBoxHeight();
            LockWindowUpdate(IntPtr.Zero);
        }
        /// <summary>
        /// Only a fixed-size box re-runs its sizing pass after the pane toggles; a resizable one is
        /// handled by SetMessageBoxHeight and OnResize instead.
        /// </summary>
        private void ValidateMessageBoxSize()
        {
            if (MessageBoxAdv.CanResize == false)
            {
                if (m_custombuttons != null && m_custombuttons.Length > 0)
                    InitializeCustomButtonSizes();
                else
                    InitializeSizes();
            }
        }
        /// <summary>
        /// For a resizable box, opening the pane restores the height recorded at the last collapse,
        /// or adds 100 pixels on the first opening (a 200-pixel form becomes 300). Closing it
        /// restores the height recorded at the last expansion.
        /// </summary>
        private void SetMessageBoxHeight()
        {
            if (MessageBoxAdv.CanResize)
            {
                if (messageBoxAdvDetailsContainer1.IsVisible)
                {
                    if (heightBeforeExpand == 0)
                        this.Height = this.Height + (100);
                    else
                        this.Height = heightBeforeExpand;
                }
                else
                {
                    PointToClient(m_details.Location);
                    this.Height = heightBeforeCollapse;
                }
            }
        }
        /// <summary>
        /// Each standard button's paint handler draws the same one-pixel frame from the origin in
        /// the shared border color, 2 pixels narrower and 1 pixel shorter than the button, so a
        /// 75x23 button gets a 73x22 rectangle.
        /// </summary>
        private void m_ok_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = m_ok.DisplayRectangle;
            Rectangle rect = new Rectangle(0, 0,
            DispRectangle.Width - 2, DispRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, rect);
        }
        private void m_yes_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = m_yes.Bounds;
            Rectangle rect = new Rectangle(0, 0,
            DispRectangle.Width - 2, DispRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, rect);

        }
        private void m_abort_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = m_abort.Bounds;
            Rectangle rect = new Rectangle(0, 0,
            DispRectangle.Width - 2, DispRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, rect);
        }
        private void m_retry_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = m_retry.Bounds;
            Rectangle rect = new Rectangle(0, 0,
            DispRectangle.Width - 2, DispRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, rect);
        }
        private void m_ignore_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = m_ignore.Bounds;
            Rectangle rect = new Rectangle(0, 0,
            DispRectangle.Width - 2, DispRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, rect);
        }
        private void m_cancel_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = m_cancel.Bounds;
            Rectangle rect = new Rectangle(0, 0,
            DispRectangle.Width - 2, DispRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, rect);
        }
        private void m_no_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = m_no.Bounds;
            Rectangle rect = new Rectangle(0, 0,
            DispRectangle.Width - 2, DispRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, rect);
        }
        /// <summary>
        /// Press handlers set the form-wide border color and the pressed fill of their own button;
        /// the border change shows on every button at its next repaint.
        /// </summary>
        private void m_ok_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_ok.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        private void m_yes_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_yes.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        private void m_abort_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_abort.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        private void m_retry_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_retry.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        private void m_ignore_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_ignore.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        private void m_no_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_no.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        private void m_cancel_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_cancel.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        /// <summary>
        /// The details button uses the same press colors as the result buttons.
        /// </summary>
        private void m_details_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_details.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }
        private void m_details_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(bordercolor);
            Rectangle DispRectangle = m_details.Bounds;
            Rectangle rect = new Rectangle(0, 0,
            DispRectangle.Width - 2, DispRectangle.Height - 1);
            e.Graphics.DrawRectangle(p, rect);

        }
        /// <summary>
        /// Leave handlers restore the theme's resting border and fill; for a theme other than
        /// DarkGray, LightGray or White both stay as the last hover or press left them.
        /// </summary>
        private void m_details_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_details.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_details.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_details.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        /// <summary>
        /// Enter handlers set the hover fill on their own button and the hover border in the shared
        /// field.
        /// </summary>
        private void m_details_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_details.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        private void m_ok_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_ok.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_ok.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_ok.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        private void m_ok_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_ok.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        private void m_yes_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_yes.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_yes.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_yes.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        private void m_yes_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_yes.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        private void m_abort_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_abort.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_abort.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_abort.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        private void m_abort_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_abort.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        private void m_retry_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_retry.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_retry.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_retry.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        private void m_retry_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_retry.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        private void m_ignore_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_ignore.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_ignore.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_ignore.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        private void m_ignore_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_ignore.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        private void m_no_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_no.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_no.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_no.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        private void m_no_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_no.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        /// <summary>
        /// The Cancel button follows the same resting colors per theme as the other result buttons.
        /// </summary>
        private void m_cancel_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2013Theme == Office2013Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_cancel.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2013Theme == Office2013Theme.LightGray)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_cancel.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2013Theme == Office2013Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_cancel.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        /// <summary>
        /// Hover on Cancel changes the shared border color as well, like every other enter handler.
        /// </summary>
        private void m_cancel_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_cancel.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }
        #endregion
    }
}
