/*
 * Control showing an image and text. Spacing (default 5) goes to esQd and dsGB, and spacing plus 3
 * goes to UsGZ.
 */
namespace gfv
{
	public class Wf2 : Eff.wfO
	{

		public Wf2 (ox7b.IImage image, string text, double spacing = 5) : base()
		{
VxDz.txDm.oWct5B();
			Image = image;
			Text = text;
			esGr (false);
			esQd (new global::Geometry.Vector2D(spacing, 0));
			UsGZ (spacing + 3);
			dsGB (new global::Quaratia.SizeD(spacing, 0));
		}

	}
}
