/*
 * Builds and runs a themed modal message box whose details text, fonts, caption alignment and size
 * limits come from static settings on MessageBoxAdv. A constructor stores the caller's arguments,
 * shows a system icon or custom image with a sound, and reveals either the standard result buttons
 * or custom-labelled buttons in the bottom panel. It then applies fonts and reading-order options
 * and fits the client size to the text, the buttons and the screen. Static tables map
 * MessageBoxButtons to result sets and each DialogResult to a button name. Clicks, Escape and
 * closing all settle through DialogResult or ClickedIndex, and one shared border colour field
 * drives every standard button's painted outline.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Lanvaria.Runtime.InteropServices;
using System.ComponentModel;
using Lanvaria.Windows.Forms.Localization;
using System.Media;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Specifies the Office 2016 Theme color of the MessageBoxAdv window. 
    /// </summary>
    public class Office2016StyleMessageBoxAdv : MetroForm, IMessageFilter
    {
        #region Constructor

        /// <summary>
        /// Fills the static lookup tables once per type, before any instance exists, so GetButtons
        /// and GetButton can index them from the first constructor on.
        /// </summary>
        static Office2016StyleMessageBoxAdv()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the Office2016StyleMessageBoxAdv class with default values
        /// </summary>
        public Office2016StyleMessageBoxAdv()
        {
            // Creates every control, with all standard buttons hidden; the docking below and the
            // argument constructors rely on these controls already existing.
            InitializeComponent();
            
            // For resizable boxes the button strip docks to the top of the bottom panel and the
            // details container fills the rest, so expanding details grows downward. BringToFront
            // changes the z-order, which decides the docking order between panel1 and panel2.
            if(MessageBoxAdv.CanResize)
            {
                this.m_buttonsPanel.Dock = DockStyle.Top;

                this.messageBoxAdvDetailsContainer1.Dock = DockStyle.Fill;

                // In right-to-left mode the rich text box docks to the top of the details
                // container instead of keeping its default docking.
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    messageBoxAdvDetailsContainer1.RichTextBox.Dock = DockStyle.Top;
                }

                this.panel2.Dock = DockStyle.Top;

                panel1.BringToFront();
            }
        }

        /// <summary>
        /// Returns the bottom panel height used at high DPI and when expanding details. With a
        /// details button it is four thirds of that button's height (23 gives 23 + 7 = 30);
        /// otherwise it is one and a half times the first custom button (23 gives 34) or four
        /// thirds of the first standard button. The foreach returns on its first item, so only the
        /// first custom button counts.
        /// </summary>
        private int GetPanelHeight()
        {
            int defaultHeight = m_details.Height + m_details.Height/3;
            if (details != null)
            {
                return defaultHeight;
            }
            else if (CustomBtnCollection != null && CustomBtnCollection.Count > 0)
            {
                foreach (ButtonAdv btn in CustomBtnCollection)
                {
                    return btn.Height + (btn.Height / 2);
                }
            }
            else if (GetButtons().Length > 0)
            {
                ButtonAdv btn = GetButton(GetButtons()[0]);

                return btn.Height + (btn.Height / 3);
            }
            return defaultHeight;
        }

        /// <summary>
        /// Initializes a new instance of the Office2016StyleMessageBoxAdv class with the specified owner, caption, text, buttons, icon, default button, options and help button.
        /// </summary>
        public Office2016StyleMessageBoxAdv(IWin32Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, MessageBoxOptions options,
            bool bShowHelpButton, CancelEventHandler helpButtonClickHandler,
            Image image, Size sizeImage)
            : this()
        {
            // A non-empty MessageBoxAdv.detailsText turns the details feature on: details becomes
            // non-null, which many later layout branches test, and the details button gets the
            // expand glyph placed left of its text.
            if(MessageBoxAdv.detailsText != string.Empty)
            {
                this.details = MessageBoxAdv.detailsText;
                messageBoxAdvDetailsContainer1.RichTextBox.Text = this.details;
                m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                m_details.ImageAlign = ContentAlignment.MiddleLeft;
                m_details.TextImageRelation = TextImageRelation.ImageBeforeText;                
            }
            // The details area starts collapsed; M_default_Click1 toggles it later.
            messageBoxAdvDetailsContainer1.ToggleVisibility(false);
            // Above 96 DPI sizes are computed once here so measured control sizes can feed the
            // button widths; at standard DPI the bottom panel is one and a half details-button
            // heights (23 gives 34).
            if (DpiAware.GetCurrentDpi() > 96)
            {
                InitializeSizes();
            }
            else
            {
                panel1.Height = m_details.Height + m_details.Height / 2;
            }
            this.m_buttons = buttons;
            this.m_icon = icon;
            this.m_defaultButton = defaultButton;
            this.m_options = options;
            this.m_helpButtonClicked = helpButtonClickHandler;
            this.m_owner = owner;

            m_text.Text = text;
            if (DpiAware.GetCurrentDpi() > 96)
            {
                InitializeButtons();
                panel1.Height = GetPanelHeight();
            }
            // Keeps the label 70 pixels narrower than MessageBoxAdv.MaximumSize, so long text
            // wraps before reaching that width.
            m_text.MaximumSize = Size.Subtract(MessageBoxAdv.MaximumSize, new Size(70, 0));
            this.Text = caption;
            HelpButton = bShowHelpButton;
            this.CaptionAlign = MessageBoxAdv.CaptionAlign;
            this.DropShadow = MessageBoxAdv.DropShadow;
            CaptionBarHeight = 35;


            // The order matters: the image is set before sizing because IsImageShown widens the
            // client area and raises the minimum text height, buttons are made visible before
            // fonts and widths are measured, and InitializeOptions may switch to right-to-left
            // before InitializeSizes reaches SetButonsPadding.
            InitializeImage(image, sizeImage);
            InitializeButtons();

            ApplyFontSettings(buttons);
            InitializeOptions();

           
                        
            InitializeSizes();
            if (DpiAware.GetCurrentDpi() > 96)
            {
                InitializeSizes();
            }
            else
            {
                panel1.Height = m_details.Height + m_details.Height / 2;
            }
            // Fonts are applied again after sizing; when a ButtonFont is set this resets panel1 to
            // the button height plus 11, replacing the height set just above.
            ApplyFontSettings(buttons);

            // An explicitly changed MessageBoxAdv.MaximumSize wins; otherwise a fixed-size box may
            // not grow wider than its computed width but may grow to the configured maximum
            // height.
            if(MessageBoxAdv.isMaximumSizeChanged)
                this.MaximumSize = MessageBoxAdv.MaximumSize;
            else if(!MessageBoxAdv.CanResize)
                this.MaximumSize = new Size(this.Size.Width, MessageBoxAdv.MaximumSize.Height);
        }

        
        /// <summary>
        /// Initializes a new instance of the Office2016StyleMessageBoxAdv class with the specified owner, caption, text, buttons, icon, default button, options and help button.
        /// </summary>
        public Office2016StyleMessageBoxAdv(IWin32Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, MessageBoxOptions options,
            bool bShowHelpButton, CancelEventHandler helpButtonClickHandler)
            :this(owner,text,caption,buttons,icon,defaultButton,options,bShowHelpButton,helpButtonClickHandler,null,Size.Empty)
        {
            // This overload gives the details button the expand glyph even when no details text
            // was supplied.
            m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
            m_details.ImageAlign = ContentAlignment.MiddleLeft;
            m_details.TextImageRelation = TextImageRelation.ImageBeforeText;
        }


        /// <summary>
        /// Initializes a new instance of the Office2016StyleMessageBoxAdv class with the specified owner, caption, text, buttons, icon, default button, options, help button, image, icon size.
        /// </summary>      
        public Office2016StyleMessageBoxAdv(IWin32Window owner, string text, string caption,
            string[] buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, MessageBoxOptions options,
            bool bShowHelpButton, CancelEventHandler helpButtonClickHandler,
            Image image, Size sizeImage, Office2016Theme theme)
            : this()
        {
            // Same setup as the standard constructor, but the buttons come from the caller's
            // strings and the theme comes from the argument.
            if (MessageBoxAdv.detailsText != string.Empty)
            {
                this.details = MessageBoxAdv.detailsText;
                messageBoxAdvDetailsContainer1.RichTextBox.Text = this.details;
                this.m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                m_details.ImageAlign = ContentAlignment.MiddleLeft;
                m_details.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
            this.messageBoxAdvDetailsContainer1.ToggleVisibility(false);
            if (DpiAware.GetCurrentDpi() > 96)
            {
                InitializeCustomButtonSizes();
            }
            else
            {
                this.panel1.Height = this.m_details.Height + this.m_details.Height / 2;
            }
            this.m_custombuttons = buttons;
            this.m_icon = icon;
            this.m_defaultButton = defaultButton;
            this.m_options = options;
            this.m_helpButtonClicked = helpButtonClickHandler;
            this.m_owner = owner;
            
            this.m_text.Text = text;
            if (DpiAware.GetCurrentDpi() > 96)
            {
                // At high DPI the custom buttons are created now so sizing can measure them;
                // clearing the flag stops the later call from creating a second set.
                this.InitializeCustomButtons(this.m_custombuttons);
                this.canInitializeCustomButtons = false;
                this.panel1.Height = GetPanelHeight();
            }
            this.m_text.MaximumSize = Size.Subtract(MessageBoxAdv.MaximumSize, new Size(70, 0));
            this.Text = caption;
            this.HelpButton = bShowHelpButton;
            this.CaptionAlign = MessageBoxAdv.CaptionAlign;
            this.DropShadow = MessageBoxAdv.DropShadow;
            this.CaptionBarHeight = 35;
            Office2016Theme = theme;

            this.CaptionBarHeight = 35;
            
            InitializeImage(image, sizeImage);
            // Creates the custom buttons here unless the high-DPI path above already did.
            if (this.canInitializeCustomButtons)
                this.InitializeCustomButtons(this.m_custombuttons);
            // Restores the flag so it suppresses only that one duplicate creation.
            this.canInitializeCustomButtons = true;
            ApplyFontSettings(buttons);
            InitializeOptions();
         
            // Custom sizing sums CustomBtnCollection instead of the standard result buttons.
            InitializeCustomButtonSizes();

            if (MessageBoxAdv.isMaximumSizeChanged)
                this.MaximumSize = MessageBoxAdv.MaximumSize;
            else if (!MessageBoxAdv.CanResize)
                this.MaximumSize = new Size(this.Size.Width, MessageBoxAdv.MaximumSize.Height);        
        }

        #endregion

        #region Mouse Event
        /// <summary>
        /// Custom buttons store their pressed colours on the sender itself, unlike the standard
        /// buttons, which share the bordercolor field; the sender is expected to be a ButtonExt.
        /// </summary>
        private void CustomButtonsMouseDown(object sender, MouseEventArgs e)
        {
                (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#2b579a");
                (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }      
      
        /// <summary>
        /// Restores the rest colours for the current theme; for any other theme value the button
        /// keeps its hover or pressed colours. The Colorful rest fill here differs from the
        /// standard buttons' Colorful fill.
        /// </summary>
        private void CustomButtonsMouseLeave(object sender, EventArgs e)
        {
           
                if (this.Office2016Theme == Office2016Theme.DarkGray)
                {
                    (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#444444");
                    (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#d4d4d4");
                }
                else if (this.Office2016Theme == Office2016Theme.Colorful)
                {
                    (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#ababab");
                    (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#e6e6e6");
                }
                else if(this.Office2016Theme == Office2016Theme.White)
                {
                    (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#ababab");
                    (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#f9f9f9");
                }
           
        }       
        /// <summary>
        /// Hover colours, undone by CustomButtonsMouseLeave.
        /// </summary>
        private void CustomButtonsMouseEnter(object sender, EventArgs e)
        {
                (sender as ButtonExt).BorderColor = ColorTranslator.FromHtml("#2b579a");
                (sender as ButtonExt).MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }
        #endregion

        #region Initialize ButtonTextAndResults
        /// <summary>
        /// Builds each lookup table only while it is still null, so repeated calls leave existing
        /// tables unchanged.
        /// </summary>
        static void Initialize()
        {
            if (s_buttons == null)
            {
                // Rows are indexed by the integer value of MessageBoxButtons, so the row order
                // must follow that enum; each row lists results in on-screen order, e.g.
                // YesNoCancel (3) gives Yes, No, Cancel.
                s_buttons = new DialogResult[][]
			    {  
                    new DialogResult[]   { DialogResult.OK },                                                   // OK                                                      
                    new DialogResult[]   { DialogResult.OK,     DialogResult.Cancel },                          // OKCancel                                               
                    new DialogResult[]   { DialogResult.Abort,  DialogResult.Retry,    DialogResult.Ignore },   // AbortRetryIgnore                           
                    new DialogResult[]   { DialogResult.Yes,    DialogResult.No,       DialogResult.Cancel },   // YesNoCancel                                    
                    new DialogResult[]   { DialogResult.Yes,    DialogResult.No },                              // YesNo                                
                    new DialogResult[]   { DialogResult.Retry,  DialogResult.Cancel }                           // RetryCancel      
                };
            }//if s_buttons

            if (s_buttonNames == null)
            {
                // Indexed by the integer value of DialogResult: None (0) has no button, OK (1)
                // maps to "m_ok", and so on up to No (7) mapping to "m_no". The names must match
                // the Name values set in InitializeComponent, because GetButton looks controls up
                // by name.
                s_buttonNames = new string[]     // Note:  ordering based on DialogResult
                {
                    null,
                    "m_ok",
                    "m_cancel",
                    "m_abort",
                    "m_retry",
                    "m_ignore",
                    "m_yes",
                    "m_no",
                };
            }//if s_buttonNames

            if (s_buttonLocIDs == null)
            {
                // Also indexed by DialogResult, so slot 0 for None holds Close; GetLocString
                // passes the chosen entry's integer value to the native string lookup.
                s_buttonLocIDs = new SystemLocStrings[]     // Note:  ordering based on DialogResult
                {
                    SystemLocStrings.Close,
                    SystemLocStrings.OK,
                    SystemLocStrings.Cancel,
                    SystemLocStrings.Abort,
                    SystemLocStrings.Retry,
                    SystemLocStrings.Ignore,
                    SystemLocStrings.Yes,
                    SystemLocStrings.No,
                    
                };
            }//if s_buttonLocIDs
        }

        #endregion

        #region Initailize CustomButton 

        /// <summary>
        /// Custom buttons in creation order; the width, panel height, colour and click routines
        /// walk this list.
        /// </summary>
        private List<ButtonAdv> CustomBtnCollection = new List<ButtonAdv>();
        /// <summary>
        /// Spacer control inserted at child index 1 of the buttons panel when a resizable box has
        /// details; OnResize sets its width so the result buttons are pushed to the far side while
        /// the details button stays first.
        /// </summary>
        Control detailButtonSpace = new Control();
      
        /// <summary>
        /// Position of the clicked custom button; stays -1 until Btn_Click sets it.
        /// </summary>
        internal int ClickedIndex = -1;

        /// <summary>
        /// Custom button fill and text colours, copied to each button at creation and again by
        /// updateCustomButtonColor; Color.Empty is assigned as it is.
        /// </summary>
        internal Color CustomButtonsForeColor = Color.Empty;

        internal Color CustomButtonsBackColor = Color.Empty;

        /// <summary>
        /// Lets the high-DPI path in the custom constructor create the buttons early and suppress
        /// the second creation.
        /// </summary>
        bool canInitializeCustomButtons = true;

        /// <summary>
        /// Border colour shared by every standard button's Paint handler and by
        /// CustomButtons_Paint; any hover, leave or press handler on a standard button overwrites
        /// it, so whichever button repaints next draws with the latest value.
        /// </summary>
        internal Color bordercolor = Color.Black;

        /// <summary>
        /// Creates one ButtonExt per string and places it in the buttons panel after the details
        /// and space buttons. Each button's Name is the raw string and its Text the
        /// ampersand-prefixed form, which ApplyFontSettings and CustomButtons_Paint compare
        /// against; duplicate strings give two buttons with the same name.
        /// </summary>
        private void InitializeCustomButtons(string[] m_customBtnCollection)
        {
            //set the color of the button border 
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
               
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
            }
            else if (this.Office2016Theme == Office2016Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                
            }

            //Need to call before adding custom button else delaing with custom button index become problem
            int btnIndex = 0;
            // The spacer is appended with zero width and moved to index 1 after the loop, which
            // shifts every custom button one place right; Btn_Click subtracts that extra place.
            if (MessageBoxAdv.detailsText != string.Empty && MessageBoxAdv.CanResize)
            {
                detailButtonSpace.Width = 0;
                m_buttonsPanel.Controls.Add(detailButtonSpace);
            }
           

            // The label switches to the localized "Info" string only when the resource returns
            // something other than the key itself; the index then starts at 2 to skip the details
            // and space buttons at child indices 0 and 1.
            if (details != null && details != string.Empty)
            {
                string buttonDetailsLocSRValue = SR.GetString("Info");
                if (buttonDetailsLocSRValue != null && buttonDetailsLocSRValue != "Info")
                {
                    this.m_details.Text = SR.GetString("Info");
                }
                btnIndex += 2;
            }

            foreach (string customBtn in m_customBtnCollection)
            {
                ButtonExt btn = new ButtonExt();
                btn.Text = customBtn;
                btn.AutoSize = true;
                btn.CustomButton = true;
                btn.Appearance = ButtonAppearance.Metro;
                btn.IsBackStageButton = false;
                btn.Margin = new System.Windows.Forms.Padding(5, 5, 5, 8);
                btn.Name = customBtn;
                // This overwrites the plain text set above; matching code elsewhere compares
                // against this ampersand-prefixed form.
                btn.Text = "&" + customBtn;
                btn.UseVisualStyle = true;
                btn.MouseEnter += new EventHandler(CustomButtonsMouseEnter);
                btn.MouseLeave += new EventHandler(CustomButtonsMouseLeave);
                btn.MouseDown += new MouseEventHandler(CustomButtonsMouseDown);
                btn.Paint += new PaintEventHandler(this.CustomButtons_Paint);
                btn.Visible = true;
                btn.MetroColor = CustomButtonsBackColor;
                btn.ForeColor = CustomButtonsForeColor;
                // Tab order and child index advance together. Without details the first custom
                // button gets TabIndex 1 and child index 1, right after the hidden details button;
                // with details it gets 3 and child index 3, after details, space and the hidden
                // retry button.
                btn.TabIndex = ++btnIndex;
                btn.Click += new EventHandler(this.Btn_Click);
                m_buttonsPanel.Controls.Add(btn);
                CustomBtnCollection.Add(btn);
                m_buttonsPanel.Controls.SetChildIndex(btn, btnIndex);
            }

            if(MessageBoxAdv.detailsText != string.Empty && MessageBoxAdv.CanResize)
            {
                m_buttonsPanel.Controls.SetChildIndex(detailButtonSpace, 1);
            }

            // Removing the control box also makes PreFilterMessage ignore Escape, so a
            // custom-button box is answered through its buttons.
            this.ControlBox = false;
            
        }


        /// <summary>
        /// Outlines a custom button. With details text it uses the details button's bounds,
        /// otherwise the bounds of the last custom button whose text matches, so every custom
        /// button is drawn at that one size. Above 96 DPI each button uses its own DisplayRectangle
        /// instead.
        /// </summary>
        void CustomButtons_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = Rectangle.Empty;            
            
           if(MessageBoxAdv.detailsText != string.Empty)
           {
               Bounds = this.m_details.Bounds;
           }
           else
           {
               // The cast to ButtonAdv in this loop needs every panel child to be a ButtonAdv;
               // that holds in this branch because the plain spacer is only added when details
               // text exists.
               foreach (ButtonAdv control in m_buttonsPanel.Controls)
               {
                   foreach (string button in m_custombuttons)
                   {
                       if (control.Text == "&" + button && control is ButtonExt && (control as ButtonExt).CustomButton)
                           Bounds = control.Bounds;
                   }
               }
           }
            
            Rectangle fullSize = Rectangle.Empty;
            // The rectangle starts at the button's own origin and is shrunk by 2 in width and 1 in
            // height, so a 75 by 23 source gives a 73 by 22 outline.
            if (DpiAware.GetCurrentDpi() > 96)
            {                
                Rectangle rect = (sender as ButtonExt).DisplayRectangle;
                fullSize = new Rectangle(0, 0, rect.Width - 2, rect.Height - 1);
            }
            else
            {
                fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);
            }
            

            e.Graphics.DrawRectangle(pen, fullSize);
        }


        /// <summary>
        /// Pushes the current custom colour fields onto buttons already created; buttons created
        /// later read the fields themselves.
        /// </summary>
        internal void updateCustomButtonColor()
        {
          
            foreach (ButtonAdv button in CustomBtnCollection)
            {
                    button.MetroColor = CustomButtonsBackColor;
                    button.ForeColor = CustomButtonsForeColor;
            }
               
            
        }

        /// <summary>
        /// Records which custom button was pressed, detaches this handler from every button so no
        /// later click can change the value, and closes the form.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            // The subtraction removes the controls ahead of the custom buttons. Without details
            // the first button sits at child index 1 and yields 1; on a fixed-size box with
            // details it sits at 3 behind details, space and retry, giving 3 - 2 = 1; on a
            // resizable box the spacer at index 1 moves it to 4, giving 4 - 3 = 1.
            ClickedIndex = this.details != null ? 
                (CustomBtnCollection != null && CustomBtnCollection.Count > 0 && MessageBoxAdv.CanResize) ? this.m_buttonsPanel.Controls.IndexOf(sender as ButtonAdv) - 3 :
                this.m_buttonsPanel.Controls.IndexOf(sender as ButtonAdv) - 2 :
                this.m_buttonsPanel.Controls.IndexOf(sender as ButtonAdv);

            // The spacer is a plain Control and fails the type test, so it is skipped.
            for (int i = 0; i < m_buttonsPanel.Controls.Count; i++)
            {
                if (m_buttonsPanel.Controls[i] is ButtonAdv)
                {
                    (m_buttonsPanel.Controls[i] as ButtonAdv).Click -= Btn_Click;
                }
            }
           
            Close();
        }
        /// <summary>
        /// Returns the widest of the given result buttons, never less than the seed;
        /// InitializeButtons seeds it with the details button width so every shown button shares
        /// one width at high DPI.
        /// </summary>
        private int GetMaximumWidth(DialogResult[] buttonsAdv, int maximumWidth)
        {
            foreach (DialogResult btn in buttonsAdv)
            {
                maximumWidth = Math.Max(GetButton(btn).Width, maximumWidth);
            }
            return maximumWidth;
        }
      
        /// <summary>
        /// Shows the buttons for m_buttons in table order, localizes their text, sets tab and child
        /// order, picks the accept button and fills it with the theme's default colour. m_buttons
        /// and m_defaultButton must be assigned before this runs.
        /// </summary>
        private void InitializeButtons()
        {
            if (MessageBoxAdv.detailsText != string.Empty && MessageBoxAdv.CanResize)
            {
                this.detailButtonSpace.Width = 0;
                m_buttonsPanel.Controls.Add(detailButtonSpace);
            }
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
            }
            else if(this.Office2016Theme == Office2016Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
            }
            DialogResult[] amButtons = GetButtons();

            //To handle tab order
            int tabIndex = 0;

            // With details the result buttons start at index 3, after details (0), space (1) and
            // whatever control now sits at 2.
            if (details != null)
            {
                string buttonDetailsLocSRValue = SR.GetString("Info");
                if (buttonDetailsLocSRValue != null && buttonDetailsLocSRValue != "Info")
                {
                    this.m_details.Text = SR.GetString("Info");
                }
                tabIndex += 2;
            }

            foreach (DialogResult dr in amButtons)
            {
                ButtonAdv btn = GetButton(dr);               
                // The resource key is the DialogResult name, e.g. "Yes"; a null or empty lookup
                // keeps the designer text such as "&Yes".
                string buttonLocSRValue = SR.GetString(dr.ToString());
                if ( !string.IsNullOrEmpty(buttonLocSRValue))
                {
                    btn.Text = buttonLocSRValue;
                }

                
                btn.TabIndex = ++tabIndex;                
                // Moving each button to its tab index in turn makes the flow panel show them in
                // table order; e.g. YesNo without details puts Yes at child 1 and No at child 2.
                m_buttonsPanel.Controls.SetChildIndex(btn, tabIndex);
                btn.Visible = true;
                // Above 96 DPI each shown button gets the larger of the widest result or details
                // button and its own measured width, so all end up equally wide.
                if (DpiAware.GetCurrentDpi() > 96)
                {
                    btn.Width = Math.Max(GetMaximumWidth(amButtons, m_details.Width), MessageBoxAdv.GetButtonWidth(btn, this.CreateGraphics()));
                }
                
            }//foreach DialogResult

            // The spacer is moved behind the details button only after the result buttons are
            // placed, so their index arithmetic is not disturbed.
            if(MessageBoxAdv.detailsText != string.Empty && MessageBoxAdv.CanResize)
            {
                m_buttonsPanel.Controls.SetChildIndex(detailButtonSpace, 1);
            }

            // Button1 to Button3 select positions 0 to 2 in the table row; a position past the row
            // length, such as Button3 for OKCancel, or any other value, leaves the box without an
            // accept button.
            int defaultButtonIndex = -1;
                        
            switch (m_defaultButton)
                {
                    case MessageBoxDefaultButton.Button1:
                        defaultButtonIndex = 0;
                        break;

                    case MessageBoxDefaultButton.Button2:
                        defaultButtonIndex = 1;
                        break;


                    case MessageBoxDefaultButton.Button3:
                        defaultButtonIndex = 2;
                        break;

                }//switch

                if (defaultButtonIndex >= 0 && defaultButtonIndex < amButtons.Length)
                {
                    ButtonAdv btn = GetButton(amButtons[defaultButtonIndex]);
                    AcceptButton = btn;
                    if (this.details != null)
                    {
                        // Focus starts on the details button when one exists, otherwise on the
                        // default button.
                        this.m_details.Select();
                    }
                    else
                    {
                        btn.Select();
                    }
                    
                    // The default button is filled with the theme's accent colour, and on DarkGray
                    // its text turns white; its MouseLeave handler later replaces this fill with
                    // the theme's rest colour.
                    if (this.Office2016Theme == Office2016Theme.DarkGray)
                    {
                        btn.MetroColor = ColorTranslator.FromHtml("#262626");
                        btn.ForeColor = Color.White;
                    }
                    else if (this.Office2016Theme == Office2016Theme.Colorful)
                    {
                        btn.MetroColor = ColorTranslator.FromHtml("#2b579a");
                    }
                    else if(this.Office2016Theme == Office2016Theme.White)
                    {
                        btn.MetroColor = ColorTranslator.FromHtml("#2b579a");
                    }
                }//if

            // The close box is shown only for cancellable sets, and PreFilterMessage also requires
            // it before handling Escape.
            ControlBox = IsCancelable;
        }

        /// <summary>
        /// Result row for m_buttons; a value outside the six rows throws IndexOutOfRangeException.
        /// </summary>
        DialogResult[] GetButtons()
		{
                return s_buttons[(int)m_buttons];
		}
        #endregion

        #region Initialize Image and Options
        /// <summary>
        /// A caller image replaces the system icon and plays the plain beep; without an image the
        /// icon choice decides both picture and sound.
        /// </summary>
        void InitializeImage(Image image, Size sizeImage)
        {
            SystemSound sound = SystemSounds.Beep;

            if( image == null )
            {
                sound = InitializeSysIcon();
            }
            else
            {
                // An empty size keeps the image's own size, so a 32 by 32 image with Size.Empty
                // shows at 32 by 32; any other size stretches the image to fit.
                m_image.Size = sizeImage.IsEmpty ? image.Size : sizeImage;
                m_image.Image = image;
                m_image.Visible = true;
            }

            sound.Play();
        }

        /// <summary>
        /// Maps m_icon to a system icon and sound. Error and Stop share Hand's value, Warning
        /// shares Exclamation's and Information shares Asterisk's, so they land in the same cases;
        /// None falls to the default with a beep and no icon.
        /// </summary>
        SystemSound InitializeSysIcon()
        {
            SystemSound sound;

            Icon icon = null;
            switch( m_icon )
            {
                case MessageBoxIcon.Hand:
                    icon = SystemIcons.Hand;
                    sound = SystemSounds.Hand;
                    break;

                case MessageBoxIcon.Question:
                    icon = SystemIcons.Question;
                    sound = SystemSounds.Question;
                    break;

                case MessageBoxIcon.Exclamation:
                    icon =  SystemIcons.Exclamation;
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

            if( icon != null )
            {
                // The shared system icon is cloned so the copy can be disposed after its bitmap is
                // taken, leaving the system instance untouched.
                icon = (Icon)icon.Clone();
                m_image.Size = icon.Size;
                m_image.Image = icon.ToBitmap();
                m_image.Visible = true;
                icon.Dispose();
            }

            return sound;
        }

        /// <summary>
        /// The two MessageBoxOptions flags are tested independently, so both may apply at once;
        /// sizing that runs after this sees the right-to-left setting.
        /// </summary>
        void InitializeOptions()
		{
            if( (m_options & MessageBoxOptions.RtlReading) != 0 )
			{
				RightToLeft = RightToLeft.Yes;
				RightToLeftLayout = true;
			}

            if( (m_options & MessageBoxOptions.RightAlign) != 0 )
			{
				m_text.TextAlign = ContentAlignment.MiddleRight;
			}
		}
        #endregion

        #region Initialize Size
        /// <summary>
        /// Sizes the form for custom buttons the same way InitializeSizes does for standard ones,
        /// except that the minimum panel width comes from GetCustomButtonsWidth.
        /// </summary>
        void InitializeCustomButtonSizes()
        {
            // Calc constant size of non-client part of form
            Size borderSize = Size.Subtract(this.Bounds.Size, this.ClientSize);

            // Calc screen size taking into account the owner window
            Screen screen = m_owner == null || m_owner.Handle == IntPtr.Zero
                ? Screen.PrimaryScreen : Screen.FromHandle(m_owner.Handle);
            Size maxBounds = screen.WorkingArea.Size;

            // Get text preferred size
            Size preferredTextSize = m_text.GetPreferredSize(Size.Empty);
            //Get text size
            if (TextRenderer.MeasureText(this.Text, this.CaptionFont).Width > preferredTextSize.Width)
            {
                preferredTextSize.Width = TextRenderer.MeasureText(this.Text, this.CaptionFont).Width + 25;
            }
            // Calc golden ratio for client size without obligatory part taken by buttons.
            int width = maxBounds.Width - borderSize.Width - 2 * c_nHorzPad;
            if (IsImageShown)
                width -= 2 * 5 + m_image.Width;
            float ratio = (float)width / preferredTextSize.Height;

            // Calc good text size preserving golden ratio
            float height = Math.Max((float)Math.Sqrt((double)preferredTextSize.Height * (double)preferredTextSize.Width / ratio), (float)preferredTextSize.Height);
            if (IsImageShown)
                height = Math.Max(height, m_image.Height);

            preferredTextSize = new Size(
                (int)Math.Round(ratio * height),
                (int)Math.Round(height));

            preferredTextSize = m_text.GetPreferredSize(preferredTextSize);

            //Get text size
            if (TextRenderer.MeasureText(this.Text, this.CaptionFont).Width > preferredTextSize.Width)
            {
                preferredTextSize.Width = TextRenderer.MeasureText(this.Text, this.CaptionFont).Width + 25;
            }

            // Correct size accounting for wrapping.
            if (IsImageShown)
                preferredTextSize.Height = Math.Max(preferredTextSize.Height, m_image.Height);

            // Calc result client size by adding paddings
            Size preferredClientSize = GetClientSize(preferredTextSize);

            // Calc minimum needed width of client size and adjust client size if its too narrow

            int minimumPanelWidth = GetCustomButtonsWidth();

            if (minimumPanelWidth > preferredClientSize.Width)
            {
                float prevWidth = preferredTextSize.Width;
                float prevHeight = preferredTextSize.Height;
                preferredTextSize.Width = minimumPanelWidth - (preferredClientSize.Width - preferredTextSize.Width);
                float rh = Math.Max(prevWidth * prevHeight / preferredTextSize.Width, (float)preferredTextSize.Height);
                if (IsImageShown)
                    rh = Math.Max(rh, m_image.Height);

                preferredTextSize.Height = (int)Math.Round(rh);

                // Correct the client size if text height in new calculated.
                preferredClientSize = GetClientSize(preferredTextSize);
            }
            else
            {
                //Set buttons padding when the client size is greater than the button width
                SetButonsPadding(preferredClientSize, minimumPanelWidth);
            }

            // Calc the preferred size for whole form
            Size preferredSize = Size.Add(preferredClientSize, borderSize);

            // Calc size difference between the screen and the form sizes
            Size adjustSize = Size.Subtract(maxBounds, preferredSize);
            if (adjustSize.Width > 0) adjustSize.Width = 0;
            if (adjustSize.Height > 0) adjustSize.Height = 0;

            // Finally adjust sizes
            if (!adjustSize.IsEmpty)
            {
                preferredClientSize = Size.Add(preferredClientSize, adjustSize);
                preferredTextSize = Size.Add(preferredTextSize, adjustSize);

                if (minimumPanelWidth < preferredClientSize.Width)
                {
                    //Need to set the buttons padding when the form gets larger
                    SetButonsPadding(preferredClientSize, minimumPanelWidth);

                }
            }

            // Set actual sizes of form and text
            ClientSize = preferredClientSize;
            m_text.ClientSize = preferredTextSize;
        }

        /// <summary>
        /// Fits the form around the text and buttons. It starts from the label's unwrapped size,
        /// proposes a text box whose shape follows the width available on screen, lets the label
        /// wrap inside it, then either widens the text for the buttons or pads the buttons, and
        /// finally shrinks client and text sizes by any overflow past the screen's working area.
        /// </summary>
        void InitializeSizes()
        {
            // Calc constant size of non-client part of form
            Size borderSize = Size.Subtract(this.Bounds.Size, this.ClientSize);

            // Calc screen size taking into account the owner window
            Screen screen = m_owner == null || m_owner.Handle == IntPtr.Zero
                ? Screen.PrimaryScreen : Screen.FromHandle(m_owner.Handle);
            // Uses the working area of the owner's screen, or of the primary screen when there is
            // no owner handle.
            Size maxBounds = screen.WorkingArea.Size;

            // Get text preferred size
            Size preferredTextSize = m_text.GetPreferredSize(Size.Empty);
            //Get text size
            if (TextRenderer.MeasureText(this.Text, this.CaptionFont).Width > preferredTextSize.Width)
            {
                // A caption wider than the text widens the text area to the caption width plus 25.
                preferredTextSize.Width = TextRenderer.MeasureText(this.Text, this.CaptionFont).Width + 25;
            }
            // Calc golden ratio for client size without obligatory part taken by buttons.
            int width = maxBounds.Width - borderSize.Width - 2 * c_nHorzPad;
            if (IsImageShown)
                width -= 2 * 5 + m_image.Width;
            // Ratio of the available width to one text height. The next statement picks the height
            // of a box with that ratio and the text's area, never below one line: 600 by 20 text
            // with 1000 available gives ratio 50 and sqrt(20 * 600 / 50), about 15.5, raised to
            // 20, so the proposal is 1000 by 20.
            float ratio = (float)width / preferredTextSize.Height;

            // Calc good text size preserving golden ratio
            float height = Math.Max((float)Math.Sqrt((double)preferredTextSize.Height * (double)preferredTextSize.Width / ratio), (float)preferredTextSize.Height);
            // An image taller than the text sets the minimum height.
            if (IsImageShown)
                height = Math.Max(height, m_image.Height);

            preferredTextSize = new Size(
                (int)Math.Round(ratio * height),
                (int)Math.Round(height));

            // The label reports its wrapped size for the proposed box, which may differ from the
            // proposal.
            preferredTextSize = m_text.GetPreferredSize(preferredTextSize);

            //Get text size
            if (TextRenderer.MeasureText(this.Text, this.CaptionFont).Width > preferredTextSize.Width)
            {
                preferredTextSize.Width = TextRenderer.MeasureText(this.Text, this.CaptionFont).Width + 25;
            }

            // Correct size accounting for wrapping.
            if (IsImageShown)
                preferredTextSize.Height = Math.Max(preferredTextSize.Height, m_image.Height);

            // Calc result client size by adding paddings
            Size preferredClientSize = GetClientSize(preferredTextSize);

            // Calc minimum needed width of client size and adjust client size if its too narrow
            int minimumPanelWidth = GetButtonsWidth();
            // When the buttons need more than the client width, the text is widened so the client
            // matches them: text 200 wide, client 240 and buttons 300 give text width 300 - 40 =
            // 260, and the height stays at least its previous value.
            if (minimumPanelWidth > preferredClientSize.Width)
            {
                float prevWidth = preferredTextSize.Width;
                float prevHeight = preferredTextSize.Height;
                preferredTextSize.Width = minimumPanelWidth - (preferredClientSize.Width - preferredTextSize.Width);
                float rh = Math.Max(prevWidth * prevHeight / preferredTextSize.Width, (float)preferredTextSize.Height);
                if (IsImageShown)
                    rh = Math.Max(rh, m_image.Height);

                preferredTextSize.Height = (int)Math.Round(rh);

                // Correct the client size if text height in new calculated.
                preferredClientSize = GetClientSize(preferredTextSize);
            }
            else
            {
                //Set buttons padding when the client size is greater than the button width
                SetButonsPadding(preferredClientSize, minimumPanelWidth);
            }

            // Calc the preferred size for whole form
            Size preferredSize = Size.Add(preferredClientSize, borderSize);

            // Calc size difference between the screen and the form sizes
            Size adjustSize = Size.Subtract(maxBounds, preferredSize);
            // Only overflow is applied, so the form shrinks to fit the screen but never grows: a
            // 1400 by 300 form on a 1280 by 720 area loses 120 pixels of width, and the text loses
            // the same.
            if (adjustSize.Width > 0) adjustSize.Width = 0;
            if (adjustSize.Height > 0) adjustSize.Height = 0;

            // Finally adjust sizes
            if (!adjustSize.IsEmpty)
            {
                preferredClientSize = Size.Add(preferredClientSize, adjustSize);
                preferredTextSize = Size.Add(preferredTextSize, adjustSize);

                // After shrinking, the buttons are padded again if the client is still wider than
                // they need.
                if (minimumPanelWidth < preferredClientSize.Width)
                {
                    //Need to set the buttons padding when the form gets larger
                    SetButonsPadding(preferredClientSize, minimumPanelWidth);                   
                }
            }

            // Set actual sizes of form and text
            ClientSize = preferredClientSize;
            m_text.ClientSize = preferredTextSize;
        }

        /// <summary>
        /// True once an image or system icon has been assigned; it adds the image and its paddings
        /// to the client width and raises the minimum text height.
        /// </summary>
        bool IsImageShown
        {
            get { return this.m_image.Image != null; }
        }

        /// <summary>
        /// Applies MessageBoxAdv fonts to a custom-button box. The button font goes only to custom
        /// buttons whose text is the ampersand form of one of the strings, and panel1 becomes the
        /// last matched button's height plus 11; if nothing matches, btnHeight keeps its earlier
        /// value.
        /// </summary>
        void ApplyFontSettings(string[] buttons)
        {
            if (MessageBoxAdv.CaptionFont != null)
                this.CaptionFont = MessageBoxAdv.CaptionFont;
            if (MessageBoxAdv.DetailsFont != null)
                this.messageBoxAdvDetailsContainer1.RichTextBox.Font = MessageBoxAdv.DetailsFont;
            if (MessageBoxAdv.ButtonFont != null)
            {
                foreach (ButtonAdv control in m_buttonsPanel.Controls.OfType<ButtonAdv>())
                {
                    foreach (string button in buttons)
                    {
                        if (control.Text == "&" + button && control is ButtonExt && (control as ButtonExt).CustomButton)
                        {
                            control.Font = MessageBoxAdv.ButtonFont;
                            this.btnHeight = control.Height;
                            
                        }
                    }
                }

                if (MessageBoxAdv.detailsText != string.Empty)
                {
                    m_details.Font = MessageBoxAdv.ButtonFont;
                }
                panel1.Height = btnHeight + 11;
            }
            if (MessageBoxAdv.MessageFont != null)
                this.m_text.Font = MessageBoxAdv.MessageFont;
        }

        /// <summary>
        /// Same for a standard box: every button except option buttons such as the space button
        /// gets the button font, and one representative button of the current set gives the panel
        /// height, e.g. a 30 pixel Yes button makes panel1 41.
        /// </summary>
        void ApplyFontSettings(MessageBoxButtons buttons)
        {
            if (MessageBoxAdv.CaptionFont != null)
                this.CaptionFont = MessageBoxAdv.CaptionFont;
            if (MessageBoxAdv.DetailsFont != null)
                this.messageBoxAdvDetailsContainer1.RichTextBox.Font = MessageBoxAdv.DetailsFont;
            if (MessageBoxAdv.ButtonFont != null)
            {
                foreach (ButtonAdv control in m_buttonsPanel.Controls.OfType<ButtonAdv>())
                {
                    if (!control.MessageBoxAdvOptionButton)
                        control.Font = MessageBoxAdv.ButtonFont;

                }
                switch (buttons)
                {
                    case MessageBoxButtons.OK:                    
                    case MessageBoxButtons.OKCancel:
                        this.btnHeight = m_ok.Height;
                        break;
                    case MessageBoxButtons.AbortRetryIgnore:
                    case MessageBoxButtons.RetryCancel:
                        this.btnHeight = m_retry.Height;
                        break;
                    case MessageBoxButtons.YesNoCancel:
                    case MessageBoxButtons.YesNo:
                        this.btnHeight = m_yes.Height;
                        break;

                }
                panel1.Height = btnHeight + 11;
            }
            if (MessageBoxAdv.MessageFont != null)
                this.m_text.Font = MessageBoxAdv.MessageFont;

            
        }
        #endregion

        #region Miscellaneous

        /// <summary>
        /// Only resizable boxes lay out again here. Without details the buttons panel gets a left
        /// padding equal to the unused width, right-aligning the buttons with 10 pixels on the
        /// right. With details the spacer takes the unused width instead: a 400 wide client, 250 of
        /// buttons and a spacer margin of 6 give a 144 wide spacer.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            
            if(MessageBoxAdv.CanResize)
            {
                if(MessageBoxAdv.detailsText == string.Empty)
                {
                    //We will get the proper buttonWidth only while resizing. So need to get buttonswidth using custom method and set the button panel padding.
                    this.m_buttonsPanel.Padding = new Padding(this.ClientSize.Width - this.GetButtonsWidth(), 0, 10/*Right Padding*/, 0);
                }
                else if(MessageBoxAdv.detailsText != string.Empty)
                {
                    if (this.messageBoxAdvDetailsContainer1.Visible)
                    {
                        // While details are shown the bottom panel takes all the height below the
                        // content panel, so the details grow with the form.
                        panel1.Height = this.Height - this.panel2.Height;
                    }
                    detailButtonSpace.BackColor = ColorTable.FormBackground;
                    detailButtonSpace.Width = (CustomBtnCollection != null && CustomBtnCollection.Count > 0) ? this.ClientSize.Width - this.GetCustomButtonsWidth() - detailButtonSpace.Margin.Horizontal :
                        this.ClientSize.Width - this.GetButtonsWidth() - detailButtonSpace.Margin.Horizontal;
                }
            }

            base.OnResize(e);
        }

        /// <summary>
        /// Finds a standard button by name through s_buttonNames, e.g. DialogResult.Yes (6) gives
        /// "m_yes"; the cast needs that control to be a ButtonAdv.
        /// </summary>
        ButtonAdv GetButton(DialogResult btn)
		{
			return (ButtonAdv)m_buttonsPanel.Controls[s_buttonNames[(int)btn]];
		}

        /// <summary>
        /// Spreads spare client width around the buttons. Without details the buttons are centred
        /// with half the surplus (client 400, buttons 300 gives 50), set on the right for
        /// right-to-left; a resizable left-to-right box instead right-aligns them from the form's
        /// current ClientSize. With details the whole surplus widens the space button, so details
        /// stays at one end and the results at the other.
        /// </summary>
        void SetButonsPadding(Size clientSize, int btnsWidth)
        {
            int padLeft = (clientSize.Width - btnsWidth) / 2;
            Padding padding = m_buttonsPanel.Padding;
            
            if (this.RightToLeft == RightToLeft.Yes)
            {
                if(MessageBoxAdv.ButtonFont == null)
                {
                    if (this.details == null)
                    {
                        padding.Right = padLeft;
                    }
                    else
                    {
                        m_spaceBtn.Width = m_spaceBtn.Width + (clientSize.Width - btnsWidth);
                        btnsWidth = btnsWidth + (clientSize.Width - btnsWidth);
                    }
                }
                else
                {
                    if (this.details == null)
                    {
                        padding.Right = padLeft;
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
                        padding.Left = MessageBoxAdv.CanResize ? this.ClientSize.Width - this.GetButtonsWidth() : padLeft;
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
                        padding.Left = MessageBoxAdv.CanResize ? this.ClientSize.Width - this.GetButtonsWidth() : padLeft;
                    }
                    else
                    {
                        m_spaceBtn.Width = m_spaceBtn.Width + (clientSize.Width - btnsWidth);
                        btnsWidth = btnsWidth + (clientSize.Width - btnsWidth);
                    }
                }

            }
            // Padding is a struct, so the copy read above is changed and assigned back.
            m_buttonsPanel.Padding = padding;
        }


        /// <summary>
        /// Adds 10 pixel paddings around the text, and around the image when one is shown, plus 5
        /// pixels and the bottom panel height vertically; text 300 by 40 with no image and a 34
        /// pixel panel gives 320 by 99.
        /// </summary>
        Size GetClientSize(Size textSize)
        {
            Size requiredClientSize = new Size();

            // Add horz paddings
            requiredClientSize.Width = c_nHorzPad + textSize.Width + c_nHorzPad;
            if (IsImageShown)
                requiredClientSize.Width += c_nHorzPad + m_image.Width + c_nHorzPad;

            // Add vert paddings
            requiredClientSize.Height = details != null && details != string.Empty ? c_nVertPad + textSize.Height + 5 + this.panel1.Height + c_nVertPad : c_nVertPad + textSize.Height + 5 + this.panel1.Height + c_nVertPad;

            return requiredClientSize;
        }

        /// <summary>
        /// Total width the custom buttons need: 10 plus each button's width and horizontal margin,
        /// plus the details and space buttons when details exist; two 75 pixel buttons with 10 of
        /// margin each give 180. As a side effect it shows or hides the details and space buttons.
        /// </summary>
        int GetCustomButtonsWidth()
        {
            int paddwidth = c_nHorzPad;
            if (details != null)
            {
                this.m_details.Visible = true;
                this.m_spaceBtn.Visible = true;
                paddwidth += this.m_details.Width + this.m_details.Margin.Horizontal + this.m_spaceBtn.Width + this.m_spaceBtn.Margin.Horizontal;
            }
            else
            {
                this.m_details.Visible = false;
                this.m_spaceBtn.Visible = false;
            }
            foreach (ButtonAdv btn in CustomBtnCollection)
            {
                paddwidth += btn.Width + btn.Margin.Horizontal;
                    
            }

            return paddwidth;
        }

        /// <summary>
        /// Same sum for the standard buttons of m_buttons, with the same visibility side effect on
        /// the details and space buttons.
        /// </summary>
        int GetButtonsWidth()
        {
            int padwidth = c_nHorzPad;
            if (details != null)
            {
                this.m_details.Visible = true;
                this.m_spaceBtn.Visible = true;
                padwidth += this.m_details.Width + this.m_details.Margin.Horizontal + this.m_spaceBtn.Width + this.m_spaceBtn.Margin.Horizontal;
            }
            else
            {
                this.m_details.Visible = false;
                this.m_spaceBtn.Visible = false;
            }

            foreach (DialogResult btn in GetButtons())
            {
                ButtonAdv b = GetButton(btn);
                padwidth += b.Width + b.Margin.Horizontal;

            }

            return padwidth;
        }

        /// <summary>
        /// Asks the native lookup for the string whose id comes from s_buttonLocIDs; any exception
        /// is swallowed and null returned.
        /// </summary>
        string GetLocString(DialogResult btn)
        {
            string s = null;
            SystemLocStrings id = s_buttonLocIDs[(int)btn];
            try
            {
                s = NativeMethods.MB_GetString((int)id);
            }
            catch
            {
            }
            return s;
        }

        /// <summary>
        /// Checks whether MessageBoxAdv can be canceled by pressing ESC
        /// </summary>
		bool IsCancelable
		{
			// Escape is refused for AbortRetryIgnore and YesNo, the sets without a Cancel result;
			// every other set counts as cancellable.
			get
			{
				bool cancelable = true;

				switch (m_buttons)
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
        /// With the system snap-to-default setting on, the cursor move is queued with BeginInvoke
        /// so it runs after handle creation finishes and the accept button has a screen position.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!SystemInformation.IsSnapToDefaultEnabled)
                return;
            this.BeginInvoke((Delegate)new MethodInvoker(this.SnapToDefault));
        }

        /// <summary>
        /// Puts the cursor at the centre of the accept button; a box without one, such as a
        /// custom-button box or one with an out-of-range default, is left alone.
        /// </summary>
        private void SnapToDefault()
        {
            Control acceptButton;
            if ((acceptButton = this.AcceptButton as Control) == null)
                return;
            Point point = new Point(acceptButton.Width / 2, acceptButton.Height / 2);
            Cursor.Position = acceptButton.PointToScreen(point);
        }

        protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed (e);
            
        }
        #endregion

        /// <summary>
        /// Lets the close go through when DialogResult is one of this box's results. Otherwise it
        /// is cancelled unless the box is cancellable and the result is Cancel: a YesNo box closing
        /// with Cancel stays open, and an OKCancel box closing with Abort stays open too.
        /// </summary>
        protected override void OnClosing( CancelEventArgs e )
		{
			base.OnClosing( e );

			// Handle the cancel buttons in the message box.  
			bool check = true;
			foreach ( DialogResult result in GetButtons() )
			{
				if ( result == DialogResult )
				{
					// We got the button they hit, no need to interfere.
					check = false;
					break;
				}//if
			}//foreach
            e.Cancel = check && (!IsCancelable || DialogResult != DialogResult.Cancel);
		}

		/// <summary>
		/// The base handling runs first, then the caller's handler with the same event args, so
		/// that handler can still set Cancel.
		/// </summary>
		protected override void OnHelpButtonClicked( CancelEventArgs e )
		{
			base.OnHelpButtonClicked( e );

			if( m_helpButtonClicked != null )
			{
				m_helpButtonClicked( this, e );
			}
		}

        #region Data Members

        /// <summary>
        /// Collapsed form height, recorded when the details are expanded and restored by
        /// SetMessageBoxHeight on collapse.
        /// </summary>
        private int heightBeforeCollapse;

        /// <summary>
        /// Expanded form height, recorded on collapse; it is zero until the first collapse, so the
        /// first expansion adds 100 pixels instead.
        /// </summary>
        private int heightBeforeExpand;

        /// <summary>
        /// Height of the button that sets panel1's height when a ButtonFont is configured.
        /// </summary>
        private int btnHeight;

        /// <summary>
        /// Pixels of padding on each side, used by the sizing routines and the button width sums.
        /// </summary>
        private const int c_nHorzPad = 10;

        private const int c_nVertPad = 10;

        /// <summary>
        /// Details text; non-null only when MessageBoxAdv.detailsText was non-empty at
        /// construction, and the switch for all details layout.
        /// </summary>
        internal string details;

        /// <summary>
        /// Returns 1 when the native call succeeds, else 0; M_default_Click1 locks the form's
        /// window during the toggle and passes IntPtr.Zero to unlock it.
        /// </summary>
        private static long LockWindowUpdate(IntPtr Handle) { return NativeMethods.LockWindowUpdate(Handle) ? 1 : 0; }

        /// <summary>
        /// Standard result buttons created hidden in InitializeComponent; GetButton finds them by
        /// Name rather than through these fields.
        /// </summary>
        internal ButtonAdv m_ok;
        public ButtonAdv m_cancel;
        public ButtonAdv m_yes;
        public ButtonAdv m_ignore;
        public ButtonAdv m_retry;
        public ButtonAdv m_abort;
        public ButtonAdv m_no;

        internal Label m_text;

        MessageBoxButtons m_buttons;
        /// <summary>
        /// Custom button strings; null for a standard box, which ValidateMessageBoxSize uses to
        /// choose the sizing routine.
        /// </summary>
        string[] m_custombuttons;
        MessageBoxIcon  m_icon;
        MessageBoxDefaultButton m_defaultButton; 
        MessageBoxOptions m_options;
        IWin32Window m_owner;
        CancelEventHandler m_helpButtonClicked;

        private IContainer components;


        /// <summary>
        /// The integer value of each member is sent to the native string lookup, so the member
        /// order must not change.
        /// </summary>
        private enum SystemLocStrings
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
			Continue,
		};


        /// <summary>
        /// Static tables filled by Initialize from the static constructor and shared by all
        /// instances.
        /// </summary>
        static DialogResult[][] s_buttons;    
        static string[] s_buttonNames;  
		static SystemLocStrings[] s_buttonLocIDs;
        #endregion

        #region Theme
        /// <summary>
        /// Per-instance theme despite the prefix; it holds its default until a constructor or
        /// caller sets it, and every hover, leave and border colour choice reads it when the event
        /// fires.
        /// </summary>
        private Office2016Theme s_office2016theme;

        /// <summary>
        /// Gets and sets the color theme of of the Messagebox
        /// </summary>        
        public Office2016Theme Office2016Theme
        {
            get { return s_office2016theme; }
            set { s_office2016theme = value; }
        }
        #endregion

        #region IMessageFilter

        /// <summary>
        /// Handles Escape aimed at this form or one of its child windows by setting DialogResult,
        /// which closes a modal form.
        /// </summary>
        bool System.Windows.Forms.IMessageFilter.PreFilterMessage(ref Message m)
        {
            // WParam is combined with the held modifier keys, so Shift+Escape or Ctrl+Escape fail
            // the equality test; ControlBox must be shown, which excludes non-cancellable and
            // custom-button boxes.
            if (IsHandleCreated && m.Msg == NativeMethods.WM_KEYDOWN && ((int)m.WParam | (int)Control.ModifierKeys) == (int)Keys.Escape && ControlBox)
            {
                if (Handle == m.HWnd || NativeMethods.IsChild(Handle, m.HWnd))
                {
                 
                    // An OK-only box answers OK; every other set answers Cancel.
                    if(m_buttons == MessageBoxButtons.OK)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        DialogResult = DialogResult.Cancel;
                    }                  
                }
            }
            // Returns false so the key still reaches its target control.
            return false;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the component container when one was created, then the base form.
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

        /// <summary>
        /// Builds the controls. Buttons panel children are added in the order details, space,
        /// retry, cancel, no, ignore, abort, yes, ok, and the child-index arithmetic in
        /// InitializeButtons, InitializeCustomButtons and Btn_Click depends on details and space
        /// sitting at 0 and 1. Each result button starts hidden with its own hover, press and paint
        /// handlers; panel1 at the bottom holds the buttons and details container, and panel2 fills
        /// the rest with the image and text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();            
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
            this.panel1 = new Panel();
            this.messageBoxAdvDetailsContainer1 = new MessageBoxAdvDetailsContainer();
            this.panel2 = new Panel();
            this.m_contentPanel = new FlowLayoutPanel();
            this.m_image = new PictureBox();
            this.m_text = new Label();
            this.m_buttonsPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.m_contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_image)).BeginInit();
            this.SuspendLayout();

            // 
            // m_default
            //
            this.m_details.AutoSize = true;
            this.m_details.Appearance = ButtonAppearance.Metro;
            this.m_details.BackColor = Color.FromArgb(22, 165, 220);           
            this.m_details.BeforeTouchSize = new Size(75, 23);
            this.m_details.DialogResult = DialogResult.None;            
            this.m_details.ForeColor = Color.White;
            this.m_details.IsBackStageButton = false;
            this.m_details.Location = new Point(5, 5);
            this.m_details.Margin = new Padding(5, 5, 5, 8);
            this.m_details.Name = "m_default";
            this.m_details.Size = new Size(75, 23);
            this.m_details.TabIndex = 0;
            this.m_details.Visible = false;
            this.m_details.Text = "&Details";
            this.m_details.MouseEnter += new EventHandler(this.m_details_MouseEnter);
            this.m_details.MouseLeave += new EventHandler(this.m_details_MouseLeave);
            this.m_details.MouseDown += new MouseEventHandler(this.m_details_MouseDown);
            this.m_details.Paint += new PaintEventHandler(this.m_details_Paint);
            this.m_details.UseVisualStyle = true;
            this.m_details.Click += new EventHandler(this.M_default_Click1);
            //
            // m_space
            // 
            this.m_spaceBtn.AutoSize = true;
            this.m_spaceBtn.Appearance = ButtonAppearance.Metro;            
            this.m_spaceBtn.BeforeTouchSize = new Size(75, 23);
            this.m_spaceBtn.DialogResult = DialogResult.None;            
            this.m_spaceBtn.MessageBoxAdvOptionButton = true;
            this.m_spaceBtn.ForeColor = Color.White;
            this.m_spaceBtn.IsBackStageButton = false;
            this.m_spaceBtn.Location = new Point(5, 5);
            this.m_spaceBtn.Margin = new Padding(5, 5, 5, 8);
            this.m_spaceBtn.Name = "m_space";
            this.m_spaceBtn.Size = new Size(75, 23);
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
            this.m_ok.Appearance = ButtonAppearance.Metro;            
            this.m_ok.BeforeTouchSize = new Size(75, 23);
            this.m_ok.DialogResult = DialogResult.OK;
            this.m_ok.IsBackStageButton = false;
            this.m_ok.Location = new Point(600, 5);
            this.m_ok.Margin = new Padding(5, 5, 5, 8);
            this.m_ok.Name = "m_ok";
            this.m_ok.Size = new Size(75, 23);
            this.m_ok.TabIndex = 2;
            this.m_ok.Text = "&OK";
            this.m_ok.UseVisualStyle = true;
            this.m_ok.Visible = false;
            this.m_ok.MouseEnter += new EventHandler(this.m_ok_MouseEnter);
            this.m_ok.MouseLeave += new EventHandler(this.m_ok_MouseLeave);
            this.m_ok.MouseDown += new MouseEventHandler(this.m_ok_MouseDown);
            this.m_ok.Paint += new PaintEventHandler(this.m_ok_Paint);
            // 
            // m_yes
            // 
            this.m_yes.AutoSize = true;
            this.m_yes.Appearance = ButtonAppearance.Metro;            
            this.m_yes.BeforeTouchSize = new Size(75, 23);
            this.m_yes.DialogResult = DialogResult.Yes;
            this.m_yes.IsBackStageButton = false;
            this.m_yes.Location = new Point(515, 5);
            this.m_yes.Margin = new Padding(5, 5, 5, 8);
            this.m_yes.Name = "m_yes";
            this.m_yes.Size = new Size(75, 23);
            this.m_yes.TabIndex = 3;
            this.m_yes.Text = "&Yes";
            this.m_yes.UseVisualStyle = true;
            this.m_yes.Visible = false;
            this.m_yes.MouseEnter += new EventHandler(this.m_yes_MouseEnter);
            this.m_yes.MouseLeave += new EventHandler(this.m_yes_MouseLeave);
            this.m_yes.MouseDown += new MouseEventHandler(this.m_yes_MouseDown);
            this.m_yes.Paint += new PaintEventHandler(this.m_yes_Paint);
            // 
            // m_abort
            // 
            this.m_abort.AutoSize = true;
            this.m_abort.Appearance = ButtonAppearance.Metro;           
            this.m_abort.BeforeTouchSize = new Size(75, 23);
            this.m_abort.DialogResult = DialogResult.Abort;
            this.m_abort.IsBackStageButton = false;
            this.m_abort.Location = new Point(430, 5);
            this.m_abort.Margin = new Padding(5, 5, 5, 8);
            this.m_abort.Name = "m_abort";
            this.m_abort.Size = new Size(75, 23);
            this.m_abort.TabIndex = 4;
            this.m_abort.Text = "&Abort";
            this.m_abort.UseVisualStyle = true;
            this.m_abort.Visible = false;
            this.m_abort.MouseEnter += new EventHandler(this.m_abort_MouseEnter);
            this.m_abort.MouseLeave += new EventHandler(this.m_abort_MouseLeave);
            this.m_abort.MouseDown += new MouseEventHandler(this.m_abort_MouseDown);
            this.m_abort.Paint += new PaintEventHandler(this.m_abort_Paint);
            // 
            // m_retry
            // 
            this.m_retry.AutoSize = true;
            this.m_retry.Appearance = ButtonAppearance.Metro;            
            this.m_retry.BeforeTouchSize = new Size(75, 23);
            this.m_retry.DialogResult = DialogResult.Retry;
            this.m_retry.IsBackStageButton = false;
            this.m_retry.Location = new Point(90, 5);
            this.m_retry.Margin = new Padding(5, 5, 5, 8);
            this.m_retry.Name = "m_retry";
            this.m_retry.Size = new Size(75, 23);
            this.m_retry.TabIndex = 5;
            this.m_retry.Text = "&Retry";
            this.m_retry.UseVisualStyle = true;
            this.m_retry.Visible = false;
            this.m_retry.MouseEnter += new EventHandler(this.m_retry_MouseEnter);
            this.m_retry.MouseLeave += new EventHandler(this.m_retry_MouseLeave);
            this.m_retry.MouseDown += new MouseEventHandler(this.m_retry_MouseDown);
            this.m_retry.Paint += new PaintEventHandler(this.m_retry_Paint);
            // 
            // m_ignore
            // 
            this.m_ignore.AutoSize = true;
            this.m_ignore.Appearance = ButtonAppearance.Metro;            
            this.m_ignore.BeforeTouchSize = new Size(75, 23);
            this.m_ignore.DialogResult = DialogResult.Ignore;
            this.m_ignore.IsBackStageButton = false;
            this.m_ignore.Location = new Point(345, 5);
            this.m_ignore.Margin = new Padding(5, 5, 5, 8);
            this.m_ignore.Name = "m_ignore";
            this.m_ignore.Size = new Size(75, 23);
            this.m_ignore.TabIndex = 6;
            this.m_ignore.Text = "&Ignore";
            this.m_ignore.UseVisualStyle = true;
            this.m_ignore.Visible = false;
            this.m_ignore.MouseEnter += new EventHandler(this.m_ignore_MouseEnter);
            this.m_ignore.MouseLeave += new EventHandler(this.m_ignore_MouseLeave);
            this.m_ignore.MouseDown += new MouseEventHandler(this.m_ignore_MouseDown);
            this.m_ignore.Paint += new PaintEventHandler(this.m_ignore_Paint);
            // 
            // m_no
            // 
            this.m_no.AutoSize = true;
            this.m_no.Appearance = ButtonAppearance.Metro;            
            this.m_no.BeforeTouchSize = new Size(75, 23);
            this.m_no.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            this.m_no.DialogResult = DialogResult.No;
            this.m_no.IsBackStageButton = false;
            this.m_no.Location = new Point(260, 5);
            this.m_no.Margin = new Padding(5, 5, 5, 8);
            this.m_no.Name = "m_no";
            this.m_no.Size = new Size(75, 23);
            this.m_no.TabIndex = 0;
            this.m_no.Text = "&No";
            this.m_no.UseVisualStyle = true;
            this.m_no.Visible = false;
            this.m_no.Paint += new PaintEventHandler(this.m_no_Paint);
            this.m_no.MouseEnter += new EventHandler(this.m_no_MouseEnter);
            this.m_no.MouseLeave += new EventHandler(this.m_no_MouseLeave);
            this.m_no.MouseDown += new MouseEventHandler(this.m_no_MouseDown);
            // 
            // m_cancel
            // 
            this.m_cancel.AutoSize = true;
            this.m_cancel.Appearance = ButtonAppearance.Metro;           
            this.m_cancel.BeforeTouchSize = new Size(75, 23);
            this.m_cancel.DialogResult = DialogResult.Cancel;
            this.m_cancel.IsBackStageButton = false;
            this.m_cancel.Location = new Point(175, 5);
            this.m_cancel.Margin = new Padding(5, 5, 5, 8);
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.Size = new Size(75, 23);
            this.m_cancel.TabIndex = 0;
            this.m_cancel.Text = "&Cancel";
            this.m_cancel.UseVisualStyle = true;
            this.m_cancel.Visible = false;
            this.m_cancel.MouseEnter += new EventHandler(this.m_cancel_MouseEnter);
            this.m_cancel.MouseLeave += new EventHandler(this.m_cancel_MouseLeave);
            this.m_cancel.MouseDown += new MouseEventHandler(this.m_cancel_MouseDown);
            this.m_cancel.Paint += new PaintEventHandler(this.m_cancel_Paint);
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.AutoSize = true;
            this.m_buttonsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.m_buttonsPanel.BackColor = Color.Transparent;            
            this.m_buttonsPanel.Controls.Add(this.m_details);
            this.m_buttonsPanel.Controls.Add(this.m_spaceBtn);
            this.m_buttonsPanel.Controls.Add(this.m_retry);
            this.m_buttonsPanel.Controls.Add(this.m_cancel);            
            this.m_buttonsPanel.Controls.Add(this.m_no);
            this.m_buttonsPanel.Controls.Add(this.m_ignore);
            this.m_buttonsPanel.Controls.Add(this.m_abort);
            this.m_buttonsPanel.Controls.Add(this.m_yes);
            this.m_buttonsPanel.Controls.Add(this.m_ok);
            this.m_buttonsPanel.Dock = DockStyle.Fill;            
            this.m_buttonsPanel.Location = new Point(0, 0);
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.Size = new Size(591, 100);
            this.m_buttonsPanel.TabIndex = 0;
            this.m_buttonsPanel.WrapContents = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.messageBoxAdvDetailsContainer1);
            this.panel1.Controls.Add(this.m_buttonsPanel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(5, 102);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(591, 130);
            this.panel1.TabIndex = 1;
            this.messageBoxAdvDetailsContainer1.BackColor = Color.Transparent;
            this.messageBoxAdvDetailsContainer1.Dock = DockStyle.Bottom;
            this.messageBoxAdvDetailsContainer1.Location = new Point(0, 36);
            this.messageBoxAdvDetailsContainer1.Name = "messageBoxAdvDetailsContainer1";
            this.messageBoxAdvDetailsContainer1.ParentContainer = this.panel1;
            this.messageBoxAdvDetailsContainer1.Size = new Size(591, 85);
            this.messageBoxAdvDetailsContainer1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_contentPanel);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(5, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(591, 102);
            this.panel2.TabIndex = 2;
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.AutoSize = true;
            this.m_contentPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.m_contentPanel.BackColor = Color.Transparent;
            this.m_contentPanel.Controls.Add( this.m_image );
            this.m_contentPanel.Controls.Add( this.m_text );
            this.m_contentPanel.Dock = DockStyle.Fill;
            this.m_contentPanel.Location = new Point(0, 0);
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.Size = new Size(591, 102);
            this.m_contentPanel.TabIndex = 1;
            this.m_contentPanel.WrapContents = false;
            // 
            // m_image
            //             
            this.m_image.BackColor = Color.Transparent;
            this.m_image.Location = new Point(5, 10);
            this.m_image.Margin = new Padding(5, 10, 10, 5);
            this.m_image.Name = "m_image";
            this.m_image.Size = new Size(48, 48);
            this.m_image.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_image.TabIndex = 2;
            this.m_image.TabStop = false;
            this.m_image.Visible = false;
            // 
            // m_text
            //             
            this.m_text.BackColor = Color.Transparent;
            this.m_text.Location = new Point(73, 10);
            this.m_text.Margin = new Padding(10, 10, 5, 5);
            this.m_text.Name = "m_text";
            this.m_text.Size = new Size(513, 48);
            this.m_text.TabIndex = 0;
            this.m_text.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // MessageBoxMetroStyleFormAdv
            // 
            this.ClientSize = new Size(601, 264);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxMetroStyleFormAdv";
            this.Padding = new Padding(5, 0, 5, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.m_buttonsPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.m_contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_image)).EndInit();
            this.ResumeLayout(false);

        }

        #region Event Handlers
        /// <summary>
        /// Collapsible area holding the details rich text; its ParentContainer is panel1.
        /// </summary>
        internal MessageBoxAdvDetailsContainer messageBoxAdvDetailsContainer1;
        private Panel panel1;
        private Panel panel2;
        internal FlowLayoutPanel m_contentPanel;
        private PictureBox m_image;
        internal FlowLayoutPanel m_buttonsPanel;
        internal ButtonAdv m_details;
        /// <summary>
        /// Hidden filler button between details and the results; SetButonsPadding widens it to push
        /// the results away from the details button.
        /// </summary>
        internal ButtonAdv m_spaceBtn;
        /// <summary>
        /// Toggles the details area. Window updates stay locked while panel heights change and the
        /// expand or collapse glyph swaps. Collapsed, panel1 is one and a half details-button
        /// heights; expanded, it is a fixed 130 or GetPanelHeight plus the container at high DPI;
        /// with a ButtonFont both use the button height plus 11.
        /// </summary>
        private void M_default_Click1(object sender, EventArgs e)
        {
            LockWindowUpdate(this.Handle);
            if (MessageBoxAdv.ButtonFont == null)
            {
                if (this.messageBoxAdvDetailsContainer1.IsVisible)
                {
                    this.messageBoxAdvDetailsContainer1.ToggleVisibility(false);
                    this.panel1.Height = this.m_details.Height + (this.m_details.Height / 2);
                    m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                    // Recorded before SetMessageBoxHeight shrinks the form, so the next expansion
                    // returns to this height.
                    heightBeforeExpand = this.Height;
                    ValidateMessageBoxSize();
                }
                else
                {
                    this.messageBoxAdvDetailsContainer1.ToggleVisibility(true);
                    if (DpiAware.GetCurrentDpi() > 96)
                    {
                        this.panel1.Height = GetPanelHeight() + this.messageBoxAdvDetailsContainer1.Height;
                    }
                    else
                    {
                        this.panel1.Height = 130;
                    }
                    m_details.Image = MessageBoxAdv.GetButtonImage("Collapse.png");
                    ValidateMessageBoxSize();
                    // Recorded before SetMessageBoxHeight grows the form, so the next collapse
                    // returns to this height.
                    heightBeforeCollapse = this.Height;
                }
            }
            else
            {
                if (this.messageBoxAdvDetailsContainer1.IsVisible)
                {
                    this.messageBoxAdvDetailsContainer1.ToggleVisibility(false);
                    this.panel1.Height = this.m_details.Height + 11;
                    m_details.Image = MessageBoxAdv.GetButtonImage("Expand.png");
                    heightBeforeExpand = this.Height;
                    ValidateMessageBoxSize();
                }
                else
                {
                    this.messageBoxAdvDetailsContainer1.ToggleVisibility(true);
                    this.panel1.Height = this.m_details.Height + 11 + this.messageBoxAdvDetailsContainer1.Height;
                    m_details.Image = MessageBoxAdv.GetButtonImage("Collapse.png");
                    ValidateMessageBoxSize();
                    heightBeforeCollapse = this.Height;
                }
            }
            // In right-to-left mode an empty rich text box is refilled from
            // MessageBoxAdv.detailsText when shown.
            if (this.messageBoxAdvDetailsContainer1.IsVisible && this.RightToLeft == RightToLeft.Yes)
            {
                if (this.messageBoxAdvDetailsContainer1.RichTextBox.Text == string.Empty && MessageBoxAdv.detailsText != string.Empty)
                {
                    this.messageBoxAdvDetailsContainer1.RichTextBox.Text = MessageBoxAdv.detailsText;
                }
            }
            LockWindowUpdate(IntPtr.Zero);
            SetMessageBoxHeight();
        }

        /// <summary>
        /// Fixed-size boxes recompute their size after a toggle with the routine for their kind of
        /// buttons; resizable boxes keep the user's size and return at once.
        /// </summary>
        void ValidateMessageBoxSize()
        {
            if (MessageBoxAdv.CanResize)
                return;

            if(this.m_custombuttons != null && this.m_custombuttons.Length > 0)
            {
                InitializeCustomButtonSizes();
            }
            else
            {
                InitializeSizes();
            }
        }

        /// <summary>
        /// Resizable boxes only: expanding restores the height saved at the last collapse, or adds
        /// 100 pixels when none is saved yet; collapsing restores the height saved at the last
        /// expansion.
        /// </summary>
        void SetMessageBoxHeight()
        {
            if (!MessageBoxAdv.CanResize) return;
            if (this.messageBoxAdvDetailsContainer1.IsVisible)
            {
                if (this.heightBeforeExpand == 0)
                {
                    //Increase the height of the messsagebox by the height of detail container. And further increase of height while resizing is based on ratio.
                    this.Height = this.Height + 100; 
                }
                else
                {
                    this.Height = this.heightBeforeExpand;
                }
            }
            else
            {
                this.Height = this.heightBeforeCollapse;
            }
        }
        #endregion

        /// <summary>
        /// Outlines OK with the shared bordercolor in its own coordinates, shrunk by 2 in width and
        /// 1 in height, e.g. 73 by 22 for a 75 by 23 button; the other standard Paint handlers do
        /// the same for their buttons.
        /// </summary>
        void m_ok_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = this.m_ok.Bounds;
            Rectangle fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);

            e.Graphics.DrawRectangle(pen, fullSize);
        }

        void m_yes_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = this.m_yes.Bounds;
            Rectangle fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);

            e.Graphics.DrawRectangle(pen, fullSize);
        }

        void m_abort_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = this.m_abort.Bounds;
            Rectangle fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);

            e.Graphics.DrawRectangle(pen, fullSize);
        }

        void m_retry_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = this.m_retry.Bounds;
            Rectangle fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);

            e.Graphics.DrawRectangle(pen, fullSize);
        }

        void m_ignore_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = this.m_ignore.Bounds;
            Rectangle fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);

            e.Graphics.DrawRectangle(pen, fullSize);
        }

        void m_cancel_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = this.m_cancel.Bounds;
            Rectangle fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);

            e.Graphics.DrawRectangle(pen, fullSize);
        }

        void m_no_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = this.m_no.Bounds;
            Rectangle fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);

            e.Graphics.DrawRectangle(pen, fullSize);
        }

        /// <summary>
        /// Pressed look: sets the shared border colour and this button's fill; the other MouseDown
        /// handlers do the same for their own buttons.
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

        private void m_details_MouseDown(object sender, MouseEventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            this.m_details.MetroColor = ColorTranslator.FromHtml("#8fadd1");
        }

        /// <summary>
        /// Outlines the details button the same way as the result buttons.
        /// </summary>
        void m_details_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(bordercolor);
            Rectangle Bounds = this.m_details.Bounds;
            Rectangle fullSize = new Rectangle(0, 0, Bounds.Width - 2, Bounds.Height - 1);

            e.Graphics.DrawRectangle(pen, fullSize);
        }

        /// <summary>
        /// Rest colours for the details button per theme; each standard button's MouseLeave repeats
        /// this three-way choice, and any other theme value leaves the colours unchanged.
        /// </summary>
        private void m_details_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                this.m_details.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                this.m_details.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2016Theme == Office2016Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                this.m_details.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        /// <summary>
        /// Hover colours; every standard button's MouseEnter uses the same pair.
        /// </summary>
        private void m_details_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            this.m_details.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }

        #region Mouse Event
        /// <summary>
        /// Since bordercolor is shared, leaving OK resets the border colour used by every standard
        /// button, not only this one.
        /// </summary>
        private void m_ok_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_ok.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_ok.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2016Theme == Office2016Theme.White)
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

            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_yes.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_yes.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2016Theme == Office2016Theme.White)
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

        /// <summary>
        /// Same rest colours as m_ok_MouseLeave, applied to Abort.
        /// </summary>
        private void m_abort_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_abort.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_abort.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2016Theme == Office2016Theme.White)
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
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_retry.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_retry.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if(this.Office2016Theme == Office2016Theme.White)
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
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_ignore.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_ignore.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if(this.Office2016Theme == Office2016Theme.White)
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

        /// <summary>
        /// Same rest colours as m_ok_MouseLeave, applied to No, whose designer fill already matches
        /// the Colorful rest colour.
        /// </summary>
        private void m_no_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_no.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_no.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if (this.Office2016Theme == Office2016Theme.White)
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

        private void m_cancel_MouseLeave(object sender, EventArgs e)
        {
            if (this.Office2016Theme == Office2016Theme.DarkGray)
            {
                bordercolor = ColorTranslator.FromHtml("#444444");
                m_cancel.MetroColor = ColorTranslator.FromHtml("#d4d4d4");
            }
            else if (this.Office2016Theme == Office2016Theme.Colorful)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_cancel.MetroColor = ColorTranslator.FromHtml("#f6f6f6");
            }
            else if(this.Office2016Theme == Office2016Theme.White)
            {
                bordercolor = ColorTranslator.FromHtml("#ababab");
                m_cancel.MetroColor = ColorTranslator.FromHtml("#f9f9f9");
            }
        }

        /// <summary>
        /// Hover colours for Cancel, reverted by m_cancel_MouseLeave.
        /// </summary>
        private void m_cancel_MouseEnter(object sender, EventArgs e)
        {
            bordercolor = ColorTranslator.FromHtml("#2b579a");
            m_cancel.MetroColor = ColorTranslator.FromHtml("#c2d5f2");
        }
        #endregion
    }
}
