namespace qio {
	using Quaratia.DocumentModel.Interaction;
	using Quaratia.Platform;
	using System;

	public class ViY : YMd.CMx {
		private readonly xic.OiB editor;

		/// <summary>
		/// Action page of the set-repeater-to-data-set action, laid out as C's other pages on
		/// YMd.CMx (Ci1.fi5, DiP.pil): tree rows built by hM29, one xic.OiB editor (B's twin
		/// umD.amI hosts its Amt the same way) loaded with the selected row on each update. B sets
		/// no caption here, so the page has none.
		/// </summary>
		public ViY(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(client, diagram, action, hM29) {
			VxDz.txDm.oWct5B();
			editor = new xic.OiB();
			HMI9.AddControl(editor, true);
		}

		protected override void UpdateEditors() {
			ShowAction((RepeaterDataSetActionViewModels.SetRepeaterToDataSetActionViewModel)(object)uMIE().GetSelectedItem());
			base.UpdateEditors();
		}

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
