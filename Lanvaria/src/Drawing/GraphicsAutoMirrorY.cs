/*
 * Flips y for a using block: y' = -y + fOffsetY; for example, fOffsetY = 100 swaps y = 0 and y =
 * 100.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lanvaria.Drawing
{
	public class GraphicsAutoMirrorY : GraphicsAutoAfineTransfrom
	{
		public GraphicsAutoMirrorY(Graphics gph,Single fOffsetX,Single fOffsetY):base(gph,1,-1,fOffsetX,fOffsetY)
		{
		}

		public GraphicsAutoMirrorY(Graphics gph,Single fOffsetY):this(gph,0,fOffsetY)
		{
		}
	}
}
