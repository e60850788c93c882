using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Lanvaria.Runtime.InteropServices;

namespace Lanvaria.Drawing
{
	/// <summary>
	/// HDC wrapper for Graphics object that handles world and page coordinates transform and clipping
	/// </summary>
	public class TextRendererDC : IDeviceContext, IDisposable
	{
		/// <summary>
		/// Native structure for world transform pipeline
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct XFORM
		{
			public float eM11;
			public float eM12;
			public float eM21;
			public float eM22;
			public float eDx;
			public float eDy;

			/// <summary>
			/// The order matches Matrix.Elements: m11, m12, m21, m22, dx, dy.
			/// </summary>
			public XFORM(float[] elements)
			{
				eM11 = elements[0];
				eM12 = elements[1];
				eM21 = elements[2];
				eM22 = elements[3];
				eDx  = elements[4];
				eDy  = elements[5];
			}
		}

		private const int GM_ADVANCED = 2;


		/// <summary>
		/// 设置图像引擎绘图模式(Platform invoke)
		/// </summary>
		/// <param name="hdc"></param>
		/// <param name="mode"></param>
		/// <returns></returns>
		[DllImport("Gdi32")]
		private static extern int SetGraphicsMode(IntPtr hdc, int mode); 

		/// <summary>
		/// 设置图像引擎变换矩阵
		/// </summary>
		/// <param name="hDC"></param>
		/// <param name="xform"></param>
		/// <returns></returns>
		[DllImport("Gdi32", EntryPoint="SetWorldTransform")]
		private static extern bool SetWorldTransform(IntPtr hDC, ref XFORM xform);

		/// <summary>
		/// 获取图像引擎变换矩阵
		/// </summary>
		/// <param name="hdc"></param>
		/// <param name="xform"></param>
		/// <returns></returns>
		[DllImport("Gdi32", EntryPoint="GetWorldTransform")]
		private static extern bool GetWorldTransform(IntPtr hdc, ref XFORM xform);

		/// <summary>
		/// 修改变换矩阵
		/// </summary>
		/// <param name="hdc"></param>
		/// <param name="xform"></param>
		/// <param name="iMode"></param>
		/// <returns></returns>
		[DllImport("Gdi32", EntryPoint="ModifyWorldTransform")]
		private static extern bool ModifyWorldTransform(IntPtr hdc, ref XFORM xform, int iMode);

		/// <summary>
		/// 进行绘图区剪切
		/// </summary>
		/// <param name="hDC"></param>
		/// <param name="hRgn"></param>
		/// <returns></returns>
		[DllImport("Gdi32", EntryPoint="SelectClipRgn")]
		private static extern int SelectClipRgn(IntPtr hDC, IntPtr hRgn);

		/// <summary>
		/// 存储设备状态
		/// </summary>
		/// <param name="hdc"></param>
		/// <returns></returns>
		[DllImport("gdi32.dll")]
		private static extern int SaveDC(IntPtr hdc);

		/// <summary>
		/// 从SaveDC函数的返回值还原DC，nSavedDC的最终值与resotreDC函数调用时的值有关
		/// </summary>
		/// <param name="hdc"></param>
		/// <param name="nSavedDC"></param>
		/// <returns></returns>
		[DllImport("gdi32.dll")]
		private static extern bool RestoreDC(IntPtr hdc, int nSavedDC);
			
		#region Variant

		Graphics _g;
		IntPtr _dc = IntPtr.Zero;
		IntPtr _hClipRgn = IntPtr.Zero;
		int _savedDC;

		#endregion

		#region Construct

		private TextRendererDC()
		{
		}

		public TextRendererDC(Graphics g)
		{
			_g = g;
		}
			
			
		#endregion

		#region IDeviceContext Member

		public IntPtr GetHdc()
		{
			XFORM xform;
			// Transform and Clip return copies, so they are disposed here. Both are read before
			// GetHdc because the Graphics cannot be used while its HDC is held.
			using (Matrix m = _g.Transform)
				xform = new XFORM(m.Elements);

			using (Region clip = _g.Clip)
				_hClipRgn = clip.GetHrgn(_g);

			_dc = _g.GetHdc();
			// Saving first lets ReleaseHdc undo the mode, transform and clip in one RestoreDC.
			_savedDC = SaveDC(_dc);
			SetTransform(ref xform);
			
			SetClip(_hClipRgn);
			return _dc;
		}


		public void ReleaseHdc()
		{
			// A second call, or a call before GetHdc, does nothing.
			if (_dc != IntPtr.Zero)
			{
				// The DC state is restored before the handle goes back to the Graphics.
				// SelectClipRgn keeps a copy of the region, so this handle is deleted here.
				RestoreDC(_dc, _savedDC);
				_g.ReleaseHdc();
				NativeMethods.DeleteObject(_hClipRgn);
				_dc = _hClipRgn = IntPtr.Zero;
			}
		}

		#endregion

		#region IDisposable Member

		public void Dispose()
		{
			ReleaseHdc();
		}

		#endregion

		#region Internal functions
		private void SetTransform(ref XFORM xform)
		{
			// SetWorldTransform needs the advanced mode; without it the transform is not applied.
			SetGraphicsMode(_dc, GM_ADVANCED);
			SetWorldTransform(_dc, ref xform);
		}

		private void SetClip(IntPtr hRegion)
		{
			//hRegion为HRGN的句柄
			SelectClipRgn(_dc, hRegion);
		}
		#endregion
	}
}
