namespace Lanvaria.WinForms.Controls.Styles
{
    using Lanvaria.Styles;
    using System.Drawing;
    using System.Windows.Forms;
    using VisualStyles = System.Windows.Forms.VisualStyles;

    /// <summary>
    /// The style of the caption bar of a maximized MDI child form.
    /// </summary>
    public class MdiChildStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Null until DefaultStyle is first read. After that the same instance is returned every
        /// time.
        /// </summary>
        private static MdiChildStyleInfo defaultStyle;

        public MdiChildStyleInfo()
            : base(new MdiChildStyleInfoStore())
        {
        }

        public MdiChildStyleInfo(StyleInfoSubObjectIdentity identity)
            : base(identity, new MdiChildStyleInfoStore())
        {
        }

        /// <summary>
        /// Uses the given store as it is instead of creating a new one.
        /// </summary>
        public MdiChildStyleInfo(StyleInfoSubObjectIdentity identity, MdiChildStyleInfoStore store)
            : base(identity, store)
        {
        }

        /// <summary>
        /// Gets the shared default, built on first access with the colours of the title bar.
        /// </summary>
        public static MdiChildStyleInfo DefaultStyle
        {
            get
            {
                // The defaults are built once and shared, so changing a property on the returned
                // object changes the default for every caller.
                if (defaultStyle == null)
                {
                    // Only the properties set below get values here. No button image is set, and
                    // the MDI row draws a glyph whenever an image reads as null.
                    defaultStyle = new MdiChildStyleInfo();
                    defaultStyle.TitleBarBackColor = ColorTranslator.FromHtml("#F2F2F2");
                    defaultStyle.IconBackColor = ColorTranslator.FromHtml("#F2F2F2");
                    // Centre alignment on both axes selects the centred branches of the MDI icon
                    // layout in TitleBar.
                    defaultStyle.IconHorizontalAlignment = HorizontalAlignment.Center;
                    defaultStyle.IconVerticalAlignment = VisualStyles.VerticalAlignment.Center;
                    defaultStyle.CloseButtonForeColor = ColorTranslator.FromHtml("#333333");
                    defaultStyle.HelpButtonForeColor = ColorTranslator.FromHtml("#333333");
                    defaultStyle.MaximizeButtonForeColor = ColorTranslator.FromHtml("#333333");
                    defaultStyle.MinimizeButtonForeColor = ColorTranslator.FromHtml("#333333");
                }
                return defaultStyle;
            }
        }

        /// <summary>
        /// Returns the shared instance itself, not a copy.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        public Color TitleBarBackColor
        {
            // The cast unboxes the stored value, so a null or a value of another type throws here
            // rather than in the setter.
            get { return (Color)GetValue(MdiChildStyleInfoStore.TitleBarBackColorProperty); }
            set { SetValue(MdiChildStyleInfoStore.TitleBarBackColorProperty, value); }
        }

        public Color IconBackColor
        {
            get { return (Color)GetValue(MdiChildStyleInfoStore.IconBackColorProperty); }
            set { SetValue(MdiChildStyleInfoStore.IconBackColorProperty, value); }
        }

        public HorizontalAlignment IconHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(MdiChildStyleInfoStore.IconHorizontalAlignmentProperty); }
            set { SetValue(MdiChildStyleInfoStore.IconHorizontalAlignmentProperty, value); }
        }

        public VisualStyles.VerticalAlignment IconVerticalAlignment
        {
            get { return (VisualStyles.VerticalAlignment)GetValue(MdiChildStyleInfoStore.IconVerticalAlignmentProperty); }
            set { SetValue(MdiChildStyleInfoStore.IconVerticalAlignmentProperty, value); }
        }

        public Color CloseButtonForeColor
        {
            get { return (Color)GetValue(MdiChildStyleInfoStore.CloseButtonForeColorProperty); }
            set { SetValue(MdiChildStyleInfoStore.CloseButtonForeColorProperty, value); }
        }

        public Color HelpButtonForeColor
        {
            get { return (Color)GetValue(MdiChildStyleInfoStore.HelpButtonForeColorProperty); }
            set { SetValue(MdiChildStyleInfoStore.HelpButtonForeColorProperty, value); }
        }

        public Color MaximizeButtonForeColor
        {
            get { return (Color)GetValue(MdiChildStyleInfoStore.MaximizeButtonForeColorProperty); }
            set { SetValue(MdiChildStyleInfoStore.MaximizeButtonForeColorProperty, value); }
        }

        public Color MinimizeButtonForeColor
        {
            get { return (Color)GetValue(MdiChildStyleInfoStore.MinimizeButtonForeColorProperty); }
            set { SetValue(MdiChildStyleInfoStore.MinimizeButtonForeColorProperty, value); }
        }

        /// <summary>
        /// Image is a reference type, so null is a valid value. TitleBar treats null as no image
        /// and draws the glyph instead.
        /// </summary>
        public Image CloseButtonImage
        {
            get { return (Image)GetValue(MdiChildStyleInfoStore.CloseButtonImageProperty); }
            set { SetValue(MdiChildStyleInfoStore.CloseButtonImageProperty, value); }
        }

        public Image HelpButtonImage
        {
            get { return (Image)GetValue(MdiChildStyleInfoStore.HelpButtonImageProperty); }
            set { SetValue(MdiChildStyleInfoStore.HelpButtonImageProperty, value); }
        }

        public Image MaximizeButtonImage
        {
            get { return (Image)GetValue(MdiChildStyleInfoStore.MaximizeButtonImageProperty); }
            set { SetValue(MdiChildStyleInfoStore.MaximizeButtonImageProperty, value); }
        }

        public Image MinimizeButtonImage
        {
            get { return (Image)GetValue(MdiChildStyleInfoStore.MinimizeButtonImageProperty); }
            set { SetValue(MdiChildStyleInfoStore.MinimizeButtonImageProperty, value); }
        }
    }
}
