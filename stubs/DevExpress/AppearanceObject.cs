// Stands in for DevExpress.Utils.AppearanceObject: the look a control takes, each part used when its Options flag is set.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        private Font _font;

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

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Which parts of an AppearanceObject are used.</summary>
    public partial class AppearanceOptions
    {
        private readonly AppearanceObject _owner;
        private bool _useFont;

        internal AppearanceOptions(AppearanceObject owner)
        {
            _owner = owner;
        }

        public bool UseFont
        {
            get { return _useFont; }
            set { _useFont = value; _owner.OnChanged(); }
        }
    }
}
