/*
 * Holds the look of a context prompt (font, colors, border and arrow images) in two paired
 * classes. ContextPromptStyleInfo exposes typed properties that read and write through GetValue
 * and SetValue, keyed by StyleInfoProperty objects that ContextPromptStyleInfoStore registers in
 * its static fields. Those field initializers all go through GetStaticData, so one StaticData is
 * built on first use and shared by every store. GetDefaultStyle hands the base class a single
 * lazily built default instance. The ShouldSerialize methods report only values actually held in
 * the store.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

using Lanvaria.WinForms.Theme;
using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms
{
	#region Structure

	/// <summary>
	/// ExpandableObjectConverter lets a property grid show this object as an expandable node of its
	/// sub-properties.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ContextPromptStyleInfo : StyleInfoSubObjectBase
	{
		#region Static Fields

		/// <summary>
		/// Stays null until DefaultStyle is first read; after that it holds the one shared default
		/// instance.
		/// </summary>
		private static ContextPromptStyleInfo defaultStyle;

		#endregion
		#region Constructors

		/// <summary>
		/// Each instance made this way gets its own new, empty store.
		/// </summary>
		public ContextPromptStyleInfo() : base(new ContextPromptStyleInfoStore())
		{
		}

		public ContextPromptStyleInfo(StyleInfoSubObjectIdentity identity) : base(identity, new ContextPromptStyleInfoStore())
		{
		}

		/// <summary>
		/// The caller's store is used as given, so any other object holding the same store sees the
		/// same values.
		/// </summary>
		public ContextPromptStyleInfo(StyleInfoSubObjectIdentity identity, StyleInfoStore store) : base(identity, store)
		{
		}

		#endregion
		#region Properties

		public static ContextPromptStyleInfo DefaultStyle
		{
			get
			{
				// Only the first read builds and fills the instance; later reads return that same
				// object, so changing its properties changes what every later reader of
				// DefaultStyle gets.
				if (defaultStyle == null)
				{
					defaultStyle = new ContextPromptStyleInfo();

					defaultStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
					defaultStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#ffffff");
					defaultStyle.BorderColor = System.Drawing.ColorTranslator.FromHtml("#D2D2D2");
					defaultStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6D6D6D");
					// Both arrow images of the default style are explicitly set to null, so its
					// arrow image getters read null.
					defaultStyle.UpArrowImage = null;
					defaultStyle.DownArrowImage = null;
					defaultStyle.BorderThickness = 1;
					defaultStyle.IconForeColor = System.Drawing.ColorTranslator.FromHtml("#6d6d6d");

				}
				return defaultStyle;
			}
		}

		/// <summary>
		/// ContextPrompt font.
		/// </summary>
		[Description("Specifies the Font of the ContextPrompt.")]
		public Font Font
		{
			get
			{
				// When the override is on and a family is given, the stored font's size and style
				// are kept and only the family is swapped. For example, a stored 8.25pt Regular
				// font comes back as a new 8.25pt Regular font in the override family. Each such
				// read builds a new Font object.
				if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
				{
					return new Font(FontHelper.FontFamily, (GetValue(ContextPromptStyleInfoStore.FontProperty) as Font).Size, (GetValue(ContextPromptStyleInfoStore.FontProperty) as Font).Style);
				}
				else
				    return (Font)GetValue(ContextPromptStyleInfoStore.FontProperty); 
			}
			set
			{
				SetValue(ContextPromptStyleInfoStore.FontProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the background color of the ContextPrompt.")]
		public Color BackColor
		{
			get
			{
				return (Color)GetValue(ContextPromptStyleInfoStore.BackColorProperty);
			}
			set
			{
				SetValue(ContextPromptStyleInfoStore.BackColorProperty, value);
			}
		}

		[Description("Specifies the foreground color of the ContextPrompt.")]
		[ThemeStudio(true)]
		public Color ForeColor
		{
			get
			{
				return (Color)GetValue(ContextPromptStyleInfoStore.ForeColorProperty);
			}
			set
			{
				SetValue(ContextPromptStyleInfoStore.ForeColorProperty, value);
			}
		}

		[Description("Specifies the forecolor of the up arrow and down arrow icon.")]
		[ThemeStudio(true)]
		internal Color IconForeColor
		{
			get
			{
				return (Color)GetValue(ContextPromptStyleInfoStore.IconForeColorProperty);
			}
			set
			{
				SetValue(ContextPromptStyleInfoStore.IconForeColorProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the border color of the ContextPrompt.")]
		public Color BorderColor
		{
			get
			{
				return (Color)GetValue(ContextPromptStyleInfoStore.BorderColorProperty);
			}
			set
			{
				SetValue(ContextPromptStyleInfoStore.BorderColorProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the border thickness of the ContextPrompt.")]
		public int BorderThickness
		{
			get
			{
				// The stored object is unboxed, so it must hold an int or the cast throws.
				return (int)GetValue(ContextPromptStyleInfoStore.BorderThicknessProperty);
			}
			set
			{
				SetValue(ContextPromptStyleInfoStore.BorderThicknessProperty, value);
			}
		}

		[ThemeStudio(true)]
		[Description("Specifies the up arrow image of ContextPrompt.")]
		public Image UpArrowImage
		{
			get
			{
				return (Image)GetValue(ContextPromptStyleInfoStore.UpArrowImageProperty);
			}
			set
			{
				SetValue(ContextPromptStyleInfoStore.UpArrowImageProperty, value);
			}
		}

		[Description("Specifies the up arrow image of ContextPrompt.")]
		[ThemeStudio(true)]
		public Image DownArrowImage
		{
			get
			{
				return (Image)GetValue(ContextPromptStyleInfoStore.DownArrowImageProperty);
			}
			set
			{
				SetValue(ContextPromptStyleInfoStore.DownArrowImageProperty, value);
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// Supplies the shared DefaultStyle instance to the base class.
		/// </summary>
		protected internal override StyleInfoBase GetDefaultStyle()
		{
			return ContextPromptStyleInfo.DefaultStyle;
		}
		#endregion

		#region ShouldSerialize/Reset methods

		/// <summary>
		/// By the WinForms designer naming rule, the designer writes Font to code only when this
		/// returns true, which is when the store holds its own value.
		/// </summary>
		private bool ShouldSerializeFont()
		{
			return Store.HasValue(ContextPromptStyleInfoStore.FontProperty);
		}

		private bool ShouldSerializeBackColor()
		{
			return Store.HasValue(ContextPromptStyleInfoStore.BackColorProperty);
		}

		private bool ShouldSerializeBorderColor()
		{
			return Store.HasValue(ContextPromptStyleInfoStore.BorderColorProperty);
		}

		private bool ShouldSerializeBorderThickness()
		{
			return Store.HasValue(ContextPromptStyleInfoStore.BorderThicknessProperty);
		}

		private bool ShouldSerializeForeColor()
		{
			return Store.HasValue(ContextPromptStyleInfoStore.ForeColorProperty);
		}

		private bool ShouldSerializeUpArrowImage()
		{
			return Store.HasValue(ContextPromptStyleInfoStore.UpArrowImageProperty);
		}

		private bool ShouldSerializeDownArrowImage()
		{
			return Store.HasValue(ContextPromptStyleInfoStore.DownArrowImageProperty);
		}

		#endregion

	}
	#endregion
	#region StyleInfoStore

	[Serializable()]
	public class ContextPromptStyleInfoStore : VisualStyleInfoStore
	{
		#region Static Fields

		/// <summary>
		/// Declared without an initializer, so it starts null. The first property field initializer
		/// below creates it through GetStaticData, and the remaining initializers reuse it.
		/// </summary>
		private static StaticData staticData;
		#endregion

		#region Constructors

		public ContextPromptStyleInfoStore()
		{
		}

		/// <summary>
		/// Serialization constructor; the base class restores the stored values from info.
		/// </summary>
		protected ContextPromptStyleInfoStore(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Properties
		/// <summary>
		/// Returns the StaticData that the field initializers below fill with every registered
		/// property.
		/// </summary>
		protected override StaticData StaticDataStore
		{
			get
			{
				return staticData;
			}
		}

		#endregion

		#region Methods

		private static StaticData GetStaticData()
		{
			if (staticData == null)
			{
				staticData = new StaticData(typeof(ContextPromptStyleInfoStore), typeof(ContextPromptStyleInfo), false);
			}
			return staticData;
		}

		#endregion

		#region Static Properties/Property Getters
		/// <summary>
		/// Each call registers a value type and a name. The names match the property names of
		/// ContextPromptStyleInfo, whose getters and setters use these fields as keys.
		/// </summary>
		public static readonly StyleInfoProperty FontProperty = GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");
		public static readonly StyleInfoProperty BackColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");
		public static readonly StyleInfoProperty BorderColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");
		public static readonly StyleInfoProperty BorderThicknessProperty = GetStaticData().CreateStyleInfoProperty(typeof(int), "BorderThickness");
		public static readonly StyleInfoProperty ForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");
		/// <summary>
		/// Internal, matching the internal IconForeColor property that reads it.
		/// </summary>
		internal static readonly StyleInfoProperty IconForeColorProperty = GetStaticData().CreateStyleInfoProperty(typeof(Color), "IconForeColor");
		/// <summary>
		/// Registered with type Bitmap, while UpArrowImage on the style is typed as Image.
		/// </summary>
		public static readonly StyleInfoProperty UpArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Bitmap), "UpArrowImage");
		public static readonly StyleInfoProperty DownArrowImageProperty = GetStaticData().CreateStyleInfoProperty(typeof(System.Drawing.Bitmap), "DownArrowImage");
		#endregion

	}
	#endregion
}
