/*
 * Describes a stacked view group bar's header, splitter and collapsed items panel, plus its nested
 * button and item styles. Every value lives in a StackedViewGroupBarStyleInfoStore and is accessed
 * through GetValue/SetValue. HeaderFont can swap in a global font family from FontHelper while
 * keeping the stored size and style. DefaultStyle builds one shared instance on first use, drawing
 * on the DefaultStyle of GroupBarItemStyleInfo, GroupBarCollapseButtonStyleInfo and
 * GroupBarOptionButtonStyleInfo. Nested style objects get their identity from
 * CreateSubObjectIdentity.
 */
using System.Drawing;
using System.ComponentModel;
using Lanvaria.WinForms.Theme;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class StackedViewGroupBarStyleInfo : StyleInfoSubObjectBase
	{
		/// <summary>
		/// Null until DefaultStyle is first read; after that it holds the single shared default.
		/// </summary>
		private static StackedViewGroupBarStyleInfo defaultStyle;

		public StackedViewGroupBarStyleInfo() : base(new StackedViewGroupBarStyleInfoStore())
		{
		}

		/// <summary>
		/// Binds to an owner through identity, but starts with an empty store of its own.
		/// </summary>
		public StackedViewGroupBarStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new StackedViewGroupBarStyleInfoStore())
		{
		}

		/// <summary>
		/// Uses the given store as is, so its existing values show through the properties.
		/// </summary>
		public StackedViewGroupBarStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
		{
		}

		[ThemeStudio(true)]
		[Description("Specifies the header background color of the StackedViewGroupBar.")]
		public Color HeaderBackColor
		{
			get
			{
				return (Color)this.GetValue(StackedViewGroupBarStyleInfoStore.HeaderBackColorProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.HeaderBackColorProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the header foreground color of the StackedViewGroupBar.")]
		public Color HeaderForeColor
		{
			get
			{
				return (Color)this.GetValue(StackedViewGroupBarStyleInfoStore.HeaderForeColorProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.HeaderForeColorProperty, value);
			}
		}

		[Description("Specifies the Font of the GroupViewItem.")]
		public Font HeaderFont
		{
			get
			{
				// When a global family override is active, every get builds a new Font from
				// FontHelper.FontFamily plus the stored font's Size and Style. For example, a
				// stored 11pt Regular font comes back as 11pt Regular in the override family. The
				// stored Font itself is left unchanged, and if GetValue yields null, the Size
				// access throws.
				if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
				{
					return new Font(FontHelper.FontFamily, ((Font)GetValue(StackedViewGroupBarStyleInfoStore.HeaderFontProperty)).Size, ((Font)GetValue(StackedViewGroupBarStyleInfoStore.HeaderFontProperty)).Style);
				}
				// Without an override, the stored Font object is returned directly.
				return (Font)this.GetValue(StackedViewGroupBarStyleInfoStore.HeaderFontProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.HeaderFontProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the splitter back color of the StackedViewGroupBar.")]
		public Color SplitterBackColor
		{
			get
			{
				return (Color)this.GetValue(StackedViewGroupBarStyleInfoStore.SplitterBackColorProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.SplitterBackColorProperty, value);
			}
		}

		[Description("Specifies the splitter fore color of the StackedViewGroupBar.")]
		[ThemeStudio(true)]
		public Color SplitterForeColor
		{
			get
			{
				return (Color)this.GetValue(StackedViewGroupBarStyleInfoStore.SplitterForeColorProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.SplitterForeColorProperty, value);
			}
		}

		/// <summary>
		/// Content visibility makes the designer write out the nested style's own members instead
		/// of assigning a new object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GroupBarCollapseButtonStyleInfo CollapseButtonStyle
		{
			get
			{
				return (GroupBarCollapseButtonStyleInfo)this.GetValue(StackedViewGroupBarStyleInfoStore.CollapseButtonStyleProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.CollapseButtonStyleProperty, value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GroupBarOptionButtonStyleInfo OptionButtonStyle
		{
			get
			{
				return (GroupBarOptionButtonStyleInfo)this.GetValue(StackedViewGroupBarStyleInfoStore.OptionButtonStyleProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.OptionButtonStyleProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the collapse panel backcolor of the StackedViewGroupBar.")]
		public Color CollapsedItemsPanelBackColor
		{
			get
			{
				return (Color)this.GetValue(StackedViewGroupBarStyleInfoStore.CollapsedItemsPanelBackColorProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.CollapsedItemsPanelBackColorProperty, value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GroupBarItemStyleInfo CollapsedItemStyle
		{
			get
			{
				return (GroupBarItemStyleInfo)this.GetValue(StackedViewGroupBarStyleInfoStore.CollapsedItemStyleProperty);
			}
			set
			{
				this.SetValue(StackedViewGroupBarStyleInfoStore.CollapsedItemStyleProperty, value);
			}
		}

		public static StackedViewGroupBarStyleInfo DefaultStyle
		{
			get
			{
				// Built only once. Each nested style is set from the other class's DefaultStyle
				// getter, which creates that class's default too if it does not exist yet.
				if (StackedViewGroupBarStyleInfo.defaultStyle == null)
				{
					StackedViewGroupBarStyleInfo.defaultStyle = new StackedViewGroupBarStyleInfo();
					StackedViewGroupBarStyleInfo.defaultStyle.HeaderBackColor = ColorTranslator.FromHtml("#F3F3F3");
					StackedViewGroupBarStyleInfo.defaultStyle.HeaderForeColor = ColorTranslator.FromHtml("#444444");
					// The header font defaults to 11pt, but the HeaderFont getter may still
					// replace its family through FontHelper.
					StackedViewGroupBarStyleInfo.defaultStyle.HeaderFont = new Font("Microsoft Sans Serif", 11f);
					StackedViewGroupBarStyleInfo.defaultStyle.SplitterBackColor = ColorTranslator.FromHtml("#F3F3F3");
					StackedViewGroupBarStyleInfo.defaultStyle.SplitterForeColor = ColorTranslator.FromHtml("#6D6D6D");
					StackedViewGroupBarStyleInfo.defaultStyle.CollapsedItemsPanelBackColor = ColorTranslator.FromHtml("#F3F3F3");
					StackedViewGroupBarStyleInfo.defaultStyle.CollapsedItemStyle = GroupBarItemStyleInfo.DefaultStyle;
					StackedViewGroupBarStyleInfo.defaultStyle.CollapseButtonStyle = GroupBarCollapseButtonStyleInfo.DefaultStyle;
					StackedViewGroupBarStyleInfo.defaultStyle.OptionButtonStyle = GroupBarOptionButtonStyleInfo.DefaultStyle;
				}
				return StackedViewGroupBarStyleInfo.defaultStyle;
			}
		}

		/// <summary>
		/// Supplies the identity for a sub-object under property sip: a
		/// GroupBarInfoSubObjectIdentity with this instance as its owner.
		/// </summary>
		public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
		{
			return new GroupBarInfoSubObjectIdentity(this, sip);
		}

		/// <summary>
		/// Hands the shared DefaultStyle to the base class as this type's default style.
		/// </summary>
		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return StackedViewGroupBarStyleInfo.DefaultStyle;
		}

		/// <summary>
		/// The designer finds this method by name. HeaderBackColor is written out only when this
		/// store holds a value for it, and the ShouldSerialize methods below apply the same rule to
		/// their own properties.
		/// </summary>
		private bool ShouldSerializeHeaderBackColor()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.HeaderBackColorProperty);
		}

		private bool ShouldSerializeHeaderForeColor()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.HeaderForeColorProperty);
		}

		private bool ShouldSerializeHeaderFont()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.HeaderFontProperty);
		}

		private bool ShouldSerializeSplitterBackColor()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.SplitterBackColorProperty);
		}

		private bool ShouldSerializeSplitterForeColor()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.SplitterForeColorProperty);
		}

		private bool ShouldSerializeCollapsedItemsPanelBackColor()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.CollapsedItemsPanelBackColorProperty);
		}

		private bool ShouldSerializeCollapsedItemStyle()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.CollapsedItemStyleProperty);
		}

		private bool ShouldSerializeCollapseButtonStyle()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.CollapseButtonStyleProperty);
		}

		private bool ShouldSerializeOptionButtonStyle()
		{
			return base.Store.HasValue(StackedViewGroupBarStyleInfoStore.OptionButtonStyleProperty);
		}
	}
}
