/*
 * Drives the GroupBar on the lanvaria view's form. ShowGroupBar shows the form, selects the tab
 * page that holds the bar, pumps pending messages and returns the bar. ClickHeader sends a move, a
 * press and a release at the centre of a header through the control's protected handlers, then
 * pumps messages again. The tests check the order of the selection events, a cancelled change and
 * selection across collapse and expand.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lanvaria.Windows.Forms.Tools;
using PlcHost;
using Xunit;

namespace PLC.Tests
{
    /// <summary>
    /// The GroupBar of the lanvaria view: selecting a group by a click on its header, cancelling a
    /// selection, collapsing and expanding.
    /// </summary>
    [Collection("UI")]
    public class GroupBarTests
    {
        private static GroupBar ShowGroupBar(Form view)
        {
            view.Show();
            TabControl tabs = (TabControl)view.Controls.Find("tabs", true)[0];
            // The bar sits on its own tab page, which has to be selected before the bar is visible
            // and laid out.
            tabs.SelectedTab = (TabPage)view.Controls.Find("groupBarPage", true)[0];
            // DoEvents processes the layout and paint messages queued by showing the form and
            // switching the tab.
            Application.DoEvents();
            return (GroupBar)view.Controls.Find("groupBar", true)[0];
        }

        /// <summary>A left click at the middle of the header of the group at index.</summary>
        private static void ClickHeader(GroupBar groupBar, int index)
        {
            Rectangle rc = groupBar.GetGroupBarItemBounds(index);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, rc.Left + rc.Width / 2, rc.Top + rc.Height / 2, 0);
            // The pointer moves onto the header before the press and release, in the order a real
            // click would arrive.
            foreach (string name in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                Ui.Call(groupBar, typeof(Control), name, e);
            Application.DoEvents();
        }

        [Fact]
        public void ClickOnHeaderShowsItsClientAndRaisesTheEventsInOrder()
        {
            using (Form view = LanvariaView.CreateForm())
            {
                GroupBar groupBar = ShowGroupBar(view);
                // The view's bar has three groups, and group 0 starts out selected.
                Assert.Equal(3, groupBar.GroupBarItems.Count);
                Assert.Equal(0, groupBar.SelectedItem);
                var events = new List<string>();
                groupBar.GroupBarItemSelectionChanging += (s, e) => events.Add("changing " + e.OldSelected + "->" + e.NewSelected);
                groupBar.GroupBarItemSelected += (s, e) => events.Add("selected " + groupBar.SelectedItem);

                ClickHeader(groupBar, 2);

                // Changing is raised with the old and new index before Selected is raised, and
                // SelectedItem is already 2 by the time Selected fires.
                Assert.Equal(new[] { "changing 0->2", "selected 2" }, events);
                Assert.Equal(2, groupBar.SelectedItem);
                Control notes = groupBar.GroupBarItems[2].Client;
                Assert.True(notes.Visible);
                Assert.False(groupBar.GroupBarItems[0].Client.Visible);
                // The client sits between the header rows above it and the bottom of the bar.
                Assert.True(notes.Top >= groupBar.GetGroupBarItemBounds(2).Bottom);
                Assert.True(notes.Height > 0 && notes.Bottom <= groupBar.ClientSize.Height);
            }
        }

        [Fact]
        public void CancelledSelectionKeepsTheOldGroup()
        {
            using (Form view = LanvariaView.CreateForm())
            {
                GroupBar groupBar = ShowGroupBar(view);
                bool selected = false;
                // Cancelling in the Changing handler must stop Selected from being raised and must
                // leave group 0 showing.
                groupBar.GroupBarItemSelectionChanging += (s, e) => e.Cancel = true;
                groupBar.GroupBarItemSelected += (s, e) => selected = true;

                ClickHeader(groupBar, 1);

                Assert.False(selected);
                Assert.Equal(0, groupBar.SelectedItem);
                Assert.True(groupBar.GroupBarItems[0].Client.Visible);
                Assert.False(groupBar.GroupBarItems[1].Client.Visible);
            }
        }

        [Fact]
        public void CollapsingAndExpandingKeepsTheSelectedGroup()
        {
            using (Form view = LanvariaView.CreateForm())
            {
                GroupBar groupBar = ShowGroupBar(view);
                ((CheckBox)view.Controls.Find("stacked", true)[0]).Checked = true;
                // Group 1 is selected first, so the tests can check that collapsing keeps it.
                ClickHeader(groupBar, 1);
                Assert.Equal(1, groupBar.SelectedItem);
                int width = groupBar.Width;
                Control devices = groupBar.GroupBarItems[1].Client;

                // Collapsing shrinks the bar to CollapsedWidth and hides the selected client
                // without changing SelectedItem.
                groupBar.Collapsed = true;
                Application.DoEvents();
                Assert.Equal(groupBar.CollapsedWidth, groupBar.Width);
                Assert.False(devices.Visible);
                Assert.Equal(1, groupBar.SelectedItem);

                // Expanding restores the width measured before collapsing and shows the same
                // client again.
                groupBar.Collapsed = false;
                Application.DoEvents();
                Assert.Equal(width, groupBar.Width);
                Assert.Equal(1, groupBar.SelectedItem);
                Assert.True(devices.Visible);
            }
        }
    }
}
