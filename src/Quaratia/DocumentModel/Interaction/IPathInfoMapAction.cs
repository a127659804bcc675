namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// An action that keeps one info per widget path: the texts and the data set that the
    /// action editors (YG1.kGg) show for the path of a tree node.
    /// </summary>
    public interface IPathInfoMapAction
    {
        /// <summary>The info text of the path's entry, shown as the action run of the node.</summary>
        string GetInfoText(CF6.oFZ path);

        /// <summary>The node's display text, as the action changes it for this path.</summary>
        string ModifyDisplayText(CF6.oFZ path, string text);

        /// <summary>The data set of the widget at this path, or null.</summary>
        UJo.BJY GetTargetDataSet(CF6.oFZ path);
    }
}
