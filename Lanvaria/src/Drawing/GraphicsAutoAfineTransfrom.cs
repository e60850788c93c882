/*
 * Applies a scale and offset to a Graphics for the length of a using block. The constructor saves
 * the current Transform and multiplies in the new matrix; Dispose writes the saved matrix back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lanvaria.Drawing
{
	public class GraphicsAutoAfineTransfrom:IDisposable
	{

		private	Graphics	m_gph		= null;

		private Matrix		m_matrixPrev= null;


		void IDisposable.Dispose()
		{
			// A null Graphics or a second Dispose does nothing.
			if(m_gph == null || m_matrixPrev == null)
			{
				return;
			}

			m_gph.Transform	= m_matrixPrev;
			m_matrixPrev	= null;
			m_gph			= null;
		}
		
		public GraphicsAutoAfineTransfrom(
				Graphics	gph,
				Single		fRatioX,
				Single		fRatioY,
				Single		fOffsetX,
				Single		fOffsetY)
		{
			if(gph == null)
			{
				return;
			}

			m_gph		= gph;
			m_matrixPrev = gph.Transform;
			m_gph.MultiplyTransform(new Matrix(fRatioX,0,0,fRatioY,fOffsetX,fOffsetY));
		}
	}
}
