/*
 * Abstract base for objects placed over an editor diagram. Each keeps raw bounds plus priority,
 * order, visibility, appearance, movement and cursor state, and notifies changed handlers when
 * visibility or bounds change. ccl3 returns the bounds resized for the diagram zoom according to
 * the scaling mode, and hit tests and bounding rects use that result. Setting bounds first merges
 * the old area into a dirty rect, which wclU hands out once. Most interaction hooks default to
 * false for subclasses to override; KLZy is the one abstract member.
 */
using System;
using System.Diagnostics;
using Quaratia.Platform;
using BcuX;
using BMwZ;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using eAZd;
using FA45;
using Size2D = global::Geometry.Size2D;
using lMoT;
using Lc1K;
using NA5v;
using pIyO;
using q1JU;
using pA5n = global::Geometry.Rect;
using Utilities.Numerics;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace ecly
{
    [DebuggerDisplay("{GetType().Name} - Order:{Order} - Visible:{Visible}")]
    public abstract class jclI
    {
        /// <summary>
        /// May be null; sclO then returns the bounds unscaled.
        /// </summary>
        private readonly Mc1u editor;
        private bool isPriority;
        private int order;
        private bool visible;
        private MMoH appearance;
        private MovementFreedom movementFreedom;
        private mMwX cursor;
        private readonly SimpleWeakEvent changedHandlers;
        private pA5n dirtyRect;
        private EA4P bounds;
        protected jclI(Mc1u editor)
        {
            // qLaz is virtual, so a subclass override runs here before that subclass's constructor
            // body.
            visible = true;
            changedHandlers = new SimpleWeakEvent();
            bounds = EA4P.dA8q();
            this.editor = editor;
            qLaz(mMwX.cMwu());
        }
        protected internal Mc1u Editor => editor;
        protected BcuW Pcl9()
        {
            return Editor.McTM();
        }
        public bool yclT()
        {
            return isPriority;
        }
        protected void Gclj(bool value)
        {
            isPriority = value;
        }

        protected virtual ScalingMode gLav()
        {
            return ScalingMode.Scalable;
        }

        public virtual bool JLkd()
        {
            return true;
        }
        public virtual dAPE OLkm()
        {
            return ccl3().Center;
        }
        internal int wcli()
        {
            return order;
        }
        internal void LclB(int value)
        {
            order = value;
        }
        /// <summary>
        /// Priority zones report 1 and all others 0.
        /// </summary>
        public virtual int tLaQ()
        {
            if(yclT())
            {
                return 1;
            }
            return 0;
        }
        public virtual bool Visible 
        {
            get => visible;
            set
            {
                // Returning early means MLkv fires only on a real change.
                if (visible == value)
                    return;
                visible = value;
                MLkv();
            }
        }
        public virtual bool wLaf() => false;
        public virtual MMoH LLkr()
        {
            return appearance;
        }
        public virtual void NLkg(MMoH value)
        {
            appearance = value;
        }
        public virtual MovementFreedom KLkQ()
        {
            return movementFreedom;
        }
        public virtual void dLkf(MovementFreedom value)
        {
            movementFreedom = value;
        }
        public virtual mMwX VLaW() => cursor;
        public virtual void qLaz(mMwX value)
        {
            cursor = value;
        }
        public void Oclt(EventHandler handler)
        {
            changedHandlers.Add(handler, true);
        }

        public void ocld(EventHandler handler)
        {
            changedHandlers.Remove(handler);
        }

        public void wcl1()
        {
            // PAZt.zAZk merges the current displayed bounding rect into the pending dirty area.
            dirtyRect = PAZt.zAZk(dirtyRect, wclE(), true);
        }
        /// <summary>
        /// Reads and resets the dirty area, so a second call returns Empty until bounds change
        /// again.
        /// </summary>
        public pA5n wclU()
        {
            pA5n rect = dirtyRect;
            dirtyRect = pA5n.Empty;
            return rect;
        }
        public virtual void MLkv()
        {
            changedHandlers.Raise(this, EventArgs.Empty);
        }
        public EA4P ccl3()
        {
            return sclO(bounds);
        }
        public pA5n wclE()
        {
            return ccl3().BoundingRect;
        }
        EA4P sclO(EA4P rect)
        {
            // Zones whose scaling mode passes neither U16C nor x16R keep their raw bounds.
            if (!l1RN.U16C(gLav()) && !l1RN.x16R(gLav()))
            {
                return rect;
            }
            if(Editor == null || Editor.Diagram == null)
            {
                return rect;
            }
            double zoom = Editor.Diagram.gIR3();
            // A zoom within 1e-05 of one counts as unzoomed and skips the adjustment.
            if (NumericExtensions.IsOne(zoom, 1e-05))
            {
                return rect;
            }
            // At zoom 2 the factor is -0.5, so a 100x40 rect gets a delta of (-50,-20) under U16C,
            // or (0,-20) under x16R alone. At zoom 0.5 the factor is 1.
            double factor = 1.0 / zoom - 1.0;
            Size2D delta;
            if (l1RN.U16C(gLav()))
            {
                delta = rect.Size * factor;
            }
            else if (l1RN.x16R(gLav()))
            {
                delta = new Size2D(0.0, rect.Height * factor);
            }
            else
            {
                return rect;
            }
            // t16J of the mode is passed to QA8V along with the delta.
            EA4P result = rect.QA8V(delta, l1RN.t16J(gLav()), new Size2D());
            if (l1RN.u168(gLav()))
            {
                // Under u168 the location also moves by its own value times factor, e.g. (200,100)
                // at zoom 2 adds (-100,-50).
                return result + result.Location * factor;
            }
            return result;
        }
        public void xclA(EA4P value)
        {
            // The old area must be recorded before the assignment, otherwise it would never be
            // repainted.
            wcl1();
            bounds = value;
            MLkv();
        }
        public void jclM(pA5n value)
        {
            // Wraps the plain rect in EA4P, with 0.0 as the second argument.
            xclA(new EA4P(value, 0.0));
        }
        public void lclq(GA5f value)
        {
            // Any value that is not a pA5n must be an EA4P, or the cast throws.
            if (value is pA5n rect)
                jclM(rect);
            else
                xclA((EA4P)value);
        }
        public bool KclL(dAPE point)
        {
            return ccl3().Contains(point);
        }
        public virtual void VLan(double dx, double dy, dAPE point)
        {
        }
        public virtual void VLan(double dx, double dy, dAPE point, PAk1 context)
        {
            // Forwarding lets subclasses override only the three-argument overload and still
            // receive calls made with a context.
            VLan(dx, dy, point);
        }
        public virtual void Moved(double dx, double dy)
        {
        }
        public virtual bool qLkn()
        {
            return false;
        }
        public virtual bool sLkx(AxMouseButtons button = AxMouseButtons.Left)
        {
            return false;
        }
        public virtual bool JLke()
        {
            return false;
        }
        public virtual bool ELk0()
        {
            return false;
        }
        public virtual bool HLaX(dAPE hit)
        {
            return false;
        }
        public virtual bool VLkW()
        {
            return false;
        }
        public virtual bool FLae(dAPE point)
        {
            return false;
        }
        public virtual bool oLaZ()
        {
            return false;
        }
        public virtual bool ILa0(dAPE point)
        {
            return false;
        }
        public virtual bool sLaS()
        {
            return false;
        }
        public virtual bool uLkX(P1J1 input)
        {
            return false;
        }
        public abstract void KLZy(PAk1 context);
        internal pA5n CclF(PAk1 context)
        {
            // Maps the adjusted bounds' mFcV through PAZt.JASx using the draw context.
            return PAZt.JASx(ccl3().mFcV(), context);
        }
    }
}
