namespace UtL
{
    /// <summary>
    /// A native data object (clipboard or drag and drop) that I2Z.b24 wraps: data by format name
    /// or by type, whose key is the type's full name (NxZH.yxZd is the base of the Windows one).
    /// </summary>
    public interface Wtj : ttR.INativeWrapper
    {
        object sCnb(string key);
        bool CCnO(string key);
        void GCn3(string key, object value);
        void GCn3(object value);
        object HBbi(System.Type type);
        void UBbK(System.Type type, object value);
        System.Collections.Generic.IEnumerable<string> PCnm();
    }
}
