namespace Fu0
{
    /// <summary>
    /// Row of a sitemap or masters tree (dax.tas) that stands for a folder rather than a page
    /// (build A: krS6.FrSR, build B: JnC.NamedItemNode, readable twin: SitemapFolderNode). Page
    /// pickers skip such rows when they check the parent of a checked page, since a folder is not
    /// itself a page; it is no xuz.Rum, which stands for a page and reads its package.
    /// </summary>
    public class Yut : Ou9.euE
    {
        /// <summary>
        /// Toggling (a double click) collapses an expanded folder and expands a collapsed one.
        /// </summary>
        public override void OnToggle()
        {
            if (IsExpanded())
            {
                GetController().Collapse(this, true, true);
            }
            else
            {
                GetController().Expand(this, true, true, true);
            }
        }

        /// <summary>
        /// Leaves edit mode before handing the new name to the tree, as a page row does.
        /// </summary>
        public override void CommitEdit(string a)
        {
            SetEditing(false);
            GetController().uCRT(this, a);
        }
    }
}
