/*
 * Defines a contravariant callback delegate that takes three arguments and returns nothing.
 */
namespace CommonTypes {
    public delegate void TripleCallback<in T1, in T2, in T3>(T1 first, T2 second, T3 third);
}
