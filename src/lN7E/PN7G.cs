/*
 * Customizes a Dg9g node editor. It skips editing of ygtk.ogta elements and returns HgH1() as its
 * data. After a paste or an edit it calls RSq(Guid.Empty), refocuses, and raises
 * EditPerformingSource with a null value. KLKF opens the control editor for an action's node. jN7w
 * inserts a new control, and dN7t passes one of three related elements to Cu9 before removing an
 * editor from HKn.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Text.Json;
using V15o;
using System.ServiceModel;

namespace lN7E
{
    public class PN7G : Dg9N.Dg9g
    {
		private static PN7G thisIsCrap;

		[SpecialName]
		public override bool HLWK()
		{
			return true;
		}

		[SpecialName]
		protected override bool dLKs()
		{
			return false;
		}

		protected override void ELK9(fD0.rDe elementToEdit)
		{
			if (elementToEdit is ygtk.ogta)
			{
				return;
			}
			base.ELK9(elementToEdit);
		}

		public override TycJ.pyc8 yLKM(out Dictionary<Guid, Guid> refImageMap)
		{
			refImageMap = null;
			return HgH1();
		}

		public override TycJ.pyc8 qLKq()
		{
			return HgH1();
		}

		public override void CLKL(TycJ.pyc8 data, TycJ.pyc8 oldData, Dictionary<Guid, Guid> refImageMap, bool sameDoc = false)
		{
			// The incoming data and mapping are not applied; only the reset and the event follow.
			RSq(Guid.Empty);
			Focus();
			EditPerformingSource.Raise(this, new N15m<R1w1.D1wy>(null));
		}

		public override void PerformEdit(N15m<R1w1.D1wy> cliboard)
		{
			R1w1.D1wy image = cliboard.Value;
			if (image != null)
			{
				image.Commit();
			}
			RSq(Guid.Empty);
			Focus();
			EditPerformingSource.Raise(this, new N15m<R1w1.D1wy>(null));
		}

		public override bool DeleteSelectedNodes()
		{
			bool ret = base.DeleteSelectedNodes();
			if (ret)
			{
				// yZw is raised only when the base delete reported success.
				yZw(EventArgs.Empty);
			}
			return ret;
		}

		public override void KLKF(Quaratia.DocumentModel.Interaction.IxAction activeAction, wORE.RORG actionXml, bool supportGenMode = true)
		{
			byyy.NyyI guiIp = HgH1().qy9d(activeAction);
			sgwh.Bgwm controlMethod = (sgwh.Bgwm)FindNodeModel(guiIp);
			sgwh.Bgwm.RVA9 generator = LZs(controlMethod) as sgwh.Bgwm.RVA9;
			// Returns silently when the node has no RVA9 generator or generation mode is off. A
			// node whose Ggw5() is true is handled by nVAH alone.
			if (generator == null)
			{
				return;
			}
			if (!supportGenMode)
			{
				return;
			}
			if (controlMethod.Ggw5())
			{
				generator.nVAH();
				return;
			}
			fD0.rDe editor;
			if (actionXml == null)
			{
				editor = eVaz.mVap.WV7Y<fD0.rDe>(controlMethod.cC0());
			}
			else
			{
				editor = controlMethod.jgwv(actionXml.bORZ());
			}
			// This is a direct cast: null passes to the check below, but a non-null editor of
			// another type throws InvalidCastException.
			kgHz.pgHp control = (kgHz.pgHp)editor;
			if (control != null)
			{
				Cu9(control);
				control.kgTx();
			}
		}

		public kgHz.pgHp jN7w(Guid id, sgwh.Bgwm controlMethod)
		{
			kgHz.pgHp control = ag9e(id, controlMethod);
			// The position is the eVRb result for controlMethod in SSl() plus the action's
			// InfoCounts; for example, 3 and 2 give 5.
			int index = eVaz.mVap.eVRb<fD0.rDe>(SSl(), controlMethod) + controlMethod.Action.InfoCounts;
			zSU(control, index);
			Cu9(control);
			return control;
		}

		public void dN7t(kgHz.pgHp editor)
		{
			if (HKn.EVxL(editor) < 0)
			{
				return;
			}
			List<fD0.rDe> candidates = new List<fD0.rDe>();
			candidates.Add(editor.CC2());
			candidates.Add(editor.wCz());
			candidates.Add(editor.yLZt());
			// Cu9 runs before wN7d removes the editor from HKn.
			Cu9(eVaz.mVap.WV7Y<fD0.rDe>(eVaz.mVap.DVkI<fD0.rDe>(candidates)));
			wN7d(editor);
		}

		public void wN7d(fD0.rDe editor)
		{
			HKn.Remove(editor);
		}

		public override bool EditNode()
		{
			return base.EditNode();
		}

		public PN7G()
		{
			dLvA.DLvO.MTTr();
		}

		internal static bool bF0O()
		{
			return thisIsCrap == null;
		}

		internal static PN7G cF0A()
		{
			return thisIsCrap;
		}
	}
}
