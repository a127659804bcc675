/*
 * Base effect record: its EffectType and whether it is enabled.
 */
using JetBrains.Annotations;

namespace Quaratia.Axvg.Graphics
{
    [PublicAPI]
    public class Effect
    {

        public EffectType Type { get; set; }

        public bool Enabled { get; set; }
    }
}
