/*
 * Defines the style store and style object for a scroll bar size grip, whose only property is a
 * background color. The store registers BackColorProperty in one per-type StaticData built on
 * first use. ScrollBarSizeGripStyleInfo reads and writes that color through GetValue and SetValue
 * against its store. A shared DefaultStyle, built once on first access, supplies the fallback
 * style, and MakeCopy gives a copy under a new owner its own cloned store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Lanvaria.Editors;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
	[Serializable]
	public class ScrollBarSizeGripStyleInfoStore : StyleInfoStore
	{
		
		public ScrollBarSizeGripStyleInfoStore()
		{
		}

		protected ScrollBarSizeGripStyleInfoStore(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		
		/// <summary>
		/// Calling GetStaticData here creates sd before the property is registered, because static
		/// field initializers run in textual order.
		/// </summary>
		public static readonly StyleInfoProperty BackColorProperty = ScrollBarSizeGripStyleInfoStore.GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");


		protected override StaticData StaticDataStore
		{
			get
			{
				return ScrollBarSizeGripStyleInfoStore.sd;
			}
		}


		
		/// <summary>
		/// The new instance is of this exact store type, so a cloned store keeps the same
		/// StaticData and property set. CopyTo then moves this store's values across.
		/// </summary>
		public override object Clone()
		{
			StyleInfoStore result = new ScrollBarSizeGripStyleInfoStore();
			this.CopyTo(result);
			return result;
		}


		private static StaticData GetStaticData()
		{
			if (ScrollBarSizeGripStyleInfoStore.sd == null)
			{
				ScrollBarSizeGripStyleInfoStore.sd = new StaticData(typeof(ScrollBarSizeGripStyleInfoStore), typeof(ScrollBarSizeGripStyleInfo), true);
			}
			return ScrollBarSizeGripStyleInfoStore.sd;
		}

		/// <summary>
		/// This field must stay without an initializer: it is declared after BackColorProperty, so
		/// an initializer here would run afterwards and replace the StaticData that already holds
		/// the registered property.
		/// </summary>
		private static StaticData sd;
	}

	
	public class ScrollBarSizeGripStyleInfo : StyleInfoSubObjectBase
	{
		
		public ScrollBarSizeGripStyleInfo() : base(new ScrollBarSizeGripStyleInfoStore())
		{
		}

		
		public ScrollBarSizeGripStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new ScrollBarSizeGripStyleInfoStore())
		{
		}

		
		public ScrollBarSizeGripStyleInfo(StyleInfoSubObjectIdentity identity, ScrollBarSizeGripStyleInfoStore store) : base(identity, store)
		{
		}

		
		[DefaultValue(typeof(Color), "#F8F8F8")]
		[Description("Specifies the background color of the SizeGripper.")]
		[ThemeStudio]
		public Color BackColor
		{
			get
			{
				return (Color)base.GetValue(ScrollBarSizeGripStyleInfoStore.BackColorProperty);
			}
			set
			{
				base.SetValue(ScrollBarSizeGripStyleInfoStore.BackColorProperty, value);
			}
		}


		/// <summary>
		/// Lets internal code tell a color set on this object apart from one the getter falls back
		/// to.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool HasBackColor
		{
			get
			{
				return base.HasValue(ScrollBarSizeGripStyleInfoStore.BackColorProperty);
			}
		}

		
		/// <summary>
		/// The identity comes from the new owner for the given property, and the store is a fresh
		/// object from Clone, so the copy does not share this instance's store object.
		/// </summary>
		public override IStyleInfoSubObject MakeCopy(StyleInfoBase newOwner, StyleInfoProperty sip)
		{
			return new ScrollBarSizeGripStyleInfo(newOwner.CreateSubObjectIdentity(sip), (ScrollBarSizeGripStyleInfoStore)base.Store.Clone());
		}

		
		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return ScrollBarSizeGripStyleInfo.DefaultStyle;
		}


		
		public static ScrollBarSizeGripStyleInfo DefaultStyle
		{
			get
			{
				// Built lazily on first read and then reused by every caller, including
				// GetDefaultStyle.
				if (ScrollBarSizeGripStyleInfo.defaultSizeGripStyleInfo == null)
				{
					ScrollBarSizeGripStyleInfo.defaultSizeGripStyleInfo = new ScrollBarSizeGripStyleInfo();
					ScrollBarSizeGripStyleInfo.defaultSizeGripStyleInfo.BackColor = ColorTranslator.FromHtml("#F2F2F2");
				}
				return ScrollBarSizeGripStyleInfo.defaultSizeGripStyleInfo;
			}
		}

		
		private static ScrollBarSizeGripStyleInfo defaultSizeGripStyleInfo;
	}
}
