/*
 * Edits a control's text in place. zC19 opens an editor dialog over the control, and HC1f hooks
 * the dialog's callbacks. When the dialog's vCET callback fires, vCET writes the editor text onto
 * the control under key ksFi and raises TextValidating. OnEditDialogDone unhooks the handlers,
 * removes and disposes the dialog, and clears IsActive. ks73 walks a control tree to find the
 * first control holding ksFi text and opens the editor on it.
 */
using System;
using System.Collections.Generic;
using pnc;

namespace GnV
{
    public partial class JnP : IDisposable
    {
        #region Properties ...........................................................................................................................

        public virtual void zC19(JnP control, String text)
        {
            var editor = AppRuntime.AppHost.Services.tClf<tOu.ICachedVectorSource>(false, null, false);
            editor.kC1x(false, true, false, true);
            editor.Text = text;
            editor.wC1b(control.GetStyle());

            env.Un2 gridView = control as env.Un2;
            if (gridView != null) editor.Font = gridView.Font;

            // The dialog bounds start from the control's client rectangle combined with the
            // left/top offsets, then with the right/bottom offsets.
            gxqi.Qxqy location = control.ClientRectangle + new global::Quaratia.SizeD(OffsetLeft, OffsetTop);
            location = location + new global::Geometry.Vector2D(OffsetRight, OffsetBottom);

            var dialog = new GOm.vOw();
            dialog.fsOD(editor);
            dialog.Bounds = location;
            dialog.tCsB(wxDc.FxDB.bJku(394746));

            control.AddControl(dialog, true);
            dialog.Focus();
            // IsActive stays true until OnEditDialogDone clears it.
            IsActive = true;
            editor.SelectAll();
            // Handlers are attached only after the dialog is added, focused and its text selected;
            // pC1L must undo exactly these registrations.
            HC1f(dialog);
        }

        protected virtual void HC1f(GOm.vOw dialog)
        {
            dialog.gsO5(vCET);
            dialog.KeyStroke += XC4H;
            dialog.fsOZ(OnEditDialogDone);
        }

        protected virtual void pC1L(GOm.vOw dialog)
        {
            // Mirrors HC1f, so a closed dialog stops calling back into this object before it is
            // disposed.
            dialog.VisibleChangedHandlers.Remove(new EventHandler(OnEditDialogDone));
            dialog.DsOe(vCET);
            dialog.KeyStroke -= XC4H;
        }

        public event EventHandler<tvx.evs> TextValidating
        {
            add
            {
                // The weak event is created lazily on the first subscription, so remove and
                // RaiseTextValidating must tolerate null when nobody subscribed.
                if (jsFP == null) jsFP = new global::Events.WeakEvent<tvx.evs>();
                jsFP.Add(value, true);
            }
            remove
            {
                var temp = jsFP;
                if (temp == null) return;
                temp.Remove(value);
            }
        }

        private void RaiseTextValidating(tvx.evs validator)
        {
            var temp = jsFP;
            if (temp == null) return;
            temp.Raise(this, validator);
        }
        #endregion

        #region Events ...............................................................................................................................

        protected virtual void vCET(Object sender, h2J.VariableEventArgs e)
        {
            var dialog = (GOm.vOw)sender;
            var editor = (tOu.ICachedVectorSource)dialog.FsOb();
            var control = dialog.Parent;
            String originalText;

            // The previous value is saved first, so a rejected edit can be rolled back.
            originalText = fnN.xn3.AsF1<String>(control, ksFi);
            // The new text is written before validation, so TextValidating handlers read the
            // edited value from the control.
            fnN.xn3.TsF3<String>(control, ksFi, editor.Text);

            var validator = new tvx.evs(control);
            validator.IvgF(true);
            RaiseTextValidating(validator);
            // If HvgH reports true, the edit stands and e.Value is left unchanged.
            if (validator.HvgH()) return;

            // Otherwise the saved text is restored and e.Value is set to true.
            fnN.xn3.TsF3<String>(control, ksFi, originalText);
            e.Value = true;
        }

        private void OnEditDialogDone(Object sender, EventArgs e)
        {
            var dialog = (GOm.vOw)sender;

            pC1L(dialog);
            dialog.Parent.cC2p(dialog);
            dialog.Dispose();
            IsActive = false;
        }

        protected virtual void XC4H(Object sender, Cvq.gv7 e)
        {
            // nothing for the base class
        }
        #endregion

        #region Methods ...............................................................................................................................

        protected bool ks73(JnP parent, String text)
        {
            String originalText;
            String xmlText;

            originalText = fnN.xn3.AsF1<String>(parent, ksFi);
            // A non-null stored value marks this control as the one to edit; a null text argument
            // falls back to it, e.g. text null and stored "abc" opens the editor with "abc".
            if (originalText != null)
            {
                xmlText = text ?? originalText;
                zC19(parent, xmlText);
                return true;
            }

            // Depth-first over rs7e children, stopping at the first subtree that opened an editor.
            foreach (var subControl in parent.rs7e())
            {
                if (ks73(subControl, text)) return true;
            }

            return false;
        }

        public virtual JnP OCGe(ref global::Geometry.Vector2D a)
        {
            return fnN.xn3.hsFK(QsHh, a);
        }

        public virtual IEnumerable<JnP> LCP1()
        {
            // The base class returns a fresh empty list.
            return new List<JnP>();
        }

        /// <summary>
        /// The direct children whose bounds contain the point, in child order.
        /// </summary>
        public IEnumerable<JnP> Bs7q(global::Geometry.Vector2D point)
        {
            foreach (JnP child in QsHh)
            {
                if (child.Bounds.Contains(point))
                {
                    yield return child;
                }
            }
        }
        #endregion
    }
}
