/*
 * Lays out, paints and handles the mouse for a bar of groups, each GroupBarItem owning a client
 * control that the bar shows in one client area. Changes to the item collection come in through
 * GroupBarItemCollection's hooks, which call OnItemInserted, OnItemRemoving and OnItemRemoved.
 * These, and resize, right-to-left, collapse and EndInit, run RecalculateGroupBarLayout, which
 * rebuilds activeItemsList and alNavPaneItems before computing rcClient and each header's bounds;
 * SetActiveClientBounds then puts the selected client into rcClient. Two layouts share the code: a
 * plain one where rows above and below the selected row frame its client, and a stacked one with
 * header, splitter, rows and navigation pane, which can collapse to a strip whose client opens in
 * a popup form. Mouse handlers keep hot and pressed rows and buttons in index and state fields
 * that the drawing methods read, and a timer repeats integrated scrolling while a scroll button
 * stays pressed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lanvaria.Drawing;
using Lanvaria.Windows.Forms.Edit.Interfaces;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms.Tools
{
  public partial class GroupBar : ScrollControl, IIntegratedScrollContainer, IGroupBarDesignerInvoke, ISupportInitialize
  {
    #region Static data
    /// <summary>
    /// The prefix of the embedded images: the collapse and expand buttons of each style.
    /// </summary>
    private static readonly string s_resPath = "Lanvaria.Windows.Forms.Tools.GroupBar";
    private static ImageList s_ilNavPaneItems;
    private static Image s_defaultCollapseImage;
    private static Image s_defaultExpandImage;
    private static string s_sDropDownToolTip;
    private static string s_sExpandButtonToolTip;
    private static string s_sMinimizeButtonToolTip;
    private static string s_sNavigationPaneTooltip;
    /// <summary>
    /// A constant, so it can serve as the DefaultValue attribute argument of CollapsedText.
    /// </summary>
    private const string c_sDefaultCollapsedText = "Navigation Pane";
    #endregion

    #region State data
    /// <summary>
    /// Returned by ThemeStyle; its ItemStyle, StackedViewStyle, border and tooltip settings drive
    /// the themed drawing paths.
    /// </summary>
    private GroupBarVisualStyle themeStyle;
    /// <summary>
    /// The items in display order, hidden ones included; RecalculateGroupBarLayout and
    /// SetActiveClientBounds return at once while it is null.
    /// </summary>
    private GroupBar.GroupBarItemCollection cllnGroupBarItems;
    private GroupBar.VisibleGroupBarItemsCollection m_visibleGroupBarItems;
    /// <summary>
    /// Chooses in DrawIcon between drawing a bitmap copy of the icon and Graphics.DrawIcon.
    /// </summary>
    private IconRenderingMode m_IconRenderingMode = IconRenderingMode.AlphaBlended;

    /// <summary>
    /// Switches every layout and hit-test method between the stacked layout and the plain row
    /// layout; alNavPaneItems is only filled while it is set, and Collapsed can only turn true
    /// while it is set.
    /// </summary>
    private bool bStackedMode;
    /// <summary>
    /// In the plain layout, puts scroll buttons into the selected row and the row after it, and
    /// makes the last group's client leave a bottom row free for its scroll-down button.
    /// </summary>
    private bool bIntegratedScrolling;
    private bool bDrawClientBorder;
    private bool bThemesEnabled;
    private bool bFlatLook;
    /// <summary>
    /// Flips the side the item popup opens on, relative to the control's own right-to-left setting.
    /// </summary>
    private bool bPopupRTL;
    private bool bCollapsed;
    /// <summary>
    /// Set between BeginInit and EndInit; OnResize skips layout meanwhile and EndInit lays out once
    /// at the end.
    /// </summary>
    private bool bInitializing;
    private bool bPopupAutoClose = true;
    private bool _touchMode;
    /// <summary>
    /// When set, DrawStackedGroupBar draws the selected item's image at the start of the header and
    /// moves the text past it.
    /// </summary>
    private bool m_bShowImageInHeader;
    private bool m_bAllowItemPopup;
    /// <summary>
    /// When set, the splitter is filled with splittercolor instead of the theme or header colour.
    /// </summary>
    private bool enableSplittercolorCustomization;

    /// <summary>
    /// True while the mouse is over the control, so the hovered row may be highlighted.
    /// </summary>
    private bool bHighlight;
    /// <summary>
    /// Set by RecalculateGroupBarLayout when the plain layout's rows are taller than the bounded
    /// area; stacked mode always leaves it false.
    /// </summary>
    private bool isScrollBarNeeded;
    private bool isGroupBarItemHeightChanged;
    private bool isGroupBarHeaderHeightChanged;
    private bool isCollapsedWidthChanged;
    private bool isNavigationPaneHeightChanged;
    private bool isNavigationButtonWidthChanged;
    private bool isBarItemBackColorChangedInternally;

    /// <summary>
    /// The row pressed by the left button, selected when the button is released over it.
    /// </summary>
    private int nPressedItem = -1;
    /// <summary>
    /// The width to go back to when the bar is expanded again.
    /// </summary>
    private int m_nExpandedWidth;
    /// <summary>
    /// The scroll button the timer repeats: -1 up, 1 down, 0 none.
    /// </summary>
    private int nScrollDirection;

    /// <summary>
    /// State of the navigation pane's chevron button: hot while hovered, pushed while the left
    /// button went down on it.
    /// </summary>
    private ButtonsState eButtonsState = ButtonsState.None;
    /// <summary>
    /// The collapsed strip acts as a button that opens or closes the item popup; this is its hot or
    /// pushed state.
    /// </summary>
    private ButtonsState m_collapsedClientAreaState = ButtonsState.None;
    /// <summary>
    /// State of the header's collapse button; DrawStackedGroupBar gives the button a background
    /// whenever this is not None.
    /// </summary>
    internal ButtonsState m_collapseButtonState = ButtonsState.None;

    private Office2007Theme m_office2007Theme = Office2007Theme.Blue;
    private Office2010Theme m_office2010Theme = Office2010Theme.Blue;
    private OfficeColorTable m_office2007ColorTable = Office2007Colors.GetColorTable(Office2007Theme.Blue);
    private OfficeColorTable m_office2010ColorTable = Office2010Colors.GetColorTable(Office2010Theme.Blue);
    private Lanvaria.Windows.Forms.Tools.Drawing.Themes.Office2016ThemeColors color =
      new Lanvaria.Windows.Forms.Tools.Drawing.Themes.Office2016ThemeColors(VisualStyle.Office2016Colorful);

    /// <summary>
    /// Repeats ScrollClient while a scroll button is held; its Enabled flag also tells
    /// DrawScrollThumb which button to draw pushed.
    /// </summary>
    private Timer tmrScrolling;
    private ToolTip compToolTip;
    /// <summary>
    /// The text last given to compToolTip; UpdateToolTip only calls SetToolTip when the text
    /// differs from it.
    /// </summary>
    private string m_sCurrentToolTip = string.Empty;
    /// <summary>
    /// On a right click it is shown only when it is a ContextMenuStrip holding at least one item.
    /// </summary>
    private IContextMenuProvider menuProvider;
    private ThemedControlDrawing tdButton;
    private ThemedControlDrawing tdScrollBar;
    private Font hdrFont;
    private Cursor gDefaultCursor;
    /// <summary>
    /// While its rename box is visible, any mouse press first ends the rename with
    /// EndRename(false).
    /// </summary>
    private RenameTextBox ctrlRename;
    /// <summary>
    /// Created on first read of ItemPopup and disposed in Dispose.
    /// </summary>
    private Form m_itemPopup;
    /// <summary>
    /// The item whose client the popup currently holds, or null.
    /// </summary>
    private GroupBarItem m_popupItem;
    private StringFormat m_collapsedTextSF;

    private int _gestureConfigSize;
    private int _gestureInfoSize;
    #endregion

    #region Scaling snapshots
    /// <summary>
    /// The size of the control before touch scaling.
    /// </summary>
    internal Size CTRLSIZE { get; set; }
    /// <summary>
    /// The logical size of the collapse button.
    /// </summary>
    internal Size CbuttonSIZE { get; set; }
    internal int GBIheight { get; set; }
    internal int GHeaderHeight { get; set; }
    internal int GBCWidth { get; set; }
    internal Font HeaderFONT { get; set; }
    #endregion

    #region Properties
    /// <summary>
    /// Gets the visual style of the control used by the visual-style based themes.
    /// </summary>
    [Category("Appearance")]
    [Description("Gets the visual style of the control.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public GroupBarVisualStyle ThemeStyle
    {
      get { return themeStyle; }
    }

    /// <summary>
    /// Gets / sets whether the stacked GroupBar is collapsed to a narrow strip.
    /// </summary>
    [Category("Stacked Mode")]
    [DefaultValue(false)]
    [Description("Gets / sets whether the stacked GroupBar is collapsed to a narrow strip.")]
    public bool Collapsed
    {
      get { return bCollapsed; }
      set
      {
        // Setting the same value does nothing, so the saved expanded width is never overwritten
        // with the collapsed width.
        if (bCollapsed == value)
          return;
        // Only a stacked bar has the header with the collapse button.
        if (value && !bStackedMode)
          return;

        // An open popup gives its client back first, so the client is inside the bar again before
        // the width and layout change.
        if (ItemPopupOpened)
          HidePopup(m_popupItem);

        bCollapsed = value;
        if (value)
        {
          // Example: a 220-pixel bar saves 220, takes GetCollapsedWidth() while collapsed and
          // returns to 220 when expanded.
          m_nExpandedWidth = Width;
          Width = GetCollapsedWidth();
        }
        else if (m_nExpandedWidth > 0)
        {
          // With no saved width (zero), expanding leaves Width as it is.
          Width = m_nExpandedWidth;
        }

        // The selected group stays selected; its client is only hidden while collapsed.
        m_collapseButtonState = ButtonsState.None;
        // Layout must be redone before SetActiveClientBounds, which reads rcClient and keeps the
        // selected client hidden while bCollapsed is set.
        RecalculateGroupBarLayout();
        SetActiveClientBounds();
        Invalidate();
      }
    }

    /// <summary>
    /// Gets / sets the width of the collapsed GroupBar.
    /// </summary>
    [Category("Stacked Mode")]
    [DefaultValue(32)]
    [Description("Gets / sets the width of the collapsed GroupBar.")]
    public int CollapsedWidth
    {
      get { return GetCollapsedWidth(); }
      set
      {
        if (value < c_nMinCollapsedWidth)
          value = c_nMinCollapsedWidth;
        // The first assignment always goes through, even with the current value, because it also
        // sets isCollapsedWidthChanged; later equal values return early.
        if (m_nCollapsedWidth == value && isCollapsedWidthChanged)
          return;

        m_nCollapsedWidth = value;
        isCollapsedWidthChanged = true;
        // An expanded bar keeps its width; Width only follows the new value here while the bar is
        // collapsed.
        if (bCollapsed)
          Width = value;
      }
    }

    /// <summary>
    /// Gets / sets the text drawn down the collapsed strip.
    /// </summary>
    [Category("Stacked Mode")]
    [Localizable(true)]
    [DefaultValue(c_sDefaultCollapsedText)]
    [Description("Gets / sets the text drawn down the collapsed strip.")]
    public string CollapsedText
    {
      get { return m_sCollapsedText; }
      set
      {
        // Only the collapsed strip shows this text, so an expanded bar is not repainted.
        if (m_sCollapsedText == value)
          return;
        m_sCollapsedText = value;
        if (bCollapsed)
          Invalidate();
      }
    }

    /// <summary>
    /// The format of the collapsed strip's text: vertical, centred.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StringFormat CollapsedTextSF
    {
      get
      {
        // Built lazily; assigning null makes the next read build this default format again.
        if (m_collapsedTextSF == null)
        {
          // DirectionVertical runs the caption down the strip, NoWrap keeps it on one line, and
          // EllipsisCharacter trims it when the strip is too short.
          m_collapsedTextSF = new StringFormat(StringFormatFlags.DirectionVertical | StringFormatFlags.NoWrap);
          m_collapsedTextSF.Alignment = StringAlignment.Near;
          m_collapsedTextSF.LineAlignment = StringAlignment.Center;
          m_collapsedTextSF.Trimming = StringTrimming.EllipsisCharacter;
        }
        return m_collapsedTextSF;
      }
      set { m_collapsedTextSF = value; }
    }

    /// <summary>
    /// The window that shows the selected group's client while the bar is collapsed.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Form ItemPopup
    {
      get
      {
        // The form is built once; PopupResizeMode, BackColor and ForeColor are read only here, so
        // later changes to them do not reach an existing popup.
        if (m_itemPopup == null)
        {
          m_itemPopup = new Form();
          m_itemPopup.FormBorderStyle = m_popupResizeMode == PopupResizeMode.None
            ? FormBorderStyle.FixedToolWindow : FormBorderStyle.SizableToolWindow;
          m_itemPopup.ControlBox = false;
          m_itemPopup.Text = string.Empty;
          m_itemPopup.ShowInTaskbar = false;
          // Manual start position makes the form honour the Location that ShowItemPopup sets.
          m_itemPopup.StartPosition = FormStartPosition.Manual;
          m_itemPopup.BackColor = BackColor;
          m_itemPopup.ForeColor = ForeColor;
          // Losing activation lets ItemPopup_Deactivate close the popup when PopupAutoClose is
          // set.
          m_itemPopup.Deactivate += new EventHandler(ItemPopup_Deactivate);
        }
        return m_itemPopup;
      }
    }

    /// <summary>
    /// True while the collapsed bar's item popup is shown.
    /// </summary>
    [Browsable(false)]
    public bool ItemPopupOpened
    {
      // Unlike ItemPopup, reading this never creates the popup form.
      get { return m_itemPopup != null && m_itemPopup.Visible; }
    }

    /// <summary>
    /// Gets / sets whether the item popup closes when another group is selected or it loses focus.
    /// </summary>
    [Category("Stacked Mode")]
    [DefaultValue(true)]
    [Description("Gets / sets whether the item popup closes when another group is selected or it loses focus.")]
    public bool PopupAutoClose
    {
      get { return bPopupAutoClose; }
      set { bPopupAutoClose = value; }
    }

    /// <summary>
    /// Gets / sets whether SelectedItem and the selection events count only the visible items.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(true)]
    [Description("Gets / sets whether SelectedItem and the selection events count only the visible items.")]
    public bool IndexOnVisibleItems
    {
      get { return indexOnVisibleItems; }
      set { indexOnVisibleItems = value; }
    }

    /// <summary>
    /// The selected GroupBarItem, or null.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GroupBarItem SelItem
    {
      // nSelectedItem indexes activeItemsList, the visible items, not GroupBarItems; GroupExists
      // is checked before the index is used.
      get { return GroupExists(nSelectedItem) ? activeItemsList[nSelectedItem] as GroupBarItem : null; }
    }

    internal Image _CollapseImage
    {
      get { return m_collapseImage; }
    }

    internal Image _ExpandImage
    {
      get { return m_expandImage; }
    }
    #endregion

    #region Items and layout
    /// <summary>
    /// Maps a position among the visible items to the item's index in GroupBarItems.
    /// </summary>
    protected int GetItemIndex(int nVisibleIndex)
    {
      if (!GroupExists(nVisibleIndex))
        return -1;
      // Example: items A, B, C with B hidden give activeItemsList A, C, so visible index 1 maps to
      // 2. In design mode hidden items are listed too, so both indices agree there.
      return cllnGroupBarItems.IndexOf(activeItemsList[nVisibleIndex] as GroupBarItem);
    }

    internal void OnItemInserted(GroupBarItem item)
    {
      item.groupBar = this;
      item.PropertyChanged += new PropertyChangedEventHandler(PropChangedHandler);
      // A client not already parented to the bar becomes a hidden child control;
      // SetActiveClientBounds later shows it if its group is selected.
      if (item.Client != null && (item.Client.Parent == null || !item.Client.Parent.Equals(this)))
      {
        item.Client.Visible = false;
        Controls.Add(item.Client);
      }

      // Layout runs before the selection check so that activeItemsList already holds the new item
      // when it is visible.
      RecalculateGroupBarLayout();
      // The first group added becomes the selected one.
      if (nSelectedItem < 0 && activeItemsList.Contains(item))
        nSelectedItem = activeItemsList.IndexOf(item);
      SetActiveClientBounds();
      Invalidate();
      // The added event fires last, after layout, selection and client placement are done.
      FireGroupBarItemAddedEvent(item);
    }

    internal void OnItemRemoving(GroupBarItem item)
    {
      // A popup holding this item's client is closed first, which also moves the client back into
      // the bar's Controls.
      if (ItemPopupOpened && m_popupItem == item)
        HidePopup(item);
      int nIndex = activeItemsList.IndexOf(item);
      // A hidden item is not in activeItemsList and leaves no visible index to adjust.
      if (nIndex < 0)
        return;
      bool bWasSelected = nIndex == nSelectedItem;
      NotifyGroupBarOfItemRemoval(item);
      // A selection moved to the group after the removed one slides up with it once the item
      // leaves the list.
      if (bWasSelected && nSelectedItem > nIndex)
        nSelectedItem--;
    }

    internal void OnItemRemoved(GroupBarItem item)
    {
      // Detaches the item so its later property changes no longer reach the bar.
      item.PropertyChanged -= new PropertyChangedEventHandler(PropChangedHandler);
      item.groupBar = null;
      // Only a client still parented to the bar is removed from Controls; one placed elsewhere
      // stays where it is.
      if (item.Client != null && item.Client.Parent == this)
        Controls.Remove(item.Client);

      RecalculateGroupBarLayout();
      // When the selection index is no longer valid, the first visible group becomes selected, or
      // none when no group is visible.
      if (!GroupExists(nSelectedItem))
        nSelectedItem = activeItemsList.Count > 0 ? 0 : -1;
      SetActiveClientBounds();
      Invalidate();
      FireGroupBarItemRemovedEvent(item);
    }

    internal void OnItemsCleared()
    {
      // After a clear no index may point into the emptied lists, so the selected, hot and
      // context-menu indices all go to -1 before layout rebuilds them.
      nSelectedItem = -1;
      nHighlightItem = -1;
      nContextMenuItem = -1;
      RecalculateGroupBarLayout();
      Invalidate();
    }

    /// <summary>
    /// Brings activeItemsList and alNavPaneItems up to date with the items and their Visible and
    /// InNavigationPane flags. The handlers that hide or remove an item have already moved
    /// nSelectedItem; an item that turns visible before the selection moves it one down.
    /// </summary>
    private void UpdateActiveItems()
    {
      ArrayList newList = new ArrayList();
      foreach (GroupBarItem item in cllnGroupBarItems)
      {
        // In design mode hidden items are listed as well.
        if (item.Visible || DesignMode)
          newList.Add(item);
      }

      // Example: active items A, C with C selected at 1; when B turns visible, newList is A, B, C,
      // and B at index 1 is new and not past the selection, so nSelectedItem becomes 2 and C stays
      // selected. Each step compares against the already raised index.
      for (int i = 0; i < newList.Count; i++)
      {
        if (!activeItemsList.Contains(newList[i]) && i <= nSelectedItem)
          nSelectedItem++;
      }

      activeItemsList.Clear();
      activeItemsList.AddRange(newList);
      // Clamps the selection when the list shrank; an empty list gives -1.
      if (nSelectedItem >= activeItemsList.Count)
        nSelectedItem = activeItemsList.Count - 1;

      alNavPaneItems.Clear();
      // Only the stacked layout has a navigation pane, so in the plain layout every visible item
      // is a row.
      if (bStackedMode)
      {
        foreach (GroupBarItem item in activeItemsList)
        {
          if (item.InNavigationPane)
            alNavPaneItems.Add(item);
        }
      }
    }

    /// <summary>
    /// Recomputes the client area and the bounds of every header.
    /// </summary>
    protected void RecalculateGroupBarLayout()
    {
      if (cllnGroupBarItems == null)
        return;

      UpdateActiveItems();

      int nGroups = activeItemsList.Count;
      // Example: 5 groups with 24-pixel rows need 120 pixels, more than a 100-pixel bounded area,
      // so the flag is set.
      isScrollBarNeeded = !bStackedMode
        && nGroups * GetGroupBarItemHeight() > GetBoundedRectangle().Height;

      // rcClient is computed first, then each visible item's Bounds is stored for the current
      // layout.
      rcClient = GetClientRect(nSelectedItem);
      for (int i = 0; i < nGroups; i++)
        (activeItemsList[i] as GroupBarItem).Bounds = GetGroupBarItemBounds(i);

      // Both scroll buttons start empty, so they stay empty in stacked mode, without integrated
      // scrolling or with no selection, and the hit tests in OnMouseDown miss them.
      rcScrollUp = Rectangle.Empty;
      rcScrollDown = Rectangle.Empty;
      if (bIntegratedScrolling && !bStackedMode && GroupExists(nSelectedItem))
      {
        // The scroll-up button sits at the trailing edge of the selected row; the scroll-down
        // button sits in the next row or, for the last group, in the bottom row that GetClientRect
        // leaves free.
        rcScrollUp = GetScrollThumbRect(GetGroupBarItemBounds(nSelectedItem));
        if (nSelectedItem + 1 < nGroups)
          rcScrollDown = GetScrollThumbRect(GetGroupBarItemBounds(nSelectedItem + 1));
        else
        {
          Rectangle crec = GetBoundedRectangle();
          rcScrollDown = new Rectangle(GetIsMirrored() ? crec.Left : crec.Right - nScrollThumbWidth,
            crec.Bottom - GetGroupBarItemHeight(), nScrollThumbWidth, GetGroupBarItemHeight());
        }
      }
    }

    /// <summary>
    /// The area the client of group nSel takes, given the current items and mode.
    /// </summary>
    private Rectangle GetClientRect(int nSel)
    {
      if (!GroupExists(nSel))
        return Rectangle.Empty;

      Rectangle crec = GetBoundedRectangle();
      int h = GetGroupBarItemHeight();

      if (bStackedMode)
      {
        // In stacked mode the client fills the space between the header and the splitter,
        // whichever group is selected.
        int nTop = crec.Top + GetGroupBarHeaderHeight();
        int nBottom = GetSplitterRect().Top;
        return new Rectangle(crec.Left, nTop, crec.Width, Math.Max(0, nBottom - nTop));
      }

      int nGroups = activeItemsList.Count;
      // Example: a 300-pixel area, 24-pixel rows, 5 groups and group 1 selected: the client starts
      // after two rows at 48 and ends three rows above the bottom at 228, 180 pixels high.
      int nClientTop = crec.Top + (nSel + 1) * h;
      int nClientBottom = crec.Bottom - (nGroups - nSel - 1) * h;
      // With integrated scrolling the last group keeps one row free at the bottom for the
      // scroll-down button.
      if (bIntegratedScrolling && nSel == nGroups - 1)
        nClientBottom -= h;
      // Math.Max keeps the height at zero when the rows need more than the area;
      // SetActiveClientBounds then leaves the client hidden.
      return new Rectangle(crec.Left, nClientTop, crec.Width, Math.Max(0, nClientBottom - nClientTop));
    }

    /// <summary>
    /// The header rectangle of the stacked bar.
    /// </summary>
    private Rectangle GetHeaderRect()
    {
      Rectangle crec = GetBoundedRectangle();
      return new Rectangle(crec.Left, crec.Top, crec.Width, GetGroupBarHeaderHeight());
    }

    /// <summary>
    /// The navigation pane of the stacked bar, at the bottom; empty when it is hidden.
    /// </summary>
    private Rectangle GetNavigationPaneRect()
    {
      Rectangle crec = GetBoundedRectangle();
      // A hidden pane becomes a zero-high rectangle on the bottom edge, so the splitter and rows
      // above it still have an anchor.
      if (!showNavigationPane)
        return new Rectangle(crec.Left, crec.Bottom, crec.Width, 0);
      int h = GetNavigationPaneHeight();
      return new Rectangle(crec.Left, crec.Bottom - h, crec.Width, h);
    }

    /// <summary>
    /// The number of stacked rows: the items that are not shown in the navigation pane.
    /// </summary>
    private int GetStackedRowCount()
    {
      return activeItemsList.Count - alNavPaneItems.Count;
    }

    /// <summary>
    /// The splitter between the stacked bar's client area and its rows.
    /// </summary>
    private Rectangle GetSplitterRect()
    {
      Rectangle nav = GetNavigationPaneRect();
      // Example: a pane top at 260, three stacked rows of 24 and a 6-pixel splitter put the
      // splitter from 182 to 188, and the first row starts at 188.
      int nTop = nav.Top - GetStackedRowCount() * GetGroupBarItemHeight() - nSplitterHeight;
      return new Rectangle(nav.Left, nTop, nav.Width, nSplitterHeight);
    }

    /// <summary>
    /// The collapse / expand button in the stacked bar's header.
    /// </summary>
    private Rectangle GetCollapseButtonRect()
    {
      Rectangle hdr = GetHeaderRect();
      int w = c_nCollapseButtonWidth;
      int h = c_nCollapseButtonHeight;
      // Centred vertically; a button taller than the header is pinned to its top.
      int y = hdr.Top + Math.Max(0, (hdr.Height - h) / 2);
      // On the narrow collapsed strip the button is centred across it; otherwise it sits at the
      // trailing edge, on the left when mirrored.
      if (bCollapsed)
        return new Rectangle(hdr.Left + Math.Max(0, (hdr.Width - w) / 2), y, w, h);
      int x = GetIsMirrored() ? hdr.Left + c_nCollapseButtonPadRight : hdr.Right - w - c_nCollapseButtonPadRight;
      return new Rectangle(x, y, w, h);
    }

    /// <summary>
    /// The chevron button at the end of the navigation pane.
    /// </summary>
    protected Rectangle GetDropDownButtonRectangle()
    {
      Rectangle nav = GetNavigationPaneRect();
      if (!bStackedMode || nav.Height <= 0)
        return Rectangle.Empty;
      // While collapsed the button is at most as wide as the pane.
      int w = bCollapsed ? Math.Min(nDropdownButtonWidth, nav.Width) : nDropdownButtonWidth;
      int x = GetIsMirrored() ? nav.Left : nav.Right - w;
      return new Rectangle(x, nav.Top, w, nav.Height);
    }

    /// <summary>
    /// True when the control lays out right to left.
    /// </summary>
    protected bool GetIsMirrored()
    {
      return RightToLeft == RightToLeft.Yes;
    }

    /// <summary>
    /// The bounds of a header (a row, or a button of the navigation pane).
    /// </summary>
    /// <param name="nIndex">the index among the visible items</param>
    public Rectangle GetGroupBarItemBounds(int nIndex)
    {
      if (!GroupExists(nIndex))
        return Rectangle.Empty;

      Rectangle crec = GetBoundedRectangle();
      int h = GetGroupBarItemHeight();
      GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;

      if (bStackedMode)
      {
        // Example, not mirrored, chevron at x 180, 30-pixel buttons and three pane items: they
        // take x 90, 120 and 150, filling leftwards from the chevron. Mirrored, the order is
        // reversed and they start after the chevron on the left.
        int nNavIndex = alNavPaneItems.IndexOf(item);
        if (nNavIndex >= 0)
        {
          // The same slots OnDrawNavigationPane draws the icons in.
          Rectangle rcdropdown = GetDropDownButtonRectangle();
          Rectangle nav = GetNavigationPaneRect();
          int w = GetNavigationButtonWidth();
          int nCount = alNavPaneItems.Count;
          int x;
          if (GetIsMirrored())
            x = nav.Left + (ShowChevron ? rcdropdown.Width : 0) + w * (nCount - 1 - nNavIndex);
          else
            x = (ShowChevron ? rcdropdown.X : nav.Right) - w * nCount + w * nNavIndex;
          return new Rectangle(x, nav.Top, w, nav.Height);
        }

        // A row's position counts only the earlier items that are rows, skipping those shown in
        // the navigation pane.
        int nRow = 0;
        for (int i = 0; i < nIndex; i++)
        {
          if (!alNavPaneItems.Contains(activeItemsList[i]))
            nRow++;
        }
        Rectangle splitter = GetSplitterRect();
        return new Rectangle(crec.Left, splitter.Bottom + nRow * h, crec.Width, h);
      }

      // In the plain layout the selected row and the rows above it stack from the top; the rows
      // after it go below the client area.
      if (!GroupExists(nSelectedItem) || nIndex <= nSelectedItem)
        return new Rectangle(crec.Left, crec.Top + nIndex * h, crec.Width, h);

      Rectangle client = GetClientRect(nSelectedItem);
      // Math.Max keeps later rows from sliding over the selected row when the client has no
      // height. Example: 24-pixel rows, group 1 selected, client ending at 228: group 2 is at 228
      // and group 3 at 252.
      int nTop = Math.Max(client.Bottom, crec.Top + (nSelectedItem + 1) * h);
      return new Rectangle(crec.Left, nTop + (nIndex - nSelectedItem - 1) * h, crec.Width, h);
    }

    /// <summary>
    /// The index of the visible item whose header holds pt, or -1.
    /// </summary>
    protected int GetItemFromPoint(Point pt)
    {
      // Bounds are recomputed for each item instead of read from item.Bounds, and the first match
      // wins.
      for (int i = 0; i < activeItemsList.Count; i++)
      {
        if (GetGroupBarItemBounds(i).Contains(pt))
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Shows the selected group's client in the client area and hides the others.
    /// </summary>
    protected void SetActiveClientBounds()
    {
      if (cllnGroupBarItems == null)
        return;

      // Clients whose Parent is not the bar, such as one moved into the item popup, are left
      // alone.
      for (int i = 0; i < activeItemsList.Count; i++)
      {
        GroupBarItem item = activeItemsList[i] as GroupBarItem;
        Control ctrl = item.Client;
        if (ctrl == null || ctrl.Parent != this)
          continue;

        // The selected client is shown only while the bar is expanded and the client area has
        // height; every other listed client is hidden.
        if (i == nSelectedItem && !bCollapsed && rcClient.Height > 0)
        {
          ctrl.Bounds = rcClient;
          ctrl.Visible = true;
        }
        else
          ctrl.Visible = false;
      }

      // Clients of hidden items, which activeItemsList leaves out, are hidden as well.
      foreach (GroupBarItem item in cllnGroupBarItems)
      {
        if (!activeItemsList.Contains(item) && item.Client != null && item.Client.Parent == this)
          item.Client.Visible = false;
      }
    }

    /// <summary>
    /// The layout follows the bar's size only: a client moved, resized or shown (as the selection
    /// animation does frame by frame) keeps where it was put.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // During initialisation EndInit does this layout once instead.
      if (bInitializing)
        return;
      RecalculateGroupBarLayout();
      SetActiveClientBounds();
    }

    protected override void OnRightToLeftChanged(EventArgs e)
    {
      base.OnRightToLeftChanged(e);
      // Mirroring moves buttons, icons, text and scroll thumbs, so layout is redone and the whole
      // bar repainted.
      RecalculateGroupBarLayout();
      SetActiveClientBounds();
      Invalidate();
    }
    #endregion

    #region Drawing
    /// <summary>
    /// The rows' background and border, in the colours of the VisualStyle.
    /// </summary>
    protected virtual void DrawGroupBarItem(Graphics gph, int nIndex, Rectangle rc)
    {
      if (rc.Width <= 0 || rc.Height <= 0)
        return;

      GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;
      bool bSelected = nIndex == nSelectedItem;
      // A row is hot only while the mouse is over the control, highlighting is on, it is the
      // hovered row and it is enabled; pressed also needs hot, so a row pressed and then left
      // draws normally.
      bool bHot = bBarHighlight && bHighlight && nIndex == nHighlightItem && item.Enabled;
      bool bPressed = nIndex == nPressedItem && bHot;

      ProvideGroupBarItemBrushEventArgs arg = new ProvideGroupBarItemBrushEventArgs(item, rc);
      // A brush supplied by a handler replaces only the fill; the border and scroll thumb are
      // still drawn.
      OnProvideGroupBarItemBrush(arg);
      if (arg.Brush != null)
      {
        gph.FillRectangle(arg.Brush, rc);
      }
      else
      {
        Color clrBack = GetItemBackColor(bSelected, bHot, bPressed);
        // Office styles fill with a vertical gradient from a very light tint at the top to the
        // base colour at the bottom.
        if (vStyle == VisualStyle.Office2007 || vStyle == VisualStyle.Office2010 || vStyle == VisualStyle.Office2003)
        {
          using (LinearGradientBrush br = new LinearGradientBrush(rc, ControlPaint.LightLight(clrBack), clrBack, LinearGradientMode.Vertical))
            gph.FillRectangle(br, rc);
        }
        else
        {
          using (SolidBrush br = new SolidBrush(clrBack))
            gph.FillRectangle(br, rc);
        }
      }

      // The border is a themed push button when themed drawing is available, otherwise a one-pixel
      // BorderColor line for the flat look, otherwise a 3D edge that sinks while pressed.
      if (UseThemedDrawing && tdButton != null)
      {
        // PBS_NORMAL = 1, PBS_HOT = 2, PBS_PRESSED = 3 of BP_PUSHBUTTON = 1.
        tdButton.DrawThemeBackground(gph, 1, bPressed ? 3 : (bHot ? 2 : 1), rc);
      }
      else if (bFlatLook)
      {
        using (Pen pen = new Pen(BorderColor))
          gph.DrawRectangle(pen, rc.Left, rc.Top, rc.Width - 1, rc.Height - 1);
      }
      else
      {
        ControlPaint.DrawBorder3D(gph, rc, bPressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
      }

      // With integrated scrolling the selected row and the next one also get their scroll buttons.
      if (bIntegratedScrolling && !bStackedMode)
        DrawRowScrollThumb(gph, nIndex);
    }

    private Color GetItemBackColor(bool bSelected, bool bHot, bool bPressed)
    {
      Color clrBase;
      if (vStyle == VisualStyle.Office2016Colorful || vStyle == VisualStyle.Office2016White
        || vStyle == VisualStyle.Office2016DarkGray || vStyle == VisualStyle.Office2016Black
        || vStyle == VisualStyle.Metro)
        clrBase = HeaderBackColor;
      else if (vStyle == VisualStyle.Office2007 || vStyle == VisualStyle.Office2010)
        clrBase = ControlPaint.Light(BorderColor);
      else
        clrBase = SystemColors.Control;

      // Pressed wins over selected and selected over hot: pressed darkens the base slightly,
      // selected lightens it, hot uses the lightest tint.
      if (bPressed)
        return ControlPaint.Dark(clrBase, 0.05f);
      if (bSelected)
        return ControlPaint.Light(clrBase, 0.3f);
      if (bHot)
        return ControlPaint.LightLight(clrBase);
      return clrBase;
    }

    /// <summary>
    /// The rows' background and border in the colours of ThemeStyle.ItemStyle.
    /// </summary>
    protected virtual void OnDrawGroupBarItem(Graphics gph, int nIndex, Rectangle rc)
    {
      if (rc.Width <= 0 || rc.Height <= 0)
        return;

      GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;
      GroupBarItemStyleInfo style = ThemeStyle.ItemStyle;
      Color clrBack;
      // Disabled wins over selected and selected over hover; hover also needs bHighlight and
      // bBarHighlight.
      if (!item.Enabled)
        clrBack = style.DisabledBackColor;
      else if (nIndex == nSelectedItem)
        clrBack = style.SelectedBackColor;
      else if (bBarHighlight && bHighlight && nIndex == nHighlightItem)
        clrBack = style.HoverBackColor;
      else
        clrBack = style.BackColor;

      ProvideGroupBarItemBrushEventArgs arg = new ProvideGroupBarItemBrushEventArgs(item, rc);
      OnProvideGroupBarItemBrush(arg);
      if (arg.Brush != null)
        gph.FillRectangle(arg.Brush, rc);
      else
      {
        using (SolidBrush br = new SolidBrush(clrBack))
          gph.FillRectangle(br, rc);
      }

      // A zero thickness draws no border.
      if (style.BorderThickness > 0)
      {
        using (Pen pen = new Pen(style.BorderColor, style.BorderThickness))
          gph.DrawRectangle(pen, rc.Left, rc.Top, rc.Width - 1, rc.Height - 1);
      }

      if (bIntegratedScrolling && !bStackedMode)
        DrawRowScrollThumb(gph, nIndex);
    }

    /// <summary>
    /// The left edge of a row's text: past the image or icon when there is one.
    /// </summary>
    private Rectangle GetTextRect(GroupBarItem item, Rectangle rc)
    {
      int nImageWidth = 0;
      // In large image mode the image's width is capped by the row height less its borders; in
      // small mode the fixed icon size is used. Either adds nTxtOffset as the gap before the text.
      if (item.LargeImageMode && item.Image != null)
        nImageWidth = Math.Min(item.Image.Width, Math.Max(0, rc.Height - 2 * c_nGroupBarItemBorders)) + nTxtOffset;
      else if (!item.LargeImageMode && item.Icon != null)
        nImageWidth = c_nIconSize + nTxtOffset;

      // Example with nTxtOffset 4 and a 16-pixel icon: a row from 0 to 200 gives text from 24 to
      // 196; mirrored, the image space comes off the right instead, giving 4 to 176.
      Rectangle rcText = Rectangle.FromLTRB(rc.Left + nTxtOffset + nImageWidth, rc.Top, rc.Right - nTxtOffset, rc.Bottom);
      if (GetIsMirrored())
        rcText = Rectangle.FromLTRB(rc.Left + nTxtOffset, rc.Top, rc.Right - nTxtOffset - nImageWidth, rc.Bottom);
      return rcText;
    }

    private StringFormat GetItemTextFormat()
    {
      // Cloned so the alignment and direction set here never change m_sfmtTextFormat; callers
      // dispose the copy.
      StringFormat sf = (StringFormat) m_sfmtTextFormat.Clone();
      switch (nAlignment)
      {
        case TextAlignment.Left:
          sf.Alignment = StringAlignment.Near;
          break;
        case TextAlignment.Right:
          sf.Alignment = StringAlignment.Far;
          break;
        default:
          sf.Alignment = StringAlignment.Center;
          break;
      }
      // Mirrored rows also read right to left.
      if (GetIsMirrored())
        sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
      return sf;
    }

    /// <summary>
    /// The row's text in the control's font and fore colour.
    /// </summary>
    protected virtual void DrawGroupBarText(Graphics gph, int nIndex, Rectangle rc)
    {
      GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;
      if (bCollapsed || string.IsNullOrEmpty(item.Text))
        return;

      Rectangle rcText = GetTextRect(item, rc);
      // The text shifts by c_nPressedOffset only while the row is both pressed and under the
      // mouse.
      if (nIndex == nPressedItem && nIndex == nHighlightItem)
        rcText.Offset(c_nPressedOffset, c_nPressedOffset);

      using (StringFormat sf = GetItemTextFormat())
      using (SolidBrush br = new SolidBrush(item.Enabled ? ForeColor : SystemColors.GrayText))
        gph.DrawString(item.Text, Font, br, rcText, sf);
    }

    /// <summary>
    /// The row's text in the font and colours of ThemeStyle.ItemStyle.
    /// </summary>
    protected virtual void OnDrawGroupBarText(Graphics gph, int nIndex, Rectangle rc)
    {
      GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;
      if (bCollapsed || string.IsNullOrEmpty(item.Text))
        return;

      GroupBarItemStyleInfo style = ThemeStyle.ItemStyle;
      Color clrFore;
      if (!item.Enabled)
        clrFore = style.DisabledForeColor;
      else if (nIndex == nSelectedItem)
        clrFore = style.SelectedForeColor;
      else if (bBarHighlight && bHighlight && nIndex == nHighlightItem)
        clrFore = style.HoverForeColor;
      else
        clrFore = style.ForeColor;

      // ItemStyle.Font already takes the FontHelper family when one is set.
      Font font = style.Font ?? Font;

      using (StringFormat sf = GetItemTextFormat())
      using (SolidBrush br = new SolidBrush(clrFore))
        gph.DrawString(item.Text, font, br, GetTextRect(item, rc), sf);
    }

    /// <summary>
    /// The row's image (large image mode), at its left edge.
    /// </summary>
    protected virtual void DrawGroupBarImage(Graphics gph, int nIndex, Rectangle rc)
    {
      GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;
      if (item.Image == null)
        return;

      // The image is fitted into the row's height less its borders, and its width never exceeds
      // that height, so a wide image is squeezed to a square at most.
      int nSize = Math.Min(item.Image.Height, Math.Max(0, rc.Height - 2 * c_nGroupBarItemBorders));
      if (nSize <= 0)
        return;
      int nWidth = Math.Min(item.Image.Width, nSize);
      int x = GetIsMirrored() ? rc.Right - nTxtOffset - nWidth : rc.Left + nTxtOffset;
      // On the collapsed strip the image is centred across the row.
      if (bCollapsed)
        x = rc.Left + (rc.Width - nWidth) / 2;
      Rectangle rcImage = new Rectangle(x, rc.Top + (rc.Height - nSize) / 2, nWidth, nSize);

      if (item.Enabled)
        gph.DrawImage(item.Image, rcImage);
      else
        ControlPaint.DrawImageDisabled(gph, item.Image, rcImage.X, rcImage.Y, BackColor);
    }

    /// <summary>
    /// The row's icon (small image mode), at its left edge.
    /// </summary>
    protected virtual void DrawGroupBarIcon(Graphics gph, int nIndex, Rectangle rc)
    {
      GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;
      if (item.Icon == null)
        return;

      // Icons use the fixed c_nIconSize, shrunk to the row height when the row is lower.
      int nSize = Math.Min(c_nIconSize, rc.Height);
      int x = GetIsMirrored() ? rc.Right - nTxtOffset - nSize : rc.Left + nTxtOffset;
      if (bCollapsed)
        x = rc.Left + (rc.Width - nSize) / 2;
      Rectangle rcIcon = new Rectangle(x, rc.Top + (rc.Height - nSize) / 2, nSize, nSize);

      if (item.Enabled)
        DrawIcon(gph, item.Icon, rcIcon);
      else
        using (Bitmap bmp = item.Icon.ToBitmap())
          ControlPaint.DrawImageDisabled(gph, bmp, rcIcon.X, rcIcon.Y, BackColor);
    }

    private void DrawIcon(Graphics gph, Icon icon, Rectangle rc)
    {
      // AlphaBlended keeps the icon's alpha channel; Normal draws it as GDI does.
      if (m_IconRenderingMode == IconRenderingMode.AlphaBlended)
        using (Bitmap bmp = icon.ToBitmap())
          gph.DrawImage(bmp, rc);
      else
        gph.DrawIcon(icon, rc);
    }

    /// <summary>
    /// The image or icon of an item of the navigation pane, centred in its slot.
    /// </summary>
    private void DrawNevigationItemIcon(Graphics gph, GroupBarItem item, Rectangle rc)
    {
      if (item.LargeImageMode)
      {
        // A pane-specific image takes precedence over the row's image.
        Image img = item.NavigationPaneImage ?? item.Image;
        if (img == null)
          return;
        // The image is drawn square, no larger than its shorter side and leaving 2 pixels on each
        // side of the slot; a slot too small for that draws nothing.
        int nSize = Math.Min(Math.Min(img.Width, img.Height), Math.Min(rc.Width, rc.Height) - 4);
        if (nSize <= 0)
          return;
        Rectangle rcImage = new Rectangle(rc.Left + (rc.Width - nSize) / 2, rc.Top + (rc.Height - nSize) / 2, nSize, nSize);
        if (item.Enabled)
          gph.DrawImage(img, rcImage);
        else
          ControlPaint.DrawImageDisabled(gph, img, rcImage.X, rcImage.Y, BackColor);
      }
      else
      {
        // A pane-specific icon takes precedence over the row's icon.
        Icon icon = item.NavigationPaneIcon ?? item.Icon;
        if (icon == null)
          return;
        int nSize = Math.Min(c_nIconSize, Math.Min(rc.Width, rc.Height));
        Rectangle rcIcon = new Rectangle(rc.Left + (rc.Width - nSize) / 2, rc.Top + (rc.Height - nSize) / 2, nSize, nSize);
        DrawIcon(gph, icon, rcIcon);
      }
    }

    /// <summary>
    /// Narrows a row so the scroll thumb beside it keeps its own space.
    /// </summary>
    private void CorrectRectForScrollThumbWidth(ref Rectangle rc)
    {
      // Mirrored, the thumb sits on the left, so the row also moves right by the thumb's width.
      rc.Width -= nScrollThumbWidth;
      if (GetIsMirrored())
        rc.X += nScrollThumbWidth;
    }

    private Rectangle GetScrollThumbRect(Rectangle rcRow)
    {
      // The thumb takes the row's trailing edge, the right end or the left when mirrored, at full
      // row height.
      return new Rectangle(GetIsMirrored() ? rcRow.Left : rcRow.Right - nScrollThumbWidth,
        rcRow.Top, nScrollThumbWidth, rcRow.Height);
    }

    /// <summary>
    /// The selected group's row holds the scroll-up button and the next row the scroll-down one.
    /// </summary>
    private void DrawRowScrollThumb(Graphics gph, int nIndex)
    {
      // Only these two rows carry a button; rcScrollUp and rcScrollDown come from
      // RecalculateGroupBarLayout.
      if (nIndex == nSelectedItem)
        DrawScrollThumb(gph, true, rcScrollUp);
      else if (nIndex == nSelectedItem + 1)
        DrawScrollThumb(gph, false, rcScrollDown);
    }

    /// <summary>
    /// Draws one scroll button of the integrated scrolling.
    /// </summary>
    /// <param name="bUp">true for the scroll-up button</param>
    protected void DrawScrollThumb(Graphics gph, bool bUp, Rectangle rc)
    {
      if (rc.Width <= 0 || rc.Height <= 0)
        return;
      // A button looks pushed while the timer repeats in its direction: -1 for up, 1 for down.
      bool bPushed = tmrScrolling.Enabled && nScrollDirection == (bUp ? -1 : 1);
      if (UseThemedDrawing && tdScrollBar != null)
      {
        // SBP_ARROWBTN = 1; ABS_UPNORMAL = 1, ABS_UPPRESSED = 3, ABS_DOWNNORMAL = 5, ABS_DOWNPRESSED = 7.
        tdScrollBar.DrawThemeBackground(gph, 1, (bUp ? 1 : 5) + (bPushed ? 2 : 0), rc);
        return;
      }
      // Without themed drawing, frame draws the button in the style ApplyScrollersFrameStyle gave
      // it.
      frame.DrawScrollButton(gph, rc, bUp, bPushed);
    }

    protected void DrawSelectedGroupClientBorder(Graphics gph, Rectangle rc)
    {
      if (rc.Width <= 0 || rc.Height <= 0)
        return;
      ControlPaint.DrawBorder(gph, rc, BorderColor, ButtonBorderStyle.Solid);
    }

    private void OnDrawBorder(Graphics g, Rectangle rc)
    {
      int nThickness = ThemeStyle.BorderThickness;
      if (nThickness <= 0)
        return;
      using (Pen pen = new Pen(ThemeStyle.BorderColor, nThickness))
      {
        // Inset keeps the whole pen width inside rc, so a thick border is not clipped at the
        // control's edge.
        pen.Alignment = PenAlignment.Inset;
        g.DrawRectangle(pen, rc.Left, rc.Top, rc.Width - 1, rc.Height - 1);
      }
    }

    /// <summary>
    /// The stacked bar: header with the selected group's name and the collapse button, the client
    /// area (or the collapsed strip), the splitter, the rows and the navigation pane.
    /// </summary>
    protected virtual void DrawStackedGroupBar(Graphics gph)
    {
      // bTheme chooses between the ThemeStyle colours and fonts and the control's own properties
      // for every part drawn below.
      bool bTheme = ThemeHelper.IsVisualStyleBasedTheme(this);
      bool isMirrored = GetIsMirrored();
      StackedViewGroupBarStyleInfo stackedStyle = ThemeStyle.StackedViewStyle;

      using (SolidBrush br = new SolidBrush(bTheme ? ThemeStyle.BackColor : BackColor))
        gph.FillRectangle(br, ClientRectangle);

      // A single-line border is drawn here only without a visual-style theme; with one,
      // OnDrawBorder runs after everything else.
      if (bdrStyle == BorderStyle.Fixed3D)
        ControlPaint.DrawBorder3D(gph, ClientRectangle, Border3DStyle.Sunken);
      else if (bdrStyle == BorderStyle.FixedSingle && !bTheme)
        ControlPaint.DrawBorder(gph, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);

      // Header.
      Rectangle rcHeader = GetHeaderRect();
      Color clrHeaderBack = bTheme ? stackedStyle.HeaderBackColor : hdrBackColor;
      Color clrHeaderFore = bTheme ? stackedStyle.HeaderForeColor : hdrForeColor;
      using (SolidBrush br = new SolidBrush(clrHeaderBack))
        gph.FillRectangle(br, rcHeader);

      Rectangle rcCollapse = GetCollapseButtonRect();
      GroupBarItem selItem = SelItem;
      if (!bCollapsed && selItem != null)
      {
        // The header text runs from the edge to the collapse button with nTxtOffset spacing, on
        // the opposite sides when mirrored.
        Rectangle rcText = rcHeader;
        if (isMirrored)
          rcText = Rectangle.FromLTRB(rcCollapse.Right + nTxtOffset, rcHeader.Top, rcHeader.Right - nTxtOffset, rcHeader.Bottom);
        else
          rcText = Rectangle.FromLTRB(rcHeader.Left + nTxtOffset, rcHeader.Top, rcCollapse.Left - nTxtOffset, rcHeader.Bottom);

        if (m_bShowImageInHeader && selItem.Image != null)
        {
          // The image is square, 4 pixels less than the header is high at most, and the text
          // rectangle gives up its width plus nTxtOffset.
          int nSize = Math.Min(selItem.Image.Height, rcHeader.Height - 4);
          if (nSize > 0)
          {
            int x = isMirrored ? rcText.Right - nSize : rcText.Left;
            gph.DrawImage(selItem.Image, new Rectangle(x, rcHeader.Top + (rcHeader.Height - nSize) / 2, nSize, nSize));
            if (isMirrored)
              rcText.Width -= nSize + nTxtOffset;
            else
              rcText = Rectangle.FromLTRB(rcText.Left + nSize + nTxtOffset, rcText.Top, rcText.Right, rcText.Bottom);
          }
        }

        // LineAlignment, Trimming and FormatFlags of the shared header format are set again on
        // every paint.
        m_sfmtHeaderTextFormat.LineAlignment = StringAlignment.Center;
        m_sfmtHeaderTextFormat.Trimming = StringTrimming.EllipsisCharacter;
        m_sfmtHeaderTextFormat.FormatFlags = StringFormatFlags.NoWrap
          | (isMirrored ? StringFormatFlags.DirectionRightToLeft : 0);
        using (SolidBrush br = new SolidBrush(clrHeaderFore))
          gph.DrawString(selItem.Text, bTheme ? stackedStyle.HeaderFont : HeaderFont, br, rcText, m_sfmtHeaderTextFormat);
      }

      // The collapse button gets a background while hot or pressed.
      if (m_collapseButtonState != ButtonsState.None)
      {
        using (SolidBrush br = new SolidBrush(bTheme ? stackedStyle.CollapseButtonStyle.HoverBackColor : ControlPaint.Light(clrHeaderBack)))
          gph.FillRectangle(br, rcCollapse);
      }
      OnDrawCollapseExpandButton(gph, rcCollapse);

      // Client area, or the collapsed strip with its vertical caption.
      if (bCollapsed)
      {
        OnDrawCollapsedClientAreaBackground(gph);
        OnDrawnavigationPaneText(gph, isMirrored);
      }

      // Splitter.
      Rectangle rcSplitter = GetSplitterRect();
      // An enabled custom splitter colour wins over both the theme colour and the header colour.
      Color clrSplitter = enableSplittercolorCustomization ? splittercolor
        : (bTheme ? stackedStyle.SplitterBackColor : clrHeaderBack);
      using (SolidBrush br = new SolidBrush(clrSplitter))
        gph.FillRectangle(br, rcSplitter);
      using (SolidBrush br = new SolidBrush(bTheme ? stackedStyle.SplitterForeColor : ControlPaint.Dark(clrSplitter)))
      {
        // A row of grip dots in the middle of the splitter.
        int cy = rcSplitter.Top + rcSplitter.Height / 2 - 1;
        int cx = rcSplitter.Left + rcSplitter.Width / 2;
        // Seven 2-by-2 dots 4 pixels apart, from 12 pixels left of the centre to 12 pixels right.
        for (int i = -3; i <= 3; i++)
          gph.FillRectangle(br, cx + i * 4, cy, 2, 2);
      }

      // Rows.
      for (int nIndex = 0; nIndex < activeItemsList.Count; nIndex++)
      {
        GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;
        // Items in the navigation pane are drawn by OnDrawNavigationPane, not as rows.
        if (alNavPaneItems.Contains(item))
          continue;

        Rectangle rc = GetGroupBarItemBounds(nIndex);
        if (!bTheme)
          DrawGroupBarItem(gph, nIndex, rc);
        else
          OnDrawGroupBarItem(gph, nIndex, rc);

        // Large image mode draws the Image, otherwise the Icon.
        if (item.LargeImageMode)
          DrawGroupBarImage(gph, nIndex, rc);
        else
          DrawGroupBarIcon(gph, nIndex, rc);

        if (!bTheme)
          DrawGroupBarText(gph, nIndex, rc);
        else
          OnDrawGroupBarText(gph, nIndex, rc);
      }

      // Navigation pane.
      Rectangle rcNav = GetNavigationPaneRect();
      // A hidden pane has zero height and is skipped.
      if (rcNav.Height > 0)
      {
        using (SolidBrush br = new SolidBrush(bTheme ? stackedStyle.CollapsedItemsPanelBackColor : ControlPaint.Light(clrHeaderBack)))
          gph.FillRectangle(br, rcNav);
        OnDrawNavigationPane(gph, rcNav);
      }

      if (bTheme)
        OnDrawBorder(gph);
    }
    #endregion

    #region Mouse
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      // Any movement over the control turns hover highlighting back on after OnMouseLeave.
      bHighlight = true;

      int nItem = GetItemFromPoint(new Point(e.X, e.Y));
      // Only the previous and the new hot row are repainted, and only when the hot row changes.
      if (nItem != nHighlightItem)
      {
        if (GroupExists(nHighlightItem))
          Invalidate(GetGroupBarItemBounds(nHighlightItem), false);
        nHighlightItem = nItem;
        if (GroupExists(nHighlightItem))
          Invalidate(GetGroupBarItemBounds(nHighlightItem), false);
      }

      // With the left button held, a button under the pointer shows pushed, otherwise hot; each
      // SetButtonState sets its button back to None once the pointer is off it.
      ButtonsState eButtonState = e.Button == MouseButtons.Left ? ButtonsState.DropDownButtonPushed : ButtonsState.DropDownButtonHot;
      SetButtonState(ref eButtonsState, bStackedMode && ShowChevron && GetDropDownButtonRectangle().Contains(e.X, e.Y) ? eButtonState : ButtonsState.None, GetDropDownButtonRectangle());
      SetButtonState(ref m_collapseButtonState, bStackedMode && GetCollapseButtonRect().Contains(e.X, e.Y) ? eButtonState : ButtonsState.None, GetCollapseButtonRect());
      SetButtonState(ref m_collapsedClientAreaState, bCollapsed && rcClient.Contains(e.X, e.Y) ? eButtonState : ButtonsState.None, rcClient);

      // The item cursor shows only over an enabled row.
      base.Cursor = GroupExists(nItem) && (activeItemsList[nItem] as GroupBarItem).Enabled ? itemCursor : gDefaultCursor;
      UpdateToolTip(nItem, new Point(e.X, e.Y));
    }

    private void SetButtonState(ref ButtonsState eState, ButtonsState eNew, Rectangle rc)
    {
      // Repaints only on a change, so moving within one button does not repaint it again.
      if (eState == eNew)
        return;
      eState = eNew;
      Invalidate(rc, false);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);
      bHighlight = false;
      if (GroupExists(nHighlightItem))
        Invalidate(GetGroupBarItemBounds(nHighlightItem), false);
      nHighlightItem = -1;
      // Clearing the pressed row means releasing the button after leaving selects nothing.
      nPressedItem = -1;
      SetButtonState(ref eButtonsState, ButtonsState.None, GetDropDownButtonRectangle());
      SetButtonState(ref m_collapseButtonState, ButtonsState.None, GetCollapseButtonRect());
      SetButtonState(ref m_collapsedClientAreaState, ButtonsState.None, rcClient);
      base.Cursor = gDefaultCursor;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      Point pt = new Point(e.X, e.Y);

      if (ctrlRename != null && ctrlRename.Visible)
        ctrlRename.EndRename(false);

      int nItem = GetItemFromPoint(pt);
      if (e.Button == MouseButtons.Right)
      {
        // The right-clicked row, or -1, is kept for the ShowContextMenu handlers.
        nContextMenuItem = nItem;
        OnShowContextMenu(EventArgs.Empty);
        // The provider is a menu that handlers of ShowContextMenu fill; an empty one stays hidden.
        ContextMenuStrip menu = menuProvider as ContextMenuStrip;
        if (menu != null && menu.Items.Count > 0)
          menu.Show(this, pt);
        return;
      }
      if (e.Button != MouseButtons.Left)
        return;

      // Presses are tested in order: scroll buttons, collapse button, chevron, collapsed strip,
      // then a row; the first hit wins.
      if (bIntegratedScrolling && (rcScrollUp.Contains(pt) || rcScrollDown.Contains(pt)))
      {
        nScrollDirection = rcScrollUp.Contains(pt) ? -1 : 1;
        // One step scrolls at once; the timer repeats further steps until the button is released.
        ScrollClient();
        tmrScrolling.Start();
        Invalidate(nScrollDirection < 0 ? rcScrollUp : rcScrollDown, false);
        return;
      }

      if (bStackedMode && GetCollapseButtonRect().Contains(pt))
      {
        // The collapse button, chevron and collapsed strip only show pushed here; OnMouseUp acts
        // on them if the release is still inside.
        SetButtonState(ref m_collapseButtonState, ButtonsState.DropDownButtonPushed, GetCollapseButtonRect());
        return;
      }
      if (bStackedMode && ShowChevron && GetDropDownButtonRectangle().Contains(pt))
      {
        SetButtonState(ref eButtonsState, ButtonsState.DropDownButtonPushed, GetDropDownButtonRectangle());
        return;
      }
      if (bCollapsed && rcClient.Contains(pt))
      {
        SetButtonState(ref m_collapsedClientAreaState, ButtonsState.DropDownButtonPushed, rcClient);
        return;
      }

      // Disabled rows cannot be pressed, so a click never selects them.
      if (GroupExists(nItem) && (activeItemsList[nItem] as GroupBarItem).Enabled)
      {
        nPressedItem = nItem;
        nHighlightItem = nItem;
        bHighlight = true;
        Invalidate(GetGroupBarItemBounds(nItem), false);
      }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      Point pt = new Point(e.X, e.Y);

      // A release of any button ends timer scrolling and is consumed by it.
      if (tmrScrolling.Enabled)
      {
        tmrScrolling.Stop();
        nScrollDirection = 0;
        Invalidate(rcScrollUp, false);
        Invalidate(rcScrollDown, false);
        return;
      }
      if (e.Button != MouseButtons.Left)
        return;

      if (m_collapseButtonState == ButtonsState.DropDownButtonPushed)
      {
        m_collapseButtonState = ButtonsState.None;
        // Releasing outside the collapse button cancels the toggle.
        if (GetCollapseButtonRect().Contains(pt))
          Collapsed = !Collapsed;
        Invalidate();
        return;
      }
      if (eButtonsState == ButtonsState.DropDownButtonPushed)
      {
        Rectangle rcDropDown = GetDropDownButtonRectangle();
        eButtonsState = ButtonsState.DropDownButtonHot;
        Invalidate(rcDropDown, false);
        // The event gets the chevron's bottom-left corner, in client coordinates, as the place for
        // a drop-down.
        if (rcDropDown.Contains(pt) && NavigationPaneDropDownClick != null)
          NavigationPaneDropDownClick(this, new NavigationPaneDropDownClickEventArgs(new Point(rcDropDown.Left, rcDropDown.Bottom)));
        return;
      }
      if (m_collapsedClientAreaState == ButtonsState.DropDownButtonPushed)
      {
        m_collapsedClientAreaState = ButtonsState.DropDownButtonHot;
        if (rcClient.Contains(pt))
        {
          // A click on the collapsed strip toggles the item popup for the selected group.
          if (ItemPopupOpened)
            HidePopup(m_popupItem);
          else
          {
            m_bAllowItemPopup = true;
            ShowItemPopup(SelItem);
          }
        }
        Invalidate(rcClient, false);
        return;
      }

      int nItem = GetItemFromPoint(pt);
      int nPressed = nPressedItem;
      nPressedItem = -1;
      // A row is selected only when pressed and released over the same row; a release elsewhere
      // just repaints the row that was pressed.
      if (nItem >= 0 && nItem == nPressed)
      {
        // A click on a header selects its group through SelectedItem, whose index counts the
        // visible items only when IndexOnVisibleItems is set.
        if (nItem != nSelectedItem)
          SelectItem(nItem, nSelectedItem);
        else
          Invalidate(GetGroupBarItemBounds(nItem), false);
      }
      else if (GroupExists(nPressed))
        Invalidate(GetGroupBarItemBounds(nPressed), false);
    }
    #endregion

    #region Integrated scrolling
    /// <summary>
    /// Scrolls the selected client one row in the direction of the pressed scroll button.
    /// </summary>
    private void ScrollTimerEventHandler(object sender, EventArgs e)
    {
      // Control.MouseButtons is checked too, so scrolling stops when the left button is up even
      // though no MouseUp reached the bar.
      if (nScrollDirection == 0 || (MouseButtons & MouseButtons.Left) == 0)
      {
        tmrScrolling.Stop();
        nScrollDirection = 0;
        Invalidate();
        return;
      }
      ScrollClient();
    }

    private void ScrollClient()
    {
      GroupBarItem item = SelItem;
      // Only a client that is a ScrollableControl can be scrolled; with any other client nothing
      // happens.
      ScrollableControl client = item != null ? item.Client as ScrollableControl : null;
      if (client == null)
        return;

      // AutoScrollPosition reads back negative offsets but is set with positive ones, hence the
      // negations; Math.Max keeps the new offset from going above the top.
      Point pos = client.AutoScrollPosition;
      int y = Math.Max(0, -pos.Y + nScrollDirection * GetGroupBarItemHeight() * AutoScrollPosition);
      client.AutoScrollPosition = new Point(-pos.X, y);
    }

    /// <summary>
    /// The scroll buttons follow the bar's visual style and header colours.
    /// </summary>
    private void ApplyScrollersFrameStyle()
    {
      // frame draws the non-themed scroll buttons; a repaint is needed only while those buttons
      // are shown.
      frame.Style = vStyle;
      frame.SetColors(hdrBackColor, hdrForeColor);
      if (bIntegratedScrolling)
        Invalidate();
    }
    #endregion

    #region Item popup
    /// <summary>
    /// Shows the selected group's client in the item popup beside the collapsed bar. The client of
    /// prevItem, when it is in the popup, goes back to the bar first.
    /// </summary>
    private void ShowItemPopup(GroupBarItem prevItem)
    {
      // Only the collapsed bar uses the popup.
      if (!bCollapsed)
        return;

      // When the selection has changed, the earlier item's client leaves the popup first.
      if (prevItem != null && prevItem != SelItem)
        ReturnPopupClient(prevItem);

      GroupBarItem item = SelItem;
      if (item == null)
        return;

      Form popup = ItemPopup;
      Control client = item.Client;
      // The client moves from whatever parent holds it into the popup and fills it;
      // ReturnPopupClient undoes this.
      if (client != null && client.Parent != popup)
      {
        if (client.Parent != null)
          client.Parent.Controls.Remove(client);
        client.Dock = DockStyle.Fill;
        popup.Controls.Add(client);
        client.Visible = true;
      }
      m_popupItem = item;

      // The size the popup was last closed at is reused; the first time it is as wide as the
      // expanded bar but at least 200 logical pixels, and as high as the client area.
      Size size = m_popupClientSize.IsEmpty
        ? new Size(Math.Max(m_nExpandedWidth, (int) DpiAware.LogicalToDeviceUnits(200)), rcClient.Height)
        : m_popupClientSize;
      popup.ClientSize = size;
      // The popup opens at the strip's right edge; when exactly one of mirroring and bPopupRTL is
      // on, it opens on the left, its own width away.
      Point ptScreen = PointToScreen(GetIsMirrored() != bPopupRTL
        ? new Point(rcClient.Left - popup.Width, rcClient.Top)
        : new Point(rcClient.Right, rcClient.Top));
      popup.Location = ptScreen;
      popup.Text = item.Text;

      Form owner = FindForm();
      if (!popup.Visible)
      {
        // An owned form stays in front of its owner.
        if (owner != null && popup.Owner != owner)
          popup.Owner = owner;
        popup.Show();
      }
      Invalidate(rcClient, false);
    }

    /// <summary>
    /// Closes the item popup and gives item's client back to the bar.
    /// </summary>
    private void HidePopup(GroupBarItem item)
    {
      if (m_itemPopup == null)
        return;
      if (m_itemPopup.Visible)
      {
        // The size is kept in m_popupClientSize for the next ShowItemPopup.
        m_popupClientSize = m_itemPopup.ClientSize;
        m_itemPopup.Hide();
      }
      // Both the given item's client and that of the item the popup was showing go back, so no
      // client stays in the hidden form.
      ReturnPopupClient(item);
      if (m_popupItem != null && m_popupItem != item)
        ReturnPopupClient(m_popupItem);
      m_popupItem = null;
      Invalidate(rcClient, false);
    }

    private void ReturnPopupClient(GroupBarItem item)
    {
      // Does nothing unless the client is actually inside the popup.
      if (item == null || item.Client == null || m_itemPopup == null || item.Client.Parent != m_itemPopup)
        return;
      Control client = item.Client;
      m_itemPopup.Controls.Remove(client);
      // Undocked and hidden, the client waits for SetActiveClientBounds to size and show it.
      client.Dock = DockStyle.None;
      client.Visible = false;
      Controls.Add(client);
    }

    private void ItemPopup_Deactivate(object sender, EventArgs e)
    {
      // Closes on deactivation only when PopupAutoClose is set.
      if (bPopupAutoClose && ItemPopupOpened)
        HidePopup(m_popupItem);
    }
    #endregion

    #region Tooltips
    private void UpdateToolTip(int nItem, Point pt)
    {
      string sText = string.Empty;
      // Priority: collapse button, chevron, collapsed strip, then a row. A row uses its
      // ToolTipText, or else its Text where rows show no text: on the collapsed strip or as a
      // navigation pane button.
      if (bStackedMode && GetCollapseButtonRect().Contains(pt))
        sText = bCollapsed ? m_sExpandButtonToolTip : m_sMinimizeButtonToolTip;
      else if (bStackedMode && ShowChevron && GetDropDownButtonRectangle().Contains(pt))
        sText = m_sGroupBarDropDownToolTip;
      else if (bCollapsed && rcClient.Contains(pt))
        sText = m_sNavigationPaneTooltip;
      else if (GroupExists(nItem))
      {
        GroupBarItem item = activeItemsList[nItem] as GroupBarItem;
        sText = !string.IsNullOrEmpty(item.ToolTipText) ? item.ToolTipText
          : ((bCollapsed || alNavPaneItems.Contains(item)) ? item.Text : string.Empty);
      }

      if (sText == m_sCurrentToolTip)
        return;
      m_sCurrentToolTip = sText;
      compToolTip.SetToolTip(this, sText);
    }

    /// <summary>
    /// No tip is shown without text; an owner-drawn tip is sized for the theme's tooltip font.
    /// </summary>
    private void CompToolTip_Popup(object sender, PopupEventArgs e)
    {
      string sText = compToolTip.GetToolTip(e.AssociatedControl);
      if (string.IsNullOrEmpty(sText))
      {
        e.Cancel = true;
        return;
      }
      if (compToolTip.OwnerDraw && ThemeHelper.IsVisualStyleBasedTheme(this))
      {
        Size size = TextRenderer.MeasureText(sText, ThemeStyle.ToolTipStyle.Font);
        // 6 and 4 pixels are added to the measured text as room around it.
        e.ToolTipSize = new Size(size.Width + 6, size.Height + 4);
      }
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (tmrScrolling != null)
        {
          tmrScrolling.Stop();
          tmrScrolling.Dispose();
        }
        if (compToolTip != null)
          compToolTip.Dispose();
        if (m_itemPopup != null)
        {
          // The popup is hidden first, so a client inside it goes back to the bar and is not
          // disposed along with the popup form.
          if (ItemPopupOpened)
            HidePopup(m_popupItem);
          m_itemPopup.Dispose();
          m_itemPopup = null;
        }
      }
      base.Dispose(disposing);
    }


    #region GroupBarItemCollection
    /// <summary>
    /// The items of a GroupBar, in display order.
    /// </summary>
    public class GroupBarItemCollection : CollectionBase
    {
      /// <summary>
      /// Each insertion or removal is reported to this GroupBar.
      /// </summary>
      private readonly GroupBar owner;

      public GroupBarItemCollection(GroupBar owner)
      {
        this.owner = owner;
      }

      public GroupBarItem this[int index]
      {
        get { return (GroupBarItem) List[index]; }
      }

      public int Add(GroupBarItem item)
      {
        return List.Add(item);
      }

      public void AddRange(GroupBarItem[] items)
      {
        foreach (GroupBarItem item in items)
          Add(item);
      }

      public void Insert(int index, GroupBarItem item)
      {
        List.Insert(index, item);
      }

      public void Remove(GroupBarItem item)
      {
        List.Remove(item);
      }

      public bool Contains(GroupBarItem item)
      {
        return List.Contains(item);
      }

      public int IndexOf(GroupBarItem item)
      {
        return List.IndexOf(item);
      }

      protected override void OnValidate(object value)
      {
        // Only GroupBarItems may enter the list; CollectionBase calls this before insert, set and
        // remove.
        if (!(value is GroupBarItem))
          throw new ArgumentException("value must be a GroupBarItem", "value");
      }

      protected override void OnInsertComplete(int index, object value)
      {
        // Runs after the item is in the list, so OnItemInserted finds it there when it lays out.
        owner.OnItemInserted((GroupBarItem) value);
      }

      protected override void OnRemove(int index, object value)
      {
        // Runs before the item leaves the list, while its visible index is still valid.
        owner.OnItemRemoving((GroupBarItem) value);
      }

      protected override void OnRemoveComplete(int index, object value)
      {
        owner.OnItemRemoved((GroupBarItem) value);
      }

      protected override void OnClear()
      {
        // Clear does not call OnRemove, so each item is announced here, from the last to the
        // first, before the list empties.
        for (int i = Count - 1; i >= 0; i--)
          owner.OnItemRemoving((GroupBarItem) List[i]);
      }

      protected override void OnClearComplete()
      {
        // Resets the bar's indices and layout once the list is empty.
        owner.OnItemsCleared();
      }
    }

    /// <summary>
    /// A read-only view of the visible items.
    /// </summary>
    public class VisibleGroupBarItemsCollection : ReadOnlyCollectionBase
    {
      public VisibleGroupBarItemsCollection(ArrayList items)
      {
        // Shares the GroupBar's list of active items, so it always reflects the current state.
        this.items = items;
      }

      private readonly ArrayList items;

      public GroupBarItem this[int index]
      {
        get { return (GroupBarItem) items[index]; }
      }

      public new int Count
      {
        // Read from the shared list.
        get { return items.Count; }
      }

      public new IEnumerator GetEnumerator()
      {
        return items.GetEnumerator();
      }

      public int IndexOf(GroupBarItem item)
      {
        // -1 when the item is not in the shared list.
        return items.IndexOf(item);
      }
    }
    #endregion

    #region ISupportInitialize
    public void BeginInit()
    {
      // Until EndInit, OnResize skips layout.
      bInitializing = true;
    }

    public void EndInit()
    {
      bInitializing = false;
      // The deferred layout runs once here, followed by client placement and a repaint.
      RecalculateGroupBarLayout();
      SetActiveClientBounds();
      Invalidate();
    }
    #endregion
  }
}
