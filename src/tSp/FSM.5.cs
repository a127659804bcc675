/*
 * Nested FZ7 wraps a transition through its fZ5 base and changes only how client parameters are
 * built, turning on MaskImageMaps after the base wF82 creates them.
 */
namespace tSp
{
    public partial class FSM : eVe.AVr
    {
        #region FZ7
        public class FZ7 : fZ5
        {
            public FZ7(FRF.sR1 conceptTransition) : base(conceptTransition)
            {
                Lraj.eraw.uYtZJ6();
            }

            protected override p9P.e94 wF82(lrbk.FrbA source)
            {
                var clientParameters = base.wF82(source);
                clientParameters.MaskImageMaps = true;
                return clientParameters;
            }
        }
        #endregion
    }
}
