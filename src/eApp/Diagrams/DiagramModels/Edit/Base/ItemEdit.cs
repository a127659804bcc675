/*
 * Base for edits that act on a single EditItem.
 */
namespace eApp.Diagrams.DiagramModels.Edit.Base
{
    public abstract class ItemEdit : Edit
    {
        public abstract EditItem Item { get; }

        protected ItemEdit() : base(true) {}
    }
}
