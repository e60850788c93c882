/*
 * Declares the nine properties a stacked view group bar style can hold: five colors, the header
 * Font and three nested style objects. Each is created through GetStaticData, so all of them
 * register on one StaticData that ties this store to StackedViewGroupBarStyleInfo. StaticDataStore
 * returns that same instance to the base store.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class StackedViewGroupBarStyleInfoStore : VisualStyleInfoStore
	{
		public static readonly StyleInfoProperty HeaderBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HeaderBackColor");
		public static readonly StyleInfoProperty HeaderForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HeaderForeColor");
		/// <summary>
		/// The header font is held here as a Font object. The FontHelper family override is applied
		/// by StackedViewGroupBarStyleInfo.HeaderFont when the value is read, not by this store.
		/// </summary>
		public static readonly StyleInfoProperty HeaderFontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "HeaderFont");
		public static readonly StyleInfoProperty SplitterBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SplitterBackColor");
		public static readonly StyleInfoProperty SplitterForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "SplitterForeColor");
		public static readonly StyleInfoProperty CollapsedItemsPanelBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "CollapsedItemsPanelBackColor");
		public static readonly StyleInfoProperty CollapsedItemStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(GroupBarItemStyleInfo), "CollapsedItemStyle");
		public static readonly StyleInfoProperty CollapseButtonStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(GroupBarCollapseButtonStyleInfo), "CollapseButtonStyle");
		public static readonly StyleInfoProperty OptionButtonStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(GroupBarOptionButtonStyleInfo), "OptionButtonStyle");
		/// <summary>
		/// No initializer here: static initializers run in textual order, so one here would run
		/// after the property fields and replace the StaticData they were registered on.
		/// </summary>
		private static StaticData staticData;

		public StackedViewGroupBarStyleInfoStore()
		{
		}

		protected StackedViewGroupBarStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override StaticData StaticDataStore
		{
			get
			{
				return staticData;
			}
		}

		private static StaticData GetStaticData()
		{
			if (staticData == null)
			{
				staticData = new StaticData(typeof(StackedViewGroupBarStyleInfoStore), typeof(StackedViewGroupBarStyleInfo), false);
			}
			return staticData;
		}
	}
}
