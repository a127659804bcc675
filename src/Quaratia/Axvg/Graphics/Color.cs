namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    ///     RGBA color type.
    /// </summary>
    public struct Color
    {
        /// <summary>
        ///     Gets or sets a value which represents the red component.
        /// </summary>
        public double R { readonly get; set; }

        /// <summary>
        ///     Gets or sets a value which represents the green component.
        /// </summary>
        public double G { readonly get; set; }

        /// <summary>
        ///     Gets or sets a value which represents the blue component.
        /// </summary>
        public double B { readonly get; set; }

        /// <summary>
        ///     Gets or sets a value which represents the alpha component.
        /// </summary>
        public double A { readonly get; set; }
    }
}
