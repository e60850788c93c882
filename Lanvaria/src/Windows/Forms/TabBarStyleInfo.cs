/*
 * Defines a tab bar style whose settings live in a property store rather than in fields.
 * TabBarStyleInfoStore registers one StyleInfoProperty per setting in a single shared StaticData,
 * and TabBarStyleInfo exposes each setting as a typed property that reads and writes that store
 * through GetValue and SetValue. The ShouldSerialize methods report whether the store holds a
 * value, so the designer writes only values that were set. DefaultStyle lazily builds one shared
 * instance with fonts and colors, and GetDefaultStyle hands out that instance. The font getters
 * can swap in a global font family from FontHelper.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Lanvaria.Styles;

using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Adds nothing to its base; CreateSubObjectIdentity below returns this type, so identities
    /// created for sub-objects of a tab bar style carry this class.
    /// </summary>
    public class TabBarSplitterStyleInfoSubObjectIdentity : SplitterControlInfoSubObjectIdentity
    {
        public TabBarSplitterStyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip)
        {
        }
    }

    /// <summary>
    /// ExpandableObjectConverter lets a property grid show this style as an expandable node with
    /// its settings as children.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TabBarStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Starts with a new, empty store; DefaultStyle uses this overload before filling in its
        /// values.
        /// </summary>
        public TabBarStyleInfo() : base(new TabBarStyleInfoStore())
        {
        }

        /// <summary>
        /// Attaches the style to the given identity and gives it a new, empty store.
        /// </summary>
        public TabBarStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new TabBarStyleInfoStore())
        {
        }

        /// <summary>
        /// Uses the store passed in instead of creating one, so the caller decides which store
        /// backs the style.
        /// </summary>
        public TabBarStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
        {
        }

        /// <summary>
        /// Returns the same cached object as the DefaultStyle property, so every TabBarStyleInfo
        /// reports one shared default instance.
        /// </summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            return DefaultStyle;
        }

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this method instead of into it.
        /// </summary>
        [DebuggerStepThrough]
        public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
        {
            return new TabBarSplitterStyleInfoSubObjectIdentity(this, sip);
        }

        // the default style used for tab bars; this is the style that would be used if no style were specified
        private static TabBarStyleInfo defaultStyle = null;
        /// <summary>
        /// Built on first read and cached in defaultStyle; later reads return the same object, so a
        /// change made through its setters is seen by every later caller of DefaultStyle and
        /// GetDefaultStyle.
        /// </summary>
        public static TabBarStyleInfo DefaultStyle
        {
            get
            {
                if (defaultStyle == null)
                {
                    defaultStyle = new TabBarStyleInfo();

                    // Values go through the public setters into the store, so HasValue is true for
                    // each of these properties and the matching ShouldSerialize methods return
                    // true on the default instance.
                    defaultStyle.ActiveTabFont = new Font("Microsoft San Serif", 8.25f, FontStyle.Regular);
                    defaultStyle.InActiveTabFont = new Font("Microsoft San Serif", 8.25f, FontStyle.Regular);
                    // ColorTranslator.FromHtml parses each "#RRGGBB" string into an opaque Color.
                    defaultStyle.DottedLineColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.TabBackColor = ColorTranslator.FromHtml("#F3F3F3");
                    defaultStyle.TabForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.HoverTabForeColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.PressedTabBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.PressedTabForeColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.BorderColor = ColorTranslator.FromHtml("#D2D2D2");
                    defaultStyle.BottomLineColor = ColorTranslator.FromHtml("#0078d4");
                    defaultStyle.SeparatorLineColor = ColorTranslator.FromHtml("#6D6D6D");
                    defaultStyle.AddTabButtonColor = ColorTranslator.FromHtml("#6D6D6D");
                    defaultStyle.AddTabButtonHoverColor = ColorTranslator.FromHtml("#444444");
                }

                return defaultStyle;
            }
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Font ActiveTabFont
        {
            // Stores the Font object as given; the getter below may return a different Font built
            // from it.
            set => SetValue(TabBarStyleInfoStore.ActiveTabFontProperty, value);
            get
            {
                // When the override is on and a family is set, a new Font is built on each read
                // from that family plus the stored size and style. For example, a stored 8.25
                // point Regular font becomes an 8.25 point Regular font in FontHelper.FontFamily.
                // This branch needs a Font under the property, because a null result from the as
                // cast makes the .Size access throw.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    return new Font(FontHelper.FontFamily, (GetValue(TabBarStyleInfoStore.ActiveTabFontProperty) as Font).Size, (GetValue(TabBarStyleInfoStore.ActiveTabFontProperty) as Font).Style);
                // Without the override, the stored Font is returned with its own family.
                return (Font)GetValue(TabBarStyleInfoStore.ActiveTabFontProperty);
            }
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Font InActiveTabFont
        {
            set => SetValue(TabBarStyleInfoStore.InActiveTabFontProperty, value);
            get
            {
                // Same rule as ActiveTabFont: with the FontHelper override on, each read builds a
                // new Font from the override family and the stored size and style.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    return new Font(FontHelper.FontFamily, (GetValue(TabBarStyleInfoStore.InActiveTabFontProperty) as Font).Size, (GetValue(TabBarStyleInfoStore.InActiveTabFontProperty) as Font).Style);
                // Without the override, the stored Font is returned unchanged.
                return (Font)GetValue(TabBarStyleInfoStore.InActiveTabFontProperty);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ThemeStudio]
        public Color DottedLineColor
        {
            set => SetValue(TabBarStyleInfoStore.DottedLineColorProperty, value);
            // The cast unboxes whatever GetValue returns, so a non-Color value under this property
            // throws InvalidCastException here.
            get => (Color)GetValue(TabBarStyleInfoStore.DottedLineColorProperty);
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color TabBackColor
        {
            set => SetValue(TabBarStyleInfoStore.TabBackColorProperty, value);
            // Like every Color property here, this getter only unboxes the store value, with no
            // override step as the fonts have.
            get => (Color)GetValue(TabBarStyleInfoStore.TabBackColorProperty);
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color PressedTabBackColor
        {
            set => SetValue(TabBarStyleInfoStore.PressedTabBackColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.PressedTabBackColorProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ThemeStudio]
        public Color BorderColor
        {
            set => SetValue(TabBarStyleInfoStore.BorderColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.BorderColorProperty);
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color BottomLineColor
        {
            set => SetValue(TabBarStyleInfoStore.BottomLineColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.BottomLineColorProperty);
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color SeparatorLineColor
        {
            set => SetValue(TabBarStyleInfoStore.SeparatorLineColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.SeparatorLineColorProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ThemeStudio]
        public Color TabForeColor
        {
            set => SetValue(TabBarStyleInfoStore.TabForeColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.TabForeColorProperty);
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color HoverTabForeColor
        {
            set => SetValue(TabBarStyleInfoStore.HoverTabForeColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.HoverTabForeColorProperty);
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color PressedTabForeColor
        {
            set => SetValue(TabBarStyleInfoStore.PressedTabForeColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.PressedTabForeColorProperty);
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color AddTabButtonColor
        {
            set => SetValue(TabBarStyleInfoStore.AddTabButtonColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.AddTabButtonColorProperty);
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color AddTabButtonHoverColor
        {
            set => SetValue(TabBarStyleInfoStore.AddTabButtonHoverColorProperty, value);
            get => (Color)GetValue(TabBarStyleInfoStore.AddTabButtonHoverColorProperty);
        }

        /// <summary>
        /// Each ShouldSerializeX method follows the ComponentModel naming rule and is found by
        /// reflection even though it is private. It returns true only when this instance's store
        /// holds a value for that property.
        /// </summary>
        private bool ShouldSerializeDottedLineColor() => this.Store.HasValue(TabBarStyleInfoStore.DottedLineColorProperty);
        private bool ShouldSerializeTabBackColor() => this.Store.HasValue(TabBarStyleInfoStore.TabBackColorProperty);
        private bool ShouldSerializePressedTabBackColor() => this.Store.HasValue(TabBarStyleInfoStore.PressedTabBackColorProperty);
        private bool ShouldSerializeBorderColor() => this.Store.HasValue(TabBarStyleInfoStore.BorderColorProperty);
        private bool ShouldSerializeBottomLineColor() => this.Store.HasValue(TabBarStyleInfoStore.BottomLineColorProperty);
        private bool ShouldSerializeSeparatorLineColor() => this.Store.HasValue(TabBarStyleInfoStore.SeparatorLineColorProperty);
        private bool ShouldSerializeTabForeColor() => this.Store.HasValue(TabBarStyleInfoStore.TabForeColorProperty);
        private bool ShouldSerializeHoverTabForeColor() => this.Store.HasValue(TabBarStyleInfoStore.HoverTabForeColorProperty);
        private bool ShouldSerializePressedTabForeColor() => this.Store.HasValue(TabBarStyleInfoStore.PressedTabForeColorProperty);
        private bool ShouldSerializeAddTabButtonColor() => this.Store.HasValue(TabBarStyleInfoStore.AddTabButtonColorProperty);
        private bool ShouldSerializeAddTabButtonHoverColor() => this.Store.HasValue(TabBarStyleInfoStore.AddTabButtonHoverColorProperty);
        /// <summary>
        /// Checks the store and not the getter, so the FontHelper family override has no effect on
        /// whether the font is serialized.
        /// </summary>
        private bool ShouldSerializeActiveTabFont() => this.Store.HasValue(TabBarStyleInfoStore.ActiveTabFontProperty);
        private bool ShouldSerializeInActiveTabFont() => this.Store.HasValue(TabBarStyleInfoStore.InActiveTabFontProperty);

    }

    /// <summary>
    /// Marked Serializable so the store can be written with the runtime's serialization; the
    /// protected constructor below rebuilds it.
    /// </summary>
    [Serializable]
    public class TabBarStyleInfoStore : VisualStyleInfoStore
    {
        public TabBarStyleInfoStore()
        {
        }

        /// <summary>
        /// Deserialization constructor: restoring the stored values is left entirely to the base
        /// class.
        /// </summary>
        protected TabBarStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Reads the static field directly. Reading a static field first runs the type's field
        /// initializers, and those call GetStaticData, so the value returned has already been
        /// created.
        /// </summary>
        protected override Lanvaria.Styles.StaticData StaticDataStore
        {
            get
            {
                return staticData;
            }
        }

        /// <summary>
        /// Must stay above the property fields. Static initializers run in textual order, so this
        /// null assignment runs before the first property initializer creates the StaticData. If
        /// this line were placed below those fields, it would reset the field to null.
        /// </summary>
        private static Lanvaria.Styles.StaticData staticData = null;
        /// <summary>
        /// Creates the shared StaticData once for the store and style types, then returns the
        /// cached object to every later caller.
        /// </summary>
        private static StaticData GetStaticData()
        {
            if (staticData == null)
                staticData = new StaticData(typeof(TabBarStyleInfoStore), typeof(TabBarStyleInfo), false);
            return staticData;
        }

        /// <summary>
        /// Each initializer registers one property, with its value type and name, in the shared
        /// StaticData, in the order written here. The setters, getters and ShouldSerialize methods
        /// of TabBarStyleInfo all refer to these fields.
        /// </summary>
        public static readonly StyleInfoProperty ActiveTabFontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "ActiveTabFont");
        public static readonly StyleInfoProperty InActiveTabFontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "InActiveTabFont");
        public static readonly StyleInfoProperty TabBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "TabBackColor");
        public static readonly StyleInfoProperty PressedTabBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "PressedTabBackColor");
        public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
        public static readonly StyleInfoProperty BottomLineColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BottomLineColor");
        public static readonly StyleInfoProperty TabBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "TabBorderColor");
        public static readonly StyleInfoProperty SeparatorLineColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SeperatorLineColor");
        public static readonly StyleInfoProperty TabForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "TabForeColor");
        public static readonly StyleInfoProperty HoverTabForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverTabForeColor");
        public static readonly StyleInfoProperty PressedTabForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "PressedTabForeColor");
        public static readonly StyleInfoProperty AddTabButtonColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "AddTabButtonColor");
        public static readonly StyleInfoProperty AddTabButtonHoverColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "AddTabButtonHoverColor");
        public static readonly StyleInfoProperty DottedLineColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "DottedLineColor");
    }
}
