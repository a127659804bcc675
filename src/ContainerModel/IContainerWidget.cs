namespace ContainerModel
{
    /// <summary>
    /// A diagram object that holds other objects; Containers.ContainerWidget implements it. Its
    /// readers call no member through this interface yet.
    /// </summary>
    public interface IContainerWidget
    {
    }
}
