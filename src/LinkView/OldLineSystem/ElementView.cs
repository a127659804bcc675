namespace LinkView.OldLineSystem
{
    public abstract partial class ElementView : EditorObjectView
    {
    }
}
