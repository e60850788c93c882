/*
 * Supplies the colors a TextBoxExt draws with in each state (enabled, hovered, selected,
 * disabled), chosen by theme. Each color is an internal field set from an HTML hex string and read
 * through a virtual property. A theme subclass can override the getter, and code in the same
 * assembly can still change the field on one instance. GetColorTable is the entry point: it builds
 * a new table for the requested theme, and the Colorful theme uses this base class's own values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// 文本框外观类
    /// </summary>
    internal class TextBoxExtRenderer
    {
        /// <summary>
        /// 编辑文本框文本颜色属性
        /// </summary>
        internal Color textBoxEnableTextColor = ColorTranslator.FromHtml("#444444");
        /// <summary>
        /// Default text color while editing is enabled; the selected-text color below starts at the
        /// same hex value, so by default selecting text does not change its color.
        /// </summary>
        public virtual Color TextBoxEnableTextColor
        {
            get
            {
                return this.textBoxEnableTextColor;
            }
        }

        /// <summary>
        /// 选中文本颜色属性
        /// </summary>
        internal Color textBoxSelectedTextColor = ColorTranslator.FromHtml("#444444");
        public virtual Color TextBoxSelectedTextColor
        {
            get { return this.textBoxSelectedTextColor; }
        }

        /// <summary>
        /// 选中文本高亮颜色属性
        /// </summary>
        internal Color textBoxSelectionTextColor = ColorTranslator.FromHtml("#9bcaef");
        /// <summary>
        /// The backing field is named as a text color, but this property exposes it as the
        /// background painted behind selected text.
        /// </summary>
        public virtual Color TextBoxSelectionTextBackColor
        {
            get { return this.textBoxSelectionTextColor; }
        }

        /// <summary>
        /// 编辑文本框边框颜色属性
        /// </summary>
        internal Color textBoxEnableBorderColor = ColorTranslator.FromHtml("#c5c5c5");
        public virtual Color TextBoxEnableBorderColor
        {
            get
            {
                return this.textBoxEnableBorderColor;
            }
        }

        /// <summary>
        /// 禁用文本框边框颜色属性
        /// </summary>
        internal Color textBoxDisableBorderColor = ColorTranslator.FromHtml("#e1e1e1");
        /// <summary>
        /// Disabled border and disabled text share one hex value, so by default a disabled box
        /// draws its text and border in the same color.
        /// </summary>
        public virtual Color TextBoxDisableBorderColor
        {
            get
            {
                return this.textBoxDisableBorderColor;
            }
        }

        /// <summary>
        /// 禁用文本框文本颜色属性
        /// </summary>
        internal Color textBoxDisableTextColor = ColorTranslator.FromHtml("#e1e1e1");
        public virtual Color TextBoxDisableTextColor
        {
            get
            {
                return this.textBoxDisableTextColor;
            }
        }

        /// <summary>
        /// 编辑文本框悬停边框颜色
        /// </summary>
        internal Color textBoxHoverBorderColor = ColorTranslator.FromHtml("#969696");
        public virtual Color TextBoxHoverBorderColor
        {
            get
            {
                return this.textBoxHoverBorderColor;
            }
        }

        /// <summary>
        /// 编辑文本框选中边框颜色属性
        /// </summary>
        internal Color textBoxSelectedBorderColor = ColorTranslator.FromHtml("#969696");
        /// <summary>
        /// Hover and selected borders share one hex value, so by default the enabled border
        /// (#c5c5c5) is the only border color that differs from them.
        /// </summary>
        public virtual Color TextBoxSelectedBorderColor
        {
            get
            {
                return this.textBoxSelectedBorderColor;
            }
        }

        /// <summary>
        /// 编辑文本框填充色属性
        /// </summary>
        internal Color textBoxFillColor = ColorTranslator.FromHtml("#ffffff");
        public virtual Color TextBoxFillColor
        {
            get
            {
                return this.textBoxFillColor;
            }
        }

        /// <summary>
        /// 禁用文本框填充色属性
        /// </summary>
        internal Color textBoxDisableFillColor = ColorTranslator.FromHtml("#ffffff");
        /// <summary>
        /// Disabled fill matches the normal fill, so by default a disabled box differs only in its
        /// border and text colors.
        /// </summary>
        public virtual Color TextBoxDisableFillColor
        {
            get
            {
                return this.textBoxDisableFillColor;
            }
        }

        /// <summary>
        /// 返回指定外观的文本框颜色表
        /// </summary>
        /// <param name="theme">外观</param>
        /// <returns>文本框颜色表，未知外观时为null</returns>
        public static TextBoxExtRenderer GetColorTable(TextBoxExt.theme theme)
        {
            // Each call creates a new instance, so a caller that changes the internal fields of
            // its table affects no other control. Example: Office2016Black yields an
            // Office2016BlackTextBoxExtRenderer, whose property overrides supply that theme's
            // colors.
            switch (theme)
            {
                case TextBoxExt.theme.Office2016Colorful:
                    // The Colorful theme gets the base class itself, so it uses the default hex
                    // values declared above.
                    return new TextBoxExtRenderer();

                case TextBoxExt.theme.Office2016White:
                    return new Office2016WhiteTextBoxExtRenderer();

                case TextBoxExt.theme.Office2016Black:
                    return new Office2016BlackTextBoxExtRenderer();

                case TextBoxExt.theme.Office2016DarkGray:
                    return new Office2016DaryGrayTextBoxExtRenderer();

                default:
                    // Any other enum value returns null, so callers must check the result before
                    // reading colors from it.
                    return null;
            }
        }
    }
}
