/*
 * Describes the colors of a tab control and its tab items: the border, the control background, the
 * background of normal and selected tabs, and the text color of normal and selected tabs. Each
 * property is only a typed view over a key on ColorTabControlStyleInfoStore, read with GetValue
 * and written with SetValue on the store that the constructor passed to the base class.
 * DefaultStyle is created the first time it is read, with six preset colors, and GetDefaultStyle
 * returns it. Six private ShouldSerialize methods, one per property, each check whether the store
 * has its own value for that key.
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
  /// Provides customized  style info of csharp editor tab
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ColorTabControlStyleInfo : StyleInfoSubObjectBase
  {
    /// <summary>
    /// Create default instance
    /// </summary>
    public ColorTabControlStyleInfo() : base(new ColorTabControlStyleInfoStore())
    {
    }

    /// <summary>
    /// Create given instance
    /// </summary>
    public ColorTabControlStyleInfo(ColorTabControlStyleInfo style) : base(style.Store)
    {
    }

    public ColorTabControlStyleInfo(ColorTabControlStyleInfoStore store) : base(store)
    {
    }

    public ColorTabControlStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new ColorTabControlStyleInfoStore())
    {
    }

    public ColorTabControlStyleInfo(StyleInfoSubObjectIdentity identity, ColorTabControlStyleInfoStore store) : base(identity, store)
    {
    }

    #region Properties

    /// <summary>
    /// Shared default instance; it stays null until DefaultStyle is first read.
    /// </summary>
    private static ColorTabControlStyleInfo defaultStyle;
    /// <summary>
    /// Gets the default style info.
    /// </summary>
    public static ColorTabControlStyleInfo DefaultStyle
    {
      get
      {
        // The preset colors are applied only on the first read. Later reads skip this block and
        // return the same object, so any change made to it through the setters is seen by every
        // caller of DefaultStyle.
        if (defaultStyle == null)
        {
          defaultStyle = new ColorTabControlStyleInfo();
          defaultStyle.BorderColor = ColorTranslator.FromHtml("#cccccc");
          defaultStyle.BackColor = ColorTranslator.FromHtml("#ffffff");
          // Selected tabs share the control's #ffffff background, while ItemBackColor below gives
          // the other tabs #f3f3f3, which FromHtml reads as R=G=B=243.
          defaultStyle.SelectedItemBackColor = ColorTranslator.FromHtml("#ffffff");
          defaultStyle.ItemBackColor = ColorTranslator.FromHtml("#f3f3f3");
          defaultStyle.ForeColor = ColorTranslator.FromHtml("#505050");
          // #0173c7 parses to R=1, G=115, B=199, which sets selected tab text apart from the
          // #505050 (R=G=B=80) used for ForeColor.
          defaultStyle.SelectedForeColor = ColorTranslator.FromHtml("#0173c7");
        }
        return defaultStyle;
      }
    }

    /// <summary>
    /// Gets or sets the BorderColor of the ColorTabControl.
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the BorderColor of ColorTabControl.")]
    public Color BorderColor
    {
      // The stored value is cast straight to Color, so the key must hold a Color for the getter to
      // succeed.
      get { return (Color)GetValue(ColorTabControlStyleInfoStore.BorderColorProperty); }
      set { SetValue(ColorTabControlStyleInfoStore.BorderColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the back color of the ColorTabControl.
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the back color of the ColorTabControl.")]
    public Color BackColor
    {
      get { return (Color)GetValue(ColorTabControlStyleInfoStore.BackColorProperty); }
      set { SetValue(ColorTabControlStyleInfoStore.BackColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the back color of the TabItem.
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the back color of the TabItem.")]
    public Color ItemBackColor
    {
      get { return (Color)GetValue(ColorTabControlStyleInfoStore.ItemBackColorProperty); }
      set { SetValue(ColorTabControlStyleInfoStore.ItemBackColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the selected back color of the ColorTabControl.
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the selected back color of the ColorTabControl.")]
    public Color SelectedItemBackColor
    {
      get { return (Color)GetValue(ColorTabControlStyleInfoStore.SelectedItemBackColorProperty); }
      set { SetValue(ColorTabControlStyleInfoStore.SelectedItemBackColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the fore  color of the ColorTabControl.
    /// </summary>    
    [ThemeStudio]
    [Description("Specifies the fore  color of the ColorTabControl.")]
    public Color ForeColor
    {
      get { return (Color)GetValue(ColorTabControlStyleInfoStore.ForeColorProperty); }
      set { SetValue(ColorTabControlStyleInfoStore.ForeColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the selected fore color of ColorTabControl.
    /// </summary>
    [ThemeStudio]
    [Description("Specifies the selected fore color of ColorTabControl.")]
    public Color SelectedForeColor
    {
      get { return (Color)GetValue(ColorTabControlStyleInfoStore.SelectedForeColorProperty); }
      set { SetValue(ColorTabControlStyleInfoStore.SelectedForeColorProperty, value); }
    }

    /// <see cref="Lanvaria.Styles.StyleInfoSubObjectBase"/>
    protected internal override StyleInfoBase GetDefaultStyle()
    {
      // Hands the base class the shared DefaultStyle object rather than a new one, so every
      // ColorTabControlStyleInfo refers to the same default instance.
      return DefaultStyle;
    }

    /// <summary>
    /// Returns true only when this instance's store holds BorderColorProperty itself; each of the
    /// other five properties repeats this pattern below.
    /// </summary>
    private bool ShouldSerializeBorderColor()
    {
      return Store.HasValue(ColorTabControlStyleInfoStore.BorderColorProperty);
    }

    private bool ShouldSerializeForeColor()
    {
      return Store.HasValue(ColorTabControlStyleInfoStore.ForeColorProperty);
    }

    private bool ShouldSerializeSelectedForeColor()
    {
      return Store.HasValue(ColorTabControlStyleInfoStore.SelectedForeColorProperty);
    }

    private bool ShouldSerializeBackColor()
    {
      return Store.HasValue(ColorTabControlStyleInfoStore.BackColorProperty);
    }

    private bool ShouldSerializeSelectedItemBackColor()
    {
      return Store.HasValue(ColorTabControlStyleInfoStore.SelectedItemBackColorProperty);
    }

    private bool ShouldSerializeItemBackColor()
    {
      return Store.HasValue(ColorTabControlStyleInfoStore.ItemBackColorProperty);
    }
    #endregion
  }
}
