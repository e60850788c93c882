/*
 * Registers the seven context choice style properties once per process, in a lazily created
 * StaticData shared by all instances of the store. Each static property field is initialized by
 * calling GetStaticData. The first call creates the StaticData and the later ones register into
 * it, in declaration order.
 */
namespace Lanvaria.Windows.Forms
{
	using Lanvaria.Styles;

	using System;

	/// <summary>
	/// Serves as a store for the static data related with the ContextChoiceStyle Info
	/// </summary>
	[Serializable]
	public class ContextChoiceStyleInfoStore : Lanvaria.Styles.VisualStyleInfoStore
	{
		/// <summary>
		/// Stays null until the first property initializer calls GetStaticData.
		/// </summary>
		private static StaticData staticData;

		public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Font), "Font");
		public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "BackColor");
		public static readonly StyleInfoProperty HoverBackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "HoverBackColor");
		public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "BorderColor");
		public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "ForeColor");
		public static readonly StyleInfoProperty HoverForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Color), "HoverForeColor");
		public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");

		public ContextChoiceStyleInfoStore()
			: base()
		{
		}

		/// <summary>
		/// Deserialization constructor; restoring the stored values is left to the base class.
		/// </summary>
		protected ContextChoiceStyleInfoStore(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		#region Store implementation
		/// <summary>
		/// Exposes the shared registry to the base class. The static initializers run before any
		/// instance exists, so the registry is already filled here.
		/// </summary>
		protected override Lanvaria.Styles.StaticData StaticDataStore
		{
			get { return ContextChoiceStyleInfoStore.staticData; }
		}

		private static Lanvaria.Styles.StaticData GetStaticData()
		{
			if (ContextChoiceStyleInfoStore.staticData == null)
			{
				// Ties the registry to this store type and to ContextChoiceStyleInfo, the style
				// class that reads it.
				ContextChoiceStyleInfoStore.staticData = new StaticData(typeof(ContextChoiceStyleInfoStore),
					typeof(ContextChoiceStyleInfo), false);
			}

			return ContextChoiceStyleInfoStore.staticData;
		}


		#endregion
	}
}
