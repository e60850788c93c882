using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools.XPMenus
{
    /// <summary>
    /// A button of an XPToolBar: an image from ImageList, Enabled and Checked state, and Click.
    /// Changing the image or the state repaints the bar that holds it.
    /// </summary>
    public class BarItem
    {
        private bool _enabled = true;
        private bool _checked;
        private int _imageIndex = -1;
        private ImageList _imageList;

        internal XPToolBar Owner;

        public event EventHandler Click;

        public string BarName { get; set; }

        public Font CustomTextFont { get; set; }

        public bool ShowToolTipInPopUp { get; set; }

        public bool SizeToFit { get; set; }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; Owner?.Invalidate(); }
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; Owner?.Invalidate(); }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; Owner?.Invalidate(); }
        }

        public ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; Owner?.Invalidate(); }
        }

        internal Image Image
        {
            get { return _imageList != null && _imageIndex >= 0 && _imageIndex < _imageList.Images.Count ? _imageList.Images[_imageIndex] : null; }
        }

        /// <summary>Raises Click when the item is enabled.</summary>
        internal void PerformClick()
        {
            if (_enabled)
                Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
