/*
 * Hosts an Amt editor that fills the control and is exposed through TGPY, and provides uGW2 to
 * build a VhE from a diagram object and a source.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Hh4;
using jVJ;
using xmL;

namespace umD
{
	public class amI : OQe.WQr
	{
		private readonly Amt editor = new Amt();

		public amI()
		{
			Lraj.eraw.uYtZJ6();
			Controls.Add(editor);
			editor.Dock = System.Windows.Forms.DockStyle.Fill;
			editor.Changed += new EventHandler(OnEditorChanged);
			TGPY = editor;
		}

		private void OnEditorChanged(object a, System.EventArgs b)
		{
		}

		private void LoadAction(VhE action)
		{
			if (action != null && action.MHf() != Quaratia.Platform.ButtonState.Selected)
			{
				action = null;
			}
			editor.IGWI(action);
		}

		/// <summary>
		/// The source is cast to dMM.GMP&lt;OZk.tZA&gt; for the tree and to cMl.EMj for the action.
		/// The fG97() result must be an IxSetRepeaterToDataSetAction, and any failed cast throws
		/// InvalidCastException.
		/// </summary>
		public static OVo uGW2(object diagramObject, object context, object source)
		{
			VhE val = new VhE();
			val.qOsU(((dMM.GMP<OZk.tZA>)source).nGAY().KOxR());
			val.DiagramObject = (Nrec.ereL)diagramObject;
			val.P71r((IxSetRepeaterToDataSetAction)((cMl.EMj)source).fG97());
			val.SetTree(((dMM.GMP<OZk.tZA>)source).nGAY());
			return val;
		}
	}
}
