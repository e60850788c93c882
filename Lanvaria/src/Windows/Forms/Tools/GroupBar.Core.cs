using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lanvaria.Drawing;
using Lanvaria.WinForms.Theme;
using Lanvaria.Windows.Forms.Helper;
using Lanvaria.Windows.Forms.Localization;
using Lanvaria.Windows.Forms.Utils;

namespace Lanvaria.Windows.Forms.Tools
{
  /// <SUMMARY>
  /// The container class for the sliding panes.
  /// This control encapsulates the logic for the sliding scrollers.
  /// </SUMMARY>
  public partial class GroupBar : ScrollControl, IIntegratedScrollContainer, IGroupBarDesignerInvoke, ISupportInitialize
  {
    /// <summary>
    /// Applies a scale change to a control. This method is called from OnHandleCreated
    /// </summary>
    /// <param name="scaleFactor">The scaling factor</param>
    public void ApplyScaleToControl( float scaleFactor )
    {
      // Layout is suspended so the four size setters below cause a single layout pass.
      SuspendLayout();

      // The collapse button is square and sized from CbuttonSIZE's width. At a factor of 1.5 that
      // is 18 × 1.5 = 27. The int cast truncates, so 18 × 1.25 = 22.5 becomes 22.
      this.c_nCollapseButtonHeight = this.c_nCollapseButtonWidth =
        (int) ( (float) this.CbuttonSIZE.Width * scaleFactor );

      GroupBarItemHeight = (int) ((float) GetGroupBarItemHeight() * scaleFactor);

      HeaderHeight = (int) ((float) GetGroupBarHeaderHeight() * scaleFactor);

      CollapsedWidth = (int) ((float) GetCollapsedWidth() * scaleFactor);

      ResumeLayout();
      Invalidate();
    }

    /// <summary>
    /// A value the user has set (the Changed flag) is returned as stored. Otherwise the logical
    /// default is converted to device units. Visual-style themes use ThemeStyleItemHeight (30) in
    /// place of nItemHeight (22).
    /// </summary>
    private int GetGroupBarItemHeight()
    {
      if(isGroupBarItemHeightChanged)
      {
        return this.nItemHeight;
      }

      if(ThemeHelper.IsVisualStyleBasedTheme(this))
      {
        return (int) DpiAware.LogicalToDeviceUnits(this.ThemeStyleItemHeight);
      }

      return (int) DpiAware.LogicalToDeviceUnits(this.nItemHeight);
    }

    /// <summary>
    /// Follows the same rule as GetGroupBarItemHeight: a user-set value is returned as stored, and
    /// the default is converted to device units.
    /// </summary>
    private int GetGroupBarHeaderHeight()
    {
      if(isGroupBarHeaderHeightChanged)
      {
        return this.nHeaderHeight;
      }

      return (int) DpiAware.LogicalToDeviceUnits(this.nHeaderHeight);
    }

    private int GetCollapsedWidth()
    {
      if(isCollapsedWidthChanged)
      {
        return this.m_nCollapsedWidth;
      }

      return (int) DpiAware.LogicalToDeviceUnits(this.m_nCollapsedWidth);
    }

    private int GetNavigationPaneHeight()
    {
      if(isNavigationPaneHeightChanged)
      {
        return this.nNavigationPaneHeight;
      }

      return (int)DpiAware.LogicalToDeviceUnits(this.nNavigationPaneHeight);
    }

    private int GetNavigationButtonWidth()
    {
      if(isNavigationButtonWidthChanged)
      {
        return this.nNavigationButtonWidth;
      }

      return (int)DpiAware.LogicalToDeviceUnits(this.nNavigationButtonWidth);
    }

    #region Implementation
    /// <SUMMARY>
    /// The current scrollbar position.
    /// </SUMMARY>
    [EditorBrowsable( EditorBrowsableState.Never )]
    internal int AutoScrollPosition = 1;

    /// <SUMMARY>
    /// The frame for the current scroller.
    /// </SUMMARY>
    internal ScrollersFrame frame = new ScrollersFrame();
        #endregion

    #region Protected data members
    /// <SUMMARY>
    /// The leading text margin in pixels.
    /// </SUMMARY>
    protected int nTxtOffset = (int) DpiAware.LogicalToDeviceUnits(4f);
    // "protected" fields for one-to-one props
    protected bool      bShowChevron = true;

    private bool        showNavigationPane = true;
    protected TextAlignment  nAlignment = TextAlignment.Center;
    protected GroupLayout nLayout      = GroupLayout.Vertical;
    protected bool   bBarHighlight     = true;
    protected bool      bAnimation    = true;
    protected BorderStyle    bdrStyle     = BorderStyle.Fixed3D;
    protected VisualStyle          vStyle       = VisualStyle.OfficeXP;
        
    protected Cursor    itemCursor    = Cursors.Arrow;

    protected internal ArrayList alNavPaneItems = new ArrayList();
    protected int    nSplitterHeight = (int) DpiAware.LogicalToDeviceUnits(6f);
    /// <summary>
    /// These sizes are kept in logical units and converted by the Get* methods. Fields initialised
    /// through LogicalToDeviceUnits are already in device units.
    /// </summary>
    protected int    nHeaderHeight = 26;
    protected int nNavigationPaneHeight = 32;
    protected int nNavigationButtonWidth = 22;
    protected int     nDropdownButtonWidth = (int) DpiAware.LogicalToDeviceUnits(20);
    protected int     nDropdownButtonModifiedWidth = (int) DpiAware.LogicalToDeviceUnits(12);

    protected Point   ptSplitterDragStart = new Point( -1, -1 );

