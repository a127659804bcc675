/*
 * Gives a nested diagram a name, a parent and inherited appearance, and routes its label and item
 * operations to the base diagram at the top of the parent chain. vg3X() picks the parent: the
 * containing design of EFsg() when that exists, otherwise cFsC(). BaseDiagram climbs through every
 * parent that is itself a U9j and stops at the first one that is not. Fill and image climb the
 * same chain when this object has none of its own. Labels and items that arrive before the base
 * diagram can take them are held in lists until Og3V and Sg3D hand them over.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;
using CR0;
using EventHelpers;
using FRF;
using GrVi;
using irxv;
using KryN;
using XRB = AnnotationModel.Annotation;
using KrrO;
using Mrn8;
using mRL;
using NzF;
using rR8;
using SzW;
using Yl3;

namespace E9l
{
    public abstract class U9j : NRt, Pz1, Glf.old
    {
        /// <summary>
        /// Handlers are added with the flag true and removed by WFsD and rFsL, and are raised only
        /// when Name actually changes.
        /// </summary>
        private readonly WeakEvent nameChangedHandlers = new();
        /// <summary>
        /// Stays null until Name is first set, so the getter falls back to an empty string.
        /// </summary>
        private String? name;
        /// <summary>
        /// Holds labels passed to wFb0 while the base diagram is missing or busy; Og3V hands them
        /// over and then sets this to null.
        /// </summary>
        private List<XRB>? pendingLabels = new();
        /// <summary>
        /// Holds items passed to wFb0 while there is no base diagram; Sg3D hands them over and then
        /// sets this to null.
        /// </summary>
        private List<cRQ>? pendingItems = new();

        [SpecialName]
        public abstract String rFsu();

        [SpecialName]
        protected abstract NRt cFsC();

        [SpecialName]
        public abstract sR1? EFsg();


        protected U9j(rz2 a) : base(a)
        {
        }

        protected U9j(rz2 a, System.Guid b) : base(a, b)
        {
        }

        public virtual System.Guid PackageId => vngU();

        [SpecialName]
        public override System.Guid JFZt()
        {
            return vngU();
        }

        [SpecialName]
        public void WFsD(EventHandler? a)
        {
            nameChangedHandlers.Add(a, true);
        }

        [SpecialName]
        public void rFsL(EventHandler? a)
        {
            nameChangedHandlers.Remove(a);
        }

        public override string Name
        {
            get
            {
                return 
                    name ??
                    "";
            }
            set
            {
                // Setting the same value returns here, so the Jrye record is not touched and no
                // handlers run.
                if (name == value)
                {
                    return;
                }

                Jrye? a;

                // The Jrye record keyed by this package's id is renamed first, then the field, and
                // only then are handlers raised.
                if ((a = Xg3p()) != null)
                {
                    a.Name = value;
                }

                name = value;

                nameChangedHandlers.Raise(this, System.EventArgs.Empty);
            }
        }

        [SpecialName]
        public Jrye? Xg3p()
        {
            // Uses the same vngU() id that PackageId and JFZt return.
            return TngZ().SnjB().YnrZ(vngU());
        }

        [SpecialName]
        public NRt vg3X()
        {
            return 
                (EFsg() != null
                 ? EFsg()!.GetContainingDesign()
                 : cFsC());
        }

        [SpecialName]
        public override srxh LFbL()
        {
            return EFsg().tgOO();
        }

        public virtual srxh? LocationInDiagram => EFsg().LocationInDiagram;

        [SpecialName]
        public virtual void LFsM(srxh a)
        {
            throw new System.NotImplementedException("e3d564ec26c143fdbdd0b10f42c69ef9");
        }

        [SpecialName]
        public virtual srxh? HFsF()
        {
            return EFsg().qgO7();
        }

        public virtual srxh? OffsetToEditorDiagram(NRt? diagram = null)
        {
            return EFsg().OffsetToEditorDiagram(diagram);
        }

        [SpecialName]
        public override drVX xFbp()
        {
            drVX c;

            // When Fill is transparent, asks the parent, which may in turn ask its own parent;
            // Xrna.TcI8() is used only when there is no parent.
            return 
            !(c = Fill).IsTransparent
            ? c
            : vg3X() is var d && d != null
              ? d.xFbp()
              : Xrna.TcI8();
        }

        [SpecialName]
        public override Orr7? zFbC()
        {
            // Same fallback as the fill: an Orr7 with an empty image counts as none, so the
            // parent's zFbC() is used, and the result is null at the top of the chain.
            return IFbu() is Orr7 c && !c.Image.IsEmpty()
                   ? c
                   : (
                     vg3X() is var d && d != null
                     ? d.zFbC()
                     : null
                     );
        }

        public override NRt BaseDiagram
        {
            get 
            {
                // For example, if vg3X() is a U9j whose own vg3X() is a plain NRt X, the result is
                // X.
                return vg3X() is U9j d
                       ? d.BaseDiagram
                       : vg3X();
            }
        }

        [SpecialName]
        public override IEnumerable<XRB> OFbe()
        {
            // An empty list is returned instead of null when no base diagram can be reached.
            IEnumerable<XRB>? labels = BaseDiagram?.OFbe();
            return labels ?? new List<XRB>();
        }

        [SpecialName]
        public override URa wFbF()
        {
            return BaseDiagram.wFbF();
        }

        [SpecialName]
        public override void KFbh(URa a)
        {
            BaseDiagram.KFbh(a);
        }

        public override void WFZG(URa a, bool b = true)
        {
        }

        public override void wFb0(IEnumerable<XRB> a)
        {
            // Labels are held back both when there is no base diagram and when its wFbF() reports
            // XngK().
            if (BaseDiagram == null || BaseDiagram.wFbF().XngK())
            {
                pendingLabels!.AddRange(a);
            }
            else
            {
                BaseDiagram.wFb0(a);
            }
        }

        public override void wFb0(cRQ a)
        {
            // Unlike labels, items are held back only when there is no base diagram.
            if (BaseDiagram != null)
            {
                BaseDiagram.wFb0(a);
            }
            else
            {
                pendingItems!.Add(a);
            }
        }

        public override void BFbP(IEnumerable<XRB> a)
        {
            BaseDiagram.BFbP(a);
        }

        public override int yFbT(sR1 a)
        {
            return BaseDiagram.yFbT(a);
        }

        public override void lFbn(List<int> a, List<int> b)
        {
            BaseDiagram.lFbn(a, b);
        }

        protected override void EFbg()
        {
        }

        protected override void OFbM()
        {
        }

        public void Og3V()
        {
            if (pendingLabels != null)
            {
                // Calls BaseDiagram directly, so it must already be set; the list is then cleared,
                // so a second call does nothing.
                BaseDiagram.wFb0(pendingLabels);
                pendingLabels = null;
            }
        }

        public void Sg3D()
        {
            if (pendingItems != null)
            {
                foreach (cRQ item in pendingItems)
                {
                    BaseDiagram.wFb0(item);
                }

                pendingItems = null;
            }

            // After the items are handed over, every DynamicPanel among the flattened
            // DiagramObjects is told that the base diagram is now set.
            foreach (DynamicPanel dynamicPanel in 
                     FHt.jHD.S2Eh<DynamicPanel>(
                         CRj.LogicExtensions.Flattened(DiagramObjects, false, true, false, true, false, false, null)))
            {
                dynamicPanel.BaseDiagramSet();
            }
        }
    }
}
