/*
 * Holds RMfD values for the partial class VMnk. Static ones are read through public static getter
 * methods and written through paired private static setters that take an object and cast it.
 * Instance ones are properties with private setters that store the value inside a do-while loop,
 * so each assignment runs at least once and repeats until a check on OHMG or yHM3 lets it finish.
 */
using HMfC;
using OMn7;

namespace OMn7
{
    public partial class VMnk
    {
        public static RMfD RMur()
        {
            return NM7u;
        }

        /// <summary>
        /// The (RMfD) cast stores a null argument as null, but an object of another type throws
        /// InvalidCastException before NM7u changes; every static setter below follows this rule.
        /// </summary>
        private static void cMug(object a)
        {
            NM7u = (RMfD)a;
        }

        public static RMfD cMuN()
        {
            return FM7K;
        }

        private static void TMuc(object a)
        {
            FM7K = (RMfD)a;
        }

        public static RMfD FMuV()
        {
            return UM7l;
        }

        private static void FMuI(object a)
        {
            UM7l = (RMfD)a;
        }

        public static RMfD pMuy()
        {
            return QM7a;
        }

        private static void nMu1(object a)
        {
            QM7a = (RMfD)a;
        }

        public static RMfD BMuU()
        {
            return yM7k;
        }

        private static void RMuO(object a)
        {
            yM7k = (RMfD)a;
        }

        public static RMfD MMuA()
        {
            return HM77;
        }

        private static void sMuM(object a)
        {
            HM77 = (RMfD)a;
        }

        public static RMfD YMuq()
        {
            return pM7D;
        }

        private static void GMuL(object a)
        {
            pM7D = (RMfD)a;
        }

        public static RMfD DMuF()
        {
            return LM7C;
        }

        private static void UMus(object a)
        {
            LM7C = (RMfD)a;
        }

        public RMfD CreateGuides
        {
            get
            {
                return jM7R;
            }
            // Because the body runs before the condition, jM7R already holds value when OHMG is
            // first called; the assignment repeats while OHMG returns non-null, and the setter
            // returns only once it yields null.
            private set
            {
                do
                {
                    jM7R = value;
                }
                while (OHMG() != null);
            }
        }

        public RMfD DeleteAllGuides
        {
            get
            {
                return iM76;
            }
            // This loop exits on the opposite kind of test: it repeats while yHM3 returns false
            // and ends the first time yHM3 returns true.
            private set
            {
                do
                {
                    iM76 = value;
                }
                while (!yHM3());
            }
        }

        public RMfD GuideSettings
        {
            get
            {
                return dM7P;
            }
            private set
            {
                do
                {
                    dM7P = value;
                }
                while (OHMG() != null);
            }
        }

        /// <summary>
        /// SM75 follows the same static getter and cast-on-set pattern as the pairs above.
        /// </summary>
        public static RMfD cMuB()
        {
            return SM75;
        }

        private static void cMuY(object a)
        {
            SM75 = (RMfD)a;
        }

        public RMfD ObjectSnapSettings
        {
            get
            {
                return IM74;
            }
            // Like DeleteAllGuides, this setter finishes only once yHM3 returns true.
            private set
            {
                do
                {
                    IM74 = value;
                }
                while (!yHM3());
            }
        }

        public RMfD AddStateInOutline
        {
            get
            {
                return BM78;
            }
            private set
            {
                do
                {
                    BM78 = value;
                }
                while (OHMG() != null);
            }
        }

        public RMfD DeleteFavoriteFill
        {
            get
            {
                return yM7J;
            }
            // Like CreateGuides, GuideSettings and AddStateInOutline, this setter finishes only
            // once OHMG returns null.
            private set
            {
                do
                {
                    yM7J = value;
                }
                while (OHMG() != null);
            }
        }
    }
}
