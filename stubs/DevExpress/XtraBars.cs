// Stands in for DevExpress.XtraBars: the bar manager, its items and a popup menu shown as a WinForms context menu whose
// entries raise the items' ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Top
    }

    /// <summary>Owns the bar items of a form.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        public Control Form { get; set; }

        public List<BarItem> Items { get; } = new List<BarItem>();

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The area at a form's edge where bars dock; no bar docks here, so it takes no room.</summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    /// <summary>A toolbar's settings; it is not shown.</summary>
    public class Bar
    {
        public string BarName { get; set; }

        public string Text { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }
    }

    public class BarItem : Component
    {
        private readonly List<ToolStripItem> _shownAs = new List<ToolStripItem>();
        private string _caption;
        private bool _enabled = true;

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; Update(); }
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; Update(); }
        }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Makes the menu entry that shows this item while a menu is open; it follows Caption and Enabled.</summary>
        internal ToolStripMenuItem CreateMenuItem(AppearanceObject disabledAppearance)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption) { Enabled = Enabled, Tag = disabledAppearance };
            menuItem.Click += (s, e) => ItemClick?.Invoke(this, new ItemClickEventArgs());
            _shownAs.Add(menuItem);
            ApplyTo(menuItem);
            return menuItem;
        }

        internal void MenuClosed(ToolStripItem menuItem)
        {
            _shownAs.Remove(menuItem);
        }

        private void Update()
        {
            foreach (ToolStripItem menuItem in _shownAs)
            {
                ApplyTo(menuItem);
            }
        }

        /// <summary>A disabled entry takes the menu's appearance for disabled entries.</summary>
        private void ApplyTo(ToolStripItem menuItem)
        {
            menuItem.Text = Caption;
            menuItem.Enabled = Enabled;
            AppearanceObject disabled = menuItem.Tag as AppearanceObject;
            if (disabled != null)
            {
                menuItem.BackColor = Enabled ? Color.Empty : disabled.BackColorOr(Color.Empty);
                menuItem.Font = Enabled ? null : disabled.FontOr(null);
            }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A link of a menu to an item.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class MenuAppearance
    {
        public MenuDrawAppearance AppearanceMenu { get; } = new MenuDrawAppearance();
    }

    public class MenuDrawAppearance
    {
        /// <summary>How disabled entries look.</summary>
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    /// <summary>A context menu of bar items, shown at a screen point.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip _menu;

        public PopupMenu(IContainer container)
        {
            container?.Add(this);
        }

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public BarManager Manager { get; set; }

        public MenuAppearance MenuAppearance { get; } = new MenuAppearance();

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Opens the menu with its top-left corner at a point on the screen.</summary>
        public void ShowPopup(Point screenPoint)
        {
            _menu?.Close();
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                menu.Items.Add(link.Item.CreateMenuItem(MenuAppearance.AppearanceMenu.Disabled));
            }
            menu.Closed += (s, e) =>
            {
                for (int i = 0; i < LinksPersistInfo.Count && i < menu.Items.Count; i++)
                {
                    LinksPersistInfo[i].Item.MenuClosed(menu.Items[i]);
                }
                if (_menu == menu)
                {
                    _menu = null;
                }
            };
            _menu = menu;
            menu.Show(screenPoint);
        }
    }
}
