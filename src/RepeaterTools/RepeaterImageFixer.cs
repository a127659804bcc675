/*
 * Finds a page by name in the active project's sitemap and lazily walks its subtree for repeaters.
 * For a given repeater, it opens that repeater's package and converts named image boxes whose
 * displayed image size differs from their box size. A static flag, shared by every instance,
 * decides whether repeaters are yielded. The flag starts true and is cleared only when the walk
 * meets one specific page, so sitemap order decides which repeaters appear.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Generated;
using Quaratia.GarbageCollection;
using Quaratia.Utility;
using System;
using System.Collections.Generic;
using System.IO;

namespace RepeaterTools;

public class RepeaterImageFixer
{
    private readonly Resources resources;

    /// <summary>
    /// Shared across all instances and calls; once GetRepeaters clears it, nothing shown sets it
    /// back to true.
    /// </summary>
    private static bool skipItems;

    public RepeaterImageFixer(IResources res)
    {
        // Throws InvalidCastException if the passed object is not a Resources.
        resources = (Resources)res;
    }

    public void ProcessSearchPage()
    {
        IPageNode pageNode = null;
        IPageNode[] array = resources.GetActiveProject().Sitemap.Tree.GetAllPages();
        // Stops at the first page whose name matches the table entry; if none matches, nothing
        // further runs.
        foreach (IPageNode pageNode2 in array)
        {
            IPage page = resources.GetActiveProject().Sitemap.Select(pageNode2) as IPage;
            if (page != null && page.Name == StringTable.Get(76428))
            {
                pageNode = pageNode2;
                break;
            }
        }
        if (pageNode != null)
        {
            // Copying into a list forces the lazy GetRepeaters walk to run to completion.
            _ = new List<IRepeater>(GetRepeaters(pageNode, resources.GetActiveProject()));
        }
    }

    public void ConvertResizedImages(IRepeater item)
    {
        AutoDispose noCollectRegion = GarbageCollectionManager.GetInstance().BeginNoCollectRegion(GCLevel.Normal);
        try
        {
            resources.OpenPackage(item.PackageId, default(Guid), false);
            // Images are only touched when the loaded package supports the dynamic panel manager,
            // which is set up before the diagram is searched.
            if (resources.GetProjectFeatures().Team.LoadPackage(item.PackageId).IsDynamicPanelManagerSupported())
            {
                PackageResources.SetUpDynamicPanelManager(resources, Util.Some<Guid>(item.PackageId), true);
                List<ImageBox> images = Util.ToList<ImageBox>(resources.GetDiagram().GetAllObjectsOfType<ImageBox>(true, false, true));
                foreach (ImageBox current in images)
                {
                    string name = current.AsDiagramObject().Name;
                    bool isInDynamicPanel = current.IsInDynamicPanel(null, false);
                    bool flag = current.DisplayImage.Size == current.Size;
                    // An image is converted only when its name matches, it is outside any dynamic
                    // panel, and its display size differs from its size; for example, a 200x100
                    // box showing a 400x200 image qualifies.
                    if (!(name == StringTable.Get(76448)) || isInDynamicPanel)
                    {
                        continue;
                    }
                    if (flag)
                    {
                        continue;
                    }
                    DiagramEditorControl editor = (DiagramEditorControl)resources.DiagramEditor;
                    editor.EditImage(current, true, false);
                    editor.ConvertToImage(false);
                }
            }
        }
        finally
        {
            if (noCollectRegion != null)
            {
                ((IDisposable)noCollectRegion).Dispose();
            }
        }
    }

    private static IEnumerable<IRepeater> GetRepeaters(object a, object b)
    {
        IPageNode node = (IPageNode)a;
        IDocumentModel document = (IDocumentModel)b;
        ISitemap sitemap = document.Sitemap;
        // Order matters: a non-page child visited before the flag-clearing page is still recursed
        // into, but its own repeater is not yielded.
        foreach (IPageNode child in node.Children)
        {
            object selected = sitemap.Select(child);
            IPage page = selected as IPage;
            if (page == null)
            {
                if (!skipItems)
                {
                    // The unboxing cast throws if a non-page node selects to anything other than a
                    // Guid.
                    yield return document.GetRepeater((Guid)selected);
                }
                foreach (IRepeater repeater in GetRepeaters(child, document))
                {
                    yield return repeater;
                }
            }
            else if (page.Name == StringTable.Get(75678))
            {
                skipItems = false;
            }
            else if (page.Name != StringTable.Get(208758) && page.Name != StringTable.Get(208784))
            {
                foreach (IRepeater repeater in GetRepeaters(child, document))
                {
                    yield return repeater;
                }
            }
        }
    }

    public void ReadSettingsFile()
    {
        if (File.Exists(StringTable.Get(76474)))
        {
            // Reads every line to the end, then closes the reader; a missing file is skipped.
            StreamReader text = new FileInfo(StringTable.Get(76474)).OpenText();
            string line;
            while (true)
            {
                line = text.ReadLine();
                if (line == null)
                {
                    break;
                }
            }
            text.Close();
        }
    }

    static RepeaterImageFixer()
    {
        skipItems = true;
    }
}
