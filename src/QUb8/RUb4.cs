/*
 * Keeps one static popup shared by all instances; HideWindow hides it only when it is set.
 */
namespace QUb8
{
    public class RUb4
    {
        private static JU8a.Popup _window;
        private static string _title;

        private static void HideWindow(object sender, object e)
        {
            if (_window != null)
                _window.Visible = false;
        }

        public RUb4()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
