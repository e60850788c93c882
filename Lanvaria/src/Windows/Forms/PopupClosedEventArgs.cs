/*
 * Event data that reports how a popup was closed. The close type is set once at construction and
 * exposed through a read-only property tagged with TraceProperty(true).
 */
using Lanvaria.ComponentModel;

namespace Lanvaria.Windows.Forms
{
    /// <summary>  
    /// Popup关闭参数
    /// </summary>
    public sealed class PopupClosedEventArgs : LanvariaEventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so a handler cannot change the value other handlers
        /// see.
        /// </summary>
        private PopupCloseType popupCloseType; //Popup关闭类型

        #region PopupClosedEventArgs()

        /// <summary>
        /// 初始化 PopupClosedEventArgs 类的新实例
        /// </summary>
        /// <param name="popupCloseType">Popup关闭的类型</param>
        public PopupClosedEventArgs(PopupCloseType popupCloseType)
        {
            this.popupCloseType = popupCloseType;
        }
        #endregion PopupClosedEventArgs()

        #region [属性]Popup关闭类型PopupCloseType

        /// <summary>  
        /// [属性]Popup关闭类型PopupCloseType
        /// </summary>
        [TraceProperty(true)]
        public PopupCloseType PopupCloseType
        {
            get
            {
                // Returns the stored value unchanged, with no validation of the enum.
                return popupCloseType;
            }
        }
        #endregion  PopupCloseType

    }
}
