/*
 * Shows and tracks the program's dialogs on Windows Forms. GFEU picks a display path from the
 * runtime type of a dialog model: progress models, standard models, or BlazorUCDialog models. Two
 * static collections tie dialog models to state. openDialogs is searched for live nonmodal tools
 * so they can be reused. dialogForms maps each BlazorUCDialog to its hosting form in both
 * directions, so the form event handlers can find the model behind the sending form and pass load,
 * shown, activation and closing on to it. EnterModal swaps the current modal form and hands back a
 * disposable that undoes the swap.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Quaratia;
using System.Collections.Generic;

namespace moU
{
    public partial class joJ : A4e.c4r
    {
        /// <summary>
        /// Builds both collections once, before any instance or static handler can reach them.
        /// </summary>
        static joJ()
        {
            Lraj.eraw.uYtZJ6();
            joJ.openDialogs = new List<lE2.fEC>();
            // A two-way dictionary lets handlers that receive only the form (load, shown, closing)
            // and handlers that receive only the dialog (accept, cancel) each reach the other
            // side.
            joJ.dialogForms = new TwoWayCollections.TwoWayDictionary<KEF.BlazorUCDialog, xou.Ao6>();
        }

        public joJ()
        {
            Lraj.eraw.uYtZJ6();
        }

        public bool zFEi()
        {
            B7o.O78.NotImplemented(0);
            return false;
        }

        /// <summary>
        /// Centres a new dialog on the working area of the screen under the client's centre. The
        /// maths runs in unscaled units and is multiplied back at the end. Example: scale 2 and a
        /// 3840x2160 area at the origin give 1920x1080, centre (960,540). A 400x300 dialog then
        /// sits at (760,390) and is shown at (1520,780).
        /// </summary>
        public void IFEj(doC.coO client)
        {
            double contentScale = ((s2d.o23)client.CF3A()).ContentScale;
            GvA.wvg dialog = new GvA.wvg();
            _ = dialog.p7yr.cYR9().Host;
            DrxM.prxs clientRect = ((s2d.o23)client.CF3A()).Rect;
            DrxM.prxs workingArea = drv9.YrvR.ToAxRectangle(Screen.FromPoint(drv9.YrvR.GetPoint(clientRect.Center)).WorkingArea) / contentScale;
            irxv.srxh location = workingArea.Center + new irxv.srxh(-dialog.Width / 2.0D, -dialog.Height / 2.0D);
            dialog.Show(location * contentScale);
        }

        /// <summary>
        /// The progress check runs before the BlazorUCDialog check because ShowProgressDialog also
        /// casts the same model to BlazorUCDialog. Reversing the order would send progress models
        /// down the general dialog path. Any other model type gets None.
        /// </summary>
        public Quaratia.Platform.AxDialogResult GFEU(object dialogModel)
        {
            r4n.s4x progress = dialogModel as r4n.s4x;
            if (progress != null)
            {
                return ShowProgressDialog(progress);
            }
            O4K.f4N standard = dialogModel as O4K.f4N;
            if (standard != null)
            {
                return ShowStandardDialog(standard);
            }
            KEF.BlazorUCDialog dialog = dialogModel as KEF.BlazorUCDialog;
            if (dialog != null)
            {
                return O2rB(dialog);
            }
            return Quaratia.Platform.AxDialogResult.None;
        }

        /// <summary>
        /// The previous modal form is read before the new one is set, so disposal can put it back
        /// and then restore focus. Callers wrap ShowDialog in a using block so this also happens
        /// when ShowDialog throws.
        /// </summary>
        private static System.IDisposable EnterModal(object form)
        {
            var previousModal = B7o.O78.BqyS();
            B7o.O78.lqy5(form);
            return new Disposal.DisposableAction(new gHU.FHJ(delegate () {
                    B7o.O78.lqy5(previousModal);
                    RestoreFocus();
                }), null);
        }

        /// <summary>
        /// Focus goes to the current modal form if it is a Form. Otherwise it goes to the
        /// FormRunner's current form, and if there is none, nothing happens.
        /// </summary>
        private static void RestoreFocus()
        {
            Form F = B7o.O78.BqyS() as Form;
            if ((object)F != null)
            {
                F.Focus();
                return;
            }
            if ((object)arTr.FormRunner.Current.getCurrentForm() == null)
            {
                return;
            }
            arTr.FormRunner.Current.getCurrentForm().Focus();
        }

        private static void OnFormActivated(object sender, object e)
        {
            dialogForms.GetKeyFromValue((xou.Ao6)sender).G7Na(System.EventArgs.Empty);
        }

        /// <summary>
        /// When the lookup for the dialog yields null, the call does nothing.
        /// </summary>
        public void jFEA(KEF.BlazorUCDialog dialog, irxv.srxh location)
        {
            xou.Ao6 F = dialogForms[dialog];
            if ((object)F == null)
            {
                return;
            }
            a2G.U2q.XYEO(F, location);
        }

        /// <summary>
        /// Returns irxv.srxh.TcjZ when the dialog has no form. Otherwise it returns the form's
        /// location converted to an irxv.srxh point.
        /// </summary>
        public irxv.srxh LFER(KEF.BlazorUCDialog dialog)
        {
            xou.Ao6 F = dialogForms[dialog];
            if ((object)F == null)
            {
                return irxv.srxh.TcjZ;
            }
            return drv9.YrvR.ToAxPoint(F.Location);
        }

        private static void OnAcceptClicked(object sender, object e)
        {
            dialogForms[(KEF.BlazorUCDialog)sender].DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Modal forms are left to end on the Cancel result. A nonmodal form is closed here
        /// explicitly.
        /// </summary>
        private static void OnCancelClicked(object sender, object e)
        {
            xou.Ao6 f = dialogForms[(KEF.BlazorUCDialog)sender];
            f.DialogResult = DialogResult.Cancel;
            if (!f.Modal)
            {
                f.Close();
            }
        }

        private static void OnFormShown(object sender, object e)
        {
            xou.Ao6 F = (xou.Ao6)sender;
            dialogForms.GetKeyFromValue(F).DispatchShown(System.EventArgs.Empty);
        }

        /// <summary>
        /// Stores the form's bounds divided by its content scale on the dialog. Package-edit
        /// dialogs pass the closing args to their window; all other dialogs handle the args
        /// themselves.
        /// </summary>
        private static void OnFormClosing(object sender, object e)
        {
            xou.Ao6 F = (xou.Ao6)sender;
            KEF.BlazorUCDialog k = dialogForms.GetKeyFromValue(F);

            k.KFEE(F.Rect / F.ContentScale);
            if (k.DialogMode == Quaratia.Client.Dialogs.DialogMode.PackageEdit)
            {
                ((UVn.tVx)k.Window).OFd5().QWJ((f5i.F5X)e);
            }
            else
            {
                k.vFEI((f5i.F5X)e);
            }

            // If Xq3W reports true after those handlers, the result is reset to None, nq3w(true)
            // is set on the args, and both tracking entries are kept. Otherwise the dialog is
            // dropped from both collections.
            if (((f5i.F5X)e).Xq3W())
            {
                k.T7Ca(Quaratia.Platform.AxDialogResult.None);
                ((f5i.F5X)e).nq3w(true);
                return;
            }
            openDialogs.Remove(k);
            dialogForms.Remove(k);
        }

        /// <summary>
        /// Unlike the other form handlers, this one tolerates a form with no matching dialog.
        /// </summary>
        private static void OnFormLoad(object sender, object e)
        {
            xou.Ao6 F = (xou.Ao6)sender;
            KEF.BlazorUCDialog k = dialogForms.GetKeyFromValue(F);
            if (k == null)
            {
                return;
            }
            k.OnLoaded((System.EventArgs)e);
        }

        /// <summary>
        /// Adds 32 to the height, plus 40 more when extended. f2j7 below subtracts the same
        /// amounts. Example: 300x200 extended becomes 300x272, and f2j7 turns that back into
        /// 300x200.
        /// </summary>
        public static xrnm.wrnp f2jj(xrnm.wrnp size, bool extended)
        {
            return new xrnm.wrnp(size.Width + 0, size.Height + 32 + (extended ? 40 : 0));
        }

        public static xrnm.wrnp f2j7(xrnm.wrnp size, bool extended)
        {
            return new xrnm.wrnp(size.Width - 0, size.Height - 32 - (extended ? 40 : 0));
        }

        /// <summary>
        /// Manual placement is kept only when UF7m accepts the form's desktop bounds; otherwise the
        /// form centres on its parent. The two owner-corner cases read form.Owner, so they need an
        /// owner set first.
        /// </summary>
        private static void ApplyStartupLocation(object formObject, Quaratia.Platform.StartupLocationMode startupLocation)
        {
            Form form = (Form)formObject;
            switch (startupLocation)
            {
                case Quaratia.Platform.StartupLocationMode.Manual:
                    form.StartPosition = B7o.O78.jq5V().UF7m(drv9.YrvR.ToAxRectangle(form.DesktopBounds)) ? FormStartPosition.Manual : FormStartPosition.CenterParent;
                    return;
                case Quaratia.Platform.StartupLocationMode.TopRightOwner:
                    {
                        form.StartPosition = FormStartPosition.Manual;
                        // Example: an owner at screen (200,100) that is 800 wide, with a 300-wide
                        // form, gives Left 600 and Top 200.
                        System.Drawing.Point owner_TL = form.Owner.PointToScreen(drv9.YrvR.GetPoint(irxv.srxh.BcjK));
                        form.Left = owner_TL.X + form.Owner.Width - form.Width - 100;
                        form.Top = owner_TL.Y + 100;
                        return;
                    }
                case Quaratia.Platform.StartupLocationMode.BottomRightOwner:
                    {
                        form.StartPosition = FormStartPosition.Manual;
                        System.Drawing.Point owner_BR = form.Owner.PointToScreen(drv9.YrvR.GetPoint(new irxv.srxh(form.Owner.Width, form.Owner.Height)));
                        form.Left = owner_BR.X - form.Width - 20;
                        form.Top = owner_BR.Y - form.Height - 20;
                        return;
                    }
                // CenterOwner and any unlisted mode both centre on the parent.
                case Quaratia.Platform.StartupLocationMode.CenterOwner:
                default:
                    form.StartPosition = FormStartPosition.CenterParent;
                    return;
            }
        }

        private static Quaratia.Platform.AxDialogResult ShowStandardDialog(object dialogModel)
        {
            if ((object)((O4K.f4N)dialogModel).f7CD() != null)
            {
                Logging.RPProcess.Quit(((O4K.f4N)dialogModel).f7CD(), null);
            }
            return new PoY.Goi((O4K.f4N)dialogModel).ShowDialog();
        }

        /// <summary>
        /// The same model is read both as progress data and as BlazorUCDialog settings. A g78F
        /// value of type sgH is rejected unless q704 is true.
        /// </summary>
        private static Quaratia.Platform.AxDialogResult ShowProgressDialog(object dialogModel)
        {
            r4n.s4x progress = (r4n.s4x)dialogModel;
            KEF.BlazorUCDialog dialog = (KEF.BlazorUCDialog)dialogModel;

            if (progress.g78F() is ag6.sgH && !dialog.q704())
            {
                throw new System.NotSupportedException();
            }

            RoG.eoq progDialog = new RoG.eoq();
            // The owner is set before ApplyStartupLocation because the owner-relative modes
            // measure from it.
            progDialog.Owner = arTr.FormRunner.Current.getCurrentForm();
            progDialog.u27c(false);
            progDialog.S27y(progress.M78y() ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous);
            progDialog.J27S(progress.g78F());
            progDialog.M27l(progress.A781());
            ApplyStartupLocation(progDialog, dialog.StartupLocation);

            if (dialog.q704())
            {
                using (EnterModal(progDialog))
                {
                    progDialog.ShowDialog();
                }
            }
            else
            {
                progDialog.Show();
            }

            // OK is returned on both paths. The nonmodal path returns as soon as Show returns.
            return Quaratia.Platform.AxDialogResult.OK;
        }

        /// <summary>
        /// Reuses an open find/replace window when one exists. The client is assigned only when a
        /// new window is created, but the mode is applied on every call.
        /// </summary>
        public void OFE6(doC.coO client, Quaratia.Platform.FindReplaceMode mode)
        {
            WTw.mTW w = FindNonmodalDialog<WTw.mTW>();
            if ((object)w == null)
            {
                KEF.BlazorUCDialog settings = new KEF.BlazorUCDialog();
                settings.I70d(false);
                settings.TitleBarVisible = false;
                w = new WTw.mTW(settings);
                w.Client = client;
            }
            w.R7H5(mode);
            w.J7Nn();
        }

        public void QFEZ(doC.coO client)
        {
            WTz.WTl w = FindNonmodalDialog<WTz.WTl>();
            if ((object)w == null)
            {
                w = new WTz.WTl(client);
            }
            w.J7Nn();
        }

        /// <summary>
        /// Unlike the two methods above, this one creates a new window on every call.
        /// </summary>
        public void BFEb(doC.coO client)
        {
            new nEI.XE9(client).J7Nn();
        }

        public void JFEs(string text = "")
        {
            // When hUM.aUs.D2qK returns true for the text, the default BT0.dTQ.Y7PJ is shown
            // instead.
            string value = hUM.aUs.D2qK(text) ? BT0.dTQ.Y7PJ : text;
            new BT0.dTQ(value).J7Nn();
        }

        public void cFEk()
        {
            if (OXk.DebugSettings.I2kc())
            {
                return;
            }
            if (n7l.f7j.HasShownSingleKeyPref)
            {
                return;
            }
            // The flag is set before the two conditions are checked. Once this point is reached,
            // the prompt is not attempted again while the flag stays set, even if the conditions
            // failed.
            n7l.f7j.HasShownSingleKeyPref = true;
            if (n7l.f7j.WqZ8() && n7l.f7j.AqZz())
            {
                new GEr.fEy().J7Nn();
            }
        }

        private static readonly System.Collections.Generic.List<lE2.fEC> openDialogs;

        private static readonly TwoWayCollections.TwoWayDictionary<KEF.BlazorUCDialog, xou.Ao6> dialogForms;

        /// <summary>
        /// Finds an open BlazorUCDialog whose window is of the requested type, using the entry that
        /// i2e2 picks from openDialogs. Returns null when no entry matches.
        /// </summary>
        private static NonmodalDialog FindNonmodalDialog<NonmodalDialog>() where NonmodalDialog : mEc.hEL
        {
            KEF.BlazorUCDialog dialog = FHt.jHD.i2e2<lE2.fEC>(joJ.openDialogs, new rHg.wHn<lE2.fEC>((lE2.fEC i) => i is KEF.BlazorUCDialog && (i as KEF.BlazorUCDialog).Window is NonmodalDialog)) as KEF.BlazorUCDialog;
            return dialog?.Window as NonmodalDialog;
        }
    }
}
