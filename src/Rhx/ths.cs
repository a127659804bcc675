namespace Rhx
{
    /// <summary>
    /// The text of a text object as it was when the state was taken; Apply writes it back.
    /// </summary>
    public class ths : global::MelsaVanLib.Edits.TargetState<YJv.oJ2>
    {
        private readonly Y2a.I2u text;

        public ths(YJv.oJ2 target) : base(target)
        {
            text = target.AttributedString;
        }

        public override void Apply()
        {
            Target.InvalidateArea();
            Target.AttributedString = text;
            Target.LinksVisible = true;
            Target.k0hw(false, null);
        }
    }
}
