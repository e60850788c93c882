/*
 * Builds and lays out a themed message-box dialog: a text label with an optional icon or image, a
 * row of buttons, and an optional collapsible details area below them. Each constructor copies its
 * settings from the static MessageBoxAdv members and its arguments, then fills the button row in
 * one of two ways. A standard MessageBoxButtons value selects a row of s_buttons, and its
 * predesigned buttons are looked up by name. Caller strings instead become CustomButton controls.
 * The form is then sized by InitializeSizes or InitializeCustomButtonSizes. Standard buttons end
 * the dialog through DialogResult and OnClosing, custom buttons record ClickedIndex and close, and
 * the details button resizes the form through heightBeforeExpand and heightBeforeCollapse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lanvaria.Runtime.InteropServices;
using Lanvaria.Windows.Forms;
using Lanvaria.Windows.Forms.Localization;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Message-box form that also registers itself as an application message filter while its
    /// handle exists, so that Escape can be caught before focused child controls handle it.
    /// </summary>
    internal class MessageBoxMetroStyleFormAdv : MetroForm, IMessageFilter
    {


        /// <summary>
        /// Horizontal padding in pixels, added on both sides of the text and of the image in
        /// GetClientSize and used as the starting width of the button-row sums.
        /// </summary>
        private const int c_nHorzPad = 10;
        /// <summary>
        /// Vertical padding in pixels, added above the text and below the button panel in
        /// GetClientSize.
        /// </summary>
        private const int c_nVertPad = 10;

        /// <summary>
        /// Zero until the first details toggle; SetMessageBoxHeight restores the form to this
        /// height when the details area collapses.
        /// </summary>
        private int heightBeforeCollapse;
        /// <summary>
        /// Zero until the details area has been collapsed once; while it is zero, an expand grows
        /// the form by a fixed 100 pixels instead of restoring a stored height.
        /// </summary>
        private int heightBeforeExpand;

        /// <summary>
        /// Height of a button after ButtonFont is applied; ApplyFontSettings sets panel1 to this
        /// plus 11, so 30 gives a 41-pixel panel. In the string overload it stays 0 when no custom
        /// button's text matches.
        /// </summary>
        private int btnHeight;

        /// <summary>
        /// Blank spacer placed at child index 1 of the buttons panel when details text exists and
        /// the form can resize. OnResize widens it so the details button stays on one side and the
        /// other buttons move to the opposite edge.
        /// </summary>
        private System.Windows.Forms.Control detailButtonSpace = new System.Windows.Forms.Control();
        
        /// <summary>
        /// Null means the dialog has no details button. GetButtonsWidth, GetCustomButtonsWidth,
        /// SetButonsPadding, GetPanelHeight and Btn_Click all branch on this field.
        /// </summary>
        internal string details;

        /// <summary>
        /// GetLocString casts these members to int and passes the result on, so their declaration
        /// order fixes the numbers used; reordering them changes the lookup.
        /// </summary>
        private enum SystemLocStrings
        {
            /// <summary>OK</summary>
            OK,
            /// <summary>Cancel</summary>
            Cancel,
            /// <summary>&amp;Abort</summary>
            Abort,
            /// <summary>&amp;Retry</summary>
            Retry,
            /// <summary>&amp;Ignore</summary>
            Ignore,
            /// <summary>&amp;Yes</summary>
            Yes,
            /// <summary>&amp;No</summary>
            No,

            /// <summary>Close</summary>
            Close,
            /// <summary>Help</summary>
            Help,
            /// <summary>&amp;Try Again</summary>
            TryAgain,
            /// <summary>Continue</summary>
            Continue
        }

        /// <summary>
        /// Flow panel holding, in order, the details button, the blank m_spaceBtn, the hidden
        /// standard buttons and any custom buttons. GetButton finds the standard buttons here by
        /// their Name.
        /// </summary>
        private FlowLayoutPanel m_buttonsPanel;
        internal ButtonAdv m_ok;
        public ButtonAdv m_cancel;
        public ButtonAdv m_yes;
        public ButtonAdv m_ignore;
        public ButtonAdv m_retry;
        public ButtonAdv m_abort;
        public ButtonAdv m_no;
        internal ButtonAdv m_details;
        private ButtonAdv m_spaceBtn;
        /// <summary>
        /// Stays -1 until a custom button is clicked. Btn_Click then stores that button's 1-based
        /// position among the custom buttons, so the first caption gives 1.
        /// </summary>
        public int ClickedIndex = -1;
        private MessageBoxButtons m_buttons;
        /// <summary>
        /// Set only by the string[] constructor; ValidateMessageBoxSize checks it for null or empty
        /// to choose the custom sizing pass.
        /// </summary>
        private string[] m_custombuttons;
        private MessageBoxIcon m_icon;
        private MessageBoxDefaultButton m_defaultButton;
        private MessageBoxOptions m_options;
        private IWin32Window m_owner;
        /// <summary>
        /// Custom buttons in creation order; GetCustomButtonsWidth sums their widths and
        /// updateCustomButtonColor recolors them.
        /// </summary>
        private List<ButtonAdv> CustomBtnCollection = new List<ButtonAdv>();
        /// <summary>
        /// Color.Empty until a caller sets it; copied onto each custom button at creation and again
        /// by updateCustomButtonColor.
        /// </summary>
        internal Color CustomButtonsForeColor = Color.Empty;
        internal Color CustomButtonsBackColor = Color.Empty;
        private CancelEventHandler m_helpButtonClicked;
        /// <summary>
        /// One row per MessageBoxButtons value, indexed by the enum's integer: OK, OKCancel,
        /// AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel. MessageBoxDefaultButton Button1 to
        /// Button3 pick positions 0 to 2 inside a row.
        /// </summary>
        private static DialogResult[][] s_buttons;
        /// <summary>
        /// Indexed by the DialogResult integer (None is 0, then OK, Cancel, Abort, Retry, Ignore,
        /// Yes, No). Each entry must equal a Name set in InitializeComponent for GetButton to find
        /// the control.
        /// </summary>
        private static string[] s_buttonNames;
        /// <summary>
        /// Indexed by the DialogResult integer like s_buttonNames; position 0, for None, holds
        /// Close.
        /// </summary>
        private static SystemLocStrings[] s_buttonLocIDs;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Stops the string[] constructor from creating the custom buttons twice. The high-DPI path
        /// creates them early and clears the flag, the later call is skipped, and the flag is set
        /// back to true.
        /// </summary>
        private bool canInitializeCustomButtons = true;

        /// <summary>
        /// Returns 1 when the native call reports success and 0 otherwise. M_default_Click1 calls
        /// it with the form handle before its changes and with IntPtr.Zero afterwards.
        /// </summary>
        private static long LockWindowUpdate(IntPtr Handle) { return NativeMethods.LockWindowUpdate(Handle) ? 1 : 0; }
        /// <summary>
        /// Fills the shared lookup tables once, before any instance is created.
        /// </summary>
        static MessageBoxMetroStyleFormAdv()
        {
            Initialize();
        }

        /// <summary>
        /// Creates every control. When MessageBoxAdv.CanResize is set, it re-docks them so the
        /// buttons panel sits at the top of panel1 and the details container fills the rest.
        /// </summary>
        public MessageBoxMetroStyleFormAdv()
        {
            this.InitializeComponent();
            if (MessageBoxAdv.CanResize)
            {
                this.m_buttonsPanel.Dock = DockStyle.Top;
                this.messageBoxAdvDetailsContainer1.Dock = DockStyle.Fill;
                if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    // With right-to-left layout, the rich text box is docked to the top of its
                    // container instead of keeping its default docking.
                    this.messageBoxAdvDetailsContainer1.RichTextBox.Dock = DockStyle.Top;
                }
                this.panel2.Dock = DockStyle.Top;
                // Changes the form children's z-order, and with it the order in which WinForms
                // docks them, so panel1 and panel2 share the form under the new dock styles.
                this.panel1.BringToFront();
            }
        }

        /// <summary>
        /// Widest of the given buttons, starting from maximumWidth as a floor. For widths 75 and 90
        /// and a floor of 80, the result is 90.
        /// </summary>
        private int GetMaximumWidth(DialogResult[] buttonsAdv, int maximumWidth)
        {
            foreach (DialogResult button in buttonsAdv)
            {
                maximumWidth = Math.Max(GetButton(button).Width, maximumWidth);
            }
            return maximumWidth;
        }

        /// <summary>
        /// Returns a button height plus a third of it using integer division, so 23 gives 23 + 7 =
        /// 30. It measures the details button when details exist, otherwise the first custom
        /// button, otherwise the first standard button of the set; each loop returns on its first
        /// pass.
        /// </summary>
        internal int GetPanelHeight()
        {
            var defaultHeight = m_details.Height + (m_details.Height/3);

            if (details != null)
            {
                return defaultHeight;
            }
            
            if (this.CustomBtnCollection != null && this.CustomBtnCollection.Count > 0)
            {
                foreach (var btn in this.CustomBtnCollection)
                {
                    return btn.Height + (btn.Height/3);
                }
            }
            else
            {
                DialogResult[] buttons = this.GetButtons();
                for (int i = 0; i < buttons.Length; i++)
                {
                    ButtonAdv b = this.GetButton(buttons[i]);
                    return b.Height + (b.Height/3);
                }
            }
            // Reached only when there are no details, no custom buttons and the standard set is
            // empty; it falls back to the details button's measurement.
            return defaultHeight;
        }


        /// <summary>
        /// Standard-button constructor that also takes a details string. Order matters: the image
        /// must be set before sizing reads m_image, and the buttons must exist before fonts and
        /// sizes are applied to them.
        /// </summary>
        public MessageBoxMetroStyleFormAdv(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool bShowHelpButton, CancelEventHandler helpButtonClickHandler, Image image, Size sizeImage, string stringdetails)
            : this()
        {
            // Details come first from the static MessageBoxAdv.detailsText. A non-empty value
            // fills the details box and gives the details button its expand image.
            if (MessageBoxAdv.detailsText != String.Empty)
            {
                this.details = MessageBoxAdv.detailsText;
                this.messageBoxAdvDetailsContainer1.RichTextBox.Text = this.details;
                this.m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                this.m_details.ImageAlign = ContentAlignment.MiddleLeft;
            }
            // The details area starts collapsed whatever its content.
            this.messageBoxAdvDetailsContainer1.ToggleVisibility(false);
            // Above 96 DPI a first sizing pass runs now. Otherwise panel1 is set to one and a half
            // details-button heights, so a 23-pixel button gives 23 + 11 = 34.
            if (DpiAware.GetCurrentDpi() > 96)
            {
                this.InitializeSizes();
            }
            else
            {
                this.panel1.Height = m_details.Height + (m_details.Height / 2);
            }
            this.m_buttons = buttons;
            this.m_icon = icon;
            // Overwrites any value taken from detailsText above, so a null stringdetails leaves
            // the dialog with no details button even though the details box text was filled.
            this.details = stringdetails;
            this.m_defaultButton = defaultButton;
            this.m_options = options;
            this.m_helpButtonClicked = helpButtonClickHandler;
            this.m_owner = owner;
            this.m_text.Text = text;

            // At high DPI the buttons are placed and widened before the final sizing, so
            // GetPanelHeight measures the scaled buttons. InitializeButtons then runs a second
            // time further down.
            if (DpiAware.GetCurrentDpi() > 96)
            {
                InitializeButtons();
                this.panel1.Height = this.GetPanelHeight();
            }
            // The label may be 70 pixels narrower than MessageBoxAdv.MaximumSize; a 600x400
            // maximum gives 530x400.
            m_text.MaximumSize = Size.Subtract(MessageBoxAdv.MaximumSize, new Size(70, 0));


            this.Text = caption;
            this.HelpButton = bShowHelpButton;
            this.CaptionAlign = MessageBoxAdv.CaptionAlign;
            this.ColorScheme = MessageBoxAdv.Office2007Theme;
            this.DropShadow = MessageBoxAdv.DropShadow;
            // The Black color scheme needs light message text.
            if (this.ColorScheme == Office2007Theme.Black)
            {
                this.m_text.ForeColor = Color.White;
            }
            this.InitializeImage(image, sizeImage);
            this.InitializeButtons();
            // The first font pass runs before sizing, so the sizing measures text and buttons in
            // their final fonts.
            this.ApplyFontSettings(buttons);
            this.InitializeOptions();
            this.InitializeSizes();
            // On standard DPI this fallback panel height is overridden again by the second font
            // pass whenever ButtonFont is set, since that pass sets the height to btnHeight + 11.
            if (DpiAware.GetCurrentDpi() > 96)
            {
                this.InitializeSizes();
            }
            else
            {
                this.panel1.Height = m_details.Height + (m_details.Height / 2);
            }
            this.ApplyFontSettings(buttons);
            // A caller-changed MaximumSize wins. Otherwise a resizable form keeps no maximum, and
            // a fixed form is locked to its computed width with only the height capped.
            if (MessageBoxAdv.isMaximumSizeChanged)
            {
                this.MaximumSize = MessageBoxAdv.MaximumSize;
            }
            else
            {
                if (MessageBoxAdv.CanResize)
                    return;
                this.MaximumSize = new Size(this.Size.Width, MessageBoxAdv.MaximumSize.Height);
            }
        }

        /// <summary>
        /// Constructor for caller-named buttons. Details come only from MessageBoxAdv.detailsText
        /// here, and the layout goes through the custom-button variants of the sizing and font
        /// methods.
        /// </summary>
        public MessageBoxMetroStyleFormAdv(IWin32Window owner, string text, string caption, string[] buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool bShowHelpButton, CancelEventHandler helpButtonClickHandler, Image image, Size sizeImage)
            : this()
        {
            if (MessageBoxAdv.detailsText != String.Empty)
            {
                this.details = MessageBoxAdv.detailsText;
                this.messageBoxAdvDetailsContainer1.RichTextBox.Text = this.details;
                this.m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                this.m_details.ImageAlign = ContentAlignment.MiddleLeft;
                this.m_details.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
            this.messageBoxAdvDetailsContainer1.ToggleVisibility(false);
            // Above 96 DPI the custom sizing pass runs before any custom button exists; otherwise
            // panel1 gets one and a half details-button heights.
            if (DpiAware.GetCurrentDpi() > 96)
            {
                this.InitializeCustomButtonSizes();
            }
            else
            {
                this.panel1.Height = m_details.Height + (m_details.Height / 2);
            }
            this.m_custombuttons = buttons;
            this.m_icon = icon;
            this.m_defaultButton = defaultButton;
            this.m_options = options;
            this.m_helpButtonClicked = helpButtonClickHandler;
            this.m_owner = owner;
            this.m_text.Text = text;

            // Creates the custom buttons early at high DPI so GetPanelHeight can measure the first
            // of them, then clears the flag so they are not added again below.
            if (DpiAware.GetCurrentDpi() > 96)
            {
                this.InitializeCustomButtons(this.m_custombuttons);
                this.canInitializeCustomButtons = false;
                this.panel1.Height = this.GetPanelHeight();
            }

            m_text.MaximumSize = Size.Subtract(MessageBoxAdv.MaximumSize, new Size(70, 0));

            this.Text = caption;
            this.HelpButton = bShowHelpButton;
            this.CaptionAlign = MessageBoxAdv.CaptionAlign;
            this.ColorScheme = MessageBoxAdv.Office2007Theme;
            this.DropShadow = MessageBoxAdv.DropShadow;
            if (this.ColorScheme == Office2007Theme.Black)
            {
                this.m_text.ForeColor = Color.White;
            }
            this.InitializeImage(image, sizeImage);
            // Creates the buttons only if the high-DPI branch has not already done so; the flag is
            // then reset for any later use.
            if (this.canInitializeCustomButtons)
            {
                this.InitializeCustomButtons(this.m_custombuttons);
            }
            this.canInitializeCustomButtons = true;
            this.ApplyFontSettings(buttons);
            this.InitializeOptions();
            // The custom sizing pass runs last, after the buttons, fonts and RTL options are in
            // place, because it measures all of them.
            this.InitializeCustomButtonSizes();
             if (MessageBoxAdv.isMaximumSizeChanged)
            {
                this.MaximumSize = MessageBoxAdv.MaximumSize;
            }
            else
            {
                if (MessageBoxAdv.CanResize)
                    return;
                this.MaximumSize = new Size(this.Size.Width, MessageBoxAdv.MaximumSize.Height);
            }
        }

        /// <summary>
        /// Same sequence as the constructor that takes a details string, except that this.details
        /// is never overwritten, so details come only from MessageBoxAdv.detailsText.
        /// </summary>
        public MessageBoxMetroStyleFormAdv(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool bShowHelpButton, CancelEventHandler helpButtonClickHandler, Image image, Size sizeImage)
            : this()
        {
            if (MessageBoxAdv.detailsText != String.Empty)
            {
                this.details = MessageBoxAdv.detailsText;
                this.messageBoxAdvDetailsContainer1.RichTextBox.Text = this.details;
                this.m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                this.m_details.ImageAlign = ContentAlignment.MiddleLeft;
                this.m_details.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
            this.messageBoxAdvDetailsContainer1.ToggleVisibility(false);
            if (DpiAware.GetCurrentDpi() > 96)
            {
                this.InitializeSizes();
            }
            else
            {
                this.panel1.Height = m_details.Height + (m_details.Height / 2);
            }
            this.m_buttons = buttons;
            this.m_icon = icon;
            this.m_defaultButton = defaultButton;
            this.m_options = options;
            this.m_helpButtonClicked = helpButtonClickHandler;
            this.m_owner = owner;
            this.m_text.Text = text;

            if (DpiAware.GetCurrentDpi() > 96)
            {
                this.InitializeButtons();
                this.panel1.Height = this.GetPanelHeight();
            }

            m_text.MaximumSize = Size.Subtract(MessageBoxAdv.MaximumSize, new Size(70, 0));

            this.Text = caption;
            this.HelpButton = bShowHelpButton;
            this.CaptionAlign = MessageBoxAdv.CaptionAlign;
            this.ColorScheme = MessageBoxAdv.Office2007Theme;
            this.DropShadow = MessageBoxAdv.DropShadow;
            if (this.ColorScheme == Office2007Theme.Black)
            {
                this.m_text.ForeColor = Color.White;
            }
            this.InitializeImage(image, sizeImage);
            this.InitializeButtons();
            this.ApplyFontSettings(buttons);
            this.InitializeOptions();
            this.InitializeSizes();
             if (MessageBoxAdv.isMaximumSizeChanged)
            {
                this.MaximumSize = MessageBoxAdv.MaximumSize;
            }
            else
            {
                if (MessageBoxAdv.CanResize)
                    return;
                this.MaximumSize = new Size(this.Size.Width, MessageBoxAdv.MaximumSize.Height);
            }
        }

        /// <summary>
        /// Chains with a null image and Size.Empty, so InitializeImage falls back to the system
        /// icon for the given MessageBoxIcon. The details button's image and layout are set even
        /// when it stays hidden.
        /// </summary>
        public MessageBoxMetroStyleFormAdv(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options,
            bool bShowHelpButton, CancelEventHandler helpButtonClickHandler)
            : this(owner, text, caption, buttons, icon, defaultButton, options, bShowHelpButton, helpButtonClickHandler,
                null, Size.Empty)
        {
            this.m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
            this.m_details.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_details.TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        /// <summary>
        /// Builds the three static lookup tables; each is created only while it is still null.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
            Justification = "Performance fix that would make the code less redable.")]
        private static void Initialize()
        {
            if (s_buttons == null)
            {
                // Row order has to follow the integer values of MessageBoxButtons, because
                // GetButtons indexes this array with a plain cast.
                s_buttons = new[] {
                    new[] { DialogResult.OK },
                    new[] { DialogResult.OK, DialogResult.Cancel },
                    new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore },
                    new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel },
                    new[] { DialogResult.Yes, DialogResult.No }, new[] { DialogResult.Retry, DialogResult.Cancel }

                };
            }

            if (s_buttonNames == null)
            {
                // A null at position 0 stands for DialogResult.None, which has no button.
                s_buttonNames = new[] { null, "m_ok", "m_cancel", "m_abort", "m_retry", "m_ignore", "m_yes", "m_no", };
            }


            // Returns early once the localization table exists, so repeated calls leave it
            // unchanged.
            if (s_buttonLocIDs != null) return;

            s_buttonLocIDs = new[] {
                                       SystemLocStrings.Close, SystemLocStrings.OK, SystemLocStrings.Cancel,
                                       SystemLocStrings.Abort, SystemLocStrings.Retry, SystemLocStrings.Ignore,
                                       SystemLocStrings.Yes, SystemLocStrings.No
                                   };
        }

        /// <summary>
        /// Turns each caption into a CustomButton at the end of the tab and flow order. Without
        /// details, the first button gets index 1; with details, the index starts at 2, so the
        /// first button gets 3 and lands after the details and spacer buttons.
        /// </summary>
        private void InitializeCustomButtons(string[] m_customBtnCollection)
        {
            int index = 0;
            // The spacer is appended now and moved to position 1 after the loop, so the insert
            // positions used inside the loop do not count it.
            if (MessageBoxAdv.detailsText!=String.Empty&& MessageBoxAdv.CanResize)
            {
                this.detailButtonSpace.Width = 0;
                this.m_buttonsPanel.Controls.Add(this.detailButtonSpace);
            }
            // The details button's text is replaced only when the "Info" lookup gives something
            // other than null or the key itself; otherwise the designer text "&Details" stays.
            if (details != null && !String.IsNullOrEmpty(details))
            {
                string detailText = Lanvaria.Windows.Forms.Localization.SR.GetString("Info");
                if (detailText != null && detailText != "Info")
                {
                    this.m_details.Text = Lanvaria.Windows.Forms.Localization.SR.GetString("Info");
                }
                index += 2;
            }
            foreach (var str in m_customBtnCollection)
            {
                
                CustomButton btn = new CustomButton();
                btn.Text = str;
                btn.AutoSize = true;
                btn.IsCustomButton = true;
                btn.Appearance = ButtonAppearance.Metro;
                btn.IsBackStageButton = false;
                // Uses the same margins as the standard buttons, so each button adds its width
                // plus 10 in GetCustomButtonsWidth.
                btn.Margin = new Padding(5, 5, 5, 8);
                btn.Name = str;
                // Name keeps the raw caption, while Text gains an ampersand for an access key.
                // ApplyFontSettings(string[]) finds the buttons again by comparing Text with "&"
                // plus the caption.
                btn.Text = "&" + str;
                btn.UseVisualStyle = true;
                btn.Visible = true;
                btn.MetroColor = this.CustomButtonsBackColor;
                btn.ForeColor = this.CustomButtonsForeColor;
                // Increments index first, then uses the new value for both the tab index and the
                // position in the panel, so captions keep the order they were given in.
                btn.TabIndex = index=index+1;
                btn.Click += new EventHandler(this.Btn_Click);
                this.m_buttonsPanel.Controls.Add(btn);
                this.CustomBtnCollection.Add(btn);
                this.m_buttonsPanel.Controls.SetChildIndex(btn, index);
            }
            // Moves the spacer to just after the details button, where OnResize can widen it.
            if (MessageBoxAdv.detailsText != String.Empty && MessageBoxAdv.CanResize)
            {
                this.m_buttonsPanel.Controls.SetChildIndex(this.detailButtonSpace, 1);
            }
            // Custom dialogs get no close box. Because PreFilterMessage requires ControlBox,
            // Escape also does nothing for them.
            this.ControlBox = false;
            
        }

        /// <summary>
        /// Reapplies the current custom colors to buttons that already exist, for colors changed
        /// after creation.
        /// </summary>
        internal void updateCustomButtonColor()
        {
            foreach (var btn in this.CustomBtnCollection)
            {
                btn.MetroColor = this.CustomButtonsBackColor;
                btn.ForeColor = this.CustomButtonsForeColor;
            }
        }

        /// <summary>
        /// Turns the clicked control's panel position into a 1-based caption index. With details
        /// and the resize spacer, three leading controls come first, so a first button at position
        /// 4 gives 1; with details alone it sits at 3 and gives 1; without details it sits at 1.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            if (details != null)
            {
                if (this.CustomBtnCollection != null && this.CustomBtnCollection.Count > 0  && MessageBoxAdv.CanResize)
                {
                    this.ClickedIndex = this.m_buttonsPanel.Controls.IndexOf(sender as ButtonAdv) - 3;
                }
                else
                {
                    this.ClickedIndex = this.m_buttonsPanel.Controls.IndexOf(sender as ButtonAdv) - 2;
                }
            }
            else
            {
                this.ClickedIndex = this.m_buttonsPanel.Controls.IndexOf(sender as ButtonAdv);
            }

            // Unhooks the click handler from every button in the panel before closing, so a
            // further click during close cannot change ClickedIndex.
            for (int i = 0; i < this.m_buttonsPanel.Controls.Count; i++)
            {
                if (this.m_buttonsPanel.Controls[i] is ButtonAdv)
                {
                    (this.m_buttonsPanel.Controls[i] as ButtonAdv).Click-=new EventHandler(this.Btn_Click);
                }
            }
            this.Close();
        }
        /// <summary>
        /// Shows and orders the standard buttons for m_buttons. They were created hidden in
        /// InitializeComponent and are found through GetButton.
        /// </summary>
        private void InitializeButtons()
        {
            if (MessageBoxAdv.detailsText!=String.Empty&& MessageBoxAdv.CanResize)
            {
                this.detailButtonSpace.Width = 0;
                this.m_buttonsPanel.Controls.Add(this.detailButtonSpace);
            }
            DialogResult[] buttons = this.GetButtons();
            int index = 0;
            if (details != null)
            {
                string detailText = Lanvaria.Windows.Forms.Localization.SR.GetString("Info");
                if (detailText != null && detailText != "Info")
                {
                    this.m_details.Text = Lanvaria.Windows.Forms.Localization.SR.GetString("Info");
                }
                index += 2;
            }
            foreach (DialogResult dr in buttons)
            {
                ButtonAdv mBtn = this.GetButton(dr);
                // Uses the DialogResult name, such as "OK" or "Cancel", as the lookup key and
                // keeps the designer caption when nothing comes back.
                string btnStr = Lanvaria.Windows.Forms.Localization.SR.GetString(dr.ToString());
                if (!string.IsNullOrEmpty(btnStr))
                {
                    mBtn.Text = btnStr;
                }
                // Moves each button just after the details button, or after the details and spacer
                // buttons when details exist. For OKCancel without details, OK goes to position 1
                // and Cancel to 2.
                mBtn.TabIndex = index=index+1;
                this.m_buttonsPanel.Controls.SetChildIndex(mBtn, index);
                mBtn.Visible = true;
                // At high DPI every button in the set gets the same width: the larger of the
                // widest button, with the details width as the floor, and this button's measured
                // caption width.
                if (DpiAware.GetCurrentDpi() > 96)
                {
                    mBtn.Width = Math.Max(GetMaximumWidth(buttons, this.m_details.Width), MessageBoxAdv.GetButtonWidth(mBtn, this.CreateGraphics()));
                }
            }
            if (MessageBoxAdv.detailsText != String.Empty && MessageBoxAdv.CanResize)
            {                
                this.m_buttonsPanel.Controls.SetChildIndex(this.detailButtonSpace, 1);
            }
            // Maps Button1, Button2 and Button3 to positions 0, 1 and 2 of the set. Any other
            // value leaves -1, and then no AcceptButton is assigned.
            int nDefaultButtonIdx = -1;
            switch (this.m_defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    nDefaultButtonIdx = 0;
                    break;
                case MessageBoxDefaultButton.Button2:
                    nDefaultButtonIdx = 1;
                    break;
                case MessageBoxDefaultButton.Button3:
                    nDefaultButtonIdx = 2;
                    break;
            }

            if (nDefaultButtonIdx >= 0)
            {
                // A default beyond the set, such as Button3 with OKCancel, leaves the form without
                // an AcceptButton.
                if (nDefaultButtonIdx < buttons.Length)
                {
                    ButtonAdv defButton = this.GetButton(buttons[nDefaultButtonIdx]);
                    this.AcceptButton = defButton;
                    // When details exist, focus starts on the details button, although Enter still
                    // activates the default button.
                    if (details != null)
                    {
                        m_details.Select();
                    }
                    else
                    {
                        defButton.Select();
                    }
                }
            }

            // AbortRetryIgnore and YesNo lose the close box. ControlBox also gates Escape handling
            // in PreFilterMessage.
            this.ControlBox = this.IsCancelable;
        }

        /// <summary>
        /// Returns the s_buttons row at the integer value of m_buttons; only the values 0 to 5 have
        /// rows.
        /// </summary>
        private DialogResult[] GetButtons()
        {
            return s_buttons[(int)this.m_buttons];
        }

        /// <summary>
        /// A caller image is shown at sizeImage, or at its own size when sizeImage is empty, and
        /// plays a plain beep. Without an image, the icon and its sound come from m_icon.
        /// </summary>
        private void InitializeImage(Image image, Size sizeImage)
        {
            SystemSound sound = SystemSounds.Beep;

            if (image == null)
            {
                sound = this.InitializeSysIcon();
            }
            else
            {
                this.m_image.Size = sizeImage.IsEmpty ? image.Size : sizeImage;
                this.m_image.Image = image;
                this.m_image.Visible = true;
            }

            sound.Play();
        }

        /// <summary>
        /// Chooses the system icon and sound for m_icon. Error and Stop share Hand's value, Warning
        /// shares Exclamation's, and Information shares Asterisk's, so they land in those cases;
        /// None gets no icon and a beep.
        /// </summary>
        private SystemSound InitializeSysIcon()
        {
            Icon icon = null;
            SystemSound sound;
            switch (this.m_icon)
            {
                case MessageBoxIcon.Hand:
                    icon = SystemIcons.Hand; sound = SystemSounds.Hand;
                    break;

                case MessageBoxIcon.Question:
                    icon = SystemIcons.Question; 
                    sound = SystemSounds.Question;
                    break;

                case MessageBoxIcon.Exclamation:
                    icon = SystemIcons.Exclamation;
                    sound = SystemSounds.Exclamation; 
                    break;

                case MessageBoxIcon.Asterisk:
                    icon = SystemIcons.Asterisk; 
                    sound = SystemSounds.Asterisk; 
                    break;

                default:
                    sound = SystemSounds.Beep; 
                    break;
            }

            if (icon != null)
            {
                // Works on a clone so the shared SystemIcons instance is never disposed; the clone
                // is disposed once ToBitmap has made its own bitmap.
                icon = (Icon)icon.Clone();
                this.m_image.Size = icon.Size;
                this.m_image.Image = icon.ToBitmap();
                this.m_image.Visible = true;

                icon.Dispose();
            }

            return sound;
        }

        /// <summary>
        /// RtlReading mirrors the whole form, while RightAlign only right-aligns the message text;
        /// both flags may be set together.
        /// </summary>
        private void InitializeOptions()
        {
            if ((this.m_options & MessageBoxOptions.RtlReading) != 0)
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }

            if ((this.m_options & MessageBoxOptions.RightAlign) != 0)
            {
                this.m_text.TextAlign = ContentAlignment.MiddleRight;
            }
        }

        /// <summary>
        /// Custom-button font pass. Only buttons whose Text equals "&amp;" plus a caption and which
        /// are marked IsCustomButton get ButtonFont. btnHeight keeps the last match's height, so
        /// the panel becomes that height plus 11.
        /// </summary>
        private void ApplyFontSettings(string[] buttons)
        {
            if (MessageBoxAdv.CaptionFont != null)
            {
                this.CaptionFont = MessageBoxAdv.CaptionFont;
            }
            if(MessageBoxAdv.DetailsFont != null)
            {
                this.messageBoxAdvDetailsContainer1.RichTextBox.Font = MessageBoxAdv.DetailsFont;
            }
            if (MessageBoxAdv.ButtonFont != null)
            {
                foreach (ButtonAdv btn in this.m_buttonsPanel.Controls.OfType<ButtonAdv>())
                {
                    foreach (string str in buttons)
                    {
                        if (btn.Text == "&" + str)
                        {
                            if (btn is CustomButton && (btn as CustomButton).IsCustomButton)
                            {
                                btn.Font = MessageBoxAdv.ButtonFont;
                                this.btnHeight = btn.Height;                                
                            }
                        }
                    }
                }
                // The details button gets ButtonFont only when details text exists.
                if (MessageBoxAdv.detailsText != String.Empty)
                {
                    this.m_details.Font = MessageBoxAdv.ButtonFont;                    
                }
                this.panel1.Height = this.btnHeight + 11;
            }
            if (MessageBoxAdv.MessageFont == null)
                 return;
            this.m_text.Font = MessageBoxAdv.MessageFont;
        }

        /// <summary>
        /// Standard-button font pass. Every button except those flagged as option buttons, such as
        /// the spacer, gets ButtonFont; the panel height then follows a button from the chosen set
        /// plus 11.
        /// </summary>
        private void ApplyFontSettings(MessageBoxButtons buttons)
        {
            if (MessageBoxAdv.CaptionFont != null)
            {
                this.CaptionFont = MessageBoxAdv.CaptionFont;
            }
            if (MessageBoxAdv.DetailsFont != null)
            {
                this.messageBoxAdvDetailsContainer1.RichTextBox.Font = MessageBoxAdv.DetailsFont;
            }
            if (MessageBoxAdv.ButtonFont != null)
            {
                foreach (ButtonAdv btn in this.m_buttonsPanel.Controls.OfType<ButtonAdv>())
                {
                    if(!btn.MessageBoxAdvOptionButton)
                        btn.Font = MessageBoxAdv.ButtonFont; 
                }

                // Reads one representative button of the chosen set, since all buttons in a set
                // share the same font.
                switch (buttons)
                {
                    case MessageBoxButtons.OK:
                    case MessageBoxButtons.OKCancel:
                        btnHeight = m_ok.Height;
                        break;
                    case MessageBoxButtons.RetryCancel:
                    case MessageBoxButtons.AbortRetryIgnore:
                        btnHeight = m_retry.Height;
                        break;
                    case MessageBoxButtons.YesNoCancel:
                    case MessageBoxButtons.YesNo:
                        btnHeight = m_yes.Height;
                        break;
                }
                this.panel1.Height = this.btnHeight+11;
            }
            if (MessageBoxAdv.MessageFont == null)
                return;
            this.m_text.Font = MessageBoxAdv.MessageFont;
        }

        /// <summary>
        /// Fits the label and form to the working area of the owner's screen, or of the primary
        /// screen when there is no owner handle. It keeps the text's area while giving it the
        /// aspect ratio of the available width, widens it for the button row, and shrinks the
        /// result if it would overflow the screen.
        /// </summary>
        private void InitializeCustomButtonSizes()
        {
            Screen screen;

            // Width and height of the form's border and caption, added back when the screen limit
            // is checked.
            Size fullSize = Size.Subtract(Bounds.Size, ClientSize);

            if (this.m_owner == null || this.m_owner.Handle == IntPtr.Zero)
            {
                screen = Screen.PrimaryScreen;
            }
            else
            {
                screen = Screen.FromHandle(this.m_owner.Handle);
            }

            Size maxClientSize = screen.WorkingArea.Size;
            Size txtSize = this.m_text.GetPreferredSize(Size.Empty);

            // A caption wider than the message sets the text width to the caption width plus 25.
            if (System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.CaptionFont).Width > txtSize.Width)
            {
                txtSize.Width = System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.CaptionFont).Width + 25;
            }

            // Available text width is the working-area width minus the form's non-client width and
            // another 20 pixels.
            int width = maxClientSize.Width - fullSize.Width - 20;


            if (this.IsImageShown)
            {
                width -= c_nHorzPad + this.m_image.Width;
            }

            // k is the available width divided by one line's height. The text's single-line area
            // spread over a box of that aspect ratio has height sqrt(H*W/k). For a 1000-pixel
            // width and a 2000x20 line, k is 50 and the height is about 28.3, so the width is
            // about 1414.
            float k = width / (float)txtSize.Height;
            float height = Math.Max((float)Math.Sqrt(txtSize.Height * txtSize.Width / k), (float)txtSize.Height);

            if (IsImageShown)
            {
                height = Math.Max(height, (float)m_image.Height);
            }

            // The ideal box is rounded and then passed to GetPreferredSize, so the label's own
            // wrapping decides the final size.
            txtSize = new Size((int)Math.Round(k * height), (int)Math.Round(height));
            txtSize = m_text.GetPreferredSize(txtSize);

            if (System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.CaptionFont).Width > txtSize.Width)
            {
                txtSize.Width = System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.CaptionFont).Width + 25;
            }

            if (IsImageShown)
            {
                txtSize.Height = Math.Max(txtSize.Height, m_image.Height);
            }

            Size clientSize = this.GetClientSize(txtSize);
            int customBtnsWidth = this.GetCustomButtonsWidth();

            // When the button row is wider than the content, the text is widened to fill it and
            // its height recomputed to keep the same area. Text of 200x40 in a 220-wide client
            // with 320 of buttons becomes 300 wide; 8000 / 300 is 26, so the height stays at least
            // 40.
            if (customBtnsWidth > clientSize.Width)
            {
                var initialWidth = txtSize.Width;
                var initialHeight = txtSize.Height;
                txtSize.Width = customBtnsWidth - (clientSize.Width - txtSize.Width);

                var areaneeded = Math.Max(initialWidth * initialHeight / txtSize.Width, txtSize.Height);

                if (IsImageShown)
                {
                    areaneeded = Math.Max(areaneeded, m_image.Height);
                }

                txtSize.Height = (int)Math.Round((double)areaneeded);

                clientSize = this.GetClientSize(txtSize);
            }
            else
            {
                // Otherwise the button row is narrower than the content and the spare width goes
                // into padding or the spacer.
                this.SetButonsPadding(clientSize, customBtnsWidth);
            }

            // Positive parts of delta are cleared, leaving only overflow. An 800x900 form on a
            // 1280x720 working area gives delta (480, -180), which becomes (0, -180), and both
            // client and text shrink by 180.
            Size newSize = Size.Add(clientSize, fullSize);
            Size delta = Size.Subtract(screen.WorkingArea.Size, newSize);
            if (delta.Width > 0)
            {
                delta.Width = 0;
            }
            if (delta.Height > 0)
            {
                delta.Height = 0;
            }

            if (!delta.IsEmpty)
            {
                clientSize = Size.Add(clientSize, delta);
                txtSize = Size.Add(txtSize, delta);
                // Padding is recomputed only if the shrunken client is still wider than the
                // buttons.
                if (customBtnsWidth < clientSize.Width)
                {
                    this.SetButonsPadding(clientSize, customBtnsWidth);
                }
            }

            this.ClientSize = clientSize;
            m_text.ClientSize = txtSize;
        }

        /// <summary>
        /// Only resizable dialogs adjust on resize. Without details, a left padding of client width
        /// minus buttons width pushes the row right, so a 400-wide client with 250 of buttons gets
        /// 150 of padding.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (MessageBoxAdv.CanResize == true)
            {
                if (MessageBoxAdv.detailsText == String.Empty)
                {
                    this.m_buttonsPanel.Padding = new Padding(this.ClientSize.Width - this.GetButtonsWidth(), 0, 10, 0);
                }
                else if (MessageBoxAdv.detailsText != String.Empty)
                {
                    // While details are open, panel1 takes all height not used by panel2, so the
                    // details area grows with the form.
                    if (this.messageBoxAdvDetailsContainer1.Visible == true)
                    {
                        this.panel1.Height = this.Height - this.panel2.Height;
                    }
                    this.detailButtonSpace.BackColor = ColorTable.FormBackground;
                    // The spacer takes the width left after the buttons and its own margins,
                    // holding the details button at one edge and the other buttons at the opposite
                    // edge.
                    if (this.CustomBtnCollection != null && this.CustomBtnCollection.Count > 0)
                    {
                        this.detailButtonSpace.Width = ClientSize.Width - GetCustomButtonsWidth() - (detailButtonSpace.Margin.Horizontal);
                    }
                    else
                    {
                        this.detailButtonSpace.Width = ClientSize.Width - GetButtonsWidth() - (detailButtonSpace.Margin.Horizontal);
                    }  
                }
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Same fitting pass as InitializeCustomButtonSizes, but it measures the standard button
        /// set through GetButtonsWidth.
        /// </summary>
        private void InitializeSizes()
        {
            Screen screen;

            Size fullSize = Size.Subtract(this.Bounds.Size, this.ClientSize);

            if (this.m_owner == null || this.m_owner.Handle == IntPtr.Zero)
            {
                screen = Screen.PrimaryScreen;
            }
            else
            {
                screen = Screen.FromHandle(this.m_owner.Handle);
            }

            Size maxClientSize = screen.WorkingArea.Size;
            Size txtSize = this.m_text.GetPreferredSize(Size.Empty);

            if (System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.CaptionFont).Width > txtSize.Width)
            {
                txtSize.Width = System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.CaptionFont).Width + 25;
            }

            int width = maxClientSize.Width - fullSize.Width - 20;


            if (this.IsImageShown)
            {
                width -= c_nHorzPad + this.m_image.Width;
            }

            // Gives the text box the same area as its single line, at the aspect ratio of the
            // available width.
            float k = width / (float)txtSize.Height;
            float height = Math.Max((float)Math.Sqrt(txtSize.Height * txtSize.Width / k), (float)txtSize.Height);

            if (IsImageShown)
            {
                height = Math.Max(height, (float)m_image.Height);
            }

            txtSize = new Size((int)Math.Round(k * height), (int)Math.Round(height));
            txtSize = m_text.GetPreferredSize(txtSize);

            if (System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.CaptionFont).Width > txtSize.Width)
            {
                txtSize.Width = System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.CaptionFont).Width + 25;
            }

            if (IsImageShown)
            {
                txtSize.Height = Math.Max(txtSize.Height, m_image.Height);
            }

            Size clientSize = this.GetClientSize(txtSize);
            int btnsWidth = this.GetButtonsWidth();
            
            // Buttons wider than the content widen the text and lower its height; integer division
            // sets the new height, never below the current one.
            if (btnsWidth > clientSize.Width)
            {
                var initialWidth = txtSize.Width;
                var initialHeight = txtSize.Height;
                txtSize.Width = btnsWidth - (clientSize.Width - txtSize.Width);

                var areaneeded = Math.Max(initialWidth * initialHeight / txtSize.Width, txtSize.Height);

                if (IsImageShown)
                {
                    areaneeded = Math.Max(areaneeded, m_image.Height);
                }

                txtSize.Height = (int)Math.Round((double)areaneeded);
                
                clientSize = this.GetClientSize(txtSize);
            }
            else
            {
                this.SetButonsPadding(clientSize, btnsWidth);
            }

            Size newSize = Size.Add(clientSize, fullSize);
            // Only negative components survive the clamps, so the form shrinks only where it
            // exceeds the working area.
            Size delta = Size.Subtract(screen.WorkingArea.Size, newSize);
            if (delta.Width > 0)
            {
                delta.Width = 0;
            }
            if (delta.Height > 0)
            {
                delta.Height = 0;
            }

            if (!delta.IsEmpty)
            {
                clientSize = Size.Add(clientSize, delta);
                txtSize = Size.Add(txtSize, delta);
                if (btnsWidth < clientSize.Width)
                {
                    this.SetButonsPadding(clientSize, btnsWidth);
                }
            }

            this.ClientSize = clientSize;
            m_text.ClientSize = txtSize;
        }

        /// <summary>
        /// True once InitializeImage or InitializeSysIcon has assigned a picture; both sizing
        /// passes and GetClientSize reserve room for it.
        /// </summary>
        private bool IsImageShown
        {
            get { return this.m_image.Image != null; }
        }

        /// <summary>
        /// Looks the button up by Name in the buttons panel, so the control names and s_buttonNames
        /// must stay in step.
        /// </summary>
        private ButtonAdv GetButton(DialogResult btn)
        {
            return (ButtonAdv)this.m_buttonsPanel.Controls[s_buttonNames[(int)btn]];
        }

        /// <summary>
        /// Spreads the spare width of the row. Without details, a fixed LTR form gets half of it as
        /// left padding to center the buttons; 400 of client and 300 of buttons give 50. A
        /// resizable LTR form pushes them to the right edge, and RTL uses right padding.
        /// </summary>
        private void SetButonsPadding(Size clientSize, int btnsWidth)
        {
            int nDelta = (clientSize.Width - btnsWidth) / 2;
            Padding padding = this.m_buttonsPanel.Padding;
            if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
            {
                if (MessageBoxAdv.ButtonFont == null)
                {
                    if (details == null)
                    {
                        padding.Right = nDelta;
                    }
                    else
                    {
					   // With details, the blank spacer grows by the entire spare width, 100 in
					   // the example above, so the details button and the other buttons sit at
					   // opposite edges.
					   this.m_spaceBtn.Width = this.m_spaceBtn.Width + (clientSize.Width - btnsWidth);
					  btnsWidth = btnsWidth + (clientSize.Width- btnsWidth); 
                    }
                }
                else
                {
                    if (details == null)
                    {
                        padding.Right = nDelta;
                    }
                    else
                    {
						this.m_spaceBtn.Width = this.m_spaceBtn.Width + (clientSize.Width - btnsWidth);
					   btnsWidth = btnsWidth + (clientSize.Width- btnsWidth); 
                    }
                }
            }
            else
            {
                if (MessageBoxAdv.ButtonFont == null)
                {
                    if (details == null)
                    {
                        if (!MessageBoxAdv.CanResize)
                        {
                            padding.Left = nDelta;
                        }
                        else
                        {
                            // Uses the form's current ClientSize rather than the clientSize
                            // argument.
                            padding.Left = ClientSize.Width - GetButtonsWidth();
                        }
                    }
                    else
                    {
						this.m_spaceBtn.Width = this.m_spaceBtn.Width + (clientSize.Width - btnsWidth);
					     btnsWidth = btnsWidth + (clientSize.Width- btnsWidth); 
                    }
                }
                else
                {
                    if (details == null)
                    {
                        if (!MessageBoxAdv.CanResize)
                        {
                            padding.Left = nDelta;
                        }
                        else
                        {
                            padding.Left = ClientSize.Width - GetButtonsWidth();
                        }
                    }
                    else
                    {
						this.m_spaceBtn.Width = this.m_spaceBtn.Width + (clientSize.Width - btnsWidth);
					     btnsWidth = btnsWidth + (clientSize.Width- btnsWidth); 
                    }
                }
            }
            // Padding is a struct copy, so changes take effect only when it is assigned back here.
            this.m_buttonsPanel.Padding = padding;
        }

        /// <summary>
        /// Width is 10 + text + 10, plus 10 + image + 10 when an image is shown; height is 10 +
        /// text + 5 + panel1 + 10. Text of 300x40 with a 32-wide image and a 34-high panel gives
        /// 372x99. Both branches of the height expression give the same value.
        /// </summary>
        private Size GetClientSize(Size textSize)
        {
            Size clSize = new Size();
            clSize.Width = c_nHorzPad + textSize.Width + c_nHorzPad;

            if (this.IsImageShown)
            {
                clSize.Width += c_nHorzPad + this.m_image.Width + c_nHorzPad;
            }
            clSize.Height = details != null && details!=string.Empty ? c_nVertPad + textSize.Height + 5 + panel1.Height + c_nVertPad : c_nVertPad + textSize.Height + 5 + panel1.Height + c_nVertPad;

            return clSize;
        }

        /// <summary>
        /// Gets buttons width.
        /// </summary>
        /// <returns>Buttons width.</returns>
        private int GetCustomButtonsWidth()
        {
            // Starts from the horizontal padding and adds each button's width plus its horizontal
            // margin; two 75-wide buttons without details give 10 + 85 + 85 = 180. It also shows
            // or hides the details and spacer buttons and paints the spacer in the background
            // color.
            int btnsWidth = c_nHorzPad;
            if (details != null)
            {
                this.m_details.Visible = true;
                this.m_spaceBtn.Visible = true;
                this.m_spaceBtn.MetroColor = MessageBoxAdv.MetroColorTable.BackColor;
                this.m_spaceBtn.ForeColor = MessageBoxAdv.MetroColorTable.BackColor;
                btnsWidth += this.m_details.Width + this.m_details.Margin.Horizontal + this.m_spaceBtn.Width + this.m_spaceBtn.Margin.Horizontal;
            }
            else
            {
                this.m_details.Visible = false;
                this.m_spaceBtn.Visible = false;
            }
            foreach (var btn in this.CustomBtnCollection)
            {
                btnsWidth += btn.Width + btn.Margin.Horizontal;
            }
            return btnsWidth;
        }

        /// <summary>
        /// Gets buttons width.
        /// </summary>
        /// <returns>Buttons width.</returns>
        private int GetButtonsWidth()
        {
            // Standard-set version of the width sum, with the same side effects on the details and
            // spacer visibility. OnResize and SetButonsPadding reach it too.
            int btnsWidth = c_nHorzPad;
            if (details != null)
            {
                this.m_details.Visible = true;
                this.m_spaceBtn.Visible = true;
                this.m_spaceBtn.MetroColor = MessageBoxAdv.MetroColorTable.BackColor;
                this.m_spaceBtn.ForeColor = MessageBoxAdv.MetroColorTable.BackColor;
                btnsWidth += this.m_details.Width + this.m_details.Margin.Horizontal + this.m_spaceBtn.Width + this.m_spaceBtn.Margin.Horizontal;
            }
            else
            {
                this.m_details.Visible = false;
                this.m_spaceBtn.Visible = false;
            }
            foreach (DialogResult btn in this.GetButtons())
            {
                ButtonAdv mBtn = this.GetButton(btn);
                btnsWidth += mBtn.Width + mBtn.Margin.Horizontal;
            }
            return btnsWidth;
        }

        /// <summary>
        /// Gets localized string.
        /// </summary>
        /// <param name="btn">The button.</param>
        /// <returns>Localized string.</returns>
        private string GetLocString(DialogResult btn)
        {
            // Maps the DialogResult to its SystemLocStrings entry. Any exception from the native
            // lookup is swallowed, so failure returns null.
            string result = null;
            SystemLocStrings id = s_buttonLocIDs[(int)btn];
            try
            {
                result = NativeMethods.MB_GetString((int)id);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Gets a value indicating whether is cancelable.
        /// </summary>
        /// <value> <c>true</c> if cancelable; otherwise, <c>false</c>.</value>
        private bool IsCancelable
        {
            // AbortRetryIgnore and YesNo have no Cancel or OK exit and count as not cancelable;
            // every other set counts as cancelable.
            get
            {
                bool cancelable = true;
                switch (this.m_buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.YesNo:
                        cancelable = false;
                        break;
                }

                return cancelable;
            }
        }

        /// <summary>
        /// Called when [handle created].
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            // The filter is added only once a handle exists and removed in OnHandleDestroyed,
            // which keeps the two calls paired.
            base.OnHandleCreated(e);
            Application.AddMessageFilter(this);
            if (SystemInformation.IsSnapToDefaultEnabled)
            {
                // Queued through BeginInvoke, so the cursor moves only after the current message
                // is handled and the controls have their screen positions.
                this.BeginInvoke((MethodInvoker)this.SnapToDefault);
            }
        }

        /// <summary>
        /// Snaps to default button.
        /// </summary>
        private void SnapToDefault()
        {
            // Puts the cursor at the center of the AcceptButton; a dialog without a default button
            // is left alone.
            Control defControl = this.AcceptButton as Control;
            if (defControl == null)
                return;

            Point clientP = new Point(defControl.Width / 2, defControl.Height / 2);
            Cursor.Position = defControl.PointToScreen(clientP);
        }

        /// <summary>
        /// Called when [handle destroyed].
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            Application.RemoveMessageFilter(this);
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Called when [closing].
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is allowed when DialogResult belongs to the current set, or when the set is
            // cancelable and the result is Cancel. YesNo closed with a None result is refused,
            // OKCancel with Cancel closes, and OK alone with Cancel also closes.
            base.OnClosing(e);
            bool toCancel = true;
            foreach (var btn in this.GetButtons())
            {
                if (btn == this.DialogResult)
                {
                    toCancel = false;
                    break;
                }
            }

            e.Cancel = toCancel && (!IsCancelable || DialogResult != DialogResult.Cancel);
        }

        /// <summary>
        /// Called when [help button clicked].
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            // The caller's handler runs after the base handling and gets the same CancelEventArgs.
            base.OnHelpButtonClicked(e);
            if (this.m_helpButtonClicked != null)
            {
                this.m_helpButtonClicked(this, e);
            }
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // Handles only an unmodified Escape key-down sent to this form or one of its child
            // windows, and only while the close box is shown. OK-only dialogs answer OK; every
            // other set answers Cancel.
            if (this.IsHandleCreated && m.Msg == NativeMethods.WM_KEYDOWN && ((int)m.WParam) == NativeMethods.VK_ESCAPE && ModifierKeys == Keys.None && this.ControlBox)
            {
                if (Handle == m.HWnd || NativeMethods.IsChild(Handle, m.HWnd))
                {
                    if (m_buttons == MessageBoxButtons.OK)
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                    }
                }
            }

            // Returns false so the key message still reaches its target window.
            return false;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes all resources used.
        /// </summary>
        /// <param name="disposing">The value indicating whether to dispose all resources or just the unmanaged ones.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, never from finalization.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.m_details = new ButtonAdv();
            this.m_spaceBtn = new ButtonAdv();
            this.m_ok = new ButtonAdv();
            this.m_yes = new ButtonAdv();
            this.m_abort = new ButtonAdv();
            this.m_retry = new ButtonAdv();
            this.m_ignore = new ButtonAdv();
            this.m_no = new ButtonAdv();
            this.m_cancel = new ButtonAdv();
            this.m_buttonsPanel = new FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.messageBoxAdvDetailsContainer1 = new MessageBoxAdvDetailsContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_contentPanel = new FlowLayoutPanel();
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
            this.m_details.UseVisualStyle = true;
            this.m_details.Click += new System.EventHandler(this.M_default_Click1);
            // 
            // m_spaceBtn
            // 
            this.m_spaceBtn.AutoSize = true;
            this.m_spaceBtn.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_spaceBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_spaceBtn.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_spaceBtn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_spaceBtn.MessageBoxAdvOptionButton = true;
            this.m_spaceBtn.ForeColor = System.Drawing.Color.White;
            this.m_spaceBtn.IsBackStageButton = false;
            this.m_spaceBtn.Location = new System.Drawing.Point(5, 5);
            this.m_spaceBtn.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_spaceBtn.Name = "m_space";
            this.m_spaceBtn.Size = new System.Drawing.Size(75, 23);
            this.m_spaceBtn.TabStop=false;
            this.m_spaceBtn.TabIndex = 1;
            this.m_spaceBtn.MetroColor = System.Drawing.Color.White;
            this.m_spaceBtn.Text = "";
            this.m_spaceBtn.Visible = false;
            this.m_spaceBtn.UseVisualStyle = true;
            this.m_spaceBtn.KeepFocusRectangle=false;
            // 
            // m_ok
            // 
            this.m_ok.AutoSize = true;
            this.m_ok.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_ok.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.ForeColor = System.Drawing.Color.White;
            this.m_ok.IsBackStageButton = false;
            this.m_ok.Location = new System.Drawing.Point(600, 5);
            this.m_ok.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_ok.Name = "m_ok";
            this.m_ok.Size = new System.Drawing.Size(75, 23);
            this.m_ok.TabIndex = 2;
            this.m_ok.Text = "&OK";
            this.m_ok.UseVisualStyle = true;
            this.m_ok.Visible = false;
            // 
            // m_yes
            // 
            this.m_yes.AutoSize = true;
            this.m_yes.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_yes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_yes.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_yes.ForeColor = System.Drawing.Color.White;
            this.m_yes.IsBackStageButton = false;
            this.m_yes.Location = new System.Drawing.Point(515, 5);
            this.m_yes.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_yes.Name = "m_yes";
            this.m_yes.Size = new System.Drawing.Size(75, 23);
            this.m_yes.TabIndex = 3;
            this.m_yes.Text = "&Yes";
            this.m_yes.UseVisualStyle = true;
            this.m_yes.Visible = false;
            // 
            // m_abort
            // 
            this.m_abort.AutoSize = true;
            this.m_abort.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_abort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_abort.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_abort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.m_abort.ForeColor = System.Drawing.Color.White;
            this.m_abort.IsBackStageButton = false;
            this.m_abort.Location = new System.Drawing.Point(430, 5);
            this.m_abort.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_abort.Name = "m_abort";
            this.m_abort.Size = new System.Drawing.Size(75, 23);
            this.m_abort.TabIndex = 4;
            this.m_abort.Text = "&Abort";
            this.m_abort.UseVisualStyle = true;
            this.m_abort.Visible = false;
            // 
            // m_retry
            // 
            this.m_retry.AutoSize = true;
            this.m_retry.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_retry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_retry.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_retry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.m_retry.ForeColor = System.Drawing.Color.White;
            this.m_retry.IsBackStageButton = false;
            this.m_retry.Location = new System.Drawing.Point(90, 5);
            this.m_retry.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_retry.Name = "m_retry";
            this.m_retry.Size = new System.Drawing.Size(75, 23);
            this.m_retry.TabIndex = 5;
            this.m_retry.Text = "&Retry";
            this.m_retry.UseVisualStyle = true;
            this.m_retry.Visible = false;
            // 
            // m_ignore
            // 
            this.m_ignore.AutoSize = true;
            this.m_ignore.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_ignore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_ignore.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_ignore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.m_ignore.ForeColor = System.Drawing.Color.White;
            this.m_ignore.IsBackStageButton = false;
            this.m_ignore.Location = new System.Drawing.Point(345, 5);
            this.m_ignore.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_ignore.Name = "m_ignore";
            this.m_ignore.Size = new System.Drawing.Size(75, 23);
            this.m_ignore.TabIndex = 6;
            this.m_ignore.Text = "&Ignore";
            this.m_ignore.UseVisualStyle = true;
            this.m_ignore.Visible = false;
            // 
            // m_no
            // 
            this.m_no.AutoSize = true;
            this.m_no.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_no.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_no.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_no.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_no.ForeColor = System.Drawing.Color.White;
            this.m_no.IsBackStageButton = false;
            this.m_no.Location = new System.Drawing.Point(260, 5);
            this.m_no.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_no.Name = "m_no";
            this.m_no.Size = new System.Drawing.Size(75, 23);
            this.m_no.TabIndex = 0;
            this.m_no.Text = "&No";
            this.m_no.UseVisualStyle = true;
            this.m_no.Visible = false;
            // 
            // m_cancel
            // 
            this.m_cancel.AutoSize = true;
            this.m_cancel.Appearance = Lanvaria.Windows.Forms.ButtonAppearance.Metro;
            this.m_cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.m_cancel.BeforeTouchSize = new System.Drawing.Size(75, 23);
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.ForeColor = System.Drawing.Color.White;
            this.m_cancel.IsBackStageButton = false;
            this.m_cancel.Location = new System.Drawing.Point(175, 5);
            this.m_cancel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.Size = new System.Drawing.Size(75, 23);
            this.m_cancel.TabIndex = 0;
            this.m_cancel.Text = "&Cancel";
            this.m_cancel.UseVisualStyle = true;
            this.m_cancel.Visible = false;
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
            // MessageBoxMetroStyleFormAdv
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

        #endregion

        /// <summary>
        /// Docked at the bottom of panel1; M_default_Click1 shows and hides it through
        /// ToggleVisibility.
        /// </summary>
        internal MessageBoxAdvDetailsContainer messageBoxAdvDetailsContainer1;
        private Panel panel1;
        /// <summary>
        /// The message label; both sizing passes set its MaximumSize-bounded ClientSize.
        /// </summary>
        internal System.Windows.Forms.Label m_text;
        private Panel panel2;
        private FlowLayoutPanel m_contentPanel;
        private PictureBox m_image;

        /// <summary>
        /// Toggles the details area and resizes. Window redraw is locked with the form handle and
        /// released with IntPtr.Zero. Without ButtonFont, collapsing sets panel1 to 1.5 button
        /// heights and expanding adds the container height, or uses the designer's 130 at standard
        /// DPI; with ButtonFont the button height plus 11 is used instead.
        /// </summary>
        private void M_default_Click1(object sender, EventArgs e)
        {
            LockWindowUpdate(this.Handle);
            if (MessageBoxAdv.ButtonFont == null)
            {
                if (this.messageBoxAdvDetailsContainer1.IsVisible)
                {
                    this.messageBoxAdvDetailsContainer1.ToggleVisibility(false);
                    this.panel1.Height = m_details.Height + (m_details.Height / 2);
                    this.m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                    // heightBeforeExpand stores the form height while the details area is still
                    // open, so the next expand restores it. heightBeforeCollapse stores the height
                    // before SetMessageBoxHeight grows the form, so a collapse returns to it. Both
                    // are recorded the same way when ButtonFont is set.
                    this.heightBeforeExpand = Height;
                    this.ValidateMessageBoxSize();
                }
                else
                {
                    this.messageBoxAdvDetailsContainer1.ToggleVisibility(true);
                    if (DpiAware.GetCurrentDpi() > 96)
                    {
                        this.panel1.Height = this.GetPanelHeight() + this.messageBoxAdvDetailsContainer1.Height;
                    }
                    else
                    {
                        this.panel1.Height = 130;
                    }
                    this.m_details.Image = MessageBoxAdv.GetButtonImage("Collapse.png");
                    this.ValidateMessageBoxSize();
                    this.heightBeforeCollapse = Height;
                }
            }
            else if (this.messageBoxAdvDetailsContainer1.IsVisible)
            {
                this.messageBoxAdvDetailsContainer1.ToggleVisibility(false);
                this.panel1.Height = this.m_details.Height + 11;
                this.m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                this.heightBeforeExpand = Height;
                this.ValidateMessageBoxSize();
            }
            else
            {
                this.messageBoxAdvDetailsContainer1.ToggleVisibility(true);
                this.panel1.Height = this.m_details.Height + 11 + this.messageBoxAdvDetailsContainer1.Height;
                this.m_details.Image = MessageBoxAdv.GetButtonImage("Collapse.png");
                this.ValidateMessageBoxSize();
                this.heightBeforeCollapse = Height;
            }
            // When details open in RTL with an empty box, the text from MessageBoxAdv.detailsText
            // is put back.
            if (this.messageBoxAdvDetailsContainer1.IsVisible == true && this.RightToLeft== System.Windows.Forms.RightToLeft.Yes && this.messageBoxAdvDetailsContainer1.RichTextBox.Text==String.Empty&&MessageBoxAdv.detailsText!=String.Empty)
            {
                this.messageBoxAdvDetailsContainer1.RichTextBox.Text=MessageBoxAdv.detailsText;
            }
            LockWindowUpdate(IntPtr.Zero);
            // Runs after redraw is unlocked so the height change is painted.
            this.SetMessageBoxHeight();
        }
        /// <summary>
        /// Only fixed-size dialogs rerun the fitting pass after panel1 changes height, choosing the
        /// custom variant whenever caller button captions were given; resizable dialogs are handled
        /// by SetMessageBoxHeight.
        /// </summary>
        private void ValidateMessageBoxSize()
        {
            if (MessageBoxAdv.CanResize == false)
            {
                if (m_custombuttons != null && m_custombuttons.Length != 0)
                {
                    this.InitializeCustomButtonSizes();
                }
                else
                {
                    this.InitializeSizes();
                }
            }
            else
                return;
        }
        /// <summary>
        /// For resizable dialogs only. With a 200-pixel form, the first expand stores 200 and grows
        /// to 300 by the fixed 100. The collapse stores 300 and returns to 200, and the next expand
        /// restores 300.
        /// </summary>
        private void SetMessageBoxHeight()
        {
            if (MessageBoxAdv.CanResize == false)
                return;
            if (this.messageBoxAdvDetailsContainer1.IsVisible)
            {
                if (this.heightBeforeExpand == 0)
                {
                    this.Height = this.Height + 100;
                }
                else
                    this.Height = this.heightBeforeExpand;
            }
            else
            {
                PointToClient(m_details.Location);
                this.Height = this.heightBeforeCollapse;
            }
        }
    }
}
