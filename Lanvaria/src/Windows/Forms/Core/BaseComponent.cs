using System;
using System.ComponentModel;
using Lanvaria.Windows.Forms.Events;
using Lanvaria.WinForms.Theme;

namespace Lanvaria.Windows.Forms.Core
{
    /// <summary>
    /// Represents the base component that supports themes. 
    /// </summary>    
    [ToolboxItem(false)]
    public class BaseComponent : Component, IThemeProvider, IVisualStyle
    {
        string themeName;
        string baseThemeName;
        string visualTheme;
        string controlName = "BaseComponent";
        bool canOverrideStyle;
        bool canApplytheme = true;
        bool isVisualStyleEnabled;
        #region Events

        /// <summary>
        /// Occurs when the ThemeName property has been changed.
        /// </summary>        
        public event ThemeChangedEventHandler ThemeNameChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets theme name of the control.
        /// </summary>        
        [Description("The ThemeName of the control.")]
        [Category("Theme")]
        [DefaultValue(null)]
        public string ThemeName
        {
            get
            {
                return themeName;
            }
            set
            {
                // Setting null when the name is still null (the initial state) is a silent no-op.
                // Any other null assignment throws before anything is changed.
                if (themeName != value)
                {
                    if(value == null)
                        throw new ArgumentNullException("ThemeName", "value cannot be null");

                    (this as IThemeProvider).BaseThemeName = string.Empty;
                    themeName = value;

                    // Computed only after themeName holds the new value, because the helper is
                    // handed this instance. This is the only place the flag is written, so it
                    // reads false until a theme name is assigned.
                    this.isVisualStyleEnabled = ThemeHelper.IsVisualStyleBasedTheme(this);
                    // Order seen by listeners: the base theme name is already empty, then the
                    // override hook runs, then ThemeNameChanged subscribers receive the new name.
                    OnThemeNameChanged(value);
                    RaiseThemeChanged(this, new ThemeChangedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the control elements styles can be overridden by theme style settings.
        /// </summary>        
        [DefaultValue(false)]
        [Category("Theme")]
        [Description("Specifies whether the control elements styles can be overridden by theme style settings.")]
        public bool CanOverrideStyle
        {
            get { return canOverrideStyle; }
            set
            {
                // Returning early keeps OnCanOverrideStyleChanged from firing when the same value
                // is assigned again.
                if (canOverrideStyle == value)
                    return;

                canOverrideStyle = value;
                OnCanOverrideStyleChanged(value);
            }
        }

        /// <summary>
        /// Reachable only through the IThemeProvider interface, which is why the ThemeName setter
        /// casts this. It is reset to empty on each theme name change.
        /// </summary>
        string IThemeProvider.BaseThemeName
        {
            get { return baseThemeName; }
            set
            {
                if (baseThemeName != value)
                    baseThemeName = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the SkinManager theme style can be applied to the control.
        /// </summary>        
        [DefaultValue(true)]
        [Description("Specifies whether the SkinManager theme style can be applied to the control.")]
        [Category("Theme")]
        public bool CanApplyTheme
        {
            get { return canApplytheme; }
            set
            {
                // Returning early keeps OnCanApplyThemeChanged from firing when the same value is
                // assigned again.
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
            // Routed through the virtual GetControlName so subclasses can rename the component for
            // style generation. By default this yields "BaseComponent".
            get { return GetControlName(controlName); }
        }

        string IVisualStyle.VisualTheme
        {
            get { return visualTheme; }
            set
            {
                // The value is kept here first and then routed through ThemeName. Its null check
                // and change detection therefore govern the visual theme too.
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
        [Browsable(false)]
        [Description("Indicates whether the visual style based theme is applied to the control")]
        [Category("Theme")]
        public bool IsVisualStyleEnabled
        {
            get { return isVisualStyleEnabled; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises ThemeNameChanged event.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="args"> A ThemeChangedEventArgs that contains the event data. </param>                
        protected virtual void RaiseThemeChanged(object sender, ThemeChangedEventArgs args)
        {
            // Without subscribers, nothing is invoked.
            if (ThemeNameChanged != null)
                ThemeNameChanged(sender, args);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method returns the theme name from which the control style (look and feel) must be accessed.
        /// </summary>
        /// <returns>Theme name.</returns>        
        public virtual string GetActiveThemeName()
        {
            // Returns null until a theme name has been set, unless overridden.
            return ThemeName;
        }

        /// <summary>
        /// This method is invoked when a theme name is changed.
        /// </summary>
        /// <param name="themeName"> New theme name. </param>
        public virtual void OnThemeNameChanged(string themeName)
        {

        }

        /// <summary>
        /// This method gets the control name for the style generation.
        /// </summary>
        /// <returns>Control name of the control.</returns>
        public virtual string GetControlName(string controlName)
        {
            return controlName;
        }

        /// <summary>
        /// This method is invoked when the CanApplyTheme property is changed.
        /// </summary>
        /// <param name="canApplyTheme"> True if the theme has to be applied. </param>
        public virtual void OnCanApplyThemeChanged(bool canApplyTheme)
        {

        }

        /// <summary>
        /// This virtual method is invoked when the CanOverrideStyle property has been changed.
        /// </summary>
        /// <param name="canOverriderStyle"> True if the style can be overridden. </param>
        public virtual void OnCanOverrideStyleChanged(bool canOverriderStyle)
        {
        }

        #endregion
    }
}
