/*
 * Reads the horizontal screen DPI once, through a temporary button's graphics, into a static
 * field.
 */
using System.Windows.Forms;
using System.Drawing;

namespace VrvL
{
	public abstract class Jrvt
	{
		static Jrvt()
		{
			using (Button button = new Button())
			{
				using (Graphics graphics = button.CreateGraphics())
				{
					Jrvt.DpiX = graphics.DpiX;
				}
			}
		}

		public static readonly double DpiX;
	}
}
