using System.ComponentModel;
using System.Drawing;
using Lanvaria.Collections;
using Lanvaria.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
namespace Lanvaria.Windows.Forms
{
  /// <summary>
  /// Provides customized  style info of csharp editor list.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ColorListStyleInfo : StyleInfoSubObjectBase
  {
    /// <summary>
    /// Create default instance
    /// </summary>
    public ColorListStyleInfo() : base(new ColorListStyleInfoStore())
    {
    }

    /// <summary>
    /// Create given instance
    /// </summary>
    public ColorListStyleInfo(ColorListStyleInfo style) : base(style.Store)
    {
    }

    /// <summary>
    /// Wraps the supplied store directly instead of creating a new one.
    /// </summary>
    public ColorListStyleInfo(ColorListStyleInfoStore store) : base(store)
    {
    }

    /// <summary>
    /// Starts with a new, empty store tied to the given identity.
    /// </summary>
    public ColorListStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new ColorListStyleInfoStore())
    {
    }

    public ColorListStyleInfo(StyleInfoSubObjectIdentity identity, ColorListStyleInfoStore store) : base(identity, store)
    {
    }

    #region Properties

    private static ColorListStyleInfo defaultStyle;
    /// <summary>
    /// Gets the default style info.
    /// </summary>
    public static ColorListStyleInfo DefaultStyle
    {
      get
      {
        // Created once on first access and shared. GetDefaultStyle returns this same instance, so
        // changing a colour on it affects every caller.
        if (defaultStyle == null)
        {
          defaultStyle = new ColorListStyleInfo();
          // All three list colours get defaults here. "#e6f2fa" gives R=230, G=242, B=250, and
          // "#505050" gives R=G=B=80.
          defaultStyle.SelectedItemBackColor = ColorTranslator.FromHtml("#e6f2fa");
          defaultStyle.SelectedItemForeColor = ColorTranslator.FromHtml("#505050");
          // "#d2d2d2" gives R=G=B=210, the same grey as the palette's default border.
          defaultStyle.PaletteBorderColor = ColorTranslator.FromHtml("#d2d2d2");
        }
        return defaultStyle;
      }
    }

    /// <summary>
    /// Gets or sets the pressed back color of the list item in selected state.
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the pressed back color of the list item in selected state.")]
    public Color SelectedItemBackColor
    {
      // The cast requires the stored value for this property to be a Color. The other two getters
      // rely on the same rule.
      get { return (Color)GetValue(ColorListStyleInfoStore.SelectedItemBackColorProperty); }
      set { SetValue(ColorListStyleInfoStore.SelectedItemBackColorProperty, value); }
    }


    /// <summary>
    /// Gets or sets the border color of the color palette in list item.
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the border color of the color palette in list item.")]
    public Color PaletteBorderColor
    {
      get { return (Color)GetValue(ColorListStyleInfoStore.PaletteBorderColorProperty); }
      set { SetValue(ColorListStyleInfoStore.PaletteBorderColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the pressed fore color of the ListItem in selected state.
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the pressed fore color of the ListItem in selected state.")]
    public Color SelectedItemForeColor
    {
      get { return (Color)GetValue(ColorListStyleInfoStore.SelectedItemForeColorProperty); }
      set { SetValue(ColorListStyleInfoStore.SelectedItemForeColorProperty, value); }
    }

    /// <see cref="Lanvaria.Styles.StyleInfoSubObjectBase"/>
    protected internal override StyleInfoBase GetDefaultStyle()
    {
      return DefaultStyle;
    }
    #endregion

    /// <summary>
    /// Picked up by name for SelectedItemBackColor. It returns false when the store has no value of
    /// its own, so only explicitly set colours are written.
    /// </summary>
    private bool ShouldSerializeSelectedItemBackColor()
    {
      return Store.HasValue(ColorListStyleInfoStore.SelectedItemBackColorProperty);
    }

    private bool ShouldSerializeSelectedItemForeColorProperty()
    {
      return Store.HasValue(ColorListStyleInfoStore.SelectedItemForeColorProperty);
    }
    private bool ShouldSerializePaletteBorderColorProperty()
    {
      return Store.HasValue(ColorListStyleInfoStore.PaletteBorderColorProperty);
    }
  }
}
