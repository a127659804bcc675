/*
 * Extension helpers that treat any object as yrTO: a scale factor from EFQd, and locations and
 * bounds made absolute by summing Rect locations along the chain of EFsg results.
 */
using DrxM;
using irxv;
using orTC;

namespace Argo.Extensions {
    public static class ControlExtensions {
        /// <summary>
        /// A null control yields 1; otherwise EFQd is divided by 96, so 144 gives 1.5.
        /// </summary>
        public static float Scale(this object control) {
            if (control == null) {
                return 1f;
            }
            return ((yrTO)control).EFQd() / 96f;
        }

        /// <summary>
        /// Recurses through EFsg until it returns null, adding each Rect location, so (10,5) under
        /// (100,50) gives (110,55).
        /// </summary>
        public static srxh AbsoluteLocation(this object element) {
            prxs bounds = ((yrTO)element).Rect;
            srxh location = bounds.Location;
            if (((yrTO)element).EFsg() != null) {
                location = location + AbsoluteLocation(((yrTO)element).EFsg());
            }
            return location;
        }

        /// <summary>
        /// Keeps the element's own size and shifts its Rect by the absolute location of the EFsg
        /// result.
        /// </summary>
        public static prxs AbsoluteBounds(this object element) {
            prxs bounds = ((yrTO)element).Rect;
            if (((yrTO)element).EFsg() != null) {
                bounds = bounds + AbsoluteLocation(((yrTO)element).EFsg());
            }
            return bounds;
        }
    }
}
