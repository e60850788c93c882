/*
 * Hooks the native window of a TextBoxExt and watches the messages Windows sends when it asks for
 * edit or static control colors. On each of these messages it checks whether the overflow
 * indicator's state has changed, and it redraws the non-client area only when it has. The text box
 * reference is held from construction until StopListening, which turns off the check and drops the
 * reference. After that, every message is simply passed on to the base procedure.
 */
using System;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// 文本框窗口子类
    /// </summary>
    internal class TextBoxExtSubClass : NativeWindowSubclass
    {
        /// <summary>
        /// WM_CTLCOLOREDIT消息
        /// </summary>
        private const int WM_CTLCOLOREDIT = 0x0133;
        /// <summary>
        /// WM_CTLCOLORSTATIC消息
        /// </summary>
        private const int WM_CTLCOLORSTATIC = 0x0138;

        /// <summary>
        /// 文本框实例
        /// </summary>
        private TextBoxExt m_textBoxExt;
        /// <summary>
        /// 监听状态
        /// </summary>
        private bool m_bIsListening = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="textBoxExt">文本框实例</param>
        public TextBoxExtSubClass(TextBoxExt textBoxExt)
        {
            //检测参数
            if (textBoxExt == null)
            {
                // Rejecting null here keeps the owner set from construction until StopListening
                // clears it.
                throw new ArgumentNullException("textBoxExt");
            }

            //保持引用
            this.m_textBoxExt = textBoxExt;
        }
       
        /// <summary>
        /// 停止监听
        /// </summary>
        public void StopListening()
        {
            // Clearing both the flag and the reference means this object no longer keeps the text
            // box reachable, and WndProc ignores any messages that arrive later.
            this.m_bIsListening = false;
            //释放引用
            this.m_textBoxExt = null;
        }

        /// <summary>
        /// 处理窗口消息
        /// </summary>
        /// <param name="m">窗口消息</param>
        protected override void WndProc(ref Message m)
        {
            if (this.m_bIsListening && this.m_textBoxExt != null)
            {
                //检查WM_CTLCOLOREDIT || WM_CTLCOLORSTATIC消息
                if (m.Msg == WM_CTLCOLOREDIT || m.Msg == WM_CTLCOLORSTATIC)
                {
                    //检查是否显示“文本框内容超出可见区域提示”
                    if (this.m_textBoxExt.ShowOverflowIndicator)
                    {
                        // UpdateNCArea runs only when the current indicator state differs from the
                        // last recorded one, so not every color message triggers a non-client
                        // redraw.
                        if (this.m_textBoxExt.GetOverflowIndicatorState() != this.m_textBoxExt.OverFlowIndicatorLastState)
                        {
                            this.m_textBoxExt.UpdateNCArea();
                        }
                    }
                }
            }
            // Every message, handled or not, still reaches the base procedure, so the control
            // keeps its normal coloring.
            base.WndProc(ref m);
        }
    }
}
