/*
 * Paints a ProgressBarAdv in separate layers (background, progress fill, border and text),
 * choosing each layer's drawing from the bar's style fields and handing most of the actual
 * painting back to drawing methods on the bar itself. When ThemeHelper reports a
 * visual-style-based theme, each layer uses the bar's Office2019 drawing instead of the style
 * switches. ProgressBarRenderer and its four subclasses are fixed color tables; GetColortable
 * returns one only for the four Office2016 progress styles, and DrawBorder and DrawText read it
 * through the bar's ProgressBarRenderer property. DrawBackground and DrawProgress can overwrite
 * the bar's style with its fallback style when system themes are unavailable.
 * ProgressBarAdvDrawEventArgs pairs a Graphics with a drawing rectangle.
 */
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using Lanvaria.WinForms.Theme;

	/// <summary>
	/// ProgressBarAdv Renderer
	/// </summary>
	public class ProgressBarAdvRenderer : IProgressBarAdvRenderer
	{

		#region Variables


		/// <summary>
		/// The bar being painted. The renderer reads and writes the bar's internal fields (styles,
		/// brushes, segment flags, lastText) directly, so it shares that state with the control
		/// instead of keeping its own.
		/// </summary>
		private ProgressBarAdv m_ProgressBar;
		#endregion
		/// <summary>
		/// Gets the progress bar ADV.
		/// </summary>
		internal ProgressBarAdv ProgressBarAdv
		{
			// Every draw method reaches the bar through this property, so the reference given to
			// the constructor is used as is on each call.
			get { return m_ProgressBar; }
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarAdvRenderer"/> class.
		/// </summary>
		/// <param name="progressBar">The progress bar.</param>
		public ProgressBarAdvRenderer(ProgressBarAdv progressBar)
		{
			this.m_ProgressBar = progressBar;
		}
		#region Draw Methods

		/// <summary>
		/// Updates the renderer.
		/// </summary>
		/// <param name="PaintEventArgs">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
		/// <param name="rect">The rectangle.</param>
		public void UpdateRenderer(PaintEventArgs PaintEventArgs, Rectangle rect)
		{
		}
		/// <summary>
		/// Draws the background.
		/// </summary>
		/// <param name="g">The graphics.</param>
		/// <param name="segmented">if set to <c>true</c> [segmented].</param>
		public void DrawBackground(Graphics g, bool segmented)
		{

			// The background styles are tested with separate ifs rather than else-if. Later tests
			// re-read backgroundStyle after the System branch has assigned BackgroundStyle, so
			// whether the fallback is drawn in the same pass depends on that property writing this
			// field.
			if (ProgressBarAdv.backgroundStyle == ProgressBarBackgroundStyles.System)
			{
				// The themed path needs all four conditions: the OS supports themes, the
				// application is themed, a theme is active, and the bar's ThemesEnabled is set.
				if ((XPThemes.IsThemedOS && XPThemes.IsAppThemed && XPThemes.IsThemeActive && ProgressBarAdv.ThemesEnabled))
				{
					if (!ProgressBarAdv.Vertical())
					{
						// When GetIsMirrored is true, the themed background is drawn into an
						// offscreen bitmap at origin 0,0 and then copied unscaled onto the client
						// rectangle. For example, a client rectangle (2,2,100,20) becomes
						// (0,0,100,20) inside a 100x20 bitmap, which is then drawn back at (2,2).
						if (ProgressBarAdv.GetIsMirrored())
						{
							Rectangle tempRect = ProgressBarAdv.GetClientRectangle();
							Rectangle newRect = tempRect;
							// Offsetting by its own negated position moves the rectangle to 0,0
							// while keeping its width and height, so the theme part fills the
							// bitmap from its top-left corner.
							newRect.Offset(-newRect.X, -newRect.Y);
							Bitmap flippedImage = new Bitmap(tempRect.Width, tempRect.Height);
							Graphics graphics = Graphics.FromImage(flippedImage);
							ProgressBarAdv.tc.DrawThemeBackground(graphics, (int)ProgressBarAdv.PartsState.PBBS_Normal, 1, newRect);
							// The bitmap's Graphics is disposed before the copy, and the bitmap
							// itself is disposed right after it.
							graphics.Dispose();
							g.DrawImageUnscaled(flippedImage, tempRect);
							flippedImage.Dispose();
						}
						else
							ProgressBarAdv.tc.DrawThemeBackground(g, (int)ProgressBarAdv.PartsState.PBBS_Normal, 1, ProgressBarAdv.GetClientRectangle());
					}
					else
					{
						// ResetTransform clears any earlier transform, so the vertical theme part
						// lands in plain client coordinates. The translate and -90 degree rotation
						// that follow stay on g after this method returns. With height 100, a
						// point (x,y) maps to (y, 100-x), so later lengths along x run upward from
						// the bottom.
						g.ResetTransform();
						ProgressBarAdv.tc.DrawThemeBackground(g, (int)ProgressBarAdv.PartsState.PBBS_Vertical, 1, ProgressBarAdv.GetClientRectangle());
						g.TranslateTransform(0, ProgressBarAdv.GetClientSize().Height);
						g.RotateTransform(-90);
					}
				}
				else
				{
					// Without active themes the System style cannot be drawn. The bar's persistent
					// BackgroundStyle is therefore replaced by its fallback style, not just for
					// this paint.
					ProgressBarAdv.BackgroundStyle = ProgressBarAdv.BackgroundFallbackStyle;
				}
			}

			if (ProgressBarAdv.backgroundStyle == ProgressBarBackgroundStyles.Gradient)
			{
				// The third argument is the segment flag (backSegments here). The final false is
				// used for background calls, while DrawProgress passes true.
				ProgressBarAdv.DrawGradient(g, ProgressBarAdv.GetClientRectangle(), ProgressBarAdv.backSegments, false);
			}

			if (ProgressBarAdv.backgroundStyle == ProgressBarBackgroundStyles.VerticalGradient)
			{
				// This style is segmented according to the method's segmented parameter rather
				// than the bar's backSegments field.
				if (!segmented)
				{
					// For a vertical bar, Height becomes the rectangle's width and Width its
					// height, so the bar's length lies along x. For example, a 20x200 vertical bar
					// yields a 200x20 rectangle.
					Rectangle rect = new Rectangle(ProgressBarAdv.GetLeft(), ProgressBarAdv.GetTop(),
						ProgressBarAdv.Vertical() ? ProgressBarAdv.Height : ProgressBarAdv.Width,
						ProgressBarAdv.Vertical() ? ProgressBarAdv.Width : ProgressBarAdv.Height);
					g.FillRectangle(ProgressBarAdv.vbackGradBrush, rect);
				}
				else
				{
					// In segmented mode the whole area is first filled with the system Control
					// color, and then only the segment region gets the gradient. The gaps between
					// segments therefore show the Control color.
					using (Brush brush = new SolidBrush(Color.FromKnownColor(KnownColor.Control)))
					{
						g.FillRectangle(brush, ProgressBarAdv.GetLeft(), ProgressBarAdv.GetTop(),
							ProgressBarAdv.Vertical() ? ProgressBarAdv.Height : ProgressBarAdv.Width,
							ProgressBarAdv.Vertical() ? ProgressBarAdv.Width : ProgressBarAdv.Height);
					}

					// The rectangle passed to GetSegmentRegion is shifted by offset on both axes
					// but keeps the orientation-swapped size.
					g.FillRegion(ProgressBarAdv.vbackGradBrush,
						ProgressBarAdv.GetSegmentRegion(new Rectangle(ProgressBarAdv.GetLeft() + ProgressBarAdv.offset, ProgressBarAdv.GetTop() + ProgressBarAdv.offset, ProgressBarAdv.Vertical() ? ProgressBarAdv.Height : ProgressBarAdv.Width, ProgressBarAdv.Vertical() ? ProgressBarAdv.Width : ProgressBarAdv.Height), true));
				}
			}

			if (ProgressBarAdv.backgroundStyle == ProgressBarBackgroundStyles.Tube)
			{

				// Tube uses the orientation-swapped rectangle rather than GetClientRectangle,
				// together with backSegments.
				ProgressBarAdv.DrawTube(g, new Rectangle(ProgressBarAdv.GetLeft(), ProgressBarAdv.GetTop(),
										ProgressBarAdv.Vertical() ? ProgressBarAdv.Height : ProgressBarAdv.Width,
										ProgressBarAdv.Vertical() ? ProgressBarAdv.Width : ProgressBarAdv.Height), ProgressBarAdv.backSegments, false);

			}

			if (ProgressBarAdv.backgroundStyle == ProgressBarBackgroundStyles.MultipleGradient)
			{
				// MultipleGradient draws from the bar's backColors collection across the client
				// rectangle.
				ProgressBarAdv.DrawMultipleGradient(g, ProgressBarAdv.GetClientRectangle(), ProgressBarAdv.backColors,
													ProgressBarAdv.backSegments, false);
			}
			// Outside a visual-style theme, the Office2016 overlay is keyed on progressStyle, not
			// backgroundStyle. It is drawn on top of whatever background style painted above, but
			// only for the four Office2016 progress styles.
			if (!ThemeHelper.IsVisualStyleBasedTheme(ProgressBarAdv))
			{
				if (this.ProgressBarAdv.progressStyle == ProgressBarStyles.Office2016Colorful || this.ProgressBarAdv.progressStyle == ProgressBarStyles.Office2016Black || this.ProgressBarAdv.progressStyle == ProgressBarStyles.Office2016White || this.ProgressBarAdv.progressStyle == ProgressBarStyles.Office2016DarkGray)
					this.ProgressBarAdv.DrawOffice2016Style(g, ProgressBarAdv.GetClientRectangle(), false, false);

			}
			else
			{
				// Under a visual-style theme, the Office2019 background is drawn regardless of
				// backgroundStyle.
				this.ProgressBarAdv.DrawOffice2019Style(g, ProgressBarAdv.GetClientRectangle(), false, false);
			}
			// The plain backFillBrush fill runs only when there is no visual-style theme and the
			// style is None. Every other case returns here.
			if (ThemeHelper.IsVisualStyleBasedTheme(ProgressBarAdv) || ProgressBarAdv.backgroundStyle != ProgressBarBackgroundStyles.None)
				return;
			g.FillRectangle(ProgressBarAdv.backFillBrush, ProgressBarAdv.GetLeft(), ProgressBarAdv.GetTop(),
						ProgressBarAdv.Vertical() ? ProgressBarAdv.Height : ProgressBarAdv.Width,
						ProgressBarAdv.Vertical() ? ProgressBarAdv.Width : ProgressBarAdv.Height);

		}

		/// <summary>
		/// Draws the progress.
		/// </summary>
		/// <param name="g">The graphics.</param>
		/// <param name="ClipRectangle">The clip rectangle.</param>
		/// <param name="progressRectangle">The progress rectangle.</param>
		public void DrawProgress(Graphics g, Rectangle ClipRectangle, Rectangle progressRectangle)
		{
			// A visual-style theme skips every style branch below and draws only the Office2019
			// progress.
			if (!ThemeHelper.IsVisualStyleBasedTheme(ProgressBarAdv))
			{
				// The waiting gradient is drawn before the empty-rectangle check, so it appears
				// even when the progress rectangle has zero width.
				if (ProgressBarAdv.progressStyle == ProgressBarStyles.WaitingGradient)
				{
					ProgressBarAdv.DrawWaitingGradient(g);
				}


				// A zero or negative width or height ends the call here, so no fill and no
				// progress image are drawn.
				if (progressRectangle.Width <= 0 || progressRectangle.Height <= 0)
					return;

				// Custom is handled like System, using themed segments. Without themes, the bar's
				// ProgressStyle is permanently switched to its fallback style.
				if (ProgressBarAdv.progressStyle == ProgressBarStyles.System || ProgressBarAdv.ProgressStyle == ProgressBarStyles.Custom)
				{
					if ((XPThemes.IsThemedOS && XPThemes.IsAppThemed && XPThemes.IsThemeActive && ProgressBarAdv.ThemesEnabled))
					{
						ProgressBarAdv.DrawSystemSegments(g, progressRectangle);
					}
					else
					{
						ProgressBarAdv.ProgressStyle = ProgressBarAdv.ProgressFallbackStyle;
					}
				}

				if (ProgressBarAdv.progressStyle == ProgressBarStyles.Constant)
				{
					// Constant fills with a single color and honors foreSegments.
					ProgressBarAdv.DrawFillColor(g, progressRectangle, ProgressBarAdv.foreSegments, true);
				}

				if (ProgressBarAdv.progressStyle == ProgressBarStyles.Gradient)
				{
					// The third argument is the segment flag; for progress it comes from
					// foreSegments.
					ProgressBarAdv.DrawGradient(g, progressRectangle, ProgressBarAdv.foreSegments, true);
				}

				if (ProgressBarAdv.progressStyle == ProgressBarStyles.Image)
				{
					// Image style fills the progress rectangle using foregroundImage.
					ProgressBarAdv.DrawImage(g, progressRectangle, ProgressBarAdv.foregroundImage);
				}

				if (ProgressBarAdv.progressStyle == ProgressBarStyles.Tube)
				{
					ProgressBarAdv.DrawTube(g, progressRectangle, ProgressBarAdv.foreSegments, true);
				}

				if (ProgressBarAdv.progressStyle == ProgressBarStyles.MultipleGradient)
				{
					// MultipleGradient uses foreColors here, where the background uses backColors.
					ProgressBarAdv.DrawMultipleGradient(g, progressRectangle, ProgressBarAdv.foreColors,
														ProgressBarAdv.foreSegments, true);
				}

				if (ProgressBarAdv.progressStyle == ProgressBarStyles.Metro)
				{
					// Metro reuses the gradient drawing with segmentation forced off by passing
					// false.
					ProgressBarAdv.DrawGradient(g, progressRectangle, false, true);
				}
				// The Office2016 styles draw their progress overlay with the last argument true,
				// while the background call passes false.
				if (ProgressBarAdv.progressStyle == ProgressBarStyles.Office2016Colorful || ProgressBarAdv.progressStyle == ProgressBarStyles.Office2016Black || ProgressBarAdv.progressStyle == ProgressBarStyles.Office2016White || ProgressBarAdv.progressStyle == ProgressBarStyles.Office2016DarkGray)
					ProgressBarAdv.DrawOffice2016Style(g, progressRectangle, false, true);
				//Display the External Image
				if (ProgressBarAdv.ShowProgressImage && ProgressBarAdv.ProgressImage != null && ProgressBarAdv.ProgressStyle != ProgressBarStyles.WaitingGradient)
				{
					// The args object only carries the rectangle. The image is placed just past
					// the fill's right edge at its top, one pixel shorter than the fill. For
					// example, with a fill of (0,0,60,20) and an image width of 16, the image is
					// drawn at x 60, 16 wide and 19 high.
					ProgressBarAdvDrawEventArgs args = new ProgressBarAdvDrawEventArgs(g, progressRectangle);
					g.DrawImage(ProgressBarAdv.ProgressImage, args.Rectangle.Right, args.Rectangle.Y, ProgressBarAdv.ProgressImageSize.Width, args.Rectangle.Height - 1);

				}

			}
			else
			{
				// Under a visual-style theme, progress always uses the Office2019 style, including
				// for WaitingGradient and empty rectangles.
				ProgressBarAdv.DrawOffice2019Style(g, progressRectangle, false, true);

			}

		}

		/// <summary>
		/// Draws the border.
		/// </summary>
		/// <param name="g">The graphics.</param>
		/// <param name="rc">The rectangle.</param>
		public void DrawBorder(Graphics g, Rectangle rc)
		{
			// Fixed3D draws around rc exactly as given. FixedSingle builds its own rectangle from
			// GetLeft/GetTop with rc's size swapped for vertical bars.
			if (!ThemeHelper.IsVisualStyleBasedTheme(ProgressBarAdv))
			{
				if (ProgressBarAdv.borderStyle == BorderStyle.Fixed3D)
				{
					// Draw a 3D border
					ControlPaint.DrawBorder3D(g, rc, ProgressBarAdv.border3DStyle);
				}

				if (ProgressBarAdv.borderStyle == BorderStyle.FixedSingle)
				{
					// Draw a thin line boarder
					Rectangle rect = new Rectangle(
					ProgressBarAdv.GetLeft(), ProgressBarAdv.GetTop(),
					ProgressBarAdv.Vertical()
						? rc.Height : rc.Width,
					ProgressBarAdv.Vertical() ? rc.Width : rc.Height);
					// The color table's border color is used only when a color table exists, an
					// Office2016 style is active and isBorderColorChanged is false. Every other
					// case uses the bar's borderColor.
					if (m_ProgressBar.ProgressBarRenderer != null)
					{
						if (m_ProgressBar.progressStyle == ProgressBarStyles.Office2016Colorful || m_ProgressBar.progressStyle == ProgressBarStyles.Office2016Black || m_ProgressBar.progressStyle == ProgressBarStyles.Office2016White || m_ProgressBar.progressStyle == ProgressBarStyles.Office2016DarkGray)
						{

							if (!ProgressBarAdv.isBorderColorChanged)
								ControlPaint.DrawBorder(g, rect, m_ProgressBar.ProgressBarRenderer.ProgressBarAdvBorderColor, ProgressBarAdv.borderSingle);
							else
								ControlPaint.DrawBorder(g, rect, ProgressBarAdv.borderColor, ProgressBarAdv.borderSingle);
						}
						else
							ControlPaint.DrawBorder(g, rect, ProgressBarAdv.borderColor, ProgressBarAdv.borderSingle);
					}
					else
						ControlPaint.DrawBorder(g, rect, ProgressBarAdv.borderColor, ProgressBarAdv.borderSingle);

				}

			}
			else
			{
				// Under a visual-style theme, DrawOffice2019Border draws the border and
				// borderStyle is not consulted.
				ProgressBarAdv.DrawOffice2019Border(g, rc);
			}

		}

		/// <summary>
		/// Draws the text.
		/// </summary>
		/// <param name="g">The graphics.</param>
		/// <param name="rect">The rectangle.</param>
		public void DrawText(Graphics g, Rectangle rect)
		{
			// This reads the bar's orientation field directly, while the size and point swaps
			// below use Vertical().
			bool vertical = ProgressBarAdv.progressBarAdvOrientation == Orientation.Vertical;

			StringFormat stringFormat = new StringFormat();
			// Rotate the text in vertical mode
			if ((ProgressBarAdv.textOrientation == Orientation.Vertical && (!vertical))
				|| (ProgressBarAdv.textOrientation == Orientation.Horizontal && (vertical)))
			{
				// Text runs vertically whenever the text orientation differs from the bar
				// orientation: vertical text on a horizontal bar, or horizontal text on a vertical
				// bar.
				stringFormat.FormatFlags =
					StringFormatFlags.DirectionVertical;
			}

			// Text is measured and drawn, and lastText is updated, only when the text field is
			// set. The StringFormat is disposed either way.
			if (ProgressBarAdv.text)
			{
				// Calculate the string size
				string valueToDraw = ProgressBarAdv.GetText();
				Size size = g.MeasureString(valueToDraw,
					ProgressBarAdv.Font, 0, stringFormat).ToSize();

				if (ProgressBarAdv.Vertical())
				{
					// On vertical bars the measured width and height are swapped to match the
					// swapped coordinates used for layout.
					size = new Size(size.Height, size.Width);
				}

				// These center the text. For example, a rect 200 wide with text 40 wide gives x =
				// Left + 80; a height of 25 with text 12 high gives y = Top + 6, because integer
				// division truncates.
				int x = rect.Left + (rect.Width - size.Width) / 2;
				int y = rect.Top + (rect.Height - size.Height) / 2;

				// For vertical bars x and y are swapped into textPoint. Only Center alignment
				// draws at textPoint; Left and Right draw at x or x1 with y.
				Point textPoint = ProgressBarAdv.Vertical()
					? new Point(y, x) : new Point(x, y);
				// This color-table branch needs an unchanged font color, a non-null color table
				// and an Office2016 style. Inside it, b (progress font color) is for text over the
				// fill and bl (font color) is for text over the unfilled part.
				if (!ProgressBarAdv.isFontColorChanged && m_ProgressBar.ProgressBarRenderer != null
					&& (m_ProgressBar.progressStyle == ProgressBarStyles.Office2016Colorful || m_ProgressBar.progressStyle == ProgressBarStyles.Office2016Black || m_ProgressBar.progressStyle == ProgressBarStyles.Office2016White || m_ProgressBar.progressStyle == ProgressBarStyles.Office2016DarkGray))
				{
					using (Brush b = new SolidBrush(m_ProgressBar.ProgressBarRenderer.ProgressBarAdvProgressFontColor))
					{
						// In this branch text is drawn only for the Value, Percentage and Custom
						// text styles. The else branch below draws for any text style.
						if (m_ProgressBar.TextStyle == ProgressBarTextStyles.Value || m_ProgressBar.TextStyle == ProgressBarTextStyles.Percentage || m_ProgressBar.TextStyle == ProgressBarTextStyles.Custom)
						{
							if (ProgressBarAdv.TextAlignment == TextAlignment.Left)
							{
								Brush bl = new SolidBrush(m_ProgressBar.ProgressBarRenderer.ProgressBarAdvFontColor);
								// Left alignment replaces the centered x with rect.Left, and the
								// filled-width comparisons below use this value.
								x = rect.Left;
								if (this.m_ProgressBar.progressStyle == ProgressBarStyles.Office2016Colorful || this.m_ProgressBar.progressStyle == ProgressBarStyles.Office2016White)
								{
									// For Colorful and White, bl is used while the fill does not
									// cover the whole text, and b once it does. With x 0 and text
									// 40 wide, a fill 30 wide uses bl and a fill 50 wide uses b.
									if (ProgressBarAdv.ProgressRectangle.Width < x + size.Width)
									{
										if (ProgressBarAdv.TextShadow)
											g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(x + 1, y + 1), stringFormat);
										g.DrawString(valueToDraw, ProgressBarAdv.Font, bl,
										new Point(x, y), stringFormat);
									}
									else if (ProgressBarAdv.ProgressRectangle.Width > x)
									{

										if (ProgressBarAdv.TextShadow)
											g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(x + 1, y + 1), stringFormat);
										g.DrawString(valueToDraw, ProgressBarAdv.Font, b,
										new Point(x, y), stringFormat);
									}
								}
								else
								{
									// For the other Office2016 styles, bl is used only until the
									// fill reaches x. With x 0, any positive fill width switches
									// to b.
									if (ProgressBarAdv.ProgressRectangle.Width <= x)
									{
										if (ProgressBarAdv.TextShadow)
											g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(x + 1, y + 1), stringFormat);
										g.DrawString(valueToDraw, ProgressBarAdv.Font, bl,
										new Point(x, y), stringFormat);
									}
									else if (ProgressBarAdv.ProgressRectangle.Width > x)
									{

										if (ProgressBarAdv.TextShadow)
											g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(x + 1, y + 1), stringFormat);
										g.DrawString(valueToDraw, ProgressBarAdv.Font, b,
										new Point(x, y), stringFormat);
									}
								}
							}

						}
						if (m_ProgressBar.TextStyle == ProgressBarTextStyles.Value || m_ProgressBar.TextStyle == ProgressBarTextStyles.Percentage || m_ProgressBar.TextStyle == ProgressBarTextStyles.Custom)
						{
							if (ProgressBarAdv.TextAlignment == TextAlignment.Center)
							{
								if (this.m_ProgressBar.progressStyle == ProgressBarStyles.Office2016Colorful || this.m_ProgressBar.progressStyle == ProgressBarStyles.Office2016White)
								{
									// When vertical, this compares against the text's end along y
									// (y + height), otherwise along x. For example, x 80 and text
									// 40 wide: a fill of 100 is less than 120, so bl is used; a
									// fill of 130 uses b.
									if (ProgressBarAdv.Vertical() ? ProgressBarAdv.ProgressRectangle.Width < (y + size.Height) : ProgressBarAdv.ProgressRectangle.Width < (x + size.Width))
									{
										Brush bl = new SolidBrush(m_ProgressBar.ProgressBarRenderer.ProgressBarAdvFontColor);
										if (ProgressBarAdv.TextShadow)
											g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(textPoint.X + 1, textPoint.Y + 1), stringFormat);
										g.DrawString(valueToDraw, ProgressBarAdv.Font, bl,
										new Point(textPoint.X, textPoint.Y), stringFormat);
									}
									else if (ProgressBarAdv.Vertical() ? ProgressBarAdv.ProgressRectangle.Width > y : ProgressBarAdv.ProgressRectangle.Width > x)
									{
										if (ProgressBarAdv.TextShadow)
											g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(textPoint.X + 1, textPoint.Y + 1), stringFormat);
										g.DrawString(valueToDraw, ProgressBarAdv.Font, b,
										new Point(textPoint.X, textPoint.Y), stringFormat);
									}
								}
								else
								{
									// For the other Office2016 styles the two conditions are exact
									// opposites, so exactly one draw happens. With x 80, a fill of
									// 80 uses bl and a fill of 81 uses b.
									if (!(ProgressBarAdv.Vertical() ? ProgressBarAdv.ProgressRectangle.Width > y : ProgressBarAdv.ProgressRectangle.Width > x))
									{
										Brush bl = new SolidBrush(m_ProgressBar.ProgressBarRenderer.ProgressBarAdvFontColor);
										if (ProgressBarAdv.TextShadow)
											g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(textPoint.X + 1, textPoint.Y + 1), stringFormat);
										g.DrawString(valueToDraw, ProgressBarAdv.Font, bl,
										new Point(textPoint.X, textPoint.Y), stringFormat);
									}
									else if (ProgressBarAdv.Vertical() ? ProgressBarAdv.ProgressRectangle.Width > y : ProgressBarAdv.ProgressRectangle.Width > x)
									{

										if (ProgressBarAdv.TextShadow)
											g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(textPoint.X + 1, textPoint.Y + 1), stringFormat);
										g.DrawString(valueToDraw, ProgressBarAdv.Font, b,
										new Point(textPoint.X, textPoint.Y), stringFormat);
									}
								}
							}

						}
						if (m_ProgressBar.TextStyle == ProgressBarTextStyles.Value || m_ProgressBar.TextStyle == ProgressBarTextStyles.Percentage || m_ProgressBar.TextStyle == ProgressBarTextStyles.Custom)
						{

							if (ProgressBarAdv.TextAlignment == TextAlignment.Right)
							{
								// Right alignment starts the text one text-width left of
								// rect.Right and draws it 2 pixels further left, with the shadow
								// at x1-1. For example, Right 200 and text 40 give x1 160, text at
								// 158 and shadow at 159.
								int x1 = rect.Right - size.Width;
								Brush bl = new SolidBrush(m_ProgressBar.ProgressBarRenderer.ProgressBarAdvFontColor);
								// Right alignment compares the fill with x1 for every Office2016
								// style, without the Colorful/White split used by Left and Center.
								if (ProgressBarAdv.ProgressRectangle.Width < x1)
								{
									if (ProgressBarAdv.TextShadow)
										g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(x1 - 1, y + 1), stringFormat);
									g.DrawString(valueToDraw, ProgressBarAdv.Font, bl,
									new Point(x1 - 2, y), stringFormat);
								}
								else if (ProgressBarAdv.ProgressRectangle.Width >= x1)
								{
									if (ProgressBarAdv.TextShadow)
										g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(x1 - 1, y + 1), stringFormat);
									g.DrawString(valueToDraw, ProgressBarAdv.Font, b,
									new Point(x1 - 2, y), stringFormat);
								}
							}
						}
					}

				}
				else
				{
					// This path draws in the bar's fontColor for every text style and alignment.
					// Any alignment other than Left or Center falls through to Right placement.
					using (Brush b = new SolidBrush(ProgressBarAdv.fontColor))
					{
						if (ProgressBarAdv.TextAlignment == TextAlignment.Left)
						{
							int x1 = rect.Left;
							if (ProgressBarAdv.TextShadow)
								g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(x1 + 1, y + 1), stringFormat);
							g.DrawString(valueToDraw, ProgressBarAdv.Font, b,
							new Point(x1, y), stringFormat);
						}
						else if (ProgressBarAdv.TextAlignment == TextAlignment.Center)
						{
							// Every shadow is drawn in black one pixel below the text, and it is
							// drawn before the text so the text covers it.
							if (ProgressBarAdv.TextShadow)
								g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(textPoint.X + 1, textPoint.Y + 1), stringFormat);
							g.DrawString(valueToDraw, ProgressBarAdv.Font, b,
							new Point(textPoint.X, textPoint.Y), stringFormat);
						}
						else
						{
							int x1 = rect.Right - size.Width;
							if (ProgressBarAdv.TextShadow)
								g.DrawString(valueToDraw, ProgressBarAdv.Font, Brushes.Black, new Point(x1 - 1, y + 1), stringFormat);
							g.DrawString(valueToDraw, ProgressBarAdv.Font, b,
							new Point(x1 - 2, y), stringFormat);
						}
					}
				}
				// Records the string that was just drawn, whichever color branch drew it.
				ProgressBarAdv.lastText = valueToDraw;



			}

			// The StringFormat is disposed manually rather than by using, so an exception thrown
			// during drawing would skip this line.
			stringFormat.Dispose();
		}



		#endregion
	}
	#region ProgressBarRenderer
	/// <summary>
	/// Base color table whose getters return built-in colors; each Office2016 subclass overrides
	/// all five. ProgressBarAdvFontColor is applied to text outside the fill and
	/// ProgressBarAdvProgressFontColor to text over the fill.
	/// </summary>
	internal class ProgressBarRenderer
	{
		internal virtual Color ProgressBarAdvBackColor
		{
			get { return Color.Gray; }
		}
		internal virtual Color ProgressBarAdvForeColor
		{
			get { return Color.Gray; }
		}
		internal virtual Color ProgressBarAdvBorderColor
		{
			get { return Color.Black; }
		}
		internal virtual Color ProgressBarAdvFontColor
		{
			get { return Color.White; }
		}
		internal virtual Color ProgressBarAdvProgressFontColor
		{
			get { return Color.White; }
		}
		/// <summary>
		/// Maps exactly four styles to color tables and returns null for every other style.
		/// DrawBorder and DrawText both check for null before using the result.
		/// </summary>
		internal static ProgressBarRenderer GetColortable(ProgressBarStyles style)
		{
			switch (style)
			{
				case ProgressBarStyles.Office2016Colorful:
					return new Office2016ColorfulProgressBarAdvRenderer();
				case ProgressBarStyles.Office2016White:
					return new Office2016WhiteProgressBarAdvRenderer();
				case ProgressBarStyles.Office2016Black:
					return new Office2016BlackProgressBarAdvRenderer();
				case ProgressBarStyles.Office2016DarkGray:
					return new Office2016DarkGrayProgressBarAdvRenderer();
			}
			return null;
		}
	}
	/// <summary>
	/// Each getter parses its HTML color string with ColorTranslator.FromHtml on every read, so
	/// nothing is cached.
	/// </summary>
	internal class Office2016ColorfulProgressBarAdvRenderer : ProgressBarRenderer
	{
		internal override Color ProgressBarAdvBackColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color ProgressBarAdvForeColor
		{
			get { return ColorTranslator.FromHtml("#0173c7"); }
		}
		internal override Color ProgressBarAdvBorderColor
		{
			get { return ColorTranslator.FromHtml("#c5c5c5"); }
		}
		internal override Color ProgressBarAdvFontColor
		{
			get { return ColorTranslator.FromHtml("#444444"); }
		}
		internal override Color ProgressBarAdvProgressFontColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
	}
	/// <summary>
	/// In this table the progress font color equals the back color, and the font, fore and border
	/// colors are the same value.
	/// </summary>
	internal class Office2016BlackProgressBarAdvRenderer : ProgressBarRenderer
	{
		internal override Color ProgressBarAdvBackColor
		{
			get { return ColorTranslator.FromHtml("#262626"); }
		}
		internal override Color ProgressBarAdvForeColor
		{
			get { return ColorTranslator.FromHtml("#FFFFFF"); }
		}
		internal override Color ProgressBarAdvBorderColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color ProgressBarAdvFontColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color ProgressBarAdvProgressFontColor
		{
			get { return ColorTranslator.FromHtml("#262626"); }
		}
	}
	/// <summary>
	/// Gives the same five colors as the Colorful table; only the letter case of the hex strings
	/// differs, which FromHtml ignores.
	/// </summary>
	internal class Office2016WhiteProgressBarAdvRenderer : ProgressBarRenderer
	{
		internal override Color ProgressBarAdvBackColor
		{
			get { return ColorTranslator.FromHtml("#FFFFFF"); }
		}
		internal override Color ProgressBarAdvForeColor
		{
			get { return ColorTranslator.FromHtml("#0173c7"); }
		}
		internal override Color ProgressBarAdvBorderColor
		{
			get { return ColorTranslator.FromHtml("#c5c5c5"); }
		}
		internal override Color ProgressBarAdvFontColor
		{
			get { return ColorTranslator.FromHtml("#444444"); }
		}
		internal override Color ProgressBarAdvProgressFontColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
	}

	/// <summary>
	/// Like the Black table, the fore, border and font colors share one value, and the progress
	/// font color is a separate value.
	/// </summary>
	internal class Office2016DarkGrayProgressBarAdvRenderer : ProgressBarRenderer
	{
		internal override Color ProgressBarAdvBackColor
		{
			get { return ColorTranslator.FromHtml("#666666"); }
		}
		internal override Color ProgressBarAdvForeColor
		{
			get { return ColorTranslator.FromHtml("#FFFFFF"); }
		}
		internal override Color ProgressBarAdvBorderColor
		{
			get { return ColorTranslator.FromHtml("#FFFFFF"); }
		}
		internal override Color ProgressBarAdvFontColor
		{
			get { return ColorTranslator.FromHtml("#ffffff"); }
		}
		internal override Color ProgressBarAdvProgressFontColor
		{
			get { return ColorTranslator.FromHtml("#444444"); }
		}
	}
	#endregion
	/// <summary>
	/// Specifies parameters required to render a <see cref="ProgressBarAdv"/> control.
	/// </summary>
	public class ProgressBarAdvDrawEventArgs :
		EventArgs
	{
		/// <summary>
		/// The drawing area, set only by the constructor and exposed read-only.
		/// </summary>
		private Rectangle rect;
		private Graphics graphics;
		/// <summary>
		/// Starts false, and nothing in this type sets it except the public setter.
		/// </summary>
		private bool handled = false;

		/// <summary>
		/// Gets or sets a value indicating whether the event 
		/// has been handled or not.
		/// </summary>
		public bool Handled
		{
			get { return handled; }
			set { handled = value; }
		}

		/// <summary>
		/// Gets a rectangle reference which specifies the drawing
		/// space for the <see cref="ProgressBarAdv"/> control.
		/// </summary>
		public Rectangle Rectangle
		{
			get { return rect; }
		}

		/// <summary>
		/// Gets a graphics reference which specifies the
		/// draw surface for the event.
		/// </summary>
		public Graphics Graphics
		{
			get { return graphics; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarAdvDrawEventArgs"/> class.
		/// </summary>
		/// <param name="g">The g.</param>
		/// <param name="rect">The rect.</param>
		public ProgressBarAdvDrawEventArgs(Graphics g, Rectangle rect)
		{
			// Both values are stored exactly as passed, so the caller keeps ownership of the
			// Graphics and must dispose it.
			this.graphics = g;
			this.rect = rect;

		}

	}

}
