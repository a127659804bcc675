/*
 * Gives access to the ControlHost of outer objects and closes them.
 */
namespace Diagrams {
    public interface IOuterObjectOwner
    {
        [System.Runtime.CompilerServices.SpecialName] Quaratia.UI.Controls.ControlHost GetOuterObjectHost();
        void CloseOuterObjects();
    }
}
