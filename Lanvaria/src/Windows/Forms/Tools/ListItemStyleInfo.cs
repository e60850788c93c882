/*
 * Defines a list item style for items of ListBoxEx. The style holds eight colors: a back color and
 * a fore color for each of the normal, pressed, hover and disabled states. ListItemStyleInfo
 * exposes the colors as typed properties. Each getter and setter passes a StyleInfoProperty key to
 * the base class GetValue and SetValue. ListItemStyleInfoStore holds the values and owns those
 * keys, which are registered in declaration order on one shared StaticData object during the
 * store's static initialization. A lazily built DefaultStyle supplies the default colors through
 * GetDefaultStyle, and the ShouldSerialize methods let designer serialization write out only the
 * colors that were set in the store.
 */
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents a list item style to define the behavior of listitem in <seealso cref="ListBoxEx"/> .
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ListItemStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListItemStyleInfo" /> class.
        ///</summary>
        public ListItemStyleInfo()
            : base(new ListItemStyleInfoStore())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListItemStyleInfo" /> class.
        /// </summary>
        /// <param name="identity">Identity of the new ListBoxItemStyle</param>
        public ListItemStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new ListItemStyleInfoStore())
        {            
        }


        /// <summary>
        /// Initializes a new instance of the ListItemStyle class.
        /// </summary>
        /// <param name="identity">Identity of the new ListItemStyle</param>
        /// <param name="store">An existing style store object which has the same values as the style being constructed should use.</param>
        public ListItemStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
        {
        }

        /// <summary>
        /// Cached instance behind DefaultStyle. It is null until the getter first runs, and after
        /// that it is one object shared by every caller.
        /// </summary>
        private static ListItemStyleInfo defaultStyle;

        /// <summary>
        /// Returns default style of the control
        /// </summary>
        public static ListItemStyleInfo DefaultStyle
        {
            get
            {
                // The style is built only on first access, and later calls return the same object.
                // A change made to that object is therefore seen by every later caller of
                // DefaultStyle.
                if (defaultStyle == null)
                {

                    // The parameterless constructor gives the default style its own new
                    // ListItemStyleInfoStore, so the colors set below live in that store.
                    defaultStyle = new ListItemStyleInfo();
                    // ColorTranslator.FromHtml reads "#RRGGBB" as three hex pairs. For example,
                    // "#c7e0f4" on the next line becomes R=199, G=224, B=244. The normal and
                    // disabled back colors are both "#FFFFFF", that is 255,255,255, so a disabled
                    // item has the same background as a normal one by default.
                    defaultStyle.NormalItemBackColor = ColorTranslator.FromHtml("#FFFFFF");
                    defaultStyle.PressedItemBackColor = ColorTranslator.FromHtml("#c7e0f4");
                    defaultStyle.HoverItemBackColor = ColorTranslator.FromHtml("#deecf9");
                    defaultStyle.DisabledItemBackColor =ColorTranslator.FromHtml("#FFFFFF");

                    // All four fore colors are the same "#444444" (68,68,68). By default the text
                    // color therefore does not change with item state, and only the pressed and
                    // hover back colors set items apart.
                    defaultStyle.NormalItemForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.PressedItemForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.HoverItemForeColor = ColorTranslator.FromHtml("#444444");
                    defaultStyle.DisabledItemForeColor =ColorTranslator.FromHtml("#444444");
                }

                return defaultStyle;
            }
        }

        [ThemeStudio]
        [Description("Specifies the item back color of control.")]
        public Color NormalItemBackColor
        {
            get
            {
                // GetValue returns an object for the given store key, and the cast unboxes it to
                // Color. Every color getter below follows this same pattern with its own key.
                return (Color)GetValue(ListItemStyleInfoStore.NormalItemBackColorProperty);

            }
            set
            {
                // The value is stored in this instance's store under NormalItemBackColorProperty.
                // After this, ShouldSerializeNormalItemBackColor reports true, so the designer
                // writes the color out.
                this.SetValue(ListItemStyleInfoStore.NormalItemBackColorProperty, value);
            }
        }

        [Description("Specifies the pressed item back color of control.")]
        [ThemeStudio]
        public Color PressedItemBackColor
        {
            get
            {
                return (Color)GetValue(ListItemStyleInfoStore.PressedItemBackColorProperty);
            }
            set
            {
                // The setter passes the color straight to SetValue with no check or conversion, so
                // whatever Color the caller gives is what the store keeps.
                this.SetValue(ListItemStyleInfoStore.PressedItemBackColorProperty, value);
            }
        }
        [Description("Specifies the hover item back color of control.")]
        [ThemeStudio]
        public Color HoverItemBackColor
        {
            get
            {
                return (Color)GetValue(ListItemStyleInfoStore.HoverItemBackColorProperty);
            }
            set
            {
                this.SetValue(ListItemStyleInfoStore.HoverItemBackColorProperty, value);
            }
        }

        [Description("Specifies the disabled item back color of control.")]
        [ThemeStudio]
        public Color DisabledItemBackColor
        {
            get
            {
                return (Color)GetValue(ListItemStyleInfoStore.DisabledItemBackColorProperty);

            }
            set
            {
                SetValue(ListItemStyleInfoStore.DisabledItemBackColorProperty, value);
            }
        }

        [Description("Specifies the  item forecolor of control.")]
        [ThemeStudio]
        public Color NormalItemForeColor
        {
            get
            {
                return (Color)GetValue(ListItemStyleInfoStore.NormalItemForeColorProperty);
            }
            set
            {
                this.SetValue(ListItemStyleInfoStore.NormalItemForeColorProperty, value);
            }
        }

        [ThemeStudio]
        [Description("Specifies the pressed item forecolor of control.")]
        public Color PressedItemForeColor
        {
            get
            {
                return (Color)GetValue(ListItemStyleInfoStore.PressedItemForeColorProperty);

            }
            set
            {
                SetValue(ListItemStyleInfoStore.PressedItemForeColorProperty, value);
            }
        }

        [Description("Specifies the hover item forecolor of control.")]
        [ThemeStudio]
        public Color HoverItemForeColor
        {
            get
            {
                return (Color)GetValue(ListItemStyleInfoStore.HoverItemForeColorProperty);
            }
            set
            {
                SetValue(ListItemStyleInfoStore.HoverItemForeColorProperty, value);
            }
        }

        [Description("Specifies the disbaled item forecolor of control.")]
        [ThemeStudio]
        public Color DisabledItemForeColor
        {
            get
            {
                // The store key is spelled DisableditemForeColorProperty, but it was registered
                // under the name "DisabledItemForeColor", which matches this property's name.
                return (Color)GetValue(ListItemStyleInfoStore.DisableditemForeColorProperty);

            }
            set
            {
                SetValue(ListItemStyleInfoStore.DisableditemForeColorProperty, value);
            }
        }

        /// <summary>Returns the system default style info</summary>
        protected internal override StyleInfoBase GetDefaultStyle()
        {
            // Hands the shared DefaultStyle to the base class, so every instance of this class
            // reports the same default style object.
            return DefaultStyle;
        }

        /// <summary>
        /// The WinForms designer finds this method by reflection through the
        /// ShouldSerialize-plus-property-name pattern, which is why it may be private. Returning
        /// Store.HasValue means the color is serialized only when it was set in this style's store,
        /// not when it was left unset.
        /// </summary>
        private bool ShouldSerializeNormalItemBackColor()
        {
            return this.Store.HasValue(ListItemStyleInfoStore.NormalItemBackColorProperty);
        }

        private bool ShouldSerializeHoverItemBackColor()
        {
            return this.Store.HasValue(ListItemStyleInfoStore.HoverItemBackColorProperty);
        }

        private bool ShouldSerializePressedItemBackColor()
        {
            return this.Store.HasValue(ListItemStyleInfoStore.PressedItemBackColorProperty);
        }

        private bool ShouldSerializeDisabledItemBackColor()
        {
            return this.Store.HasValue(ListItemStyleInfoStore.DisabledItemBackColorProperty);
        }

        private bool ShouldSerializeNormalItemForeColor()
        {

            return this.Store.HasValue(ListItemStyleInfoStore.NormalItemForeColorProperty);
        }

        private bool ShouldSerializePressedItemForeColor()
        {

            return this.Store.HasValue(ListItemStyleInfoStore.PressedItemForeColorProperty);
        }

        private bool ShouldSerializeHoverItemForeColor()
        {

            return this.Store.HasValue(ListItemStyleInfoStore.HoverItemForeColorProperty);
        }

        private bool ShouldSerializeDisabledItemForeColor()
        {

            // Uses the same DisableditemForeColorProperty key that the DisabledItemForeColor
            // property reads and writes. That way the property and its serialization check agree
            // on whether a value is set.
            return this.Store.HasValue(ListItemStyleInfoStore.DisableditemForeColorProperty);
        }
    }

    /// <summary>
    /// Represent ListItem style.
    /// </summary>
    [Serializable()]
    public class ListItemStyleInfoStore : VisualStyleInfoStore
    {

        /// <summary>
        /// Creates a new instance of the ListItemStyleInfoStore class.
        /// </summary>
        public ListItemStyleInfoStore()
        {
        }

        /// <summary>
        /// Deserializer
        /// </summary>        
        protected ListItemStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Shared StaticData that every ListItemStyleInfoStore instance returns from
        /// StaticDataStore. GetStaticData fills it while the static property fields below are being
        /// initialized.
        /// </summary>
        private static StaticData sd;

        /// <summary>Returns the list item static data object</summary>
        protected override StaticData StaticDataStore
        {
            get
            {
                // Reading sd runs the class's static field initializers first if they have not run
                // yet. As a result, the eight property fields have already registered on it before
                // it is returned.
                return sd;
            }
        }

        /// <summary>Creates the list item StaticDataStore object</summary>
        private static StaticData GetStaticData()
        {
            // The first field initializer to run, NormalItemBackColorProperty, creates the object.
            // Each later initializer gets that same object back and adds its own property to it,
            // so all eight keys share one StaticData.
            if (sd == null)
            {
                // Ties the static data to this store type and to ListItemStyleInfo, the style
                // class whose properties read and write these keys.
                sd = new StaticData(typeof(ListItemStyleInfoStore), typeof(ListItemStyleInfo), false);
            }

            return sd;
        }

        /// <summary>
        /// Style Info Property for NormalItemBackColor
        /// </summary>
        public readonly static StyleInfoProperty NormalItemBackColorProperty = ListItemStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "NormalItemBackColor");

        /// <summary>
        /// Style Info Property for PressedItemBackColor
        /// </summary>
        public readonly static StyleInfoProperty PressedItemBackColorProperty = ListItemStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "PressedItemBackColor");

        /// <summary>
        /// Style Info Property for HoverItemBackColor
        /// </summary>
        public readonly static StyleInfoProperty HoverItemBackColorProperty = ListItemStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "HoverItemBackColor");

        /// <summary>
        /// Style Info Property for DisabledItemBackColor
        /// </summary>        
        public readonly static StyleInfoProperty DisabledItemBackColorProperty = ListItemStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "DisabledItemBackColor");

        /// <summary>
        /// Style Info Property for NormalItemForeColor
        /// </summary>
        public readonly static StyleInfoProperty NormalItemForeColorProperty = ListItemStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "NormalItemForeColor");

        /// <summary>
        /// Style Info Property for PressedItemForeColor
        /// </summary>
        public readonly static StyleInfoProperty PressedItemForeColorProperty = ListItemStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "PressedItemForeColor");

        /// <summary>
        /// Style Info Property for HoverItemForeColor
        /// </summary>
        public readonly static StyleInfoProperty HoverItemForeColorProperty = ListItemStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "HoverItemForeColor");

        /// <summary>
        /// Style Info Property for DisableditemForeColor
        /// </summary>
        public readonly static StyleInfoProperty DisableditemForeColorProperty = ListItemStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "DisabledItemForeColor");       

    }
}
