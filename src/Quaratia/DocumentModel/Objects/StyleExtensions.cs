using System.Collections.Generic;
using dxd7;
using Quaratia.Constants;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Helpers over build C's styles (XxxR.jxx6) for the readable model files.
    /// </summary>
    public static class StyleExtensions
    {
        /// <summary>
        /// The records that carry a chain of per-view styles over to the default style: for each
        /// setting, the value of the first style that overrides it (the styles' own settings only,
        /// not their base styles'), the most specific style first; settings no style overrides are
        /// left out. Same walk as build C's oJ2 does for its own view styles in CopyViewToAll.
        /// </summary>
        public static IEnumerable<PropertyValue> ResetRecords(this IEnumerable<XxxR.jxx6> styles)
        {
            var flat = new Dictionary<PName, PropertyValue>();
            foreach (XxxR.jxx6 style in styles)
            {
                foreach (PropertyValue prop in style.Props)
                {
                    if (prop.Overridden && !flat.ContainsKey(prop.Name))
                        flat[prop.Name] = prop;
                }
            }
            return flat.Values;
        }
    }
}
