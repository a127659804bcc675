/*
 * Merges a project's custom style files into its document.json by editing the JSON as plain text.
 * For each *.json file in the custom styles folder, arJq adds or replaces an entry keyed by the
 * style's name. It then opens that file through documentManager and has AppendNode walk its
 * sitemap tree, writing name and stylename fields. AppendNode reads through the same
 * documentManager, so each style file is opened before its tree is walked. The edited text is
 * written back once, after all files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using B12G;
using eI6b;
using eVaz;
using oyUQ;
using rVnT;
using uOlo;
using vyxV;
using byyy;
using EVXj;
using qsM;
using NyIZ;
using qyUr;

namespace erJM
{
    public class BrJA
    {
        private readonly MsA documentManager;

        public BrJA(aVnH document)
        {
            documentManager = (MsA) document;
        }

        public void arJq()
        {
            var projectFile = C123.n12P().oL5Q();

            // Cuts the path at its last ".rp" to get the base folder; if ".rp" is absent,
            // LastIndexOf gives -1 and Remove throws.
            projectFile = projectFile.Remove(projectFile.LastIndexOf(@".rp", StringComparison.Ordinal));

            var filesDirs = Directory.GetFiles(Path.Combine(projectFile, @".rp", @"files", @"data", @"styles", @"custom"), @"*.json", SearchOption.TopDirectoryOnly);

            if (mVap.owv(filesDirs))
            {
                return;
            }

            var projectJson = Path.Combine(projectFile, @"files", @"data", @"document.json");

            var projectJsonString = File.ReadAllText(projectJson);

            var insertIntoJsonString = new StringBuilder(projectJsonString);

            // Found once in the original text; every later insert lands after this point, so the
            // index stays valid.
            var jsonStylesStartIdx = projectJsonString.IndexOf(@"""styles"":[", StringComparison.Ordinal);

            var styles = filesDirs;

            for(var i = 0; i < styles.Length; i++)
            {
                var styleJson = styles[i];

                var fileName = Path.GetFileName(styleJson).Replace(@".json", @"");

                var styleName = String.Format(@"""file===data===styles==={0}""", fileName);

                var imageFiles = String.Format(@"""styles"":[""file://{0}""", fileName);
                
                var idx = projectJsonString.IndexOf(styleName, StringComparison.Ordinal);

                if (idx != -1)
                {
                    var stylePositionToRemove = idx + styleName.Length;
                    insertIntoJsonString.Remove(stylePositionToRemove, projectJsonString.IndexOf(imageFiles, StringComparison.Ordinal) - stylePositionToRemove);
                }
                else
                {
                    // A new entry goes right after "styles":[ as the name followed by the styles
                    // prefix; the block below is inserted between the two.
                    idx = jsonStylesStartIdx + @"""styles"":[".Length;
                    
                    insertIntoJsonString.Insert(idx, styleName);
                    insertIntoJsonString.Insert(idx + styleName.Length, imageFiles);
                }

                var sb = new StringBuilder(@"{""styles"":{" + String.Format(@"""file://{0}"":", fileName));

                documentManager.OpenDocument(styleJson, false);

                if (documentManager.hLn7().Sitemap.Tree.MyyE() > 0)
                {
                    AppendNode(documentManager.hLn7().Sitemap.Tree.Children[0], sb);
                }
                
                sb.AppendFormat(@"],""file"":""file://{0}""}}}}}}", @"");

                insertIntoJsonString.Insert(idx + styleName.Length, sb.ToString());

                // Kept in step with the builder so that the next file's IndexOf positions match
                // the edited text.
                projectJsonString = insertIntoJsonString.ToString();
            }

            File.WriteAllText(projectJson, insertIntoJsonString.ToString(), Encoding.UTF8);
        }
        
        /// <summary>
        /// Pre-order walk: the node, then its first child's chain, then its next sibling. For root
        /// children A (which has child A1) and B, the order is A, A1, B. Each sibling adds one
        /// recursion level.
        /// </summary>
        private void AppendNode(NyyI module, StringBuilder sb)
        {
            var data = documentManager.hLn7().Sitemap.dy9E(module);

            var folder = data as tyIX;

            if (folder != null)
            {
                var folderName = folder.Name;

                sb.AppendFormat(@"{0}{{""name"":""{1}""", @"", folderName);
                sb.AppendFormat(@"{0},""stylename"":""{1}""", @"", folderName);

                if (module.MyyE() > 0)
                {
                    AppendNode(module.Children[0], sb);
                }
            }
            else
            {
                // Any entry that is not a tyIX must be a boxed Guid, or this cast throws.
                Guid pageId = (Guid) data;
                
                var page = documentManager.hLn7().gODS(pageId);

                var pageName = page.SOlJ();
                
                sb.AppendFormat(@"{0}{{""name"":""{1}""", @"", pageName);
                sb.AppendFormat(@"{0},""stylename"":""{1}""", @"", pageName);

                var package = documentManager.QLna().jyh9(page.PackageId, page.fOl5()) as gyUo;

                if (package != null)
                {
                    // Adds one extra stylename for each non-empty QLRV() value among the page
                    // diagram's objects.
                    foreach(var name in mVap.mVkR<FI6j, string>(package.Diagram.DiagramObjects, dO => dO.QLRV(), false))
                    {
                        if (!StringExtensions.IsNullOrEmpty(name))
                        {
                            sb.AppendFormat(@"{0},""stylename"":""{1}""", @"", name);
                        }
                    }
                }
                
                var path = IyUx.hyUU(documentManager.QLna(), page.PackageId);
                
                if (StringExtensions.IsNotNullOrEmpty(path))
                {
                    sb.AppendFormat(@"{0},""stylename"":""{1}""", @"", StringExtensions.EscapeLineBreaks(path));
                }

                if (module.MyyE() > 0)
                {
                    AppendNode(module.Children[0], sb);
                }
            }

            // The next sibling is reached by recursion from the current node, not by a loop.
            if (module.ParentNode.MyyE() > module.IndexInParent + 1)
            {
                AppendNode(module.ParentNode.Children[module.IndexInParent + 1], sb);
            }
        }
    }
}
