/*
 * Six comparisons, each positive form followed by its negation: equality, containment and set
 * membership.
 */
namespace Quaratia.DocumentModel.SpecGen
{
    public enum FilterComparitor
    {
        Equals,
        DoesNotEqual,
        Contains,
        DoesNotContain,
        IsOneOf,
        IsNotOneOf
    }
}
