/*
 * Defines a menu item that always sits at the Application location and carries an integer
 * priority, with dW8G as a factory that fills in text, command and priority on a new item.
 */
using Quaratia.Platform.Component.Menus;
using mxTP;

namespace PxT3
{
    public class AxTV : VxTl
    {
        private int priority;
        private readonly MenuItemLocation location;

        public AxTV()
            : base(null, null, null)
        {
            VxDz.txDm.oWct5B();
            location = MenuItemLocation.Application;
        }

        public int kW8E()
        {
            return priority;
        }

        public void nW8I(int value)
        {
            priority = value;
        }

        public MenuItemLocation Location
        {
            get
            {
                return location;
            }
        }

        public static AxTV dW8G(
            object text, object command, int priority = 0)
        {
            // The casts throw InvalidCastException unless text is a string or null and command is
            // an fxTB or null.
            AxTV item = new AxTV();
            item.Text = (string)text;
            item.VWoV((jxTc.fxTB)command);
            item.nW8I(priority);
            return item;
        }
    }
}