    protected Color   hdrForeColor     = Color.White;
    protected Color prev_hdrForeColor = Color.White;
    protected Color   hdrBackColor     = SystemColors.ControlDark;
    protected Color prev_hdrBackColor = Color.FromArgb(22, 165, 220);

    protected int   nItemHeight  = 22;
    protected int   nScrollThumbWidth = (int) DpiAware.LogicalToDeviceUnits(18);

    protected int c_nIconSize = (int) DpiAware.LogicalToDeviceUnits(16);

    /// <SUMMARY>
    /// The area in which to display the active pane.
    /// </SUMMARY>
    protected Rectangle   rcClient         = Rectangle.Empty;

    /// <SUMMARY>
    /// The current pane/item.
    /// The element selected for display.
    /// </SUMMARY>
    protected int    nSelectedItem       = -1;

    /// <SUMMARY>
    /// The currently highlighted pane.
    /// </SUMMARY>
    protected int nHighlightItem = -1;

		
    /// <SUMMARY>
    /// Keeps track of the pane for which context menu is being shown
    /// </SUMMARY>
    protected int nContextMenuItem = -1;

    /// <SUMMARY>
    /// The bounds for the scroll up arrow
    /// </SUMMARY>
    protected Rectangle rcScrollUp = Rectangle.Empty;

    /// <SUMMARY>
    /// The bounds for the scroll down arrow
    /// </SUMMARY>
    protected Rectangle rcScrollDown = Rectangle.Empty;

    /// <SUMMARY>
    /// The pane item being renamed.
    /// </SUMMARY>
    protected int nRenameItem = -1;

    /// <SUMMARY>
    /// The list of active items.
    /// </SUMMARY>
    protected internal ArrayList activeItemsList = new ArrayList();

    protected readonly StringFormat m_sfmtTextFormat = new StringFormat(StringFormat.GenericTypographic);
    protected readonly StringFormat m_sfmtHeaderTextFormat = new StringFormat(StringFormat.GenericDefault);
    #endregion

    #region Private data members
    private Color splittercolor = SystemColors.ControlDark;
    private int ThemeStyleItemHeight = 30;
    private Color m_borderColor = Color.Empty;

    private int c_nOffset = (int)DpiAware.LogicalToDeviceUnits(1f);
    private int c_nGroupBarItemBorders = (int)DpiAware.LogicalToDeviceUnits(3f);

    private int c_nPressedOffset = (int)DpiAware.LogicalToDeviceUnits(1f);
    private int c_nPressedGroupBarItemBorders = (int)DpiAware.LogicalToDeviceUnits(3f);

    private bool applyDefaultVisualStyleColor = true;
    private bool indexOnVisibleItems = true;

    private int c_nCollapseButtonWidth = (int)DpiAware.LogicalToDeviceUnits(18f);
    private int c_nCollapseButtonHeight = (int)DpiAware.LogicalToDeviceUnits(18f);
    private int c_nCollapseButtonPadRight = (int)DpiAware.LogicalToDeviceUnits(5f);
    private int c_nCollapseButtonPadTop = (int)DpiAware.LogicalToDeviceUnits(5f);
    private int c_nMinCollapsedWidth = 20;
    private int m_nCollapsedWidth = 32;
    private string m_sCollapsedText = c_sDefaultCollapsedText;
    private Image m_collapseImage = s_defaultCollapseImage;
    private Image m_expandImage = s_defaultExpandImage;
    private string m_sMinimizeButtonToolTip = s_sMinimizeButtonToolTip;
    private string m_sExpandButtonToolTip = s_sExpandButtonToolTip;
    private string m_sGroupBarDropDownToolTip = s_sDropDownToolTip;
    private string m_sNavigationPaneTooltip = s_sNavigationPaneTooltip;
    private Size m_popupClientSize = Size.Empty;
    private PopupResizeMode m_popupResizeMode = PopupResizeMode.Both;

    #endregion

    #region Constructor
    /// <SUMMARY>
    ///  Constructor to instantiate a GroupBar control.
    /// </SUMMARY>
    public GroupBar()
    {
      s_sDropDownToolTip = SR.GetString("GroupBarDropDownToolTip", this);
      s_sExpandButtonToolTip = SR.GetString("GroupBarExpandButtonToolTip", this);
      s_sMinimizeButtonToolTip = SR.GetString("GroupBarMinimizeButtonToolTip", this);
      s_sNavigationPaneTooltip = SR.GetString("GroupBarNavigationPaneTooltip", this);

      //enable double-buffering
      SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | WhidbeyCompatibleControlStyles.DoubleBuffer, true );

                      // Create the GroupBar collection. This will contain all the items.
      cllnGroupBarItems = new GroupBar.GroupBarItemCollection( this );

      AllowDrop = true;
      ContextMenuHelper.SetContextMenu(this, null);

      // Create the scroll timer.
      tmrScrolling  = new Timer();
      tmrScrolling.Interval = 200;
      tmrScrolling.Tick += new EventHandler( ScrollTimerEventHandler );


      // If the themes are enabled, let's make the unmanaged calls to get the
      // theme information.
      if (XPThemes.IsThemedOS)
      {
        // Theme drawing objects are created only on a themed OS. Otherwise tdButton and
        // tdScrollBar stay unset.
        tdButton    = new ThemedControlDrawing("BUTTON");
        tdScrollBar = new ThemedControlDrawing("SCROLLBAR");
      }
            
      // And finally, initialize the tooltip.
      compToolTip = new ToolTip();
      compToolTip.SetToolTip( this, string.Empty );
      compToolTip.Popup += new PopupEventHandler(CompToolTip_Popup);
      compToolTip.Draw += DrawOffice2016ToolTip ;

