using System.Linq;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The display texts of the path list: they need the path's display name (build C's
    /// oFZ.C0Jv) and the "this widget" text, the label C0Jv gives the "this widget" target (q0JQ).
    /// </summary>
    public abstract partial class IxDiagramObjectPathsAction
    {
        /// <summary>The default text displayed in the Diagram Object Paths list if it is empty.</summary>
        public virtual string DefaultDiagramObjectPathsText => hVv.VV2.DT1g(wxDc.FxDB.bJku(80800));

        public string DiagramObjectPathsText
        {
            get { return BuildEnglishDescription(); }
        }

        /// <summary>
        /// Paths whose display name equals the "this widget" text are skipped, so a list holding
        /// only those falls back to the default text rather than returning an empty string.
        /// </summary>
        private string BuildEnglishDescription(string emptySetDescription = null)
        {
            // An empty list returns the caller's text, or the default when none is given.
            if (!DiagramObjectPaths.Any()) return emptySetDescription ?? DefaultDiagramObjectPathsText;

            string result = "";
            foreach (DiagramObjectPath versionedDiagramObjectPath in DiagramObjectPaths)
            {
                string str = versionedDiagramObjectPath.C0Jv();

                if (str == hVv.VV2.DT1g(wxDc.FxDB.bJku(80800)))
                {
                    continue;
                }

                if (result.Length > 0)
                {
                    result += ", ";
                }

                result += str;
            }

            if (result.Length > 0)
            {
                return result;
            }

            return DefaultDiagramObjectPathsText;
        }
    }
}
