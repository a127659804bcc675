/*
 * An abstract editor bound to one target element. KtpZ stores the target, makes the editor active
 * only when a target is set, and reloads it through the subclass's jC6O. That reload runs with
 * btpb raised through SetUpdating and with the target action's change notifications trapped. utpE
 * opens a modal dialog that edits an interaction map path for the target and passes the accepted
 * result to a callback.
 */
using System;
using System.Runtime.CompilerServices;

namespace jGp
{
    public abstract class oGD<TTarget> : Tto.JnPProvider where TTarget : xTK.vTS
    {
        protected abstract void jC6O();

        protected bool btpb;
        private TTarget target;

        [SpecialName]
        public TTarget Itpl() => target;

        [SpecialName]
        public void KtpZ(TTarget value)
        {
            target = value;
            SetActive(Itpl() is not null);
            Refresh();
        }

        /// <summary>
        /// This returns null when no target or no action is bound, and a using on null disposes
        /// nothing.
        /// </summary>
        protected IDisposable? GtpQ(bool? a = null) => ((xTK.vTS)Itpl())?.Action?.TrapActionChanged(a);

        private void Refresh()
        {
            using var scope = Disposables.DisposableAction.Guard(SetUpdating, btpb);
            using var trap = GtpQ(false);
            jC6O();
        }

        public void utpE(hdw.Xdn context, lFX.aFp pathInfo, string text, bool option, Action<lFX.aFp, string> onAccept)
        {
            var dialog = new h49.O4E
            {
                Title = hVv.VV2.DT1g("Edit Interaction Map")
            };

            dialog.DialogSize = new(700, 350);
            dialog.MinSize = new(700, 300);

            // This needs a bound target with an Action, because the target and its Action are used
            // here without checks.
            var action = (yFn.SFf)((xTK.vTS)Itpl()).Action!.qCEh();

            var editor = new w8h.B8c(
                dialog,
                context,
                action!.Diagram,
                pathInfo,
                text,
                ((xTK.vTS)Itpl()).Action.ThisObject,
                ((vaq.wa7)Itpl()).DiagramObject)
            { };

            editor.KtnH((VJc.ProjectDocument)action.uCEn()!);
            editor.Ptn8(option);

            dialog.OwnsContent = false;

            if (dialog.ShowDialog() == Quaratia.Platform.AxDialogResult.OK)
            {
                using var trap = GtpQ();
                onAccept(editor.wtn5(), editor.TtnV());
            }

            editor.Whpf();
        }

        private void SetUpdating(bool value)
        {
            btpb = value;
        }
    }
}
