/*
 * Builds a button on the yUdP base with its caption near-aligned horizontally and centered
 * vertically, then takes its font from B12G.C123; a static field holds a shared instance.
 */
using System.Drawing;
using System.Windows.Forms;

using Quaratia.Platform;

using Quaratia;
using nUd5;

namespace FUmZ
{
    public sealed class PlainButton : yUdP
    {
        internal static PlainButton instance;
        public PlainButton(string text = "") : 
            base(text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
        {
            B12G.C123.v128().qUB7().q9KI();
            Font = B12G.C123.v128().wUYA();
        }

        /// <summary>
        /// True while instance is null, in which case GetInstance returns null.
        /// </summary>
        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }

        internal static PlainButton GetInstance()
        {
            return instance;
        }
    }
}
