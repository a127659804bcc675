/*
 * Maps each TreeTextRunStyle to one of three shared text styles. Action and Case each get their
 * own style, and any other value falls back to DefaultStyle.
 */
namespace uVm
{
    using Quaratia.Client.WindowlessControls;

    public static class TreeTextRunStyleExtensions
    {
        public static readonly frrZ.JrrB ActionStyle;
        public static readonly frrZ.JrrB CaseStyle;
        public static readonly frrZ.JrrB DefaultStyle;

        public static frrZ.JrrB ToTextStyle(this TreeTextRunStyle style)
        {
            if (style == TreeTextRunStyle.Action)
            {
                return TreeTextRunStyleExtensions.ActionStyle;
            }
            if (style == TreeTextRunStyle.Case)
            {
                return TreeTextRunStyleExtensions.CaseStyle;
            }
            return TreeTextRunStyleExtensions.DefaultStyle;
        }
    }
}
