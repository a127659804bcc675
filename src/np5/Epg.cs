/*
 * Shows the application's dialogs as Windows Forms windows. ACs4 picks a window type from the
 * dialog object's runtime type. ATht registers each general dialog in openDialogs and in the
 * two-way map dialogForms. The window's Activated, Shown, BeforeClose and FormClosed handlers use
 * that map to find the owning dialog and forward each event to it. A dialog leaves both
 * collections in OnFormClosing, unless its closing handler leaves the close flag set. Modal
 * windows take over the host's message-box owner through EnterModal until they close.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace np5
{
	public partial class Epg : mZd.YZx
	{
		/// <summary>
		/// Holds each dialog shown through ATht until its window closes; FindOpenDialogContent
		/// searches it.
		/// </summary>
		private static readonly List<Y4O.AxDialogBase> openDialogs;
		/// <summary>
		/// Pairs each registered dialog with its window. Form handlers look a dialog up by its
		/// window, while GCss and hCsU look a window up by its dialog.
		/// </summary>
		private static readonly global::TwoWayCollections.TwoWayDictionary<h49.O4E, Ppr.qpI> dialogForms;

		/// <summary>
		/// Runs Wgh.zgc.dTqq over openDialogs with a predicate that accepts only h49.O4E dialogs
		/// whose Content is a TContent, then returns that dialog's content.
		/// </summary>
		private static TContent FindOpenDialogContent<TContent>() where TContent : H4h.k4c
		{
			h49.O4E dialog = Wgh.zgc.dTqq<Y4O.AxDialogBase>(openDialogs, new HgT.ag8<Y4O.AxDialogBase>(delegate (Y4O.AxDialogBase item)
			{
				return item is h49.O4E && ((h49.O4E)item).Content is TContent;
			})) as h49.O4E;
			// Gives null when no matching dialog comes back.
			return (dialog == null ? null : dialog.Content) as TContent;
		}

		public override bool YCsP()
		{
			AppRuntime.AppHost.NotImplemented(0);
			return false;
		}

		public override void cCsA(Ppf.opO client)
		{
			// Centers a new qjG.Oj8 on the working area of the screen under the client's rect
			// center, in content units. For example, a 1920 by 1080 working area at origin (0,0)
			// and scale 1.5 becomes 1280 by 720 with center (640,360). A 400 by 300 dialog then
			// goes to (440,210), which is shown at (660,315).
			double contentScale = ((EO3.kOV)client.RCAD()).ContentScale;
			qjG.Oj8 dialog = new qjG.Oj8();
			_ = dialog.zhkg.gsxS().Host;
			gxqi.Qxqy parentRect = ((EO3.kOV)client.RCAD()).Rect;
			gxqi.Qxqy workingArea = mxjo.VxjY.yBsB(Screen.FromPoint(mxjo.VxjY.DBsw(parentRect.Center)).WorkingArea) / contentScale;
			global::Geometry.Vector2D location = workingArea.Center + new global::Geometry.Vector2D(-dialog.Width / 2d, -dialog.Height / 2d);
			dialog.Show(location * contentScale);
		}

		/// <summary>
		/// The progress and server-connection types are tested before the general dialog type, so
		/// they never reach ATht. Any other object gives None and shows nothing.
		/// </summary>
		public override AxDialogResult ACs4(object dialogObject)
		{
			eZu.PasswordLinkWindow progressDialog = dialogObject as eZu.PasswordLinkWindow;
			if (progressDialog != null)
			{
				return ShowProgressDialog(progressDialog);
			}
			BZA.ConnectToServerWindow webPickerDialog = dialogObject as BZA.ConnectToServerWindow;
			if (webPickerDialog != null)
			{
				return ShowWebPickerDialog(webPickerDialog);
			}
			h49.O4E dialog = dialogObject as h49.O4E;
			if (dialog != null)
			{
				return ATht(dialog);
			}
			return AxDialogResult.None;
		}

		/// <summary>
		/// Shows the dialog in a dialog window of its own (Ppr.qpI), owned by the current form and
		/// modal unless the dialog is not: the window takes the bounds the dialog was last closed
		/// with, when there are any, is placed by the dialog's startup location, and its result
		/// becomes the dialog's. The dialog and its window stay registered until the window closes
		/// (OnFormClosing).
		/// </summary>
		private static AxDialogResult ATht(h49.O4E dialog)
		{
			// A dialog whose minimum and maximum sizes are equal gets a window that cannot be
			// resized.
			Ppr.qpI form = Ppr.qpI.Create(dialog, dialog.FixedSize != global::Quaratia.SizeD.Zero);
			// The current form becomes the owner, which CenterParent and the owner-relative
			// startup modes rely on.
			form.Owner = arTr.FormRunner.Current.getCurrentForm();
			form.ShowInTaskbar = dialog.ShowInTaskbar;
			// The dialog is registered before any handler can fire, because every handler looks it
			// up in dialogForms.
			openDialogs.Add(dialog);
			dialogForms.Add(dialog, form);
			form.Activated += OnFormActivated;
			form.Shown += OnFormShown;
			form.BeforeClose += OnFormClosing;
			form.FormClosed += OnFormClosed;
			dialog.Accepted += OnDialogAccepted;
			dialog.Cancelled += OnDialogCancelled;
			// The stored bounds are in content units; they are scaled to the window's pixels.
			gxqi.Qxqy placement = dialog.GetPlacement();
			// Only bounds saved by an earlier OnFormClosing are restored.
			if (!placement.IsEmpty(false))
			{
				form.DesktopBounds = mxjo.VxjY.yBsh(placement * form.ContentScale);
			}
			// This runs after the restore, so the Manual mode tests the restored bounds.
			ApplyStartupLocation(form, dialog.StartupLocation);
			// A modeless dialog (find and replace) is shown and reported as OK at once; it stays
			// registered until its window closes.
			if (!dialog.Modal)
			{
				((Control)form).Show();
				return AxDialogResult.OK;
			}
			AxDialogResult result;
			try
			{
				// Message boxes shown while this window is up use it as their owner. Disposing
				// restores the earlier owner and focus.
				using (EnterModal(form))
				{
					// AxDialogResult numbers its members as DialogResult does.
					result = (AxDialogResult)form.ShowDialog();
				}
			}
			finally
			{
				// The handlers come off even when ShowDialog throws. Modeless dialogs return
				// earlier and keep them, so OnDialogCancelled can still close their window.
				dialog.Accepted -= OnDialogAccepted;
				dialog.Cancelled -= OnDialogCancelled;
			}
			dialog.DialogResult = result;
			return result;
		}

		/// <summary>
		/// Saves the current MessageBoxInvoker and installs the given window. The returned object
		/// puts the saved value back and focuses a window, so nested modals unwind in reverse
		/// order.
		/// </summary>
		private static IDisposable EnterModal(object modal)
		{
			object previousModal = AppRuntime.AppHost.MessageBoxInvoker;
			AppRuntime.AppHost.MessageBoxInvoker = modal;
			return new Disposables.DisposableAction(new Lg5.Ogg(delegate
			{
				AppRuntime.AppHost.MessageBoxInvoker = previousModal;
				FocusActiveWindow();
			}), null);
		}

		/// <summary>
		/// Focuses the restored message-box owner when it is a Form; otherwise it focuses the
		/// current form, if there is one.
		/// </summary>
		private static void FocusActiveWindow()
		{
			Form form = AppRuntime.AppHost.MessageBoxInvoker as Form;
			if ((object)form != null)
			{
				((Control)form).Focus();
				return;
			}
			if ((object)arTr.FormRunner.Current.getCurrentForm() != null)
			{
				((Control)arTr.FormRunner.Current.getCurrentForm()).Focus();
			}
		}

		private static void OnFormActivated(object sender, object e)
		{
			dialogForms.GetKeyFromValue((Ppr.qpI)sender).OnDialogActivated(EventArgs.Empty);
		}

		public override void GCss(h49.O4E dialog, global::Geometry.Vector2D location)
		{
			// Does nothing when the lookup yields no window.
			Ppr.qpI form = dialogForms[dialog];
			if ((object)form != null)
			{
				hOP.fOl.GsuP(form, location);
			}
		}

		public override global::Geometry.Vector2D hCsU(h49.O4E dialog)
		{
			Ppr.qpI form = dialogForms[dialog];
			if ((object)form == null)
			{
				// NaN marks a dialog that has no window.
				return global::Geometry.Vector2D.NaN;
			}
			return mxjo.VxjY.HBsW(form.Location);
		}

		private static void OnDialogAccepted(object sender, object e)
		{
			// Setting DialogResult on a modal form closes it, which ends ShowDialog in ATht with
			// OK.
			dialogForms[(h49.O4E)sender].DialogResult = DialogResult.OK;
		}

		private static void OnDialogCancelled(object sender, object e)
		{
			Ppr.qpI form = dialogForms[(h49.O4E)sender];
			form.DialogResult = DialogResult.Cancel;
			// A Cancel result closes only a modal form, so a modeless one is closed explicitly.
			if (!form.Modal)
			{
				form.Close();
			}
		}

		/// <summary>
		/// Passes the window's first showing on to the dialog (its Shown event); build B's dialog
		/// service has the same handler at this place.
		/// </summary>
		private static void OnFormShown(object sender, object e)
		{
			dialogForms.GetKeyFromValue((Ppr.qpI)sender).OnShown(EventArgs.Empty);
		}

		private static void OnFormClosing(object sender, object e)
		{
			Ppr.qpI form = (Ppr.qpI)sender;
			h49.O4E dialog = dialogForms.GetKeyFromValue(form);
			// The bounds are saved in content units on every closing attempt, even one the dialog
			// refuses, and ATht restores them on the next show.
			dialog.SetPlacement(form.Rect / form.ContentScale);
			h2J.VariableEventArgs closingArgs = (h2J.VariableEventArgs)e;
			// Package-edit dialogs are asked through their content's layout properties rather than
			// through the dialog itself.
			if (dialog.Mode == Quaratia.Client.Dialogs.DialogMode.PackageEdit)
			{
				((rQu.ILayoutNode)(object)dialog.Content).GetProperties().X2o(closingArgs);
			}
			else
			{
				dialog.nCsg(closingArgs);
			}
			// A set flag keeps the dialog registered and resets its result to None; otherwise the
			// dialog leaves both collections.
			if (closingArgs.Value)
			{
				dialog.DialogResult = AxDialogResult.None;
				closingArgs.Value = true;
				return;
			}
			openDialogs.Remove((Y4O.AxDialogBase)dialog);
			dialogForms.Remove(dialog);
		}

		private static void OnFormClosed(object sender, object e)
		{
			// Handles the case where the lookup returns null.
			h49.O4E dialog = dialogForms.GetKeyFromValue((Ppr.qpI)sender);
			if (dialog != null)
			{
				dialog.OnDialogClosed((EventArgs)e);
			}
		}

		/// <summary>
		/// Grows a size by 32 in height, and by 40 more when hasExtraBar is set; the width is
		/// unchanged. For example, 400 by 300 with the bar becomes 400 by 372.
		/// </summary>
		public static global::Quaratia.SizeD hThW(global::Quaratia.SizeD size, bool hasExtraBar)
		{
			double width = size.Width + 0.0;
			double height = size.Height + 32.0;
			int extraHeight;
			if (hasExtraBar)
			{
				extraHeight = 40;
			}
			else
			{
				extraHeight = 0;
			}
			return new global::Quaratia.SizeD(width, height + (double)extraHeight);
		}

		/// <summary>
		/// Undoes hThW: 400 by 372 with the bar gives back 400 by 300.
		/// </summary>
		public static global::Quaratia.SizeD VThB(global::Quaratia.SizeD size, bool hasExtraBar)
		{
			double width = size.Width - 0.0;
			double height = size.Height - 32.0;
			int extraHeight;
			if (!hasExtraBar)
			{
				extraHeight = 0;
			}
			else
			{
				extraHeight = 40;
			}
			return new global::Quaratia.SizeD(width, height - (double)extraHeight);
		}

		private static void ApplyStartupLocation(object formObject, StartupLocationMode startupLocationMode)
		{
			Form form = (Form)formObject;
			switch (startupLocationMode)
			{
				case StartupLocationMode.Manual:
					FormStartPosition formStartPosition;
					// Manual keeps the given bounds only when KCl0 accepts them; otherwise the
					// form is centered on its parent.
					if (AppRuntime.AppHost.Services.KCl0(mxjo.VxjY.yBsB(form.DesktopBounds)))
					{
						formStartPosition = FormStartPosition.Manual;
					}
					else
					{
						formStartPosition = FormStartPosition.CenterParent;
					}
					form.StartPosition = formStartPosition;
					break;
				case StartupLocationMode.TopRightOwner:
					form.StartPosition = FormStartPosition.Manual;
					// Places the form 100 pixels in from the owner's right edge and 100 below its
					// top. For example, an owner at screen (0,0) that is 1000 wide, with a
					// 300-wide form, gives Left 600 and Top 100.
					System.Drawing.Point ownerTopLeft = ((Control)form.Owner).PointToScreen(mxjo.VxjY.DBsw(global::Geometry.Vector2D.Zero));
					form.Left = ownerTopLeft.X + ((Control)form.Owner).Width - form.Width - 100;
					form.Top = ownerTopLeft.Y + 100;
					break;
				case StartupLocationMode.BottomRightOwner:
					form.StartPosition = FormStartPosition.Manual;
					// Leaves a 20-pixel gap to the owner's bottom-right corner. If that corner
					// maps to (1000,800), a 300 by 200 form gets Left 680 and Top 580.
					System.Drawing.Point ownerBottomRight = ((Control)form.Owner).PointToScreen(mxjo.VxjY.DBsw(new global::Geometry.Vector2D(((Control)form.Owner).Width, ((Control)form.Owner).Height)));
					form.Left = ownerBottomRight.X - form.Width - 20;
					form.Top = ownerBottomRight.Y - form.Height - 20;
					break;
				default:
					form.StartPosition = FormStartPosition.CenterParent;
					break;
			}
		}

		private static AxDialogResult ShowWebPickerDialog(object dialogObject)
		{
			BZA.ConnectToServerWindow dialog = (BZA.ConnectToServerWindow)dialogObject;
			// A set Error is logged as fatal, but the window is still shown.
			if ((object)dialog.Error != null)
			{
				Quaratia.Diagnostics.Logger.Fatal(dialog.Error, null);
			}
			return (AxDialogResult)new QpF.UpJ(dialog).ShowDialog();
		}

		private static AxDialogResult ShowProgressDialog(object dialogObject)
		{
			eZu.PasswordLinkWindow progress = (eZu.PasswordLinkWindow)dialogObject;
			h49.O4E dialog = (h49.O4E)dialogObject;
			// A background operation in a modeless dialog is refused with NotImplementedException.
			if (progress.Chjr() is H85.BackgroundOperation && !dialog.Modal)
			{
				throw new NotImplementedException();
			}
			rpP.spl progressForm = new rpP.spl();
			progressForm.Owner = arTr.FormRunner.Current.getCurrentForm();
			progressForm.rTMa(false);
			ProgressBarStyle style;
			// PhjA chooses between a marquee bar and a continuous bar.
			if (progress.PhjA())
			{
				style = ProgressBarStyle.Marquee;
			}
			else
			{
				style = ProgressBarStyle.Continuous;
			}
			progressForm.FTMZ(style);
			progressForm.sTMI(progress.Chjr());
			progressForm.jTM1(progress.phjN());
			ApplyStartupLocation(progressForm, dialog.StartupLocation);
			if (!dialog.Modal)
			{
				((Control)progressForm).Show();
				return AxDialogResult.OK;
			}
			using (EnterModal(progressForm))
			{
				progressForm.ShowDialog();
			}
			// Both the modal and the modeless path report OK, whatever the progress window
			// returns.
			return AxDialogResult.OK;
		}

		public override void YCsM(Ppf.opO client, FindReplaceMode mode)
		{
			// An open find-and-replace dialog is reused and keeps the client it was created with.
			// Otherwise a modeless dialog without buttons is built for this client.
			uLn.HLf findReplace = FindOpenDialogContent<uLn.HLf>();
			if (findReplace == null)
			{
				h49.O4E dialog = new h49.O4E();
				dialog.Modal = false;
				dialog.ShowButtons = false;
				findReplace = new uLn.HLf(dialog);
				findReplace.Client = client;
			}
			findReplace.FhcX(mode);
			findReplace.Khp2();
		}

		public override void bCs2(Ppf.opO client)
		{
			ShowStyleDialog(client);
		}

		// These three dialogs wait on lost parts (see Epg.2.cs, which holds the bodies and stays out
		// of the build until they exist): until then the calls do nothing.
		partial void ShowStyleDialog(Ppf.opO client);

		partial void ShowPreferences(string text);

		partial void ShowSingleKeyPrompt();

		public override void tCsR(Ppf.opO client)
		{
			new Q4Y.WelcomeForm(client).Khp2();
		}

		public override void dCsD(string text = "")
		{
			ShowPreferences(text);
		}

		public override void HCs6()
		{
			ShowSingleKeyPrompt();
		}

		static Epg()
		{
			// Both collections exist before any dialog can be shown.
			openDialogs = new List<Y4O.AxDialogBase>();
			dialogForms = new global::TwoWayCollections.TwoWayDictionary<h49.O4E, Ppr.qpI>();
		}
	}
}
