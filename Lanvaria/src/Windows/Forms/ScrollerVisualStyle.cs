/*
 * Groups the styles of a scrollable control: a horizontal and a vertical ScrollBarStyleInfo and a
 * ScrollBarSizeGripStyleInfo. Each is held in a ScrollerVisualStyleInfoStore under a property
 * registered in that store's StaticData. Getters cast GetValue results back to the declared type,
 * and setters pass values to SetValue. Sub-objects stored here receive
 * ScrollerVisualStyleInfoSubObjectIdentity identities naming this style and the property.
 * DefaultStyle builds one shared instance on first access from the default scroll bar and size
 * grip styles, and Dispose releases whichever of the three sub-styles is non-null.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;
using Lanvaria.Editors;

namespace Lanvaria.Windows.Forms
{
	public class ScrollerVisualStyle : VisualStyleBase
	{
		
		public ScrollerVisualStyle() : base(new ScrollerVisualStyleInfoStore())
		{
		}

		public ScrollerVisualStyle(ScrollerVisualStyleInfoStore store) : base(store)
		{
		}

		public ScrollerVisualStyle(StyleInfoSubObjectIdentity identity, ScrollerVisualStyleInfoStore store) : base(identity, store)
		{
		}

		
		/// <summary>
		/// Ties this style's identity to the given control through ScrollBarStyleInfoIdentity and
		/// starts it with an empty store.
		/// </summary>
		public ScrollerVisualStyle(Control control) : base(new ScrollBarStyleInfoIdentity(control), new ScrollerVisualStyleInfoStore())
		{
		}

		
		[Category("Appearance")]
		[Description("Specifies the ScrollBarStyleInfo for the horizontal scrollbar of the scroll control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[ThemeStudio]
		public ScrollBarStyleInfo HorizontalScrollBarStyle
		{
			get
			{
				return (ScrollBarStyleInfo)GetValue(ScrollerVisualStyleInfoStore.HorizontalScrollBarStyleProperty);
			}
			set
			{
				SetValue(ScrollerVisualStyleInfoStore.HorizontalScrollBarStyleProperty, value);
			}
		}

		
		[Category("Appearance")]
		[Description("Specifies the ScrollBarStyleInfo for the vertical scrollbar of the scroll control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[ThemeStudio]
		public ScrollBarStyleInfo VerticalScrollBarStyle
		{
			get
			{
				return (ScrollBarStyleInfo)GetValue(ScrollerVisualStyleInfoStore.VerticalScrollBarStyleProperty);
			}
			set
			{
				SetValue(ScrollerVisualStyleInfoStore.VerticalScrollBarStyleProperty, value);
			}
		}


		/// <summary>
		/// Unlike the two scroll bar styles, which use Content so the designer writes out their
		/// inner properties, this one is Hidden, so designer code does not write the size grip
		/// style.
		/// </summary>
		[Category("Appearance")]
		[Description("Specifies the appearance settings for the SizeGripper of the scroll control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ThemeStudio]
		public ScrollBarSizeGripStyleInfo SizeGripStyle
		{
			get
			{
				return (ScrollBarSizeGripStyleInfo)GetValue(ScrollerVisualStyleInfoStore.SizeGripStyleProperty);
			}
			set
			{
				SetValue(ScrollerVisualStyleInfoStore.SizeGripStyleProperty, value);
			}
		}

		
		/// <summary>
		/// Reports whether the horizontal scroll bar style has a value in this style, as returned
		/// by HasValue.
		/// </summary>
		public bool ShouldSerializeHorizontalScrollBar()
		{
			return HasValue(ScrollerVisualStyleInfoStore.HorizontalScrollBarStyleProperty);
		}

		
		public bool ShouldSerializeVerticalScrollBar()
		{
			return HasValue(ScrollerVisualStyleInfoStore.VerticalScrollBarStyleProperty);
		}

		
		/// <summary>
		/// Each sub-object held in a property of this style receives an identity built from this
		/// instance and that property.
		/// </summary>
		public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
		{
			return new ScrollerVisualStyleInfoSubObjectIdentity(this, sip);
		}

		
		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return ScrollerVisualStyle.DefaultStyle;
		}
		
		/// <summary>
		/// Only the managed sub-styles are released here. Each property is read and null-checked
		/// first, so a style with any of the three unset still disposes the others.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.VerticalScrollBarStyle != null)
				{
					this.VerticalScrollBarStyle.Dispose();
				}
				if (this.HorizontalScrollBarStyle != null)
				{
					this.HorizontalScrollBarStyle.Dispose();
				}
				if (this.SizeGripStyle != null)
				{
					this.SizeGripStyle.Dispose();
				}
			}
		}

		
		public static ScrollerVisualStyle DefaultStyle
		{
			get
			{
				// Created once on first access. Both scroll bar properties are then set from the
				// same ScrollBarStyleInfo.DefaultStyle, and the size grip from
				// ScrollBarSizeGripStyleInfo.DefaultStyle.
				if (ScrollerVisualStyle.defaultStyle == null)
				{
					ScrollerVisualStyle.defaultStyle = new ScrollerVisualStyle();
					ScrollerVisualStyle.defaultStyle.VerticalScrollBarStyle = ScrollBarStyleInfo.DefaultStyle;
					ScrollerVisualStyle.defaultStyle.HorizontalScrollBarStyle = ScrollBarStyleInfo.DefaultStyle;
					ScrollerVisualStyle.defaultStyle.SizeGripStyle = ScrollBarSizeGripStyleInfo.DefaultStyle;
				}
				return ScrollerVisualStyle.defaultStyle;
			}
		}


		/// <summary>
		/// Reads IsChanged on the size grip style directly.
		/// </summary>
		private bool ShouldSerializeSizeGrip()
		{
			return this.SizeGripStyle.IsChanged;
		}


		private static ScrollerVisualStyle defaultStyle;
	}

	/// <summary>
	/// Adds no members of its own; it gives sub-objects of a ScrollerVisualStyle an identity type
	/// of their own on top of CachedStyleInfoSubObjectIdentity.
	/// </summary>
	public class ScrollerVisualStyleInfoSubObjectIdentity : CachedStyleInfoSubObjectIdentity
	{
		public ScrollerVisualStyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip)
		{
		}
	}

	
	[Serializable]
	public class ScrollerVisualStyleInfoStore : VisualStyleInfoStore
	{
		
		public ScrollerVisualStyleInfoStore()
		{
		}



		
		protected ScrollerVisualStyleInfoStore(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		
		protected override StaticData StaticDataStore
		{
			get
			{
				return ScrollerVisualStyleInfoStore.staticData;
			}
		}

		
		/// <summary>
		/// Protected and lazily creating, so the property initializers below can register against
		/// the StaticData before staticData has been assigned. The StaticData is linked to
		/// ScrollerVisualStyle as its style type.
		/// </summary>
		protected static StaticData GetStaticData()
		{
			if (ScrollerVisualStyleInfoStore.staticData == null)
			{
				ScrollerVisualStyleInfoStore.staticData = new StaticData(typeof(ScrollerVisualStyleInfoStore), typeof(ScrollerVisualStyle), false);
			}
			return ScrollerVisualStyleInfoStore.staticData;
		}






		
		/// <summary>
		/// The registered types must match the casts in the ScrollerVisualStyle getters, since
		/// GetValue results are cast to ScrollBarStyleInfo and ScrollBarSizeGripStyleInfo.
		/// </summary>
		public static readonly StyleInfoProperty HorizontalScrollBarStyleProperty = ScrollerVisualStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(ScrollBarStyleInfo), "HorizontalScrollBarStyle");

		
		public static readonly StyleInfoProperty VerticalScrollBarStyleProperty = ScrollerVisualStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(ScrollBarStyleInfo), "VerticalScrollBarStyle");

		
		public static readonly StyleInfoProperty SizeGripStyleProperty = ScrollerVisualStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(ScrollBarSizeGripStyleInfo), "SizeGripStyle");


		/// <summary>
		/// Declared after the properties and left without an initializer, so the StaticData those
		/// properties were registered in is not replaced once type initialization finishes.
		/// </summary>
		private static StaticData staticData;
	}
}
