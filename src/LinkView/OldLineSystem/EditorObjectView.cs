/*
 * Base for canvas views bound to one TreeNodeObject. Setting Object subscribes to its Changed
 * event and registers the view with ViewView, so each change then flows through Update. Update
 * either refreshes at once or marks the view dirty. A refresh sets Visible first and only then
 * asks the subclass to recompute geometry through RenderUpdate. The geometry helpers shift the
 * object's coordinates by View.Offset.
 */
using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Editor.Interface;
using SizeD = global::Geometry.Size2D;
using RectD = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace LinkView.OldLineSystem
{
    public abstract partial class EditorObjectView : CanvasObject, IRefreshable
    {
        protected static readonly SizeD SmallHandleSize = new SizeD(7d, 7d);
        protected static readonly SizeD HandleSize = new SizeD(8d, 8d);
        protected static readonly PointD HandleOffset = new PointD(5d, 4d);
        private TreeNodeObject _object;
        internal readonly EditorView ViewView;

        protected abstract void RenderUpdate();

        public TreeNodeObject Object
        {
            get { return _object; }
            set
            {
                // Assigning the same object again is a no-op, which keeps the Changed handler from
                // being attached twice.
                if (_object == value)
                {
                    return;
                }
                // The old object is detached and unregistered before the new one is attached, so
                // the view never stays subscribed to the previous object.
                if (_object != null)
                {
                    _object.Changed -= Object_Changed;
                    ViewView.Unregister(this);
                }
                _object = value;
                if (_object != null)
                {
                    _object.Changed += Object_Changed;
                    ViewView.Register(this);
                }
            }
        }

        protected EditorObjectView(TreeNodeObject fiObject, EditorView viewView)
            : base(viewView)
        {
            // ViewView must be set before Object, because the Object setter calls
            // ViewView.Register.
            ViewView = viewView;
            Object = fiObject;
        }

        private void Object_Changed(object sender, ChangedEventArgs<object> e)
        {
            Update();
        }

        public void Update()
        {
            // When ShouldRender is false the view refreshes immediately; otherwise Editor.SetDirty
            // defers the work.
            if (!ShouldRender())
            {
                RefreshVisibility();
            }
            else
            {
                Editor.SetDirty(this);
            }
        }

        private void RefreshVisibility()
        {
            Visible = IsVisible;
            // Hidden views skip RenderUpdate, so subclasses compute bounds only for visible views.
            if (!Visible)
            {
                return;
            }
            RenderUpdate();
        }

        public void Unbind()
        {
            Editor.RemoveGenerated(Object, null);
        }

        public void RestoreState(ViewState state)
        {
            View.ApplyState(state, true);
        }

        public bool IsCurrentMasterContext
        {
            get { return View.IsCurrentMasterContext; }
        }

        internal bool Prepare()
        {
            // When this view is already the current master context nothing is captured and false
            // is returned; otherwise the state goes into View.PendingState.
            if (IsCurrentMasterContext)
            {
                return false;
            }
            View.PendingState = CaptureState();
            return true;
        }

        internal virtual void EndUpdate(bool getFocus = true)
        {
            View.EndUpdate(getFocus);
            Update();
        }

        internal System.IDisposable OpaqueFocus(bool getFocus = true)
        {
            // The result of Prepare is not checked; the Notifier wraps a callback that runs
            // EndUpdate with the same getFocus flag.
            Prepare();
            return new Notifier(new NotifyCallback(() => EndUpdate(getFocus)), Client.GetContext(true, null));
        }

        public virtual bool IsVisible
        {
            get
            {
                if (Object == null)
                {
                    return false;
                }
                return Editor.IsObjectVisible(Object, false, false);
            }
        }

        public void Clear()
        {
            Editor.RemoveObject(this);
            // Detaches the handler and unregisters the view, but Object itself stays assigned.
            if (Object != null)
            {
                Object.Changed -= Object_Changed;
                ViewView.Unregister(this);
            }
        }

        protected PointD Offset
        {
            get { return View.Offset; }
        }

        protected RectD Rect
        {
            // Object coordinates plus View.Offset; for example, an object at (10, 20) with offset
            // (5, 5) reports Location (15, 25).
            get { return Object.Rect + Offset; }
        }

        protected PointD Location
        {
            get { return Object.Location + Offset; }
        }

        protected SizingBounds SizingRect
        {
            get { return Object.SizingRect.Translate(Offset); }
        }

        protected RectD GetHandleRect(PointD point, double size)
        {
            // The point is shifted by Offset first, then a rectangle of the given size is built
            // around it with Position.Center.
            PointD center = point + Offset;
            return center.ToRect(size, Position.Center);
        }

        public virtual bool IsSelectable
        {
            get { return false; }
        }

        public void Refresh()
        {
            RefreshVisibility();
        }
    }
}
