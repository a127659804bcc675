namespace QfU
{
	public class efX : Eff.wfO
	{

		public efX ()
		{
VxDz.txDm.oWct5B();
			Image = uvO.Hv0.browse_dots;
			esQd (new Vxq4.vxqL(0.0, 1.0));
		}

	}
}
