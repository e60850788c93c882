/*
 * Supplies the colors a GroupView paints with, one palette per Office 2016 color scheme.
 * GroupViewRenderer holds the default palette as private Color fields and exposes each through a
 * read-only virtual property. GetColorTable maps a GroupViewOffice2016ColorScheme value to a new
 * renderer instance, and a scheme's subclass overrides the properties to return its own palette.
 * Because the fields are private, other code reaches colors only through the properties, so the
 * object GetColorTable returns decides which palette is used.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Lanvaria.Windows.Forms.Tools
{
	/// <summary>
	/// Base palette, also used as-is for the Colorful scheme. Every color property is virtual, so a
	/// subclass can replace any single color by overriding just that property and inherit the rest.
	/// </summary>
	internal class GroupViewRenderer
	{
		/// <summary>
		/// ColorTranslator.FromHtml turns each "#rrggbb" string into an opaque Color; these
		/// initializers run for every new instance, subclass instances included.
		/// </summary>
		private Color groupViewBackColor = ColorTranslator.FromHtml("#ffffff");
		private Color groupViewForeColor = ColorTranslator.FromHtml("#262626");
		private Color groupViewBorderColor = ColorTranslator.FromHtml("#c5c5c5");
		private Color groupViewItemSelectedBorderColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewItemHighlightedBorderColor = ColorTranslator.FromHtml("#e6f2fa");
		private Color groupViewItemPressedBorderColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewHighlightedItemBackColor = ColorTranslator.FromHtml("#e6f2fa");
		private Color groupViewSelectedItemBackColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewSelectedHighlightedItemBackColor = ColorTranslator.FromHtml("#e6f2fa");
		private Color groupViewPressedItemBackColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewHighlightedTextColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewSelectedTextColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewSelectedHighlightedTextColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewPressedTextColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewDisabledBackColor = ColorTranslator.FromHtml("#696969");
		private Color groupViewDisabledBorderColor = ColorTranslator.FromHtml("#696969");
		private Color groupViewDisabledForeColor = ColorTranslator.FromHtml("#000000");
		private Color groupViewScrollButtonBackColor = ColorTranslator.FromHtml("#FDFDFD");
		private Color groupViewScrollButtonPressedBackColor = ColorTranslator.FromHtml("#e6f2fa");
		private Color groupViewScrollButtonForeColor = ColorTranslator.FromHtml("#686868");
		private Color groupViewScrollButtonBorderColor = ColorTranslator.FromHtml("#ABABAB");
		private Color groupViewDragDropLineColor = ColorTranslator.FromHtml("#a0a0a0");

		/// <summary>
		/// Returns the field unchanged; once a subclass overrides this getter, this field is still
		/// initialized but no longer seen through the property.
		/// </summary>
		internal virtual Color GroupViewBackColor
		{
			get
			{
				return groupViewBackColor;
			}
		}
		internal virtual Color GroupViewForeColor
		{
			get
			{
				return groupViewForeColor;
			}
		}
		internal virtual Color GroupViewItemSelectedBorderColor
		{
			get
			{
				return groupViewItemSelectedBorderColor;
			}
		}
		internal virtual Color GroupViewItemHighlightedBorderColor
		{
			get
			{
				return groupViewItemHighlightedBorderColor;
			}
		}
		internal virtual Color GroupViewItemPressedBorderColor
		{
			get
			{
				return groupViewItemPressedBorderColor;
			}
		}
		/// <summary>
		/// The White subclass returns #e1e1e1 here instead of the base #c5c5c5, one of only two
		/// values where the base and White palettes differ.
		/// </summary>
		internal virtual Color GroupViewBorderColor
		{
			get
			{
				return groupViewBorderColor;
			}
		}
		internal virtual Color GroupViewHighlightedItemBackColor
		{
			get
			{
				return groupViewHighlightedItemBackColor;
			}
		}
		internal virtual Color GroupViewSelectedItemBackColor
		{
			get
			{
				return groupViewSelectedItemBackColor;
			}
		}
		internal virtual Color GroupViewSelectedHighlightedItemBackColor
		{
			get
			{
				return groupViewSelectedHighlightedItemBackColor;
			}
		}
		internal virtual Color GroupViewPressedItemBackColor
		{
			get
			{
				return groupViewPressedItemBackColor;
			}
		}
		internal virtual Color GroupViewHighlightedTextColor
		{
			get
			{
				return groupViewHighlightedTextColor;
			}
		}
		internal virtual Color GroupViewSelectedTextColor
		{
			get
			{
				return groupViewSelectedTextColor;
			}
		}
		internal virtual Color GroupViewSelectedHighlightedTextColor
		{
			get
			{
				return groupViewSelectedHighlightedTextColor;
			}
		}
		internal virtual Color GroupViewPressedTextColor
		{
			get
			{
				return groupViewPressedTextColor;
			}
		}
		internal virtual Color GroupViewDisabledBackColor
		{
			get
			{
				return groupViewDisabledBackColor;
			}
		}
		internal virtual Color GroupViewDisabledForeColor
		{
			get
			{
				return groupViewDisabledForeColor;
			}
		}
		internal virtual Color GroupViewDisabledBorderColor
		{
			get
			{
				return groupViewDisabledBorderColor;
			}
		}
		internal virtual Color GroupViewScrollButtonBackColor
		{
			get
			{
				return groupViewScrollButtonBackColor;
			}
		}
		internal virtual Color GroupViewScrollButtonPressedBackColor
		{
			get
			{
				return groupViewScrollButtonPressedBackColor;
			}
		}
		/// <summary>
		/// Base value #686868; the White scheme overrides it to #444444, so switching between
		/// Colorful and White changes only this and the border color.
		/// </summary>
		internal virtual Color GroupViewScrollButtonForeColor
		{
			get
			{
				return groupViewScrollButtonForeColor;
			}
		}
		internal virtual Color GroupViewScrollButtonBorderColor
		{
			get
			{
				return groupViewScrollButtonBorderColor;
			}
		}
		/// <summary>
		/// Last of the 22 base colors; each property reads exactly one field, so adding a color
		/// means adding both a field and a property here and an override in each subclass that
		/// should differ.
		/// </summary>
		internal virtual Color GroupViewDragDropLineColor
		{
			get
			{
				return groupViewDragDropLineColor;
			}
		}

		/// <summary>
		/// Builds a fresh renderer on each call, with no caching, so two calls with the same scheme
		/// return distinct objects holding equal colors. Example: DarkGray yields an
		/// Office2016DarkGrayGroupViewRenderer, whose color properties come from that class.
		/// </summary>
		internal static GroupViewRenderer GetColorTable(GroupViewOffice2016ColorScheme theme)
		{
			switch (theme)
			{
			// Colorful uses the base class directly, so its colors are exactly the fields declared
			// above.
			case GroupViewOffice2016ColorScheme.Colorful:
				return new GroupViewRenderer();
			case GroupViewOffice2016ColorScheme.White:
				return new Office2016WhiteGroupViewRenderer();
			case GroupViewOffice2016ColorScheme.DarkGray:
				return new Office2016DarkGrayGroupViewRenderer();
			case GroupViewOffice2016ColorScheme.Black:
				return new Office2016BlackGroupViewRenderer();
			// Any value outside the four named cases, such as an integer cast to the enum, yields
			// null, so callers must check the result before reading a color from it.
			default:
				return null;
			}
		}
	}

	/// <summary>
	/// White palette. It cannot reach the base class's private fields, so it declares its own set
	/// under the same names and overrides all 22 properties to return them; a property left without
	/// an override would fall back to the base value.
	/// </summary>
	internal class Office2016WhiteGroupViewRenderer : GroupViewRenderer
	{
		/// <summary>
		/// Same names as the base fields but separate members: both sets are initialized on
		/// construction, and only the overridden getters below decide that these are the ones
		/// callers see.
		/// </summary>
		private Color groupViewBackColor = ColorTranslator.FromHtml("#ffffff");
		private Color groupViewForeColor = ColorTranslator.FromHtml("#262626");
		private Color groupViewBorderColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewItemSelectedBorderColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewItemHighlightedBorderColor = ColorTranslator.FromHtml("#e6f2fa");
		private Color groupViewItemPressedBorderColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewHighlightedItemBackColor = ColorTranslator.FromHtml("#e6f2fa");
		private Color groupViewSelectedItemBackColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewSelectedHighlightedItemBackColor = ColorTranslator.FromHtml("#e6f2fa");
		private Color groupViewPressedItemBackColor = ColorTranslator.FromHtml("#e1e1e1");
		private Color groupViewHighlightedTextColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewSelectedTextColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewSelectedHighlightedTextColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewPressedTextColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewDisabledBackColor = ColorTranslator.FromHtml("#696969");
		private Color groupViewDisabledBorderColor = ColorTranslator.FromHtml("#696969");
		private Color groupViewDisabledForeColor = ColorTranslator.FromHtml("#000000");
		private Color groupViewScrollButtonBackColor = ColorTranslator.FromHtml("#FDFDFD");
		private Color groupViewScrollButtonPressedBackColor = ColorTranslator.FromHtml("#e6f2fa");
		private Color groupViewScrollButtonForeColor = ColorTranslator.FromHtml("#444444");
		private Color groupViewScrollButtonBorderColor = ColorTranslator.FromHtml("#ABABAB");
		private Color groupViewDragDropLineColor = ColorTranslator.FromHtml("#a0a0a0");

		/// <summary>
		/// Each override is a plain field read, and neither class writes these fields after
		/// construction, so a renderer's colors stay fixed for its whole lifetime; a different
		/// scheme needs a new renderer from GetColorTable.
		/// </summary>
		internal override Color GroupViewBackColor
		{
			get
			{
				return groupViewBackColor;
			}
		}
		internal override Color GroupViewForeColor
		{
			get
			{
				return groupViewForeColor;
			}
		}
		internal override Color GroupViewBorderColor
		{
			get
			{
				return groupViewBorderColor;
			}
		}
		internal override Color GroupViewItemSelectedBorderColor
		{
			get
			{
				return groupViewItemSelectedBorderColor;
			}
		}
		internal override Color GroupViewItemHighlightedBorderColor
		{
			get
			{
				return groupViewItemHighlightedBorderColor;
			}
		}
		internal override Color GroupViewItemPressedBorderColor
		{
			get
			{
				return groupViewItemPressedBorderColor;
			}
		}
		internal override Color GroupViewHighlightedItemBackColor
		{
			get
			{
				return groupViewHighlightedItemBackColor;
			}
		}
		internal override Color GroupViewSelectedItemBackColor
		{
			get
			{
				return groupViewSelectedItemBackColor;
			}
		}
		internal override Color GroupViewSelectedHighlightedItemBackColor
		{
			get
			{
				return groupViewSelectedHighlightedItemBackColor;
			}
		}
		internal override Color GroupViewPressedItemBackColor
		{
			get
			{
				return groupViewPressedItemBackColor;
			}
		}
		internal override Color GroupViewHighlightedTextColor
		{
			get
			{
				return groupViewHighlightedTextColor;
			}
		}
		internal override Color GroupViewSelectedTextColor
		{
			get
			{
				return groupViewSelectedTextColor;
			}
		}
		internal override Color GroupViewSelectedHighlightedTextColor
		{
			get
			{
				return groupViewSelectedHighlightedTextColor;
			}
		}
		internal override Color GroupViewPressedTextColor
		{
			get
			{
				return groupViewPressedTextColor;
			}
		}
		internal override Color GroupViewDisabledBackColor
		{
			get
			{
				return groupViewDisabledBackColor;
			}
		}
		internal override Color GroupViewDisabledForeColor
		{
			get
			{
				return groupViewDisabledForeColor;
			}
		}
		internal override Color GroupViewDisabledBorderColor
		{
			get
			{
				return groupViewDisabledBorderColor;
			}
		}
		internal override Color GroupViewScrollButtonBackColor
		{
			get
			{
				return groupViewScrollButtonBackColor;
			}
		}
		internal override Color GroupViewScrollButtonPressedBackColor
		{
			get
			{
				return groupViewScrollButtonPressedBackColor;
			}
		}
		internal override Color GroupViewScrollButtonForeColor
		{
			get
			{
				return groupViewScrollButtonForeColor;
			}
		}
		internal override Color GroupViewScrollButtonBorderColor
		{
			get
			{
				return groupViewScrollButtonBorderColor;
			}
		}
		internal override Color GroupViewDragDropLineColor
		{
			get
			{
				return groupViewDragDropLineColor;
			}
		}
	}
}
