/*
 * Contract for a tree of items: cut, delete, find and replace commands taking a Ppf.opO, page
 * focus, refresh, new folders and subitems, and mapping nodes to locations for scrolling.
 */
namespace mZd
{
    public interface INodeTree
    {
        void CutItem(Ppf.opO reason);
        void DeleteItem(Ppf.opO reason);
        void Find(Ppf.opO reason, Quaratia.Platform.FindReplaceMode mode);
        void FindReplace(Ppf.opO reason);
        void FocusCollapsePage(Ppf.opO reason = null);
        bool FocusSelectedPage();
        void FullRefresh(string selection = "");
        void NewFolder();
        Quaratia.Platform.AxDialogResult NewSubitem(object item);
        void ScrollToSelection(h49.O4E node, global::Geometry.Vector2D offset);
        global::Geometry.Vector2D GetNodeLocation(h49.O4E node);
    }
}
