namespace lj5
{
    /// <summary>
    /// How an Update pass runs: the adaptive view it updates for, the object it started from, and
    /// which parts (events, update chain, text, diagram, animation, preview) take part (build A
    /// holds it as cOf5.oOfP).
    /// </summary>
    public class pjF
    {
        /// <summary>The view updated for; null stands for the object's current adaptive view.</summary>
        public readonly dln.ulx YYBY;
        private readonly object target;
        private readonly bool events;
        private readonly bool forceUpdateChain;
        private readonly bool text;
        private readonly bool diagram;
        /// <summary>Preview pass: an object already updated for the view skips it.</summary>
        public readonly bool kYBR;
        private bool forceUpdateDiagram = true;
        private bool animate;
        private bool continueEvents = true;

        /// <summary>Set by pYXz: the update runs even for the view already applied.</summary>
        public bool HYBi;

        /// <summary>Set by pYXz: the styles changed, so properties are reset and laid out again.</summary>
        public bool aYBc;

        public pjF(dln.ulx view, object target, bool events, bool forceUpdateChain, bool text, bool diagram, bool animate, bool preview)
        {
            YYBY = view;
            this.target = target;
            this.events = events;
            this.forceUpdateChain = forceUpdateChain;
            this.text = text;
            this.diagram = diagram;
            this.animate = animate;
            kYBR = preview;
        }

        /// <summary>
        /// Diagram and animate are always on here and preview is off; forceUpdateDiagram is kept
        /// after construction.
        /// </summary>
        public static pjF Normal(object view, bool events = true, bool forceUpdateChain = false, bool text = false, bool forceUpdateDiagram = true)
        {
            pjF info = new pjF((dln.ulx)view, null, events, forceUpdateChain, text, true, true, false);
            info.forceUpdateDiagram = forceUpdateDiagram;
            return info;
        }

        /// <summary>Every flag except events is off, and the styles-changed flags are set after construction.</summary>
        public static pjF pYXz(object view)
        {
            pjF info = new pjF((dln.ulx)view, null, true, false, false, false, false, false);
            info.HYBi = true;
            info.aYBc = true;
            return info;
        }

        /// <summary>Preview passes false for the diagram flag.</summary>
        public static pjF Preview(dln.ulx view = null, bool events = true, bool forceUpdateChain = false, bool text = false)
        {
            return new pjF(view, null, events, forceUpdateChain, text, false, true, true);
        }

        /// <summary>
        /// Animation applies only when animate is set; once continueEvents is cleared it also needs
        /// the diagram flag.
        /// </summary>
        public bool PYBG()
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
        public System.IDisposable jYXt(object target)
        {
            if (PYBG())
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

        private sealed class AnimateScope : System.IDisposable
        {
            private pjF owner;
            private readonly bool value;

            public AnimateScope(pjF owner, bool value)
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
