using System.Collections;
using System.Diagnostics;
using FSharp.Text.Lexing;

namespace rrsS
{
    public abstract partial class Ursn
    {
        public abstract partial class brsg
        {
            /// <summary>
            /// Structural equality: same case and equal fields, as the structural comparison sees
            /// them. Null is never equal.
            /// </summary>
            public bool Equals(Ursn.brsg obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return this.QIVS == obj.QIVS && Ursn.cIah(this, obj, null) == 0;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Ursn.brsg other && this.Equals(other);
            }

            /// <summary>
            /// As CompareTo(brsg): null orders first, different cases by tag, the same case field
            /// by field.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                return this.CompareTo((Ursn.brsg)obj);
            }

            public partial class brsk
            {
                [DebuggerNonUserCode]
                internal brsk(string item1, Position item2) : base(0)
                {
                    this.qIVA = item1;
                    this.lIV6 = item2;
                }
            }

            public partial class ursm
            {
                [DebuggerNonUserCode]
                internal ursm(Ursn.brsg item) : base(10)
                {
                    this.OIDq = item;
                }
            }

            public partial class irsa
            {
                [DebuggerNonUserCode]
                internal irsa(Ursn.brsg item1, Ursn.brsg item2) : base(15)
                {
                    this.GIDM = item1;
                    this.DIDa = item2;
                }
            }

            public partial class ers8
            {
                [DebuggerNonUserCode]
                internal ers8(Ursn.brsg item1, Ursn.brsg item2) : base(16)
                {
                    this.NIDB = item1;
                    this.FIDb = item2;
                }
            }

            public partial class Orso
            {
                [DebuggerNonUserCode]
                internal Orso(Ursn.brsg item1, Ursn.brsg item2) : base(17)
                {
                    this.iIpr = item1;
                    this.YIpj = item2;
                }
            }
        }
    }
}
