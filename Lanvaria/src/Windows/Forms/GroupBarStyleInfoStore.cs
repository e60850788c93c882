/*
 * Registers the group bar's style properties on a StaticData that pairs this store with
 * GroupBarVisualStyle. The properties are two colors, an int border thickness, and four nested
 * style objects: items, stacked view, collapsed view and tooltips. Every property field calls
 * GetStaticData, so the first one creates the shared instance and the rest reuse it.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class GroupBarStyleInfoStore : VisualStyleInfoStore
	{
		public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
		public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
		public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");
		public static readonly StyleInfoProperty ItemStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(GroupBarItemStyleInfo), "ItemStyle");
		public static readonly StyleInfoProperty StackedViewStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(StackedViewGroupBarStyleInfo), "StackedViewStyle");
		public static readonly StyleInfoProperty CollapsedViewStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(CollapsedViewGroupBarStyleInfo), "CollapsedViewStyle");
		public static readonly StyleInfoProperty ToolTipStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(ToolTipStyleInfo), "ToolTipStyle");
		/// <summary>
		/// Left without an initializer, because one here would run after the property fields above
		/// and discard the StaticData they were registered on.
		/// </summary>
		private static StaticData staticData;

		public GroupBarStyleInfoStore()
		{
		}

		/// <summary>
		/// Deserialization constructor for the [Serializable] store; all restoring is left to the
		/// base class.
		/// </summary>
		protected GroupBarStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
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
				staticData = new StaticData(typeof(GroupBarStyleInfoStore), typeof(GroupBarVisualStyle), false);
			}
			return staticData;
		}
	}
}
