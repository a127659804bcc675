/*
 * Hosts an Hmq editor that fills the control and is exposed through TGPY; UpdateEditors hands the
 * current Rhb to it before the base update, and oGPI builds a new Rhb from a source object.
 */
using System;
using nmG;
using yhx;

namespace tmu
{
	public class Fm6 : OQe.WQr
	{
		private readonly nmG.Hmq editor = new nmG.Hmq();

		public Fm6()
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

		protected override void UpdateEditors()
		{
			// The result of gG6N().fZq() must be an Rhb or null, or the cast throws
			// InvalidCastException.
			Rhb val = (Rhb)gG6N().fZq();
			LoadAction(val);
			base.UpdateEditors();
		}

		private void LoadAction(Rhb action)
		{
			editor.VGPS(action);
		}

		public static jVJ.OVo oGPI(object diagramObject, object context, object source)
		{
			Rhb val = new Rhb();
			// The source must be both a dMM.GMP<OZk.tZA> and a cMl.EMj, or a cast throws.
			val.qOsU(((dMM.GMP<OZk.tZA>)source).nGAY().KOxR());
			val.DiagramObject = (Nrec.ereL)diagramObject;
			val.Action = ((cMl.EMj)source).fG97();
			val.SetTree(((dMM.GMP<OZk.tZA>)source).nGAY());
			return val;
		}
	}
}
