/*
 * Extension methods that map event types between the RPEventType and IxEventType enums, one value
 * at a time.
 */
using Quaratia.Constants;
using Quaratia.Document;

namespace InteractionEditing.Conversion
{
    internal static class EventTypeConversion
    {
        /// <summary>
        /// A value with no case here falls back to IxEventType.Error instead of throwing.
        /// </summary>
        internal static IxEventType ToIxEventType(this RPEventType rPEventType)
        {
            switch (rPEventType)
            {
                case RPEventType.OnClick:
                    return IxEventType.OnClick;
                case RPEventType.OnMouseOut:
                    return IxEventType.OnMouseOut;
                case RPEventType.OnMouseOver:
                    return IxEventType.OnMouseOver;
                case RPEventType.OnLoad:
                    return IxEventType.OnLoad;
                case RPEventType.Error:
                    return IxEventType.Error;
                case RPEventType.OnKeyUp:
                    return IxEventType.OnKeyUp;
                case RPEventType.Raised:
                    return IxEventType.Raised;
            }
            return IxEventType.Error;
        }

        /// <summary>
        /// Any unmatched value, including IxEventType.Error, becomes RPEventType.Other. So
        /// RPEventType.Error converted to IxEventType and back comes out as Other, not Error.
        /// </summary>
        internal static RPEventType ToRPEventType(this IxEventType ixEventType)
        {
            switch (ixEventType)
            {
                case IxEventType.OnClick:
                    return RPEventType.OnClick;
                case IxEventType.OnMouseOver:
                    return RPEventType.OnMouseOver;
                case IxEventType.OnMouseOut:
                    return RPEventType.OnMouseOut;
                case IxEventType.OnKeyUp:
                    return RPEventType.OnKeyUp;
                case IxEventType.OnLoad:
                    return RPEventType.OnLoad;
                case IxEventType.Raised:
                    return RPEventType.Raised;
            }
            return RPEventType.Other;
        }
    }
}
