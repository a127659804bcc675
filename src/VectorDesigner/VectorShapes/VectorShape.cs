/*
 * Base class for designer shapes that mirror a widget. It holds one widget, subscribes
 * OnWidgetChanged to it, registers itself with the controller, and refreshes whenever the widget
 * reports a change. Update either hands the refresh to the Editor when BcuT is true or refreshes
 * at once; a refresh sets Visible from kLap and calls the subclass's oLa2 only when the shape is
 * visible. Editing goes through the object returned by ycus: BeginEdit starts an edit, kLkc ends
 * it, and Edit wraps both in a disposable. The geometry helpers shift widget coordinates by an
 * origin chosen from the Editor's state.
 */
using System;

namespace VectorDesigner.VectorShapes
{
    public abstract partial class VectorShape : IcuF.lcuL, iVn9.sVns
    {
        protected static readonly global::Geometry.Size2D SmallHandleSize;
        protected static readonly global::Geometry.Size2D LargeHandleSize;
        protected static readonly global::Quaratia.Geometry.Vector2D HandleOffset;
        /// <summary>
        /// Current widget; change it only through SetWidget so that the subscription and the
        /// controller registration stay paired.
        /// </summary>
        private eI6b.FI6j widget;
        internal readonly mcdv.hcdf controller;

        protected abstract void oLa2();

        public eI6b.FI6j GetWidget()
        {
            return widget;
        }

        /// <summary>
        /// The old widget is unsubscribed and passed to qcde before the new one is subscribed and
        /// passed to Mcdn. Setting the same widget again does nothing, which prevents a double
        /// subscription, and passing null only detaches.
        /// </summary>
        public void SetWidget(eI6b.FI6j a)
        {
            if (widget != a)
            {
                if (widget != null)
                {
                    widget.UI21(new EventHandler<V15o.N15m<object>>(OnWidgetChanged));
                    controller.qcde(this);
                }

                widget = a;
                if (widget != null)
                {
                    widget.MI2y(new EventHandler<V15o.N15m<object>>(OnWidgetChanged));
                    controller.Mcdn(this);
                }
            }
        }

        /// <summary>
        /// The controller is stored before SetWidget runs because SetWidget calls into it.
        /// </summary>
        protected VectorShape(eI6b.FI6j a, mcdv.hcdf b) : base(b)
        {
            controller = b;
            SetWidget(a);
        }

        private void OnWidgetChanged(object a, V15o.N15m<object> b)
        {
            Update();
        }

        public void Update()
        {
            if (BcuT())
            {
                Editor.BcAU(this);
                return;
            }

            RefreshNow();
        }

        private void RefreshNow()
        {
            // kLap returns false when there is no widget, so a shape without a widget is hidden
            // and oLa2 never runs.
            Visible = kLap();
            if (Visible)
            {
                oLa2();
            }
        }

        public void ActivateWidget()
        {
            Editor.hcO1(GetWidget(), null);
        }

        public void SetEditValue(R1w1.D1wy a)
        {
            ycus().pcSa(a, true);
        }

        public bool IsEditing()
        {
            return ycus().Ncu1();
        }

        /// <summary>
        /// Returns false without changing state if an edit is already running; otherwise it seeds
        /// Dcuq with ALkN.
        /// </summary>
        internal bool BeginEdit()
        {
            if (IsEditing())
            {
                return false;
            }

            ycus().Dcuq = ALkN();
            return true;
        }

        internal virtual void kLkc(bool getFocus = true)
        {
            ycus().kLkc(getFocus);
            Update();
        }

        /// <summary>
        /// The result of BeginEdit is ignored. The returned object combines an action that calls
        /// kLkc, which also updates the shape, with the handle from Client.BeginEdit.
        /// </summary>
        internal IDisposable Edit(bool getFocus = true)
        {
            BeginEdit();
            return new YVS5.dVSP(new rVaK.dVau(() => kLkc(getFocus)), Client.BeginEdit(true, null));
        }

        public virtual bool kLap()
        {
            if (GetWidget() != null)
            {
                return Editor.pcAb(GetWidget(), false, false);
            }

            return false;
        }

        /// <summary>
        /// Removes the shape from the Editor through ucAO and undoes the widget subscription and
        /// registration, but keeps the widget reference.
        /// </summary>
        public void Detach()
        {
            Editor.ucAO(this);
            if (GetWidget() != null)
            {
                GetWidget().UI21(new EventHandler<V15o.N15m<object>>(OnWidgetChanged));
                controller.qcde(this);
            }
        }

        protected global::Quaratia.Geometry.Vector2D GetOrigin()
        {
            // If OI4z returns null, the comparison null == false is false, so the origin falls
            // back to HLkw; FLRY on Ccjf is used only when TcbS is true and EIRL is false.
            if (Editor.TcbS() && GetWidget().OI4z()?.EIRL() == false)
            {
                return GetWidget().FLRY(Editor.Ccjf());
            }

            return ycus().HLkw();
        }

        protected global::Geometry.Rect GetRect()
        {
            // Example: a widget Rect at (2, 3) with an origin of (10, 0) is returned at (12, 3).
            return GetWidget().Rect + GetOrigin();
        }

        protected global::Quaratia.Geometry.Vector2D GetLocation()
        {
            return GetWidget().Location + GetOrigin();
        }

        protected NA5v.GA5f GetSizingRect()
        {
            return GetWidget().SizingRect.HLRc(GetOrigin());
        }

        /// <summary>
        /// Example: point (10, 20) with an origin of (5, 5) gives a square of size b centred on
        /// (15, 25).
        /// </summary>
        protected global::Geometry.Rect GetCenteredRect(global::Quaratia.Geometry.Vector2D a, double b)
        {
            return (a + GetOrigin()).SquareAt(b, Quaratia.Platform.Position.Center);
        }

        public virtual bool wLkV()
        {
            return false;
        }

        /// <summary>
        /// Refreshes immediately and skips the BcuT deferral check in Update.
        /// </summary>
        public void QLS6()
        {
            RefreshNow();
        }

        static VectorShape()
        {
            SmallHandleSize = new global::Geometry.Size2D(7d, 7d);
            LargeHandleSize = new global::Geometry.Size2D(8d, 8d);
            HandleOffset = new global::Quaratia.Geometry.Vector2D(5d, 4d);
        }
    }
}
