/*
 * Two extension methods translate between RPEventType and IxEventType for the six event kinds both
 * enums share; any other value falls to a fallback in each direction.
 */
using Quaratia.Document;
using Quaratia.Constants;

namespace eyf
{
    internal static class iyQ
    {
        internal static IxEventType lyv(this RPEventType eventType)
        {
            switch (eventType)
            {
                case RPEventType.OnClick:
                    return IxEventType.OnClick;
                case RPEventType.OnMouseOut:
                    return IxEventType.OnMouseOut;
                case RPEventType.OnMouseOver:
                    return IxEventType.OnMouseOver;
                case RPEventType.OnLoad:
                    return IxEventType.OnLoad;
                case RPEventType.OnKeyUp:
                    return IxEventType.OnKeyUp;
                case RPEventType.Raised:
                    return IxEventType.Raised;
            }
            // Any RPEventType outside the six cases, RPEventType.Other included, becomes
            // IxEventType.Error.
            return IxEventType.Error;
        }

        internal static RPEventType syn(this IxEventType eventType)
        {
            switch (eventType)
            {
                case IxEventType.OnClick:
                    return RPEventType.OnClick;
                case IxEventType.OnMouseOut:
                    return RPEventType.OnMouseOut;
                case IxEventType.OnMouseOver:
                    return RPEventType.OnMouseOver;
                case IxEventType.OnLoad:
                    return RPEventType.OnLoad;
                case IxEventType.OnKeyUp:
                    return RPEventType.OnKeyUp;
                case IxEventType.Raised:
                    return RPEventType.Raised;
                default:
                    return RPEventType.Other;
            }
        }
    }
}
