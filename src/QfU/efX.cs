/*
 * Control showing the browse_dots image, passing the vector (0, 1) to esQd.
 */
namespace QfU
{
	public class efX : Eff.wfO
	{

		public efX ()
		{
VxDz.txDm.oWct5B();
			Image = uvO.Hv0.browse_dots;
			esQd (new global::Geometry.Vector2D(0.0, 1.0));
		}

	}
}
