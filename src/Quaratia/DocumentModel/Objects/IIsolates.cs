/*
 * A pair of settable flags an implementer exposes for isolating radio groups and selection groups.
 */
namespace Quaratia.DocumentModel.Objects
{
    public interface IIsolates
    {
        bool IsolateRadioGroups { get; set; }
        bool IsolateSelectionGroups { get; set; }
    }
}
