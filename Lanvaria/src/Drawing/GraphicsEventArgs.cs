/*
 * Event data carrying a Graphics; the shared Empty instance and the parameterless constructor
 * leave it null.
 */
using System.Drawing;
using Lanvaria.ComponentModel;

namespace Lanvaria.Drawing
{
	public class GraphicsEventArgs : LanvariaEventArgs
	{
		private Graphics graphics;

		public static readonly GraphicsEventArgs Empty = new GraphicsEventArgs();

		public GraphicsEventArgs(Graphics graphics)
		{
			this.graphics = graphics;
		}

		public GraphicsEventArgs()
		{
		}

		public Graphics Graphics
		{
			get
			{
				return this.graphics;
			}
		}
	}
}
