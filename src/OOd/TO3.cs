/*
 * Hides a shared static message control through an event-handler-shaped method, doing nothing
 * while no control is set.
 */
using nWe;

namespace OOd
{
    public class TO3
    {
        private static TWr globalMsg;
        private static string globalMsgText;

        private static void HideGlobalMessage(object sender, object e)
        {
            if (globalMsg != null)
            {
                globalMsg.Visible = false;
            }
        }
    }
}
