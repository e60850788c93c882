using System;
using System.ComponentModel;
using System.Drawing;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents each item in the GroupView.
    /// </summary>
	[TypeConverterAttribute(typeof(global::Lanvaria.Windows.Forms.Tools.Design.GroupViewItemConverter))]
	[ToolboxItem(false), DefaultProperty("Text")]
    public class GroupViewItem
    {
        /// <summary>
        /// Used by the parameterless constructor as the initial Text and ToolTipText.
        /// </summary>
        public const string GroupViewItemName = "GroupViewItem";
        #region Fields (8)

        /// <summary>
        /// Starts at 0, which matches the DefaultValue(0) on ItemXSpacing.
        /// ShouldSerializeItemXSpacing and ResetItemXSpacing use 2 as their reference value
        /// instead.
        /// </summary>
        protected int nItemXSpacing;
        private string m_tooltipText = string.Empty;
        protected int nItemYSpacing = 5;
        protected string strText = string.Empty;
        protected int nImage = -1;
        protected bool bEnabled = true;
        protected object objTag;
        private bool m_bVisible = true;
        /// <summary>
        /// Reserved for controlling the painting of the DrawingRectangle.
        /// </summary>
        protected internal GroupView groupViewCtrl;

        #endregion Fields 


        /// <summary>
        /// Gets / sets the tooltip text for the GroupViewItem.
        /// </summary>
		[Localizable(true)]
		[Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ToolTipText
		{
			get 
			{ 
				return m_tooltipText;
			}
			set
			{
				// String equality compares contents, so assigning the same text again raises no
				// PropertyChanged event.
				if (m_tooltipText == value)
					return;

				m_tooltipText = value;
				this.OnPropertyChanged (new PropertyChangedEventArgs("ToolTipText"));
			}
		}

		[Description("Gets/Sets the value to change the Position of the GroupViewItem.")]
		[Category("Behavior")]
		[DefaultValue(0)]
		public int ItemXSpacing
		{
			get
			{
				return this.nItemXSpacing;
			}
			set
			{
				// An item with no owning GroupView ignores the assignment and keeps its old
				// spacing, so set this after the item is added. This setter raises no
				// PropertyChanged event; it repaints the owner directly.
				if (nItemXSpacing == value || this.GroupView == null)
					return; 

				this.nItemXSpacing = value;
				this.GroupView.Invalidate();
			}
		}
		/// <summary>
		/// The designer finds this method and ResetItemXSpacing by naming convention. Spacing is
		/// written to designer code for any value other than 2.
		/// </summary>
		protected bool ShouldSerializeItemXSpacing()
		{
			return this.nItemXSpacing != 2;
		}
		public void ResetItemXSpacing()
		{
			this.nItemXSpacing = 2;
		}



        /// <summary>
        /// Gets / sets the height between adjacent GroupViewItems.
        /// </summary>
		[Category("Appearance - Spacing")]
		[Description("Gets / sets the height between adjacent GroupViewItems.")]
		[Localizable(true)]
		[DefaultValue(5)]
        public int ItemYSpacing
        {
            get
            {
                return this.nItemYSpacing;
            }
            set
            {
                if (this.nItemYSpacing == value)
                    return;

				// The owner is read and invalidated only when the item already belongs to a
				// GroupView.
				this.nItemYSpacing = ( this.GroupView != null && this.GroupView.ItemYSpacing == value ? this.GroupView.ItemYSpacing : value);
                if (this.GroupView != null)
                    this.GroupView.Invalidate();
            }
        }



        /// <summary>
        /// Gets / sets the drawing rectangle of the GroupViewItem.
        /// </summary>
        internal Rectangle Bounds
        {
            get
            {
                return m_bounds;
            }
            set
            {
                // Bounds is layout state only: it raises no event and causes no repaint.
                if (m_bounds == value)
                    return;
                m_bounds = value;
            }
        }
        private Rectangle m_bounds = Rectangle.Empty;



        /// <summary>
        /// Marked to hide certain GroupViewItems.
        /// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Indicates whether the GroupViewItem is visible.")]
		public bool Visible
        {
            set
            {
                if (value == m_bVisible)
                    return;
                m_bVisible = value;

                // This uses the owner's property-name constant so that a handler on the GroupView
                // side can match the name it expects.
                this.OnPropertyChanged (new PropertyChangedEventArgs(GroupView.DEF_PROPERTY_NAME_VISIBLE) );
            }
            get
            {
                return m_bVisible;
            }
        }
        /// <summary>
        /// Occurs when a property value of the GroupViewItem changes.
        /// </summary>
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

		#region Properties (9)


        /// <summary>
        /// Gets / sets the string of the GroupViewItem.
        /// </summary>
		[Localizable(true)]
		[Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string Text
		{
			get 
			{ 
				return this.strText;
			}
			set
			{
				if (strText == value)
					return;

				this.strText = value;

				this.OnPropertyChanged (new PropertyChangedEventArgs("Text"));
			}
		}


        /// <summary>
        /// Gets / sets the image on the GroupViewItem.
        /// </summary>
		[Localizable(true)]
		public int ImageIndex
		{
			get 
			{ 
				return this.nImage;
			}
			set
			{
				if (nImage == value)
					return;

				this.nImage = value;

				this.OnPropertyChanged (new PropertyChangedEventArgs("ImageIndex"));
			}
		}

        /// <summary>
        /// Determines whether the GroupViewItem is enabled for user interaction.
        /// </summary>
		[Localizable(true)]
		public bool Enabled
		{
			get 
			{ 
				return this.bEnabled;
			}
			set
			{
				if (this.bEnabled == value)
					return;
				this.bEnabled = value;

				this.OnPropertyChanged (new PropertyChangedEventArgs("Enabled"));
			}
		}
        /// <summary>
        /// Gets / sets the object that contains data about the GroupViewItem.
        /// </summary>
		[TypeConverter(typeof(StringConverter))]
		[DefaultValue(null)]
		[Description("Gets / sets the object that contains data about the GroupViewItem.")]
		[Category("Data")]
		public object Tag
		{
			get 
			{ 
				return this.objTag;
			}
			set
			{
				// Tag is plain attached data, so setting it never raises PropertyChanged or
				// repaints.
				this.objTag = value;
			}
		}

        /// <summary>
        /// Gets the GroupView that owns the GroupViewItem.
        /// </summary>
		[Browsable(false)]
		public GroupView GroupView
		{
			get
			{
				// This is null until the owning control assigns groupViewCtrl.
				return this.groupViewCtrl;
			}
		}


		#endregion Properties

        /// <summary>
        /// Initializes a new instance of the GroupViewItem class.
        /// </summary>
        public GroupViewItem()
        {
            // A new item shows the type name as both its text and its tooltip until real values
            // are assigned.
            this.strText = GroupViewItemName;
			this.m_tooltipText = GroupViewItemName;
        }

        /// <summary>
        /// Initializes a new instance of the GroupViewItem class.
        /// </summary>
        /// <param name="name">The string of the GroupViewItem.</param>
        /// <param name="image">Index of image.</param>
		public GroupViewItem(string name, int image)
		{
			this.strText = name;
			this.nImage = image;
			// In every overload without a tooltipText parameter, the tooltip copies the name.
			this.m_tooltipText = name;
		}

        /// <summary>
        /// Initializes a new instance of the GroupViewItem class.
        /// </summary>
        /// <param name="name">The string of the GroupViewItem.</param>
        /// <param name="image">Index of image.</param>
        /// <param name="enabled">Indicates whether the GroupViewItem is enable for the user to interaction.</param>
		public GroupViewItem(string name, int image, bool enabled)
		{
			this.strText = name;
			this.nImage = image;
			this.bEnabled = enabled;
			this.m_tooltipText = name;
		}

        /// <summary>
        /// Initializes a new instance of the GroupViewItem class.
        /// </summary>
        /// <param name="name">The string of the GroupViewItem.</param>
        /// <param name="image">Index of image.</param>
        /// <param name="tagObject">Contains information about a control.</param>
		public GroupViewItem(string name, int image, object tagObject)
		{
			this.strText = name;
			this.nImage = image;
			this.objTag = tagObject;
			this.m_tooltipText = name;
		}

        /// <summary>
        /// Initializes a new instance of the GroupViewItem class.
        /// </summary>
        /// <param name="name">The string of the GroupViewItem.</param>
        /// <param name="image">Index of image.</param>
        /// <param name="enabled">Indicates whether the GroupViewItem is enable for the user to interaction.</param>
        /// <param name="tagObject">Contains information about a control.</param>
		public GroupViewItem(string name, int image, bool enabled, object tagObject)
		{
			this.strText = name;
			this.nImage = image;
			this.bEnabled = enabled;
			this.objTag = tagObject;
			this.m_tooltipText = name;
		}

        /// <summary>
        /// Initializes a new instance of the GroupViewItem class.
        /// </summary>
        /// <param name="name">The string of the GroupViewItem.</param>
        /// <param name="image">Index of image.</param>
        /// <param name="enabled">Indicates whether the GroupViewItem is enable for the user to interaction.</param>
        /// <param name="tagObject">Contains information about a control.</param>
        /// <param name="tooltipText">The tooltip text of the GroupViewItem.</param>
		public GroupViewItem(string name, int image, bool enabled, object tagObject, string tooltipText)
		{
			this.strText = name;
			this.nImage = image;
			this.bEnabled = enabled;
			this.objTag = tagObject;
			this.m_tooltipText = tooltipText;
		}
		/// <summary>
		/// This overload sets visibility, but the tooltip still defaults to the name.
		/// </summary>
		public GroupViewItem(string name, int image, bool enabled, object tagObject, bool bVisible)
		{
			this.strText = name;
			this.nImage = image;
			this.bEnabled = enabled;
			this.objTag = tagObject;
			this.m_tooltipText = name;
			this.m_bVisible = bVisible;
		}
		public GroupViewItem(string name, int image, bool enabled, object tagObject, string tooltipText, bool bVisible)
		{
			this.strText = name;
			this.nImage = image;
			this.bEnabled = enabled;
			this.objTag = tagObject;
			this.m_tooltipText = tooltipText;
			this.m_bVisible = bVisible;
		}

		/// <summary>
		/// This is called only after a backing field has really changed, so handlers read the new
		/// value from the sender.
		/// </summary>
		protected void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, args);
		}
    }
}