      menuProvider = MenuProviderFactory.CreateContextMenuProvider();

      this.hdrFont = new Font("Arial", 12, FontStyle.Bold);
      this.gDefaultCursor = Cursors.Default;

      // Item text stays on one line, is centred vertically and is cut with an ellipsis.
      m_sfmtTextFormat.LineAlignment   = StringAlignment.Center;
      m_sfmtTextFormat.Trimming        = StringTrimming.EllipsisCharacter;
      m_sfmtTextFormat.FormatFlags     = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;

      this.CbuttonSIZE = new Size(18, 18);
      this.CTRLSIZE    = this.Size;
      this.GBIheight = this.GetGroupBarItemHeight();
      this.GHeaderHeight = this.GetGroupBarHeaderHeight();
      this.HeaderFONT  = this.HeaderFont;
      this.GBCWidth = this.GetCollapsedWidth();

      // Struct sizes for the gesture interop calls are computed once here.
      this._gestureConfigSize = Marshal.SizeOf<MultiTouch.GESTURECONFIG>(new MultiTouch.GESTURECONFIG());
      this._gestureInfoSize = Marshal.SizeOf<GESTUREINFO>(new GESTUREINFO());
      this.themeStyle = new GroupBarVisualStyle(new GroupBarStyleInfoIdentity(this));

      // A visual theme that has been set application-wide is applied to each new instance.
      if (SkinManager.IsThemeChanged)
      {
        SkinManager.SetVisualStyle(this, SkinManager.ApplicationVisualTheme);
      }

      IconFontHelper.RegisterIcons();
    }
    #endregion

    #region Public Methods
    /// <SUMMART>
    /// Instantiate the inplace rename textbox and make it visible.
    /// </SUMMARY>
    /// <PARAM name="nindex">The index of the item for which in-place rename is desired</PARAM>
    public virtual void InplaceRenameItem( int nindex )
    {
      // Out-of-range indexes and disabled groups are ignored.
      if ( !this.GroupExists( nindex ) )
        return;

      GroupBarItem gpaneitem = activeItemsList[nindex] as GroupBarItem;
      if (!gpaneitem.Enabled)
        return;
      // The textbox is created on first use and reused afterwards. RenameComplete is attached only
      // here, so it is subscribed once.
      if ( this.ctrlRename == null )
      {
        this.ctrlRename = new RenameTextBox();
        Controls.Add( this.ctrlRename );
        this.ctrlRename.RenameComplete += new RenameCompleteEventHandler(GroupBar_RenameComplete);
      }

      nRenameItem = nindex;
      ctrlRename.BeginRename( GetGroupBarItemBounds(nindex), gpaneitem.Text );
    }



    /// <SUMMARY>
    /// Cancels the in-place editing session if one is in progress
    /// </SUMMARY>
    public virtual void CancelInplaceRenameItem()
    {
                  // If there is an inplace textbox on the View,
                  // make it invisible.
      if ( ctrlRename != null && ctrlRename.Visible )
      {
        ctrlRename.EndRename( true );
      }
    }
    #endregion


    #region GroupBar Designer Invoke Implementation
        int IGroupBarDesignerInvoke.GetGroupAtLocation(Point pt)
        {
            // Points outside the client area map to no group, returned as -1.
            if (this.ClientRectangle.Contains(pt))
                return this.GetItemFromPoint(pt);
            else
                return -1;
        }

        #endregion

    #region Event processing/Overridables
    /// <SUMMARY>
    /// Called when an item from the GroupBar collection is Removed.
    /// This method needs to be called when removing an item from the collection
    /// and is done automatically when using GroupBarItem.Delete()
    /// </SUMMARY>
    /// <PARAM name="item">the GroupBar item whose removal has been notified</PARAM>
    protected internal void NotifyGroupBarOfItemRemoval(GroupBarItem item)
    {
      // The stored highlight and context-menu indexes would point at the wrong row once the list
      // shifts, so both are cleared.
      nHighlightItem = -1;
      nContextMenuItem = -1;

      // The item must still be in activeItemsList at this point, since IndexOf returns -1
      // otherwise.
      int nindex = activeItemsList.IndexOf(item);         
      if(nindex == nSelectedItem)
      {
        // The fallback prefers the previous group, and the next group is used only when more than
        // two groups exist. Example: removing selected group 0 out of two leaves nSelectedItem
        // unchanged and only hides the removed group's client.
        int ntempselection = nSelectedItem;
        if (nindex - 1 >= 0)
          ntempselection = nindex - 1;
        else if (nindex + 1 < activeItemsList.Count)
        {
          if (activeItemsList.Count > 2)
            ntempselection = nindex + 1;
        }

        if (ntempselection == nSelectedItem)
        {
          if ( item.Client != null )
            item.Client.Visible = false;
        }
        else
          SelectItem(ntempselection, nSelectedItem);
      }
      else if (nindex < nSelectedItem)
        nSelectedItem -- ;

      if(alNavPaneItems.Contains(item))
        alNavPaneItems.Remove(item);

    }



    protected bool GroupExists(int ngroup)
    {
      // -1, the value used for "no selection", fails this check.
      return (ngroup >= 0 && ngroup < activeItemsList.Count) ;
    }

