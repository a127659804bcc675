using System;
using System.Collections.Generic;
using System.Linq;

namespace FjO
{
    /// <summary>
    /// Id and lookup helpers for adaptive views and view sets (build A's twin is cOvH.nOv9).
    /// </summary>
    public static class fj7
    {
        /// <summary>Null counts as the default view.</summary>
        public static bool iYB3(this dln.ulx view)
        {
            return view == null || view.Default;
        }

        /// <summary>Null maps to the default view id, so a null view and the default view compare equal.</summary>
        public static Guid dYBF(this dln.ulx view)
        {
            return view == null ? dln.ulx.JYNA : view.Id;
        }

        public static Guid hYBS(this olb.ElV viewSet)
        {
            return viewSet == null ? Guid.Empty : viewSet.Id;
        }

        /// <summary>With skipDefault set, the default view id returns null without searching.</summary>
        public static dln.ulx MYB5(this IEnumerable<dln.ulx> views, Guid id, bool skipDefault = true)
        {
            return skipDefault && id == dln.ulx.JYNA ? null : views.FirstOrDefault(view => view.Id == id);
        }

        /// <summary>With skipEmpty set, an empty name returns null without searching.</summary>
        public static dln.ulx OYBy(this IEnumerable<dln.ulx> views, string name, bool skipEmpty = true)
        {
            return skipEmpty && string.IsNullOrEmpty(name) ? null : views.FirstOrDefault(view => view.Name == name);
        }
    }
}
