namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// Type of a scalar value stored in a persisted property.
    /// </summary>
    public enum ScalarType
    {
        String,
        Boolean,
        Integer,
        Long,
        Single,
        Double,
        Guid
    }
}
