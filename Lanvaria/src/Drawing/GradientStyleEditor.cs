/*
 * Lets a property grid show a gradient preview. PaintValue passes the swatch rectangle and the
 * GradientStyle, with the system window-text and window colors, to BrushPaint.FillRectangle; other
 * values paint nothing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace Lanvaria.Drawing
{
	/// <summary>
	/// GradientStyleEditor
	/// </summary>
	public sealed class GradientStyleEditor : UITypeEditor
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
			if(!(e.Value is GradientStyle))
			{
				return ;
			}
			
			GradientStyle gradient = (GradientStyle)e.Value;
			BrushPaint.FillRectangle(e.Graphics,e.Bounds,gradient,SystemColors.WindowText,SystemColors.Window);
		}
	}
}
