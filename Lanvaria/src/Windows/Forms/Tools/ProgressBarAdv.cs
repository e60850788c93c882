namespace Lanvaria.Windows.Forms.Tools
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	/// <summary>
	/// Handles the <see cref="ProgressBarAdv.ValueChanged"/> event.
	/// </summary>
	public delegate void ProgressBarValueChangedEventHandler(object sender, ProgressBarValueChangedEventArgs e);

	/// <summary>
	/// A progress bar with its own progress, background and text styles, painted through an
	/// <see cref="IProgressBarAdvRenderer"/>. A vertical bar is painted in turned coordinates, so
	/// the drawing helpers always see a bar that grows to the right: its length is the x axis.
	/// </summary>
	[Designer(typeof(ProgressBarAdvDesigner))]
	[DefaultProperty("Value")]
	[DefaultEvent("ValueChanged")]
	public class ProgressBarAdv : ThemedControl
	{
		/// <summary>
		/// The parts of the system's "PROGRESS" theme class.
		/// </summary>
		internal enum PartsState
		{
			PBBS_Normal = 1,
			PBBS_Vertical = 2,
			PBBS_Chunk = 3,
			PBBS_ChunkVertical = 4
		}

		private const int SegmentGap = 2;

		#region Fields read by the renderer

		internal ThemedControlDrawing tc = new ThemedControlDrawing("PROGRESS");
		internal ProgressBarStyles progressStyle = ProgressBarStyles.System;
		internal ProgressBarBackgroundStyles backgroundStyle = ProgressBarBackgroundStyles.System;
		internal bool backSegments;
		internal bool foreSegments = true;
		internal Color[] backColors = new Color[] { Color.White, Color.LightGray, Color.White };
		internal Color[] foreColors = new Color[] { Color.LightSkyBlue, Color.RoyalBlue, Color.LightSkyBlue };
		internal Brush backFillBrush;
		internal Brush vbackGradBrush;
		internal Image foregroundImage;
		internal BorderStyle borderStyle = BorderStyle.Fixed3D;
		internal Border3DStyle border3DStyle = Border3DStyle.Sunken;
		internal ButtonBorderStyle borderSingle = ButtonBorderStyle.Solid;
		internal Color borderColor = SystemColors.ControlDark;
		internal Color fontColor = SystemColors.ControlText;
		internal bool isBorderColorChanged;
		internal bool isFontColorChanged;
		/// <summary>The width of the border; the progress is drawn inside it.</summary>
		internal int offset = 2;
		/// <summary>Whether the text is drawn.</summary>
		internal bool text = true;
		/// <summary>The text drawn by the last paint.</summary>
		internal string lastText;
		internal Orientation progressBarAdvOrientation = Orientation.Horizontal;
		internal Orientation textOrientation = Orientation.Horizontal;

		#endregion

		private int minimum;
		private int maximum = 100;
		private int value;
		private ProgressBarStyles progressFallbackStyle = ProgressBarStyles.Constant;
		private ProgressBarBackgroundStyles backgroundFallbackStyle = ProgressBarBackgroundStyles.None;
		private ProgressBarTextStyles textStyle = ProgressBarTextStyles.Percentage;
		private TextAlignment textAlignment = TextAlignment.Center;
		private bool textShadow;
		private int segmentWidth = 12;
		private Color gradientStartColor = Color.White;
		private Color gradientEndColor = SystemColors.Highlight;
		private Color backGradientStartColor = Color.White;
		private Color backGradientEndColor = SystemColors.Control;
		private Color tubeStartColor = SystemColors.Highlight;
		private Color tubeEndColor = Color.White;
		private Color backTubeStartColor = SystemColors.ControlDark;
		private Color backTubeEndColor = Color.White;
		private bool showProgressImage;
		private Image progressImage;
		private Size progressImageSize = new Size(16, 16);
		private IProgressBarAdvRenderer renderer;
		private ProgressBarAdvVisualStyle themeStyle;
		private Timer waitingTimer;
		private int waitingPosition;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarAdv"/> class.
		/// </summary>
		public ProgressBarAdv()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.Selectable, false);
			ForeColor = SystemColors.Highlight;
			Size = new Size(200, 23);
			ThemesEnabled = true;
			renderer = new ProgressBarAdvRenderer(this);
		}

		/// <summary>
		/// Occurs when the value has changed. A handler may set the text to show and mark it handled.
		/// </summary>
		public event ProgressBarValueChangedEventHandler ValueChanged;

		#region Range

		/// <summary>
		/// Gets or sets the lower end of the range.
		/// </summary>
		[DefaultValue(0), Category("Behavior")]
		public int Minimum
		{
			get { return minimum; }
			set
			{
				if (minimum == value)
					return;
				minimum = value;
				if (maximum < minimum)
					maximum = minimum;
				Value = Math.Max(this.value, minimum);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the upper end of the range.
		/// </summary>
		[DefaultValue(100), Category("Behavior")]
		public int Maximum
		{
			get { return maximum; }
			set
			{
				if (maximum == value)
					return;
				maximum = value;
				if (minimum > maximum)
					minimum = maximum;
				Value = Math.Min(this.value, maximum);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the current position; it is kept within Minimum..Maximum.
		/// </summary>
		[DefaultValue(0), Category("Behavior")]
		public int Value
		{
			get { return value; }
			set
			{
				int newValue = Math.Max(minimum, Math.Min(maximum, value));
				if (this.value == newValue)
					return;
				this.value = newValue;
				OnValueChanged(new ProgressBarValueChangedEventArgs());
				Invalidate();
			}
		}

		/// <summary>
		/// Raises ValueChanged; a handled event's text becomes the control's Text.
		/// </summary>
		protected virtual void OnValueChanged(ProgressBarValueChangedEventArgs e)
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, e);
				if (e.Handled)
					Text = e.Text;
			}
		}

		#endregion

		#region Styles

		/// <summary>
		/// Gets or sets how the progress is filled.
		/// </summary>
		[DefaultValue(ProgressBarStyles.System), Category("Appearance")]
		public ProgressBarStyles ProgressStyle
		{
			get { return progressStyle; }
			set
			{
				progressStyle = value;
				ProgressBarRenderer = ProgressBarRenderer.GetColortable(value);
				UpdateWaitingTimer();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the style that replaces System when the system draws without themes.
		/// </summary>
		[DefaultValue(ProgressBarStyles.Constant), Category("Appearance")]
		public ProgressBarStyles ProgressFallbackStyle
		{
			get { return progressFallbackStyle; }
			set { progressFallbackStyle = value; }
		}

		/// <summary>
		/// Gets or sets how the background is drawn.
		/// </summary>
		[DefaultValue(ProgressBarBackgroundStyles.System), Category("Appearance")]
		public ProgressBarBackgroundStyles BackgroundStyle
		{
			get { return backgroundStyle; }
			set
			{
				backgroundStyle = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the background style that replaces System when the system draws without themes.
		/// </summary>
		[DefaultValue(ProgressBarBackgroundStyles.None), Category("Appearance")]
		public ProgressBarBackgroundStyles BackgroundFallbackStyle
		{
			get { return backgroundFallbackStyle; }
			set { backgroundFallbackStyle = value; }
		}

		/// <summary>
		/// Gets or sets which text is shown.
		/// </summary>
		[DefaultValue(ProgressBarTextStyles.Percentage), Category("Appearance")]
		public ProgressBarTextStyles TextStyle
		{
			get { return textStyle; }
			set
			{
				textStyle = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether the text is shown.
		/// </summary>
		[DefaultValue(true), Category("Appearance")]
		public bool TextVisible
		{
			get { return text; }
			set
			{
				text = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets where the text is placed along the bar.
		/// </summary>
		[DefaultValue(TextAlignment.Center), Category("Appearance")]
		public TextAlignment TextAlignment
		{
			get { return textAlignment; }
			set
			{
				textAlignment = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether the text has a black shadow.
		/// </summary>
		[DefaultValue(false), Category("Appearance")]
		public bool TextShadow
		{
			get { return textShadow; }
			set
			{
				textShadow = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the direction of the text.
		/// </summary>
		[DefaultValue(Orientation.Horizontal), Category("Appearance")]
		public Orientation TextOrientation
		{
			get { return textOrientation; }
			set
			{
				textOrientation = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the direction in which the bar grows (bottom to top when vertical).
		/// </summary>
		[DefaultValue(Orientation.Horizontal), Category("Appearance")]
		public Orientation ProgressOrientation
		{
			get { return progressBarAdvOrientation; }
			set
			{
				progressBarAdvOrientation = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the colour of the text. Setting it also overrides the Office 2016 text colours.
		/// </summary>
		[Category("Appearance")]
		public Color FontColor
		{
			get { return fontColor; }
			set
			{
				fontColor = value;
				isFontColorChanged = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the border kind.
		/// </summary>
		[DefaultValue(BorderStyle.Fixed3D), Category("Appearance")]
		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				offset = value == BorderStyle.Fixed3D ? 2 : value == BorderStyle.FixedSingle ? 1 : 0;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the look of a Fixed3D border.
		/// </summary>
		[DefaultValue(Border3DStyle.Sunken), Category("Appearance")]
		public Border3DStyle Border3DStyle
		{
			get { return border3DStyle; }
			set
			{
				border3DStyle = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the line of a FixedSingle border.
		/// </summary>
		[DefaultValue(ButtonBorderStyle.Solid), Category("Appearance")]
		public ButtonBorderStyle BorderSingle
		{
			get { return borderSingle; }
			set
			{
				borderSingle = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the colour of a FixedSingle border. Setting it also overrides the Office 2016 border colour.
		/// </summary>
		[Category("Appearance")]
		public Color BorderColor
		{
			get { return borderColor; }
			set
			{
				borderColor = value;
				isBorderColorChanged = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether the progress is drawn in segments.
		/// </summary>
		[DefaultValue(true), Category("Appearance")]
		public bool ForeSegments
		{
			get { return foreSegments; }
			set
			{
				foreSegments = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether the background is drawn in segments.
		/// </summary>
		[DefaultValue(false), Category("Appearance")]
		public bool BackSegments
		{
			get { return backSegments; }
			set
			{
				backSegments = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the length of one segment.
		/// </summary>
		[DefaultValue(12), Category("Appearance")]
		public int SegmentWidth
		{
			get { return segmentWidth; }
			set
			{
				segmentWidth = Math.Max(1, value);
				Invalidate();
			}
		}

		/// <summary>Gets or sets the first colour of the Gradient and Metro progress.</summary>
		[Category("Appearance")]
		public Color GradientStartColor
		{
			get { return gradientStartColor; }
			set { gradientStartColor = value; Invalidate(); }
		}

		/// <summary>Gets or sets the last colour of the Gradient and Metro progress.</summary>
		[Category("Appearance")]
		public Color GradientEndColor
		{
			get { return gradientEndColor; }
			set { gradientEndColor = value; Invalidate(); }
		}

		/// <summary>Gets or sets the first colour of the Gradient and VerticalGradient background.</summary>
		[Category("Appearance")]
		public Color BackGradientStartColor
		{
			get { return backGradientStartColor; }
			set { backGradientStartColor = value; Invalidate(); }
		}

		/// <summary>Gets or sets the last colour of the Gradient and VerticalGradient background.</summary>
		[Category("Appearance")]
		public Color BackGradientEndColor
		{
			get { return backGradientEndColor; }
			set { backGradientEndColor = value; Invalidate(); }
		}

		/// <summary>Gets or sets the edge colour of the Tube progress.</summary>
		[Category("Appearance")]
		public Color TubeStartColor
		{
			get { return tubeStartColor; }
			set { tubeStartColor = value; Invalidate(); }
		}

		/// <summary>Gets or sets the middle colour of the Tube progress.</summary>
		[Category("Appearance")]
		public Color TubeEndColor
		{
			get { return tubeEndColor; }
			set { tubeEndColor = value; Invalidate(); }
		}

		/// <summary>Gets or sets the edge colour of the Tube background.</summary>
		[Category("Appearance")]
		public Color BackTubeStartColor
		{
			get { return backTubeStartColor; }
			set { backTubeStartColor = value; Invalidate(); }
		}

		/// <summary>Gets or sets the middle colour of the Tube background.</summary>
		[Category("Appearance")]
		public Color BackTubeEndColor
		{
			get { return backTubeEndColor; }
			set { backTubeEndColor = value; Invalidate(); }
		}

		/// <summary>Gets or sets the colours of the MultipleGradient progress.</summary>
		[Category("Appearance")]
		public Color[] ForegroundColors
		{
			get { return foreColors; }
			set { foreColors = value; Invalidate(); }
		}

		/// <summary>Gets or sets the colours of the MultipleGradient background.</summary>
		[Category("Appearance")]
		public Color[] BackgroundColors
		{
			get { return backColors; }
			set { backColors = value; Invalidate(); }
		}

		/// <summary>Gets or sets the image of the Image progress.</summary>
		[DefaultValue(null), Category("Appearance")]
		public Image ForegroundImage
		{
			get { return foregroundImage; }
			set { foregroundImage = value; Invalidate(); }
		}

		/// <summary>Gets or sets whether ProgressImage is drawn at the end of the progress.</summary>
		[DefaultValue(false), Category("Appearance")]
		public bool ShowProgressImage
		{
			get { return showProgressImage; }
			set { showProgressImage = value; Invalidate(); }
		}

		/// <summary>Gets or sets the image drawn at the end of the progress.</summary>
		[DefaultValue(null), Category("Appearance")]
		public Image ProgressImage
		{
			get { return progressImage; }
			set { progressImage = value; Invalidate(); }
		}

		/// <summary>Gets or sets the size of ProgressImage; its height follows the bar.</summary>
		[Category("Appearance")]
		public Size ProgressImageSize
		{
			get { return progressImageSize; }
			set { progressImageSize = value; Invalidate(); }
		}

		/// <summary>
		/// Gets or sets the painter; null restores the standard one.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IProgressBarAdvRenderer Renderer
		{
			get { return renderer; }
			set
			{
				renderer = value ?? new ProgressBarAdvRenderer(this);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets the colours used when the control follows a visual-style theme.
		/// </summary>
		[Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ProgressBarAdvVisualStyle ThemeStyle
		{
			get
			{
				if (themeStyle == null)
					themeStyle = new ProgressBarAdvVisualStyle(new ProgressBarAdvStyleInfoIdentity(this));
				return themeStyle;
			}
		}

		/// <summary>
		/// The Office 2016 colour table of the current style, or null for the other styles.
		/// </summary>
		internal ProgressBarRenderer ProgressBarRenderer { get; private set; }

		/// <summary>
		/// The progress part of the last paint, in the bar's own coordinates.
		/// </summary>
		internal Rectangle ProgressRectangle { get; private set; }

		#endregion

		#region Geometry

		/// <summary>
		/// True when the bar grows from bottom to top.
		/// </summary>
		internal bool Vertical()
		{
			return progressBarAdvOrientation == Orientation.Vertical;
		}

		/// <summary>
		/// True when a horizontal bar grows from right to left.
		/// </summary>
		internal bool GetIsMirrored()
		{
			return RightToLeft == RightToLeft.Yes;
		}

		/// <summary>
		/// The whole bar in its own coordinates: the length is the width.
		/// </summary>
		internal Rectangle GetClientRectangle()
		{
			return new Rectangle(GetLeft(), GetTop(), Vertical() ? ClientSize.Height : ClientSize.Width,
				Vertical() ? ClientSize.Width : ClientSize.Height);
		}

		/// <summary>
		/// The size of the control's client area.
		/// </summary>
		internal Size GetClientSize()
		{
			return ClientSize;
		}

		internal int GetLeft()
		{
			return 0;
		}

		internal int GetTop()
		{
			return 0;
		}

		/// <summary>
		/// The segments that lie within rect. The last one is cut at rect's end when includePartial
		/// is true, and left out otherwise.
		/// </summary>
		internal Region GetSegmentRegion(Rectangle rect, bool includePartial)
		{
			Region region = new Region(Rectangle.Empty);
			for (int x = rect.Left; x < rect.Right; x += segmentWidth + SegmentGap)
			{
				int width = Math.Min(segmentWidth, rect.Right - x);
				if (width < segmentWidth && !includePartial)
					break;
				region.Union(new Rectangle(x, rect.Top, width, rect.Height));
			}
			return region;
		}

		/// <summary>
		/// The text for the current value and TextStyle.
		/// </summary>
		internal string GetText()
		{
			switch (textStyle)
			{
				case ProgressBarTextStyles.Value:
					return value.ToString();
				case ProgressBarTextStyles.Percentage:
					return GetPercent() + "%";
				default:
					return Text;
			}
		}

		private int GetPercent()
		{
			int range = maximum - minimum;
			return range > 0 ? (int)((long)(value - minimum) * 100 / range) : 0;
		}

		/// <summary>
		/// The progress part: the share of the inner length that the value has reached.
		/// </summary>
		private Rectangle CalculateProgressRectangle()
		{
			Rectangle inner = GetClientRectangle();
			inner.Inflate(-offset, -offset);
			int range = maximum - minimum;
			int length = range > 0 ? (int)((long)Math.Max(0, inner.Width) * (value - minimum) / range) : 0;
			int x = GetIsMirrored() && !Vertical() ? inner.Right - length : inner.Left;
			return new Rectangle(x, inner.Top, length, inner.Height);
		}

		#endregion

		#region Painting

		/// <summary>
		/// Paints the bar through the renderer: background, progress, border and text.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (ClientSize.Width <= 0 || ClientSize.Height <= 0)
				return;
			Graphics g = e.Graphics;
			UpdateBrushes();
			ProgressRectangle = CalculateProgressRectangle();
			GraphicsState state = g.Save();
			if (Vertical())
			{
				g.TranslateTransform(0, ClientSize.Height);
				g.RotateTransform(-90);
			}
			renderer.UpdateRenderer(e, ClientRectangle);
			renderer.DrawBackground(g, backSegments);
			renderer.DrawProgress(g, e.ClipRectangle, ProgressRectangle);
			renderer.DrawBorder(g, ClientRectangle);
			renderer.DrawText(g, ClientRectangle);
			g.Restore(state);
		}

		private void UpdateBrushes()
		{
			if (backFillBrush != null)
				backFillBrush.Dispose();
			if (vbackGradBrush != null)
				vbackGradBrush.Dispose();
			backFillBrush = new SolidBrush(BackColor);
			vbackGradBrush = new LinearGradientBrush(GetClientRectangle(), backGradientStartColor, backGradientEndColor, LinearGradientMode.Vertical);
		}

		private void FillArea(Graphics g, Brush brush, Rectangle rect, bool segmented, bool isFore)
		{
			if (segmented)
			{
				using (Region region = GetSegmentRegion(rect, !isFore))
					g.FillRegion(brush, region);
			}
			else
				g.FillRectangle(brush, rect);
		}

		/// <summary>
		/// Fills rect with a gradient across the bar: the progress colours when isFore, else the background ones.
		/// </summary>
		internal void DrawGradient(Graphics g, Rectangle rect, bool segmented, bool isFore)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			using (Brush brush = new LinearGradientBrush(rect, isFore ? gradientStartColor : backGradientStartColor,
				isFore ? gradientEndColor : backGradientEndColor, LinearGradientMode.Vertical))
				FillArea(g, brush, rect, segmented, isFore);
		}

		/// <summary>
		/// Fills rect with ForeColor when isFore, else with BackColor.
		/// </summary>
		internal void DrawFillColor(Graphics g, Rectangle rect, bool segmented, bool isFore)
		{
			using (Brush brush = new SolidBrush(isFore ? ForeColor : BackColor))
				FillArea(g, brush, rect, segmented, isFore);
		}

		/// <summary>
		/// Fills rect as a tube: the start colour at both edges, the end colour in the middle.
		/// </summary>
		internal void DrawTube(Graphics g, Rectangle rect, bool segmented, bool isFore)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, isFore ? tubeStartColor : backTubeStartColor,
				isFore ? tubeEndColor : backTubeEndColor, LinearGradientMode.Vertical))
			{
				Blend blend = new Blend(3);
				blend.Factors = new float[] { 0f, 1f, 0f };
				blend.Positions = new float[] { 0f, 0.5f, 1f };
				brush.Blend = blend;
				FillArea(g, brush, rect, segmented, isFore);
			}
		}

		/// <summary>
		/// Fills rect with a gradient through colors, spread evenly across the bar.
		/// </summary>
		internal void DrawMultipleGradient(Graphics g, Rectangle rect, Color[] colors, bool segmented, bool isFore)
		{
			if (rect.Width <= 0 || rect.Height <= 0 || colors == null || colors.Length == 0)
				return;
			if (colors.Length == 1)
			{
				using (Brush solid = new SolidBrush(colors[0]))
					FillArea(g, solid, rect, segmented, isFore);
				return;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, colors[0], colors[colors.Length - 1], LinearGradientMode.Vertical))
			{
				ColorBlend blend = new ColorBlend(colors.Length);
				float[] positions = new float[colors.Length];
				for (int i = 0; i < colors.Length; i++)
					positions[i] = (float)i / (colors.Length - 1);
				blend.Colors = colors;
				blend.Positions = positions;
				brush.InterpolationColors = blend;
				FillArea(g, brush, rect, segmented, isFore);
			}
		}

		/// <summary>
		/// Tiles image over rect.
		/// </summary>
		internal void DrawImage(Graphics g, Rectangle rect, Image image)
		{
			if (image == null || rect.Width <= 0 || rect.Height <= 0)
				return;
			using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile))
			{
				brush.TranslateTransform(rect.X, rect.Y);
				g.FillRectangle(brush, rect);
			}
		}

		/// <summary>
		/// Draws the progress as the system's themed chunks.
		/// </summary>
		internal void DrawSystemSegments(Graphics g, Rectangle rect)
		{
			tc.DrawThemeBackground(g, (int)PartsState.PBBS_Chunk, 1, rect);
		}

		/// <summary>
		/// Draws the block that moves across the bar in the WaitingGradient style.
		/// </summary>
		internal void DrawWaitingGradient(Graphics g)
		{
			Rectangle inner = GetClientRectangle();
			inner.Inflate(-offset, -offset);
			int block = Math.Max(1, inner.Width / 4);
			if (inner.Width <= 0 || inner.Height <= 0)
				return;
			Rectangle rect = new Rectangle(inner.Left + waitingPosition - block, inner.Top, block, inner.Height);
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, BackColor, ForeColor, LinearGradientMode.Horizontal))
			{
				Blend blend = new Blend(3);
				blend.Factors = new float[] { 0f, 1f, 0f };
				blend.Positions = new float[] { 0f, 0.5f, 1f };
				brush.Blend = blend;
				Region clip = g.Clip;
				g.SetClip(inner, CombineMode.Intersect);
				g.FillRectangle(brush, rect);
				g.Clip = clip;
			}
		}

		/// <summary>
		/// Fills rect with the Office 2016 colours of the current style.
		/// </summary>
		internal void DrawOffice2016Style(Graphics g, Rectangle rect, bool segmented, bool isFore)
		{
			if (ProgressBarRenderer == null)
				return;
			using (Brush brush = new SolidBrush(isFore ? ProgressBarRenderer.ProgressBarAdvForeColor : ProgressBarRenderer.ProgressBarAdvBackColor))
				FillArea(g, brush, rect, segmented, isFore);
		}

		/// <summary>
		/// Fills rect with the ThemeStyle colours; the progress keeps FillPadding from the border.
		/// </summary>
		internal void DrawOffice2019Style(Graphics g, Rectangle rect, bool segmented, bool isFore)
		{
			ProgressBarAdvVisualStyle style = ThemeStyle;
			Color color;
			if (isFore)
			{
				color = Enabled ? style.FillColor : style.DisabledFillColor;
				rect.Inflate(-style.FillPadding, -style.FillPadding);
			}
			else
				color = Enabled ? style.BackColor : style.DisabledBackColor;
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			using (Brush brush = new SolidBrush(color))
				FillArea(g, brush, rect, segmented, isFore);
		}

		/// <summary>
		/// Draws the ThemeStyle border, BorderThickness wide.
		/// </summary>
		internal void DrawOffice2019Border(Graphics g, Rectangle rc)
		{
			ProgressBarAdvVisualStyle style = ThemeStyle;
			int thickness = style.BorderThickness;
			if (thickness <= 0)
				return;
			Rectangle rect = GetClientRectangle();
			using (Pen pen = new Pen(Enabled ? style.BorderColor : style.DisabledBorderColor, thickness))
			{
				pen.Alignment = PenAlignment.Inset;
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			}
		}

		#endregion

		#region Waiting gradient

		private void UpdateWaitingTimer()
		{
			bool run = progressStyle == ProgressBarStyles.WaitingGradient && !IsDisposed;
			if (run && waitingTimer == null)
			{
				waitingTimer = new Timer();
				waitingTimer.Interval = 40;
				waitingTimer.Tick += WaitingTimer_Tick;
				waitingTimer.Start();
			}
			else if (!run && waitingTimer != null)
			{
				waitingTimer.Dispose();
				waitingTimer = null;
			}
		}

		private void WaitingTimer_Tick(object sender, EventArgs e)
		{
			Rectangle inner = GetClientRectangle();
			inner.Inflate(-offset, -offset);
			int span = Math.Max(1, inner.Width + Math.Max(1, inner.Width / 4));
			waitingPosition = (waitingPosition + Math.Max(2, inner.Width / 50)) % span;
			Invalidate();
		}

		#endregion

		/// <summary>
		/// Gives screen readers a ProgressBarAccessibility object.
		/// </summary>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new ProgressBarAccessibility(this);
		}

		/// <summary>
		/// Releases the timer and the brushes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (waitingTimer != null)
				{
					waitingTimer.Dispose();
					waitingTimer = null;
				}
				if (backFillBrush != null)
					backFillBrush.Dispose();
				if (vbackGradBrush != null)
					vbackGradBrush.Dispose();
				backFillBrush = null;
				vbackGradBrush = null;
			}
			base.Dispose(disposing);
		}
	}
}
