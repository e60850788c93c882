/*
 * Flips x for a using block: x' = -x + fOffsetX, with y shifted by fOffsetY.
 */
using System;
using System.Drawing;

namespace Lanvaria.Drawing
{
	public class GraphicsAutoMirrorX : GraphicsAutoAfineTransfrom
	{
		public GraphicsAutoMirrorX(Graphics gph,Single fOffsetX,Single fOffsetY):base(gph,-1,1,fOffsetX,fOffsetY)
		{
		}

		public GraphicsAutoMirrorX(Graphics gph,Single fOffsetX):this(gph,fOffsetX,0)
		{
		}
	}
}
