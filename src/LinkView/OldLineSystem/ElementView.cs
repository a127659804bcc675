/*
 * Abstract EditorObjectView for tree-node objects, with a constructor that only forwards its
 * object and view to the base.
 */
namespace LinkView.OldLineSystem
{
    public abstract partial class ElementView : EditorObjectView
    {
        protected ElementView(Quaratia.DocumentModel.Objects.TreeNodeObject fiObject, EditorView viewView)
            : base(fiObject, viewView)
        {
        }
    }
}
