/*
 * Defines the property keys for the details-area style: four StyleInfoProperty fields, each
 * created through one StaticData shared by the class. The static field initializers call
 * GetStaticData, which builds that StaticData on its first call. So the StaticData exists before
 * any key is made and before an instance can read StaticDataStore.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class MessageBoxAdvDetailsViewStyleInfoStore : VisualStyleInfoStore
	{
		private static StaticData staticData;

		public MessageBoxAdvDetailsViewStyleInfoStore()
		{
		}

		/// <summary>
		/// Deserialization constructor; it hands the saved data to the base store.
		/// </summary>
		protected MessageBoxAdvDetailsViewStyleInfoStore(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected override Lanvaria.Styles.StaticData StaticDataStore
		{
			get { return staticData; }
		}

		private static StaticData GetStaticData()
		{
			if (staticData == null)
			{
				staticData = new StaticData(typeof(MessageBoxAdvDetailsViewStyleInfoStore), typeof(MessageBoxAdvDetailsViewStyleInfo), false);
			}
			return staticData;
		}

		public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color),"ForeColor");
		public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color),"BackColor");
		public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color),"BorderColor");
		public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font),"Font");
	}
}
