/*
 * Routes dialog requests to show methods by the runtime type of the options object, and keeps two
 * static collections shared by all instances: a list of open dialogs and a two-way map between
 * each dialog control and its window. Window event handlers use that map to pass shown, activated,
 * closing and closed events back to the owning control. A close that goes through removes the pair
 * from both collections, and a cancelled close leaves it in place. Some entry points reuse an
 * already open view of the same type instead of creating a second one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaratia.Client.Dialogs;
namespace eVhz
{
    public partial class EVhp : BNM3.GNMY
    {
        /// <summary>
        /// Entries leave this list only in OnDialogClosing, once a close is not cancelled.
        /// </summary>
        private static readonly List<KNMq.DialogBase> OpenDialogs = new List<KNMq.DialogBase>();
        /// <summary>
        /// Handlers that receive a window look up the control with GetKeyFromValue, and those that
        /// receive a control use the indexer, so both directions must stay in step.
        /// </summary>
        private static readonly global::TwoWayCollections.TwoWayDictionary<TNOc.DialogControl, XVoj.JVoT> DialogMap = new global::TwoWayCollections.TwoWayDictionary<TNOc.DialogControl, XVoj.JVoT>();
        static bool dialogPending = false;

        /// <summary>
        /// The predicate passed to the search helper matches only a DialogControl whose View is of
        /// type T. The result is that view cast to T, or null when nothing matches.
        /// </summary>
        private static T FindOpenDialog<T>() where T : CNUY.lNUB
        {
            var existingDialog = eVaz.mVap.vV7G<KNMq.DialogBase>(OpenDialogs, new pVaY.jVai<KNMq.DialogBase>(i => i is TNOc.DialogControl && (i as TNOc.DialogControl).View is T)) as TNOc.DialogControl;
            if (existingDialog != null)
                return existingDialog.View as T;
            return null;
        }

        public bool iLll()
        {
            B12G.C123.NotImplemented(0);
            return false;
        }

        /// <summary>
        /// Centers the new window on the working area of the screen that contains the owner's
        /// center. The area is divided by the content scale to get logical units and the result is
        /// multiplied back. With scale 2, a 3840x2160 area at the origin and a 400x300 dialog, the
        /// logical center is (960,540), the location is (760,390) and the window is shown at
        /// (1520,780).
        /// </summary>
        public void MLlX(rVnT.aVnH parentWindow)
        {
            var scale = (parentWindow.KLnS() as AppUI.IAppWindow).ContentScale;
            var dialog = new lgfC.sgfD();
            var host = dialog.mgfR.Content.Host;
            var ownerRect = (parentWindow.KLnS() as AppUI.IAppWindow).Rect;
            var screen = oqVl.KqVK.qqVJ(Screen.FromPoint(oqVl.KqVK.GqVa(ownerRect.Center)).WorkingArea) / scale;
            var location = screen.Center + new global::Quaratia.Geometry.Vector2D(-dialog.Width / 2d, -dialog.Height / 2d);
            dialog.Show(location * scale);
        }

        /// <summary>
        /// The first type test that matches wins, and options of any other type return None without
        /// showing anything.
        /// </summary>
        public Quaratia.Platform.AxDialogResult qLl7(object options)
        {
            var progressOptions = options as mNMR.LoginDialog;
            if (progressOptions != null)
                return IVoF(progressOptions);

            var nativeDialogOptions = options as BNME.ErrorReportDialog;
            if (nativeDialogOptions != null)
                return ShowNativeDialog(nativeDialogOptions);

            var dialogOptions = options as TNOc.DialogControl;
            if (dialogOptions != null)
                return hVog(dialogOptions);

            return Quaratia.Platform.AxDialogResult.None;
        }

        /// <summary>
        /// The returned disposable restores the previous modal owner and refocuses when disposed.
        /// Nested calls unwind correctly only if they are disposed in reverse order.
        /// </summary>
        private static IDisposable ChangeModal(object moduleProvider)
        {
            var previousModal = B12G.C123.C1pb();
            B12G.C123.l1pi(moduleProvider);
            return new YVS5.dVSP(() =>
            {
                B12G.C123.l1pi(previousModal);
                FocusOnWindow();
            }, null);
        }

        /// <summary>
        /// Prefers the current modal owner when it is a Form and otherwise falls back to the fqyo
        /// result, if that is not null.
        /// </summary>
        private static void FocusOnWindow()
        {
            var dialog = B12G.C123.C1pb() as Form;
            if (dialog != null)
            {
                dialog.Focus();
                return;
            }

            if (vqyd.Hqyt.Current.fqyo() != null)
                ((Control)vqyd.Hqyt.Current.fqyo()).Focus();
        }

        private static void OnDialogShown(object sender, object e)
        {
            DialogMap.GetKeyFromValue(sender as XVoj.JVoT).OnShown(EventArgs.Empty);
        }

        /// <summary>
        /// Returns without moving anything when no window is mapped to the control.
        /// </summary>
        public void ELlD(TNOc.DialogControl optionsWrapper, global::Quaratia.Geometry.Vector2D location)
        {
            var dialog = DialogMap[optionsWrapper];
            if (dialog == null)
                return;

            pUR2.sURJ.nURp(dialog, location);
        }

        /// <summary>
        /// NaN lets callers tell an unmapped control apart from a real position.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D nLlC(TNOc.DialogControl optionsWrapper)
        {
            var dialog = DialogMap[optionsWrapper];
            if (dialog == null)
                return global::Quaratia.Geometry.Vector2D.NaN;

            return oqVl.KqVK.tqV8(dialog.Location);
        }

        /// <summary>
        /// Only the result is set here, and the window is not closed.
        /// </summary>
        private static void OnAccepted(object sender, object e)
        {
            DialogMap[sender as TNOc.DialogControl].DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Modal windows are not closed here, and only a non-modal window gets an explicit Close.
        /// </summary>
        private static void OnCancelled(object sender, object e)
        {
            var d = DialogMap[sender as TNOc.DialogControl];
            d.DialogResult = DialogResult.Cancel;
            if (d.Modal)
                return;
            d.Close();
        }

        /// <summary>
        /// Runs on every activation event, so OnLoaded can be called more than once for the same
        /// window.
        /// </summary>
        private static void OnDialogActivated(object s, object e)
        {
            var dialog = s as XVoj.JVoT;
            DialogMap.GetKeyFromValue(dialog).OnLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// The window rect is stored in logical units before the cancel check, so it is recorded
        /// even when the close does not go through. If q154 is true after the view or control has
        /// handled the arguments, the result is reset to None, d158(true) is set, and the pair
        /// stays in both collections.
        /// </summary>
        private static void OnDialogClosing(object s, object e)
        {
            var dialog = s as XVoj.JVoT;
            var k = DialogMap.GetKeyFromValue(dialog);
            k.SetKind(dialog.Rect / dialog.ContentScale);
            if (k.ShowMode == DialogMode.PackageEdit)
                ((pl4.pl5)(object)k.View).JLXP().Uln((O155.J15P)e);
            else
                k.CLle((O155.J15P)e);

            if (((O155.J15P)e).q154())
            {
                k.SetDialogResult(Quaratia.Platform.AxDialogResult.None);
                ((O155.J15P)e).d158(true);
                return;
            }

            OpenDialogs.Remove((KNMq.DialogBase)k);
            DialogMap.Remove(k);
        }

        /// <summary>
        /// The null check covers a window whose pair is no longer in the map, for example after
        /// OnDialogClosing removed it.
        /// </summary>
        private static void OnDialogClosed(object s, object e)
        {
            var dialog = s as XVoj.JVoT;
            var k = DialogMap.GetKeyFromValue(dialog);
            if (k == null)
                return;

            k.OnClosed(e as EventArgs);
        }

        /// <summary>
        /// Adds 32 to the height, plus 40 more when the status bar is shown. For example, 800x600
        /// with the bar becomes 800x672.
        /// </summary>
        public static global::Geometry.Size2D DVoA(global::Geometry.Size2D unConstructedSize, bool showStatusBar)
        {
            return new global::Geometry.Size2D(unConstructedSize.Width + 0d, unConstructedSize.Height + 32d + (showStatusBar ? 40 : 0));
        }
        /// <summary>
        /// Reverses DVoA, so 800x672 with the bar becomes 800x600 again.
        /// </summary>
        public static global::Geometry.Size2D mVoM(global::Geometry.Size2D minSize, bool showStatusBar)
        {
            return new global::Geometry.Size2D(minSize.Width - 0d, minSize.Height - 32d - (showStatusBar ? 40 : 0));
        }

        private static void SetStartPosition(object dialog, Quaratia.Platform.StartupLocationMode startupLocation)
        {
            switch (startupLocation)
            {
                // Keeps the manual position only when OLpb accepts the current desktop bounds, and
                // otherwise centers on the parent.
                case Quaratia.Platform.StartupLocationMode.Manual:
                    (dialog as Form).StartPosition = B12G.C123.O127().OLpb(oqVl.KqVK.qqVJ(((Form)dialog).DesktopBounds)) ? FormStartPosition.Manual : FormStartPosition.CenterParent;
                    break;
                case Quaratia.Platform.StartupLocationMode.CenterOwner:
                default:
                    (dialog as Form).StartPosition = FormStartPosition.CenterParent;
                    break;
                // The owner-relative modes need Owner to be set. With the owner's origin at screen
                // (200,100), an owner width of 1000 and a dialog width of 300, Left is
                // 200+1000-300-100=800 and Top is 200.
                case Quaratia.Platform.StartupLocationMode.TopRightOwner:
                    (dialog as Form).StartPosition = FormStartPosition.Manual;
                    var pTopRight = ((Control)((Form)dialog).Owner).PointToScreen(oqVl.KqVK.GqVa(global::Quaratia.Geometry.Vector2D.Zero));
                    (dialog as Form).Left = pTopRight.X + ((Control)((Form)dialog).Owner).Width - (dialog as Form).Width - 100;
                    (dialog as Form).Top = pTopRight.Y + 100;

                    break;
                // Places the dialog 20 units in from the owner's bottom-right corner on both axes.
                case Quaratia.Platform.StartupLocationMode.BottomRightOwner:
                    (dialog as Form).StartPosition = FormStartPosition.Manual;
                    var pBottomRight = ((Control)((Form)dialog).Owner).PointToScreen(oqVl.KqVK.GqVa(new global::Quaratia.Geometry.Vector2D(((Control)((Form)dialog).Owner).Width, ((Control)((Form)dialog).Owner).Height)));
                    (dialog as Form).Left = pBottomRight.X - (dialog as Form).Width - 20;
                    (dialog as Form).Top = pBottomRight.Y - (dialog as Form).Height - 20;
                    break;

            }

        }
        /// <summary>
        /// Any error is passed to CrashIfPatchMessage before the dialog is shown modally, and the
        /// dialog's result is returned.
        /// </summary>
        private static Quaratia.Platform.AxDialogResult ShowNativeDialog(object nativeDialogOptions)
        {
            if (((BNME.ErrorReportDialog)nativeDialogOptions).GetError() != null)
                WVZH.gVZ9.CrashIfPatchMessage(((BNME.ErrorReportDialog)nativeDialogOptions).GetError(), null);

            return new sVft.nVfw((BNME.ErrorReportDialog)nativeDialogOptions).ShowDialog();
        }

        /// <summary>
        /// Reuses an open gNxr view when there is one, and otherwise builds it in a non-modal
        /// wrapper without a button bar. In both cases the mode is applied and cNUw is called, so a
        /// repeat call updates the existing window.
        /// </summary>
        public void PLlS(rVnT.aVnH parentWindow, Quaratia.Platform.FindReplaceMode findOrReplace)
        {
            var options = FindOpenDialog<XNxg.gNxr>();
            if (options == null)
            {
                var optionsWrapper = new TNOc.DialogControl();
                optionsWrapper.Modal = false;
                optionsWrapper.ButtonBarVisible = false;
                options = new XNxg.gNxr(optionsWrapper);
                options.Client = parentWindow;
            }
            options.uNx6(findOrReplace);
            options.cNUw();
        }

        /// <summary>
        /// Uses the same reuse pattern as PLlS, so only one zNrT view is opened from here.
        /// </summary>
        public void CLlu(rVnT.aVnH parentWindow)
        {
            var dialog = FindOpenDialog<nNrj.zNrT>();
            if (dialog == null)
            {
                dialog = new nNrj.zNrT(parentWindow);
            }
            dialog.cNUw();
        }

        /// <summary>
        /// Creates a new window on every call and does not check for an open one.
        /// </summary>
        public void qLlK(rVnT.aVnH parentWindow)
        {
            new jNyt.wNyw(parentWindow).cNUw();
        }

        /// <summary>
        /// A null or empty path falls back to xg43.dg8T.
        /// </summary>
        public void OLla(string path = "")
        {
            new kg4G.xg43(EVXj.StringExtensions.IsNullOrEmpty(path) ? kg4G.xg43.dg8T : path).cNUw();
        }

        /// <summary>
        /// The flag is set before the two checks, so the prompt is tried at most once even when the
        /// checks fail. Switch9 skips everything without setting the flag.
        /// </summary>
        public void cLlk()
        {
            if (DebugTools.DebugSettings.Switch9)
                return;

            if (yUsD.YUs7.HasShownSingleKeyPref)
                return;

            yUsD.YUs7.HasShownSingleKeyPref = true;
            if (yUsD.YUs7.bUHX())
                if (yUsD.YUs7.mUHS())
                    new hNrZ.wNrX().cNUw();
        }
    }
}
