/*
 * Applies the control's visual style. OnStyleChanged loads the collapse and expand bitmaps that
 * match the current style and Office2010 theme from embedded resources. It then pushes that
 * style's colors, font, border and flat look through the public setters and requests one repaint.
 * ApplyToolTipStyle decides whether tooltips are owner drawn, and DrawOffice2016ToolTip paints
 * them with the Office2016ThemeColors instance that OnStyleChanged stores in the color field. Most
 * other setters here return early on an unchanged value, store it, and then rerun layout and
 * client bounds, repaint only the header strip, or simply invalidate, while ShouldSerialize and
 * Reset pairs define the designer defaults.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Lanvaria.Drawing;
using Lanvaria.Windows.Forms.Tools.Design;
using Lanvaria.Windows.Forms.Tools.Drawing.Themes;
using Lanvaria.WinForms.Theme;
using Lanvaria.Windows.Forms;
using Lanvaria.Windows.Forms.Design;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Tools
{
	public partial class GroupBar : ScrollControl, IIntegratedScrollContainer, IGroupBarDesignerInvoke,ISupportInitialize
	{
        #region Inherited Overridden Methods

        /// <summary>
        /// Reapplies vStyle in two passes. The first chain picks the collapse/expand image pair
        /// from the assembly's resources under s_resPath, and styles with no pair of their own fall
        /// to the last branch. The second chain assigns colors, border, font and flat look for the
        /// same style. Several branches in the second chain run only when ThemesEnabled is false.
        /// With themes on, Metro, OfficeXP, VS2005, VS2010 and Office2003 all drop into the final
        /// else branch instead.
        /// </summary>
        void OnStyleChanged()
        {
            // The flag stays true for the whole method, covering every property setter called
            // below, and is cleared only after the final Invalidate.
            isBarItemBackColorChangedInternally = true;
            if (vStyle == VisualStyle.Office2010)
            {
                // Office2010 chooses its images by theme: Black gets its own pair and every other
                // theme shares one. OnOffice2010ThemeChanged repeats this same choice, so the two
                // places must be kept in step.
                if (Office2010Theme != Office2010Theme.Black)
                {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                    m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseButton2010.png"));
                    m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandButton2010.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete
                }
                else
                {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                    m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseBlack2010.png"));
                    m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandBlack2010.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete
                }
            }
            else if (vStyle == VisualStyle.Metro)
            {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseButtonMetro.png"));
                m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandButtonMetro.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete
            }
            else if (vStyle == VisualStyle.Office2016Colorful)
            {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                // Colorful and White load the same image resources; only DarkGray and Black have
                // their own Office2016 pairs.
                m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseColor.png"));
                m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandColor.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete
            }
            else if (vStyle == VisualStyle.Office2016White)
            {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseColor.png"));
                m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandColor.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete
            }
            else if (vStyle == VisualStyle.Office2016DarkGray)
            {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseDark.png"));
                m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandDark.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete
            }
            else if (vStyle == VisualStyle.Office2016Black)
            {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseBlack.png"));
                m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandBlack.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete
            }
            else
            {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                // Fallback pair for every style not matched above, including Office2007,
                // Office2007Outlook, Default, OfficeXP, VS2005, VS2010 and Office2003.
                m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseButton.png"));
                m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandButton.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete
            }
            // Office2007Outlook is folded into Office2007 by rewriting vStyle. Afterwards vStyle
            // holds Office2007, and later checks such as the BorderColor getter and
            // OnOffice2007ThemeChanged treat both styles alike.
            if (vStyle == VisualStyle.Office2007 || vStyle == VisualStyle.Office2007Outlook)
            {
                vStyle = VisualStyle.Office2007;
                // The table must be loaded before the lines below read its text and border colors;
                // it is chosen by the current m_office2007Theme.
                m_office2007ColorTable = Office2007Colors.GetColorTable(m_office2007Theme);
                if (this.DesignMode)
                    BorderStyle = BorderStyle.FixedSingle;
                Font = Lanvaria.Drawing.FontUtil.CreateFont(Font, FontStyle.Bold);
                ForeColor = m_office2007ColorTable.GroupBarItemTextColor;
                ItemPopup.ForeColor = m_office2007ColorTable.GroupBarItemTextColor;
                // Child controls are recolored only when ApplyDefaultVisualStyleColor is false;
                // when it is true their ForeColor is left alone. The same test guards the child
                // loops in the other branches.
                if (!ApplyDefaultVisualStyleColor)
                {
                    foreach (Control c in Controls)
                    {
                        c.ForeColor = m_office2007ColorTable.GroupBarItemTextColor;
                    }
                }
                // The header text color is written to the field rather than through
                // HeaderForeColor. As a result prev_hdrForeColor is not updated and no
                // header-strip invalidate happens; the Invalidate at the end of the method covers
                // the repaint.
                hdrForeColor = m_office2007ColorTable.GroupBarHeaderTextColor;
                BorderColor = m_office2007ColorTable.GroupBarBorderColor;
            }
            else if (vStyle == VisualStyle.Office2010)
            {
                // Unlike the Office2007 branch, this one leaves BorderColor untouched. While
                // m_borderColor is Empty, the border keeps resolving through the getter to
                // m_office2010ColorTable.GroupBarBorderColor.
                m_office2010ColorTable = Office2010Colors.GetColorTable(m_office2010Theme);
                if (this.DesignMode)
                    BorderStyle = BorderStyle.FixedSingle;
                Font = Lanvaria.Drawing.FontUtil.CreateFont(Font, FontStyle.Bold);
                ForeColor = m_office2010ColorTable.GroupBarItemTextColor;
                ItemPopup.ForeColor = m_office2010ColorTable.GroupBarItemTextColor;
                if (!ApplyDefaultVisualStyleColor)
                {
                    foreach (Control d in Controls)
                    {
                        d.ForeColor = m_office2010ColorTable.GroupBarItemTextColor;
                    }
                }
                hdrForeColor = m_office2010ColorTable.GroupBarHeaderTextColor;
            }
            else if (vStyle == VisualStyle.Metro && !ThemesEnabled)
            {
                if (!ApplyDefaultVisualStyleColor)
                {
                    foreach (Control e in Controls)
                    {
                        e.ForeColor = SystemColors.ControlText;
                    }
                }
                FlatLook = true;
                BorderStyle = BorderStyle.None;
                // The header color is replaced with the Metro default only when it already holds
                // that default or a header color another branch here assigns, such as OfficeXP's
                // 160,160,160 or VS2010's 255,232,166; any other value is kept. For example,
                // switching from VS2005, whose header is 238,238,248, turns the header to #16A5DC.
                if (HeaderBackColor == ColorTranslator.FromHtml("#16A5DC") ||
                    HeaderBackColor == SystemColors.Control ||
                    HeaderBackColor == SystemColors.ControlDark ||
                    HeaderBackColor == Color.FromArgb(160, 160, 160) ||
                    HeaderBackColor == Color.FromArgb(238, 238, 248) ||
                    HeaderBackColor == Color.FromArgb(22, 165, 220) ||
                    HeaderBackColor == Color.FromArgb(255, 232, 166))
                {
                    HeaderBackColor = ColorTranslator.FromHtml("#16A5DC");
                }
                BorderColor = Color.White;
                // Same rule for BackColor: only the listed grays, among them the 235 and 240
                // values that the Default, OfficeXP and VS2010 branches set, are replaced, so any
                // other background survives the switch to Metro.
                if (BackColor == ColorTranslator.FromHtml("#EBEBEB") ||
                    BackColor == Color.FromArgb(235, 235, 235) ||
                    BackColor == Color.FromArgb(240, 240, 240))
                {
                    BackColor = ColorTranslator.FromHtml("#EBEBEB");
                }
                HeaderForeColor = Color.White;
                ForeColor = Color.White;
                ItemPopup.ForeColor = Color.White;
                HeaderForeColor = Color.White;
            }

            else if (vStyle == VisualStyle.Office2016Colorful ||
                vStyle == VisualStyle.Office2016White ||
                vStyle == VisualStyle.Office2016DarkGray ||
                vStyle == VisualStyle.Office2016Black)
            {
                // The four Office2016 styles share this branch, and an Office2016ThemeColors built
                // from VisualStyle supplies every color. The instance is kept in the color field
                // because DrawOffice2016ToolTip reads its tooltip colors later.
                FlatLook = true;
                BorderStyle = BorderStyle.FixedSingle;
                color = new Office2016ThemeColors(VisualStyle);
                BorderColor = color.BorderColor;
                HeaderBackColor = color.HeaderBackColor;
                HeaderForeColor = color.HeaderForeColor;
                BackColor = color.HeaderBackColor; //Always Background and header BackColor should be equal.
                ForeColor = color.HeaderForeColor;
                ItemPopup.ForeColor = color.HeaderForeColor;
                // The popup background follows BackColor, which was just set to the header back
                // color, so popup, body and header all match.
                ItemPopup.BackColor = BackColor;
                Splittercolor = Color.Red;
            }
            else if (vStyle == VisualStyle.Default)
            {
                if (!ApplyDefaultVisualStyleColor)
                {
                    foreach (Control f in Controls)
                    {
                        f.ForeColor = SystemColors.ControlText;
                    }
                }
                // Default runs regardless of ThemesEnabled and sets fixed header, text, background
                // and border values, overwriting whatever colors were there before.
                HeaderBackColor = SystemColors.Control;
                HeaderForeColor = Color.Black;
                ForeColor = Color.Black;
                ItemPopup.ForeColor = Color.Black;
                BackColor = Color.FromArgb(235, 235, 235);
                FlatLook = false;
                BorderStyle = BorderStyle.Fixed3D;
                BorderColor = SystemColors.ControlDark;
            }
            else if (vStyle == VisualStyle.OfficeXP && !ThemesEnabled)
            {
                if (!ApplyDefaultVisualStyleColor)
                {
                    foreach (Control g in Controls)
                    {
                        g.ForeColor = SystemColors.ControlText;
                    }
                }
                HeaderBackColor = Color.FromArgb(160, 160, 160);
                HeaderForeColor = Color.FromArgb(255, 255, 255);
                ForeColor = Color.Black;
                ItemPopup.ForeColor = Color.Black;
                BackColor = Color.FromArgb(240, 240, 240);
                FlatLook = true;
                BorderStyle = BorderStyle.Fixed3D;
                BorderColor = Color.FromArgb(240, 240, 240);
            }
            else if (vStyle == VisualStyle.VS2005 && !ThemesEnabled)
            {
                if (!ApplyDefaultVisualStyleColor)
                {
                    foreach (Control h in Controls)
                    {
                        h.ForeColor = SystemColors.ControlText;
                    }
                }
                HeaderBackColor = Color.FromArgb(238, 238, 248);
                HeaderForeColor = Color.Black;
                ForeColor = Color.Black;
                ItemPopup.ForeColor = Color.Black;
                FlatLook = false;
                BorderStyle = BorderStyle.Fixed3D;
                BorderColor = Color.FromArgb(51, 153, 255);
            }
            else if (vStyle == VisualStyle.VS2010 && !ThemesEnabled)
            {
                if (!ApplyDefaultVisualStyleColor)
                {
                    foreach (Control i in Controls)
                    {
                        i.ForeColor = SystemColors.ControlText;
                    }
                }
                HeaderBackColor = Color.FromArgb(255, 232, 166);
                HeaderForeColor = Color.FromArgb(38, 36, 30);
                ForeColor = Color.Black;
                ItemPopup.ForeColor = Color.Black;
                BackColor = Color.FromArgb(235, 235, 235);
                FlatLook = true;
                BorderStyle = BorderStyle.Fixed3D;
                BorderColor = Color.FromArgb(41, 57, 85);
            }
            else if (VisualStyle == VisualStyle.Office2003 && !ThemesEnabled)
            {
                // Office2003 changes only flat look, border and popup text color; header and
                // background colors keep their previous values.
                FlatLook = false;
                BorderStyle = BorderStyle.Fixed3D;
                BorderColor = SystemColors.ControlDark;
                ItemPopup.ForeColor = Color.Black;
            }

            else
            {
                // Catch-all for any style not matched above, including the themed cases of the
                // styles guarded by ThemesEnabled.
                if (!ApplyDefaultVisualStyleColor)
                {
                    foreach (Control l in Controls)
                    {
                        l.ForeColor = SystemColors.ControlText;
                    }
                }
                HeaderBackColor = SystemColors.Control;
                HeaderForeColor = SystemColors.ControlText;
                FlatLook = false;
                BorderStyle = BorderStyle.Fixed3D;
                BorderColor = SystemColors.ControlDark;
            }

            // One full Invalidate repaints the whole control regardless of which branch ran,
            // covering any header-only invalidates triggered by the setters above.
            Invalidate();
            isBarItemBackColorChangedInternally = false;
        }

        /// <summary>
        /// Decides whether compToolTip is painted by the system or by an owner-draw handler. A
        /// themed OS with an active theme and UseThemedDrawing wins over everything and forces
        /// system drawing. Otherwise owner drawing is on for the four Office2016 styles or when
        /// ThemeHelper reports a visual-style-based theme, and off in every other case. With no
        /// tooltip component the method does nothing.
        /// </summary>
        void ApplyToolTipStyle()
        {
            if (compToolTip == null)
                return;
            if (XPThemes.IsThemedOS && XPThemes.IsThemeActive && UseThemedDrawing == true)
                compToolTip.OwnerDraw = false;
            else if (vStyle == Lanvaria.Windows.Forms.VisualStyle.Office2016Colorful ||
                vStyle == Lanvaria.Windows.Forms.VisualStyle.Office2016White ||
                vStyle == Lanvaria.Windows.Forms.VisualStyle.Office2016DarkGray ||
                vStyle == Lanvaria.Windows.Forms.VisualStyle.Office2016Black || ThemeHelper.IsVisualStyleBasedTheme(this) == true)
            {
                compToolTip.OwnerDraw = true;
            }
            else
            {
                compToolTip.OwnerDraw = false;
            }
        }

        /// <summary>
        /// Owner-draw handler for tooltips. Outside a visual-style-based theme it builds a
        /// replacement DrawToolTipEventArgs carrying the tooltip colors from the color field. It
        /// then paints background, text and border in that order, so the border lies over the fill.
        /// Under a visual-style-based theme the original arguments go to ThemeToolTip. The color
        /// field must already be set, which in this code happens only in OnStyleChanged's
        /// Office2016 branch.
        /// </summary>
        void DrawOffice2016ToolTip(object sender, DrawToolTipEventArgs e)
        {
            if (!ThemeHelper.IsVisualStyleBasedTheme(this))
            {
                Font font = e.Font;
                // When FontHelper allows a global family override, the text uses that family with
                // the tooltip font's size and style; otherwise the tooltip font is used as given.
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    font = new Font(FontHelper.FontFamily, font.Size, font.Style);
                e = new DrawToolTipEventArgs(e.Graphics, this, this, e.Bounds, e.ToolTipText, color.ToolTipBackColor, color.ToolTipForeColor, font);
                e.DrawBackground();
                // Text is placed at a fixed inset of 2 pixels right and 1 pixel down from the
                // bounds' corner; bounds starting at (10, 20) put the text origin at (12, 21).
                e.Graphics.DrawString(e.ToolTipText, font, new SolidBrush(color.ToolTipForeColor), e.Bounds.X + 2, e.Bounds.Y + 1);
                e.DrawBorder();
            }
            else
                ThemeToolTip(sender, e);
        }
        #endregion


        #region 超出范围的内容

        /// <summary>
        /// Gets / sets a value indicating the Office2007 theme used for drawing the control.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(Office2007Theme.Blue)]
        [Description("Gets / sets a value indicating the Office2007 theme used for drawing the control.")]
        public Office2007Theme Office2007Theme
        {
            get { return m_office2007Theme; }
            // An equal value returns early. Otherwise the theme is stored,
            // OnOffice2007ThemeChanged refreshes the color table and repaints, and
            // ApplyScrollersFrameStyle runs last, after the table is current.
            set
            {
                if (m_office2007Theme == value)
                    return;

                m_office2007Theme = value;
                OnOffice2007ThemeChanged();
                ApplyScrollersFrameStyle();
            }
        }

        private void OnOffice2007ThemeChanged()
        {
            // Only the Office2007 style reloads the table here. Under other styles the new theme
            // is just stored, and OnStyleChanged loads the matching table when the style later
            // becomes Office2007.
            if (VisualStyle == VisualStyle.Office2007)
            {
                m_office2007ColorTable = Office2007Colors.GetColorTable(m_office2007Theme);
            }
            Invalidate();
        }

        /// <summary>
        /// Gets / sets a value indicating the Office2010 theme used for drawing the control.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(Office2010Theme.Blue)]
        [Description("Gets / sets a value indicating the Office2010 theme used for drawing the control.")]
        public Office2010Theme Office2010Theme
        {
            get { return m_office2010Theme; }
            // Same sequence as Office2007Theme: early return on an equal value, store, refresh
            // through OnOffice2010ThemeChanged, then ApplyScrollersFrameStyle.
            set
            {
                if (m_office2010Theme == value)
                    return;

                m_office2010Theme = value;
                OnOffice2010ThemeChanged();
                ApplyScrollersFrameStyle();
            }
        }

        private void OnOffice2010ThemeChanged()
        {
            // In Office2010 style the color table and the collapse/expand bitmaps are reloaded
            // together, using the same Black-or-other split as OnStyleChanged; in other styles the
            // method only repaints.
            if (VisualStyle == VisualStyle.Office2010)
            {
                m_office2010ColorTable = Office2010Colors.GetColorTable(m_office2010Theme);
                if (this.Office2010Theme != Office2010Theme.Black)
                {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                    m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseButton2010.png"));
                    m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandButton2010.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete

                }
                else
                {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                    m_collapseImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".CollapseBlack2010.png"));
                    m_expandImage = new Bitmap(typeof(GroupBar).Assembly.GetManifestResourceStream(s_resPath + ".ExpandBlack2010.png"));
#pragma warning restore SYSLIB0011 // Type or member is obsolete

                }
            }
            Invalidate();
        }

        /// <summary>
        /// Gets / sets the cursor that is displayed when the mouse pointer is over the control.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets / sets the cursor that is displayed when the mouse pointer is over the control.")]
        public new Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }
            // Besides setting the base cursor, the value is copied to gDefaultCursor so the
            // control keeps the cursor chosen for it. An unchanged value skips both writes.
            set
            {
                if (base.Cursor == value)
                    return;
                base.Cursor = value;
                gDefaultCursor = value;
            }
        }

        /// <summary>
        /// Gets / sets the cursor that is displayed when the mouse pointer is over the GroupBarItems
        /// </summary>
        [Category("Appearance")]
        [Description("Gets / sets the cursor that is displayed when the mouse pointer is over the GroupBarItems.")]
        public Cursor GroupBarItemCursor
        {
            get { return itemCursor; }
            // The value is only stored; nothing repaints and the current cursor is not changed
            // here. Its default, per the ShouldSerialize and Reset pair, is Cursors.Arrow.
            set
            {
                if (itemCursor == value)
                    return;
                itemCursor = value;
            }
        }

        /// <summary>
        /// Determines if the GroupBarItemCursor property needs to be persisted.
        /// </summary>
        /// <returns>True if the GroupBarItemCursor property value should be persisted, false if default</returns>
        protected bool ShouldSerializeGroupBarItemCursor()
        {
            // Persisted only when it differs from the Arrow cursor that ResetGroupBarItemCursor
            // restores.
            return (itemCursor != System.Windows.Forms.Cursors.Arrow);
        }

        /// <summary>
        /// Resets the GroupBarItemCursor to its default value.
        /// </summary>
        public void ResetGroupBarItemCursor()
        {
            itemCursor = System.Windows.Forms.Cursors.Arrow;
        }

        /// <summary>
        /// Gets / sets a value indicating whether GroupBarItems are stacked. Default is False.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Gets / sets a value indicating whether GroupBarItems are stacked.")]
        public bool StackedMode
        {
            get { return bStackedMode; }
            set
            {
                if (bStackedMode == value)
                    return;

                // Leaving stacked mode first sets Collapsed to false, before bStackedMode changes,
                // so stacked mode is switched off with the bar expanded.
                if (!value)
                {
                    Collapsed = false;
                }

                bStackedMode = value;

                if (this.DesignMode)
                {
                    // In the designer, TypeDescriptor.Refresh makes the property grid re-read the
                    // component's properties after the mode change.
                    TypeDescriptor.Refresh(this);
                }

                // Entering stacked mode turns off integrated scrolling and animation by writing
                // their fields directly. Leaving stacked mode does not turn them back on.
                if (value)
                {
                    if (bIntegratedScrolling)
                        bIntegratedScrolling = false;

                    if (bAnimation)
                        bAnimation = false;
                }

                // Layout is recalculated first, then the active client bounds are set, then a
                // repaint is requested. HeaderHeight, NavigationPaneHeight and DrawClientBorder
                // use the same three-step sequence.
                RecalculateGroupBarLayout();
                SetActiveClientBounds();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets / sets the color of the splitter in GroupBar if it is in stacked mode
        /// </summary>
        [Category("Behavior")]
        [Description("Gets / sets the color of the splitter in GroupBar if it is in stacked mode")]
        public Color Splittercolor
        {
            get { return splittercolor; }
            // Unlike most setters here, Invalidate runs even when the color is unchanged.
            // ResetSplittercolor goes through this setter, so a reset also repaints.
            set
            {
                if (splittercolor != value)
                {
                    splittercolor = value;
                }
                Invalidate();
            }
        }
        /// <summary>
        /// Resets the Splittercolor to its default value.
        /// </summary>
        public void ResetSplittercolor()
        {
            Splittercolor = Color.Gray;
        }
        private bool ShouldSerializeSplittercolor()
        {
            // Persisted only when the color differs from Gray, the value ResetSplittercolor
            // restores.
            return Splittercolor != Color.Gray;
        }


        /// <summary>
        /// Gets / sets whether the color of the splitter can be customized in the GroupBar
        /// </summary>
        [Category("Behavior")]
        [Description("Enable to change the color of the splitter in stacked mode")]
        public bool EnableSplittercolorCustomization
        {
            get { return enableSplittercolorCustomization; }
            // As with Splittercolor, a repaint is requested on every assignment, changed or not.
            set
            {
                if (enableSplittercolorCustomization != value)
                {
                    enableSplittercolorCustomization = value;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Resets the EnableSplittercolorCustomization to its default value.
        /// </summary>
        public void ResetEnableSplittercolorCustomization()
        {
            EnableSplittercolorCustomization = false;
        }

        /// <summary>
        /// Determines if the EnableSplittercolorCustomization property needs to be persisted.
        /// </summary>
        /// <returns>True if the EnableSplittercolorCustomization property value should be persisted, false if default</returns>
        private bool ShouldSerializeEnableSplittercolorCustomization()
        {
            // The default is false, so the flag is persisted exactly when it is true.
            return EnableSplittercolorCustomization;
        }

        /// <summary>
        /// Determines the height of the GroupBar header.
        /// </summary>
        [Category("Stacked Mode")]
        [DefaultValue(26)]
        [Localizable(true)]
        [Description("Determines the height of the GroupBar header.")]
        public int HeaderHeight
        {
            get { return nHeaderHeight; }
            // isGroupBarHeaderHeightChanged is raised on every real change and is not cleared
            // anywhere in this code. It therefore records that a change through this setter has
            // happened.
            set
            {
                if (nHeaderHeight == value)
                    return;

                nHeaderHeight = value;
                isGroupBarHeaderHeightChanged = true;
                RecalculateGroupBarLayout();
                SetActiveClientBounds();
                Invalidate();
            }
        }

        /// <summary>
        /// Determines the font of the text displayed in the GroupBar header.
        /// </summary>
        [Category("Stacked Mode")]
        [Localizable(true)]
        [Description("Determines the font of the text displayed in the GroupBar header.")]
        public System.Drawing.Font HeaderFont
        {
            // With FontHelper's family override active, each read builds a new Font from the
            // override family plus hdrFont's size and style. Callers then get a fresh object every
            // time while hdrFont keeps its own family; otherwise the stored font is returned.
            get
            {
                if (FontHelper.CanOverrideFontFamily && FontHelper.FontFamily != null)
                    return new Font(FontHelper.FontFamily, hdrFont.Size, hdrFont.Style);
                else
                    return hdrFont;
            }
            set
            {
                if (hdrFont == value)
                    return;
                hdrFont = value;
                // Only the header strip is invalidated, using the bounded rectangle's left, top
                // and width with the height from GetGroupBarHeaderHeight. For example, a bounded
                // rectangle of (2, 2, 196, 300) and a header height of 26 invalidates (2, 2, 196,
                // 26).
                Rectangle r = GetBoundedRectangle();
                Invalidate(new Rectangle(r.Left, r.Top, r.Width, GetGroupBarHeaderHeight()));
            }
        }

        /// <summary>
        /// Determines if the HeaderFont property needs to be persisted.
        /// </summary>
        /// <returns>True if the HeaderFont property value should be persisted, false if default</returns>
        protected bool ShouldSerializeHeaderFont()
        {
            // Compares family name, size and style with the Arial 12 bold font that
            // ResetHeaderFont creates, and any one difference persists the font; Arial 12 Regular
            // differs only in style and is persisted. It reads hdrFont, not the getter, so the
            // FontHelper override does not affect the decision.
            return hdrFont.FontFamily.Name != "Arial" ||
                hdrFont.Size != 12.0 || hdrFont.Style != FontStyle.Bold;
        }

        /// <summary>
        /// Resets the HeaderFont to its default value.
        /// </summary>
        public void ResetHeaderFont()
        {
            // Reset writes the field directly, so no repaint is requested here.
            hdrFont = new Font("Arial", 12, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Determines the forecolor for the GroupBar header.
        /// </summary>
        [Category("Stacked Mode")]
        [Localizable(true)]
        [Description("Determines the forecolor for the GroupBar header.")]
        public Color HeaderForeColor
        {
            get { return hdrForeColor; }
            // prev_hdrForeColor receives the same value, so it tracks the last color set through
            // this property. OnStyleChanged's Office2007 and Office2010 branches write
            // hdrForeColor directly and leave prev_hdrForeColor unchanged.
            set
            {
                if (hdrForeColor == value)
                    return;
                hdrForeColor = value;
                prev_hdrForeColor = value;
                Rectangle r = GetBoundedRectangle();
                Invalidate(new Rectangle(r.Left, r.Top, r.Width, GetGroupBarHeaderHeight()));
            }
        }

        /// <summary>
        /// Determines if the HeaderForeColor property needs to be persisted.
        /// </summary>
        /// <returns>True if the HeaderForeColor property value should be persisted, false if default</returns>
        protected bool ShouldSerializeHeaderForeColor()
        {
            // The default is White. ResetHeaderForeColor writes the field directly, bypassing
            // prev_hdrForeColor and the header-strip invalidate.
            return (hdrForeColor != Color.White);
        }

        /// <summary>
        /// Resets the HeaderForeColor to its default value.
        /// </summary>
        public void ResetHeaderForeColor()
        {
            hdrForeColor = Color.White;
        }

        /// <summary>
        /// Determines the background color for the GroupBar header.
        /// </summary>
        [Category("Stacked Mode")]
        [Localizable(true)]
        [Description("Determines the background color for the GroupBar header.")]
        public Color HeaderBackColor
        {
            get { return hdrBackColor; }
            // Same pattern as HeaderForeColor: prev_hdrBackColor mirrors each value set here, and
            // only the header strip is repainted.
            set
            {
                if (hdrBackColor == value)
                    return;

                hdrBackColor = value;
                prev_hdrBackColor = value;
                Rectangle r = GetBoundedRectangle();
                Invalidate(new Rectangle(r.Left, r.Top, r.Width, GetGroupBarHeaderHeight()));
            }
        }

        /// <summary>
        /// Determines if the HeaderBackColor property needs to be persisted.
        /// </summary>
        /// <returns>True if the HeaderBackColor property value should be persisted, false if default</returns>
        protected bool ShouldSerializeHeaderBackColor()
        {
            // The default compared against is the Metro header color under every style. Because
            // ResetHeaderBackColor uses #D4D4D4 outside Metro, a reset header color is still
            // persisted under those styles.
            return (hdrBackColor != ColorTranslator.FromHtml("#16A5DC"));
        }

        /// <summary>
        /// Resets the HeaderBackColor to its default value.
        /// </summary>
        public void ResetHeaderBackColor()
        {
            // The reset value is chosen by style and written to the field directly, so neither
            // prev_hdrBackColor nor the display is updated here.
            if (VisualStyle == VisualStyle.Metro)
                hdrBackColor = ColorTranslator.FromHtml("#16A5DC");
            else
                hdrBackColor = ColorTranslator.FromHtml("#D4D4D4");

        }

        /// <summary>
        /// Determines the height of the GroupBar navigation pane.
        /// </summary>
        [Category("Stacked Mode")]
        [DefaultValue(32)]
        [Localizable(true)]
        [Description("Determines the height of the GroupBar navigation pane.")]
        public int NavigationPaneHeight
        {
            get { return nNavigationPaneHeight; }
            // Raises isNavigationPaneHeightChanged and then runs the same layout, client-bounds
            // and repaint sequence as StackedMode.
            set
            {
                if (nNavigationPaneHeight == value)
                    return;

                nNavigationPaneHeight = value;
                isNavigationPaneHeightChanged = true;
                RecalculateGroupBarLayout();
                SetActiveClientBounds();
                Invalidate();
            }
        }


        /// <summary>
        /// Determines the width of the items in the GroupBar navigation pane.
        /// </summary>
        [Category("Stacked Mode")]
        [DefaultValue(22)]
        [Localizable(true)]
        [Description("Determines the width of the items in the GroupBar navigation pane.")]
        public int NavigationPaneButtonWidth
        {
            get { return nNavigationButtonWidth; }
            // Raises isNavigationButtonWidthChanged but only repaints. Unlike
            // NavigationPaneHeight, no layout recalculation or client-bounds update runs.
            set
            {
                if (nNavigationButtonWidth == value)
                    return;

                nNavigationButtonWidth = value;
                isNavigationButtonWidthChanged = true;
                Invalidate();
            }
        }


        /// <summary>
        /// Determines whether a border is drawn around the GroupBar's client window.
        /// </summary>
        [Category("Appearance")]        
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("Determines whether a border is drawn around the GroupBar's client window.")]
        public bool DrawClientBorder
        {
            get { return bDrawClientBorder; }
            // A border change reruns layout and client bounds rather than just repainting.
            set
            {
                if (bDrawClientBorder == value)
                    return;

                bDrawClientBorder = value;
                RecalculateGroupBarLayout();
                SetActiveClientBounds();
                Invalidate();
            }
        }


        /// <summary>
        /// Do not use. This is inherited from the base when this class is derived.
        /// The default implementation of the Background image for this class is to display nothing.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            // The background image is suppressed: the getter always returns null and the setter
            // discards any value, so nothing set here reaches the base implementation.
            get { return null; }
            set {}
        }

        /// <summary>
        /// Do not use. This is inherited from the base when this class is derived.
        /// The default implementation of the Background image for this class is to display nothing.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
        {
            // The image layout is likewise fixed at None, and assignments are ignored.
            get	{ return ImageLayout.None;	}		
            set	{}
        }

        /// <summary>
        /// Specifies the context menu provider for the GroupBar control.
        /// </summary>
        [Category("Behavior")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Specifies the context menu provider for the GroupBar control.")]
        public IContextMenuProvider ContextMenuProvider
        {
            get { return menuProvider; }
            // The provider is only stored; the setter triggers no other action.
            set
            {
                if (menuProvider == value)
                    return;
                menuProvider = value;				
            }
        }

        /// <summary>
        /// Gets / sets the tick interval of the GroupBar scroll timer. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
        public int ScrollTimerInterval
        {
            // There is no backing field: the interval is read from and written to tmrScrolling
            // directly, so it reflects any change made to the timer elsewhere.
            get { return tmrScrolling.Interval; }
            set
            {
                if (tmrScrolling.Interval == value)
                    return;

                tmrScrolling.Interval = value;
            }
        }

        /// <summary>
        /// Gets / sets value indicating if Chevron button on the Navigation Panel is shown in the Stacked GroupBar or not.
        /// </summary>
        [Category("Stacked Mode")]
        [DefaultValue(true)]
        [Localizable(true)]
        [Description("Gets / sets value indicating if Chevron button on the Navigation Panel is shown in the Stacked GroupBar or not.")]
        [Browsable(true)]
        public bool ShowChevron
        {
            get { return bShowChevron; }
            // Only stores the flag and repaints; no layout recalculation follows.
            set
            {
                if (bShowChevron == value)
                    return;

                bShowChevron = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets / sets value indicating to show the GroupBar Navigation Panel.
        /// Provides an alternative way to collapse the GroupBar.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Shows and Hides the GroupBar navigation pane.")]
        [Category("Stacked Mode")]
        public bool ShowNavigationPane
        {
            get { return showNavigationPane; }
            // Showing or hiding the pane only repaints; layout and client bounds are not
            // recalculated here.
            set
            {
                if (showNavigationPane == value)
                    return;

                showNavigationPane = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The GroupBar navigation pane popup RTL support.
        /// </summary>
        [Category("Stacked Mode")]
        [DefaultValue(false)]
        [Description("The GroupBar navigation pane popup RTL support.")]
        [Browsable(false)]
        public bool PopupRightToLeft
        {
            get { return bPopupRTL; }
            // Stores the flag and repaints.
            set
            {
                if (bPopupRTL == value)
                    return;

                bPopupRTL = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets / sets value indicating if selected item's image is shown in header in the Stacked GroupBar or not.
        /// </summary>
        [Category("Stacked Mode")]
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("Gets / sets value indicating if selected item's image is shown in header in the Stacked GroupBar or not.")]
        public bool ShowItemImageInHeader
        {
            get { return m_bShowImageInHeader; }
            set
            {
                if (m_bShowImageInHeader == value)
                    return;

                m_bShowImageInHeader = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets/sets the border color.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets/sets the color of the 2D border.")]
        public Color BorderColor
        {
            // Color.Empty in m_borderColor means no explicit color, and the getter then derives
            // one from the style. Office2003 uses Office2003Colors' dark drop-down color,
            // Office2007 and Office2010 use their current color tables, and anything else uses
            // ControlDark. For example, Office2010 with nothing set returns
            // m_office2010ColorTable.GroupBarBorderColor, while after BorderColor = Color.Red it
            // returns Red under any style.
            get
            {
                if (m_borderColor == Color.Empty)
                {
                    if (vStyle == VisualStyle.Office2003)
                        return Office2003Colors.CommandBarDropDownColorDark;
                    else if (vStyle == VisualStyle.Office2007)
                        return m_office2007ColorTable.GroupBarBorderColor;
                    else if (vStyle == VisualStyle.Office2010)
                        return m_office2010ColorTable.GroupBarBorderColor;
                    else
                        return SystemColors.ControlDark;
                }
                else
                    return m_borderColor;


            }
            set
            {
                if (m_borderColor == value)
                    return;

                m_borderColor = value;
                Invalidate();
            }

        }
        private bool ShouldSerializeBorderColor()
        {
            // Only an explicit color is persisted. OnStyleChanged assigns BorderColor in every
            // branch except Office2010, which makes the value explicit after a style change.
            return m_borderColor != Color.Empty;
        }
        private void ResetBorderColor()
        {
            // Reset goes through the setter with Color.Empty, so it restores the style-derived
            // color and repaints.
            BorderColor = Color.Empty;
        }

        [Browsable(false)]
        public Size BeforeTouchSize
        {
            // Passes straight through to CTRLSIZE with no change check or repaint.
            get { return this.CTRLSIZE; }
            set { this.CTRLSIZE = value; }
        }


        [DefaultValue(false)]
        public bool EnableTouchMode
        {
            get { return _touchMode; }
            // Turning touch mode on calls ApplyScaleToControl with 1.5, and turning it off calls
            // it with 1.0. Because of the early return, assigning the same value again does not
            // call ApplyScaleToControl a second time.
            set
            {
                if (_touchMode == value)
                    return;
                _touchMode = value;
                if (_touchMode)
                {
                    this.ApplyScaleToControl(1.5f);
                }
                else
                {
                    this.ApplyScaleToControl(1.0f);
                }
            }
        }

        private bool ShouldSerializeEnableTouchMode()
        {
            // Persisted only when true, since the default is false.
            return this.EnableTouchMode;
        }

        private void ResetEnableTouchMode()
        {
            this.EnableTouchMode = false;
        }
        #endregion
       
    }
}