    /// <SUMMARY>
    /// This gets called through the GroupBarItem's event mechanism
    /// whenever one of the properties of it gets changed.
    /// </SUMMARY>
    /// <PARAM name="obj">The item whose property value has changed</PARAM>
    /// <PARAM name="args">Event Args containing the name of the property which changed</PARAM>
    protected void PropChangedHandler( object obj, PropertyChangedEventArgs args )
    {
      GroupBarItem grpaneitem = obj as GroupBarItem;
      if(grpaneitem == null)
        return;

      if(args.PropertyName == "InNavigationPane")
      {
        nHighlightItem = -1;
        nContextMenuItem = -1;

        this.RecalculateGroupBarLayout();
        SetActiveClientBounds();
        this.Invalidate(true);
        return;
      }

      // Visibility changes are handled only at run time. In the designer they fall through to a
      // repaint of the single row.
      if(this.DesignMode == false && args.PropertyName == "Visible")
      {
        nHighlightItem = -1;
        nContextMenuItem = -1;

        if (grpaneitem.Visible == false)
        {
          int nindex = this.activeItemsList.IndexOf(grpaneitem);
          if(nindex == this.nSelectedItem)
          {
            // Unlike removal, only the previous group is tried. Hiding the selected first group
            // just hides its client.
            if (nindex - 1 >= 0)
              this.SelectItem(nindex - 1, this.nSelectedItem);
            else
            {
              if(grpaneitem.Client != null)
                grpaneitem.Client.Visible = false;
            }
          }
          else if (nindex < nSelectedItem)
            nSelectedItem --;

          if(alNavPaneItems.Contains(grpaneitem))
            alNavPaneItems.Remove(grpaneitem);
        }

        this.RecalculateGroupBarLayout();
        SetActiveClientBounds();
        this.Invalidate(true);
        return;
      }

      // Any other property change repaints only that item's own row.
      Invalidate(GetGroupBarItemBounds(activeItemsList.IndexOf(grpaneitem)), false);
    }
    /// <SUMMARY>
    /// Responds to in-place rename events.
    /// This is the EventHandler for the event fired from the GroupPane collection
    /// </SUMMARY>
    /// <param name="sender">the GroupBar containing the inplace renamed item</param>
    /// <param name="arg">event data containing Old name and Item index</param>
    protected virtual void GroupBar_RenameComplete(object sender, RenameCompleteEventArgs arg)
    {
      // nRenameItem must still hold the renamed index. It is reset only after the event, so
      // handlers see the right index.
      string newname = arg.NewName;  
      GroupBarItem g = activeItemsList[nRenameItem] as GroupBarItem;
      string oldname = g.Text;
      // Text is assigned only when the new name is non-null and differs. The renamed event is
      // raised either way, carrying the old name captured before assignment.
      if ( newname != null && !oldname.Equals( newname ) )
      {
        g.Text = newname;
      }

      // Finally, repaint the GroupBar.
      Invalidate();

      //finally, fire the rename item event..
      OnGroupBarItemRenamed(new GroupItemRenamedEventArgs(nRenameItem, oldname, newname));
      nRenameItem = -1;
    }

    /// <SUMMARY>
    /// If implemented in a derived class, GroupPaneItemSelected event is fired.
    /// This event is fired whenever a GroupPaneItem is selected.
    /// </SUMMARY>
    /// <remarks>Call the base class method first if overriding this method.
    /// This event is fired before the animation takes place.
    /// </remarks>
    /// <PARAM name="arg">Event parameter for the respective event</PARAM>
    protected virtual void OnGroupBarItemSelected(EventArgs arg)
    {
      if (this.GroupBarItemSelected != null)
        this.GroupBarItemSelected(this, arg);
    }

    /// <SUMMARY>
    /// Called when the selected GroupPaneItem is changing
    /// </SUMMARY>
    /// <PARAM name="arg">Event parameter for the respective event</PARAM>
    protected virtual void OnGroupBarItemSelectionChanging(GroupBarItemSelectionChangingEventArgs arg)
    {
      if (this.GroupBarItemSelectionChanging != null)
        this.GroupBarItemSelectionChanging(this, arg);
    }

    /// <SUMMARY>
    /// Fires the GroupBarItemAdded event
    /// This method needs to be called when adding an item to the collection.
    /// Currently this function is called by the public AddItem() member function
    /// </SUMMARY>
    /// <PARAM name="item">The item which is added to the collection</PARAM>
    protected internal void FireGroupBarItemAddedEvent(GroupBarItem item)
    {
      this.OnGroupBarItemAdded(new GroupBarItemEventArgs(item));
    }

    /// <SUMMARY>
    /// If implemented in a derived class, GroupBarItemAdded event is fired.
    /// This event is fired whenever a new item is added to GroupBarItem collection
    /// </SUMMARY>
    /// <remarks>Call the base class method first if overriding this method.</remarks>
    /// <PARAM name="arg">Event parameter for the respective event</PARAM>
    protected virtual void OnGroupBarItemAdded(GroupBarItemEventArgs arg)
    {
      if (this.GroupBarItemAdded != null)
        this.GroupBarItemAdded(this, arg);
    }

    /// <SUMMARY>
    /// Fires the GroupBarItemRemoved event
    /// This method needs to be called when removing an item from the collection. Currently this
    /// method is called by the public RemoveItemAt() member function.
    /// </SUMMARY>
    /// <PARAM name="item">The item which is about to be removed.</PARAM>
    protected internal void FireGroupBarItemRemovedEvent(GroupBarItem item)
    {
      this.OnGroupBarItemRemoved(new GroupBarItemEventArgs(item));
    }

    /// <SUMMARY>
    /// If implemented in a derived class, GroupBarItemRemoved event is fired.
    /// This event is fired whenever an item is removed from GroupBarItem collection
    /// </SUMMARY>
    /// <remarks>Call the base class method first if overriding this method.</remarks>
    /// <PARAM name="arg">Event parameter for the respective event</PARAM>
    protected virtual void OnGroupBarItemRemoved(GroupBarItemEventArgs arg)
    {
      if (this.GroupBarItemRemoved != null)
        this.GroupBarItemRemoved(this, arg);
    }

