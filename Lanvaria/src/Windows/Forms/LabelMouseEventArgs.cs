/*
 * Three MouseEventArgs subclasses carry a mouse event for a CaptionLabel, together with a snapshot
 * of the label's colors, font, text, location and size taken when the args are built. Each
 * property getter returns that snapshot. Each setter updates the snapshot and also writes the same
 * value to the owning label, so an event handler can restyle the label just by assigning to the
 * args. The enter, up and down classes share one layout and differ only in type, which lets
 * handlers tell the events apart by signature.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    public class LabelMouseEnterEventArgs : MouseEventArgs
    {
        /// <summary>
        /// Every property setter writes through to this label, so a setter called while it is null
        /// throws a NullReferenceException.
        /// </summary>
        private CaptionLabel owner;
        private Color foreColor;
        private Size size;
        private Color backColor;
        private Font font;
        private string text;
        private Point location;
        /// <summary>
        /// The mouse data goes straight to MouseEventArgs, and the other arguments only fill the
        /// snapshot fields. The label is never read here, so the caller must pass its current
        /// values for the getters to match it.
        /// </summary>
        public LabelMouseEnterEventArgs(CaptionLabel label, Color lBackColor, Font lFont, string lText, Point lLocation,
            Size lSize, Color lForeColoe, MouseButtons button, int clicks, int x, int y, int delta) :
            base(button, clicks, x, y, delta)
        {
            this.backColor = lBackColor;
            this.font = lFont;
            this.text = lText;
            this.location = lLocation;
            this.size = lSize;
            this.foreColor = lForeColoe;
            this.owner = label;
        }

        /// <summary>
        /// The getter returns the value captured at construction, even if the label's ForeColor has
        /// since changed some other way; only setting it through these args keeps the two in step.
        /// </summary>
        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                // The cache is updated before the label, so a later get on the same args returns
                // what was just assigned.
                foreColor = value;
                owner.ForeColor = value;
            }
        }

        /// <summary>
        /// Assigning here resizes the label itself, not just the value carried by the event.
        /// </summary>
        public Size Size
        {
            get { return size; }
            set
            {
                size = value;
                owner.Size = value;
            }
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                owner.BackColor = value;
            }
        }

        public Font Font
        {
            get { return font; }
            set
            {
                font = value;
                owner.Font = value;
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                owner.Text = value;
            }
        }

        public Point Location
        {
            get { return location; }
            set
            {
                location = value;
                owner.Location = value;
            }
        }
    }

    public class LabelMouseUpEventArgs : MouseEventArgs
    {
        private CaptionLabel owner;
        private Color foreColor;
        private Size size;
        private Color backColor;
        private Font font;
        private string text;
        private Point location;
        /// <summary>
        /// The parameters come in the same order as the enter args: label, back color, font, text,
        /// location, size and fore color, then the button, click count, x, y and wheel delta passed
        /// to the base.
        /// </summary>
        public LabelMouseUpEventArgs(CaptionLabel label, Color lBackColor, Font lFont, string lText, Point lLocation,
            Size lSize, Color lForeColor, MouseButtons button, int clicks, int x, int y, int delta) :
            base(button, clicks, x, y, delta)
        {
            this.backColor = lBackColor;
            this.font = lFont;
            this.text = lText;
            this.location = lLocation;
            this.size = lSize;
            this.foreColor = lForeColor;
            this.owner = label;
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                owner.ForeColor = value;
            }
        }

        public Size Size
        {
            get { return size; }
            set
            {
                size = value;
                owner.Size = value;
            }
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                owner.BackColor = value;
            }
        }

        public Font Font
        {
            get { return font; }
            set
            {
                font = value;
                owner.Font = value;
            }
        }

        /// <summary>
        /// Each assignment changes the label's visible caption at once, as well as the cached copy.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                owner.Text = value;
            }
        }

        public Point Location
        {
            get { return location; }
            set
            {
                location = value;
                owner.Location = value;
            }
        }
    }

    public class LabelMouseDownEventArgs : MouseEventArgs
    {
        private CaptionLabel owner;
        private Color foreColor;
        private Size size;
        private Color backColor;
        private Font font;
        private string text;
        private Point location;
        /// <summary>
        /// lbackColor feeds BackColor; as in the other classes, the getters reflect only these
        /// arguments until a setter runs.
        /// </summary>
        public LabelMouseDownEventArgs(CaptionLabel label, Color lbackColor, Font lFont, string lText, Point lLocation,
            Size lSize, Color lForeColoe, MouseButtons button, int clicks, int x, int y, int delta) :
            base(button, clicks, x, y, delta)
        {
            this.backColor = lbackColor;
            this.font = lFont;
            this.text = lText;
            this.location = lLocation;
            this.size = lSize;
            this.foreColor = lForeColoe;
            this.owner = label;
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                owner.ForeColor = value;
            }
        }

        public Size Size
        {
            get { return size; }
            set
            {
                size = value;
                owner.Size = value;
            }
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                owner.BackColor = value;
            }
        }

        public Font Font
        {
            get { return font; }
            set
            {
                font = value;
                owner.Font = value;
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                owner.Text = value;
            }
        }

        /// <summary>
        /// The setter moves the label within its parent's coordinates, but the X and Y inherited
        /// from MouseEventArgs keep the values given at construction.
        /// </summary>
        public Point Location
        {
            get { return location; }
            set
            {
                location = value;
                owner.Location = value;
            }
        }
    }
}
