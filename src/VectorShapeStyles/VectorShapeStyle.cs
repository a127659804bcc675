/*
 * Vector-shape style that, beyond what pBt holds, captures the shape, its control points, both
 * line-end arrows and a special flag when constructed. Equals compares all of these before
 * deferring to the base comparison. Create takes untyped arguments, casts them and always marks
 * the result special.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using BB0;
using CxA6;
using Jr9;
using nxxY;
using Rxx1;

namespace VectorShapeStyles
{
    public partial class VectorShapeStyle : pBt
    {
        private readonly Shape shape;

        /// <summary>
        /// One inner list per group from MultipleControlPoints, compared by SameControlPoints
        /// rather than by list identity.
        /// </summary>
        private readonly List<List<lxAZ>> controlPoints;

        private readonly ArrowStyle startArrow;

        private readonly ArrowStyle endArrow;

        /// <summary>
        /// False unless set by the four-argument constructor, which Create always calls with true.
        /// </summary>
        private readonly bool isSpecial;

        /// <summary>
        /// Unlike the image style, this set adds FILL, IMAGE_ALIGNMENT and IMAGE_REPEAT but drops
        /// CORNER_VISIBILITY and BORDER_VISIBILITY.
        /// </summary>
        private static readonly brh<PName> supportedProperties = new brh<PName>(new PName[]
        {
            PName.SIZE,
            PName.FILL,
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.LINE_PATTERN,
            PName.CORNER_RADIUS,
            PName.OUTER_SHADOW,
            PName.INNER_SHADOW,
            PName.IMAGE,
            PName.IMAGE_ALIGNMENT,
            PName.IMAGE_REPEAT,
            PName.IMAGE_FILTER
        });

        protected override IEnumerable<PName> HCYX()
        {
            return supportedProperties;
        }

        internal VectorShapeStyle(VectorShape vectorShape, StyleStack<cxx5> container, MasterOverrides masterOverrides)
            : base(vectorShape.M00E(), container, masterOverrides)
        {
            shape = vectorShape.Shape;
            controlPoints = vectorShape.MultipleControlPoints();
            // fWDR is stored as the start arrow and fWDx as the end arrow.
            startArrow = vectorShape.LineEnds.fWDR;
            endArrow = vectorShape.LineEnds.fWDx;
        }

        /// <summary>
        /// Chains to the three-argument constructor, so every other captured field is set first.
        /// </summary>
        internal VectorShapeStyle(VectorShape vectorShape, StyleStack<cxx5> container, MasterOverrides masterOverrides, bool special)
            : this(vectorShape, container, masterOverrides)
        {
            isSpecial = special;
        }

        internal static VectorShapeStyle Create(object vectorShape, StyleStack<cxx5> container, object masterOverrides)
        {
            // The direct casts throw InvalidCastException for arguments of other types.
            return new VectorShapeStyle((VectorShape)vectorShape, container, (MasterOverrides)masterOverrides, special: true);
        }

        protected override bool Equals(pBt obj)
        {
            if (!(obj is VectorShapeStyle other))
            {
                return false;
            }
            if (shape != other.shape)
            {
                return false;
            }
            if (startArrow != other.startArrow)
            {
                return false;
            }
            if (endArrow != other.endArrow)
            {
                return false;
            }
            if (isSpecial != other.isSpecial)
            {
                return false;
            }
            // Content comparison runs last, after the cheaper field checks.
            if (!VectorShape.SameControlPoints(controlPoints, other.controlPoints))
            {
                return false;
            }
            return base.Equals(obj);
        }
    }
}
