/*
 * Declares the six tooltip style properties: a Font, three colors, a bool shadow flag and an int
 * thickness. All of them sit on one StaticData that links this store to ToolTipStyleInfo. The
 * first property field creates that StaticData through GetStaticData, and the rest reuse it.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class ToolTipStyleInfoStore : VisualStyleInfoStore
	{
		public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");
		public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
		public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
		public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
		public static readonly StyleInfoProperty DropShadowProperty = GetStaticData().CreateStyleInfoProperty(typeof(bool), "DropShadow");
		public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");
		/// <summary>
		/// Must stay without an initializer. Static initializers run in order, so one here would
		/// run after the properties and replace the StaticData they were registered on.
		/// </summary>
		private static StaticData staticData;

		public ToolTipStyleInfoStore()
		{
		}

		protected ToolTipStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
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
				staticData = new StaticData(typeof(ToolTipStyleInfoStore), typeof(ToolTipStyleInfo), false);
			}
			return staticData;
		}
	}
}
