/*
 * Declares the property descriptors for an edit control's visual style. They cover colors and a
 * font for the splitter, line numbers, collapse buttons, margins and line change indicators, plus
 * four nested style objects. Every static field initializer calls GetStaticData, which creates the
 * shared StaticData on the first call and registers each later property into it in declaration
 * order. Instances differ only in the values they hold; the descriptor set is common to all of
 * them and reaches the base class through StaticDataStore.
 */
namespace Lanvaria.Windows.Forms
{
	using Lanvaria.Styles;

	using System;

	[Serializable]
	public class EditControlStyleInfoStore : Lanvaria.Styles.VisualStyleInfoStore
	{
		/// <summary>
		/// Null until the first field initializer below runs; after that it holds every descriptor
		/// of this store.
		/// </summary>
		private static StaticData staticData;

		/// <summary>
		/// Several colors come in pairs of a normal and a Disabled variant; the margin and
		/// indicator colors have no Disabled variant.
		/// </summary>
		public static readonly StyleInfoProperty SplitterBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "SplitterBackColor");
		public static readonly StyleInfoProperty DisabledSplitterBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "DisabledSplitterBackColor");
		public static readonly StyleInfoProperty SplitterForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "SplitterForeColor");
		public static readonly StyleInfoProperty DisabledSplitterForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "DisabledSplitterForeColor");
		public static readonly StyleInfoProperty LineNumberForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "LineNumberForeColor");
		public static readonly StyleInfoProperty DisabledLineNumberForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "DisabledLineNumberForeColor");
		/// <summary>
		/// LineNumberFont is the only font in this store; every other plain value is a color.
		/// </summary>
		public static readonly StyleInfoProperty LineNumberFontProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Font), "LineNumberFont");
		public static readonly StyleInfoProperty CollapseButtonBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "CollapseButtonBackColor");
		public static readonly StyleInfoProperty DisabledCollapseButtonBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "DisabledCollapseButtonBackColor");
		public static readonly StyleInfoProperty CollapsedButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "CollapsedButtonForeColor");
		public static readonly StyleInfoProperty DisabledCollapseButtonForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "DisabledCollapseButtonForeColor");
		public static readonly StyleInfoProperty UserMarginBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "UserMarginBackColor");
		public static readonly StyleInfoProperty UserMarginBorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "UserMarginBorderColor");
		public static readonly StyleInfoProperty BookmarkMarginBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "BookmarkMarginBackColor");
		public static readonly StyleInfoProperty SelectionMarginBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "SelectionMarginBackColor");
		public static readonly StyleInfoProperty SelectionMarginForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "SelectionMarginForeColor");
		public static readonly StyleInfoProperty LineNumberMarginBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "LineNumberMarginBackColor");
		public static readonly StyleInfoProperty CollapseMarginBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "CollapseMarginBackColor");
		public static readonly StyleInfoProperty LineChangedIndicatorColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "LineChangedIndicatorColor");
		public static readonly StyleInfoProperty LineSavedIndicatorColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "LineSavedIndicatorColor");
		/// <summary>
		/// These four descriptors are typed as whole style classes, such as ContextChoiceStyleInfo.
		/// An edit control style therefore holds nested style objects here rather than single
		/// values.
		/// </summary>
		public static readonly StyleInfoProperty ContextChoiceStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(ContextChoiceStyleInfo), "ContextChoiceStyle");
		public static readonly StyleInfoProperty ContextPromptStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(ContextPromptStyleInfo), "ContextPromptStyle");
		public static readonly StyleInfoProperty ToolTipStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(ToolTipStyleInfo), "ToolTipStyle");
		public static readonly StyleInfoProperty DialogBoxStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(DialogBoxStyleInfo), "DialogBoxStyle");

		public EditControlStyleInfoStore()
			: base()
		{
		}

		/// <summary>
		/// Used when a serialized store is read back; the base constructor restores its content.
		/// </summary>
		protected EditControlStyleInfoStore(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		#region Store implementation
		/// <summary>
		/// Returns the shared registry filled by the static initializers, which run before any
		/// instance can exist.
		/// </summary>
		protected override Lanvaria.Styles.StaticData StaticDataStore
		{
			get { return EditControlStyleInfoStore.staticData; }
		}

		private static Lanvaria.Styles.StaticData GetStaticData()
		{
			if (EditControlStyleInfoStore.staticData == null)
			{
				// The second type given is EditControlVisualStyle, so that is the style class
				// paired with these descriptors.
				EditControlStyleInfoStore.staticData = new StaticData(typeof(EditControlStyleInfoStore),
					typeof(EditControlVisualStyle), false);
			}

			return EditControlStyleInfoStore.staticData;
		}


		#endregion
	}
}
