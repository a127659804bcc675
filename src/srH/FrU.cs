/*
 * Extension methods that convert between the document's RPEventType and the constants' IxEventType
 * in both directions. The six shared kinds (click, mouse over, mouse out, load, key up and raised)
 * map one to one, so converting there and back preserves them. Unmatched values fall back
 * differently: they become Error going toward IxEventType and Other going toward RPEventType.
 */
using Quaratia.Constants;
using Quaratia.Document;

namespace srH
{
    internal static class FrU
    {
        internal static IxEventType a2B(this RPEventType eventType)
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
            // Any RPEventType outside the six shared kinds, such as Other, becomes Error, and
            // converting Error back yields Other rather than the original value.
            return IxEventType.Error;
        }

        internal static RPEventType V2b(this IxEventType eventType)
        {
            switch (eventType)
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
            // Every IxEventType not listed above, including Error, maps to Other.
            return RPEventType.Other;
        }
    }
}
