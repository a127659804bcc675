/*
 * Holds two gxqi.Qxqy keys, a color style, a scale, a border fill, a line pattern and an image
 * color transform, and gives these values equality and a matching hash. Every value has a public
 * setter (jWJa, EWJP and AWJ1 for the first three) but a private getter, so callers write the
 * values and only this class reads them. Those reads happen inside LWJR and GetHashCode. LWJR
 * compares the fields of this class first and then hands the last decision to oWBU.
 */
namespace cxub
{
    public class PxuR : axu6.XxuZ
    {
        private gxqi.Qxqy primaryKey;

        private gxqi.Qxqy secondaryKey;

        private Quaratia.Platform.Drawing.ColorStyle colorStyle;

        private double scale;

        private GxQJ.NxQk borderFill;

        private Quaratia.Platform.LineStyle linePattern;

        private ColorTransforms.ImageColorTransform imageFilter;

        [System.Runtime.CompilerServices.SpecialName]
        private gxqi.Qxqy GetPrimaryKey()
        {
            return primaryKey;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void jWJa(gxqi.Qxqy a)
        {
            primaryKey = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private gxqi.Qxqy GetSecondaryKey()
        {
            return secondaryKey;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void EWJP(gxqi.Qxqy a)
        {
            secondaryKey = a;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private Quaratia.Platform.Drawing.ColorStyle GetColorStyle()
        {
            return colorStyle;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void AWJ1(Quaratia.Platform.Drawing.ColorStyle a)
        {
            colorStyle = a;
        }

        public double Scale
        {
            private get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        public GxQJ.NxQk BorderFill
        {
            private get
            {
                return borderFill;
            }
            set
            {
                borderFill = value;
            }
        }

        public Quaratia.Platform.LineStyle LinePattern
        {
            private get
            {
                return linePattern;
            }
            set
            {
                linePattern = value;
            }
        }

        public ColorTransforms.ImageColorTransform ImageFilter
        {
            private get
            {
                return imageFilter;
            }
            set
            {
                imageFilter = value;
            }
        }

        /// <summary>
        /// Returns false at the first field that differs, so a null argument or any single mismatch
        /// settles the result without checking the rest. Keys, line pattern, border fill and color
        /// style are compared with == and !=. The image filter is compared with object.Equals,
        /// which also treats two null filters as equal.
        /// </summary>
        protected bool LWJR(PxuR a)
        {
            if (ReferenceEquals(a, null))
            {
                return false;
            }

            if (!(a.GetPrimaryKey() == GetPrimaryKey()))
            {
                return false;
            }

            if (!(a.GetSecondaryKey() == GetSecondaryKey()))
            {
                return false;
            }

            if (a.LinePattern != LinePattern)
            {
                return false;
            }

            if (a.BorderFill != BorderFill)
            {
                return false;
            }

            // Scale is not compared exactly: IsNear is given a tolerance of 1e-05, unlike the
            // other fields.
            if (!global::Shared.Numerics.NumberExtensions.IsNear(a.Scale, Scale, 1e-05))
            {
                return false;
            }

            if (a.GetColorStyle() != GetColorStyle())
            {
                return false;
            }

            if (!object.Equals(a.ImageFilter, ImageFilter))
            {
                return false;
            }

            // Only when every field of this class matches does the result depend on oWBU.
            return oWBU(a);
        }

        /// <summary>
        /// A null argument, or an object that is not a PxuR, becomes null through "as", and LWJR
        /// then returns false.
        /// </summary>
        public override bool Equals(object a)
        {
            return LWJR(a as PxuR);
        }

        /// <summary>
        /// Starts from the base hash and folds in each field by multiplying the running hash by 397
        /// and XOR-ing in the field's hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = hash * 397 ^ GetPrimaryKey().GetHashCode();
            hash = hash * 397 ^ GetSecondaryKey().GetHashCode();
            hash = hash * 397 ^ GetColorStyle().GetHashCode();
            hash = hash * 397 ^ Scale.GetHashCode();
            // A null BorderFill or ImageFilter is left out of the hash rather than contributing a
            // value.
            if (BorderFill != null)
            {
                hash = hash * 397 ^ BorderFill.GetHashCode();
            }

            hash = hash * 397 ^ LinePattern.GetHashCode();
            if (ImageFilter != null)
            {
                hash = hash * 397 ^ ImageFilter.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Calls VxDz.txDm.oWct5B() before any use, the same first step the HxuK static constructor
        /// takes.
        /// </summary>
        public PxuR()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
