/*
 * Shows and edits the wait time of an IxWaitAction through a labeled numeric field, and writes
 * each edit back to the action as a whole number.
 */
using System;
using System.Collections.Generic;

namespace zN74
{
    public class qN75 : FNaU.aNa1
    {
        private readonly Quaratia.DocumentModel.Interaction.IxWaitAction waitAction;

        private readonly mUmu.NumericTextBox waitTimeField;

        private static qN75 instance;

        public qN75(Quaratia.DocumentModel.Interaction.IxWaitAction action)
        {
			dLvA.DLvO.MTTr();
			// The two sizes in the second list match the two children added below, the field and
			// then the label.
			WUWq.GridDefinition batchField = new WUWq.GridDefinition((IEnumerable<iU02.GridSize>)new iU02.GridSize[1]
			{
				iU02.GridSize.VUWy
			}, (IEnumerable<iU02.GridSize>)new iU02.GridSize[2]
			{
				iU02.GridSize.PUWI,
				iU02.GridSize.VUWy
			});
			mUmu.NumericTextBox maxField = new mUmu.NumericTextBox(true);
			maxField.VUvY(Quaratia.Platform.ControlSize.Regular);
			waitTimeField = maxField;
			nUd5.yUdP directionLabel = FNaU.aNa1.oNas(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182640)));
			batchField.WOFX(new XOFN.YOFg[2]
			{
				waitTimeField,
				directionLabel
			});
			Content = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(183764)), batchField, true);
			waitAction = action;
			// The value is loaded before the edit handler is attached, so this assignment never
			// reaches OnWaitTimeChanged.
			waitTimeField.Value = waitAction.WaitTime;
			waitTimeField.AddTextEdited(new EventHandler(OnWaitTimeChanged));
		}

		private void OnWaitTimeChanged(object sender, EventArgs e)
		{
			// Rounds to zero decimals, away from zero, before the int cast, so 2.5 becomes 3 and
			// -2.5 becomes -3.
			waitAction.WaitTime = (int)global::Utilities.Numerics.NumericExtensions.Round(waitTimeField.Value, 0, MidpointRounding.AwayFromZero);
		}

		internal static bool RF03()
		{
			return instance == null;
		}

		internal static qN75 YF0G()
		{
			return instance;
		}
    }
}
