/*
 * Paints a hatched preview of a PatternStyle in a property grid. Solid and values of other types
 * paint nothing. Any other value maps to the HatchStyle one lower, so 1 becomes 0 (Horizontal),
 * drawn in window-text on window colors.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace Lanvaria.Drawing
{
	/// <summary>
	/// PatternStyleEditor
	/// </summary>
	public sealed class PatternStyleEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// PaintValue
		/// </summary>
		/// <param name="e"></param>
		public override void PaintValue(PaintValueEventArgs e)
		{
			if(!(e.Value is PatternStyle))
			{
				return ;
			}
			
			PatternStyle pattern = (PatternStyle)e.Value;
			
			if(pattern == PatternStyle.Solid)
			{
				return ;
			}
			
			Brush brush	=	new HatchBrush((HatchStyle)((int)pattern - 1),SystemColors.WindowText,SystemColors.Window);
				
			e.Graphics.FillRectangle(brush,e.Bounds);
			brush.Dispose();
		}
	}
}
