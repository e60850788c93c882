/*
 * Holds the four colors of a stacked view group bar option button in a
 * GroupBarOptionButtonStyleInfoStore: normal and hover background, and normal and hover
 * foreground. Each property reads and writes through GetValue/SetValue, keyed by the store's
 * static StyleInfoProperty fields. One shared DefaultStyle instance is built lazily on first
 * access, and GetDefaultStyle hands it to the base class. The ShouldSerialize methods let the
 * designer skip any color the store does not hold.
 */
using System.Drawing;
using System.ComponentModel;
using Lanvaria.WinForms.Theme;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GroupBarOptionButtonStyleInfo : StyleInfoSubObjectBase
	{
		/// <summary>
		/// Backing field for DefaultStyle. It stays null until the getter first runs, and every
		/// later call returns this same instance.
		/// </summary>
		private static GroupBarOptionButtonStyleInfo defaultStyle;

		/// <summary>
		/// Creates a style with its own empty store and no owner identity.
		/// </summary>
		public GroupBarOptionButtonStyleInfo() : base(new GroupBarOptionButtonStyleInfoStore())
		{
		}

		/// <summary>
		/// Attaches the style to an owner through identity, while still giving it a fresh, empty
		/// store.
		/// </summary>
		public GroupBarOptionButtonStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new GroupBarOptionButtonStyleInfoStore())
		{
		}

		/// <summary>
		/// Wraps an existing store, so any values already in it are read and written directly.
		/// </summary>
		public GroupBarOptionButtonStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
		{
		}

		[ThemeStudio(true)]
		[Description("Specifies the option button background color of the StackedViewGroupBar.")]
		public Color BackColor
		{
			get
			{
				return (Color)this.GetValue(GroupBarOptionButtonStyleInfoStore.BackColorProperty);
			}
			set
			{
				this.SetValue(GroupBarOptionButtonStyleInfoStore.BackColorProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the option button hover background color of the StackedViewGroupBar.")]
		public Color HoverBackColor
		{
			get
			{
				return (Color)this.GetValue(GroupBarOptionButtonStyleInfoStore.HoverBackColorProperty);
			}
			set
			{
				this.SetValue(GroupBarOptionButtonStyleInfoStore.HoverBackColorProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the option button foreground color value of the StackedViewGroupBar.")]
		public Color ForeColor
		{
			get
			{
				return (Color)this.GetValue(GroupBarOptionButtonStyleInfoStore.ForeColorProperty);
			}
			set
			{
				this.SetValue(GroupBarOptionButtonStyleInfoStore.ForeColorProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the option button hover foreground color value of the StackedViewGroupBar.")]
		public Color HoverForeColor
		{
			get
			{
				return (Color)this.GetValue(GroupBarOptionButtonStyleInfoStore.HoverForeColorProperty);
			}
			set
			{
				this.SetValue(GroupBarOptionButtonStyleInfoStore.HoverForeColorProperty, value);
			}
		}

		public static GroupBarOptionButtonStyleInfo DefaultStyle
		{
			get
			{
				// Built only once. Because later reads reuse this instance, changing its colors
				// changes what GetDefaultStyle returns for every instance of this class.
				if (GroupBarOptionButtonStyleInfo.defaultStyle == null)
				{
					GroupBarOptionButtonStyleInfo.defaultStyle = new GroupBarOptionButtonStyleInfo();
					GroupBarOptionButtonStyleInfo.defaultStyle.BackColor = ColorTranslator.FromHtml("#F3F3F3");
					GroupBarOptionButtonStyleInfo.defaultStyle.ForeColor = ColorTranslator.FromHtml("#ABABAB");
					GroupBarOptionButtonStyleInfo.defaultStyle.HoverBackColor = ColorTranslator.FromHtml("#deecf9");
					GroupBarOptionButtonStyleInfo.defaultStyle.HoverForeColor = ColorTranslator.FromHtml("#ABABAB");
				}
				return GroupBarOptionButtonStyleInfo.defaultStyle;
			}
		}

		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return GroupBarOptionButtonStyleInfo.DefaultStyle;
		}

		/// <summary>
		/// The WinForms designer finds this method by name. BackColor is written out only when this
		/// store holds a value set for it. The three ShouldSerialize methods below apply the same
		/// rule to their own colors.
		/// </summary>
		private bool ShouldSerializeBackColor()
		{
			return base.Store.HasValue(GroupBarOptionButtonStyleInfoStore.BackColorProperty);
		}

		private bool ShouldSerializeHoverBackColor()
		{
			return base.Store.HasValue(GroupBarOptionButtonStyleInfoStore.HoverBackColorProperty);
		}

		private bool ShouldSerializeForeColor()
		{
			return base.Store.HasValue(GroupBarOptionButtonStyleInfoStore.ForeColorProperty);
		}

		private bool ShouldSerializeHoverForeColor()
		{
			return base.Store.HasValue(GroupBarOptionButtonStyleInfoStore.HoverForeColorProperty);
		}
	}
}
