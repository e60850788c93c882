// Stands in for DevExpress.LookAndFeel and DevExpress.Skins: a control's skin name and the skin's named options, which
// the controls read when they draw.
using System;
using System.Collections.Generic;

namespace DevExpress.LookAndFeel
{
    /// <summary>The skin a control asks for; raises StyleChanged when it or the skin's options change.</summary>
    public class UserLookAndFeel
    {
        private string _skinName = "Default";
        private bool _useDefaultLookAndFeel = true;

        public UserLookAndFeel()
        {
            Skin = new Skins.Skin();
            Skin.Changed += (s, e) => OnStyleChanged();
        }

        internal event EventHandler StyleChanged;

        public string SkinName
        {
            get { return _skinName; }
            set { _skinName = value; OnStyleChanged(); }
        }

        public bool UseDefaultLookAndFeel
        {
            get { return _useDefaultLookAndFeel; }
            set { _useDefaultLookAndFeel = value; OnStyleChanged(); }
        }

        internal Skins.Skin Skin { get; }

        private void OnStyleChanged()
        {
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Names of skins.</summary>
    public static class SkinStyle
    {
        public const string VisualStudio2013Blue = "Visual Studio 2013 Blue";
    }
}

namespace DevExpress.Skins
{
    /// <summary>The options of a look and feel's skin, by key.</summary>
    public class Skin
    {
        internal Skin()
        {
            Properties = new SkinProperties(this);
        }

        internal event EventHandler Changed;

        public SkinProperties Properties { get; }

        internal bool GetBool(object key)
        {
            return Properties[key] is bool b && b;
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SkinProperties
    {
        private readonly Skin _owner;
        private readonly Dictionary<object, object> _values = new Dictionary<object, object>();

        internal SkinProperties(Skin owner)
        {
            _owner = owner;
        }

        public object this[object key]
        {
            get { return _values.TryGetValue(key, out var value) ? value : null; }
            set { _values[key] = value; _owner.OnChanged(); }
        }
    }

    /// <summary>The grid and tree skin options.</summary>
    public static class GridSkins
    {
        /// <summary>Whether a tree draws the lines that join a node to its parent.</summary>
        public const string OptShowTreeLine = "ShowTreeLine";

        public static Skin GetSkin(LookAndFeel.UserLookAndFeel lookAndFeel)
        {
            return lookAndFeel.Skin;
        }
    }
}
