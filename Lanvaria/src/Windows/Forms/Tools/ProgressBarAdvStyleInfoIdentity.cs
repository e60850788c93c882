using System.Security.Permissions;

using Lanvaria.Styles;

namespace Lanvaria.Windows.Forms.Tools
{
	/// <summary>
	/// This class is used to create the VisualStyleKey used to get and set style information on a element that does not have a unique type associated with it.
	/// This is due to the fact that we can only have one instance of an identity per style library and the identity is made up of the fully qualified class name of the element.
	/// This class is used in conjunction with another UIElement thereby creating a UIElementContextIdentity.
	/// </summary>
	public class ProgressBarAdvStyleInfoIdentity : StyleInfoSubObjectIdentity
	{
		/// <summary>
		/// Null when no control is given; OnStyleChanged then skips the redraw.
		/// </summary>
		private ProgressBarAdv progressBarAdv;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public ProgressBarAdvStyleInfoIdentity(ProgressBarAdv progressbarAdv) : base(null, null) 
        { 
            this.progressBarAdv = progressbarAdv;
        }

		/// <summary>
		/// Gets base StyleInfo to take property values from.
		/// </summary>
		/// <param name="thisStyleInfo">Instance of StyleInfo that the caller uses to take styles from.</param>
		/// <returns>The IStyleInfo instances to take property values from.</returns>
		public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
		{
			// Null means this identity supplies no base styles to take values from.
			return null;
		}

		/// <summary>
		/// Overridden. Override allows transfer of some or all of the boolean properties.
		/// </summary>
		/// <param name="style"></param>
		/// <param name="sip"></param>
		public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
		{
            // Redraws the bar on every property change, before the base handling runs.
            if (progressBarAdv != null)
                progressBarAdv.Refresh();

            base.OnStyleChanged(style, sip);
		}
	}
}
