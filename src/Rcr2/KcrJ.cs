/*
 * Dialog class over hgBU whose BLK1 builds a UcrB row control for the given action side and fills
 * it with the current hgBU object.
 */
using rgBO;
using xcrY;
using Quaratia.Client.Dialogs.Aml.Interactions.RepeatersAndDataSets;
using Quaratia.DocumentModel.Interaction;
using SIDp;
using kgcm;
using qgcH;
using dLvA;
using qsM;

namespace Rcr2
{
	class KcrJ : dgcs<hgBU>
	{
		public KcrJ(xID2 diagramObject, IxAction action, MsA actionSide)
			: base(diagramObject, action, actionSide)
		{
			DLvO.MTTr();
			QNDV(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(188086)));
		}

		protected override lgct<hgBU> BLK1(MsA actionSide)
		{
			UcrB dataSetRowControl = new UcrB(actionSide, Diagram);
			// The object from fNDg().Sus() is cast through object to hgBU, so an object of another
			// type throws when the control is built.
			dataSetRowControl.Rgc0((hgBU)(object)fNDg().Sus());
			dataSetRowControl.EO9n(100d);
			return dataSetRowControl;
		}
	}
}
