using JetBrains.Annotations;

namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// A blur effect whose strength is set by Radius.
    /// </summary>
    [PublicAPI]
    public class Blur : Effect
    {

        /// <summary>
        /// Gets or sets the radius of the blur effect.
        /// </summary>
        public double Radius { get; set; }
    }
}
