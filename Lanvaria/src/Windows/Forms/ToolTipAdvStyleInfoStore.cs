using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Lanvaria.WinForms.Theme;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Lanvaria.Styles;
using Lanvaria.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
	/// <summary>
	/// ToolTipAdv StyleInfoStore.
	/// </summary>
	[Serializable()]
  public class ToolTipAdvStyleInfoStore : Lanvaria.Styles.VisualStyleInfoStore
	{
    /// <summary>
    /// Shared by every store instance. It is filled by GetStaticData before the static property
    /// fields below are assigned.
    /// </summary>
    static Lanvaria.Styles.StaticData sd;

    /// <summary>
    /// Creates a new <see cref="ToolTipAdvStyleInfoStore"/> instance.
    /// </summary>
    public ToolTipAdvStyleInfoStore()
		{
		}

    /// <summary>
    /// Creates a new <see cref="ToolTipAdvStyleInfoStore"/> instance.
    /// </summary>
    protected ToolTipAdvStyleInfoStore(SerializationInfo info, StreamingContext context)
      : base(info, context)
		{
		}

    /// <summary>
    /// Gets the store for static values.
    /// </summary>
    protected override StaticData StaticDataStore
    {
      // This is non-null once the static initializers have run, because each property field
      // creation goes through GetStaticData.
      get { return sd; }
    }
	
    /// <summary>
    /// Static field initializers run in textual order. Each property initializer calls this method,
    /// so whichever one runs first creates sd and the rest reuse it.
    /// </summary>
    private static Lanvaria.Styles.StaticData GetStaticData()
    {
			if (sd == null)
			{
        sd = new Lanvaria.Styles.StaticData(typeof(ToolTipAdvStyleInfoStore), typeof(ToolTipAdvVisualStyle), false);
			}
			return sd;
		}

    #region VisualStyleInfoProperties

		#region Border color

		/// <summary>
		/// Specifies the ToolTipAdv border color. This is a dependency property.
		/// </summary>
		public static readonly StyleInfoProperty BorderColorProperty =
			GetStaticData().CreateStyleInfoProperty(typeof(Color), "BorderColor");

    #endregion

    #endregion

    #region Dependency Properies

    /// <summary>
    /// Specifies the font of the ToolTipAdv. This is a dependency property.
    /// </summary>
    public static readonly StyleInfoProperty FontProperty =
      GetStaticData().CreateStyleInfoProperty(typeof(Font), "Font");

		/// <summary>
		/// Specifies the ToolTipAdv fore color. This is a dependency property.
		/// </summary>
		public static readonly StyleInfoProperty ForeColorProperty =
			GetStaticData().CreateStyleInfoProperty(typeof(Color), "ForeColor");

		/// <summary>
		/// Specifies the ToolTipAdv back color. This is a dependency property.
		/// </summary>
		public static readonly StyleInfoProperty BackColorProperty =
			GetStaticData().CreateStyleInfoProperty(typeof(Color), "BackColor");

		#endregion
  }
}
