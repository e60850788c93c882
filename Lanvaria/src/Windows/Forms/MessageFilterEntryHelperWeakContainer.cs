/*
 * Lets Application.Idle reach a MessageFilterEntryHelper through a weak reference, so the static
 * Idle event does not keep the helper alive. While the helper is still reachable, each idle
 * notification is forwarded to its OnAppIdle. Once it has been collected, the container
 * unsubscribes itself.
 */
using System;

namespace Lanvaria.Windows.Forms
{
	/// <summary>
	/// 一个针对MessageFilterEntryHelper的弱引用帮助类
	/// 因为事件是强引用MessageFilterEntryHelper。
	/// </summary>
	public class MessageFilterEntryHelperWeakContainer : WeakReference
	{
		#region invoker(target)

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="target">被弱引用的MessageFilterEntryHelper</param>
		public MessageFilterEntryHelperWeakContainer(MessageFilterEntryHelper target) : base(target)
		{

		}
		#endregion invoker()

		#region AppIdleWeakEventHandler(sender,args)
		/// <summary>
		/// app空闲时准备处理消息的代理
		/// </summary>
		/// <param name="sender">事件源</param>
		/// <param name="args">事件参数</param>
		public void AppIdleWeakEventHandler(object sender, EventArgs args)
		{
			// Target becomes null once the helper has been garbage collected.
			MessageFilterEntryHelper nolongerNeededInvoker = (MessageFilterEntryHelper)this.Target;
			if (nolongerNeededInvoker != null)
			{
				nolongerNeededInvoker.OnAppIdle(sender,args);
			}
			else
			{
				// A new delegate on this same instance and method removes the earlier
				// subscription, because delegates compare by target and method. Without this step
				// the static event would keep this container attached forever.
				System.Windows.Forms.Application.Idle -= new EventHandler(this.AppIdleWeakEventHandler);
			}
		}
		#endregion AppIdleWeakEventHandler()
	}
}
