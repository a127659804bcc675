/*
 * Abstract base for named entries that carry a kind, a scale, an icon address and two flags. Zoom
 * packs its arguments into a BrxS and raises it to handlers registered through ncro and removed
 * through vcrK. XcrJ passes a source and the stored kind to an optional creation factory. The
 * constructor sets every field before handing the object to its definition.
 */
using System;
using System.Collections.Generic;
using GrxE;
using irxv;

namespace brxk
{
    public abstract class DrxA
    {
        [System.Runtime.CompilerServices.SpecialName]
        public DrxM.prxs Ocrm()
        {
            return this.kind;
        }

        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }

        protected DrxA(string name, iw7.tw5 definition, xrnm.wrnp kind, PHd.dHq<object, N7s.v7P> creationFact, bool generatesAction = true, bool checkConnectedShapes = false)
        {
            Lraj.eraw.uYtZJ6();
            // A fresh object starts at scale 1.0.
            this.scale = 1.0;
            this.zoomHandlers = new WeakEvents.WeakEvent<wrxg.BrxS>();
            this.name = name;
            this.kind = kind.CcIg();
            this.creationFactory = creationFact;
            this.generatesAction = generatesAction;
            this.Ccrx(checkConnectedShapes);
            // Registration runs last, so the definition receives an object whose name, kind,
            // factory and flags are already set.
            definition.SFVZ(this);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ncro(System.EventHandler<wrxg.BrxS> handler)
        {
            this.zoomHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void vcrK(System.EventHandler<wrxg.BrxS> handler)
        {
            this.zoomHandlers.Remove(handler);
        }

        /// <summary>
        /// Only notifies handlers; this object's own Scale is left unchanged, so a handler must
        /// update it if that is wanted.
        /// </summary>
        public void Zoom(double scale, irxv.srxh newOrgin, irxv.srxh anchorPoint, bool finish = false)
        {
            wrxg.BrxS args = new wrxg.BrxS();
            args.Scale = scale;
            args.Kcre(newOrgin);
            args.Anchor = anchorPoint;
            args.Gcri(finish);
            this.zoomHandlers.Raise(this, args);
        }

        public void XcrJ(lrbk.FrbA source)
        {
            // If no factory was supplied the call does nothing; otherwise the factory receives
            // this object as sender and a v7P built from the source and the kind.
            PHd.dHq<object, N7s.v7P> factory = this.creationFactory;
            if (factory != null)
            {
                factory.Invoke(this, new N7s.v7P(source, this.Ocrm()));
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Uses the name as the object's text form.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool scr4()
        {
            return this.generatesAction;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string scrk()
        {
            return this.iconUrl;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void PcrA(string value)
        {
            this.iconUrl = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool Ccrs()
        {
            return this.checksConnectedShapes;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Ccrx(bool value)
        {
            this.checksConnectedShapes = value;
        }

        readonly bool generatesAction;

        string iconUrl;
        
        /// <summary>
        /// Unlike generatesAction, this flag can change after construction through Ccrx.
        /// </summary>
        bool checksConnectedShapes;

        readonly DrxM.prxs kind;

        double scale;

        readonly WeakEvents.WeakEvent<wrxg.BrxS> zoomHandlers;
        
        readonly PHd.dHq<object, N7s.v7P> creationFactory;

        readonly string name;
    }
}
