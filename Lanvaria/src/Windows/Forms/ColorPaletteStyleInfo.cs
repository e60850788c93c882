/*
 * Holds the two border colors used to paint color items in a palette, reading and writing each one
 * through keys defined on ColorPaletteStyleInfoStore rather than through fields of its own. Every
 * constructor hands the base class a store, either a new empty one or one given by the caller, in
 * some cases with an identity. A single DefaultStyle, built the first time it is read, supplies
 * preset colors and is what GetDefaultStyle returns. The ShouldSerialize methods report whether
 * the store holds its own value for a key.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Collections;
using Lanvaria.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
  /// <summary>
  /// Provides customized  style info of csharp editor palette.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ColorPaletteStyleInfo : StyleInfoSubObjectBase
  {
    /// <summary>
    /// Create default instance
    /// </summary>
    public ColorPaletteStyleInfo() : base(new ColorPaletteStyleInfoStore())
    {
    }

    /// <summary>
    /// Create given instance
    /// </summary>
    public ColorPaletteStyleInfo(ColorPaletteStyleInfo style) : base(style.Store)
    {
    }

    public ColorPaletteStyleInfo(ColorPaletteStyleInfoStore store) : base(store)
    {
    }

    public ColorPaletteStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new ColorPaletteStyleInfoStore())
    {
    }

    public ColorPaletteStyleInfo(StyleInfoSubObjectIdentity identity, ColorPaletteStyleInfoStore store) : base(identity, store)
    {
    }

    #region Properties

    /// <summary>
    /// Backing field for DefaultStyle; it stays null until the getter first runs, and after that
    /// the same instance is handed out on every read.
    /// </summary>
    private static ColorPaletteStyleInfo defaultStyle;
    /// <summary>
    /// Gets the default style info.
    /// </summary>
    public static ColorPaletteStyleInfo DefaultStyle
    {
      get
      {
        if (defaultStyle == null)
        {
          defaultStyle = new ColorPaletteStyleInfo();
          // FromHtml parses the #rrggbb hex form, so #0067b0 becomes R=0, G=103, B=176, and
          // #d2d2d2 below becomes R=G=B=210.
          defaultStyle.SelectedBorderColor = ColorTranslator.FromHtml("#0067b0");
          defaultStyle.BorderColor = ColorTranslator.FromHtml("#d2d2d2");
        }
        return defaultStyle;
      }
    }

    /// <summary>
    /// Gets or sets the pressed back color of the ColorItem
    /// </summary>    
    [Description("Specifies the pressed back color of the ColorItem.")]
    [ThemeStudio]
    public Color SelectedBorderColor
    {
      get { return (Color)GetValue(ColorPaletteStyleInfoStore.SelectedBorderColorProperty); }
      set { SetValue(ColorPaletteStyleInfoStore.SelectedBorderColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the border color of the ColorItem
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the border color of the ColorItem.")]
    public Color BorderColor
    {
      get { return (Color)GetValue(ColorPaletteStyleInfoStore.BorderColorProperty); }
      set { SetValue(ColorPaletteStyleInfoStore.BorderColorProperty, value); }
    }

    /// <see cref="Lanvaria.Styles.StyleInfoSubObjectBase"/>
    protected internal override StyleInfoBase GetDefaultStyle()
    {
      return DefaultStyle;
    }
    #endregion

    /// <summary>
    /// Returns true only when the store itself holds SelectedBorderColorProperty, so a value that
    /// is not set in this store is not written out.
    /// </summary>
    private bool ShouldSerializeSelectedPaletteBorderColor()
    {
      return Store.HasValue(ColorPaletteStyleInfoStore.SelectedBorderColorProperty);
    }



    private bool ShouldSerializeBorderColor()
    {
      return Store.HasValue(ColorPaletteStyleInfoStore.BorderColorProperty);
    }
  }
}
