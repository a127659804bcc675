namespace WaZ
{
    // The outline node of a layer; its children are the layer's objects.
    public class aa4 : kaa.Pau
    {
    }
}