    /// <SUMMARY>
    /// If implemented in a derived class, GroupPaneRenamed event is fired.
    /// This event is fired whenever GroupPaneItem is renamed
    /// </SUMMARY>
    /// <remarks>Call the base class method first if overriding this method.</remarks>
    /// <PARAM name="arg">Event parameter for the respective event</PARAM>
    protected virtual void OnGroupBarItemRenamed(GroupItemRenamedEventArgs arg)
    {
      if (this.GroupBarItemRenamed != null)
        this.GroupBarItemRenamed(this, arg);
    }

    /// <SUMMARY>
    /// If implemented in a derived class, ShowContextMenu event is fired.
    /// This event if fired when a GroupBar Item is right clicked
    /// </SUMMARY>
    /// <remarks>Call the base class method first if overriding this method.</remarks>
    /// <PARAM name="arg">Event parameter for the respective event</PARAM>
    protected virtual void OnShowContextMenu(EventArgs arg)
    {
      if (this.ShowContextMenu != null)
        this.ShowContextMenu(this, arg);
    }

    /// <SUMMARY>
    /// If implemented in a derived class, ProvideGroupBarItemBrush event is fired.
    /// This event is fired just before an item is drawn for which a brush has been
    /// provided using SetItemBrush( id, Color) method
    /// </SUMMARY>
    /// <remarks>Call the base class method first if overriding this method.</remarks>
    /// <PARAM name="arg">Event parameter for the respective event</PARAM>
    protected virtual void OnProvideGroupBarItemBrush(ProvideGroupBarItemBrushEventArgs arg)
    {
      if (this.ProvideGroupBarItemBrush != null)
        this.ProvideGroupBarItemBrush(this, arg);
    }

    /// <SUMMARY>
    /// Selects the GroupPaneItem (via animation)
    /// </SUMMARY>
    /// <PARAM name="newselected">newer GroupPaneItem to be selected</PARAM>
    /// <PARAM name="oldselected">current GroupPaneItem</PARAM>
    /// <returns>The currently selected item which may be different from the passed parameter</returns>
    protected virtual int SelectItem(int newselected, int oldselected)
    {
      // Reselecting the current group does nothing and raises no events.
      if (newselected == oldselected)
        return oldselected;

      // When IndexOnVisibleItems is false, the indexes in the event are mapped through
      // GetItemIndex. Otherwise they are positions in activeItemsList.
      var args = this.IndexOnVisibleItems ?
        new GroupBarItemSelectionChangingEventArgs(newselected, oldselected)
        : new GroupBarItemSelectionChangingEventArgs(this.GetItemIndex(newselected), this.GetItemIndex(oldselected));
      
      // Handlers can cancel through args.Cancel. The selection then stays as it was and
      // GroupBarItemSelected is not raised.
      this.OnGroupBarItemSelectionChanging(args);
      if (args.Cancel)
        return oldselected;

      // In collapsed mode the new client is not parented here and its handle is not created.
      if (Collapsed == false)
        this.SelectItemExpanded(newselected, oldselected);

      // This is read before nSelectedItem changes and is handed to the popup calls below.
      var prevSelected = this.SelItem;
      nSelectedItem = newselected;

      // Animation needs a valid old group to slide from. With no old group, or with bAnimation
      // off, the old client is hidden and the layout is recomputed in one step.
      if ( this.GroupExists(oldselected) && bAnimation )
      {
        this.ActivateSelection(newselected, oldselected);
        this.Refresh();
      }
      else
      {
        if (this.GroupExists(oldselected))
        {
          GroupBarItem g = activeItemsList[oldselected] as GroupBarItem;
          if ( g.Client != null )
            g.Client.Visible = false;
        }
        this.RecalculateGroupBarLayout();
        SetActiveClientBounds();
        Refresh();
      }
      // This is raised after the animation has finished, because ActivateSelection blocks until
      // its last frame.
      this.OnGroupBarItemSelected(EventArgs.Empty);

      if (Collapsed && ItemPopupOpened)
      {
        if (this.PopupAutoClose)
          this.HidePopup(prevSelected);
        else
          SelectItemCollapsed(prevSelected);
      }
      // Every path returns the oldselected argument.
      return oldselected;
    }

    /// <summary>
    /// m_bAllowItemPopup lets this reopen the popup once, and it is cleared after ShowItemPopup.
    /// </summary>
    private void SelectItemCollapsed(GroupBarItem prevSelected)
    {
      if (m_bAllowItemPopup == false)
        return;

      ShowItemPopup(prevSelected);
      m_bAllowItemPopup = false;
    }

    /// <summary>
    /// Makes sure the new group's client has a handle and is a child of this control before it is
    /// laid out, then repaints the affected rows.
    /// </summary>
    private void SelectItemExpanded(int newselected, int oldselected)
    {
      Control ctrl = (activeItemsList[newselected] as GroupBarItem).Client;
      if ( ctrl != null && !ctrl.IsHandleCreated )
        ctrl.CreateControl();

      // if the user hasm't added the control in the Client Area, we need to add it.
      if ( ctrl != null )
      {
        if(ctrl.Parent == null || ctrl.Parent.Equals(this) == false)
          Controls.Add( ctrl );
      }

      Invalidate(this.GetGroupBarItemBounds(newselected), false);
      if (this.GroupExists(oldselected))
        Invalidate(this.GetGroupBarItemBounds(oldselected), false);

      // With integrated scrolling, the row after each selected group is narrowed for the scroll
      // thumb, so that row is repainted too.
      if(bIntegratedScrolling)
      {
        if (this.GroupExists(oldselected + 1))
          Invalidate(this.GetGroupBarItemBounds(oldselected + 1), false);

        if (this.GroupExists(newselected + 1))
          Invalidate(this.GetGroupBarItemBounds(newselected + 1), false);
      }


      // if scroll is needed, the rcclient needs to be adjusted for omitting the selected
      // scroller button
      if (bIntegratedScrolling && oldselected + 1 == activeItemsList.Count)
        rcClient.Height += GetGroupBarItemHeight();
    }

