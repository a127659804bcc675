/*
 * Defines a dialog heading that shows the given text centred and marked as a link, with its height
 * taken from hOX.TOf.Current.tqHZ().
 */
namespace QuaratiaRPHelper.RPComponents.Contexts
{
    public class DialogHeading : sWC.MWO
    {
        public DialogHeading(string heading)
        {
            Lraj.eraw.uYtZJ6();
            Link = true;
            Text = heading;
            bYLx(true);
            pYkr(Quaratia.Platform.AxStringAlignment.Center);
            double lineHeight = hOX.TOf.Current.tqHZ();
            double num = lineHeight;
            uYL4(lineHeight);
            Height = num;
        }
    }
}
