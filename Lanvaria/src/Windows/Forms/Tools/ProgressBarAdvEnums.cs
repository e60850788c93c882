namespace Lanvaria.Windows.Forms.Tools
{
	/// <summary>
	/// Specifies how the progress part of a <see cref="ProgressBarAdv"/> is filled.
	/// </summary>
	public enum ProgressBarStyles
	{
		/// <summary>The system's themed progress chunks; falls back to ProgressFallbackStyle without themes.</summary>
		System,
		/// <summary>One solid colour (ForeColor).</summary>
		Constant,
		/// <summary>A gradient from GradientStartColor to GradientEndColor.</summary>
		Gradient,
		/// <summary>The ForegroundImage, tiled.</summary>
		Image,
		/// <summary>A tube: TubeStartColor at the edges, TubeEndColor in the middle.</summary>
		Tube,
		/// <summary>A gradient through the ForegroundColors.</summary>
		MultipleGradient,
		/// <summary>A gradient block that moves across the bar.</summary>
		WaitingGradient,
		/// <summary>A flat gradient without segments.</summary>
		Metro,
		/// <summary>Drawn like System; a handler of the renderer paints the rest.</summary>
		Custom,
		/// <summary>Office 2016 Colorful colours.</summary>
		Office2016Colorful,
		/// <summary>Office 2016 White colours.</summary>
		Office2016White,
		/// <summary>Office 2016 Black colours.</summary>
		Office2016Black,
		/// <summary>Office 2016 Dark Gray colours.</summary>
		Office2016DarkGray
	}

	/// <summary>
	/// Specifies how the background of a <see cref="ProgressBarAdv"/> is drawn.
	/// </summary>
	public enum ProgressBarBackgroundStyles
	{
		/// <summary>The system's themed bar; falls back to BackgroundFallbackStyle without themes.</summary>
		System,
		/// <summary>A gradient from BackGradientStartColor to BackGradientEndColor.</summary>
		Gradient,
		/// <summary>The same gradient, top to bottom across the bar.</summary>
		VerticalGradient,
		/// <summary>A tube: BackTubeStartColor at the edges, BackTubeEndColor in the middle.</summary>
		Tube,
		/// <summary>A gradient through the BackgroundColors.</summary>
		MultipleGradient,
		/// <summary>The plain BackColor.</summary>
		None
	}

	/// <summary>
	/// Specifies the text a <see cref="ProgressBarAdv"/> shows.
	/// </summary>
	public enum ProgressBarTextStyles
	{
		/// <summary>The value, for example "80".</summary>
		Value,
		/// <summary>The share of the range, for example "40%".</summary>
		Percentage,
		/// <summary>The control's Text.</summary>
		Custom
	}

	/// <summary>
	/// The painter of a <see cref="ProgressBarAdv"/>; the control calls these in order on each paint.
	/// </summary>
	public interface IProgressBarAdvRenderer
	{
		/// <summary>Called first with the paint arguments and the client rectangle.</summary>
		void UpdateRenderer(System.Windows.Forms.PaintEventArgs PaintEventArgs, System.Drawing.Rectangle rect);

		/// <summary>Draws the background.</summary>
		void DrawBackground(System.Drawing.Graphics g, bool segmented);

		/// <summary>Draws the progress over progressRectangle.</summary>
		void DrawProgress(System.Drawing.Graphics g, System.Drawing.Rectangle ClipRectangle, System.Drawing.Rectangle progressRectangle);

		/// <summary>Draws the border.</summary>
		void DrawBorder(System.Drawing.Graphics g, System.Drawing.Rectangle rc);

		/// <summary>Draws the text.</summary>
		void DrawText(System.Drawing.Graphics g, System.Drawing.Rectangle rect);
	}
}
