/*
 * Null-tolerant extension helpers for views and view sets. A null view counts as default and maps
 * to the id bOeu, while a null set maps to Guid.Empty. Lookups by id or name return null for an
 * empty key when skipEmpty is set. Arguments typed object are cast, so an object of another type
 * throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace cOvH {
	public static class nOv9 {
        public static bool fOvT(this object view) {
            return view == null || ((COnD.eOn7)view).Default;
        }

        public static Guid jOvj(this object view) {
            return view == null ? COnD.eOn7.bOeu : ((COnD.eOn7)view).Id;
        }

        public static Guid eOvb(this object item) {
            return item == null ? Guid.Empty : ((iOnT.AdaptiveViewSet)item).Id;
        }

        public static COnD.eOn7 aOvi(this IEnumerable<COnD.eOn7> views, Guid id, bool skipEmpty = true) {
            return skipEmpty && id == COnD.eOn7.bOeu ? null : views.FirstOrDefault((COnD.eOn7 view) => view.Id == id);
        }

        public static COnD.eOn7 iOvB(this IEnumerable<COnD.eOn7> views, object name, bool skipEmpty = true) {
            return skipEmpty && EVXj.StringExtensions.IsNullOrEmpty((string)name) ? null : views.FirstOrDefault((COnD.eOn7 view) => view.Name == (string)name);
        }

        /// <summary>
        /// Compares ids through jOvj, so two nulls match, and a null matches a view whose Id is
        /// bOeu.
        /// </summary>
        public static bool YOvY(this object view, object other) {
            return view.jOvj() == other.jOvj();
        }

        public static bool pOv3(this object view) {
            // view is typed object, so this is a reference comparison with fOen.
            return view == null || view == COnD.eOn7.fOen;
        }
    }
}
