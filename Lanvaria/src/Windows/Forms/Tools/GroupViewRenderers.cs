/*
 * Supplies two fixed colour tables for GroupView's Office 2016 look: each property returns a
 * constant HTML hex colour, parsed by ColorTranslator.FromHtml on every read. GroupView keeps the
 * table that GroupViewRenderer.GetColorTable returns for its scheme and reads these properties on
 * each paint. Each row's fill, border and text are picked by state: disabled, selected and
 * highlighted, selected only, highlighted only, or plain.
 */
using System.Drawing;

namespace Lanvaria.Windows.Forms.Tools
{
	/// <summary>
	/// The Dark Gray scheme: a gray list with dark text.
	/// </summary>
	internal class Office2016DarkGrayGroupViewRenderer : GroupViewRenderer
	{
		/// <summary>
		/// Fills the whole client area before any row is drawn while the control is enabled.
		/// </summary>
		internal override Color GroupViewBackColor
		{
			get { return ColorTranslator.FromHtml("#d4d4d4"); }
		}
		internal override Color GroupViewForeColor
		{
			get { return ColorTranslator.FromHtml("#262626"); }
		}
		internal override Color GroupViewBorderColor
		{
			get { return ColorTranslator.FromHtml("#b0b0b0"); }
		}
		/// <summary>
		/// The outline of a selected row, whether or not the mouse is over it.
		/// </summary>
		internal override Color GroupViewItemSelectedBorderColor
		{
			get { return ColorTranslator.FromHtml("#8a8a8a"); }
		}
		/// <summary>
		/// Same value as the highlighted fill, so a row that is only highlighted shows no separate
		/// outline here.
		/// </summary>
		internal override Color GroupViewItemHighlightedBorderColor
		{
			get { return ColorTranslator.FromHtml("#bfbfbf"); }
		}
		internal override Color GroupViewItemPressedBorderColor
		{
			get { return ColorTranslator.FromHtml("#8a8a8a"); }
		}
		internal override Color GroupViewHighlightedItemBackColor
		{
			get { return ColorTranslator.FromHtml("#bfbfbf"); }
		}
		internal override Color GroupViewSelectedItemBackColor
		{
			get { return ColorTranslator.FromHtml("#a6a6a6"); }
		}
		/// <summary>
		/// Equal to the highlighted fill, so a selected row under the mouse is told apart from a
		/// merely highlighted one only by its darker selected border.
		/// </summary>
		internal override Color GroupViewSelectedHighlightedItemBackColor
		{
			get { return ColorTranslator.FromHtml("#bfbfbf"); }
		}
		internal override Color GroupViewPressedItemBackColor
		{
			get { return ColorTranslator.FromHtml("#a6a6a6"); }
		}
		/// <summary>
		/// All four state text colours match GroupViewForeColor in this scheme, so only fill and
		/// border mark a row's state.
		/// </summary>
		internal override Color GroupViewHighlightedTextColor
		{
			get { return ColorTranslator.FromHtml("#262626"); }
		}
		internal override Color GroupViewSelectedTextColor
		{
			get { return ColorTranslator.FromHtml("#262626"); }
		}
		internal override Color GroupViewSelectedHighlightedTextColor
		{
			get { return ColorTranslator.FromHtml("#262626"); }
		}
		internal override Color GroupViewPressedTextColor
		{
			get { return ColorTranslator.FromHtml("#262626"); }
		}
		/// <summary>
		/// Used when the control is disabled; it equals both border colours, so a disabled
		/// control's outline blends into its background.
		/// </summary>
		internal override Color GroupViewDisabledBackColor
		{
			get { return ColorTranslator.FromHtml("#b0b0b0"); }
		}
		/// <summary>
		/// Text colour of every row when the control is disabled, and of any row whose own Enabled
		/// is false.
		/// </summary>
		internal override Color GroupViewDisabledForeColor
		{
			get { return ColorTranslator.FromHtml("#6a6a6a"); }
		}
		internal override Color GroupViewDisabledBorderColor
		{
			get { return ColorTranslator.FromHtml("#b0b0b0"); }
		}
		internal override Color GroupViewScrollButtonBackColor
		{
			get { return ColorTranslator.FromHtml("#c6c6c6"); }
		}
		internal override Color GroupViewScrollButtonPressedBackColor
		{
			get { return ColorTranslator.FromHtml("#a6a6a6"); }
		}
		internal override Color GroupViewScrollButtonForeColor
		{
			get { return ColorTranslator.FromHtml("#262626"); }
		}
		internal override Color GroupViewScrollButtonBorderColor
		{
			get { return ColorTranslator.FromHtml("#8a8a8a"); }
		}
		internal override Color GroupViewDragDropLineColor
		{
			get { return ColorTranslator.FromHtml("#5f5f5f"); }
		}
	}

