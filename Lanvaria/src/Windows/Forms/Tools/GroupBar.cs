/*
 * Implements the appearance, selection and painting side of a control that shows its items as
 * selectable groups, plus a collapsed navigation pane drawn as a strip of icon buttons next to a
 * drop-down chevron. Static setup loads the default collapse and expand bitmaps from embedded
 * resources once for the type. The public properties mostly store a field and then repaint or
 * re-run layout. The private painting helpers read the shared hover and press state
 * (eButtonsState, m_collapsedClientAreaState, ItemPopupOpened), the selection and highlight
 * indexes, and the colors in ThemeStyle. OnDrawNavigationPane paints the chevron background, then
 * calls OnDrawDropDownButton, then lays out and paints one button per entry of alNavPaneItems.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Reflection;
using System.Xml.Serialization;

using Lanvaria.Animations;
using Lanvaria.Drawing;
using Lanvaria.Windows.Forms;
using Lanvaria.Windows.Forms.Helper;
using Lanvaria.Windows.Forms.Tools.Design;

using Lanvaria.Utility.Logging;
using Lanvaria.Windows.Forms.Tools.Properties;

namespace Lanvaria.Windows.Forms.Tools
{
    #region Base GroupBar Class
    /// <summary>
    /// Displays a set of related controls as selectable groups or tabs.
    /// </summary>
    public partial class GroupBar : ScrollControl, Lanvaria.Windows.Forms.Tools.IIntegratedScrollContainer, IGroupBarDesignerInvoke, ISupportInitialize
    {
        #region Constructor
        /// <summary>
        /// Runs once, before the type is first used. The resolver is added to
        /// AppDomain.AssemblyResolve and removed again in the finally block, so it is no longer
        /// attached by the time InitResources runs.
        /// </summary>
        static GroupBar()
        {
            try
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(SharedBaseAssembly.AssemblyResolver);
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(SharedBaseAssembly.AssemblyResolver);
            }

            InitResources();
        }

        /// <summary>
        /// Builds the shared static resources: an empty ImageList for navigation-pane items and the
        /// two default button bitmaps, read from manifest resources whose names are s_resPath plus
        /// a file name. Because this runs inside the static constructor, a failure here, such as a
        /// missing resource stream, surfaces as a TypeInitializationException on the first use of
        /// GroupBar.
        /// </summary>
        private static void InitResources()
        {
            Assembly assembly = typeof(GroupBar).Assembly;
            s_ilNavPaneItems = new ImageList();
            s_defaultCollapseImage = new Bitmap(assembly.GetManifestResourceStream(s_resPath + ".CollapseButton.png"));
            s_defaultExpandImage = new Bitmap(assembly.GetManifestResourceStream(s_resPath + ".ExpandButton.png"));
        }
        #endregion

        #region Default Size
        /// <summary>
        /// Gets the default size of the control.
        /// </summary>
        /// <value></value>
        /// <returns>The default <see cref="T:System.Drawing.Size"/>, which is <see cref="P:System.Drawing.Size.Width"/>=220, <see cref="P:System.Drawing.Size.Height"/>=300.</returns>
        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                // The 220 x 300 logical size (the values stated in the doc comment) is passed
                // through DpiAware.LogicalToDeviceUnits and truncated to int, so the default size
                // follows the scaling that helper reports.
                return new Size((int)Lanvaria.Windows.Forms.DpiAware.LogicalToDeviceUnits(220), (int)Lanvaria.Windows.Forms.DpiAware.LogicalToDeviceUnits(300));
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Event fired when an item in the GroupBar control is selected.
        /// </summary>
        /// <event cref="GroupBar">
        /// Event fired when an item in the GroupBar control is selected.
        /// </event>
        [Description("Event fired when an item in the GroupBar control is selected.")]
        [Category("Behavior")]
        public event EventHandler GroupBarItemSelected;

        /// <summary>
        /// Event fired when an item in the GroupBar control is being selected.
        /// </summary>
        /// <event cref="GroupBar">
        /// Event fired when an item in the GroupBar control is being selected.
        /// </event>
        [Description("Event fired when an item in the GroupBar control is being selected.")]
        [Category("Behavior")]
        public event GroupBarItemSelectionChangingEventHandler GroupBarItemSelectionChanging;

        /// <summary>
        /// Event fired after an in-place rename operation.
        /// </summary>
        [Description("Event fired after an in-place rename operation.")]
        [Category("Behavior")]
        public event GroupItemRenamedEventHandler GroupBarItemRenamed;

        /// <summary>
        /// Event fired after a GroupBarItem has been added to the GroupBar control.
        /// </summary>
        /// <event cref="GroupBar">
        /// Event fired after a GroupBarItem has been added to the GroupBar control.
        /// </event>
        [Description("Event fired after a GroupBarItem has been added to the GroupBar control.")]
        [Browsable(false)]
        [Category("Behavior")]
        public event GroupBarItemEventHandler GroupBarItemAdded;

        /// <summary>
        /// Event fired after a GroupBarItem has been removed from the GroupBar control.
        /// </summary>
        /// <event cref="GroupBar">
        /// Event fired after a GroupBarItem has been removed from the GroupBar control.
        /// </event>
        [Description("Event fired after a GroupBarItem has been removed from the GroupBar control.")]
        [Browsable(false)]
        [Category("Behavior")]
        public event GroupBarItemEventHandler GroupBarItemRemoved;

        /// <summary>
        /// Event fired when the right mouse button is clicked over the control.
        /// </summary>
        [Description("Event fired when the right mouse button is clicked over the control.")]
        [Category("Behavior")]
        public event EventHandler ShowContextMenu;

        /// <summary>
        /// Event occurs when a GroupBarItem is about to be drawn.
        /// </summary>
        [Description("Event occurs when a GroupBarItem is about to be drawn.")]
        [Category("Appearance")]
        public event ProvideGroupBarItemBrushEventHandler ProvideGroupBarItemBrush;

        /// <summary>
        ///  Event fired when the GroupBar's navigation pane drop-down button is clicked.
        /// </summary>
        [Description("Event fired when the GroupBar's navigation pane drop-down button is clicked.")]
        [Category("Behavior")]
        public event NavigationPaneDropDownClickEventHandler NavigationPaneDropDownClick;

        /// <summary>
        /// Indicates the type of rendering done to icons.
        /// </summary>
        [Description("Indicates the type of rendering done to icons.")]
        [Category("Behavior")]
        [DefaultValue(Lanvaria.Windows.Forms.Tools.IconRenderingMode.AlphaBlended)]
        public Lanvaria.Windows.Forms.Tools.IconRenderingMode IconRenderingMode
        {
            get { return m_IconRenderingMode; }
            // Only the field is stored. There is no Invalidate, so a change shows up at the next
            // repaint that happens for some other reason.
            set { m_IconRenderingMode = value; }
        }

        /// <summary>
        /// Gets the collection of the visible GroupBarItems.
        /// </summary>
        [Browsable(false)]
        public GroupBar.VisibleGroupBarItemsCollection VisibleGroupBarItems
        {
            get
            {
                // The wrapper over activeItemsList is created on first access and cached in
                // m_visibleGroupBarItems. Every later call returns that same instance.
                if (m_visibleGroupBarItems == null)
                    m_visibleGroupBarItems = new GroupBar.VisibleGroupBarItemsCollection(activeItemsList);

                return m_visibleGroupBarItems;
            }
        }
        #endregion

        #region Collapsed Navigation Pane Rendering

        /// <summary>
        /// Paints the navigation pane in this order: the chevron background filled for its hover
        /// state, the chevron glyph, and then, only when the control is not collapsed, a background
        /// and an icon for each navigation item. The item slots sit in a row next to the chevron,
        /// or against the pane's right edge when there is no chevron. The row is walked left to
        /// right normally and right to left when mirrored.
        /// </summary>
        private void OnDrawNavigationPane(Graphics gph, Rectangle rcbounds)
        {
            // First draw the drop down button
            Rectangle rcdropdown = GetDropDownButtonRectangle();
            // When mirrored, CMirroredDrawer is handed the flag and provides the flipped bounds
            // and graphics used below. The slot positions computed later also depend on this flag.
            bool bIsMirrored = GetIsMirrored();

            if (ShowChevron)
            {
                using (CMirroredDrawer drawer = new CMirroredDrawer(gph, rcdropdown, bIsMirrored))
                {
                    Graphics g = drawer.VirtualGfx;
                    Rectangle rcfill = drawer.VirtualBounds;

                    // An empty drop-down rectangle gets no background fill, but the glyph call
                    // that follows is still made.
                    if (rcfill.Width > 0 && rcfill.Height > 0)
                    {
                        // Hot and pushed share the hover back color, so pressing the chevron looks
                        // the same as hovering over it.
                        if (eButtonsState == ButtonsState.DropDownButtonHot
                            || eButtonsState == ButtonsState.DropDownButtonPushed)
                        {
                            // When collapsed, the fill area is moved right by 2 logical units, up
                            // by 1, made 2 narrower and 2 taller. When expanded, it only gains 1
                            // unit of height. All offsets are scaled for DPI.
                            Rectangle rc = Collapsed ? new Rectangle(rcfill.Left + (int)DpiAware.LogicalToDeviceUnits(2), rcfill.Top - (int)DpiAware.LogicalToDeviceUnits(1), (rcfill.Width - (int)DpiAware.LogicalToDeviceUnits(2)), (rcfill.Height + (int)DpiAware.LogicalToDeviceUnits(2))) : new Rectangle(rcfill.Left, rcfill.Top, rcfill.Width, rcfill.Height + (int)DpiAware.LogicalToDeviceUnits(1));
                            SolidBrush br = new SolidBrush(ThemeStyle.StackedViewStyle.OptionButtonStyle.HoverBackColor);
                            gph.FillRectangle(br, rc);
                            br.Dispose();
                        }
                        else
                        {
                            // Same geometry as the hover case, but with the normal option-button
                            // back color. Here rcfill itself is overwritten instead of using a
                            // separate rectangle.
                            rcfill = Collapsed ? new Rectangle(rcfill.Left + (int)DpiAware.LogicalToDeviceUnits(2), rcfill.Top - (int)DpiAware.LogicalToDeviceUnits(1), (rcfill.Width - (int)DpiAware.LogicalToDeviceUnits(2)), (rcfill.Height + (int)DpiAware.LogicalToDeviceUnits(2))) : new Rectangle(rcfill.Left, rcfill.Top, rcfill.Width, rcfill.Height + (int)DpiAware.LogicalToDeviceUnits(1));
                            SolidBrush br = new SolidBrush(ThemeStyle.StackedViewStyle.OptionButtonStyle.BackColor);
                            gph.FillRectangle(br, rcfill);
                            br.Dispose();
                        }
                    }
                }
            }

            // The glyph is drawn after the background so it sits on top of it.
            // OnDrawDropDownButton returns at once when ShowChevron is false.
            OnDrawDropDownButton(gph, rcdropdown, bIsMirrored);
            Rectangle rcButton = rcdropdown;

            // We need to calculate the button width depending
            // on whether we want to show the "drop down" button.
            rcButton.Width = GetNavigationButtonWidth();

            // Mirrored layout starts at the far end of the row and walks leftwards. With a
            // 20-pixel chevron, 30-pixel buttons and 3 items, X moves 20 + 60 = 80 past the
            // chevron's X, and the items land at +80, +50 and +20.
            if (bIsMirrored)
            {
                int nExtend = (ShowChevron ? rcdropdown.Width : 0);
                rcButton.X += nExtend + (GetNavigationButtonWidth() * (alNavPaneItems.Count - 1));
            }
            else
            {
                // In the normal layout the row ends at the chevron's left edge, or at the pane's
                // right edge when no chevron is shown. With a bound of 200, a 30-pixel width and 3
                // items, X becomes 110, and the slots are at 110, 140 and 170, ending flush at
                // 200.
                int rclBound = ShowChevron
                               ? rcButton.X
                               : rcbounds.Right;

                rcButton.X = rclBound - (GetNavigationButtonWidth() * alNavPaneItems.Count);
            }

            // A collapsed pane shows only the chevron. The slot geometry above is computed but no
            // item is drawn.
            if (Collapsed)
            {
                return;
            }

            foreach (GroupBarItem groupBarItem in alNavPaneItems)
            {
                // An item is drawn only if it has an image suited to its mode: NavigationPaneImage
                // or Image in large-image mode, and NavigationPaneIcon or Icon otherwise. Items
                // without one still advance rcButton at the bottom of the loop, so their slot
                // stays blank.
                if ((groupBarItem.LargeImageMode &&
                    (groupBarItem.NavigationPaneImage != null
                    || groupBarItem.Image != null))
                    || (!groupBarItem.LargeImageMode &&
                    (groupBarItem.NavigationPaneIcon != null
                    || groupBarItem.Icon != null)))
                {
                    // The item's position in activeItemsList is compared directly with
                    // nSelectedItem and nHighlightItem, so those fields are treated here as
                    // positions in that list.
                    int nIndex = activeItemsList.IndexOf(groupBarItem);
                    Rectangle iconBounds = GetGroupBarItemBounds(nIndex);

                    // Background priority: disabled items always get DisabledBackColor. Among
                    // enabled items, the selected one beats the hovered one, and hover only counts
                    // while bHighlight is set. Everything else gets the plain BackColor.
                    if (groupBarItem.Enabled)
                    {
                        if (nIndex == nSelectedItem)
                        {
                            using (CMirroredDrawer drawer = new CMirroredDrawer(gph, iconBounds, bIsMirrored))
                            {
                                SolidBrush br = new SolidBrush(ThemeStyle.StackedViewStyle.CollapsedItemStyle.SelectedBackColor);
                                gph.FillRectangle(br, drawer.VirtualBounds);

                                // An outline is added only when the theme gives the collapsed item
                                // style a positive border thickness. The same test is repeated in
                                // each state branch below.
                                if (ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderThickness > 0)
                                {
                                    gph.DrawRectangle(new Pen(ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderColor, ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderThickness), drawer.VirtualBounds);
                                }

                                br.Dispose();
                            }
                        }
                        else if (bHighlight && nIndex == nHighlightItem)
                        {
                            using (CMirroredDrawer drawer = new CMirroredDrawer(gph, iconBounds, bIsMirrored))
                            {
                                SolidBrush br = new SolidBrush(ThemeStyle.StackedViewStyle.CollapsedItemStyle.HoverBackColor);
                                gph.FillRectangle(br, drawer.VirtualBounds);

                                if (ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderThickness > 0)
                                {
                                    gph.DrawRectangle(new Pen(ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderColor, ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderThickness), drawer.VirtualBounds);
                                }

                                br.Dispose();
                            }
                        }
                        else
                        {
                            using (CMirroredDrawer drawer = new CMirroredDrawer(gph, iconBounds, bIsMirrored))
                            {
                                SolidBrush br = new SolidBrush(ThemeStyle.StackedViewStyle.CollapsedItemStyle.BackColor);
                                gph.FillRectangle(br, drawer.VirtualBounds);

                                if (ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderThickness > 0)
                                {
                                    gph.DrawRectangle(new Pen(ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderColor, ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderThickness), drawer.VirtualBounds);
                                }

                                br.Dispose();
                            }
                        }
                    }
                    else
                    {
                        using (CMirroredDrawer drawer = new CMirroredDrawer(gph, iconBounds, bIsMirrored))
                        {
                            SolidBrush br = new SolidBrush(ThemeStyle.StackedViewStyle.CollapsedItemStyle.DisabledBackColor);
                            gph.FillRectangle(br, drawer.VirtualBounds);

                            if (ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderThickness > 0)
                            {
                                gph.DrawRectangle(new Pen(ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderColor, ThemeStyle.StackedViewStyle.CollapsedItemStyle.BorderThickness), drawer.VirtualBounds);
                            }

                            br.Dispose();
                        }
                    }

                    // The background uses the bounds from GetGroupBarItemBounds, while the icon is
                    // placed in the running rcButton slot computed above.
                    DrawNevigationItemIcon(gph, groupBarItem, rcButton);
                }

                // Steps one slot in the walking direction: left when mirrored, right otherwise.
                rcButton.X = rcButton.X + (bIsMirrored
                    ? -GetNavigationButtonWidth()
                    : GetNavigationButtonWidth());
            }
        }

        /// <summary>
        /// Draws the chevron as a character from the first icon-font family, not as a bitmap. It
        /// does nothing when ShowChevron is false.
        /// </summary>
        private void OnDrawDropDownButton(Graphics gph, Rectangle rcbutton, bool bIsMirrored)
        {
            if (!ShowChevron)
                return;

            // The size is passed to the Font constructor without a unit, so it is read in points.
            // The constant is also reused to position the glyph.
            const int iChevronFontSize = 11;

            // Hot and pushed both use the hover fore color; any other state uses the normal fore
            // color.
            SolidBrush brush = (eButtonsState == ButtonsState.DropDownButtonPushed
                                 || eButtonsState == ButtonsState.DropDownButtonHot ? new SolidBrush(ThemeStyle.StackedViewStyle.OptionButtonStyle.HoverForeColor) : new SolidBrush(ThemeStyle.StackedViewStyle.OptionButtonStyle.ForeColor));

            Font ChevronFont = new Font(IconFontHelper.FontFamilies[0], iChevronFontSize,
                            FontStyle.Regular);

            using (CMirroredDrawer drawer = new CMirroredDrawer(gph, rcbutton, bIsMirrored))
            {
                Graphics g = drawer.VirtualGfx;
                Rectangle rect = drawer.VirtualBounds;
                Point point = Point.Empty;

                var dpi = DpiAware.GetCurrentDpi();

                if (dpi > 96)
                {
                    // The glyph origin is the rectangle's left edge plus the scaled half size (11
                    // / 2 is 5 in integer division) plus 2 unscaled pixels, and its top edge plus
                    // the scaled size. If the helper returned 5 and 11 unchanged, a rectangle at
                    // (100, 4) would give the point (107, 15).
                    point = new Point(rect.Left + (int)DpiAware.LogicalToDeviceUnits((iChevronFontSize / 2)) + 2, rect.Top + (int)DpiAware.LogicalToDeviceUnits(iChevronFontSize));
                    gph.DrawString(IconFontHelper.GetFontAsString(IconFontHelper.IconFont.Chevron), ChevronFont,
                        brush, new PointF((float)point.X, (float)point.Y));
                }
                else
                {
                    point = new Point(rect.Left + (int)DpiAware.LogicalToDeviceUnits((iChevronFontSize / 2)) + 2, rect.Top + (int)DpiAware.LogicalToDeviceUnits(iChevronFontSize));
                    gph.DrawString(IconFontHelper.GetFontAsString(IconFontHelper.IconFont.Chevron), ChevronFont,
                         brush, new PointF((float)point.X, (float)point.Y));
                }

            }
        }

        /// <summary>
        /// Fills the client area of the collapsed control. An open item popup forces the selected
        /// color. Otherwise the color comes from m_collapsedClientAreaState, and any state other
        /// than None, hot or pushed leaves the area unpainted.
        /// </summary>
        private void OnDrawCollapsedClientAreaBackground(Graphics gph)
        {
            Color clrBack;
            if (ItemPopupOpened)
                clrBack = ThemeStyle.CollapsedViewStyle.SelectedBackColor;
            else
            {
                switch (m_collapsedClientAreaState)
                {
                    case ButtonsState.None:
                        clrBack = ThemeStyle.CollapsedViewStyle.BackColor;
                        break;
                    case ButtonsState.DropDownButtonHot:
                        clrBack = ThemeStyle.CollapsedViewStyle.HoverBackColor;
                        break;
                    case ButtonsState.DropDownButtonPushed:
                        clrBack = ThemeStyle.CollapsedViewStyle.SelectedBackColor;
                        break;
                    default:
                        return;
                }
            }

            using (Brush brsh = new SolidBrush(clrBack))
            {
                Pen pen = new Pen(ThemeStyle.CollapsedViewStyle.BorderColor, 1f);
                gph.FillRectangle(brsh, rcClient);
                // The outline rectangle is moved down one pixel and shrunk by one in each
                // dimension relative to rcClient. This matters because GDI+ DrawRectangle covers
                // width + 1 by height + 1 pixels.
                gph.DrawRectangle(pen, new Rectangle(rcClient.X, rcClient.Y + 1, rcClient.Width - 1, rcClient.Height - 1));
                pen.Dispose();

            }
        }

        /// <summary>
        /// Draws the collapse glyph while expanded and the expand glyph while collapsed. A theme
        /// image is drawn as is unless its Tag reads "ImageFromXml", in which case an icon-font
        /// glyph is drawn in its place. When the style override does not apply and the theme image
        /// is not tagged, the built-in _CollapseImage or _ExpandImage is used.
        /// </summary>
        private void OnDrawCollapseExpandButton(Graphics gph, Rectangle bounds)
        {
            const int iChevronFontSize = 9;
            // The collapse glyph is shifted left by the scaled offset of 3. The expand glyph is
            // instead shifted left by half of the scaled font size of 9.
            const int offset = 3;
            if (!Collapsed)
            {
                // Entered only when style overriding is allowed and the theme supplies a collapse
                // image. An untagged image is drawn stretched to the bounds; a tagged one is
                // replaced by the PreviousTab glyph.
                if ((CanOverrideStyle) && (ThemeStyle.StackedViewStyle.CollapseButtonStyle.CollapseImage != null))
                {
                    if ((ThemeStyle.StackedViewStyle.CollapseButtonStyle.CollapseImage.Tag) == null || (ThemeStyle.StackedViewStyle.CollapseButtonStyle.CollapseImage.Tag.ToString() != "ImageFromXml"))
                        gph.DrawImage(ThemeStyle.StackedViewStyle.CollapseButtonStyle.CollapseImage, bounds);
                    else
                    {
                        Font ChevronFont = new Font(IconFontHelper.FontFamilies[0], iChevronFontSize,
                            FontStyle.Regular);
                        using (SolidBrush brush = new SolidBrush(ThemeStyle.StackedViewStyle.CollapseButtonStyle.GetCollapseButtonForeColor(this)))
                        {
                            gph.DrawString(IconFontHelper.GetFontAsString(IconFontHelper.IconFont.PreviousTab), ChevronFont,
                            brush, new PointF((float)bounds.X - DpiAware.LogicalToDeviceUnits(offset), (float)bounds.Y)); ;
                        }
                    }
                }
                else
                {
                    // Without style overriding, a theme image still switches the button to the
                    // glyph if it carries the "ImageFromXml" tag. Any other case falls back to the
                    // built-in collapse bitmap.
                    if (ThemeStyle.StackedViewStyle.CollapseButtonStyle.CollapseImage != null && (ThemeStyle.StackedViewStyle.CollapseButtonStyle.CollapseImage.Tag) != null && ThemeStyle.StackedViewStyle.CollapseButtonStyle.CollapseImage.Tag.ToString() == "ImageFromXml")
                    {
                        Font ChevronFont = new Font(IconFontHelper.FontFamilies[0], iChevronFontSize,
                            FontStyle.Regular);
                        using (SolidBrush brush = new SolidBrush(ThemeStyle.StackedViewStyle.CollapseButtonStyle.GetCollapseButtonForeColor(this)))
                        {
                            gph.DrawString(IconFontHelper.GetFontAsString(IconFontHelper.IconFont.PreviousTab), ChevronFont,
                            brush, new PointF((float)bounds.X - DpiAware.LogicalToDeviceUnits(offset), (float)bounds.Y));
                        }
                    }
                    else
                        gph.DrawImage(_CollapseImage, bounds);
                }
            }
            else
            {
                // In the collapsed branch, the CollapseImage check decides whether the themed path
                // is taken, and ExpandImage is what is then drawn or replaced by the NextTab
                // glyph.
                if ((CanOverrideStyle) && (ThemeStyle.StackedViewStyle.CollapseButtonStyle.CollapseImage != null))
                {
                    if ((ThemeStyle.StackedViewStyle.CollapseButtonStyle.ExpandImage.Tag) == null || (ThemeStyle.StackedViewStyle.CollapseButtonStyle.ExpandImage.Tag.ToString() != "ImageFromXml"))
                        gph.DrawImage(ThemeStyle.StackedViewStyle.CollapseButtonStyle.ExpandImage, bounds);
                    else
                    {
                        Font ChevronFont = new Font(IconFontHelper.FontFamilies[0], iChevronFontSize,
                            FontStyle.Regular);
                        using (SolidBrush brush = new SolidBrush(ThemeStyle.StackedViewStyle.CollapseButtonStyle.GetCollapseButtonForeColor(this)))
                        {
                            gph.DrawString(IconFontHelper.GetFontAsString(IconFontHelper.IconFont.NextTab), ChevronFont,
                            brush, new PointF((float)bounds.X - (DpiAware.LogicalToDeviceUnits(iChevronFontSize)) / 2, (float)bounds.Y));
                        }
                    }
                }
                else if (ThemeStyle.StackedViewStyle.CollapseButtonStyle.ExpandImage != null && (ThemeStyle.StackedViewStyle.CollapseButtonStyle.ExpandImage.Tag) != null && ThemeStyle.StackedViewStyle.CollapseButtonStyle.ExpandImage.Tag.ToString() == "ImageFromXml")
                {
                    Font ChevronFont = new Font(IconFontHelper.FontFamilies[0], iChevronFontSize,
                        FontStyle.Regular);
                    using (SolidBrush brush = new SolidBrush(ThemeStyle.StackedViewStyle.CollapseButtonStyle.GetCollapseButtonForeColor(this)))
                    {
                        gph.DrawString(IconFontHelper.GetFontAsString(IconFontHelper.IconFont.NextTab), ChevronFont,
                        brush, new PointF((float)bounds.X - (DpiAware.LogicalToDeviceUnits(iChevronFontSize)) / 2, (float)bounds.Y));
                    }
                }
                else
                    gph.DrawImage(_ExpandImage, bounds);
            }
        }

        /// <summary>
        /// Owner-draw handler for the tooltip. It repaints the tip with the theme's tooltip colors
        /// and font, insets the text by 2 pixels, and adds a border only when the theme's tooltip
        /// border thickness is positive.
        /// </summary>
        private void ThemeToolTip(object sender, DrawToolTipEventArgs e)
        {
            // The incoming args are swapped for new ones that keep the original Graphics, bounds,
            // text and font but carry the theme back and fore colors. This is what makes
            // DrawBackground use the themed back color.
            e = new DrawToolTipEventArgs(e.Graphics, this, this, e.Bounds, e.ToolTipText, ThemeStyle.ToolTipStyle.BackColor, ThemeStyle.ToolTipStyle.ForeColor, e.Font);
            e.DrawBackground();
            e.Graphics.DrawString(e.ToolTipText, ThemeStyle.ToolTipStyle.Font, new SolidBrush(ThemeStyle.ToolTipStyle.ForeColor), e.Bounds.X + 2, e.Bounds.Y + 2);
            if (ThemeStyle.ToolTipStyle.BorderThickness > 0)
                e.Graphics.DrawRectangle(new Pen(ThemeStyle.ToolTipStyle.BorderColor), new Rectangle(0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1));
        }

        /// <summary>
        /// Draws CollapsedText rotated inside the collapsed client area. The color is chosen by the
        /// same rules as OnDrawCollapsedClientAreaBackground, using the fore-color counterparts,
        /// and the unhandled states draw nothing.
        /// </summary>
        private void OnDrawnavigationPaneText(Graphics gph, bool bIsMirrored)
        {
            Color clrBack;
            if (ItemPopupOpened)
                clrBack = ThemeStyle.CollapsedViewStyle.SelectedForeColor;
            else
            {
                switch (m_collapsedClientAreaState)
                {
                    case ButtonsState.None:
                        clrBack = ThemeStyle.CollapsedViewStyle.ForeColor;
                        break;
                    case ButtonsState.DropDownButtonHot:
                        clrBack = ThemeStyle.CollapsedViewStyle.HoverForeColor;
                        break;
                    case ButtonsState.DropDownButtonPushed:
                        clrBack = ThemeStyle.CollapsedViewStyle.SelectedForeColor;
                        break;
                    default:
                        return;
                }
            }

            using (Brush brsh = new SolidBrush(clrBack))
            {
                int rotate;

                // The mirroring and PopupRightToLeft flags cancel each other out. If exactly one
                // of them is true the rotation is 0; if both or neither are true it is 180.
                if (bIsMirrored)
                {
                    rotate = PopupRightToLeft ? 180 : 0;
                }
                else
                {
                    rotate = PopupRightToLeft ? 0 : 180;
                }

                // The anti-alias hint is set on the shared Graphics and is not restored, so
                // anything drawn afterwards with this Graphics inherits it.
                gph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                Lanvaria.Drawing.RotatePaint.DrawRotatedString(gph,
                    CollapsedText,
                    ThemeStyle.CollapsedViewStyle.Font,
                    brsh,
                    rcClient,
                    CollapsedTextSF, rotate);
            }
        }

        /// <summary>
        /// Fills the whole client rectangle with the theme back color, underneath everything else
        /// that is drawn.
        /// </summary>
        private void OnDrawBackground(Graphics g)
        {
            g.FillRectangle(new SolidBrush(ThemeStyle.BackColor), ClientRectangle);
        }

        private void OnDrawBorder(Graphics g)
        {
            // The border is drawn only when the theme's thickness is positive. A thickness of zero
            // leaves the edge unpainted.
            if (ThemeStyle.BorderThickness > 0)
                g.DrawRectangle(new Pen(ThemeStyle.BorderColor, ThemeStyle.BorderThickness), ClientRectangle);
        }

        #endregion

        #region CommonGroupBar

        /// <summary>
        /// The GroupBarItems present in the control.
        /// </summary>
        [Description("The GroupBarItems present in the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("GroupBarItems")]
        public GroupBar.GroupBarItemCollection GroupBarItems
        {
            // Returns the live collection, not a copy. The Content serialization attribute makes
            // the designer write out its items instead of the property itself.
            get { return (cllnGroupBarItems); }
        }

        /// <summary>
        /// Specifies the horizontal alignment of the GroupBarItem text.
        /// </summary>
        [Description("Specifies the horizontal alignment of the GroupBarItem text.")]
        [DefaultValue(TextAlignment.Center)]
        [Category("Appearance")]
        [Localizable(true)]
        public TextAlignment TextAlign
        {
            get { return (nAlignment); }
            set
            {
                // Assigning the current value returns early, so no repaint is triggered.
                if (nAlignment == value)
                    return;

                nAlignment = value;
                this.Invalidate();
            }
        }
        #endregion
        #region Protected Members

        /// <summary>
        /// Indicates whether applying the default forecolor as per the visual style.
        /// </summary>
        [Category("Behavior")]
        [Description("Indicates whether applying the default forecolor as per the visual style.")]
        [DefaultValue(true)]
        public bool ApplyDefaultVisualStyleColor
        {
            get { return this.applyDefaultVisualStyleColor; }
            set
            {
                if (applyDefaultVisualStyleColor == value)
                {
                    return;
                }
                // Only the field is stored. This setter neither invalidates nor re-runs the style
                // code.
                applyDefaultVisualStyleColor = value;
            }
        }

        /// <summary>
        /// Indicates whether moving the cursor over a GroupBarItem will highlight it.
        /// </summary>
        [Category("Behavior")]
        [Description("Indicates whether moving the cursor over a GroupBarItem will highlight it.")]
        [DefaultValue(true)]
        public bool BarHighlight
        {
            get { return (bBarHighlight); }
            // The painting code in this class tests bHighlight, a separate field, so this setter
            // alone does not decide whether hover highlighting is drawn there.
            set { bBarHighlight = value; }
        }

        /// <summary>
        /// Indicates whether animated selection is enabled.
        /// </summary>
        [Description("Indicates whether animated selection is enabled.")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool AnimatedSelection
        {
            get { return (bAnimation); }
            set
            {
                // Animation cannot be switched on while bStackedMode is true; that assignment is
                // silently ignored. Switching it off is always accepted.
                if (bAnimation == value || (value && bStackedMode == true))
                    return;

                bAnimation = value;
            }
        }

        /// <summary>
        /// The 0-based index of the current selected GroupBarItem.
        /// </summary>
        [Description("The 0-based index of the current selected GroupBarItem.")]
        [DefaultValue(-1)]
        [Category("Behavior")]
        public int SelectedItem
        {
            get
            {
                // With IndexOnVisibleItems the stored index is returned unchanged; otherwise it is
                // mapped through GetItemIndex.
                if (IndexOnVisibleItems)
                    return (nSelectedItem);
                else
                    return (GetItemIndex(nSelectedItem));
            }
            set
            {
                // Indexes for which GroupExists fails are ignored without an error. If the current
                // selection is 2, setting 4 calls SelectItem(4, 2), while setting 2 again calls
                // SelectItem(2, -1).
                if (!GroupExists(value))
                    return;

                this.SelectItem(value, ((nSelectedItem != value) ? nSelectedItem : -1));
            }
        }

        /// <summary>
        /// The 0-based index of the GroupBarItem being highlighted.
        /// </summary>
        /// 
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HighlightItem
        {
            // Read-only; the index is maintained internally as the cursor moves over items.
            get { return (nHighlightItem); }
        }

        /// <summary>
        /// Returns the index of the GroupBarItem that triggered the ShowContextMenu event.
        /// </summary>
        /// 
        [Browsable(false)]
        [Description("Returns the index of the GroupBarItem that triggered the ShowContextMenu event.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ContextMenuItem
        {
            // Read-only; it holds the index recorded for the item that raised ShowContextMenu.
            get { return (nContextMenuItem); }
        }

        /// <summary>
        /// Determines the height for the GroupBarItems.
        /// </summary>
        [Description("Determines the height for the GroupBarItems.")]
        [DefaultValue(22)]
        [Localizable(true)]
        [Category("Behavior")]
        public int GroupBarItemHeight
        {
            get { return (nItemHeight); }
            set
            {
                if (nItemHeight == value)
                    return;

                // The flag is raised first, then the size is shrunk by one pixel and grown back.
                // This forces resize handling to run with the new height while ending at the
                // original size, for example 220x300 becoming 219x299 and then 220x300 again.
                nItemHeight = value;
                this.isGroupBarItemHeightChanged = true;
                this.Size = new Size(this.Width - 1, this.Height - 1);
                this.Size = new Size(this.Width + 1, this.Height + 1);
            }
        }

        /// <summary>
        /// Indicates whether the GroupBar should provide the scroll buttons for the client controls.
        /// </summary>
        [Description("Indicates whether the GroupBar should provide the scroll buttons for the client controls.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool IntegratedScrolling
        {
            get { return (bIntegratedScrolling); }
            set
            {
                if (bIntegratedScrolling == value)
                    return;

                // Enabling integrated scrolling is refused in stacked mode. When it is accepted,
                // the text alignment field is forced to Left. Disabling it leaves the alignment as
                // it is.
                if (value)
                {
                    if (bStackedMode)
                        return;

                    nAlignment = TextAlignment.Left;
                }

                bIntegratedScrolling = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The border style of the control.
        /// </summary>
        [Description("The border style of the control.")]
        [DefaultValue(System.Windows.Forms.BorderStyle.Fixed3D)]
        [Category("Appearance")]
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get { return (bdrStyle); }
            set
            {
                if (bdrStyle == value)
                    return;

                // The value is validated only after the equality check. An undefined numeric value
                // cast to BorderStyle throws InvalidEnumArgumentException before any state
                // changes.
                if (!Enum.IsDefined(typeof(System.Windows.Forms.BorderStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(System.Windows.Forms.BorderStyle));

                this.bdrStyle = value;
                // Layout is recalculated before the active client bounds are set, so those bounds
                // are derived from the new border geometry. The repaint comes last.
                this.RecalculateGroupBarLayout();
                this.SetActiveClientBounds();
                this.Invalidate();
            }
        }
        #endregion
        #region themed-Drawing
        /// <summary>
        /// Specifies whether XP Themes (visual styles) should be used for drawing the control.
        /// </summary>
        [Category("Appearance")]
        [Description("Specifies whether XP Themes (visual styles) should be used for drawing the control.")]
        [DefaultValue(false)]
        public bool ThemesEnabled
        {
            get
            {
                return (bThemesEnabled);
            }
            set
            {
                if (bThemesEnabled == value)
                    return;

                // Any toggle, on or off, first resets ForeColor, the header fore color and
                // BackColor to fixed defaults. Custom colors set earlier are therefore lost before
                // the flag is stored and OnStyleChanged runs.
                ForeColor = Color.Black;
                hdrForeColor = Color.Black;
                BackColor = SystemColors.Control;
                bThemesEnabled = value;
                OnStyleChanged();
                Invalidate(false);
            }
        }

        /// <summary>
        /// Returns a value indicating whether themed drawing is enabled for the control, and whether the OS is a WinXP Themed environment...
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool UseThemedDrawing
        {
            get
            {

                // Themed drawing needs both the property set and the application running themed
                // according to XPThemes.IsAppThemed. If either is false, this returns false.
                return (ThemesEnabled && XPThemes.IsAppThemed);
            }
        }

        /// <summary>
        /// Gets / sets a value indicating whether the control is displayed with a flat look.
        /// </summary>
        [Description("Gets / sets a value indicating whether the control is displayed with a flat look.")]
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool FlatLook
        {
            get
            {

                return bFlatLook;
            }
            set
            {
                // An unchanged value returns early. A real change only stores the flag and
                // repaints.
                if (bFlatLook == value)
                    return;

                bFlatLook = value;
                Invalidate();
            }
        }
        #endregion
        #region VisualStyle
        /// <summary>
        /// Gets or sets a value indicating the style used for drawing the control.
        /// </summary>
        [Category("Appearance")]
        [TypeConverter(typeof(Lanvaria.Windows.Forms.Design.DefaultVisualStyleEnumFilter))]
        [Description("Gets or sets a value indicating the style used for drawing the control.")]
        [DefaultValue(VisualStyle.OfficeXP)]
        public VisualStyle VisualStyle
        {
            get
            {
                return vStyle;
            }
            set
            {
                // The setter returns early only when both the enum value and ThemeName already
                // match it. Setting the same style after ThemeName has changed therefore reapplies
                // it.
                if (vStyle == value && this.ThemeName == value.ToString())
                {
                    return;
                }

                // This tests the outgoing style, before the new value is stored, to undo that
                // style's color changes. Leaving Metro restores a black ForeColor and the saved
                // header color. Leaving Office2007 or Office2010 resets ForeColor to black and the
                // font to a regular style.
                if (vStyle == VisualStyle.Metro)
                {
                    this.ForeColor = Color.Black;
                    this.HeaderForeColor = prev_hdrForeColor;
                }
                else if (vStyle == VisualStyle.Office2007 || vStyle == VisualStyle.Office2010)
                {
                    this.ForeColor = Color.Black;
                    this.Font = FontUtil.CreateFont(this.Font, FontStyle.Regular);
                }

                // The field and ThemeName are updated first. Then the scroller frames are
                // restyled, OnStyleChanged runs, and the tooltip style is applied last, in that
                // order.
                vStyle = value;
                this.ThemeName = value.ToString();

                this.ApplyScrollersFrameStyle();
                this.OnStyleChanged();

                this.ApplyToolTipStyle();
            }
        }
        #endregion
    }
    #endregion
}
