/*
 * Forwards a screenshot's preview map into MMlb through QCDk, and clears it with null on a
 * variable event. Each command edit passed to CommitValue is committed. Dispose detaches
 * CommitValue from MMlb and OnPreviewMapChanged from kMlD, then calls base disposal.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace WbE
{
	public class Ubh : H4h.k4c
	{
		public uTC.ETT MMlb;

		public Screenshot kMlD;

		public Dictionary<Guid, Guid> aMl7 = new Dictionary<Guid, Guid>();

		private void ResetPreviewMap(object sender, h2J.VariableEventArgs e)
		{
			MMlb.QCDk(null);
		}

		private void CommitValue(object sender, S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> e)
		{
			e.Value.Commit();
		}

		private void OnPreviewMapChanged(object sender, EventArgs e)
		{
			MMlb.QCDk(kMlD.PreviewMap);
		}

		public override void Dispose()
		{
			MMlb.rt74(new EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>>(CommitValue));
			kMlD.PreviewMapChanged -= new EventHandler(OnPreviewMapChanged);
			base.Dispose();
		}
	}
}
