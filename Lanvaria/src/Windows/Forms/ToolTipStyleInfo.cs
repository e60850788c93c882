/*
 * Holds a tooltip's font, colors, drop-shadow flag and border thickness in a
 * ToolTipStyleInfoStore. Each value is read and written by GetValue/SetValue under the store's
 * StyleInfoProperty keys. The Font getter can swap in a global font family from FontHelper while
 * keeping the stored size and style. A single lazily built DefaultStyle is what GetDefaultStyle
 * returns, and the ShouldSerialize methods keep the designer from writing values the store does
 * not hold.
 */
using System.Drawing;
using System.ComponentModel;
using Lanvaria.WinForms.Theme;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ToolTipStyleInfo : StyleInfoSubObjectBase
	{
		/// <summary>
		/// Backing field for DefaultStyle; it is created on the first read and shared afterwards.
		/// </summary>
		private static ToolTipStyleInfo defaultStyle;

		public ToolTipStyleInfo() : base(new ToolTipStyleInfoStore())
		{
		}

		/// <summary>
		/// Binds to an owner through identity, with a fresh, empty store.
		/// </summary>
		public ToolTipStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new ToolTipStyleInfoStore())
		{
		}

		public ToolTipStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
		{
		}

		[Description("Specifies the Font of the ToolTip.")]
		public Font Font
		{
			get
			{
				// With a family override active, each get returns a new Font in
				// FontHelper.FontFamily with the stored Size and Style. For example, a stored
				// 8.25pt Regular font yields 8.25pt Regular in the override family. A null stored
				// value would make the Size access throw.
				if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
				{
					return new Font(FontHelper.FontFamily, ((Font)GetValue(ToolTipStyleInfoStore.FontProperty)).Size, ((Font)GetValue(ToolTipStyleInfoStore.FontProperty)).Style);
				}
				return (Font)this.GetValue(ToolTipStyleInfoStore.FontProperty);
			}
			set
			{
				this.SetValue(ToolTipStyleInfoStore.FontProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the back color of the ToolTip.")]
		public Color BackColor
		{
			get
			{
				return (Color)this.GetValue(ToolTipStyleInfoStore.BackColorProperty);
			}
			set
			{
				this.SetValue(ToolTipStyleInfoStore.BackColorProperty, value);
			}
		}

		[Description("Specifies the border color of the ToolTip.")]
		[ThemeStudio(true)]
		public Color BorderColor
		{
			get
			{
				return (Color)this.GetValue(ToolTipStyleInfoStore.BorderColorProperty);
			}
			set
			{
				this.SetValue(ToolTipStyleInfoStore.BorderColorProperty, value);
			}
		}

		[Description("Specifies the fore color of the ToolTip.")]
		[ThemeStudio(true)]
		public Color ForeColor
		{
			get
			{
				return (Color)this.GetValue(ToolTipStyleInfoStore.ForeColorProperty);
			}
			set
			{
				this.SetValue(ToolTipStyleInfoStore.ForeColorProperty, value);
			}
		}

		[Description("Specifies whether to show shadow of the ToolTip.")]
		[ThemeStudio(true)]
		public bool DropShadow
		{
			get
			{
				return (bool)this.GetValue(ToolTipStyleInfoStore.DropShadowProperty);
			}
			set
			{
				this.SetValue(ToolTipStyleInfoStore.DropShadowProperty, value);
			}
		}

		[Description("Specifies border thickness of the ToolTip.")]
		[ThemeStudio(true)]
		public int BorderThickness
		{
			get
			{
				// The cast unboxes the stored object, so the value must have been stored as an
				// int.
				return (int)this.GetValue(ToolTipStyleInfoStore.BorderThicknessProperty);
			}
			set
			{
				this.SetValue(ToolTipStyleInfoStore.BorderThicknessProperty, value);
			}
		}

		public static ToolTipStyleInfo DefaultStyle
		{
			get
			{
				// Built only once. After that the same instance is returned, so changing it
				// changes the default for every ToolTipStyleInfo.
				if (ToolTipStyleInfo.defaultStyle == null)
				{
					ToolTipStyleInfo.defaultStyle = new ToolTipStyleInfo();
					ToolTipStyleInfo.defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f);
					ToolTipStyleInfo.defaultStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF");
					ToolTipStyleInfo.defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
					ToolTipStyleInfo.defaultStyle.BorderColor = ColorTranslator.FromHtml("#D2D2D2");
					ToolTipStyleInfo.defaultStyle.DropShadow = false;
					ToolTipStyleInfo.defaultStyle.BorderThickness = 1;
				}
				return ToolTipStyleInfo.defaultStyle;
			}
		}

		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return ToolTipStyleInfo.DefaultStyle;
		}

		/// <summary>
		/// The designer finds this method by name. Font is written out only when this store holds a
		/// value for it, and the other ShouldSerialize methods apply the same rule to their
		/// properties.
		/// </summary>
		private bool ShouldSerializeFont()
		{
			return base.Store.HasValue(ToolTipStyleInfoStore.FontProperty);
		}

		private bool ShouldSerializeBackColor()
		{
			return base.Store.HasValue(ToolTipStyleInfoStore.BackColorProperty);
		}

		private bool ShouldSerializeBorderColor()
		{
			return base.Store.HasValue(ToolTipStyleInfoStore.BorderColorProperty);
		}

		private bool ShouldSerializeForeColor()
		{
			return base.Store.HasValue(ToolTipStyleInfoStore.ForeColorProperty);
		}

		private bool ShouldSerializeDropShadow()
		{
			return base.Store.HasValue(ToolTipStyleInfoStore.DropShadowProperty);
		}

		private bool ShouldSerializeBorderThickness()
		{
			return base.Store.HasValue(ToolTipStyleInfoStore.BorderThicknessProperty);
		}
	}
}
