using System.Windows.Forms;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms.Tools
{
	/// <summary>
	/// Represents a class used to manage UI for WCAG 2.0 ProgressBar
	/// </summary>
	public class ProgressBarAccessibility : Control.ControlAccessibleObject
	{
		private ProgressBarAdv progressBar;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarAccessibility"/> class.
		/// </summary>
		/// <param name="progressBar">The progress bar.</param>
		public ProgressBarAccessibility(ProgressBarAdv progressBar) : base(progressBar)
		{
			this.progressBar = progressBar;
		}

		/// <summary>
		/// Gets the accessible role of the progress bar, which is the progress bar element.
		/// </summary>
		public override AccessibleRole Role
		{
			// The role is fixed as ProgressBar whatever the style.
			get { return AccessibleRole.ProgressBar; }
		}

		/// <summary>
		/// Gets a description of the progress bar, including its progress style.
		/// </summary>
		public override string Description
		{
			get
			{
				// The fixed text is followed by the ProgressStyle enum name, so the description
				// changes with the style.
				return "ProgressBarAdv                                 ," + progressBar.ProgressStyle;
			}
		}

		/// <summary>
		/// Gets or sets a string that identifies a particular object.
		/// Typically, this string is used for programmatic purposes, such as by automation scripts
		///  or for identifying controls in MSAA AccessibleChild methods.
		/// </summary>
		public override string Name
		{
			get
			{
				return "ProgressBarAdv";
			}
			// Assignments are ignored, so Name always returns the fixed string.
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the value of an accessible object.
		///  This object describes the visual appearance of an object, such as a graphic image on a button.
		/// </summary>
		public override string Value
		{
			get
			{
				return "ProgressBarAdv";
			}
			// Assignments are ignored, so Value returns the same fixed string and not the progress
			// amount.
			set
			{
			}
		}
	}	
}
