namespace Qwt
{
    /// <summary>
    /// How an Update pass runs: the adaptive view it updates for, the object it started from, and
    /// which parts (events, update chain, text, diagram, animation, preview) take part (build A
    /// holds it as cOf5.oOfP).
    /// </summary>
    public class awv
    {
        private Jm8.Pma view;
        private readonly object target;
        private readonly bool events;
        private readonly bool forceUpdateChain;
        private readonly bool text;
        private readonly bool diagram;
        private readonly bool preview;
        private bool forceUpdateDiagram = true;
        private bool animate;
        private bool continueEvents = true;

        /// <summary>Set by Csrd: the styles changed, so properties are reset and laid out again.</summary>
        public bool fsrS;

        public awv(Jm8.Pma view, object target, bool events, bool forceUpdateChain, bool text, bool diagram, bool animate, bool preview)
        {
            this.view = view;
            this.target = target;
            this.events = events;
            this.forceUpdateChain = forceUpdateChain;
            this.text = text;
            this.diagram = diagram;
            this.animate = animate;
            this.preview = preview;
        }

        /// <summary>The view updated for; null stands for the object's current adaptive view.</summary>
        public Jm8.Pma View
        {
            get { return view; }
        }

        /// <summary>Preview pass: an object already updated for the view skips it.</summary>
        public bool IsPreview
        {
            get { return preview; }
        }

        /// <summary>
        /// The pass does not go into contained objects (a dynamic panel's other states): the
        /// diagram flag is off, as Preview and Csrd leave it.
        /// </summary>
        public bool SkipDiagramObjects
        {
            get { return !diagram; }
        }

        /// <summary>A text-only pass: events are off and the text flag is on.</summary>
        public bool xOvc()
        {
            return !events && text;
        }

        /// <summary>
        /// Diagram and animate are always on here and preview is off; forceUpdateDiagram is kept
        /// after construction.
        /// </summary>
        public static awv Normal(object view, bool events = true, bool forceUpdateChain = false, bool text = false, bool forceUpdateDiagram = true)
        {
            awv info = new awv((Jm8.Pma)view, null, events, forceUpdateChain, text, true, true, false);
            info.forceUpdateDiagram = forceUpdateDiagram;
            return info;
        }

        /// <summary>Every flag except events is off, and fsrS is set after construction.</summary>
        public static awv Csrd(object view)
        {
            awv info = new awv((Jm8.Pma)view, null, true, false, false, false, false, false);
            info.fsrS = true;
            return info;
        }

        /// <summary>Preview passes false for the diagram flag.</summary>
        public static awv Preview(Jm8.Pma view = null, bool events = true, bool forceUpdateChain = false, bool text = false)
        {
            return new awv(view, null, events, forceUpdateChain, text, false, true, true);
        }

        /// <summary>
        /// Animation applies only when animate is set; once continueEvents is cleared it also needs
        /// the diagram flag.
        /// </summary>
        public bool Animates()
        {
            if (!animate)
            {
                return false;
            }
            if (!continueEvents)
            {
                return diagram;
            }
            return true;
        }

        /// <summary>
        /// Applies only while animation is off and target is the object the pass started from: the
        /// scope turns animation on, and off again when it is disposed (build A's oOfP.hOfJ through
        /// dVSP.QVS4). It gives null otherwise.
        /// </summary>
        public System.IDisposable wsr8(object target)
        {
            if (Animates())
            {
                return null;
            }
            if (this.target != target)
            {
                return null;
            }
            animate = true;
            return new AnimateScope(this, false);
        }

        /// <summary>
        /// While the pass animates, clears continueEvents until the returned scope is disposed,
        /// which sets it back on (build A's oOfP.jOf8). It gives null when the pass does not
        /// animate or continueEvents is already off.
        /// </summary>
        public System.IDisposable SuppressSendToDocument()
        {
            if (!Animates())
            {
                return null;
            }
            if (!continueEvents)
            {
                return null;
            }
            continueEvents = false;
            return new Disposables.DisposableAction(() => continueEvents = true);
        }

        /// <summary>
        /// Updates for the given view until the returned scope is disposed, which puts the
        /// previous view back (build A's oOfP.aOf4): a master reference updates its master's
        /// page for the view it shows.
        /// </summary>
        public System.IDisposable PushView(Jm8.Pma view)
        {
            Jm8.Pma previous = this.view;
            this.view = view;
            return new Disposables.DisposableAction(() => this.view = previous);
        }

        private sealed class AnimateScope : System.IDisposable
        {
            private awv owner;
            private readonly bool value;

            public AnimateScope(awv owner, bool value)
            {
                this.owner = owner;
                this.value = value;
            }

            public void Dispose()
            {
                if (owner != null)
                {
                    owner.animate = value;
                    owner = null;
                }
            }
        }
    }
}
