namespace Lanvaria.Windows.Forms.Tools
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// This class is deprecated. Use ProgressBarAdv instead.
	/// </summary>
	[ToolboxItem(false)]
	[Obsolete("The ProgressBarEx type will soon be replaced with the ProgressBarAdv for consistency in naming in our library. Please replace all occurrences of ProgressBarEx with ProgressBarAdv in your app.")]
	public class ProgressBarEx : ProgressBarAdv
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarEx"/> class.
		/// </summary>
		public ProgressBarEx()
		{
		}
	}
}
