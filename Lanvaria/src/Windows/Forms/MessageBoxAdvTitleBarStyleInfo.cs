/*
 * Describes the look of a message box's title bar: a font plus background and text colours, stored
 * in a MessageBoxAdvTitleBarStyleInfoStore and accessed through GetValue and SetValue with its
 * keys. It mirrors the details-area style but has no border colour. GetDefaultStyle hands back the
 * lazily built static DefaultStyle.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class MessageBoxAdvTitleBarStyleInfo : StyleInfoSubObjectBase
	{
		private static MessageBoxAdvTitleBarStyleInfo defaultStyle;

		public MessageBoxAdvTitleBarStyleInfo()
			: base(new MessageBoxAdvTitleBarStyleInfoStore())
		{
		}

		public MessageBoxAdvTitleBarStyleInfo(StyleInfoSubObjectIdentity identity)
			: base(identity, new MessageBoxAdvTitleBarStyleInfoStore())
		{
		}

		public MessageBoxAdvTitleBarStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store)
			: base(identity, store)
		{
		}

		public static MessageBoxAdvTitleBarStyleInfo DefaultStyle
		{
			get
			{
				if (defaultStyle == null)
				{
					// Created on first access and then reused; no border colour is set because
					// this style has no such property.
					defaultStyle = new MessageBoxAdvTitleBarStyleInfo();
					defaultStyle.BackColor = ColorTranslator.FromHtml("#eff6fc");
					defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
					defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				}

				return defaultStyle;
			}
		}

		public Font Font
		{
			get
			{
				// When a FontHelper family is available, each read makes a new Font in that family
				// at the stored size and style. Otherwise the stored Font is returned as is.
				if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
				{
					return new Font(FontHelper.FontFamily, (GetValue(MessageBoxAdvTitleBarStyleInfoStore.FontProperty) as Font).Size, (GetValue(MessageBoxAdvTitleBarStyleInfoStore.FontProperty) as Font).Style);
				}
				else
				{
					return (Font)GetValue(MessageBoxAdvTitleBarStyleInfoStore.FontProperty);
				}
			}

			set { SetValue(MessageBoxAdvTitleBarStyleInfoStore.FontProperty, value); }
		}

		public Color BackColor
		{
			get { return (Color)GetValue(MessageBoxAdvTitleBarStyleInfoStore.BackColorProperty); }
			set { SetValue(MessageBoxAdvTitleBarStyleInfoStore.BackColorProperty, value); }
		}

		public Color ForeColor
		{
			get { return (Color)GetValue(MessageBoxAdvTitleBarStyleInfoStore.ForeColorProperty); }
			set { SetValue(MessageBoxAdvTitleBarStyleInfoStore.ForeColorProperty, value); }
		}

		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return DefaultStyle;
		}

		/// <summary>
		/// Lets the designer skip saving the font unless the store holds a value for it.
		/// </summary>
		private bool ShouldSerializeFont()
		{
			return Store.HasValue(MessageBoxAdvTitleBarStyleInfoStore.FontProperty);
		}

		private bool ShouldSerializeBackColor()
		{
			return Store.HasValue(MessageBoxAdvTitleBarStyleInfoStore.BackColorProperty);
		}

		private bool ShouldSerializeForeColor()
		{
			return Store.HasValue(MessageBoxAdvTitleBarStyleInfoStore.ForeColorProperty);
		}
	}
}
