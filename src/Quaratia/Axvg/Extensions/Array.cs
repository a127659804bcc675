namespace Quaratia.Axvg.Extensions
{
    /// <summary>
    /// This internal class shares its name with System.Array, so code in this namespace resolves
    /// Array to this type.
    /// </summary>
    internal class Array
    {
        /// <summary>
        /// Returns a shared empty array.
        /// </summary>
        public static T[] Empty<T>()
        {
            // Every call for the same T returns the same instance.
            return EmptyArray<T>.Instance;
        }
    }
}
