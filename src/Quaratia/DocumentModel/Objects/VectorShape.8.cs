using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using Quaratia.Util;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    using RectD = global::gxqi.Qxqy;
    public partial class VectorShape : TextRectObject
    {
        public override string FriendlyTypeName
        {
            get
            {
                return G2e.a2K.PvaP(shape);
            }
        }

        public event System.EventHandler ShapeChanged
        {
            add
            {
                shapeChangedHandlers.Add(value, true);
            }
            remove
            {
                shapeChangedHandlers.Remove(value);
            }
        }

        public Shape Shape
        {
            get
            {
                return shape;
            }
            set
            {
                if (shape == value)
                {
                    return;
                }
                Shape oldShape = shape;
                shape = value;
                // Build C reads the kind-specific style type through StyleTypeName when the style
                // chain resolves, so dropping the resolved styles swaps it.
                u0hF(true, true);
                GenerateSpecialShape(oldShape);
                // Listeners are notified only after the styles are dropped, so handlers see a
                // consistent shape.
                shapeChangedHandlers.Raise(this, System.EventArgs.Empty);
            }
        }

    }
}
