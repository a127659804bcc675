/*
 * Builds the inspector for a set-image action, with one editor for each of five style states. uC6b
 * lays out the panel. CreateStateEditor makes each editor, loads the currently selected action
 * into it and records it in editorsByState under its state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GnV;
using hGS;
using VnM;
using YgM;
using Quaratia.Platform.ObjectPersistanceContext;

namespace iyW
{
	internal class TyD : LGi<Models.Interactions.Widgets.SetImageActionModel> {

		/// <summary>
		/// The editor for the first entry, Normal, is placed apart from the others in uC6b, so the
		/// order of this array sets the layout.
		/// </summary>
		private static readonly IEnumerable<IxStyleState> EditedStates = new [] { IxStyleState.Normal, IxStyleState.MouseOver, IxStyleState.MouseDown, IxStyleState.Selected, IxStyleState.Disabled};
		/// <summary>
		/// Filled by CreateStateEditor. A repeated state replaces the earlier editor for that key.
		/// </summary>
		private readonly Dictionary<IxStyleState, fyX.Qyp> editorsByState;

		public TyD(pJE.tJh a, Quaratia.DocumentModel.Interaction.IxAction b, hdw.Xdn c)
			: base(a, b, c) { 
			editorsByState = new Dictionary<IxStyleState, fyX.Qyp>();
			
			this.UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(180986)));
		}

		/// <summary>
		/// Htpa runs before State is set and before KtpZ loads the selected item into the new
		/// editor.
		/// </summary>
		private fyX.Qyp CreateStateEditor(hdw.Xdn a, IxStyleState b) { 
				fyX.Qyp qyp = (fyX.Qyp) MC6H(a);
				Htpa(qyp);
				qyp.State = b;
			
			qyp.KtpZ((Models.Interactions.Widgets.SetImageActionModel)(object) uMIE().GetSelectedItem());

				fyX.Qyp val = qyp;
				editorsByState[b] = val;

			return qyp;
		}

		protected override jGp.oGD<Models.Interactions.Widgets.SetImageActionModel> MC6H(hdw.Xdn a) {
			return new fyX.Qyp(a);
		}

		protected override JnP uC6b(hdw.Xdn a) {
			var d = new jni(true, 14, true, null);

			// First(EditedStates) is Normal, so its editor goes straight into d rather than into
			// the nMGZ() group.
			d.AddControl(this.CreateStateEditor(a, Wgh.zgc.First(EditedStates)), true);

			this.LMGC(JbL.sbj.mMGk());

			nMGZ().GEZ().AddControlRange(Wgh.zgc.ITqD(Wgh.zgc.Select(Wgh.zgc.fTqz(EditedStates, 1), new igb<IxStyleState, fyX.Qyp>(
				state => this.CreateStateEditor(a, state)
			))));
			
			d.AddControl(nMGZ(), true);

			return d;
		}
	}
}
