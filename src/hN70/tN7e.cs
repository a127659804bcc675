/*
 * Opens a kN7W editor for the qgiJ.Mgi8 value of the current diagram item, passing through the
 * constructor's editor, action and mc.
 */
namespace hN70
{
	public class tN7e : qgcH.dgcs<qgiJ.Mgi8>
	{
		internal static tN7e fF0H;

		public tN7e(SIDp.xID2 editor, Quaratia.DocumentModel.Interaction.IxAction action, qsM.MsA mc) : base(editor, action, mc)
		{
			dLvA.DLvO.MTTr();
		}

		protected override kgcm.lgct<qgiJ.Mgi8> BLK1(qsM.MsA mc)
		{
			GN7X.kN7W kN7W2 = new GN7X.kN7W(mc);
			// The cast throws InvalidCastException when Sus() returns an object of another type.
			kN7W2.Rgc0((qgiJ.Mgi8)fNDg().Sus());
			return kN7W2;
		}

		internal static bool wF0T()
		{
			return fF0H == null;
		}

		internal static tN7e dF0j()
		{
			return fF0H;
		}
	}
}
