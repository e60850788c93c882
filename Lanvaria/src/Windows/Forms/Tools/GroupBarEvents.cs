using System;
using System.ComponentModel;
using System.Drawing;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Provides data for the GroupBarItemAdded and GroupBarItemRemoved events.
    /// </summary>
    public class GroupBarItemEventArgs : EventArgs
    {
        private GroupBarItem item;

        public GroupBarItemEventArgs(GroupBarItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// The GroupBarItem that was added or removed.
        /// </summary>
        public GroupBarItem Item
        {
            get { return item; }
        }
    }

    public delegate void GroupBarItemEventHandler(object sender, GroupBarItemEventArgs args);

    /// <summary>
    /// Provides data for the GroupBarItemSelectionChanging event. Setting Cancel keeps the old
    /// selection.
    /// </summary>
    public class GroupBarItemSelectionChangingEventArgs : CancelEventArgs
    {
        private int newSelected;
        private int oldSelected;

        public GroupBarItemSelectionChangingEventArgs(int newSelected, int oldSelected)
        {
            this.newSelected = newSelected;
            this.oldSelected = oldSelected;
        }

        /// <summary>
        /// The index of the GroupBarItem about to be selected.
        /// </summary>
        public int NewSelected
        {
            get { return newSelected; }
        }

        /// <summary>
        /// The index of the GroupBarItem selected so far, or -1.
        /// </summary>
        public int OldSelected
        {
            get { return oldSelected; }
        }
    }

    public delegate void GroupBarItemSelectionChangingEventHandler(object sender, GroupBarItemSelectionChangingEventArgs args);

    /// <summary>
    /// Provides data for the GroupBarItemRenamed event.
    /// </summary>
    public class GroupItemRenamedEventArgs : EventArgs
    {
        private int index;
        private string oldName;
        private string newName;

        public GroupItemRenamedEventArgs(int index, string oldName, string newName)
        {
            this.index = index;
            this.oldName = oldName;
            this.newName = newName;
        }

        public int Index
        {
            get { return index; }
        }

        public string OldName
        {
            get { return oldName; }
        }

        public string NewName
        {
            get { return newName; }
        }
    }

    public delegate void GroupItemRenamedEventHandler(object sender, GroupItemRenamedEventArgs args);

    /// <summary>
    /// Provides data for the ProvideGroupBarItemBrush event. A handler sets Brush to fill the
    /// item's header with it.
    /// </summary>
    public class ProvideGroupBarItemBrushEventArgs : EventArgs
    {
        private GroupBarItem item;
        private Rectangle bounds;
        private Brush brush;

        public ProvideGroupBarItemBrushEventArgs(GroupBarItem item, Rectangle bounds)
        {
            this.item = item;
            this.bounds = bounds;
        }

        public GroupBarItem Item
        {
            get { return item; }
        }

        public Rectangle Bounds
        {
            get { return bounds; }
        }

        public Brush Brush
        {
            get { return brush; }
            set { brush = value; }
        }
    }

    public delegate void ProvideGroupBarItemBrushEventHandler(object sender, ProvideGroupBarItemBrushEventArgs args);

    /// <summary>
    /// Provides data for the NavigationPaneDropDownClick event.
    /// </summary>
    public class NavigationPaneDropDownClickEventArgs : EventArgs
    {
        private Point location;

        public NavigationPaneDropDownClickEventArgs(Point location)
        {
            this.location = location;
        }

        /// <summary>
        /// The point, in GroupBar coordinates, below the drop-down button.
        /// </summary>
        public Point Location
        {
            get { return location; }
        }
    }

    public delegate void NavigationPaneDropDownClickEventHandler(object sender, NavigationPaneDropDownClickEventArgs args);

    /// <summary>
    /// Provides data for the RenameTextBox.RenameComplete event.
    /// </summary>
    public class RenameCompleteEventArgs : EventArgs
    {
        private string newName;

        public RenameCompleteEventArgs(string newName)
        {
            this.newName = newName;
        }

        /// <summary>
        /// The text entered, or null when the rename was cancelled.
        /// </summary>
        public string NewName
        {
            get { return newName; }
        }
    }

    public delegate void RenameCompleteEventHandler(object sender, RenameCompleteEventArgs arg);

    /// <summary>
    /// Horizontal alignment of a text.
    /// </summary>
    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Direction in which the groups are laid out.
    /// </summary>
    public enum GroupLayout
    {
        Vertical,
        Horizontal
    }

    /// <summary>
    /// Directions in which the item popup of a collapsed GroupBar may be resized.
    /// </summary>
    public enum PopupResizeMode
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    /// <summary>
    /// How icons are drawn.
    /// </summary>
    public enum IconRenderingMode
    {
        AlphaBlended,
        Normal
    }

    /// <summary>
    /// A control that hosts clients and scrolls them with its own buttons.
    /// </summary>
    public interface IIntegratedScrollContainer
    {
    }

    /// <summary>
    /// Lets a designer find the group under a point.
    /// </summary>
    public interface IGroupBarDesignerInvoke
    {
        int GetGroupAtLocation(Point pt);
    }
}
