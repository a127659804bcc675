/*
 * Defines a button built through the base constructor with the micro size and the panel context.
 */
namespace QuaratiaRPHelper.RPComponents.Contexts
{
    public class MicroButton : sWC.MWO
    {
        public MicroButton(string label)
            : base(label, Quaratia.Platform.ControlSize.Micro, true, true, Quaratia.Platform.ControlContext.Panel)
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
