/*
 * Describes the look of a context choice element as a style object. Its seven values (font, normal
 * and hover colors, border color and thickness) live in a ContextChoiceStyleInfoStore, keyed by
 * that store's static property descriptors. Every getter and setter goes through GetValue and
 * SetValue with one of those descriptors. GetDefaultStyle gives the base class one lazily built
 * shared instance that holds the fallback values. The private ShouldSerialize methods follow the
 * designer naming convention, so a value is written out only when the store holds it locally.
 */
namespace Lanvaria.Windows.Forms
{
	using Lanvaria.Styles;
	using Lanvaria.WinForms.Theme;

	using System.ComponentModel;
	using System.Xml.Serialization;

	/// <summary>
	/// Defines the visual style of a ContextChoice.
	/// </summary>
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class ContextChoiceStyleInfo : StyleInfoSubObjectBase
	{
		/// <summary>
		/// Backing field for DefaultStyle; it stays null until the first read and is then shared by
		/// every caller.
		/// </summary>
		private static ContextChoiceStyleInfo defaultStyle;

		/// <summary>
		/// A constructor that takes no store argument gives the instance its own new, empty store.
		/// </summary>
		public ContextChoiceStyleInfo()
			: base(new ContextChoiceStyleInfoStore())
		{
		}

		public ContextChoiceStyleInfo(StyleInfoSubObjectIdentity identity)
			: base(identity, new ContextChoiceStyleInfoStore())
		{
		}

		/// <summary>
		/// Uses the given store instead of creating one, so values already in that store are
		/// visible through this instance.
		/// </summary>
		public ContextChoiceStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store)
			: base(identity, store)
		{
		}

		public static ContextChoiceStyleInfo DefaultStyle
		{
			get
			{
				// The default is built only on first access and the same object is returned
				// afterwards. Changing a property on it therefore changes the default seen by
				// every later caller.
				if (defaultStyle == null)
				{
					defaultStyle = new ContextChoiceStyleInfo();
					// The defaults are assigned through the public setters, so they land in the
					// default instance's own store like any other set value.
					defaultStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
					defaultStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#ffffff");
					defaultStyle.HoverBackColor = System.Drawing.ColorTranslator.FromHtml("#0078d4");
					defaultStyle.BorderColor = System.Drawing.ColorTranslator.FromHtml("#D2D2D2");
					defaultStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6D6D6D");
					defaultStyle.HoverForeColor = System.Drawing.ColorTranslator.FromHtml("#ffffff");
					defaultStyle.BorderThickness = 1;
				}

				return defaultStyle;
			}
		}

		#region Public properties
		/// <summary>
		/// Specifies the Font of the ContextChoice.
		/// </summary>
		[Description("Specifies the Font of the ContextChoice.")]
		public System.Drawing.Font Font
		{
			get
			{
				// When FontHelper allows overriding the family and supplies one, a new Font is
				// built with that family but keeps the size and style of the stored font. For
				// example, a stored 8.25-point regular font comes back as 8.25-point regular in
				// the override family. Each such read creates a fresh Font object.
				if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
					return new System.Drawing.Font(FontHelper.FontFamily, (GetValue(ContextChoiceStyleInfoStore.FontProperty) as System.Drawing.Font).Size, (GetValue(ContextChoiceStyleInfoStore.FontProperty) as System.Drawing.Font).Style);
				// Without an override family, the stored font is returned as is.
				return (System.Drawing.Font)GetValue(ContextChoiceStyleInfoStore.FontProperty);
			}
			set { SetValue(ContextChoiceStyleInfoStore.FontProperty, value); }
		}

		/// <summary>
		/// Specifies the background color of the ContextChoice.
		/// </summary>
		[Description("Specifies the background color of the ContextChoice.")]
		[Lanvaria.WinForms.Theme.ThemeStudio(true)]
		public System.Drawing.Color BackColor
		{
			get { return (System.Drawing.Color)GetValue(ContextChoiceStyleInfoStore.BackColorProperty); }
			set { SetValue(ContextChoiceStyleInfoStore.BackColorProperty, value); }
		}

