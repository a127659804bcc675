using System.Collections.Generic;
using System.Linq;

namespace Gryj
{
    /// <summary>The part of sryw that needs the combo box item type Uryc.xryt.</summary>
    public static partial class sryw
    {
        /// <summary>The first item whose style has the id, or null.</summary>
        public static Uryc.xryt<T> bnYq<T>(IEnumerable<Uryc.xryt<T>> items, System.Guid id) where T : Vrr4.GroupElement
        {
            return items.FirstOrDefault(item => item.Style.Id == id);
        }
    }
}
