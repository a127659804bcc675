/*
 * Defines an abstract edit base class that tracks commit and undo state (combined with an
 * enclosing group), keeps weak-reference handler lists that are each created on first
 * subscription, and can merge successive edits into a composite when a static switch is on. Also
 * defines a client-state record that an edit carries and can write into a key/value container, an
 * extension that tests an object through the edit's virtual check, and a composite edit whose
 * first child decides what it reports as edited. Commit and vLCy change an edit's state, and both
 * raise their own handlers before the state-changed notification.
 */
using System;

namespace A1E2
{
    public static class e1EJ
    {
        public static bool s1Ep(this object a)
        {
            // Returns false for null; any other object is cast to D1wy, so a non-D1wy argument
            // throws InvalidCastException instead of returning false.
            return a != null && ((R1w1.D1wy)a).EL59();
        }
    }
}

namespace q1wx
{
    /// <summary>
    /// Holds four mutable Guids plus a readonly Guid and a readonly bool, all set by the
    /// constructor and written out by Save.
    /// </summary>
    public class C1Ez
    {
        public System.Guid D1wr;
        public System.Guid A1wg;
        public System.Guid S1wN;
        public readonly System.Guid p1wc;
        public readonly bool z1wV;
        public System.Guid a1wI;
        
        public C1Ez(System.Guid a, System.Guid b, System.Guid c, System.Guid d, bool e, System.Guid? f)
        {
            this.D1wr = a;
            this.A1wg = c;
            this.S1wN = b;
            this.p1wc = d;
            this.z1wV = e;
            {
                // A null f is stored as Guid.Empty, so a1wI can't tell a missing value apart from
                // an explicit empty Guid.
                var y = f;
                this.a1wI = y == null ? System.Guid.Empty : (System.Guid)y;
            }
        }
        
        /// <summary>
        /// Builds a new container on each call with one entry per field, each key taken from ULf1
        /// and each value converted explicitly to xO6V.
        /// </summary>
        public qOZB.iOZi Save()
        {
            var a = new qOZB.iOZi();
            a.Add(lLQ0.ELQe.ULf1(230006), (jO6I.xO6V)D1wr);
            a.Add(lLQ0.ELQe.ULf1(367208), (jO6I.xO6V)S1wN);
            a.Add(lLQ0.ELQe.ULf1(367242), (jO6I.xO6V)A1wg);
            a.Add(lLQ0.ELQe.ULf1(367260), (jO6I.xO6V)p1wc);
            a.Add(lLQ0.ELQe.ULf1(367292), (jO6I.xO6V)z1wV);
            a.Add(lLQ0.ELQe.ULf1(367326), (jO6I.xO6V)a1wI);
            return a;
        }
    }
}

namespace R1w1
{
    /// <summary>
    /// A change to the RP data.
    /// </summary>
    public abstract class D1wy
    {
        /// <summary>
        /// The group that contains this edit, or null if it has no group.
        /// </summary>
        internal D1wy C1we;
        
        /// <summary>
        /// Backs W1wH and z1wT; starts from the constructor argument, which defaults to true.
        /// </summary>
        private bool flagged;
        
        private q1wx.C1Ez clientState;
        /// <summary>
        /// Each handler list stays null until its first subscription, and the remove and raise
        /// paths check for null, so they do nothing before then.
        /// </summary>
        private pIyO.SimpleWeakEvent stateChangedHandlers;
        private pIyO.SimpleWeakEvent modifiedHandlers;
        
        private pIyO.SimpleWeakEvent committedHandlers;
        private pIyO.SimpleWeakEvent externalCommitHandlers;
        
        private pIyO.SimpleWeakEvent undoneHandlers;
        private pIyO.SimpleWeakEvent notifyHandlers;
        
        private lIy9.WeakEvent<D1wy.m1lL> progressHandlers;
        
        /// <summary>
        /// Holds only this edit's own state; h1wM and v1wF also consult the enclosing group in
        /// C1we.
        /// </summary>
        private bool committed;
        private bool undone;
        /// <summary>
        /// Static, so one value is shared by every edit; it starts false, and Combine returns null
        /// while it is false.
        /// </summary>
        private static bool combineEnabled;
        
        /// <summary>
        /// The flag (W1wH) says whether the edit is kept for undo and error reports.
        /// </summary>
        protected D1wy(bool a = true)
        {
            this.flagged = a;
        }
        
        public virtual bool EL59()
        {
            return true;
        }
        
        public bool iL5i()
        {
            return !this.h1wM();
        }
        
        /// <summary>
        /// True only when this edit and every group above it through C1we are committed; a
        /// committed edit inside an uncommitted group gives false, and so does iL5i's negation give
        /// true.
        /// </summary>
        public bool h1wM()
        {
            return this.committed && (C1we == null || C1we.h1wM());
        }
        
        protected void N1wq(bool a)
        {
            this.committed = a;
        }
        
        public bool v1wF()
        {
            // Follows the same chain rule as h1wM, but for the undone flag.
            return this.undone && (C1we == null || C1we.v1wF());
        }
        
