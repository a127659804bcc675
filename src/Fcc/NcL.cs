/*
 * Captures per-object state, giving connectors a ConnState and all other objects the base class's
 * state; the connector model argument is stored in NqGJ.
 */
namespace Fcc
{
	public class NcL : uc7.mc5
	{
		public NcL(System.Collections.Generic.IEnumerable<FRF.sR1> objs, BGc.IGt<Quaratia.DocumentModel.Objects.Connector> peConModel) : base(objs, false, null)
		{
			NqGJ = peConModel;
		}

		public override tLR.hLY GetState(FRF.sR1 obj)
		{
			Quaratia.DocumentModel.Objects.Connector connector = obj as Quaratia.DocumentModel.Objects.Connector;
			if (connector != null)
			{
				return new Quaratia.DocumentModel.Objects.ConnEdit.ConnState(connector);
			}
			return base.GetState(obj);
		}
	}
}
