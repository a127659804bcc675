/*
 * Regenerates a help file by rebuilding one section for each document found in a fixed folder
 * below the storage location. For each document, the text between its start and end markers is
 * cleared, or both markers are inserted after an anchor when absent. The document is then opened
 * and its sitemap tree is walked by AppendNodeHelp to produce entries for folders, pages,
 * non-empty translation strings and library names. The builder and the string copy of the help
 * text are kept in step so that offsets found in the copy stay valid for edits on the builder.
 */
using System;
using System.IO;
using System.Text;
using Ppf;
using hdw;
using iFk;
using CF1;
using AppRuntime;
using yFn;
using DiagramObject = YJv.oJ2;

namespace P8D
{
    public class P8e
    {
        private readonly Xdn app;

        public P8e(opO host)
        {
            app = (Xdn)host;
        }

        public void ztNx()
        {
            var folder = AppHost.Storage.bCY4();
            // Cuts the path at the last occurrence of this segment, which is then re-added as the
            // first segment of the search path.
            folder = folder.Remove(folder.LastIndexOf(wxDc.FxDB.bJku(76528), StringComparison.Ordinal));
            var masterFiles = Directory.GetFiles(
                Path.Combine(folder, wxDc.FxDB.bJku(76528), wxDc.FxDB.bJku(3770), wxDc.FxDB.bJku(76546),
                    wxDc.FxDB.bJku(76560), wxDc.FxDB.bJku(4154)), wxDc.FxDB.bJku(24098), SearchOption.TopDirectoryOnly);
            if (Wgh.zgc.prs(masterFiles))
            {
                return;
            }

            var helpFile = Path.Combine(folder, wxDc.FxDB.bJku(76594), wxDc.FxDB.bJku(76606), wxDc.FxDB.bJku(76636));
            var masterFileContent = File.ReadAllText(helpFile);
            var sb = new StringBuilder(masterFileContent);
            // Offset of the anchor after which sections for new pages go; found once, in the text
            // as first read.
            var startIndex = masterFileContent.IndexOf(wxDc.FxDB.bJku(76672), StringComparison.Ordinal);

            for (int i = 0; i < masterFiles.Length; i++)
            {
                string file = masterFiles[i];
                // The page name is the file name with one fixed substring removed; it fills both
                // marker formats below.
                var page = Path.GetFileName(file).Replace(wxDc.FxDB.bJku(10384), "");
                var pattern = string.Format(wxDc.FxDB.bJku(76798), page);
                var end = string.Format(wxDc.FxDB.bJku(76944), page);

                var index = masterFileContent.IndexOf(pattern, StringComparison.Ordinal);
                if (index == -1)
                {
                    // New page: pattern and end marker are inserted back to back right after the
                    // anchor, so content inserted later at index + pattern.Length lands between
                    // them.
                    index = startIndex + wxDc.FxDB.bJku(76672).Length;
                    sb.Insert(index, pattern);
                    sb.Insert(index + pattern.Length, end);
                }
                else
                {
                    // Existing page: everything from the end of the pattern up to the first
                    // occurrence of the end marker is removed, leaving the markers adjacent for
                    // the fresh content.
                    var startMissingIndex = index + pattern.Length;
                    sb.Remove(startMissingIndex, masterFileContent.IndexOf(end, StringComparison.Ordinal) - startMissingIndex);
                }

                // get help content of page
                var helpFileContent = new StringBuilder(wxDc.FxDB.bJku(77086) + string.Format(wxDc.FxDB.bJku(77106), page));
                app.OpenDocument(file, false);
                if (app.rCA5().Sitemap.Tree.GetChildrenCount() > 0)
                {
                    AppendNodeHelp(app.rCA5().Sitemap.Tree.Children[0], helpFileContent);
                }

                helpFileContent.AppendFormat(wxDc.FxDB.bJku(77194), wxDc.FxDB.bJku(77220));
                // Same offset for both branches, because the markers now sit directly next to each
                // other.
                sb.Insert(index + pattern.Length, helpFileContent.ToString());
                // Resyncing the string copy keeps the next document's IndexOf offsets aligned with
                // the builder.
                masterFileContent = sb.ToString();
            }

            File.WriteAllText(helpFile, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Pre-order walk: emits the node, then recurses into its first child, then into its next
        /// sibling, so one call on a first child covers that child, all its siblings and every
        /// descendant.
        /// </summary>
        private void AppendNodeHelp(TreeMapNode node, StringBuilder helpFileContent)
        {
            var item = app.rCA5().Sitemap.J01S(node);
            if (item is MF5 sitemapFolder)
            {
                var folderName = sitemapFolder.Name;
                helpFileContent.AppendFormat(wxDc.FxDB.bJku(77232), wxDc.FxDB.bJku(77220), folderName);
                helpFileContent.AppendFormat(wxDc.FxDB.bJku(77272), wxDc.FxDB.bJku(77220), folderName);
            }
            else
            {
                var view = app.rCA5().Wm04((Guid)item);
                var pageName = view.rmhH();
                helpFileContent.AppendFormat(wxDc.FxDB.bJku(77232), wxDc.FxDB.bJku(77220), pageName);
                helpFileContent.AppendFormat(wxDc.FxDB.bJku(77272), wxDc.FxDB.bJku(77220), pageName);

                // Translation strings are added only when the package lookup yields an SFf.
                if (app.PCAU().a0d8(view.PackageId, view.gmh8()) is SFf package)
                {
                    foreach (var text in Wgh.zgc.ATqM<DiagramObject, string>(package.Diagram.DiagramObjects,
                                 diagramObject => diagramObject.GetTranslationStrings(), false))
                    {
                        if (!global::MelsaVan.StringExtensions.IsEmpty(text))
                        {
                            helpFileContent.AppendFormat(wxDc.FxDB.bJku(77272), wxDc.FxDB.bJku(77220), text);
                        }
                    }
                }

                var libraryName = dFt.oFv.p0xP(app.PCAU(), view.PackageId);
                if (global::MelsaVan.StringExtensions.IsNotEmpty(libraryName))
                {
                    helpFileContent.AppendFormat(wxDc.FxDB.bJku(77272), wxDc.FxDB.bJku(77220), global::MelsaVan.StringExtensions.Escape(libraryName));
                }
            }

            if (node.GetChildrenCount() > 0)
            {
                AppendNodeHelp(node.Children[0], helpFileContent);
            }

            // Sibling step: a node at IndexInParent 1 under a parent with 3 children recurses into
            // child 2; the last child stops here.
            if (node.ParentNode.GetChildrenCount() > node.IndexInParent + 1)
            {
                AppendNodeHelp(node.ParentNode.Children[node.IndexInParent + 1], helpFileContent);
            }
        }
    }
}
