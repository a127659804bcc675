/*
 * Editor whose state for each object is an I9l built over that object cast to yFn.SFf.
 */
namespace IEx
{
    public partial class LEs : Ccf.FcO
    {
        public LEs(pxsC.gxsT obj) : base(obj)
        {
        }

        public override bool vCYT()
        {
            return ((I9l)lvtH).yvJr((yFn.SFf)Wvt9);
        }

        public override OcY.acF GetState(pxsC.gxsT obj)
        {
            return new I9l((yFn.SFf)obj);
        }
    }
}