    /// <SUMMARY>
    /// Method to animate the selection
    /// </SUMMARY>
    /// <PARAM name="newselected">newly selected GroupPaneItem</PARAM>
    /// <PARAM name="oldselected">current GroupPaneItem</PARAM>
    protected virtual void ActivateSelection(int newselected, int oldselected)
    {
      int            nDragsteps  = 5;

      GroupBarItem gNewselected     = activeItemsList[newselected] as GroupBarItem;
      GroupBarItem gOldselected     = activeItemsList[oldselected] as GroupBarItem;

      int        nCurheight     = rcClient.Height;
      int        nDragcount     = 0;
      int        nDragblocks    = nDragsteps;
      if (nDragblocks <= 0)
        nDragblocks = 1;
      // Worked example: an rcClient height of 303 gives a step of 303 / 5 = 60. The frames move
      // the rows 60, 60, 60, 60 and then 63, because the remainder is folded into the last step,
      // so the rows travel exactly 303 pixels in all. A height of 1 or less runs no frames.
      int        nDragstep      = nCurheight / nDragblocks;
      if (nDragstep == 0)
        nDragstep = 1;

      bool       bisscrlldown   = false;
      int        nStart         = 0;
      int        nEnd           = 0;

      // Selecting an earlier group moves the rows between the two groups downward, and selecting a
      // later one moves them up. Only rows nStart + 1 through nEnd move.
      if (newselected < oldselected)
      {
        bisscrlldown = true;
        nStart       = newselected;
        nEnd         = oldselected;
      }
      else
      {
        nStart = oldselected;
        nEnd   = newselected;
      }

      int         nCount    = activeItemsList.Count;
      Rectangle[] rcpos   = new Rectangle[nCount];

      // The start positions are read while nSelectedItem still names the old group, so rcpos holds
      // the layout from before the switch. nSelectedItem is set to the new group right after,
      // before any frame is drawn.
      nSelectedItem = oldselected;

      // Get the scroller positions.
      for ( int nIndex = 0; nIndex < nCount; nIndex++ )
        rcpos[nIndex] = GetGroupBarItemBounds(nIndex );

      //Have to update for nSelectedItem for new selected button.    
      nSelectedItem = newselected;

      int clientRectBottom = rcpos[nStart].Bottom;

      int nClosestVisibleItemBelowSelected = 0;
      if (bIntegratedScrolling)
      {
        // This is the lower edge of the area below the moving block: the top of the first row
        // after nEnd, or the control's bottom. With integrated scrolling, when the new group is
        // the last row, one item height is kept free at the bottom.
        nClosestVisibleItemBelowSelected = (nEnd + 1 < nCount) ? rcpos[nEnd + 1].Top : ((nEnd != newselected) ? Bounds.Height : (Bounds.Height - GetGroupBarItemHeight()));
      }
      else
      {
        nClosestVisibleItemBelowSelected = ((nEnd + 1 < nCount) ? rcpos[nEnd + 1].Top : Bounds.Height);
      }

      object newClientBorderStyle = null;
      object oldClientBorderStyle = null;

      // Clients that expose a BorderStyle property are drawn borderless while they slide. The
      // original value is saved here and written back after the loop. Controls without that
      // property are left as they are.
      if (gOldselected.Client != null )
      {
        Control c = gOldselected.Client;
        PropertyInfo pi = c.GetType().GetProperty("BorderStyle");
        if (pi != null)
        {
          oldClientBorderStyle  = pi.GetValue(c, new object[]{});
          c.GetType().GetProperty("BorderStyle").SetValue(c, BorderStyle.None, new object[]{});
          c.Refresh();
        }
      }

      if (gNewselected.Client != null )
      {
        Control c = gNewselected.Client;
        PropertyInfo pi = c.GetType().GetProperty("BorderStyle");
        if (pi != null)
        {
          newClientBorderStyle = pi.GetValue(c, new object[]{});
          c.GetType().GetProperty("BorderStyle").SetValue(c, BorderStyle.None, new object[]{});
          c.Refresh();
        }
      }

      // Frames are paced by polling Environment.TickCount at 30 ms intervals on the calling
      // thread. The method returns only after the last frame.
      int nInterval = Environment.TickCount + 30;
      while (nCurheight - nDragstep >= 1)
      {
        if (Environment.TickCount >= nInterval)
        {
          nCurheight  -= nDragstep;
          nDragcount  += nDragstep;

          // Once the remaining height is no larger than one step, the remainder is added to the
          // step. The final frame then closes the gap and the loop condition fails.
          if ( nCurheight <= nDragstep )
            nDragstep += nCurheight;

                          // Move the pane item rectangles.
          for (int i = nStart + 1; i <= nEnd; i++)
          {
            if (bisscrlldown)
              rcpos[i].Y += nDragstep;
            else
              rcpos[i].Y -= nDragstep;
            rcpos[i].Height = GetGroupBarItemHeight();
          }

          Rectangle rc1;
          Rectangle rc2;

          // rc1 runs from the bottom of the first row in range to the top of the first moving row.
          // rc2 runs from the last moving row down to the next fixed edge. One grows and the other
          // shrinks each frame.
          rc1 = Rectangle.FromLTRB( rcClient.Left, clientRectBottom,
                                    rcClient.Right, rcpos[nStart + 1].Top );

          rc2 = Rectangle.FromLTRB( rcClient.Left, rcpos[nEnd].Bottom,
                                    rcClient.Right, nClosestVisibleItemBelowSelected);

          // Moving down, the new group's client takes the upper area and the old one the lower
          // area. Moving up, the roles swap, matching where each group's client sits below its
          // row.
          SetActiveClientBounds(gOldselected, rc2, rc1, bisscrlldown);
          SetActiveClientBounds(gNewselected, rc1, rc2, bisscrlldown);

          // The new client is shown only when the bar is expanded.
          if(gNewselected.Client != null && gNewselected.Client.Visible == false)
            gNewselected.Client.Visible = !Collapsed;

                          // Redraw the effected items.
          for ( int nIndex = nStart + 1; nIndex <= nEnd; nIndex++ )
          {
            Rectangle sclrect = rcpos[nIndex];

            if(bIntegratedScrolling)
            {
              if (nIndex == nSelectedItem || nIndex == nSelectedItem + 1)
                CorrectRectForScrollThumbWidth(ref sclrect);
            }

            Invalidate(sclrect, false);
          }

          if(gNewselected != null && gNewselected.Client != null )
          {
            Rectangle rbound = gNewselected.Client.Bounds;
            // The area is grown by one pixel on the left, top and right so the border that OnPaint
            // draws around rcClient is repainted along with the client.
            this.Invalidate(new Rectangle(rbound.Left - 1,
                                          rbound.Top - 1,
                                          rbound.Width + 2,
                                          rbound.Height + 1));
          }
          nInterval = Environment.TickCount + 30;
        }
      }

      // The final layout is computed from the new nSelectedItem before the borders are restored
      // and the old client is hidden.
      RecalculateGroupBarLayout();
      SetActiveClientBounds();

      if ( gOldselected.Client != null)
      {
        Control c = gOldselected.Client;
        PropertyInfo pi = c.GetType().GetProperty("BorderStyle");
        if (pi != null)
          pi.SetValue(c, oldClientBorderStyle, new object[]{});
      }
      if ( gNewselected.Client != null)
      {
        Control c = gNewselected.Client;
        PropertyInfo pi = c.GetType().GetProperty("BorderStyle");
        if (pi != null)
          pi.SetValue(c, newClientBorderStyle, new object[]{});
      }

      if (gOldselected.Client != null)
        gOldselected.Client.Visible = false;
    }

