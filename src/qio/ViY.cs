namespace qio {
	using Quaratia.DocumentModel.Interaction;
	using Quaratia.Platform;
	using System;

	public class ViY : YMd.CMx {
		private readonly xic.OiB editor;

		private void OnChanged(object a, EventArgs b) {
		}

		/// <summary>
		/// Only a selected action is shown; any other state clears the editor.
		/// </summary>
		private void ShowAction(RepeaterDataSetActionViewModels.SetRepeaterToDataSetActionViewModel a) {
			if (a != null && a.GetButtonState() != ButtonState.Selected) {
				a = null;
			}

			editor.jM25(a);
		}

		/// <summary>
		/// Builds the editor item from its context c, which must be both an Nbb.Nb6 of Wej.keC and
		/// a kbm.bbw, or the casts throw.
		/// </summary>
		public static tQX.ElementBase hM29(object a, object b, object c) {
			RepeaterDataSetActionViewModels.SetRepeaterToDataSetActionViewModel p = new RepeaterDataSetActionViewModels.SetRepeaterToDataSetActionViewModel();
			p.Hyl9(((Nbb.Nb6<Wej.keC>)c).iMGV().dyZk());
			p.DiagramObject = (Gxd9.MxdE)a;
			p.SetAction((IxSetRepeaterToDataSetAction)(object)((kbm.bbw)c).LMZo());
			p.SetController(((Nbb.Nb6<Wej.keC>)c).iMGV());
			return p;
		}
	}
}
