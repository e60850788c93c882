/*
 * Holds the four arrow fore colors of a navigation arrow: normal, hover, pressed and disabled.
 * Each color is kept in a NavigateArrowStyleInfoStore under a static property key. Setters write
 * the value into the store, and getters read it back through GetValue and cast it to Color. A
 * lazily built shared instance carries preset colors and is what GetDefaultStyle returns.
 * ShouldSerialize methods report whether the store holds an explicit value.
 */
using System.Drawing;
using System.ComponentModel;
using Lanvaria.WinForms.Theme;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show this object as an expandable node that
    /// lists its color properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NavigateArrowStyleInfo : StyleInfoSubObjectBase
    {
        /// <summary>
        /// Backing field for DefaultStyle, null until its getter first runs.
        /// </summary>
        private static NavigateArrowStyleInfo defaultStyle = null;
        /// <summary>
        /// Starts with an empty NavigateArrowStyleInfoStore of its own.
        /// </summary>
        public NavigateArrowStyleInfo() : base(new NavigateArrowStyleInfoStore())
        { 
        }

        public NavigateArrowStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new NavigateArrowStyleInfoStore())
        {
        }

        /// <summary>
        /// Uses the caller's store instead of creating one, so reads and writes go to that store.
        /// </summary>
        public NavigateArrowStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
        {
        }

        internal protected override StyleInfoBase GetDefaultStyle()
        {
            return NavigateArrowStyleInfo.DefaultStyle;
        }

        public static NavigateArrowStyleInfo DefaultStyle
        {
            get {
                // Built only on first access; every later call returns the same instance, so any
                // change made to it is seen by all later readers.
                if (defaultStyle == null)
                {
                    // The parameterless constructor gives it a fresh store before the four colors
                    // are written into it.
                    defaultStyle = new NavigateArrowStyleInfo();

                    defaultStyle.ArrowForeColor = System.Drawing.ColorTranslator.FromHtml("#6D6D6D"); ;
                    defaultStyle.HoverArrowForeColor = System.Drawing.ColorTranslator.FromHtml("#444444"); ;
                    defaultStyle.PressedArrowForeColor = System.Drawing.ColorTranslator.FromHtml("#444444"); ;
                    defaultStyle.DisabledArrowForeColor = System.Drawing.ColorTranslator.FromHtml("#D2D2D2"); ;
                }
                return NavigateArrowStyleInfo.defaultStyle;
            }
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color ArrowForeColor
        {
            set
            {
                this.SetValue(NavigateArrowStyleInfoStore.ArrowForeColorProperty, value);
            }
            get
            {
                // GetValue returns an object, which is unboxed to Color here.
                return (Color)this.GetValue(NavigateArrowStyleInfoStore.ArrowForeColorProperty);
            }
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color HoverArrowForeColor
        {
            set
            {
                this.SetValue(NavigateArrowStyleInfoStore.HoverArrowForeColorProperty, value);
            }
            get
            {
                return (Color)this.GetValue(NavigateArrowStyleInfoStore.HoverArrowForeColorProperty);
            }
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color PressedArrowForeColor
        {
            set
            {
                this.SetValue(NavigateArrowStyleInfoStore.PressedArrowForeColorProperty, value);
            }
            get
            {
                return (Color)this.GetValue(NavigateArrowStyleInfoStore.PressedArrowForeColorProperty);
            }
        }

        [ThemeStudio]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color DisabledArrowForeColor
        {
            set
            {
                this.SetValue(NavigateArrowStyleInfoStore.DisabledArrowForeColorProperty, value);
            }
            get
            {
                return (Color)this.GetValue(NavigateArrowStyleInfoStore.DisabledArrowForeColorProperty);
            }
        }

        private bool ShouldSerializeTArrowForeColor()
        {
            return this.Store.HasValue(NavigateArrowStyleInfoStore.ArrowForeColorProperty);
        }

        /// <summary>
        /// Follows the designer's ShouldSerialize&lt;PropertyName&gt; convention: this returns true
        /// only when the store holds a value for HoverArrowForeColor, so an unset color is left out
        /// of generated code.
        /// </summary>
        private bool ShouldSerializeHoverArrowForeColor()
        {
            return this.Store.HasValue(NavigateArrowStyleInfoStore.HoverArrowForeColorProperty);
        }

        private bool ShouldSerializePressedArrowForeColor()
        {
            return this.Store.HasValue(NavigateArrowStyleInfoStore.PressedArrowForeColorProperty);
        }

        private bool ShouldSerializeDisabledArrowForeColor()
        {
            return this.Store.HasValue(NavigateArrowStyleInfoStore.DisabledArrowForeColorProperty);
        }
    }
}
