/*
 * Declares the handler signature for events that carry a UDM.VDs argument.
 */
namespace RpView.Common
{
    public delegate void SubdivEventHandler(object sender, UDM.VDs e);
}
