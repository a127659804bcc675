/*
 * Declares one accessor-style method that returns a DgjC.FgjD object.
 */
namespace AppServices {
    public interface IDataSourceProvider
    {
        [System.Runtime.CompilerServices.SpecialName] DgjC.FgjD GetDataSource();
    }
}
