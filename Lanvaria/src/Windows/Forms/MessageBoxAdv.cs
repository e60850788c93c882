using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Shows message boxes in the Metro, Office 2013 or Office 2016 style and holds the settings
    /// the boxes read: fonts, caption, size limits and colours.
    /// </summary>
    public static class MessageBoxAdv
    {
        /// <summary>
        /// The look of the boxes Show builds.
        /// </summary>
        public enum Style
        {
            Metro,
            Office2013,
            Office2016
        }

        private static Size s_maximumSize = SystemInformation.WorkingArea.Size;
        private static MetroColorTable s_metroColorTable;
        private static readonly Dictionary<string, Image> s_buttonImages = new Dictionary<string, Image>();

        /// <summary>
        /// Set once MaximumSize is assigned; until then a fixed box keeps its computed width.
        /// </summary>
        internal static bool isMaximumSizeChanged;

        /// <summary>
        /// Details of the box being shown; empty when it has none.
        /// </summary>
        internal static string detailsText = string.Empty;

        /// <summary>
        /// The look of the boxes Show builds.
        /// </summary>
        public static Style MessageBoxStyle { get; set; }

        /// <summary>
        /// Font of the buttons; null keeps the boxes' own.
        /// </summary>
        public static Font ButtonFont { get; set; }

        /// <summary>
        /// Font of the caption; null keeps the boxes' own.
        /// </summary>
        public static Font CaptionFont { get; set; }

        /// <summary>
        /// Font of the details pane; null keeps the boxes' own.
        /// </summary>
        public static Font DetailsFont { get; set; }

        /// <summary>
        /// Font of the message; null keeps the boxes' own.
        /// </summary>
        public static Font MessageFont { get; set; }

        /// <summary>
        /// Whether the user can resize a box.
        /// </summary>
        public static bool CanResize { get; set; }

        /// <summary>
        /// Alignment of the caption text.
        /// </summary>
        public static HorizontalAlignment CaptionAlign { get; set; }

        /// <summary>
        /// Whether a box casts a shadow.
        /// </summary>
        public static bool DropShadow { get; set; }

        /// <summary>
        /// Colour scheme of the Metro box.
        /// </summary>
        public static Office2007Theme Office2007Theme { get; set; }

        /// <summary>
        /// Largest size of a box; the message wraps 70 pixels inside its width.
        /// </summary>
        public static Size MaximumSize
        {
            get { return s_maximumSize; }
            set
            {
                s_maximumSize = value;
                isMaximumSizeChanged = true;
            }
        }

        /// <summary>
        /// Colours of the Metro box; unless set, the table of the Office 2007 colour scheme.
        /// </summary>
        public static MetroColorTable MetroColorTable
        {
            get { return s_metroColorTable ?? MetroColorTable.FromScheme(Office2007Theme); }
            set { s_metroColorTable = value; }
        }

        /// <summary>
        /// Shows a box of the current MessageBoxStyle and returns the button the user chose.
        /// Details, when not empty, go into the box's expandable details pane.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options,
            bool bShowHelpButton, CancelEventHandler helpButtonClickHandler, string details)
        {
            detailsText = details ?? string.Empty;
            try
            {
                Form box;
                switch (MessageBoxStyle)
                {
                    case Style.Office2013:
                        box = new Office2013StyleMessageBoxAdv(owner, text, caption, buttons, icon, defaultButton, options, bShowHelpButton, helpButtonClickHandler);
                        break;
                    case Style.Office2016:
                        box = new Office2016StyleMessageBoxAdv(owner, text, caption, buttons, icon, defaultButton, options, bShowHelpButton, helpButtonClickHandler);
                        break;
                    default:
                        box = new MessageBoxMetroStyleFormAdv(owner, text, caption, buttons, icon, defaultButton, options, bShowHelpButton, helpButtonClickHandler);
                        break;
                }
                using (box)
                {
                    // The Metro box adds its Escape filter itself when its window is created; the
                    // Office boxes are given theirs for the time they are shown.
                    IMessageFilter filter = box is MessageBoxMetroStyleFormAdv ? null : (IMessageFilter)box;
                    if (filter != null)
                        Application.AddMessageFilter(filter);
                    try
                    {
                        return box.ShowDialog(owner);
                    }
                    finally
                    {
                        if (filter != null)
                            Application.RemoveMessageFilter(filter);
                    }
                }
            }
            finally
            {
                detailsText = string.Empty;
            }
        }

        /// <summary>
        /// An image of the boxes' buttons, by file name ("Expand.png", "Collapse.png").
        /// </summary>
        internal static Image GetButtonImage(string name)
        {
            Image image;
            lock (s_buttonImages)
            {
                if (!s_buttonImages.TryGetValue(name, out image))
                {
                    using (Stream stream = typeof(MessageBoxAdv).Assembly.GetManifestResourceStream(typeof(MessageBoxAdv).Namespace + ".Resources." + name))
                    {
                        if (stream == null)
                            return null;
                        using (Bitmap loaded = new Bitmap(stream))
                        {
                            image = new Bitmap(loaded);
                        }
                    }
                    s_buttonImages[name] = image;
                }
            }
            return image;
        }

        /// <summary>
        /// Width a button needs for its text, its image and its padding.
        /// </summary>
        internal static int GetButtonWidth(ButtonAdv button, Graphics g)
        {
            Size textSize = TextRenderer.MeasureText(g, button.Text, button.Font);
            int width = textSize.Width + button.Padding.Horizontal + 16;
            if (button.Image != null)
                width += button.Image.Width + 4;
            return width;
        }
    }
}