    /// <SUMMARY>
    /// Places the Controls within the available space after a pane is expanded
    /// </SUMMARY>
    /// <PARAM name="rc1">Rectangle surrounding the new pane</PARAM>
    /// <PARAM name="rc2">Rectangle surrounding the previous pane</PARAM>
    /// <PARAM name="bscrlldown">true for downward expansion</PARAM>
    protected void SetActiveClientBounds(GroupBarItem group, Rectangle rc1,
                                                           Rectangle rc2, bool bscrlldown)
    {
      Control ctrl              = group.Client;


      if (bscrlldown)
      {
        if ( ctrl != null )
        {
          ctrl.Bounds =
            new Rectangle( rc1.Left, rc1.Top, rc1.Width, rc1.Height );
          // Update paints the client at once. The animation loop does not return to the message
          // loop between frames, so the intermediate positions are only seen through calls like
          // this.
          ctrl.Update();
        }
        else
          Invalidate(rc1, false);

      }
      else
      {
        if ( ctrl != null )
        {
          ctrl.Bounds =
            new Rectangle( rc2.Left, rc2.Top, rc2.Width, rc2.Height );
          ctrl.Update();
        }
        else
          Invalidate(rc2, false);
      }
    }

    /// <SUMMARY>
    /// Helper method required to decide if the menu and toolbar colors need to be changed
    /// </SUMMARY>
    protected override void OnSystemColorsChanged(EventArgs e)
    {
      // Shared menu color tables are updated when the system palette changes.
      base.OnSystemColorsChanged (e);
      MenuColors.SysColorsChanged(false);
      Office2003Colors.SysColorsChanged(false);
    }

    /// <summary>
    /// This is the client rectangle less the border: 2 px per side for Fixed3D and 1 px for
    /// FixedSingle, plus the theme border thickness under visual-style themes. Example: 200 × 400
    /// with Fixed3D gives 196 × 396.
    /// </summary>
    protected internal Rectangle GetBoundedRectangle()
    {
      Rectangle crec = ClientRectangle;

      if (BorderStyle == BorderStyle.Fixed3D)
        crec.Inflate(-2, -2);
      else if (BorderStyle == BorderStyle.FixedSingle)
        crec.Inflate(-1, -1);
      if(ThemeHelper.IsVisualStyleBasedTheme(this))
        crec.Inflate(-this.ThemeStyle.BorderThickness, -this.ThemeStyle.BorderThickness);
      return crec;

    }

    #endregion

