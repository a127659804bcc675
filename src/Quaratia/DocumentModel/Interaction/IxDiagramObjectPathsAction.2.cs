using System.Linq;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The display texts of the path list: they need the path's display name (build C's
    /// oFZ.C0Jv) and the "this widget" text.
    /// </summary>
    public abstract partial class IxDiagramObjectPathsAction
    {
        // The "this widget" text (the first commit's LocalizableStrings.ThisWidget) is a hidden
        // string whose build C id is not known, so it is left empty; the default text and the
        // skip test below share this stand-in.
        private static readonly string ThisWidgetText = string.Empty;

        /// <summary>The default text displayed in the Diagram Object Paths list if it is empty.</summary>
        public virtual string DefaultDiagramObjectPathsText => ThisWidgetText;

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

                if (str == ThisWidgetText)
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
