// Stands in for DevExpress.Utils.AppearanceObject: the look a control takes, each part used when its Options flag is
// set; with the DefaultBoolean enum and the behaviour manager the monitor's designer creates.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        False,
        Default
    }

    public class AppearanceObject
    {
        private Font _font;
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Color _borderColor = Color.Empty;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
        }

        /// <summary>Raised when a part or an Options flag changes.</summary>
        public event EventHandler Changed;

        public AppearanceOptions Options { get; }

        public Font Font
        {
            get { return _font; }
            set { _font = value; OnChanged(); }
        }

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

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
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

        /// <summary>Gives a control the font and colours that are used.</summary>
        internal void ApplyTo(Control control)
        {
            control.Font = FontOr(control.Font);
            control.BackColor = BackColorOr(control.BackColor);
            control.ForeColor = ForeColorOr(control.ForeColor);
        }
    }

    /// <summary>Which parts of an AppearanceObject are used.</summary>
    public class AppearanceOptions
    {
        private readonly AppearanceObject _owner;
        private bool _useFont;
        private bool _useBackColor;
        private bool _useForeColor;
        private bool _useBorderColor;

        internal AppearanceOptions(AppearanceObject owner)
        {
            _owner = owner;
        }

        public bool UseFont
        {
            get { return _useFont; }
            set { _useFont = value; _owner.OnChanged(); }
        }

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
