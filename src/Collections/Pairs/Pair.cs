/*
 * Builds a ValuePair from two values with inferred type arguments.
 */
namespace Collections.Pairs
{
  public static class Pair
  {
    public static ValueTypes.ValuePair<T1, T2> New<T1, T2>(T1 first, T2 second) => new ValueTypes.ValuePair<T1, T2>(first, second);
  }
}
