/*
 * Groups several D1wy edits into one CompositeEdit that itself acts as a D1wy, and gives sequences
 * of edits a Combine helper that builds such a group. Adding an edit makes the composite its C1we
 * and appends it in order. Each overridden operation (Commit, vLCy, kL5H, CL6z, nL5j) runs on the
 * children first and then on the base. Queries such as EL59, EL5b and ELC1 are answered from the
 * children through mVap helpers. Enumerating flattens nested composites into their leaf edits.
 */
using cOam;
using eI6b;
using eVaz;
using D1wy = R1w1.D1wy;
using System.Collections.Generic;

namespace v1Gq
{
    public class CompositeEdit : D1wy, IEnumerable<D1wy>
    {
        readonly List<D1wy> childEdits;

        /// <summary>
        /// The cast makes this call the IEnumerable constructor, so a params array is handled
        /// exactly like any other sequence.
        /// </summary>
        public CompositeEdit(params D1wy[] edits)
            : this((IEnumerable<D1wy>)edits)
        {

        }

        /// <summary>
        /// Edits go through Add, so null entries are skipped, but the sequence itself must not be
        /// null because foreach would throw on it.
        /// </summary>
        public CompositeEdit(IEnumerable<D1wy> edits)
            : base(true)
        {
            childEdits = new List<D1wy>();

            Add(edits);
        }

        public IEnumerable<D1wy> GetEdits()
        {
            return childEdits;
        }

        /// <summary>
        /// Walks depth first and returns only leaf edits, never a composite itself. For example, A,
        /// Composite(B, C), D yields A, B, C, D, and an empty nested composite adds nothing.
        /// </summary>
        public IEnumerable<D1wy> GetAllEdits()
        {
            foreach (var edit in childEdits)
            {
                if (edit is CompositeEdit composite)
                {
                    foreach (var inner in composite.GetAllEdits())
                    {
                        yield return inner;
                    }
                }
                else
                {
                    yield return edit;
                }
            }
        }

        /// <summary>
        /// Duplicates are not checked: adding the same edit twice lists it twice and sets its C1we
        /// again.
        /// </summary>
        public void Add(D1wy edit)
        {
            if (edit == null)
            {
                return;
            }

            edit.C1we = this;
            childEdits.Add(edit);
        }

        public void Add(params D1wy[] edits)
        {
            // Without the cast, overload resolution would pick this same params method again and
            // recurse endlessly.
            Add((IEnumerable<D1wy>)edits);
        }

        public void Add(IEnumerable<D1wy> edits)
        {
            foreach (var edit in edits)
            {
                Add(edit);
            }
        }

        public override bool EL59()
        {
            return mVap.AV7e<D1wy>(GetEdits(), edit => edit.EL59());
        }

        /// <summary>
        /// The children's results are discarded, and only the base result is returned.
        /// </summary>
        public override bool kL5H()
        {
            foreach (var edit in GetEdits())
            {
                edit.kL5H();
            }

            return base.kL5H();
        }

        public override void Commit()
        {
            //always commit edits first
            CommitJustEdits();

            CommitSelf();
        }

        /// <summary>
        /// This method is virtual, so a subclass can change how the children commit while Commit
        /// still calls CommitSelf afterwards.
        /// </summary>
        public virtual void CommitJustEdits()
        {
            foreach (var edit in GetEdits())
            {
                edit.Commit();
            }
        }

        public void CommitSelf()
        {
            base.Commit();
        }

        public override bool CL6z()
        {
            // The children are visited through mVap.XVRw rather than GetEdits directly, the same
            // way RollbackEdits visits them.
            foreach (var edit in mVap.XVRw<D1wy>(GetEdits()))
            {
                edit.CL6z();
            }

            return base.CL6z();
        }

        public override void vLCy()
        {
            //always rollback the commits first
            RollbackEdits();

            RollbackSelf();
        }

        public void RollbackEdits()
        {
            foreach (var edit in mVap.XVRw<D1wy>(GetEdits()))
            {
                edit.vLCy();
            }
        }

        public void RollbackSelf()
        {
            base.vLCy();
        }

        public override void nL5j()
        {
            foreach (var edit in GetEdits())
            {
                edit.nL5j();
            }

            base.nL5j();
        }

        /// <summary>
        /// This uses the same flattening as GetAllEdits, but it recurses through each nested
        /// composite's enumerator.
        /// </summary>
        public IEnumerator<D1wy> GetEnumerator()
        {
            foreach (var edit in childEdits)
            {
                if (edit is CompositeEdit composite)
                {
                    foreach (var inner in composite)
                    {
                        yield return inner;
                    }
                }
                else
                {
                    yield return edit;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override IEnumerable<FI6j> EL5b()
        {
            return mVap.mVkR<D1wy, FI6j>(GetEdits(), edit => edit.EL5b(), true);
        }

        /// <summary>
        /// The forRollback flag is passed unchanged to every direct child.
        /// </summary>
        public override IEnumerable<FI6j> ELC1(bool forRollback = false)
        {
            return mVap.mVkR<D1wy, FI6j>(GetEdits(), edit => edit.ELC1(forRollback), true);
        }

        public override IEnumerable<GOad> EditedOuterObjects
        {
            get
            {
                return mVap.mVkR<D1wy, GOad>(GetEdits(), edit => edit.EditedOuterObjects, true);
            }
        }
    }
}

namespace O1GB
{
    public static class CompositeEditExtensions
    {
        /// <summary>
        /// An empty result after mVap.DVkI gives null. When CV7d holds, the first edit is returned
        /// unwrapped, so its C1we is left unchanged. Otherwise a new composite is built, which
        /// makes it the C1we of every edit it holds.
        /// </summary>
        public static D1wy Combine(this IEnumerable<D1wy> edits)
        {
            edits = eVaz.mVap.DVkI<D1wy>(edits);
            if (eVaz.mVap.IsEmpty(edits))
            {
                return null;
            }
            else if (eVaz.mVap.CV7d<D1wy>(edits))
            {
                return eVaz.mVap.First<D1wy>(edits);
            }

            return new v1Gq.CompositeEdit(edits);
        }
    }
}
