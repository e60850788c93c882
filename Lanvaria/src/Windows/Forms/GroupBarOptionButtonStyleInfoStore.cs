/*
 * Declares the four color properties an option button style can hold. Each one is registered on a
 * single StaticData shared by the whole class, which StaticDataStore then exposes to the base
 * store.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class GroupBarOptionButtonStyleInfoStore : VisualStyleInfoStore
	{
		public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
		public static readonly StyleInfoProperty HoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverBackColor");
		public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
		public static readonly StyleInfoProperty HoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "HoverForeColor");
		/// <summary>
		/// This field must keep no initializer. Static field initializers run in textual order, so
		/// an assignment here would run after the property fields above and replace the StaticData
		/// they were registered on.
		/// </summary>
		private static StaticData staticData;

		public GroupBarOptionButtonStyleInfoStore()
		{
		}

		/// <summary>
		/// Deserialization constructor for the [Serializable] store; all restoring is left to the
		/// base class.
		/// </summary>
		protected GroupBarOptionButtonStyleInfoStore(SerializationInfo info, StreamingContext context) : base(info, context)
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
				staticData = new StaticData(typeof(GroupBarOptionButtonStyleInfoStore), typeof(GroupBarOptionButtonStyleInfo), false);
			}
			return staticData;
		}
	}
}
