/*
 * Defines the three title-bar property keys, two colours and a font, through one StaticData linked
 * to MessageBoxAdvTitleBarStyleInfo. GetStaticData builds it on the first static initializer's
 * call, and StaticDataStore hands that same instance to every store object.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class MessageBoxAdvTitleBarStyleInfoStore : VisualStyleInfoStore
	{
		private static StaticData staticData;

		public MessageBoxAdvTitleBarStyleInfoStore()
		{
		}

		protected MessageBoxAdvTitleBarStyleInfoStore(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected override Lanvaria.Styles.StaticData StaticDataStore
		{
			get { return staticData; }
		}

		/// <summary>
		/// Returns the cached StaticData and creates it only while the field is still null, so all
		/// three keys share one instance.
		/// </summary>
		private static StaticData GetStaticData()
		{
			if (staticData == null)
			{
				staticData = new StaticData(typeof(MessageBoxAdvTitleBarStyleInfoStore), typeof(MessageBoxAdvTitleBarStyleInfo), false);
			}
			return staticData;
		}

		public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color),"ForeColor");
		public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color),"BackColor");
		public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font),"Font");
	}
}
