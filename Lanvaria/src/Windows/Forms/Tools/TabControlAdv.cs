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

        private int m_deselected = -1;
        private bool m_changing;

        /// <summary>
        /// While SelectedIndexChanging runs this is still the page being left, on every runtime
        /// (some already move the index before Selecting).
        /// </summary>
        public new int SelectedIndex
        {
            get { return m_changing ? m_deselected : base.SelectedIndex; }
            set { base.SelectedIndex = value; }
        }

        protected override void OnDeselecting(TabControlCancelEventArgs e)
        {
            m_deselected = base.SelectedIndex;
            base.OnDeselecting(e);
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (e.Cancel || e.Action != TabControlAction.Selecting)
                return;
            SelectedIndexChangingEventArgs args = new SelectedIndexChangingEventArgs(e.TabPageIndex);
            m_changing = true;
            try
            {
                SelectedIndexChanging?.Invoke(this, args);
            }
            finally
            {
                m_changing = false;
            }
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
