using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Drawing;
using Quaratia.Util;
using Shared.Numerics;
using Rect = gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    // The members of the readable vector shape halves (VectorShape.4.cs, .6.cs, .8.cs) that wait
    // on pieces no build of the tree holds (the marker applier, the file-version upgrade chain, the
    // smart-point and speech-bubble geometry descriptors, the image-export renderer services).
    // Kept apart so the rest of the class can compile on build C's model. Only the helpers that
    // compile on C are left here; the members that wait on those pieces are in VectorShape.15.cs.
    public partial class VectorShape
    {
        /// <summary>
        /// This is null when no geometry descriptor is present.
        /// </summary>
        private Dictionary<SmartPoint, PointD> SmartControlPoints
        {
            get
            {
                return SmartInfo?.JWBG;
            }
        }

        private bool HasDrawableLineEnds()
        {
            if (!Quaratia.Platform.Controls.CapabilitiesHelper.LineEnds(Capabilities))
            {
                return false;
            }
            if (G2e.a2K.evR9(LineEnds.fWDR))
            {
                return true;
            }
            return G2e.a2K.evR9(LineEnds.fWDx);
        }


        /// <summary>
        /// Pads only the shorter side. A 10 by 40 rect with padding 5 gives (5 + 10) * 40 = 600.
        /// </summary>
        private static double GetPaddedArea(Rect rect, double padding)
        {
            double longer;
            double shorter;
            if (rect.Width < rect.Height)
            {
                longer = rect.Height;
                shorter = rect.Width;
            }
            else
            {
                longer = rect.Width;
                shorter = rect.Height;
            }
            return (padding + shorter) * longer;
        }

        private bool IsFilledOrRotated()
        {
            if (!Fill.IsTransparent)
            {
                return true;
            }
            return !Rotation.IsZero();
        }

        // END OF MOVED MEMBERS
    }
}
