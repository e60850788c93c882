using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// One group of a GroupBar: a header with text and an image or icon, and the client control
    /// shown while the group is selected.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false), DefaultProperty("Text")]
    public class GroupBarItem : Component
    {
        private string strText = string.Empty;
        private Control client;
        private Image image;
        private Image navigationPaneImage;
        private Icon icon;
        private Icon navigationPaneIcon;
        private bool bEnabled = true;
        private bool bVisible = true;
        private bool bLargeImageMode;
        private bool bInNavigationPane;
        private string toolTipText = string.Empty;
        private object objTag;
        private Rectangle rcBounds = Rectangle.Empty;

        /// <summary>
        /// The GroupBar this item belongs to, set by the GroupBarItemCollection.
        /// </summary>
        protected internal GroupBar groupBar;

        /// <summary>
        /// Raised when a property that affects the GroupBar's layout or drawing changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public GroupBarItem()
        {
        }

        public GroupBarItem(string text, Control client)
        {
            this.strText = text;
            this.client = client;
        }

        /// <summary>
        /// Gets / sets the text shown in the item's header.
        /// </summary>
        [Localizable(true)]
        [Category("Appearance")]
        public string Text
        {
            get { return strText; }
            set
            {
                if (strText == value)
                    return;
                strText = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        /// <summary>
        /// Gets / sets the control shown in the client area while this item is selected.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(null)]
        public Control Client
        {
            get { return client; }
            set
            {
                if (client == value)
                    return;
                client = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Client"));
            }
        }

        /// <summary>
        /// Gets / sets the image drawn in the header in large image mode.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        public Image Image
        {
            get { return image; }
            set
            {
                if (image == value)
                    return;
                image = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Image"));
            }
        }

        /// <summary>
        /// Gets / sets the image drawn for this item in the navigation pane; Image when not set.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        public Image NavigationPaneImage
        {
            get { return navigationPaneImage; }
            set
            {
                if (navigationPaneImage == value)
                    return;
                navigationPaneImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs("NavigationPaneImage"));
            }
        }

        /// <summary>
        /// Gets / sets the icon drawn in the header when not in large image mode.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        public Icon Icon
        {
            get { return icon; }
            set
            {
                if (icon == value)
                    return;
                icon = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Icon"));
            }
        }

        /// <summary>
        /// Gets / sets the icon drawn for this item in the navigation pane; Icon when not set.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        public Icon NavigationPaneIcon
        {
            get { return navigationPaneIcon; }
            set
            {
                if (navigationPaneIcon == value)
                    return;
                navigationPaneIcon = value;
                OnPropertyChanged(new PropertyChangedEventArgs("NavigationPaneIcon"));
            }
        }

        /// <summary>
        /// Indicates whether Image (true) or Icon (false) is drawn.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool LargeImageMode
        {
            get { return bLargeImageMode; }
            set
            {
                if (bLargeImageMode == value)
                    return;
                bLargeImageMode = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LargeImageMode"));
            }
        }

        /// <summary>
        /// Indicates whether the item can be selected.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool Enabled
        {
            get { return bEnabled; }
            set
            {
                if (bEnabled == value)
                    return;
                bEnabled = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Enabled"));
            }
        }

        /// <summary>
        /// Indicates whether the item is shown in the GroupBar.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool Visible
        {
            get { return bVisible; }
            set
            {
                if (bVisible == value)
                    return;
                bVisible = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Visible"));
            }
        }

        /// <summary>
        /// In stacked mode, indicates whether the item is shown as a button in the navigation pane
        /// rather than as a header row.
        /// </summary>
        [Category("Stacked Mode")]
        [DefaultValue(false)]
        public bool InNavigationPane
        {
            get { return bInNavigationPane; }
            set
            {
                if (bInNavigationPane == value)
                    return;
                bInNavigationPane = value;
                OnPropertyChanged(new PropertyChangedEventArgs("InNavigationPane"));
            }
        }

        /// <summary>
        /// Gets / sets the tooltip shown over the item's header.
        /// </summary>
        [Localizable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        public string ToolTipText
        {
            get { return toolTipText; }
            set { toolTipText = value; }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        public object Tag
        {
            get { return objTag; }
            set { objTag = value; }
        }

        /// <summary>
        /// The bounds of the item's header, set by the GroupBar's layout.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle Bounds
        {
            get { return rcBounds; }
            set { rcBounds = value; }
        }

        /// <summary>
        /// The GroupBar that holds this item.
        /// </summary>
        [Browsable(false)]
        public GroupBar GroupBar
        {
            get { return groupBar; }
        }

        /// <summary>
        /// Removes the item from its GroupBar.
        /// </summary>
        public void Delete()
        {
            if (groupBar != null)
                groupBar.GroupBarItems.Remove(this);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        public override string ToString()
        {
            return strText;
        }
    }
}
