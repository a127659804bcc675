namespace Yrum
{
    public class trud : orZX.OutlineTreeControl
    {
    }
}
