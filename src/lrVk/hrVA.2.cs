using System;

namespace lrVk
{
    public static partial class hrVA
    {
        /// <summary>
        /// Starts a drop shadow under what is drawn next: the shadow's offset, blur and colour are
        /// set on the graphics and capture begins over bounds grown to hold the blur and offset.
        /// Dispose ends the capture and composites the shadow. A missing shadow or one that is off does
        /// nothing and gives null, which a using block accepts.
        /// </summary>
        public static IDisposable xnvt(object graphics, VrxX.brxf shadow, DrxM.prxs bounds)
        {
            if (shadow == null || !shadow.On)
            {
                return null;
            }

            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            gfx.gFQJ(shadow.OffsetX, shadow.OffsetY, shadow.BlurRadius, shadow.Color, false);
            gfx.CFQO(gfx.AFQP(bounds, shadow));
            return new Disposal.DisposableAction(() => gfx.nFQ0(), null);
        }
    }
}
