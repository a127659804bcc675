using bgq0;

namespace bgq0
{
    /// <summary>
    /// Maps each ReadValueOperation to its expression text; every text comes from AIVB.sIVi.UIVh
    /// applied to an ELQe.ULf1 lookup, so no literal output appears here.
    /// </summary>
    public static class Ngqe
    {
        /// <summary>
        /// The result depends only on the operation value and, for Or and And, on alternate;
        /// nothing else is read.
        /// </summary>
        public static string pgqW(this Quaratia.Client.Interaction.ReadValueOperation operation, bool alternate)
        {
            switch (operation)
            {
                case Quaratia.Client.Interaction.ReadValueOperation.Width:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88630));
                case Quaratia.Client.Interaction.ReadValueOperation.Height:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88662));
                case Quaratia.Client.Interaction.ReadValueOperation.Left:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88702));
                case Quaratia.Client.Interaction.ReadValueOperation.Top:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88734));
                case Quaratia.Client.Interaction.ReadValueOperation.ScrollLeft:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88772));
                case Quaratia.Client.Interaction.ReadValueOperation.ScrollTop:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88804));
                case Quaratia.Client.Interaction.ReadValueOperation.Pressed:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88836));
                case Quaratia.Client.Interaction.ReadValueOperation.CurrentX:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88850));
                case Quaratia.Client.Interaction.ReadValueOperation.CurrentY:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88866));
                case Quaratia.Client.Interaction.ReadValueOperation.StartX:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88890));
                case Quaratia.Client.Interaction.ReadValueOperation.StartY:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88912));
                case Quaratia.Client.Interaction.ReadValueOperation.AbsoluteX:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(88960));
                case Quaratia.Client.Interaction.ReadValueOperation.AbsoluteY:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89012));
                case Quaratia.Client.Interaction.ReadValueOperation.MouseX:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89044));
                case Quaratia.Client.Interaction.ReadValueOperation.MouseY:
                    // MouseY uses a lookup number outside the ascending run used by its
                    // neighbours, so reordering these cases by number would not keep X and Y pairs
                    // together.
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35218));
                case Quaratia.Client.Interaction.ReadValueOperation.DragX:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89088));
                case Quaratia.Client.Interaction.ReadValueOperation.DragY:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89104));
                case Quaratia.Client.Interaction.ReadValueOperation.Checked:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89136));
                case Quaratia.Client.Interaction.ReadValueOperation.Selected:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89184));
                case Quaratia.Client.Interaction.ReadValueOperation.FocusedText:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89210));
                case Quaratia.Client.Interaction.ReadValueOperation.LocalValue:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55010));
                case Quaratia.Client.Interaction.ReadValueOperation.Or:
                case Quaratia.Client.Interaction.ReadValueOperation.And:
                    // Or and And share one case, so both yield the same text; alternate only
                    // chooses between the two texts for this shared case and is ignored for every
                    // other operation.
                    if (alternate)
                    {
                        return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89262));
                    }
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89232));
                default:
                    // Operations not listed here yield an empty string rather than throwing, so a
                    // newly added enum member produces no expression until a case is added for it.
                    return "";
            }
        }
    }
}
