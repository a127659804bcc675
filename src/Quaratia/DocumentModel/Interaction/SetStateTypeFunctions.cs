/*
 * Maps each SetStateType value to a display string by passing a string from lLQ0.ELQe.ULf1 through
 * AIVB.sIVi.UIVh.
 */
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Interaction
{
    public static class SetStateTypeFunctions
    {
        public static string GetString(this SetStateType t)
        {
            switch (t)
            {
                case SetStateType.State: return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(93104));
                case SetStateType.Variable: return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(93084));
                case SetStateType.PanelState: return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89310));
                case SetStateType.Expression: return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(356564));
            }
            // Values the switch does not list give an empty string instead of an exception.
            return "";
        }
    }
}