	/// <summary>
	/// The Black scheme: a dark list with white text.
	/// </summary>
	internal class Office2016BlackGroupViewRenderer : GroupViewRenderer
	{
		/// <summary>
		/// The dark background that the white GroupViewForeColor text is drawn on.
		/// </summary>
		internal override Color GroupViewBackColor
		{
			get { return ColorTranslator.FromHtml("#363636"); }
		}
		internal override Color GroupViewForeColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color GroupViewBorderColor
		{
			get { return ColorTranslator.FromHtml("#444444"); }
		}
		/// <summary>
		/// Lighter than both the selected and highlighted fills, so the outline stays visible
		/// around a selected row.
		/// </summary>
		internal override Color GroupViewItemSelectedBorderColor
		{
			get { return ColorTranslator.FromHtml("#6a6a6a"); }
		}
		internal override Color GroupViewItemHighlightedBorderColor
		{
			get { return ColorTranslator.FromHtml("#505050"); }
		}
		internal override Color GroupViewItemPressedBorderColor
		{
			get { return ColorTranslator.FromHtml("#6a6a6a"); }
		}
		/// <summary>
		/// Equals the highlighted border, so a row that is only highlighted shows a flat block with
		/// no visible edge.
		/// </summary>
		internal override Color GroupViewHighlightedItemBackColor
		{
			get { return ColorTranslator.FromHtml("#505050"); }
		}
		internal override Color GroupViewSelectedItemBackColor
		{
			get { return ColorTranslator.FromHtml("#5f5f5f"); }
		}
		/// <summary>
		/// Equal to the highlighted fill: a selected row under the mouse differs from a highlighted
		/// one only by its border colour.
		/// </summary>
		internal override Color GroupViewSelectedHighlightedItemBackColor
		{
			get { return ColorTranslator.FromHtml("#505050"); }
		}
		internal override Color GroupViewPressedItemBackColor
		{
			get { return ColorTranslator.FromHtml("#5f5f5f"); }
		}
		/// <summary>
		/// All four state text colours are white, matching GroupViewForeColor.
		/// </summary>
		internal override Color GroupViewHighlightedTextColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color GroupViewSelectedTextColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color GroupViewSelectedHighlightedTextColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color GroupViewPressedTextColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		/// <summary>
		/// Darker than the enabled background, marking the disabled control as a whole.
		/// </summary>
		internal override Color GroupViewDisabledBackColor
		{
			get { return ColorTranslator.FromHtml("#2b2b2b"); }
		}
		internal override Color GroupViewDisabledForeColor
		{
			get { return ColorTranslator.FromHtml("#7a7a7a"); }
		}
		/// <summary>
		/// Same as the enabled border, so disabling the control changes only its fill and text
		/// colours at the edge.
		/// </summary>
		internal override Color GroupViewDisabledBorderColor
		{
			get { return ColorTranslator.FromHtml("#444444"); }
		}
		internal override Color GroupViewScrollButtonBackColor
		{
			get { return ColorTranslator.FromHtml("#444444"); }
		}
		internal override Color GroupViewScrollButtonPressedBackColor
		{
			get { return ColorTranslator.FromHtml("#5f5f5f"); }
		}
		internal override Color GroupViewScrollButtonForeColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color GroupViewScrollButtonBorderColor
		{
			get { return ColorTranslator.FromHtml("#6a6a6a"); }
		}
		internal override Color GroupViewDragDropLineColor
		{
			get { return ColorTranslator.FromHtml("#989898"); }
		}
	}
}
