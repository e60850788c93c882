using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using Lanvaria.WinForms.Theme;
using Lanvaria.Windows.Forms.Events;
using System.Security.Permissions;

namespace Lanvaria.Windows.Forms.Core
{
    /// <summary>
    /// Represents the base control that supports themes.
    /// </summary>
    [ToolboxItem(false)]
    public class BaseControl : Control, IThemeProvider, IVisualStyle
    {
        string baseTheme = string.Empty;
        string themeName;
        string visualTheme;
        string controlName = "BaseControl";
        bool canOverrideStyle;
        bool canApplytheme = true;
        bool isVisualStyleEnabled;       

        /// <summary>
        /// Gets or sets the theme name of the control
        /// </summary>
        [DefaultValue(null)]
        [Description("The ThemeName of the control.")]
        [Category("Theme")]
        public string ThemeName
        {
            get { return themeName; }
            set
            {

                // Null is rejected only on a real change. The field starts null, so assigning null
                // before any theme is set does nothing instead of throwing.
                if (themeName != value)
                {
                    if(value == null)
                        throw new ArgumentNullException("ThemeName", "value cannot be null");

                    (this as IThemeProvider).BaseThemeName = string.Empty;
                    themeName = value;

                    // The check runs after the new name is stored, because it receives this
                    // instance. The flag is written nowhere else, so it stays false until a theme
                    // name is first set.
                    this.isVisualStyleEnabled = ThemeHelper.IsVisualStyleBasedTheme(this);
                    // The virtual hook runs before external ThemeNameChanged subscribers. Both run
                    // after the base theme name has already been cleared to empty.
                    OnThemeNameChanged(value);
                    RaiseThemeChanged(this, new ThemeChangedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Occurs when the ThemeName property has been changed.
        /// </summary>
        public event ThemeChangedEventHandler ThemeNameChanged;

        /// <summary>
        /// Gets or sets whether the control elements styles can be overridden by theme style settings.
        /// </summary>
        [Category("Theme")]
        [Description("Specifies whether the control elements styles can be overridden by theme style settings.")]
        [DefaultValue(false)]
        public bool CanOverrideStyle
        {
            get { return canOverrideStyle; }
            set
            {
                // The guard makes OnCanOverrideStyleChanged fire only when the value actually
                // changes.
                if (canOverrideStyle == value)
                    return;

                canOverrideStyle = value;
                OnCanOverrideStyleChanged(value);
            }
        }

        /// <summary>
        /// Explicit implementation, hence the cast in the ThemeName setter. Every ThemeName change
        /// resets this to empty.
        /// </summary>
        string IThemeProvider.BaseThemeName
        {
            get { return baseTheme; }
            set
            {
                if (baseTheme != value)
                    baseTheme = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the SkinManager theme style has been applied to the control.
        /// </summary>
        [DefaultValue(true)]
        [Category("Theme")]
        [Description("Specifies whether the SkinManager theme style has been applied to the control.")]
        public bool CanApplyTheme
        {
            get { return canApplytheme; }
            set
            {
                // The guard makes OnCanApplyThemeChanged fire only when the value actually
                // changes.
                if (canApplytheme == value)
                    return;

                canApplytheme = value;
                OnCanApplyThemeChanged(value);
            }
        }

        /// <summary>
        /// Gets the control name of the control.
        /// </summary>        
        public string ControlName
        {
            // Passes through the virtual GetControlName so a derived class can substitute the
            // name. The base returns "BaseControl" unchanged.
            get { return GetControlName(controlName); }
        }

        string IVisualStyle.VisualTheme
        {
            get { return visualTheme; }
            set
            {
                // Stored before forwarding. ThemeName then applies its own change check and null
                // rule to the same value.
                if (visualTheme != value)
                {
                    visualTheme = value;
                    ThemeName = value;
                }
            }
        }

        /// <summary>
        /// Indicates whether the visual style based theme is applied to the control
        /// </summary>
        [DefaultValue(false)]
        [Category("Theme")]
        [Browsable(false)]
        [Description("Indicates whether the visual style based theme is applied to the control")]
        public bool IsVisualStyleEnabled
        {
            get { return isVisualStyleEnabled; }
        }

        /// <summary>
        /// Raiser of the theme changed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">A ThemeChangedEventArgs that contains the event data.</param>        
        protected virtual void RaiseThemeChanged(object sender, ThemeChangedEventArgs args)
        {
            // With no subscribers, raising does nothing instead of throwing.
            if (ThemeNameChanged != null)
                ThemeNameChanged(sender, args);
        }

        /// <summary>
        /// Returns the theme name from which the control style (look and feel) must be accessed.
        /// </summary>
        public virtual string GetActiveThemeName()
        {
            // Null until a theme name has been set.
            return ThemeName;
        }

        /// <summary>
        /// This method is invoked when a theme name is changed.
        /// </summary>
        /// <param name="themeName">New theme name.</param>        
        public virtual void OnThemeNameChanged(string themeName)
        {

        }

        /// <summary>
        /// This method gets a control name for the style generation.
        /// </summary>        
        public virtual string GetControlName(string controlName)
        {
            return controlName;
        }

        /// <summary>
        /// This method is invoked when the CanApplyTheme property has been changed.
        /// </summary>        
        public virtual void OnCanApplyThemeChanged(bool canApplyTheme)
        {

        }

        /// <summary>
        /// This method is invoked when the CanOverrideStyle property has been changed.
        /// </summary>        
        public virtual void OnCanOverrideStyleChanged(bool canOverrideStyle)
        {
        }
    }
}
