/*
 * Declares a get/set pair for a KABK.fABu identity, the type ITextBox and IWindowlessHost also
 * use.
 */
namespace Diagrams {
    public interface IIdentifiable
    {
        [System.Runtime.CompilerServices.SpecialName] KABK.fABu GetIdentity();
        [System.Runtime.CompilerServices.SpecialName] void SetIdentity(KABK.fABu value);
    }
}
