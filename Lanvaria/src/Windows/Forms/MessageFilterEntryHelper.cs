using System;
using System.Windows.Forms;

namespace Lanvaria.Windows.Forms
{
	/// <summary>
	/// Adds a message filter to the application at its next idle time, when no message is being
	/// dispatched, and takes it out again when disposed. Application.Idle holds only a
	/// MessageFilterEntryHelperWeakContainer, so the helper can be collected while subscribed.
	/// </summary>
	public class MessageFilterEntryHelper : IDisposable
	{
		private readonly IMessageFilter m_filter;
		private bool m_added;
		private bool m_disposed;

		public MessageFilterEntryHelper(IMessageFilter filter)
		{
			m_filter = filter;
			Application.Idle += new EventHandler(new MessageFilterEntryHelperWeakContainer(this).AppIdleWeakEventHandler);
		}

		public void OnAppIdle(object sender, EventArgs args)
		{
			if (m_added || m_disposed)
				return;
			Application.AddMessageFilter(m_filter);
			m_added = true;
		}

		public void Dispose()
		{
			m_disposed = true;
			if (m_added)
				Application.RemoveMessageFilter(m_filter);
			m_added = false;
		}
	}
}