    #region Paint and Draw

    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      this.Invalidate();
      base.OnSizeChanged (e);
      // The size is recorded only at design time, and only when touch mode is off.
      if (!this.EnableTouchMode && this.DesignMode)
        this.CTRLSIZE = this.Size;
    }

    /// <summary>
    /// Colors are refreshed before anything is drawn. The client border and theme border come after
    /// the rows so they sit on top, and base.OnPaint runs last so Paint handlers draw over
    /// everything.
    /// </summary>
    protected override void OnPaint (PaintEventArgs e)
    {
      MenuColors.UpdateMenuColors();
      Office2003Colors.UpdateMenuColors();

      if(bStackedMode == false)
        DrawRegularGroupBar(e.Graphics);
      else
        DrawStackedGroupBar(e.Graphics);
      if(bDrawClientBorder)
        DrawSelectedGroupClientBorder(e.Graphics,
                          new Rectangle(rcClient.Left - 1, rcClient.Top - 1, rcClient.Width + 2, rcClient.Height + 2));
      if (ThemeHelper.IsVisualStyleBasedTheme(this))
      {
        this.OnDrawBorder(e.Graphics, this.ClientRectangle);
      }
      base.OnPaint(e);
    }

    protected virtual void DrawRegularGroupBar(Graphics gph)
    {
      Rectangle  crec         = ClientRectangle;

      if (ThemeHelper.IsVisualStyleBasedTheme(this))
        this.OnDrawBackground(gph);

      bool isMirrored = this.GetIsMirrored();

      if (bdrStyle == BorderStyle.Fixed3D)
      {
        using(CMirroredDrawer cmdrw = new CMirroredDrawer(gph, crec, isMirrored))
        {
          Rectangle rc = crec;
          if(isMirrored)
            rc.X += rc.Width;
          ControlPaint.DrawBorder3D(cmdrw.VirtualGfx, rc, Border3DStyle.Sunken);
        }
      }
      else if (bdrStyle == BorderStyle.FixedSingle)
      {
        Color borderClr = BorderColor;
        if(ThemeHelper.IsVisualStyleBasedTheme(this) == false)
          ControlPaint.DrawBorder(gph, this.ClientRectangle, borderClr, ButtonBorderStyle.Solid);
      }

      int      nIndex;
      
      // With no groups, only the border is drawn.
      if(activeItemsList.Count <= 0)
        return;

      Rectangle crecSplitter;

      crec          = GetBoundedRectangle();
      crecSplitter =
          new Rectangle( crec.Left, crec.Top, crec.Width, GetGroupBarItemHeight() );

      int nGroups = activeItemsList.Count;

      // Scroll mode starts when the rows need more height than is available, for example 10 rows ×
      // 22 = 220 > 200.
      isScrollBarNeeded = (activeItemsList.Count * GetGroupBarItemHeight()) 
          > GetBoundedRectangle().Height;

      if(isScrollBarNeeded && StackedMode == false)
      {
        // In scroll mode each row is drawn at its own Bounds. Otherwise rows stack from the top,
        // and the row after the selected group starts at rcClient.Bottom.
        for ( int nCounter = 0; nCounter < activeItemsList.Count; nCounter++ )
        {
          GroupBarItem item = activeItemsList[nCounter] as GroupBarItem;
          Rectangle rc = item.Bounds;
          if(bIntegratedScrolling)
          {
            if (nCounter == nSelectedItem || nCounter == nSelectedItem + 1)
            {
              CorrectRectForScrollThumbWidth(ref rc);
            }
          }

          if (!ThemeHelper.IsVisualStyleBasedTheme(this))
            DrawGroupBarItem( gph, nCounter, rc );
          else
            this.OnDrawGroupBarItem(gph, nCounter, rc);

                      
          if ( item.LargeImageMode )
            DrawGroupBarImage( gph, nCounter, rc );
          else
            DrawGroupBarIcon( gph, nCounter, rc );

          if (!ThemeHelper.IsVisualStyleBasedTheme(this))
            DrawGroupBarText(gph, nCounter, rc);
          else
            this.OnDrawGroupBarText(gph, nCounter, rc);

          if ( nCounter == nSelectedItem && rcClient.Height > 0 )
            crecSplitter.Y = rcClient.Bottom;
          else
            crecSplitter.Y += crecSplitter.Height;

          crecSplitter.Height = GetGroupBarItemHeight();
        }
      }
      else
      {
        for ( nIndex = 0; nIndex < nGroups; nIndex++ )
        {
          Rectangle rc = crecSplitter;
          if(bIntegratedScrolling)
          {
            if (nIndex == nSelectedItem || nIndex == nSelectedItem + 1)
              CorrectRectForScrollThumbWidth(ref rc);
          }

          GroupBarItem item = activeItemsList[nIndex] as GroupBarItem;
          if (!ThemeHelper.IsVisualStyleBasedTheme(this))
            DrawGroupBarItem( gph, nIndex, rc);
          else
            this.OnDrawGroupBarItem(gph, nIndex, rc);

          if ( item.LargeImageMode )
            DrawGroupBarImage( gph, nIndex, rc );
          else
            DrawGroupBarIcon( gph, nIndex, rc );

          if (!ThemeHelper.IsVisualStyleBasedTheme(this))
            DrawGroupBarText(gph, nIndex, rc);
          else
            this.OnDrawGroupBarText(gph, nIndex, rc);

          if ( nIndex == nSelectedItem && rcClient.Height > 0 )
            crecSplitter.Y = rcClient.Bottom;
          else
            crecSplitter.Y += crecSplitter.Height;

          crecSplitter.Height = GetGroupBarItemHeight();
        }
      }
      if(this.bIntegratedScrolling)
      {
        // When the last group is selected, the scroll thumb gets its own box in the bottom row,
        // placed on the left when the control is mirrored.
        if (nSelectedItem == (activeItemsList.Count - 1))
        {
          Rectangle rt = new Rectangle(isMirrored ? crec.Left : (crec.Right - nScrollThumbWidth), crec.Bottom - GetGroupBarItemHeight(), 
            nScrollThumbWidth, GetGroupBarItemHeight());
          DrawScrollThumb(gph, false, rt);
        }
      }
      if(!ThemeHelper.IsVisualStyleBasedTheme(this))
        return;
      this.OnDrawBorder(gph);

    }
    #endregion
  }
}
