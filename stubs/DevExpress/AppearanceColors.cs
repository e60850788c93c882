// Stands in for the colour parts of DevExpress.Utils.AppearanceObject, with the DefaultBoolean enum and the behaviour
// manager the monitor's designer creates.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        False,
        Default
    }

    public partial class AppearanceObject
    {
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Color _borderColor = Color.Empty;

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; OnChanged(); }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; OnChanged(); }
        }

        /// <summary>The font to draw with: this one's when it is used, else the given one.</summary>
        internal Font FontOr(Font font)
        {
            return Options.UseFont && Font != null ? Font : font;
        }

        internal Color BackColorOr(Color color)
        {
            return Options.UseBackColor && !BackColor.IsEmpty ? BackColor : color;
        }

        internal Color ForeColorOr(Color color)
        {
            return Options.UseForeColor && !ForeColor.IsEmpty ? ForeColor : color;
        }

        internal Color BorderColorOr(Color color)
        {
            return Options.UseBorderColor && !BorderColor.IsEmpty ? BorderColor : color;
        }
    }

    public partial class AppearanceOptions
    {
        private bool _useBackColor;
        private bool _useForeColor;
        private bool _useBorderColor;

        public bool UseBackColor
        {
            get { return _useBackColor; }
            set { _useBackColor = value; _owner.OnChanged(); }
        }

        public bool UseForeColor
        {
            get { return _useForeColor; }
            set { _useForeColor = value; _owner.OnChanged(); }
        }

        public bool UseBorderColor
        {
            get { return _useBorderColor; }
            set { _useBorderColor = value; _owner.OnChanged(); }
        }
    }
}

namespace DevExpress.Utils.Behaviors
{
    /// <summary>Holds behaviours attached to controls; the monitor attaches none.</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager(IContainer container)
        {
            container?.Add(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