		/// <summary>
		/// Specifies the foreground color of the ContextChoice.
		/// </summary>
		[Lanvaria.WinForms.Theme.ThemeStudio(true)]
		[Description("Specifies the foreground color of the ContextChoice.")]
		public System.Drawing.Color ForeColor
		{
			get { return (System.Drawing.Color)GetValue(ContextChoiceStyleInfoStore.ForeColorProperty); }
			set { SetValue(ContextChoiceStyleInfoStore.ForeColorProperty, value); }
		}

		/// <summary>
		/// Specifies the background color of the ContextChoice in hovered state.
		/// </summary>
		[Lanvaria.WinForms.Theme.ThemeStudio(true)]
		[Description("Specifies the background color of the ContextChoice in hovered state.")]
		public System.Drawing.Color HoverBackColor
		{
			get { return (System.Drawing.Color)GetValue(ContextChoiceStyleInfoStore.HoverBackColorProperty); }
			set { SetValue(ContextChoiceStyleInfoStore.HoverBackColorProperty, value); }
		}

		/// <summary>
		/// Specifies the foreground color of the ContextChoice in hovered state.
		/// </summary>
		[Description("Specifies the foreground color of the ContextChoice in hovered state.")]
		[Lanvaria.WinForms.Theme.ThemeStudio(true)]
		public System.Drawing.Color HoverForeColor
		{
			get { return (System.Drawing.Color)GetValue(ContextChoiceStyleInfoStore.HoverForeColorProperty); }
			set { SetValue(ContextChoiceStyleInfoStore.HoverForeColorProperty, value); }
		}

		/// <summary>
		/// Specifies the border color of the ContextChoice.
		/// </summary>
		[Lanvaria.WinForms.Theme.ThemeStudio(true)]
		[Description("Specifies the border color of the ContextChoice.")]
		public System.Drawing.Color BorderColor
		{
			get { return (System.Drawing.Color)GetValue(ContextChoiceStyleInfoStore.BorderColorProperty); }
			set { SetValue(ContextChoiceStyleInfoStore.BorderColorProperty, value); }
		}

		/// <summary>
		/// Specifies the border thickness of the ContextChoice.
		/// </summary>
		[Lanvaria.WinForms.Theme.ThemeStudio(true)]
		[Description("Specifies the border thickness of the ContextChoice.")]
		public int BorderThickness
		{
			// The thickness is stored boxed as an int and unboxed here; the default instance sets
			// it to 1.
			get { return (int)GetValue(ContextChoiceStyleInfoStore.BorderThicknessProperty); }
			set { SetValue(ContextChoiceStyleInfoStore.BorderThicknessProperty, value); }
		}
		#endregion

		/// <summary>
		/// Returns the shared DefaultStyle, so base class code that asks for defaults gets the same
		/// instance every time.
		/// </summary>
		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return DefaultStyle;
		}

		#region ShouldSerialize & Reset methods
		/// <summary>
		/// Each ShouldSerialize method returns true only when the store holds an explicitly set
		/// value for its property, so values that come from the default are not serialized.
		/// </summary>
		private bool ShouldSerializeFont()
		{
			return Store.HasValue(ContextChoiceStyleInfoStore.FontProperty);
		}

		private bool ShouldSerializeBackColor()
		{
			return Store.HasValue(ContextChoiceStyleInfoStore.BackColorProperty);
		}
		
		private bool ShouldSerializeHoverBackColor()
		{
			return Store.HasValue(ContextChoiceStyleInfoStore.HoverBackColorProperty);
		}

		private bool ShouldSerializeBorderColor()
		{
			return Store.HasValue(ContextChoiceStyleInfoStore.BorderColorProperty);
		}
		private bool ShouldSerializeForeColor()
		{
			return Store.HasValue(ContextChoiceStyleInfoStore.ForeColorProperty);
		}

		private bool ShouldSerializeHoverForeColor()
		{
			return Store.HasValue(ContextChoiceStyleInfoStore.HoverForeColorProperty);
		}

		private bool ShouldSerializeBorderThickness()
		{
			return Store.HasValue(ContextChoiceStyleInfoStore.BorderThicknessProperty);
		}
		#endregion
	}
}
