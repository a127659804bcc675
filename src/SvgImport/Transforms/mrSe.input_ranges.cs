/*
 * Base type for the geometric transforms, each holding a local matrix and an optional Parent,
 * which together form a chain up to a root. Subclasses supply the local matrix, Describe and
 * Clone. ToString, the combined matrix and ApplyToAll walk the whole chain, while Apply uses only
 * the local step. ApplyToAll hands TransformPoint to each item, so items are mapped through the
 * product of every matrix in the chain.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Numerics;
using System.ServiceModel;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace SvgImport.Transforms
{
    public abstract class Transform
    {
        public NU7.LU5 LocalMatrix;

        internal Transform Parent;

        /// <summary>
        /// Starts as NU7.LU5.O2Id and is rebuilt in GetCombinedMatrix whenever W2cB reports true
        /// for it.
        /// </summary>
        private NU7.LU5 cachedMatrix;

        protected abstract string Describe();
        public abstract Transform Clone();

        protected Transform(Transform parent = null)
        {
            Lraj.eraw.uYtZJ6();
            Parent = parent;
            cachedMatrix = NU7.LU5.O2Id;
        }

        public override string ToString()
        {
            string text = Describe();
            Transform parent = Parent;
            if (parent != null)
            {
                // Recursion puts the root's description first, then each child's in turn, joined
                // by a fixed separator.
                text = parent.ToString() + fraD.xraI.qESJ(3272) + text;
            }

            return text;
        }

        internal NU7.LU5 GetCombinedMatrix()
        {
            if (cachedMatrix.W2cB())
            {
                cachedMatrix = NU7.LU5.s2Ii();
                // Each step multiplies the next ancestor's matrix on the left, so for a chain of
                // this, parent and root the result is root * parent * this.
                for (Transform current = this; current != null; current = current.Parent)
                {
                    cachedMatrix = current.LocalMatrix * cachedMatrix;
                }
            }

            return cachedMatrix;
        }

        public virtual irxv.srxh Apply(irxv.srxh point)
        {
            return LocalMatrix * point;
        }

        public List<prKE.frKT> ApplyToAll(IEnumerable<prKE.frKT> items)
        {
            // Each item is mapped with TransformItem, and the results are gathered into a new
            // list.
            return FHt.jHD.c2ed<prKE.frKT>(FHt.jHD.Select<prKE.frKT, prKE.frKT>(items, new kHp.VHP<prKE.frKT, prKE.frKT>(TransformItem)));
        }

        public void AppendParent(Transform parent)
        {
            // A null parent is ignored; otherwise the new parent is attached above the current
            // root, so the existing chain is kept.
            if (parent == null)
            {
                return;
            }

            Transform last = this;
            while (last.Parent != null)
            {
                last = last.Parent;
            }

            last.Parent = parent;
        }

        public Transform CloneParent()
        {
            Transform parent = Parent;
            if (parent != null)
            {
                // Clone in each subclass calls CloneParent again, so the whole chain above is
                // copied recursively.
                return parent.Clone();
            }

            return null;
        }

        internal static void AssignCoordinates(object target, irxv.srxh point, object xProperty, object yProperty)
        {
            // X is written before Y, each through MrnF.Trn1.CcuS with its given property
            // identifier.
            MrnF.Trn1.CcuS(target, xProperty, point.X);
            MrnF.Trn1.CcuS(target, yProperty, point.Y);
        }

        private prKE.frKT TransformItem(prKE.frKT item)
        {
            return item.hnUu(TransformPoint);
        }

        private irxv.srxh TransformPoint(irxv.srxh point)
        {
            return GetCombinedMatrix() * point;
        }
    }
}
