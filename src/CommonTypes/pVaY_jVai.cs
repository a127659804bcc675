/*
 * Defines a contravariant predicate delegate that returns a bool for an object of type T.
 */
namespace CommonTypes {
    public delegate bool Filter<in T>(T obj);
}
