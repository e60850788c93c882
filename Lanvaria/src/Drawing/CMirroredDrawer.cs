/*
 * Mirrors drawing horizontally across a rectangle of a target Graphics. A constructor records the
 * target, the bounds and the mirror flag, then Initialize picks one of two routes. On Windows NT
 * 3.1 or later it mirrors both the GDI world transform and the GDI+ transform. When mirroring is
 * wanted but that OS test fails, it sets up an off-screen bitmap instead. Callers draw through
 * VirtualGfx, VirtualBounds and VirtualPath, then call Dispose. Dispose flushes: it either draws
 * the bitmap flipped onto the target or restores the saved transforms and graphics mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Lanvaria.Runtime.InteropServices;

namespace Lanvaria.Drawing
{
	/// <summary>
	/// CMirroredDrawer：镜像Graphics
	/// * 图形引擎需要进行镜像
	/// 1. 必须使用BackBuffer
	/// 2. 图形引擎自身不支持镜像
	/// </summary>
	public sealed class CMirroredDrawer : IDisposable
	{

		#region Nested Objects

		/// <summary>
		/// 图形引擎进入高级图形状态
		/// MSDN (当调用SetGraphicsMode添加高级模式的时候)
		/// For information on using the mirroring when it is supported by Windows Vista, must first enable advanced graphics mode by calling the SetGraphicsMode function. Additionally, RTL_Reading must be specified in the dwLayout parameter passed to the CreateWindowEx function when creating the device context window object. You can then use the SetLayout function to manipulate this value. This approach can be used in a similar way in an older operating systems as well. 
		/// </summary>
		private const int DEF_ADVANCED_GR_STATE = 2;

		/// <summary>
		/// 图形引擎进入高级图形模式
		/// 此常量取自于WinGDI.h中GM_ADVANCED
		/// WinGDI.h
		///		#define GM_COMPATIBLE      1
		///		#define GM_ADVANCED          2
		/// </summary>
		/// <remarks>
		/// 进入高级图形模式Windows2000以后的Windows操作系统支持Windows的镜像模式
		/// </remarks>
		private const int DEF_MULTI_MODE = 2;

		#endregion
		
		#region 内部变量

		/// <summary>
		/// Caller's Graphics; Dispose only drops the reference and never disposes it.
		/// </summary>
		private Graphics	m_gfxTarget = null;

		/// <summary>
		/// Graphics on m_bmpCanvas in the bitmap route, or the target itself when the bounds are
		/// empty; null when no bitmap is needed.
		/// </summary>
		private Graphics	m_gfxCanvas = null;

		/// <summary>
		/// 如果需要镜像且图形引擎已经不再对其支持的情况下(如Windows95),需要额外绘制Bitmap
		/// </summary>
		private Bitmap		m_bmpCanvas = null;

		/// <summary>
		/// Bounds as passed in, in target coordinates; both TransformGraphics and Flush take the
		/// mirror axis from it.
		/// </summary>
		private Rectangle	m_rectTargetBounds = new Rectangle(0,0,0,0);

		/// <summary>
		/// Bounds callers should draw at: the target bounds, except in the bitmap route, where they
		/// are moved to origin (0,0) to match the bitmap.
		/// </summary>
		private Rectangle	m_rectCanvas = new Rectangle(0,0,0,0);

		private GraphicsPath	m_pathCanvas = null;
		
		private Boolean		m_bDrawMirrored = false;

		private Boolean		m_bOSSupports = false;

		/// <summary>
		/// Value returned by SetGraphicsMode; it stays 0 if that call failed or was never made, and
		/// then RestoreGraphics does nothing.
		/// </summary>
		private int			m_oldGraphicsMode;

		private Matrix		m_oldMatrix = null;

		private HandleRef 	m_gfxHandleWrap;

		private IntPtr		m_gfxHandle;

		#endregion

		#region Properties

		/// <summary>
		/// 获得与GraphicsTarget属性
		/// </summary>
		public Graphics VirtualGfx
		{
			get
			{
				// In the bitmap route drawing goes to the off-screen canvas and is copied flipped
				// on Flush; otherwise it goes straight to the target, which may already carry a
				// mirrored transform.
				if(NeedBitmap)
				{
					return m_gfxCanvas;
				}
				else
				{
					return this.m_gfxTarget;
				}
			}
		}

		/// <summary>
		/// 在GraphicsTarget上绘制矩形的坐标
		/// </summary>
		public Rectangle VirtualBounds
		{
			get
			{
				return m_rectCanvas;
			}
		}

		public GraphicsPath VirtualPath
		{
			get
			{
				// Clone of the constructor path, shifted so its top is at y = 0; null for the
				// Rectangle constructors.
				return m_pathCanvas;
			}
		}

		#endregion

		#region 内部属性

		private Boolean NeedBitmap
		{
			get
			{
				// True only when mirroring is requested and the OS check failed, so an unmirrored
				// drawer never uses a bitmap.
				return ( (!m_bOSSupports) && m_bDrawMirrored );
			}
		}
		#endregion

		#region 构造和析构函数

		/// <summary>
		/// 默认构造函数
		/// </summary>
		private CMirroredDrawer()
		{

			// The four-argument constructor skips this check and takes the caller's flag, so the
			// bitmap route can be forced.
			m_bOSSupports = IsSupportedByOS();
		}

		/// <exception cref="System.ArgumentNullException"> 
		/// gfxTarget、pathTarget 是非法传入参数
		/// </exception>
		public CMirroredDrawer(
			Graphics			gfxTarget,
			GraphicsPath	pathTarget,
			Boolean				bDrawMirrored)  : this ()
		{
			if (gfxTarget == null)
			{
				throw new System.ArgumentNullException("gfxTarget");
			}
			if (pathTarget == null)
			{
				throw new System.ArgumentNullException("pathTarget");
			}
			// Rounds the path bounds out to whole pixels, then moves a clone up by the top so it
			// starts at y = 0; X is unchanged and the caller's path is not modified.
			Rectangle rectBounds = Rectangle.Ceiling(pathTarget.GetBounds());			
			Matrix mtxTransform = new Matrix();
			mtxTransform.Translate(0,-rectBounds.Top);
			m_pathCanvas = pathTarget.Clone() as GraphicsPath;
			m_pathCanvas.Transform(mtxTransform);

			Initialize(gfxTarget,rectBounds,bDrawMirrored);
		}

		/// <exception cref="System.ArgumentNullException"> 
		/// gfxTarget是非法传入参数
		/// </exception>
		public CMirroredDrawer(
			Graphics	gfxTarget,
			Rectangle	rectBounds,
			Boolean		bDrawMirrored) : this()
		{
			if (gfxTarget == null)
			{
				throw new System.ArgumentNullException("gfxTarget");
			}
			Initialize(gfxTarget,rectBounds,bDrawMirrored);
		}
		/// <exception cref="System.ArgumentNullException"> 
		/// gfxTarget是非法传入参数
		/// </exception>
		public CMirroredDrawer(
			Graphics	gfxTarget,
			Rectangle	rectBounds,
			Boolean		bDrawMirrored,
			Boolean		bOSSupports) 
		{
			// Set before Initialize, because NeedBitmap reads it there.
			m_bOSSupports = bOSSupports;

			if (gfxTarget == null)
			{
				throw new System.ArgumentNullException("gfxTarget");
			}

			Initialize(gfxTarget,rectBounds,bDrawMirrored);
		}

		public void Dispose()
		{
			// Flush runs first so the buffered image or the restored state reaches the target
			// before the canvas and bitmap are released.
			Flush();

			if(this.m_gfxCanvas != null)
			{
				// With empty bounds the canvas is the caller's target, which must not be disposed
				// here.
				if(m_gfxCanvas != m_gfxTarget)
				{
					m_gfxCanvas.Dispose();
				}
				m_gfxCanvas = null;
			}

			if(this.m_bmpCanvas != null)
			{
				m_bmpCanvas.Dispose();
				m_bmpCanvas = null;
			}

			if(this.m_oldMatrix != null)
			{
				m_oldMatrix.Dispose();
				m_oldMatrix = null;
			}

			m_gfxTarget = null;
			m_pathCanvas = null;

			GC.SuppressFinalize(this);	
		}
		#endregion

		#region 内部函数

		/// <summary>
		/// 初始化
		/// </summary>
		/// <exception cref="System.ArgumentNullException"> 
		/// gfxTarget是非法传入参数
		/// </exception>
		private void Initialize(
			Graphics	gfxTarget,
			Rectangle	rectBounds,
			Boolean		bDrawMirrored)
		{
			if(gfxTarget == null)
			{
				throw new System.ArgumentNullException("gfxTarget");
			}
			m_gfxTarget = gfxTarget;
			m_bDrawMirrored = bDrawMirrored;

			m_rectTargetBounds = rectBounds;
			m_rectCanvas = rectBounds;
				
			if(NeedBitmap)
			{
				// With a zero or negative width or height no bitmap is made and the canvas falls
				// back to the target, so drawing lands unmirrored and Flush copies nothing.
				if((rectBounds.Width > 0) && (rectBounds.Height > 0))
				{
					m_bmpCanvas = new Bitmap(rectBounds.Width,
						rectBounds.Height,
						m_gfxTarget);
				}
				
				m_gfxCanvas = m_bmpCanvas != null?Graphics.FromImage(m_bmpCanvas):m_gfxTarget;

				// Bitmap coordinates start at the origin, so drawing at VirtualBounds fills the
				// bitmap exactly.
				m_rectCanvas.X = 0;
				m_rectCanvas.Y = 0;
			}
			else
			{
				// Not mirrored: draw directly on the target with no transform change.
				if((!m_bOSSupports) || (!m_bDrawMirrored))
				{
					return;
				}
				TransformGraphics();
			}
		}
		/// <summary>
		/// 监测是否被Windows操作系统支持
		/// </summary>
		/// <returns></returns>
		private Boolean IsSupportedByOS()
		{
			bool	bRet = false;
			OperatingSystem	ros	= Environment.OSVersion;

			// Accepts NT 3.1 and later: 3.1 and 5.0 pass, 3.0 fails, and non-NT platforms fail
			// whatever their version.
			Boolean bMajor	= ( (ros.Version.Major > 3) || 
								((ros.Version.Major == 3) && (ros.Version.Minor >= 1))  
								);

			if((ros.Platform == PlatformID.Win32NT) && bMajor)
			{
				bRet = true;
			}
			return bRet;
		}

		private void TransformGraphics()
		{
			if((!m_bOSSupports) || (!m_bDrawMirrored))
			{
				return;
			}

			m_oldMatrix = m_gfxTarget.Transform;

			// The GDI world transform can only be set on the raw HDC, which is taken here and
			// released in finally.
			m_gfxHandle = m_gfxTarget.GetHdc();
			Single	eM11 = 1.0f,eDx = 0.0f;

			try
			{
				m_gfxHandleWrap = new HandleRef(m_gfxTarget,m_gfxHandle);

				// Advanced mode is needed before the world transform can be changed; a return of 0
				// means failure and the try exits early.
				m_oldGraphicsMode = NativeMethods.SetGraphicsMode(m_gfxHandleWrap,DEF_MULTI_MODE);

				if(m_oldGraphicsMode == 0)
				{
					return;
				}

				eM11 = m_bDrawMirrored?-1:1;
				// Reflects about the vertical center line of the bounds: x' = -x + 2X + W. With X
				// = 10 and W = 100, eDx = 120, so x = 10 maps to 110 and x = 110 maps to 10.
				eDx	 = m_bDrawMirrored?
					(2 * m_rectTargetBounds.X + m_rectTargetBounds.Width):0;

				NativeMethods.XFORM	mirrorMatrix = new NativeMethods.XFORM();

				mirrorMatrix.eM11	= eM11;
				mirrorMatrix.eM12	= 0;
				mirrorMatrix.eM21	= 0;
				mirrorMatrix.eM22	= 1;
				mirrorMatrix.eDx	= eDx;
				mirrorMatrix.eDy	= 0;

				NativeMethods.ModifyWorldTransform(
					HandleRef.ToIntPtr(m_gfxHandleWrap),
					ref mirrorMatrix,
					DEF_MULTI_MODE);

			}
			finally
			{
				// Runs on every exit from the try. The same matrix is also applied to the GDI+
				// transform. On the early return eM11 and eDx are still 1 and 0, so this
				// multiplies by the identity.
				m_gfxTarget.ReleaseHdc(m_gfxHandle);

				m_gfxTarget.MultiplyTransform(new Matrix(eM11,
					0,
					0,
					1,
					eDx,
					0));
			}
		}
		private void RestoreGraphics()
		{
			// Skipped when nothing was mirrored or SetGraphicsMode failed, since then no GDI state
			// was changed.
			if((!m_bOSSupports) || (!m_bDrawMirrored) || (m_oldGraphicsMode == 0))
			{
				return;
			}

			NativeMethods.XFORM	normalMatrix = new NativeMethods.XFORM();
			// Matrix.Elements is ordered M11, M12, M21, M22, dx, dy, the same order as the XFORM
			// fields.
			normalMatrix.eM11	= m_oldMatrix.Elements[0];
			normalMatrix.eM12	= m_oldMatrix.Elements[1];
			normalMatrix.eM21	= m_oldMatrix.Elements[2];
			normalMatrix.eM22	= m_oldMatrix.Elements[3];
			normalMatrix.eDx	= m_oldMatrix.Elements[4];
			normalMatrix.eDy	= m_oldMatrix.Elements[5];
			NativeMethods.SetWorldTransform(
				HandleRef.ToIntPtr(m_gfxHandleWrap),
				ref normalMatrix);

			// Steps run in reverse of TransformGraphics: the world transform is reset first, then
			// the graphics mode.
			NativeMethods.SetGraphicsMode(m_gfxHandleWrap,m_oldGraphicsMode);

			m_gfxTarget.Transform = m_oldMatrix;
		}

		/// <summary>
		/// 提交
		/// </summary>
		private void Flush()
		{
			if(NeedBitmap)
			{
				if(this.m_bmpCanvas == null)
				{
					return;
				}

				Matrix	oldMatrix = m_gfxTarget.Transform;

				// Flips about the bounds' center: x' = -x + Right + Left. With Left = 10 and Right
				// = 110, x = 10 goes to 110, so the bitmap drawn into the bounds appears mirrored
				// in place.
				m_gfxTarget.MultiplyTransform(new Matrix(-1,
					0,
					0,
					1,
					m_rectTargetBounds.Right + m_rectTargetBounds.Left,
					0));

				m_gfxTarget.DrawImage(this.m_bmpCanvas,m_rectTargetBounds);

				// Puts the caller's transform back so later drawing on the target is unaffected.
				m_gfxTarget.Transform = oldMatrix;
			}
			else
			{
				if(!m_bOSSupports)
				{
					return;
				}

				RestoreGraphics();
			}
		}

		#endregion

	}
	

}
