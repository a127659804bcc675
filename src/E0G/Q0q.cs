using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;

#pragma warning disable 1591

namespace E0G
{
    /// <summary>
    /// Base for an editor extension. It owns the hot zones it registers, at most one pending
    /// edit, and no-op defaults for clipboard, mouse, drag and key hooks that subclasses override.
    /// </summary>
    public abstract class Q0q
    {
        private readonly List<s02.u0C> zones;

        private bool canUndo;

        private bool enabled = true;

        private sQP.HQ4 editor;

        /// <summary>
        /// Pending edit; null means nothing is pending. pO3h applies it and resets it to null.
        /// </summary>
        internal CL3.EditBase edit;

        protected Q0q(sQP.HQ4 editor, bool canUndo = true)
        {
            zones = new List<s02.u0C>();
            this.canUndo = canUndo;
            Editor = editor;
        }

        public IEnumerable<s02.u0C> HotZones
        {
            get
            {
                return zones;
            }
        }

        internal void cO39(params s02.u0C[] hotZones)
        {
            foreach (s02.u0C zone in hotZones)
            {
                dO3m(zone);
            }
        }

        internal void dO3m(s02.u0C zone)
        {
            zones.Add(zone);
        }

        internal void MO3U(s02.u0C zone)
        {
            zones.Remove(zone);
        }

        public virtual sQP.HQ4 Editor
        {
            get
            {
                return editor;
            }
            set
            {
                editor = value;
            }
        }

        /// <summary>
        /// Whether the extension is active; it starts enabled.
        /// </summary>
        [SpecialName]
        public bool NO3f()
        {
            return enabled;
        }

        [SpecialName]
        public void vO3T(bool value)
        {
            enabled = value;
        }

        [SpecialName]
        internal irxv.srxh nO3P()
        {
            return Editor.cGCU();
        }

        [SpecialName]
        internal P09.T0R CO3a()
        {
            return Editor.dGCA();
        }

        [SpecialName]
        internal N01.N0c aO3w()
        {
            return Editor.hGCx();
        }

        internal iej.eew Client
        {
            get
            {
                return Editor.Client;
            }
        }

        internal mRL.NRt Diagram
        {
            get
            {
                return Editor.Diagram;
            }
        }

        internal p9K.U9N Selection
        {
            get
            {
                return Editor.Selection;
            }
        }

        /// <summary>
        /// The diagram-space point where the mouse was last pressed.
        /// </summary>
        [SpecialName]
        internal irxv.srxh dO3X()
        {
            return Editor.EG8k();
        }

        /// <summary>
        /// The diagram-space point of the mouse now.
        /// </summary>
        [SpecialName]
        internal irxv.srxh OO3b()
        {
            return Editor.eGtk();
        }

        internal void QO3Q(CL3.EditBase edit, bool commit = true)
        {
            Editor.SGpA(edit, commit);
        }

        /// <summary>
        /// Applies the pending edit, always committed, and clears it; does nothing when none is
        /// pending.
        /// </summary>
        internal void pO3h()
        {
            if (edit != null)
            {
                QO3Q(edit, true);
                edit = null;
            }
        }

        /// <summary>
        /// Attaches the extension to its editor; subclasses hook their handlers here.
        /// </summary>
        public virtual void SFjO()
        {
        }

        /// <summary>
        /// Detaches the extension; subclasses unhook what SFjO hooked.
        /// </summary>
        public virtual void bFj0()
        {
        }

        /// <summary>
        /// Called when the editor's diagram was replaced.
        /// </summary>
        public virtual void cF8O()
        {
        }

        /// <summary>
        /// Called when the editor view is activated.
        /// </summary>
        public virtual void yFjf()
        {
        }

        /// <summary>
        /// Whether Cut, Copy and Paste apply to this extension now.
        /// </summary>
        public virtual bool fFjb()
        {
            return false;
        }

        /// <summary>
        /// Whether Delete applies to this extension now.
        /// </summary>
        public virtual bool sFji()
        {
            return false;
        }

        public virtual bool Cut()
        {
            return false;
        }

        public virtual bool Copy()
        {
            return false;
        }

        public virtual bool Paste()
        {
            return false;
        }

        public virtual bool Delete()
        {
            return false;
        }

        /// <summary>
        /// Mouse hooks return false by default, meaning the event was not handled here.
        /// </summary>
        public virtual bool KFjn(K7T.C7v args, lrbk.FrbA graphics)
        {
            return false;
        }

        public virtual bool LFjJ(K7T.C7v args, lrbk.FrbA graphics)
        {
            return false;
        }

        public virtual bool eFjT(K7T.C7v args, lrbk.FrbA graphics)
        {
            return false;
        }

        public virtual void SFjU(G7N.I7e args)
        {
        }

        public virtual void yFjR(G7N.I7e args)
        {
        }

        public virtual void hFjA(G7N.I7e args)
        {
        }

        /// <summary>
        /// Called when a drag leaves the editor.
        /// </summary>
        public virtual void nFj7()
        {
        }

        /// <summary>
        /// Called when the mouse leaves the editor.
        /// </summary>
        public virtual void pFjZ()
        {
        }

        public virtual bool YFj6(AxKeys key)
        {
            return false;
        }

        public virtual void jFjS(DrxM.prxs bounds)
        {
        }
    }
}
