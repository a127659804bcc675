/*
 * Pairs a target shape with an associated-shapes value on an image style, giving value equality
 * over both fields plus the inherited image comparison.
 */
using System;
using Quaratia.Platform;

namespace RMN7
{
    public class ShapeAssociation : fMyE.ImageStyle
    {
		private Shape targetShape;
		private NMgO.IMgU associatedShapes;

        internal Shape TargetShape
        {
            get { return targetShape; }
            set { targetShape = value; }
        }

        internal NMgO.IMgU AssociatedShapes
        {
            get { return associatedShapes; }
            set { associatedShapes = value; }
        }

        /// <summary>
        /// The field checks run first, so IsSameImageAs is reached only when both fields match; a
        /// null or non-ShapeAssociation argument yields false.
        /// </summary>
        protected bool EqualsCore(ShapeAssociation other)
        {
            if (other == null || !object.Equals(other.AssociatedShapes, AssociatedShapes) || other.TargetShape != TargetShape)
            {
                return false;
            }
            return IsSameImageAs(other);
        }

        public override bool Equals(Object obj)
        {
            return EqualsCore(obj as ShapeAssociation);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                if (AssociatedShapes != null)
                {
                    // When AssociatedShapes is set, TargetShape's hash is mixed in twice: once
                    // here and again on return.
                    hashCode = (hashCode*397 ^ AssociatedShapes.GetHashCode()) ^ TargetShape.GetHashCode();
                }
                return hashCode*397 ^ TargetShape.GetHashCode();
            }
        }

        internal ShapeAssociation(ShapeAssociation other)
            : base(other)
        {
			dLvA.DLvO.MTTr();
			// Both fields take the other instance's values after the base constructor has run with
			// it.
			AssociatedShapes = other.AssociatedShapes;
			TargetShape = other.TargetShape;
        }

        internal ShapeAssociation()
        {
			dLvA.DLvO.MTTr();
        }
    }
}
