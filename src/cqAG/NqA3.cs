/*
 * Keeps five shared instances in static properties. QqAE creates all of them, and the five static
 * getters return them, so every getter yields null until QqAE has run. A second QqAE call replaces
 * each instance with a new one. Constructing an NqA3 touches none of these properties; it only
 * calls dLvA.DLvO.MTTr.
 */
using System.Windows.Forms;

namespace cqAG
{
    public class NqA3
    {
        private static MqM9.mqMs Direct3D { get; set; }
        private static qqA7.RqAk Direct2D { get; set; }
        private static VqLP.NqL6 ThirdPart { get; set; }
        private static global::FontSupport.FontLibrary FourthPart { get; set; }
        private static TqBw.DqBE FifthPart { get; set; }

        public static MqM9.mqMs BqAw()
        {
            return Direct3D;
        }

        public static qqA7.RqAk wqAm()
        {
            return Direct2D;
        }

        public static VqLP.NqL6 kqAQ()
        {
            return ThirdPart;
        }

        public static global::FontSupport.FontLibrary tqAn()
        {
            return FourthPart;
        }

        public static TqBw.DqBE qqAW()
        {
            return FifthPart;
        }

        public static void QqAE()
        {
            Direct3D = new MqM9.mqMs();
            Direct2D = new qqA7.RqAk();
            ThirdPart = new VqLP.NqL6();
            FourthPart = new global::FontSupport.FontLibrary();
            FifthPart = new TqBw.DqBE();
        }

        public NqA3()
        {
            dLvA.DLvO.MTTr();
        }
    } // class NqA3
} // namespace cqAG
