/*
 * Three reversible edits on an annotation, each built on vcx.lcb: DR4 changes one field value
 * found by id, iRs changes the owner id, and JRp replaces StaticFields. Each constructor captures
 * the current value as the old one, so it must run before the annotation is changed. Commit writes
 * the new value and RollBack writes the old one, each before calling the base method. HFZk returns
 * a page fragment, the diagram's S2zy result for an owned annotation, a given page, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QRP
{
    public class DR4 : vcx.lcb
    {
        readonly AnnotationModel.Annotation _Ann;
        readonly mRL.NRt _Diagram;
        readonly System.Guid _Id;
        readonly P5x.t5b _NewValue;
        readonly P5x.t5b _OldValue;

        DR4(AnnotationModel.Annotation Ann, mRL.NRt Diagram, System.Guid Id, P5x.t5b Val)
        {
            _Ann = Ann;
            _Diagram = Diagram;
            _NewValue = Val;
            _Id = Id;
            // With a null annotation no old value is read, and _OldValue keeps its default of
            // null.
            if (_Ann != null)
            {
                _OldValue = _Ann.GetValueById(Id);
            }
        }
        public static CL3.EditBase GetEdit(object ann, object diagram, System.Guid id, object val, int indent = 0)
        {
            // Each untyped argument is cast to the constructor's type, so an argument of the wrong
            // type throws InvalidCastException.
            return new DR4((AnnotationModel.Annotation)ann, (mRL.NRt)diagram, id, (P5x.t5b)val);
        }

        public static System.Guid r2bS(object a, int n, s9X.g9f tn = null)
        {
            // Walks n steps down from the node (the tree of a by default), taking the last child
            // each time. At n = 0 it returns Guid.Empty if the node is a u9d.B93, otherwise the
            // vngU of the annotation that agJs maps the node to. For n = 2 it goes from Tree to
            // its last child, then to that child's last child.
            tn = tn ?? ((fIG.OIq)a).Tree;
            if (n == 0)
            {
                if (tn is u9d.B93) return System.Guid.Empty;
                return ((AnnotationModel.Annotation)((fIG.OIq)a).agJs(tn)).vngU();
            }
            return r2bS(a, n - 1, FHt.jHD.Last<s9X.g9f>(tn.Children));
        }

        public override uRC.iRO HFZk()
        {
            // Page-fragment annotations are checked first, so they return the diagram's page
            // fragment even when they have an owner.
            if (_Ann.IsPageFragmentAnnotation())
            {
                return _Diagram.PageFragment;
            }
            if (_Ann.OwnerId != System.Guid.Empty)
            {
                return _Diagram.S2zy(_Ann);
            }
            return null;
        }

        public override void Commit()
        {
            SetValue(_NewValue);
            base.Commit();
        }
        public override void RollBack()
        {
            SetValue(_OldValue);
            base.RollBack();
        }

        void SetValue(P5x.t5b val)
        {
            // If no field has this id, nothing is set; the loop body runs at most once.
            var meta = _Ann.GetFieldSet().An6H(_Id);
            while (meta != null)
            {
                _Ann.SetValue(meta.Name, val);
                break;
            }
        }

        public override System.Collections.Generic.IEnumerable<FRF.sR1> GetObjectsToSelect(bool update = false)
        {
            yield break;
        }

        public override System.Collections.Generic.IEnumerable<SzW.rz2> EditedOuterObjects
        {
            get
            {
                // The only outer object reported is the one TngZ returns for the annotation.
                yield return _Ann.TngZ();
            }
        }

    }
}

namespace CRM
{
    public class iRs : vcx.lcb
    {
        readonly AnnotationModel.Annotation _Ann;
        readonly System.Guid _NewOwnerId;
        readonly System.Guid _OldOwnerId;
        readonly mRL.NRt _Diagram;

        public iRs(AnnotationModel.Annotation ann, mRL.NRt diagram, FRF.sR1 newOwner)
        {
            _Ann = ann;
            _OldOwnerId = ann.OwnerId;
            _Diagram = diagram;
            // A null new owner is stored as Guid.Empty, which HFZk treats as having no owner.
            _NewOwnerId = (newOwner != null) ? newOwner.vngU() : System.Guid.Empty;
        }

        public override uRC.iRO HFZk()
        {
            // The owner id is read at call time, so the result follows whichever of Commit or
            // RollBack ran last.
            while (_Ann.OwnerId != System.Guid.Empty)
            {
                return _Diagram.S2zy(_Ann);
            }
            return null;
        }

        public override void Commit()
        {
            SetOwnId(_NewOwnerId);
            base.Commit();
        }

        public override void RollBack()
        {
            SetOwnId(_OldOwnerId);
            base.RollBack();
        }

        void SetOwnId(System.Guid id)
        {
            do
            {
                _Ann.OwnerId = id;
            } while (false);
        }
    }
}


namespace CRm
{
    public class JRp: vcx.lcb
    {
        readonly AnnotationModel.Annotation _Ann;
        readonly Quaratia.Platform.AnnotationFieldFilter _OldValue;
        readonly Quaratia.Platform.AnnotationFieldFilter _NewValue;
        readonly FRF.sR1 _Page;

        public JRp(AnnotationModel.Annotation ann, Quaratia.Platform.AnnotationFieldFilter newVal, FRF.sR1 page)
        {
            _Ann = ann;
            // The old filter is taken at construction, so RollBack restores StaticFields as they
            // were when this edit was built.
            _OldValue = ann.StaticFields;
            _NewValue = newVal;
            _Page = page;
        }

        public override uRC.iRO HFZk()
        {
            return _Page;
        }

        public override void Commit()
        {
            do
            {
                _Ann.StaticFields = _NewValue;
            } while (false);
            base.Commit();
        }

        public override void RollBack()
        {
            while (true)
            {
                _Ann.StaticFields = _OldValue;
                break;
            }
            base.RollBack();
        }
    }
}
