/*
 * Describes the whole message box look: its own colours and font plus two nested sub-styles for
 * the title bar and details area, all stored in a MessageBoxAdvStyleInfoStore. A lazily built
 * static DefaultStyle fills every property and pulls in the sub-styles' own DefaultStyle objects;
 * GetDefaultStyle returns it. CreateSubObjectIdentity gives nested sub-objects an identity that
 * points back to this style.
 */
using System.ComponentModel;
using System.Drawing;
using Lanvaria.Styles;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class MessageBoxAdvVisualStyle : VisualStyleBase
	{
		private static MessageBoxAdvVisualStyle defaultStyle;

		public MessageBoxAdvVisualStyle()
			: base(new MessageBoxAdvStyleInfoStore())
		{
		}

		public MessageBoxAdvVisualStyle(MessageBoxAdvStyleInfoStore store)
			: base(store)
		{
		}

		public MessageBoxAdvVisualStyle(MessageBoxAdvStyleInfoIdentity identity)
			: base(identity, new MessageBoxAdvStyleInfoStore())
		{
		}

		public MessageBoxAdvVisualStyle(MessageBoxAdvStyleInfoIdentity identity, MessageBoxAdvStyleInfoStore store)
			: base(identity, store)
		{
		}

		public static MessageBoxAdvVisualStyle DefaultStyle
		{
			get
			{
				if (defaultStyle == null)
				{
					// Built on first read. Reading this property also builds the title-bar and
					// details-area defaults if they do not exist yet.
					defaultStyle = new MessageBoxAdvVisualStyle();
					defaultStyle.BackColor = ColorTranslator.FromHtml("#eff6fc");
					defaultStyle.BorderColor = ColorTranslator.FromHtml("#ABABAB");
					defaultStyle.ForeColor = ColorTranslator.FromHtml("#444444");
					defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
					defaultStyle.TitleBarStyle = MessageBoxAdvTitleBarStyleInfo.DefaultStyle;
					defaultStyle.DetailsViewStyle = MessageBoxAdvDetailsViewStyleInfo.DefaultStyle;
				}

				return defaultStyle;
			}
		}

		public Font Font
		{
			get
			{
				// Each read in this branch allocates a new Font from FontHelper's family with the
				// stored size and style. The other branch returns the stored Font.
				if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
				{
					return new Font(FontHelper.FontFamily, (GetValue(MessageBoxAdvStyleInfoStore.FontProperty) as Font).Size, (GetValue(MessageBoxAdvStyleInfoStore.FontProperty) as Font).Style);
				}
				else
				{
					return (Font)GetValue(MessageBoxAdvStyleInfoStore.FontProperty);
				}
			}

			set { SetValue(MessageBoxAdvStyleInfoStore.FontProperty, value); }
		}

		public Color ForeColor
		{
			get { return (Color)GetValue(MessageBoxAdvStyleInfoStore.ForeColorProperty); }
			set { SetValue(MessageBoxAdvStyleInfoStore.ForeColorProperty, value); }
		}

		public Color BackColor
		{
			get { return (Color)GetValue(MessageBoxAdvStyleInfoStore.BackColorProperty); }
			set { SetValue(MessageBoxAdvStyleInfoStore.BackColorProperty, value); }
		}

		public Color BorderColor
		{
			get { return (Color)GetValue(MessageBoxAdvStyleInfoStore.BorderColorProperty); }
			set { SetValue(MessageBoxAdvStyleInfoStore.BorderColorProperty, value); }
		}

		/// <summary>
		/// Holds a whole MessageBoxAdvTitleBarStyleInfo object under one key; the getter casts
		/// whatever the store returns.
		/// </summary>
		public MessageBoxAdvTitleBarStyleInfo TitleBarStyle
		{
			get { return (MessageBoxAdvTitleBarStyleInfo)GetValue(MessageBoxAdvStyleInfoStore.TitleBarStyleProperty); }
			set { SetValue(MessageBoxAdvStyleInfoStore.TitleBarStyleProperty, value); }
		}

		public MessageBoxAdvDetailsViewStyleInfo DetailsViewStyle
		{
			get { return (MessageBoxAdvDetailsViewStyleInfo)GetValue(MessageBoxAdvStyleInfoStore.DetailsViewStyleProperty); }
			set { SetValue(MessageBoxAdvStyleInfoStore.DetailsViewStyleProperty, value); }
		}

		/// <summary>
		/// Pairs this style, as owner, with the given property key in a
		/// MessageBoxAdvInfoSubObjectIdentity.
		/// </summary>
		public override StyleInfoSubObjectIdentity CreateSubObjectIdentity(StyleInfoProperty sip)
		{
			return new MessageBoxAdvInfoSubObjectIdentity(this, sip);
		}

		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return DefaultStyle;
		}

		/// <summary>
		/// These ShouldSerialize methods follow the designer naming convention. A property is saved
		/// only when the store holds a value of its own, so properties that were never set are left
		/// out.
		/// </summary>
		private bool ShouldSerializeForeColor()
		{
			return Store.HasValue(MessageBoxAdvStyleInfoStore.ForeColorProperty);
		}

		private bool ShouldSerializeBorderColor()
		{
			return Store.HasValue(MessageBoxAdvStyleInfoStore.BorderColorProperty);
		}

		private bool ShouldSerializeBackColor()
		{
			return Store.HasValue(MessageBoxAdvStyleInfoStore.BackColorProperty);
		}

		private bool ShouldSerializeTitleBarStyle()
		{
			return Store.HasValue(MessageBoxAdvStyleInfoStore.TitleBarStyleProperty);
		}

		private bool ShouldSerializeDetailsViewStyle()
		{
			return Store.HasValue(MessageBoxAdvStyleInfoStore.DetailsViewStyleProperty);
		}

		private bool ShouldSerializeFont()
		{
			return Store.HasValue(MessageBoxAdvStyleInfoStore.FontProperty);
		}
	}
}
