/*
 * A panel showing a heading followed by an event list for an IxFireEventsAction. The list is given
 * a ngHK value that carries the editor's FORD(), the diagram object resolved from the action's
 * FORD(), and the action itself.
 */
using System;

namespace wN7n
{
	public class JN7v : FNaU.aNa1
	{
		internal static JN7v mF0F;

		public JN7v(rVnT.aVnH mc, SIDp.xID2 mcEditor, Quaratia.DocumentModel.Interaction.IxFireEventsAction fireEventCommand)
		{
			dLvA.DLvO.MTTr();
			WUWq.GridDefinition grid = new WUWq.GridDefinition();
			grid.iUWR(new iU02.GridSize[1]
			{
				iU02.GridSize.PUWI
			});
			// The second size entry is fixed at 100 with double.MinValue, and the first uses VUWy.
			grid.bUWD(new iU02.GridSize[2]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.Fixed(100.0, double.MinValue)
			});
			nUd5.yUdP name = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			name.NUmr(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(183488)), null, null);
			grid.vOFS(name, true);
			xNdn.uNdv eventList = new xNdn.uNdv(mc, true);
			rgHl.ngHK val = new rgHl.ngHK();
			// All three properties are set before Rgc0, so the list receives a fully filled value.
			val.ycJF(mcEditor.FORD());
			val.DiagramObject = kcJS.mcJZ.fcJl(fireEventCommand.FORD());
			val.Action = fireEventCommand;
			eventList.Rgc0(val);
			grid.vOFS(eventList, true);
			Content = grid;
		}

		internal static bool mF0s()
		{
			return mF0F == null;
		}

		internal static JN7v MF09()
		{
			return mF0F;
		}
	}
}
