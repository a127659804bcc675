/*
 * Calls bVT(false) on the selection control during setup and enables the command only for a
 * selected oeu.Ceq with a diagram object.
 */
namespace zys
{
	public class Cbz : Fyd.hyx
	{
		protected override void ECs8()
		{
			base.ECs8();
			iMGV().bVT(false);
		}

		protected override bool NCUI()
		{
			if (!base.NCUI())
			{
				return false;
			}
			oeu.Ceq selection = iMGV().GetSelectedItem() as oeu.Ceq;
			if (selection == null || selection.DiagramObject == null)
			{
				return false;
			}
			// Both I0mh checks must be false.
			if (rJw.PJn.I0mh(selection.DiagramObject, 17778))
			{
				return false;
			}
			return !rJw.PJn.I0mh(selection.DiagramObject, 18186);
		}
	}
}
