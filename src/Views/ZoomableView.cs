/*
 * Base for a named view with a caption, lock and interactivity flags, a scale, and a context
 * rectangle fixed from the document size at construction. Zoom only packs its arguments into
 * ZoomEventArgs and raises them to Zoomed subscribers, which are held in a WeakEvent. It does not
 * change Scale itself. Event forwards input events, wrapped with the context rectangle, to the
 * handler supplied at construction.
 */
using System;
using ZoomEvents;

namespace Views
{
    public abstract class ZoomableView
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public bool IsInteractive()
        {
            return isInteractive;
        }

        private readonly bool isInteractive;
        private string caption;

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetCaption()
        {
            return caption;
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetCaption(string value)
        {
            caption = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool IsLocked()
        {
            return isLocked;
        }
        private bool isLocked;
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetLocked(bool value)
        {
            isLocked = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public global::Geometry.Rect GetContext()
        {
            return context;
        }

        private readonly global::Geometry.Rect context;
        private double scale;
        public double Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }
        private readonly lIy9.WeakEvent<ZoomEventArgs> zoomedHandlers;
        /// <summary>
        /// Scale starts at 1 and the lock state goes through SetLocked.
        /// </summary>
        protected ZoomableView(string name, Quaratia.UI.Controls.ControlHost registry, global::Geometry.Size2D document, JVaR.kVa7<object, f1JK.i1Ju> eventHandler, bool interactive = true, bool locked = false)
        {
            dLvA.DLvO.MTTr();
            scale = 1d;
            zoomedHandlers = new lIy9.WeakEvent<ZoomEventArgs>();
            this.name = name;
            context = document.ToRect();
            this.eventHandler = eventHandler;
            isInteractive = interactive;
            SetLocked(locked);
            // Called last, so the registry receives a view whose fields are already set.
            registry.Render(this);
        }
        private readonly JVaR.kVa7<object, f1JK.i1Ju> eventHandler;
        private readonly string name;

        public event EventHandler<ZoomEventArgs> Zoomed
        {
            // Subscribers are added to the WeakEvent with a flag of true.
            add { zoomedHandlers.Add(value, true); }
            remove { zoomedHandlers.Remove(value); }
        }
        public void Zoom(double scale, global::Quaratia.Geometry.Vector2D newOrgin, global::Quaratia.Geometry.Vector2D anchorPoint, bool finish = false)
        {
            ZoomEventArgs args = new ZoomEventArgs();
            args.Scale = scale;
            args.SetOrigin(newOrgin);
            args.Anchor = anchorPoint;
            args.SetFinish(finish);
            // The scale passed here is not stored in the Scale property. Handlers must apply it
            // themselves.
            zoomedHandlers.Raise(this, args);
        }

        public void Event(xAkU.PAk1 inputEvent)
        {
            // With no handler given at construction, input events are dropped without error.
            JVaR.kVa7<object, f1JK.i1Ju> handler = eventHandler;
            if (handler != null)
            {
                // Each call pairs the raw input with the document rectangle captured in the
                // constructor.
                handler.Invoke(this, new f1JK.i1Ju(inputEvent, GetContext()));
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
        }
        public override string ToString()
        {
            // Returns the constructor's name, not the caption.
            return Name;
        }
    }
}
