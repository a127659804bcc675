/*
 * Builds a Kdn.rdV from two values, inferring both type arguments.
 */
namespace Collections.Pairs
{
  public static class Pair
  {
    public static Kdn.rdV<T1, T2> New<T1, T2>(T1 first, T2 second) => new Kdn.rdV<T1, T2>(first, second);
  }
}
