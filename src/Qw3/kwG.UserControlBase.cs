/*
 * Handles edit and close events for kwG controls and searches their child tree. RFVv puts the
 * item's text into the AYfM property, raises CYfH with a g5l dialog, and keeps the new text only
 * if QqFS returns true. DYUD finds the first control in a tree that holds AYfM and applies JFSh to
 * it.
 */
namespace Qw3
{
	using Quaratia.Platform.Controls;
	using irxv;
	using B5z;
	using System;
	using System.Collections.Generic;
    using k2w;
    using v2g;
    using b2b;
    using f5i;
    using P7V;

	public partial class kwG : IDisposable
	{
		protected virtual void RFVv(object sender, F5X e)
		{
			T2W context = (T2W)sender;
			T2V item = (T2V)(object)context.qYul();
			kwG control = context.xYQN();
			// The old value is kept so it can be put back if QqFS returns false.
			string previousText = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(control, AYfM);
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(control, AYfM, ((k2S)item).Text);
			g5l editDialog = new g5l(control);
			editDialog.IqF5(true);
			YYUH(editDialog);
			if (editDialog.QqFS())
			{
				return;
			}
			// This runs only when QqFS is false: the saved text is restored and e is flagged with
			// nq3w(true).
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(control, AYfM, previousText);
			e.nq3w(true);
		}

		private void fYUV(object sender, EventArgs e)
		{
			T2W context = (T2W)sender;
			FFSO(context);
			context.xYQN().nFrK(context);
			// The context is disposed only after FFSO and nFrK have used it.
			context.Dispose();
			bYhe(false);
		}

		protected virtual void bFEo(object sender, y7K e)
		{
		}

		private void YYUH(g5l dialog)
		{
			CYfH?.Raise(this, dialog);
		}

		protected bool DYUD(kwG control, string text)
		{
			string currentText = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(control, AYfM);
			// The search is depth-first, checking the control before its FYQI children, and the
			// first control with a non-null value wins; a null text reapplies that control's
			// current value.
			if (currentText != null)
			{
				string newText = text;
				if (text == null)
				{
					newText = currentText;
				}
				JFSh(control, newText);
				return true;
			}
			foreach (kwG child in control.FYQI())
			{
				if (DYUD(child, text))
				{
					return true;
				}
			}
			return false;
		}

		public virtual IEnumerable<kwG> XFm4()
		{
			return new List<kwG>();
		}

		public virtual kwG vFxH(ref srxh a)
		{
			return Quaratia.Platform.Controls.ControlExtensions.ChildAt(qYKA, a);
		}
	}
}
