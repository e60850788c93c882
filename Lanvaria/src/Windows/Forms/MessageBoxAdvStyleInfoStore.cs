/*
 * Defines the property keys for the whole message box style: three colours, a font, and two nested
 * sub-styles typed as MessageBoxAdvTitleBarStyleInfo and MessageBoxAdvDetailsViewStyleInfo. Every
 * key comes from one StaticData tied to MessageBoxAdvVisualStyle, which GetStaticData creates when
 * the first static initializer runs.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class MessageBoxAdvStyleInfoStore : VisualStyleInfoStore
	{
		private static StaticData staticData;

		public MessageBoxAdvStyleInfoStore()
		{
		}

		protected MessageBoxAdvStyleInfoStore(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Returns the shared StaticData, which the static initializers set before any instance
		/// exists.
		/// </summary>
		protected override Lanvaria.Styles.StaticData StaticDataStore
		{
			get { return staticData; }
		}

		private static StaticData GetStaticData()
		{
			if (staticData == null)
			{
				staticData = new StaticData(typeof(MessageBoxAdvStyleInfoStore), typeof(MessageBoxAdvVisualStyle), false);
			}
			return staticData;
		}

		public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color),"BackColor");
		public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color),"ForeColor");
		public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color),"BorderColor");
		/// <summary>
		/// The two nested keys hold whole style objects rather than plain values.
		/// </summary>
		public static readonly StyleInfoProperty TitleBarStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(MessageBoxAdvTitleBarStyleInfo), "TitleBarStyle");
		public static readonly StyleInfoProperty DetailsViewStyleProperty = GetStaticData().CreateStyleInfoProperty(typeof(MessageBoxAdvDetailsViewStyleInfo), "DetailsViewStyle");
		public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font),"Font");
	}
}
