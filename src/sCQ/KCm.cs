/*
 * Extension methods that tag controls with a boolean marker, kept as a platform control property
 * whose default is false.
 */
namespace sCQ
{
    public static class KCm
    {
        public static readonly QwD.Pair<bool> MarkerProperty;

        static KCm()
        {
            Lraj.eraw.uYtZJ6();
            MarkerProperty = new QwD.Pair<bool>(fraD.xraI.qESJ(392890), false);
        }

        public static bool HasMarker(this object target)
        {
            // Any tCM counts as marked, even when the property was never set on it.
            if (target is GCp.tCM)
            {
                return true;
            }
            return Quaratia.Platform.Controls.ControlExtensions.GetProperty<bool>(target, MarkerProperty);
        }

        public static T WithMarker<T>(this T control) where T : Qw3.kwG
        {
            Quaratia.Platform.Controls.ControlExtensions.SetProperty<bool>((object)control, MarkerProperty, true);
            // Marking also calls bYLx(false) on the control. The same instance is returned, so the
            // call can be chained.
            control.bYLx(false);
            return control;
        }
    }
}
