/*
 * Walks a project's sitemap tree to list pages and, for one package, turns certain image boxes
 * into plain images in the diagram editor. ttNg finds the first node whose folder is named "Group"
 * and runs the recursive EnumeratePages over its subtree. EnumeratePages shares one static flag
 * across all instances and calls, so whether pages are yielded depends on which folders were
 * already passed. utNP loads the package, stops if latest cannot be fetched, then checks every
 * image box in the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.GarbageCollection;
using System.Drawing;

using Quaratia.DocumentModel.Objects;

namespace X8p
{
    public class v8W
    {
        private readonly hdw.Xdn editorDocument;
        /// <summary>
        /// Set true by the static constructor; EnumeratePages yields no pages while it is true and
        /// clears it on reaching a "Group" folder. Nothing shown sets it back to true.
        /// </summary>
        private static bool waitingForGroup;

        static v8W()
        {
            VxDz.txDm.oWct5B();
            {
                waitingForGroup = true;
            }
        }

        /// <summary>
        /// Uses the first "Group" folder in subtree order; if there is none, nothing is enumerated.
        /// </summary>
        public void ttNg()
        {
            iFk.TreeMapNode node = null;
            iFk.TreeMapNode[] array = editorDocument.rCA5().Sitemap.Tree.GetAllNodesInSubTree();
            for (int i = 0; i < array.Length; i++)
            {
                iFk.TreeMapNode node2 = array[i];
                CF1.MF5 folder = editorDocument.rCA5().Sitemap.J01S(node2) as CF1.MF5;
                if (!((object)folder == null))
                {
                    if (folder.Name == "Group")
                    {
                        node = node2;
                        break;
                    }
                    continue;
                }
            }
            if (node != null)
            {
                // Building the list pulls the whole lazy sequence, so the recursion runs and the
                // shared flag changes even though the loop below does not use the pages.
                IEnumerator<vzf.wzO> enumerator = new List<vzf.wzO>(EnumeratePages(node, editorDocument.rCA5())).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        vzf.wzO current = enumerator.Current;
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        ((IDisposable)enumerator).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Holds a Normal GC level for the whole call and releases it in the finally block,
        /// including on the early return.
        /// </summary>
        public void utNP(vzf.wzO nodeObjectRef)
        {
            Disposables.DisposableAction gcLevelOverride = AppRuntime.AppHost.Services.pClX(GCLevel.Normal);
            try
            {
                editorDocument.DCAH(nodeObjectRef.PackageId, Guid.Empty, false);
                // Returns before anything is fetched or changed when the team data reports that
                // latest cannot be got for this package.
                if (!editorDocument.PCAU().Team.BvsA(nodeObjectRef.PackageId).CanGetLatest)
                {
                    return;
                }
                le7.feQ.byI6(editorDocument, Wgh.zgc.WTqS<Guid>(nodeObjectRef.PackageId), true);
                List<ImageBox> list = Wgh.zgc.ITqD<ImageBox>(editorDocument.ICAd().T0wv<ImageBox>(true, false, true));
                using (List<ImageBox>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ImageBox image = enumerator.Current;
                        string filterName = image.O000().Name;
                        bool canUseImage = image.CanUseImage(null, false);
                        bool sameSize = image.DisplayImage.Size == image.Size;
                        // An image is converted only if its filter is named "EditToRemoveBefore",
                        // CanUseImage is false and its displayed size differs from its own size.
                        if (filterName != "EditToRemoveBefore")
                        {
                            continue;
                        }
                        if (canUseImage || sameSize)
                        {
                            continue;
                        }
                        // Selecting only this image first makes ConvertToImage act on it alone.
                        PM6.RMZ editor = (PM6.RMZ)editorDocument.DiagramEditor;
                        editor.SelectOnlyObject(image, true, false);
                        editor.ConvertToImage(false);
                    }
                }
            }
            finally
            {
                if (gcLevelOverride != null)
                {
                    ((IDisposable)gcLevelOverride).Dispose();
                }
            }
        }

        /// <summary>
        /// Lazily yields the pages under parent in depth-first order; parent and owner must be a
        /// TreeMapNode and a ProjectDocument or the casts throw.
        /// </summary>
        private static IEnumerable<vzf.wzO> EnumeratePages(object parent, object owner)
        {
            iFk.TreeMapNode node = (iFk.TreeMapNode)parent;
            VJc.ProjectDocument document = (VJc.ProjectDocument)owner;
            yYg.SiteTreeMap sitemap = document.Sitemap;
            foreach (iFk.TreeMapNode item in node.Children)
            {
                object entry = sitemap.J01S(item);
                CF1.MF5 folder = entry as CF1.MF5;
                if (folder == null)
                {
                    if (!waitingForGroup)
                    {
                        // A child whose sitemap entry is not a folder is taken to be a page Guid;
                        // the unboxing cast throws for any other type.
                        vzf.wzO page = document.Wm04((Guid)entry);
                        yield return page;
                    }
                    // Page nodes are also recursed into, so pages nested under pages are yielded
                    // after their parent.
                    using (IEnumerator<vzf.wzO> enumerator2 = EnumeratePages(item, document).GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            yield return enumerator2.Current;
                        }
                    }
                    continue;
                }
                else if (folder.Name != "Group" && ((folder.Name != "TabView") && (folder.Name != "Scroll")))
                {
                    using (IEnumerator<vzf.wzO> enumerator2 = EnumeratePages(item, document).GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            yield return enumerator2.Current;
                        }
                    }
                    continue;
                }

                // Passing a "Group" folder turns yielding on for every later sibling and for later
                // calls, including those on other instances.
                if (folder.Name == "Group")
                {
                    waitingForGroup = false;
                }
            }
        }

        public void FtN3()
        {
            String text2 = null;
            if (File.Exists("fishheads.txt"))
            {
                // The relative path is resolved against the process working directory.
                StreamReader streamReader = new FileInfo("fishheads.txt").OpenText();
                while ((text2 = streamReader.ReadLine()) != null)
                {
                    text2.StartsWith("Preferences:");
                    text2.StartsWith("biguglyshoes:");
                    text2.StartsWith("sockpuppet:");
                    text2.StartsWith("whoresocks:");
                }
                streamReader.Close();
            }
        }
    }
}
