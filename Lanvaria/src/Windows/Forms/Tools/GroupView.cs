using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
	/// <summary>
	/// The Office 2016 colour schemes of a <see cref="GroupView"/>.
	/// </summary>
	public enum GroupViewOffice2016ColorScheme
	{
		Colorful,
		White,
		DarkGray,
		Black
	}

	/// <summary>
	/// A list of <see cref="GroupViewItem"/>s, one row each (image and text), coloured by an Office 2016
	/// colour scheme; the mouse highlights a row and a click selects it.
	/// </summary>
	[DefaultEvent("GroupViewItemSelected")]
	public class GroupView : Control
	{
		/// <summary>
		/// The property name a GroupViewItem reports when its visibility changes.
		/// </summary>
		public const string DEF_PROPERTY_NAME_VISIBLE = "Visible";

		private readonly GroupViewItemCollection items;
		private int itemYSpacing = 5;
		private int selectedItem = -1;
		private int highlightedItem = -1;
		private ImageList smallImageList;
		private GroupViewOffice2016ColorScheme colorScheme = GroupViewOffice2016ColorScheme.Colorful;
		private GroupViewRenderer colorTable = GroupViewRenderer.GetColorTable(GroupViewOffice2016ColorScheme.Colorful);

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupView"/> class.
		/// </summary>
		public GroupView()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw, true);
			items = new GroupViewItemCollection(this);
		}

		/// <summary>
		/// Occurs when a click has selected an item.
		/// </summary>
		public event EventHandler GroupViewItemSelected;

		/// <summary>
		/// Gets the items.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Collection<GroupViewItem> GroupViewItems
		{
			get { return items; }
		}

		/// <summary>
		/// Gets or sets the space between adjacent items.
		/// </summary>
		[DefaultValue(5), Category("Appearance - Spacing")]
		public int ItemYSpacing
		{
			get { return itemYSpacing; }
			set
			{
				itemYSpacing = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the images the items' ImageIndex points into.
		/// </summary>
		[DefaultValue(null)]
		public ImageList SmallImageList
		{
			get { return smallImageList; }
			set
			{
				smallImageList = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected item, or -1.
		/// </summary>
		[DefaultValue(-1), Browsable(false)]
		public int SelectedItem
		{
			get { return selectedItem; }
			set
			{
				selectedItem = value >= 0 && value < items.Count ? value : -1;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the colour scheme.
		/// </summary>
		[DefaultValue(GroupViewOffice2016ColorScheme.Colorful), Category("Appearance")]
		public GroupViewOffice2016ColorScheme Office2016ColorScheme
		{
			get { return colorScheme; }
			set
			{
				colorScheme = value;
				colorTable = GroupViewRenderer.GetColorTable(value);
				Invalidate();
			}
		}

		/// <summary>
		/// Places the visible items one below the other.
		/// </summary>
		private void LayoutItems()
		{
			int rowHeight = Math.Max(Font.Height, smallImageList != null ? smallImageList.ImageSize.Height : 0) + 6;
			int y = itemYSpacing;
			foreach (GroupViewItem item in items)
			{
				if (!item.Visible)
				{
					item.Bounds = Rectangle.Empty;
					continue;
				}
				item.Bounds = new Rectangle(2 + item.ItemXSpacing, y, Math.Max(0, ClientSize.Width - 4 - item.ItemXSpacing), rowHeight);
				y += rowHeight + item.ItemYSpacing;
			}
		}

		private int GetItemAt(Point point)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].Visible && items[i].Bounds.Contains(point))
					return i;
			}
			return -1;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			LayoutItems();
			Graphics g = e.Graphics;
			using (Brush back = new SolidBrush(Enabled ? colorTable.GroupViewBackColor : colorTable.GroupViewDisabledBackColor))
				g.FillRectangle(back, ClientRectangle);
			for (int i = 0; i < items.Count; i++)
			{
				GroupViewItem item = items[i];
				if (!item.Visible)
					continue;
				Color fill = Color.Empty, border = Color.Empty, text = colorTable.GroupViewForeColor;
				if (!Enabled || !item.Enabled)
					text = colorTable.GroupViewDisabledForeColor;
				else if (i == selectedItem && i == highlightedItem)
				{
					fill = colorTable.GroupViewSelectedHighlightedItemBackColor;
					border = colorTable.GroupViewItemSelectedBorderColor;
					text = colorTable.GroupViewSelectedHighlightedTextColor;
				}
				else if (i == selectedItem)
				{
					fill = colorTable.GroupViewSelectedItemBackColor;
					border = colorTable.GroupViewItemSelectedBorderColor;
					text = colorTable.GroupViewSelectedTextColor;
				}
				else if (i == highlightedItem)
				{
					fill = colorTable.GroupViewHighlightedItemBackColor;
					border = colorTable.GroupViewItemHighlightedBorderColor;
					text = colorTable.GroupViewHighlightedTextColor;
				}
				Rectangle bounds = item.Bounds;
				if (!fill.IsEmpty)
				{
					using (Brush brush = new SolidBrush(fill))
						g.FillRectangle(brush, bounds);
					using (Pen pen = new Pen(border))
						g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
				}
				int x = bounds.X + 4;
				if (smallImageList != null && item.ImageIndex >= 0 && item.ImageIndex < smallImageList.Images.Count)
				{
					int imageTop = bounds.Y + (bounds.Height - smallImageList.ImageSize.Height) / 2;
					smallImageList.Draw(g, x, imageTop, item.ImageIndex);
					x += smallImageList.ImageSize.Width + 4;
				}
				TextRenderer.DrawText(g, item.Text, Font, new Rectangle(x, bounds.Y, bounds.Right - x, bounds.Height), text,
					TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			}
			using (Pen pen = new Pen(Enabled ? colorTable.GroupViewBorderColor : colorTable.GroupViewDisabledBorderColor))
				g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int index = GetItemAt(e.Location);
			if (index != highlightedItem)
			{
				highlightedItem = index;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			highlightedItem = -1;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			int index = GetItemAt(e.Location);
			if (e.Button != MouseButtons.Left || index < 0 || !items[index].Enabled)
				return;
			SelectedItem = index;
			if (GroupViewItemSelected != null)
				GroupViewItemSelected(this, EventArgs.Empty);
		}

		/// <summary>
		/// The items of a GroupView: each added item is given its owner and repaints it on a change.
		/// </summary>
		private class GroupViewItemCollection : Collection<GroupViewItem>
		{
			private readonly GroupView owner;

			public GroupViewItemCollection(GroupView owner)
			{
				this.owner = owner;
			}

			protected override void InsertItem(int index, GroupViewItem item)
			{
				base.InsertItem(index, item);
				Attach(item);
			}

			protected override void SetItem(int index, GroupViewItem item)
			{
				Detach(this[index]);
				base.SetItem(index, item);
				Attach(item);
			}

			protected override void RemoveItem(int index)
			{
				Detach(this[index]);
				base.RemoveItem(index);
				owner.SelectedItem = Math.Min(owner.SelectedItem, Count - 1);
			}

			protected override void ClearItems()
			{
				foreach (GroupViewItem item in this)
					Detach(item);
				base.ClearItems();
				owner.SelectedItem = -1;
			}

			private void Attach(GroupViewItem item)
			{
				item.groupViewCtrl = owner;
				item.PropertyChanged += Item_PropertyChanged;
				owner.Invalidate();
			}

			private void Detach(GroupViewItem item)
			{
				item.groupViewCtrl = null;
				item.PropertyChanged -= Item_PropertyChanged;
				owner.Invalidate();
			}

			private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
			{
				owner.Invalidate();
			}
		}
	}
}
