/*
 * Exposes the tooltip's border, text and background colors and its font as typed properties that
 * read and write entries in a ToolTipAdvStyleInfoStore, keyed by the static StyleInfoProperty
 * fields declared there. The lazily built DefaultStyle is handed to the base class through
 * GetDefaultStyle. The private ShouldSerialize methods let the designer persist only the values
 * actually set in the store.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using Lanvaria.Windows.Forms;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
  /// <summary>
  /// Styles for the ToolTipAdv control.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ToolTipAdvVisualStyle : Lanvaria.Styles.VisualStyleBase
  {
		/// <summary>
		/// Shared by every instance; it stays null until DefaultStyle is first read and is then
		/// reused.
		/// </summary>
		static ToolTipAdvVisualStyle defaultStyle;

    #region Constructors

    /// <summary>
    /// Creates a new <see cref="ToolTipAdvVisualStyle"/> instance.
    /// </summary>
    public ToolTipAdvVisualStyle()
			: base(new ToolTipAdvStyleInfoStore())
		{
    }

    /// <summary>
    /// Creates a new <see cref="ToolTipAdvVisualStyle"/> instance.
    /// </summary>
    public ToolTipAdvVisualStyle(ToolTipAdvStyleInfoIdentity identity)
      : base(identity, new ToolTipAdvStyleInfoStore())
    {
    }

    /// <summary>
    /// Creates a new <see cref="ToolTipAdvVisualStyle"/> instance.
    /// </summary>
    public ToolTipAdvVisualStyle(ToolTipAdvStyleInfoIdentity identity, Lanvaria.Styles.StyleInfoStore store)
      : base(identity, store)
		{
		}
    #endregion

		/// <summary>
		/// Builds the fallback style once, on first access, and returns the same object on each
		/// later call.
		/// </summary>
		public static ToolTipAdvVisualStyle DefaultStyle
		{
			get
			{
				if (defaultStyle == null)
				{
					defaultStyle = new ToolTipAdvVisualStyle();
					// Colors are given as HTML hex strings, which ColorTranslator.FromHtml parses
					// into Color values.
					defaultStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF");
					defaultStyle.ForeColor = ColorTranslator.FromHtml("#6D6D6D");
					defaultStyle.BorderColor = ColorTranslator.FromHtml("#D2D2D2");
					defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
				}

				return defaultStyle;
			}
		}

		#region Properties

		/// <summary>
		/// Specifies the border color of the ToolTipAdv.	
		/// </summary>
		[Description("Specifies the border color of the ToolTipAdv.")]
    [ThemeStudio()]
		public Color BorderColor
		{
			get
			{
				return (Color)GetValue(ToolTipAdvStyleInfoStore.BorderColorProperty);
			}
			set
			{
				SetValue(ToolTipAdvStyleInfoStore.BorderColorProperty, value);
			}
		}

    /// <summary>
    /// Specifies the font of the control.
    /// </summary>
    [Description("Specifies the font of the control.")]
    public Font Font
    {			
      get
      {				
				// When the font family may be overridden and one is set, a new Font is built from
				// that family with the stored size and style. For example, a stored 8.25pt regular
				// font comes back as the override family at 8.25pt regular. Each such read
				// allocates a new Font.
				if(FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
				{
					Font f = GetValue(ToolTipAdvStyleInfoStore.FontProperty) as Font;
					return new Font(FontHelper.FontFamily, f.Size, f.Style);
				}
				else
          return (Font)GetValue(ToolTipAdvStyleInfoStore.FontProperty);
      }
      set
      {
        SetValue(ToolTipAdvStyleInfoStore.FontProperty, value);
      }
    }

		/// <summary>
		/// Specifies the back color of control.		
		/// </summary>
		[Description("Specifies the back color of control.")]
    [ThemeStudio()]
		public Color BackColor
		{
			get
			{
				return (Color)GetValue(ToolTipAdvStyleInfoStore.BackColorProperty);
			}
			set
			{
				SetValue(ToolTipAdvStyleInfoStore.BackColorProperty, value);
			}
		}

		/// <summary>
		/// Specifies the fore color of the control.		
		/// </summary>
		[Description("Specifies the fore color of the control.")]
    [ThemeStudio()]
		public Color ForeColor
		{
			get
			{
				return (Color)GetValue(ToolTipAdvStyleInfoStore.ForeColorProperty);
			}
			set
			{
				SetValue(ToolTipAdvStyleInfoStore.ForeColorProperty, value);
			}
		}

		#endregion

		#region Overrides
		/// <summary>
		/// Hands the shared DefaultStyle to the base class.
		/// </summary>
		protected internal override Lanvaria.Styles.StyleInfoBase GetDefaultStyle()
		{
			return DefaultStyle;
		}
		#endregion

		#region Private members

		/// <summary>
		/// WinForms design-time serialization finds ShouldSerialize plus the property name by
		/// reflection. It writes BorderColor only when the store holds its own value for it, so
		/// inherited defaults are not persisted.
		/// </summary>
		private bool ShouldSerializeBorderColor()
		{
			return Store.HasValue(ToolTipAdvStyleInfoStore.BorderColorProperty);
		}

    private bool ShouldSerializeFont()
    {
      return Store.HasValue(ToolTipAdvStyleInfoStore.FontProperty);
    }

		private bool ShouldSerializeBackColor()
		{
			return Store.HasValue(ToolTipAdvStyleInfoStore.BackColorProperty);
		}

		private bool ShouldSerializeForeColor()
		{
			return Store.HasValue(ToolTipAdvStyleInfoStore.ForeColorProperty);
		}

		#endregion
	}
}
