/*
 * Copies style properties from one jxx6 to another, skipping locked properties and preferring
 * override values over the source's.
 */
namespace bBg
{
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Wgh;
    using XxxR;

    public class PropertyTransfer
    {
        private readonly Dictionary<PName, object> lockedProperties;
        private Dictionary<PName, object> overriddenProperties;
        private readonly string name;
        private Fills.Fill firstState;
        private Fills.Fill secondState;
        private Fills.Fill thirdState;
        private readonly nxHc.DxHB firstEntry;
        private readonly nxHc.DxHB secondEntry;
        private readonly nxHc.DxHB thirdEntry;
        private readonly nxHc.DxHB fourthEntry;
        private readonly StyleMigration.StyleMigrator settings;

        /// <summary>
        /// Returns without writing when the property is locked. Otherwise it writes the result of
        /// zgc.jT4N for the property from overriddenProperties, and falls back to
        /// source[property].xCyo() only when that result is null.
        /// </summary>
        private void CopyProperty(PName property, jxx6 target, jxx6 source)
        {
            if (lockedProperties.ContainsKey(property))
            {
                return;
            }
            target.JmWf(property, zgc.jT4N(overriddenProperties, property, null) ?? source[property].xCyo(), false);
        }
    }
}
