using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// A tab control of TabPageAdv pages. Before a switch, SelectedIndexChanging is raised with the
    /// new index; a handler that sets Cancel keeps the current page, whether the switch comes from
    /// a click or from SelectedIndex/SelectedTab.
    /// </summary>
    public class TabControlAdv : TabControl, ISupportInitialize
    {
        public event SelectedIndexChangingEventHandler SelectedIndexChanging;

        public Font ActiveTabFont { get; set; }

        public Color ActiveTabForeColor { get; set; }

        public Color InActiveTabForeColor { get; set; }

        public Color CloseButtonForeColor { get; set; }

        public Color CloseButtonHoverForeColor { get; set; }

        public Color CloseButtonPressedForeColor { get; set; }

        public Color SeparatorColor { get; set; }

        public bool ShowSeparator { get; set; }

        public Color TabPanelBackColor { get; set; }

        public Size BeforeTouchSize { get; set; }

        public bool ThemesEnabled { get; set; }

        /// <summary>The renderer type of the tabs, e.g. typeof(TabRendererDockingWhidbey).</summary>
        public Type TabStyle { get; set; }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (e.Cancel || e.Action != TabControlAction.Selecting)
                return;
            SelectedIndexChangingEventArgs args = new SelectedIndexChangingEventArgs(e.TabPageIndex);
            SelectedIndexChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
