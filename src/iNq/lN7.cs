using System;
using System.Reflection;
using System.Windows;

namespace iNq
{
    public static partial class lN7
    {
        public static readonly fXY.SXF mTbO  = new fXY.SXF(3, 2, 0, 0);

        public static readonly fXY.SXF oTbR  = new fXY.SXF(4, 2, 0, 0);

        public static readonly fXY.SXF MTbx  = new fXY.SXF(4, 2, 0, 566);

        public static readonly fXY.SXF MTba = new fXY.SXF(4, 3, 0, 0);

        public static readonly fXY.SXF jTbi = new fXY.SXF(4, 4, 0, 0);

        public static readonly fXY.SXF ATbg = new fXY.SXF(4, 4, 0, 706);

        public static readonly fXY.SXF bTbP  = new fXY.SXF(4, 5, 0, 0);

        public static readonly fXY.SXF rTbk  = new fXY.SXF(4, 6, 0, 0);

        public static readonly fXY.SXF KTb3  = new fXY.SXF(4, 7, 0, 0);

        public static readonly fXY.SXF WTb1  = new fXY.SXF(4, 8, 0, 0);

        public static readonly fXY.SXF UTbK  = new fXY.SXF(5, 2, 0, 0);

        public static readonly fXY.SXF dTbQ  = new fXY.SXF(5, 5, 0, 0);

        public static readonly fXY.SXF wTbG  = new fXY.SXF(6, 0, 0, 0);

        public static readonly fXY.SXF yTbE  = new fXY.SXF(6, 0, 1, 0);

        public static readonly fXY.SXF STbI  = new fXY.SXF(6, 0, 2, 0);

        public static readonly fXY.SXF GTbl  = new fXY.SXF(6, 0, 3, 0);

        public static readonly fXY.SXF STbZ  = new fXY.SXF(6, 5, 0, 0);

        public static readonly fXY.SXF sTbC  = new fXY.SXF(6, 5, 1, 0);

        public static readonly fXY.SXF UTbb  = new fXY.SXF(6, 5, 2, 0);

        public static readonly fXY.SXF xTbD  = new fXY.SXF(7, 0, 0, 0);

        public static readonly fXY.SXF UTb7  = new fXY.SXF( 7, 0, 1, 0);

        public static readonly fXY.SXF xTbo = new fXY.SXF( 7, 0, 2, 0);

        public static readonly fXY.SXF rTb8 = new fXY.SXF( 7, 0, 3, 0);

        public static readonly fXY.SXF hTbd = new fXY.SXF( 50, 0, 0, 0);

        public static readonly fXY.SXF eTb9 = new fXY.SXF( 8, 0, 0, 0);

        public static readonly fXY.SXF NTbH = new fXY.SXF( 8, 0, 1, 0);

        public static readonly fXY.SXF pTbF = new fXY.SXF( 8, 0, 2, 0);

        public static readonly fXY.SXF LTbV = new fXY.SXF( 8, 0, 3, 0);

        public static readonly fXY.SXF rTbf = new fXY.SXF( 8, 0, 5, 0 );

        public static readonly fXY.SXF LTb2 = new fXY.SXF( 8, 0, 4, 0 );

        public static readonly fXY.SXF KTb5 = new fXY.SXF(8, 0, 0, 3289);

        public static readonly fXY.SXF aTbe = new fXY.SXF(50, 0, 0, 0);

        public static readonly fXY.SXF LTbc = new fXY.SXF(9, 0, 0, 0);

        public static readonly fXY.SXF gTbN = new fXY.SXF(9, 0, 1, 0);

        public static readonly fXY.SXF UTbS = new fXY.SXF( 50, 0, 0, 0 );

        public static readonly fXY.SXF CTbn = new fXY.SXF( 10, 0, 0, 0 );

        public static readonly fXY.SXF tTbU = new fXY.SXF( 10, 0, 1, 0 );

        /// <summary>
        /// Built from this assembly's own version at type load, so it changes with every build
        /// rather than with the file format.
        /// </summary>
        public static readonly fXY.SXF PTbY = pXJ.qXk.vTvo(Assembly.GetExecutingAssembly().GetName().Version);

        public static readonly fXY.SXF sTb6 = new fXY.SXF(0, 0, 3, 0);

        /// <summary>
        /// The year text is derived from today's date together with 2035 and fixed when the class
        /// first loads.
        /// </summary>
        public static readonly String ATbr = global::Shared.Numerics.NumberExtensions.Min(DateTime.Today.Year, 2035).ToString();

        public static readonly Guid fTbp = Guid.Parse("7793535D-5B2D-4151-9651-EFC52537C110");

        /// <summary>
        /// The text starts with the full (10,0,1,0) marker followed by its major and minor parts
        /// and a plus sign.
        /// </summary>
        public static readonly String OTbX = string.Format("{0} {1}.{2}+", lN7.TTb0().ToString(), lN7.TTb0().Major, lN7.TTb0().Minor);

        public static readonly fXY.SXF wTbA = new fXY.SXF(8, 1, 0, 3350);

        /// <summary>
        /// Same form as the text above but for the (8,0,5,0) marker, the one 8.1 versions normalise
        /// to.
        /// </summary>
        public static readonly String sTbj = string.Format("{0} {1}.{2}+", gTbq(), gTbq().Major, gTbq().Minor);

        static lN7()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Only a version with a nonzero fourth part is changed; one whose fourth part is already
        /// zero is returned as is.
        /// </summary>
        public static fXY.SXF HTbT(this Object version)
        {
            // The cast throws if the argument is not an fXY.SXF, and a null argument cannot be
            // unboxed either.
            if (((fXY.SXF)version).Revision == 0)
                return (fXY.SXF)version;

            // The fourth part is dropped, so (4,2,0,566) becomes (4,2,0,0) and matches the plain
            // marker for that release.
            version = new fXY.SXF(((fXY.SXF)version).Major, ((fXY.SXF)version).Minor, ((fXY.SXF)version).Build, 0);

            if (((fXY.SXF)version).Major == 8 && ((fXY.SXF)version).Minor == 1)
                return rTbf;

            return (fXY.SXF)version;
        }

        public static fXY.SXF TTb0()
        {
            return tTbU;
        }

        public static fXY.SXF eTbs()
        {
            return KTb5;
        }

        public static fXY.SXF eTbW() 
        {
            // A new value is built from the four parts so callers get their own copy of the
            // assembly version marker.
            var revisit = PTbY;

            return new fXY.SXF(revisit.Major, revisit.Minor, revisit.Build, revisit.Revision);
        }

        public static fXY.SXF WTbJ()
        {
            return sTb6;
        }

        public static fXY.SXF gTbq()
        {
            return rTbf;
        }

        internal static bool IsStateMissing()
        {
            return dy3n == null;
        }

    }



}