        private void SetUndone(bool a)
        {
            this.undone = a;
        }
        
        public bool W1wH()
        {
            return this.flagged;
        }
        
        public void z1wT(bool a)
        {
            this.flagged = a;
        }
        
        public q1wx.C1Ez ClientState
        {
            get
            {
                return this.clientState;
            }
            set
            {
                this.clientState = value;
            }
        }
        
        /// <summary>
        /// Determines if the change can be applied.
        /// </summary>
        public virtual bool DL5B()
        {
            // The base edit never reports that it can be applied; subclasses must override to
            // return true.
            return false;
        }
        
        public void J1wB(System.EventHandler a)
        {
            if (this.stateChangedHandlers == null)
                this.stateChangedHandlers = new pIyO.SimpleWeakEvent();
            this.stateChangedHandlers.Add(a, true);
        }
        
        public void y1wY(System.EventHandler a)
        {
            pIyO.SimpleWeakEvent handlers = this.stateChangedHandlers;
            if (handlers == null)
                return;
            handlers.Remove(a);
        }
        
        private void RaiseStateChanged(System.EventArgs a)
        {
            pIyO.SimpleWeakEvent handlers = this.stateChangedHandlers;
            if (handlers == null)
                return;
            handlers.Raise(this, a);
        }
        
        public void IL5Y(System.EventHandler a)
        {
            if (this.modifiedHandlers == null)
                this.modifiedHandlers = new pIyO.SimpleWeakEvent();
            this.modifiedHandlers.Add(a, true);
        }
        
        public void gL53(System.EventHandler a)
        {
            pIyO.SimpleWeakEvent handlers = this.modifiedHandlers;
            if (handlers == null)
                return;
            handlers.Remove(a);
        }
        
        /// <summary>
        /// Raises the modified handlers, if any, and returns true in the base class.
        /// </summary>
        public virtual bool kL5H()
        {
            pIyO.SimpleWeakEvent handlers = this.modifiedHandlers;
            if (handlers != null)
                handlers.Raise(this, System.EventArgs.Empty);
            return true;
        }
        
        public void A1wG(System.EventHandler a)
        {
            if (this.committedHandlers == null)
                this.committedHandlers = new pIyO.SimpleWeakEvent();
            this.committedHandlers.Add(a, true);
        }
        
        public void k1wE(System.EventHandler a)
        {
            pIyO.SimpleWeakEvent handlers = this.committedHandlers;
            if (handlers == null)
                return;
            handlers.Remove(a);
        }
        
        /// <summary>
        /// The committed handlers and the state-changed handlers both run before the flag is set,
        /// so inside those callbacks h1wM still reports the state before the commit.
        /// </summary>
        public virtual void Commit()
        {
            pIyO.SimpleWeakEvent handlers = this.committedHandlers;
            if (handlers != null)
                handlers.Raise(this, System.EventArgs.Empty);
            RaiseStateChanged(System.EventArgs.Empty);
            N1wq(true);
        }
        
        public void lL5G(System.EventHandler a)
        {
            if (this.externalCommitHandlers == null)
                this.externalCommitHandlers = new pIyO.SimpleWeakEvent();
            this.externalCommitHandlers.Add(a, true);
        }
        
        public void AL5E(System.EventHandler a)
        {
            pIyO.SimpleWeakEvent handlers = this.externalCommitHandlers;
            if (handlers == null)
                return;
            handlers.Remove(a);
        }
        
        /// <summary>
        /// Raises only the external-commit handlers; unlike Commit it neither sets the committed
        /// flag nor raises state-changed.
        /// </summary>
        public virtual bool CL6z()
        {
            pIyO.SimpleWeakEvent handlers = this.externalCommitHandlers;
            if (handlers != null)
                handlers.Raise(this, System.EventArgs.Empty);
            return true;
        }
        
        public void h1wt(System.EventHandler a)
        {
            if (this.undoneHandlers == null)
                this.undoneHandlers = new pIyO.SimpleWeakEvent();
            this.undoneHandlers.Add(a, true);
        }
        
        public void s1wd(System.EventHandler a)
        {
            pIyO.SimpleWeakEvent handlers = this.undoneHandlers;
            if (handlers == null)
                return;
            handlers.Remove(a);
        }
        
        /// <summary>
        /// Unlike Commit, the flag is set between the two raises: undone handlers run before it is
        /// set, while state-changed handlers see it set, though v1wF still also depends on the
        /// enclosing group.
        /// </summary>
        public virtual void vLCy()
        {
            pIyO.SimpleWeakEvent handlers = undoneHandlers;
            if (handlers != null)
                handlers.Raise(this, System.EventArgs.Empty);
            SetUndone(true);
            RaiseStateChanged(System.EventArgs.Empty);
        }
        
        public void i1wh(System.EventHandler a)
        {
            if (this.notifyHandlers == null)
                this.notifyHandlers = new pIyO.SimpleWeakEvent();
            this.notifyHandlers.Add(a, true);
        }
        
