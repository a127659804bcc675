/*
 * Subclass of mtr.Jtx that sets its indent and the uL0I value to zero and keeps one static
 * instance, with a null check and a getter.
 */
using System.Windows.Forms;

namespace Bdb
{
    public class Bdj : mtr.Jtx
    {
        internal static Bdj SharedInstance;

        /// <summary>
        /// The base gets simpleTree, fixed false and 20.0 values, and no toolbar flag; showToolbar
        /// goes to ite below.
        /// </summary>
        public Bdj(string key, string tag = null, bool showToolbar = true, bool simpleTree = false) : base(key, tag, simpleTree, false, 20.0, false)
        {
            dLvA.DLvO.MTTr();
            ite(showToolbar);
            Indent = 0.0;
            ytC(0.0);
        }

        protected override double uL0I()
        {
            return 0;
        }

        /// <summary>
        /// True while SharedInstance is still null.
        /// </summary>
        internal static bool IsSharedInstanceMissing()
        {
            return SharedInstance == null;
        }

        internal static Bdj GetSharedInstance()
        {
            return SharedInstance;
        }
    }
}
