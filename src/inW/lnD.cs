/*
 * Builds a wnp<mfz> control from states and alignment, then sets an mfz from value, the negated
 * states and no wfO items.
 */
using System;
using Quaratia.Platform;
using Eff;
using SnU;
using Sns;

namespace inW
{
	public class lnD : wnp<mfz>
	{
		public lnD(double value = double.MinValue, bool states = true, LayoutAlignment alignment = LayoutAlignment.Center)
			: base(states, alignment)
		{
			Csbs(new mfz(value, !states, Array.Empty<wfO>()));
			AsbW(ControlSize.Regular);
		}
	}
}
