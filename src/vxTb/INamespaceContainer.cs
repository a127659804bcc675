using DxT6;

namespace vxTb
{
    /// <summary>
    /// Contract that returns the rxTZ namespace of the object.
    /// </summary>
    public interface INamespaceContainer
    {
        rxTZ GetNamespace();
    }
}
