namespace FrKM
{
    /// <summary>
    /// Build B's solid brush: one colour.
    /// </summary>
    public class ErKs : PrKP.xrK4
    {
        private readonly XrKJ.WrKo color;

        public ErKs(XrKJ.WrKo color)
        {
            this.color = color;
        }

        public override XrKJ.WrKo Color => color;

        /// <summary>A solid brush paints nothing when its colour has no alpha.</summary>
        public override bool IsTransparent => color.A == 0;

        protected override PrKP.xrK4 mF56(double saturation)
        {
            return new ErKs(color.hnQI(saturation));
        }
    }
}
