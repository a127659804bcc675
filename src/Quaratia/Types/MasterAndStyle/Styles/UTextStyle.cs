/*
 * Text style whose Text reads through to the object returned by KmKa(null), while assignments to
 * Text are ignored.
 */
namespace Quaratia.Types.MasterAndStyle.Styles
{
	public partial class UTextStyle : yxdN.yxd3
    {
        public UTextStyle(CmB.kmo document)
            : base(document)
        {
        }

        public override string Text
        {
            get { return KmKa(null).Text; }
            set { }
        }

    }
}
