/*
 * Contract for making a stream from names and an optional timestamp.
 */
namespace lVK
{
    public interface IStreamCreator
    {
        System.IO.Stream CreateStream(VV5.HVg names, System.Nullable<System.DateTime> timestamp = default);
    }
}
