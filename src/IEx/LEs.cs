namespace IEx
{
    public partial class LEs : global::MelsaVanLib.Edits.StateEditBase
    {
        public LEs(pxsC.gxsT obj) : base(obj)
        {
        }

        public override bool vCYT()
        {
            // Compares the saved I9l state with the current object; OriginalState has to be the state
            // created by GetState.
            return ((I9l)OriginalState).yvJr((yFn.SFf)Target);
        }

        public override OcY.acF GetState(pxsC.gxsT obj)
        {
            return new I9l((yFn.SFf)obj);
        }
    }
}
