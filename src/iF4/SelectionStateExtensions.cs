/*
 * Compares two values as oFZ through q0Jy; two nulls count as equal.
 */
namespace iF4
{
  using CF6;
  using fFj;

  public static class SelectionStateExtensions
  {
    public static bool IsEquivalentTo(this object first, object second)
    {
      if (first == null)
      {
        return second == null;
      }

      return ((oFZ)first).q0Jy((oFZ)second);
    }
  }
}
