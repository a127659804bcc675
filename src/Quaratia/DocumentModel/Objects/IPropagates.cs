/*
 * A single settable Propagate flag that implementing types expose.
 */
namespace Quaratia.DocumentModel.Objects
{
    public interface IPropagates
    {
        bool Propagate { get; set; }
    }
}
