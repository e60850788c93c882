using System;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Represents data used in a progress bar ValueChanged event
    /// </summary>
    public class ProgressBarValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 要顯示的文字        
        /// </summary>
        string text;

        /// <summary>
        /// 事件處理旗標
        /// </summary>
        bool handled;

        /// <summary>
        /// 要顯示的文字        
        /// </summary>
        public string Text
        {
            // Null until a handler assigns it. No default text is set here.
            get { return text; }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// 事件處理旗標
        /// </summary>
        public bool Handled
        {
            get
            {
                // False unless a handler sets it.
                return handled;
            }
            set
            {
                handled = value;
            }
        }
    }
}
