/*
 * Defines a menu that holds child menu items, starts enabled at the Application location, and
 * keeps three further flags, two integers and an optional button command. Its constructor takes
 * ready-made items, while MW8D and HW87 first build the children from command objects through
 * base-class helpers. The constructor turns on enabled, optionB and optionC, leaving optionA false
 * and both numbers zero until they are set.
 */
using System.Linq;

namespace nxTk
{
    public sealed class KxTN : mxTP.VxTl
    {
        private bool enabled;
        private Quaratia.Platform.Component.Menus.MenuItemLocation location;
        private bool optionA;
        private bool optionB;
        private bool optionC;
        private int numberA;
        private int numberB;
        private uxTo.NxTY button;

        public KxTN(string 
                text, mxTP.VxTl[] 
                    items = null)
            : base(
                null, null, null)
        {
            VxDz.txDm.oWct5B();
            Text = 
                text;
            // A null items array leaves the menu with no children, because aWoN is skipped.
            if (items != null)
            {
                aWoN(
                    items);
            }
            wW85(
                true);
            qW88(
                true);
            kW8N(
                true);
            Location = 
                Quaratia.Platform.Component.Menus.MenuItemLocation.Application;
        }

        public bool tW8o()
        {
            return enabled;
        }

        public void qW88(bool value)
        {
            enabled = value;
        }

        public Quaratia.Platform.Component.Menus.MenuItemLocation Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public bool KW8F()
        {
            return optionA;
        }

        public void NW8V(bool value)
        {
            optionA = value;
        }

        public bool QW8f()
        {
            return optionB;
        }

        public void wW85(bool value)
        {
            optionB = value;
        }

        public bool yW8c()
        {
            return optionC;
        }

        public void kW8N(bool value)
        {
            optionC = value;
        }

        public int GW8n()
        {
            return numberA;
        }

        public void KW8U(int value)
        {
            numberA = value;
        }

        public int vW86()
        {
            return numberB;
        }

        public void AW8r(int value)
        {
            numberB = value;
        }

        public static KxTN MW8D(object 
                text, object 
                items, System.Collections.Generic.Dictionary<string, jxTc.fxTB> 
                    commands, object 
                    first, object 
                    second, ox7b.IImage[] 
                    images = null)
        {
            // text must be a string or null, or the cast throws; the other arguments pass
            // unchanged to HWoG, which produces the child array.
            return new KxTN(
                (string)text , mxTP.VxTl.HWoG(items, commands, first, second, images));
        }

        public static KxTN HW87(object 
                text, System.Collections.Generic.List<jxTc.fxTB> 
                    commands, int
                    numberA = 0, int
                    numberB = 0)
        {
            // wWoQ yields a sequence that ToArray turns into an array for the constructor; the
            // numbers are set afterwards because the constructor has no parameters for them, so
            // numberA 2 with numberB 0 gives a menu whose GW8n returns 2.
            KxTN menu = new KxTN(
                (string)text , mxTP.VxTl.wWoQ(commands).ToArray());
            menu.KW8U(
                numberA);
            menu.AW8r(
                numberB);
            return menu;
        }

        /// <summary>
        /// The button is only stored here; it stays null until eW8A sets it.
        /// </summary>
        public uxTo.NxTY hW8X()
        {
            return button;
        }

        public void eW8A(uxTo.NxTY value)
        {
            button = value;
        }
    }
}