        public void C1wo(System.EventHandler a)
        {
            pIyO.SimpleWeakEvent handlers = this.notifyHandlers;
            if (handlers == null)
                return;
            handlers.Remove(a);
        }
        
        public virtual void nL5j()
        {
            pIyO.SimpleWeakEvent handlers = this.notifyHandlers;
            if (handlers != null)
                handlers.Raise(this, System.EventArgs.Empty);
        }
        
        /// <summary>
        /// Event raised to send all progress messages.
        /// </summary>
        public void A1wf(System.EventHandler<D1wy.m1lL> a)
        {
            if (this.progressHandlers == null)
                this.progressHandlers = new lIy9.WeakEvent<D1wy.m1lL>();
            this.progressHandlers.Add(a, true);
        }
        
        public void Y1wv(System.EventHandler<D1wy.m1lL> a)
        {
            lIy9.WeakEvent<D1wy.m1lL> handlers = this.progressHandlers;
            if (handlers == null)
                return;
            handlers.Remove(a);
        }
        
        /// <summary>
        /// Wraps the message in an m1lL and raises it; the argument object is created even when no
        /// handler is registered.
        /// </summary>
        protected void M1wO(string a)
        {
            D1wy.m1lL args = new D1wy.m1lL(a);
            lIy9.WeakEvent<D1wy.m1lL> handlers = this.progressHandlers;
            if (handlers != null)
                handlers.Raise(this, args);
        }
        
        public static IDisposable o1wA()
        {
            // Passes QVS4 a setter for the static combineEnabled flag together with the flag's
            // current value, and returns the IDisposable that QVS4 produces.
            return YVS5.dVSP.QVS4(new bVak.tVal<bool>(val => combineEnabled = val), combineEnabled);
        }
        
        /// <summary>
        /// Combines this IChange object with one that follow it time-wise.  The object upon which this method is called
        /// must provide a consistent enough interface to allow callers to query its EditType/EditExtended/ObjectID before
        /// this method is called.  If the inner change object is also an EdtMgr, then the consolidation should happen
        /// recursively and the limit checks should be enforced.
        /// </summary>
        public virtual D1wy Combine(D1wy edit)
        {
            // If this is not yet a CompositeEdit, a new one is built from [this, edit] that copies
            // this edit's W1wH flag and ClientState; if it already is one, edit is appended and
            // this same object is returned. Either way only edit is committed here, not this.
            if (!combineEnabled)
                return null;
            v1Gq.CompositeEdit group = this as v1Gq.CompositeEdit;
            if (group == null)
            {
                group = new v1Gq.CompositeEdit(new R1w1.D1wy[]{this, edit});
                group.z1wT(W1wH());
                group.ClientState = ClientState;
            }
            else
            {
                group.Add(edit);
            }
            edit.Commit();
            return group;
        }
        
        /// <summary>
        /// Return a collection of all edited objects within this edit.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<eI6b.FI6j> EL5b()
        {
            return null;
        }
        
        public virtual System.Collections.Generic.IEnumerable<eI6b.FI6j> ELC1(bool a = false)
        {
            // Reports edited objects only once h1wM holds and returns null before that; the
            // argument is ignored in the base class.
            return iL5i() ? null : EL5b();
        }
        
        /// <summary>
        /// Return a collection of all edited objects not within a master.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<cOam.GOad> EditedOuterObjects
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Carries one progress message, fixed when the object is built, to the handlers registered
        /// through A1wf.
        /// </summary>
        public class m1lL : System.EventArgs
        {
            private readonly string message;
            
            public m1lL(string a)
            {
                this.message = a;
            }
            
            public string Message
            {
                get
                {
                    return this.message;
                }
            }
        }
        
        public delegate void l1lq(object sender, D1wy.m1lL e);
    }
}

namespace x1wR
{
    /// <summary>
    /// A command object for managing Masters
    /// </summary>
    public class n1wC : v1Gq.CompositeEdit
    {
        /// <summary>
        /// Passes the master edits to the base class as its child edits.
        /// </summary>
        public n1wC(System.Collections.Generic.IEnumerable<Q1wJ.C1w8> a) : base((System.Collections.Generic.IEnumerable<R1w1.D1wy>)a) {}
        
        /// <summary>
        /// The MasterRef being edited.  A MasterEdit is always associated with only one master.
        /// </summary>
        public Q1wJ.C1w8 x1w6()
        {
            // Takes the composite's first child and casts it to C1w8.
            return (Q1wJ.C1w8)eVaz.mVap.First<R1w1.D1wy>(this);
        }
        
        public bool G1w5()
        {
            return x1w6().K1wz() is oyUQ.gyUo;
        }
        
        /// <summary>
        /// Being an iterator, this runs its checks only when enumerated and yields an empty
        /// sequence, not the base's null, when the edit is not committed or the master's K1wz is a
        /// gyUo. Otherwise it yields exactly one object, the first child's K1wz cast to FI6j.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<eI6b.FI6j> ELC1(bool a = false)
        {
            if (G1w5() || iL5i())
                yield break;
            yield return (eI6b.FI6j)x1w6().K1wz();
        }
    }
}
