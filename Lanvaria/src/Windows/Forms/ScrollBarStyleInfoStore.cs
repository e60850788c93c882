/*
 * Registers the property set for a scroll bar style. It holds colors for the arrow buttons and
 * thumb in hover, pressed and disabled states, border colors for both, a scroll bar background
 * color and an integer thumb width. Every property is created against the single StaticData that
 * GetStaticData builds on its first call, which ties this store to ScrollBarStyleInfo. Static
 * initializers run top to bottom, so the first property creates that StaticData and each later one
 * reuses it. Clone and StaticDataStore expose the same shared data to the StyleInfoStore base.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class ScrollBarStyleInfoStore : StyleInfoStore
	{
		public ScrollBarStyleInfoStore()
		{
		}

		protected ScrollBarStyleInfoStore(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// This is the first initializer in the class, so its GetStaticData call is the one that
		/// creates sd. Moving a property above it changes nothing, since whichever comes first
		/// creates it.
		/// </summary>
		public static readonly StyleInfoProperty ArrowButtonBackColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonBackColor");

		public static readonly StyleInfoProperty ArrowButtonHoverBackColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonHoverBackColor");

		public static readonly StyleInfoProperty ArrowButtonPressedBackColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonPressedBackColor");

		public static readonly StyleInfoProperty ArrowButtonForeColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonForeColor");

		public static readonly StyleInfoProperty ArrowButtonHoverForeColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonHoverForeColor");

		public static readonly StyleInfoProperty ArrowButtonPressedForeColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonPressedForeColor");

		/// <summary>
		/// The registered name string is what the StaticData records for this property, and it
		/// differs in form from the names of its neighbors.
		/// </summary>
		public static readonly StyleInfoProperty ScrollBarBackColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ScrollBarBackColorProperty");

		public static readonly StyleInfoProperty ThumbColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ThumbColor");

		public static readonly StyleInfoProperty ThumbHoverColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ThumbHoverColor");

		public static readonly StyleInfoProperty ThumbPressedColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ThumbPressedColor");

		/// <summary>
		/// ThumbWidth is the only property here registered as int rather than Color, so code that
		/// reads it has to cast its value to int.
		/// </summary>
		public static readonly StyleInfoProperty ThumbWidthProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(int), "ThumbWidth");



		public static readonly StyleInfoProperty ArrowButtonBorderColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonBorderColor");

		public static readonly StyleInfoProperty ArrowButtonHoverBorderColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonHoverBorderColor");

		public static readonly StyleInfoProperty ArrowButtonDisabledBorderColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonDisabledBorderColor");

		public static readonly StyleInfoProperty ArrowButtonPressedBorderColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonPressedBorderColor");



		public static readonly StyleInfoProperty ThumbBorderColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ThumbBorderColor");

		public static readonly StyleInfoProperty ThumbHoverBorderColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ThumbHoverBorderColor");

		public static readonly StyleInfoProperty ThumbPressedBorderColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ThumbPressedBorderColor");

		public static readonly StyleInfoProperty ThumbDisabledBorderColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ThumbDisabledBorderColor");





		public static readonly StyleInfoProperty ThumbDisabledColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ThumbDisabledColor");

		public static readonly StyleInfoProperty ArrowButtonDisabledForeColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonDisabledForeColor");

		public static readonly StyleInfoProperty ArrowButtonDisabledBackColorProperty = ScrollBarStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "ArrowButtonDisabledBackColor");

		/// <summary>
		/// Every instance returns the same static StaticData, so all stores of this type share one
		/// property registry.
		/// </summary>
		protected override StaticData StaticDataStore => ScrollBarStyleInfoStore.sd;

		/// <summary>
		/// Creates a store of this exact type before copying, so the clone resolves the same
		/// StaticData and properties as the source.
		/// </summary>
		public override object Clone()
		{
			StyleInfoStore result = new ScrollBarStyleInfoStore();
			CopyTo(result);
			return result;
		}
		/// <summary>
		/// Must be reachable before sd has a value, because the property initializers above call it
		/// while the type is still being initialized.
		/// </summary>
		private static StaticData GetStaticData()
		{
			if (ScrollBarStyleInfoStore.sd == null)
			{
				ScrollBarStyleInfoStore.sd = new StaticData(typeof(ScrollBarStyleInfoStore), typeof(ScrollBarStyleInfo), true);
			}
			return ScrollBarStyleInfoStore.sd;
		}
		/// <summary>
		/// Declared without an initializer after all property fields. An initializer here would run
		/// last and overwrite the StaticData the properties were registered in.
		/// </summary>
		private static StaticData sd;
	}
}
