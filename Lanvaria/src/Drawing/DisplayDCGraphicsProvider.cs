/*
 * Supplies a Graphics for the whole display, with one provider per thread held through a weak
 * reference. The display DC and its Graphics are created on first access to Graphics and freed in
 * Dispose.
 */
using System;
using System.Drawing;
using Lanvaria.ComponentModel;
using Lanvaria.Runtime.InteropServices;

namespace Lanvaria.Drawing
{
	public class DisplayDCGraphicsProvider : Disposable
	{
		private Graphics g;
		[ThreadStatic]
		private static WeakReference singletonRef;

		/// <summary>
		/// Display类的hdc
		/// </summary>
		private IntPtr hdc = IntPtr.Zero;

		private DisplayDCGraphicsProvider()
		{
		}

		public Graphics Graphics
		{
			get
			{
				if (this.g == null)
				{
					//创建Display类的hdc
					hdc = NativeMethods.CreateDC("DISPLAY");
					//根据hdc创建graphics图形
					g = Graphics.FromHdc(hdc);
				}
				return g;
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			// The Graphics is disposed only on explicit disposal, but the DC is deleted either
			// way.
			if((disposing) && (g != null))
			{
				g.Dispose();
				g = null;
			}
			
            if (hdc != IntPtr.Zero)
            {
                NativeMethods.DeleteDC(hdc);
                hdc = IntPtr.Zero;
            }

			base.Dispose (disposing);
		}

		/// <summary>
		/// 生成该类对象
		/// </summary>
		public static DisplayDCGraphicsProvider Singleton
		{
			get
			{
				DisplayDCGraphicsProvider instance = null;
				if (singletonRef != null)
					instance = singletonRef.Target as DisplayDCGraphicsProvider;
				// A collected or never-created instance is replaced by a new one for this thread.
				if (instance == null)
				{
					instance = new DisplayDCGraphicsProvider();
					singletonRef = new WeakReference(instance);
				}
				return instance;
			}
		}

	}
}
