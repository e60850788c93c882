/*
 * A base control that tracks a themes-enabled flag and raises ThemeChanged only when the flag
 * actually changes value. When window message 0x31a arrives, it also schedules a repaint before
 * handing every message on to the base handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using Lanvaria.Windows.Forms.Core;
using Lanvaria.Windows.Forms.Win32;

namespace Lanvaria.Windows.Forms
{
    [ToolboxItem(false)]
    public class ThemedControl : BaseControl
    {
        // Fields
        private bool themesEnabled;

        // Events
        [Description("Fired when the ThemesEnabled property changes.")]
        public event EventHandler ThemeChanged;

        // Methods
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
        protected override void WndProc(ref Message m)
        {
            // Invalidating only schedules a repaint and does not raise ThemeChanged, which fires
            // only from the ThemesEnabled setter.
            if (m.Msg == 0x31a)
            {
                this.Invalidate();
            }
            base.WndProc(ref m);
        }

        protected virtual void OnThemeChanged(EventArgs e)
        {
            if (this.ThemeChanged != null)
            {
                this.ThemeChanged(this, e);
            }
        }


        // Properties
        [DefaultValue(false), Description("Indicates whether themes are enabled for this control.")]
        public virtual bool ThemesEnabled
        {
            get
            {
                return this.themesEnabled;
            }
            set
            {
                // Assigning the current value again is ignored, so handlers never see a change
                // that did not happen.
                if (this.themesEnabled != value)
                {
                    this.themesEnabled = value;
                    this.OnThemeChanged(EventArgs.Empty);
                }
            }
        }
    }
}
