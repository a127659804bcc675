/*
 * Internal sort direction: Ascending (0, the default) or Descending (1).
 */
namespace Quaratia.Linq
{
    internal enum Ordering
    {
        Ascending,
        Descending
    }
}
