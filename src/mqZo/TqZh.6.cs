using System.Collections;
using Microsoft.FSharp.Core;

namespace mqZo
{
    /// <summary>
    /// The parts of the token union that the other parts call: the shared payload-free tokens and
    /// the payload comparison, hashing and equality (ported from build B's twin, QrPV.XrPK), and
    /// the token tag the parser tables index by.
    /// </summary>
    public abstract partial class TqZh
    {
        public partial class wqST
        {
            /// <summary>Tags 0 to 18 carry nothing, so each has one shared instance.</summary>
            static wqST()
            {
                dLvA.DLvO.MTTr();
                _uniqueEOF = new wqST(0);
                _uniqueLPAREN = new wqST(1);
                _uniqueRPAREN = new wqST(2);
                _uniqueDOT = new wqST(3);
                _uniqueTag4 = new wqST(4);
                _uniqueTag5 = new wqST(5);
                _uniqueTag6 = new wqST(6);
                _uniqueTag7 = new wqST(7);
                _uniqueTag8 = new wqST(8);
                _uniqueTag9 = new wqST(9);
                _uniqueTag10 = new wqST(10);
                _uniqueTag11 = new wqST(11);
                _uniqueTag12 = new wqST(12);
                _uniqueTag13 = new wqST(13);
                _uniqueTag14 = new wqST(14);
                _uniqueTag15 = new wqST(15);
                _uniqueTag16 = new wqST(16);
                _uniqueTag17 = new wqST(17);
                _uniqueTag18 = new wqST(18);
            }

            public partial class IqKS
            {
                internal static IqKS yHC0;
            }
        }

        public sealed partial class zq76
        {
            internal static zq76 OHR3;
        }

        /// <summary>The text of a token of tags 22 to 25.</summary>
        private static string TextOf(wqST token)
        {
            switch (token)
            {
                case wqST.StringCase22 t: return t.text;
                case wqST.StringCase23 t: return t.text;
                case wqST.StringCase24 t: return t.text;
                default: return ((wqST.StringCase25)token).text;
            }
        }

        /// <summary>Tags outside 0 to 25 fold to 0.</summary>
        internal static int sqZ0(wqST token)
        {
            int tag = token.yquM;
            return tag >= 0 && tag <= 25 ? tag : 0;
        }

        /// <summary>Orders the payloads of two tokens of the same tag.</summary>
        internal static int kqZQ(object a, object b, object c)
        {
            return uqZf(LanguagePrimitives.GenericComparer, a, b, c);
        }

        internal static int uqZf(object comparer, object a, object b, object c)
        {
            wqST x = (wqST)a;
            wqST y = (wqST)b;
            switch (x.yquM)
            {
                case 19:
                    return ((wqST.IqKS)x).oqKl.CompareTo(((wqST.IqKS)y).oqKl);
                case 20:
                    {
                        double left = ((wqST.DoubleCase)x).number;
                        double right = ((wqST.DoubleCase)y).number;
                        if (left < right) return -1;
                        if (left > right) return 1;
                        if (left == right) return 0;
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>((IComparer)comparer, left, right);
                    }
                case 21:
                    return ((wqST.IntCase)x).integer.CompareTo(((wqST.IntCase)y).integer);
                case 22:
                case 23:
                case 24:
                case 25:
                    return string.CompareOrdinal(TextOf(x), TextOf(y));
                default:
                    return 0;
            }
        }

        /// <summary>Seeds with the tag and mixes the payload in; payload-free tokens hash to their tag.</summary>
        internal static int uqZv(object comparer, object a, object c)
        {
            wqST x = (wqST)a;
            int tag = x.yquM;
            int field;
            switch (tag)
            {
                case 19: field = ((wqST.IqKS)x).oqKl ? 1 : 0; break;
                case 20: field = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>((IEqualityComparer)comparer, ((wqST.DoubleCase)x).number); break;
                case 21: field = ((wqST.IntCase)x).integer; break;
                case 22:
                case 23:
                case 24:
                case 25: field = TextOf(x)?.GetHashCode() ?? 0; break;
                default: return tag;
            }
            return -1640531527 + (field + ((tag << 6) + (tag >> 2)));
        }

        /// <summary>Payload equality of two tokens of the same tag; NaN is unequal to itself.</summary>
        internal static bool gqZn(object a, object b, object c)
        {
            wqST x = (wqST)a;
            wqST y = (wqST)b;
            switch (x.yquM)
            {
                case 19: return ((wqST.IqKS)x).oqKl == ((wqST.IqKS)y).oqKl;
                case 20: return ((wqST.DoubleCase)x).number == ((wqST.DoubleCase)y).number;
                case 21: return ((wqST.IntCase)x).integer == ((wqST.IntCase)y).integer;
                case 22:
                case 23:
                case 24:
                case 25: return string.Equals(TextOf(x), TextOf(y));
                default: return true;
            }
        }

        /// <summary>As gqZn, except that NaN equals NaN.</summary>
        internal static bool GqZe(object a, object b, object c)
        {
            if (((wqST)a).yquM == 20)
            {
                double left = ((wqST.DoubleCase)a).number;
                double right = ((wqST.DoubleCase)b).number;
                return left == right || (double.IsNaN(left) && double.IsNaN(right));
            }
            return gqZn(a, b, c);
        }
    }
}
