/*
 * Describes the look of a message box's details area: a font plus background, text and border
 * colours. The values live in a MessageBoxAdvDetailsViewStyleInfoStore and are read and written
 * through GetValue and SetValue with that store's property keys. A lazily built static
 * DefaultStyle holds fixed starting values, and GetDefaultStyle returns it. The Font getter may
 * swap in a family from FontHelper while keeping the stored size and style.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class MessageBoxAdvDetailsViewStyleInfo : StyleInfoSubObjectBase
	{
		/// <summary>
		/// Shared instance behind DefaultStyle; it stays null until that getter first runs.
		/// </summary>
		private static MessageBoxAdvDetailsViewStyleInfo defaultStyle;

		public MessageBoxAdvDetailsViewStyleInfo()
			: base(new MessageBoxAdvDetailsViewStyleInfoStore())
		{
		}

		public MessageBoxAdvDetailsViewStyleInfo(StyleInfoSubObjectIdentity identity)
			: base(identity, new MessageBoxAdvDetailsViewStyleInfoStore())
		{
		}

		public MessageBoxAdvDetailsViewStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store)
			: base(identity, store)
		{
		}

		public static MessageBoxAdvDetailsViewStyleInfo DefaultStyle
		{
			get
			{
				if (defaultStyle == null)
				{
					// Built once on first read; every later read returns this same object with
					// these values.
					defaultStyle = new MessageBoxAdvDetailsViewStyleInfo();
					defaultStyle.BackColor = Color.White;
					defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
					defaultStyle.BorderColor = ColorTranslator.FromHtml("#ABABAB");
					defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				}

				return defaultStyle;
			}
		}

		public Font Font
		{
			get
			{
				// When FontHelper allows an override and has a family, each call builds a new Font
				// from that family plus the stored font's size and style. For example, a stored
				// 8.25-point regular font comes back as 8.25-point regular in the helper's family.
				if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
				{
					return new Font(FontHelper.FontFamily, (GetValue(MessageBoxAdvDetailsViewStyleInfoStore.FontProperty) as Font).Size, (GetValue(MessageBoxAdvDetailsViewStyleInfoStore.FontProperty) as Font).Style);
				}
				else
				{
					return (Font)GetValue(MessageBoxAdvDetailsViewStyleInfoStore.FontProperty);
				}
			}

			set { SetValue(MessageBoxAdvDetailsViewStyleInfoStore.FontProperty, value); }
		}

		public Color BackColor
		{
			get { return (Color)GetValue(MessageBoxAdvDetailsViewStyleInfoStore.BackColorProperty); }
			set { SetValue(MessageBoxAdvDetailsViewStyleInfoStore.BackColorProperty, value); }
		}

		public Color BorderColor
		{
			get { return (Color)GetValue(MessageBoxAdvDetailsViewStyleInfoStore.BorderColorProperty); }
			set { SetValue(MessageBoxAdvDetailsViewStyleInfoStore.BorderColorProperty, value); }
		}

		public Color ForeColor
		{
			get { return (Color)GetValue(MessageBoxAdvDetailsViewStyleInfoStore.ForeColorProperty); }
			set { SetValue(MessageBoxAdvDetailsViewStyleInfoStore.ForeColorProperty, value); }
		}

		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return DefaultStyle;
		}

		private bool ShouldSerializeBackColor()
		{
			return Store.HasValue(MessageBoxAdvDetailsViewStyleInfoStore.BackColorProperty);
		}

		private bool ShouldSerializeForeColor()
		{
			return Store.HasValue(MessageBoxAdvDetailsViewStyleInfoStore.ForeColorProperty);
		}

		private bool ShouldSerializeBorderColor()
		{
			return Store.HasValue(MessageBoxAdvDetailsViewStyleInfoStore.BorderColorProperty);
		}

		private bool ShouldSerializeFont()
		{
			return Store.HasValue(MessageBoxAdvDetailsViewStyleInfoStore.FontProperty);
		}
	}
}
