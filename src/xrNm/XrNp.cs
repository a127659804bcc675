/*
 * Holds a P5x.t5b text in a node derived from MryA.pryg. The constructor taking text stores it,
 * while the one taking a Guid leaves it null, and the private setter means only construction sets
 * it.
 */
namespace xrNm
{
    public class XrNp : MryA.pryg
    {
        private P5x.t5b attributedString;

        public XrNp(SzW.rz2 parent, P5x.t5b text) : base(parent)
        {
            Lraj.eraw.uYtZJ6();
            AttributedString = text;
        }

        public XrNp(SzW.rz2 parent, System.Guid id) : base(parent, id)
        {
            Lraj.eraw.uYtZJ6();
        }

        public override string TypeName => fraD.xraI.qESJ(301198);

        internal P5x.t5b AttributedString
        {
            get
            {
                return attributedString;
            }

            private set
            {
                attributedString = value;
            }
        }
    }
}
