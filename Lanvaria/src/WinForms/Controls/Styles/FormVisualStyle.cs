/*
 * Form-level visual style whose properties read and write values in a FormStyleInfoStore, keyed by
 * the static descriptors declared on that store. GetDefaultStyle hands the base class a default
 * instance that DefaultStyle builds lazily: white background, black text, two light grey one-pixel
 * pens, shadow opacities 255 and 120, and the title bar and MDI child defaults. Sub-object
 * properties get their identities from CreateSubObjectIdentity. A style built with a
 * FormStyleInfoIdentity is tied to an SfForm, which that identity refreshes on every style change.
 */
using System;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.Styles.Design;
using System.ComponentModel;

namespace Lanvaria.WinForms.Controls.Styles
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FormVisualStyle : VisualStyleBase
    {
        /// <summary>
        /// Per-instance cache behind DefaultStyle; every FormVisualStyle, including the default
        /// object itself, builds its own copy on first read.
        /// </summary>
        private FormVisualStyle defaultStyle;

        /// <summary>
        /// Creates a style with no FormStyleInfoIdentity, as DefaultStyle does for its instance, so
        /// no SfForm is tied to it.
        /// </summary>
        public FormVisualStyle()
          : base(new FormStyleInfoStore())
        {
        }
        public FormVisualStyle(FormStyleInfoIdentity identity)
            : base(identity, new FormStyleInfoStore())
        {
        }
        public FormVisualStyle DefaultStyle
        {
            get
            {
                // Built once on first access; later reads return the same object and the same Pen
                // instances.
                if (defaultStyle == null)
                {
                    defaultStyle = new FormVisualStyle();
                    defaultStyle.BackColor = Color.White;
                    defaultStyle.ForeColor = Color.Black;
                    defaultStyle.Border = new Pen(ColorTranslator.FromHtml("#CCCCCC"), 1f);
                    defaultStyle.InactiveBorder = new Pen(ColorTranslator.FromHtml("#E6E6E6"), 1f);
                    // Opacity is a byte from 0 to 255: the active shadow is fully opaque, the
                    // inactive one 120/255, about 47%.
                    defaultStyle.ShadowOpacity = 255;
                    defaultStyle.InactiveShadowOpacity = 120;
                    // The title bar and MDI child sections take the static defaults exposed by
                    // their own style types.
                    defaultStyle.TitleBar = TitleBarStyleInfo.DefaultStyle;
                    defaultStyle.MdiChild = MdiChildStyleInfo.DefaultStyle;
                    // The internal border colours start as Color.Empty, whose IsEmpty is true; the
                    // pens above carry the visible border colours.
                    defaultStyle.BorderColor =Color.Empty;
                    defaultStyle.InactiveBorderColor =Color.Empty;
                }
                return defaultStyle;
            }
        }
        /// <summary>
        /// Content serialization makes the designer write the sub-object's own properties instead
        /// of replacing the object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MdiChildStyleInfo MdiChild
        {
            get { return (MdiChildStyleInfo)GetValue(FormStyleInfoStore.MdiChildProperty); }
            set { SetValue(FormStyleInfoStore.MdiChildProperty, value); }
        }
        [Description("Specifies the appearance of the title bar")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TitleBarStyleInfo TitleBar
        {
            get { return (TitleBarStyleInfo)GetValue(FormStyleInfoStore.TitleBarProperty); }
            set { SetValue(FormStyleInfoStore.TitleBarProperty, value); }
        }

        /// <summary>
        /// DefaultValue must match what DefaultStyle sets (White here, Black for ForeColor, 255 and
        /// 120 for the opacities), or the designer will serialize and reset against a different
        /// value than the real default.
        /// </summary>
        [Description("Specifies the back color of the form.")]
        [DefaultValue(typeof(Color), "White")]
        public Color BackColor
        {
            get { return (Color)GetValue(FormStyleInfoStore.BackColorProperty); }
            set { SetValue(FormStyleInfoStore.BackColorProperty, value); }
        }

        [Description("Specifies the fore color of the form.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColor
        {
            get { return (Color)GetValue(FormStyleInfoStore.ForeColorProperty); }
            set { SetValue(FormStyleInfoStore.ForeColorProperty, value); }
        }

        [Browsable(false)]
        public Pen Border
        {
            get { return (Pen)GetValue(FormStyleInfoStore.BorderProperty); }
            set { SetValue(FormStyleInfoStore.BorderProperty, value); }
        }

        [Browsable(false)]
        public Pen InactiveBorder
        {
            get { return (Pen)GetValue(FormStyleInfoStore.InactiveBorderProperty); }
            set { SetValue(FormStyleInfoStore.InactiveBorderProperty, value); }
        }

        [Description("Specifies the opacity of the form's shadow in selected state")]
        [DefaultValue(typeof(Byte), "255")]
        public Byte ShadowOpacity
        {
            get { return (Byte)GetValue(FormStyleInfoStore.ShadowOpacityProperty); }
            set { SetValue(FormStyleInfoStore.ShadowOpacityProperty, value); }
        }

        [Description("Specifies the opacity of the form's shadow in normal state")]
        [DefaultValue(typeof(Byte), "120")]
        public Byte InactiveShadowOpacity
        {
            get { return (Byte)GetValue(FormStyleInfoStore.InactiveShadowOpacityProperty); }
            set { SetValue(FormStyleInfoStore.InactiveShadowOpacityProperty, value); }
        }

        /// <summary>
        /// Internal and hidden from the grid, so only code in this assembly can set it;
        /// DefaultStyle sets it to Color.Empty.
        /// </summary>
        [Browsable(false)]
        [Description("Specifies the active state border color of the SfForm.")]
        internal Color BorderColor
        {
            get { return (Color)GetValue(FormStyleInfoStore.BorderColorProperty); }
            set { SetValue(FormStyleInfoStore.BorderColorProperty, value); }
        }
        [Browsable(false)]
        [Description("Specifies the inactive state border color of the SfForm.")]
        internal Color InactiveBorderColor
        {
            get { return (Color)GetValue(FormStyleInfoStore.InactiveBorderColorProperty); }
            set { SetValue(FormStyleInfoStore.InactiveBorderColorProperty, value); }
        }

        /// <summary>
        /// Gives each sub-object property, such as TitleBar or MdiChild, a cached identity owned by
        /// this style and bound to that property.
        /// </summary>
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new FormVisualStyleInfoSubObjectIdentity(this, sip);
        }
        /// <summary>
        /// Hands the base class the lazily built DefaultStyle instance.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }
    }
}
