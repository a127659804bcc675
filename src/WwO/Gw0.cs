using System;
using System.Collections.Generic;
using System.Linq;
using Jm8;

namespace WwO
{
    /// <summary>
    /// 扩展一些常用工具方法
    /// </summary>
    public static class Gw0
    {
        /// <summary>
        /// Null counts as default; any other non-null argument must be a Pma or the cast throws.
        /// </summary>
        public static bool IsDefault(this object a)
        {
            if (a is null) return true;
            return ((Pma)a).Default;
        }

        public static bool BinSameId(this object a, object b)
        {
            return a.BinId() == b.BinId();
        }

        /// <summary>
        /// Null maps to Pma.BaseId rather than Guid.Empty, so two nulls compare as the same id in
        /// BinSameId.
        /// </summary>
        public static Guid BinId(this object a)
        {
            if (a is null) return Pma.BaseId;
            return ((Pma)a).Id;
        }

        public static Guid ItemId(this object a)
        {
            if (a is null) return Guid.Empty;
            return ((gmu.Cmq)a).Id;
        }

        public static Pma Find(this IEnumerable<Pma> a, Guid id, bool isA0 = true)
        {
            // With isA0 set, looking up the base view id returns null instead of searching the list.
            if (isA0 && id == Pma.BaseId) return null;
            return a.FirstOrDefault(view => view.Id == id);
        }

        public static Pma Find(this IEnumerable<Pma> a, object name, bool isA0 = true)
        {
            var text = (string)name;
            // With isA0 set, a name that uUy.hTsc accepts returns null before the search; name
            // must be a string or the cast throws.
            if (isA0 && global::MelsaVan.StringExtensions.IsEmpty(text)) return null;
            return a.FirstOrDefault(view => view.Name == text);
        }

        public static bool IsA0(this object a)
        {
            if (a is null) return true;
            return a == (object)Pma.gsXz;
        }
    }
}
