/*
 * Writes a numeric spin box value into an IxWaitAction's WaitTime.
 */
#region Packages
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia;
using FormatPanels;
#endregion

namespace QuaratiaRPTools.Extend.Window
{
    public class WaitActionEditor : FormatPanel
    {
        private readonly IxWaitAction mAction;
        private readonly NumericSpinBox mValue;

        private void Value_ValueChanged(object sender, EventArgs e)
        {
            // Rounds to a whole number with midpoints away from zero before the int cast: 2.5
            // becomes 3, and -2.5 becomes -3.
            mAction.WaitTime = (int)global::MathUtilities.MathExtensions.Round(mValue.Value, 0, MidpointRounding.AwayFromZero);
        }
    }
}
