/*
 * Defines a checkbox that only stores a checked flag and paints itself with a single call on
 * B7o.O78.cq50(). That call receives the inverse of IsChecked and the yYLP() result.
 */
namespace QuaratiaRPHelper.RPComponents.Views
{
    public class Checkbox : sWC.MWO
    {
        private bool isChecked;

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // The setter only stores the value; the new state appears at the next paint.
                isChecked = value;
            }
        }

        public override void OnPaint(N7s.v7P arg)
        {
            B7o.O78.cq50().Hqai(arg.OqSN(), CYQ8(), !IsChecked, yYLP());
        }
    }
}
