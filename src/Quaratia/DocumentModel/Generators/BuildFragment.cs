/*
 * Holds the option set for a fragment build on top of BuildHtmlBase: which pages and adaptive
 * views to generate, watermark text, annotation field lists and output flags, plus lists for
 * results and issues. Page selection resolves either to every page of the master diagram or to the
 * chosen pages widened with their enclosing sitemap folders. The two annotation field lists are
 * repopulated from the document's field sets each time they are read. Saved selections are applied
 * to those lists when loading finishes. Both constructors defer to the base and then apply the
 * same defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.DocumentModel.SpecGen;

namespace Quaratia.DocumentModel.Generators
{
  public class BuildFragment : BuildHtmlBase
  {
    private List<Guid> _selectedPages = new List<Guid>(0);
    private List<AnnotationFieldItem> _fragmentAnnotationFields = new List<AnnotationFieldItem>();
    private readonly List<AnnotationFieldItem> _objectAnnotationFields = new List<AnnotationFieldItem>();
    private string _overrideWatermarkString = "";
    private string _bottomRightWatermarkString = "";
    private bool _useAnnotations;
    /// <summary>
    /// The folder path is resolved once, when the type is first initialized, and shared by all
    /// instances; DefaultFeedbackPath only exposes it.
    /// </summary>
    private static readonly string _defaultFeedbackPath = Path.Combine(ApplicationFolders.GetInstance().GetUserDataFolder(), "UNREADABLE");
    private bool _prototypeIdDisplayShareLink;
    private bool _prototypeIdDisplayOpenInPreview;
    private bool _useOverrideWatermarkString;
    private bool _showPageNotes;
    private bool _isShowPageAnnotationsEnabled;
    private List<Guid> _adaptiveViewsToGenerate = new List<Guid>(0);
    private bool _displayLinks;

    /// <summary>
    /// Called from both constructors after the base constructor returns. Several values here differ
    /// from what the property declarations alone would give: GenerateAllAdaptiveViews and
    /// DisplayLinks become true, OptimizePngLevel becomes 2 and RiaQualityTimeoutSeconds becomes
    /// 10.
    /// </summary>
    private void InitializeDefaultXhtmlSettings()
    {
      this.DisplayLinks = true;
      this.IsShowPageAnnotationsEnabled = true;
      this.PrototypeId = "";
      this.LoadWatermarkPlugin = false;
      this.LoadFeedbackPlugin = false;
      this.RestrictLibraryAssetsToUsed = false;
      this.OptimizePng = false;
      this.OptimizePngLevel = 2;
      this.RiaQualityTimeoutSeconds = 10;
      this.GenerateAllAdaptiveViews = true;
      this.KeepUnusedImages = false;
      this.DebugIsOnload = false;
    }

    public BuildFragment(ApplicationSettings settings)
      : base(settings)
    {
      this.InitializeDefaultXhtmlSettings();
    }

    public BuildFragment(Guid featureId, Guid userId)
      : base(featureId, userId)
    {
      this.InitializeDefaultXhtmlSettings();
    }

    public static string DefaultFeedbackPath => BuildFragment._defaultFeedbackPath;

    public string BottomRightWatermarkString
    {
      get => this._bottomRightWatermarkString;
      set => this._bottomRightWatermarkString = value;
    }

    public bool PrototypeIdDisplayShareLink
    {
      get => this._prototypeIdDisplayShareLink;
      set => this._prototypeIdDisplayShareLink = value;
    }

    public string OverrideWatermarkString
    {
      get => this._overrideWatermarkString;
      set => this._overrideWatermarkString = value;
    }

    public bool UseOverrideWatermarkString
    {
      get => this._useOverrideWatermarkString;
      set => this._useOverrideWatermarkString = value;
    }

    /// <summary>
    /// The flag alone picks the text. With UseOverrideWatermarkString true, OverrideWatermarkString
    /// "A" and BottomRightWatermarkString "B" it returns "A"; with the flag false it returns "B"
    /// even when an override is set.
    /// </summary>
    public string WatermarkString => this.UseOverrideWatermarkString ? this.OverrideWatermarkString : this.BottomRightWatermarkString;

    public bool PrototypeIdDisplayOpenInPreview
    {
      get => this._prototypeIdDisplayOpenInPreview;
      set => this._prototypeIdDisplayOpenInPreview = value;
    }

    public bool GenerateAllPages { get; set; } = true;

    public IEnumerable<Guid> PagesToGenerate
    {
      get
      {
        // When GenerateAllPages is set, SelectedPages is ignored entirely.
        if (this.GenerateAllPages)
          return this.MasterDiagram.GetPageIds(true);
        return this.SelectedPagesWithParentFolders;
      }
    }

    /// <summary>
    /// Starts from the selected pages in their order, then adds each page's ancestor folder ids, so
    /// the generated set also carries the folders that contain them. A page not found in the
    /// sitemap contributes only its own id.
    /// </summary>
    private IEnumerable<Guid> SelectedPagesWithParentFolders
    {
      get
      {
        Sitemap sitemap = this.MasterDiagram.Sitemap;
        List<Guid> selectedPages = this.SelectedPages.ToList();
        OrderedSet<Guid> result = new OrderedSet<Guid>((IEnumerable<Guid>) selectedPages);
        // Folder ids are added after all page ids, nearest folder first for each page.
        result.Add(selectedPages.SelectMany(pageId => this.GetParentFolderIds(pageId, sitemap)));
        return (IEnumerable<Guid>) result;
      }
    }

    /// <summary>
    /// Walks upward from the page's parent node and yields folder ids nearest first. It stops at
    /// the first ancestor the sitemap does not resolve to a SitemapFolder. As an iterator it runs
    /// only when enumerated, and it yields nothing when the page has no node.
    /// </summary>
    public IEnumerable<Guid> GetParentFolderIds(Guid pageId, Sitemap sitemap)
    {
      SitemapNode pageNode = sitemap.FindNodeByPageId(pageId);
      if (pageNode == null)
        yield break;
      SitemapNode node = pageNode.ParentNode;
      while (true)
      {
        // The 'as' cast gives null for any non-folder item, which ends the walk; this is the only
        // exit from the loop.
        SitemapFolder folder = sitemap.GetItem(node) as SitemapFolder;
        if (folder == null)
          yield break;
        yield return folder.FolderId;
        node = node.ParentNode;
      }
    }

    public IEnumerable<Guid> SelectedPages
    {
      get => (IEnumerable<Guid>) this._selectedPages;
      // Copies the given sequence, so later changes to the caller's collection do not alter the
      // selection; a null value throws from the List constructor.
      set => this._selectedPages = new List<Guid>(value);
    }

    /// <summary>
    /// Checks the explicit selection only; it reflects neither GenerateAllPages nor the parent
    /// folders added by PagesToGenerate.
    /// </summary>
    public bool IsPageSelected(Guid pageId) => this._selectedPages.Contains(pageId);

    public bool GenerateAllAdaptiveViews { get; set; }

    public IEnumerable<Guid> AdaptiveViewsToGenerate
    {
      get => (IEnumerable<Guid>) this._adaptiveViewsToGenerate;
      // Copies the sequence in the same way as SelectedPages.
      set => this._adaptiveViewsToGenerate = new List<Guid>(value);
    }

    public bool IsShowPageAnnotationsEnabled
    {
      get => this._isShowPageAnnotationsEnabled;
      set => this._isShowPageAnnotationsEnabled = value;
    }

    public override string TypeName => "Fragment";

    /// <summary>
    /// Every read repopulates the backing list from a copy of the master diagram's page fragment
    /// field set, so a list assigned through the setter is the one filled on the next read.
    /// </summary>
    public List<AnnotationFieldItem> FragmentAnnotationFields
    {
      get
      {
        this.RebuildFragmentAnnotationFields();
        return this._fragmentAnnotationFields;
      }
      set => this._fragmentAnnotationFields = value;
    }

    public bool UseAnnotations
    {
      get => this._useAnnotations;
      set => this._useAnnotations = value;
    }

    /// <summary>
    /// Reads also repopulate the list; see RebuildObjectAnnotationFields for how the default
    /// selection is applied.
    /// </summary>
    public List<AnnotationFieldItem> ObjectAnnotationFields
    {
      get
      {
        this.RebuildObjectAnnotationFields();
        return this._objectAnnotationFields;
      }
    }

    /// <summary>
    /// Returns a new two-element array on each read; these are the special fields offered for
    /// object annotations.
    /// </summary>
    public IEnumerable<AnnotationTableSpecialField> SpecialFields
    {
      get
      {
        return (IEnumerable<AnnotationTableSpecialField>) new AnnotationTableSpecialField[2]
        {
          AnnotationTableSpecialField.WidgetText,
          AnnotationTableSpecialField.Interactions
        };
      }
    }

    public bool DisplayLinks
    {
      get => this._displayLinks;
      set => this._displayLinks = value;
    }

    public bool ShowPageNotes
    {
      get => this._showPageNotes;
      set => this._showPageNotes = value;
    }

    public bool DisplayDiagramTreeFilter { get; set; } = true;

    public PrototypeLinkStyle PrototypeLinkStyle { get; set; } = PrototypeLinkStyle.DisplayMultipleTargetsOnly;

    public bool EnableDisplayDescriptionsOnHover { get; set; } = true;

    public bool EnableAddRemoveFromCartButton { get; set; }

    public bool PreserveFontSizeOnResize { get; set; } = true;

    public bool OptimizePng { get; set; }

    public int OptimizePngLevel { get; set; }

    public int RiaQualityTimeoutSeconds { get; set; }

    public bool GenerateThumbnails { get; set; }

    public string PrototypeId { get; set; } = "";

    public bool LoadWatermarkPlugin { get; set; }

    public bool LoadFeedbackPlugin { get; set; }

    public bool RestrictLibraryAssetsToUsed { get; set; }

    public bool KeepUnusedImages { get; set; }

    public string ProtoTag { get; set; }

    public bool DebugIsOnload { get; set; }

    public bool RestrictLibraryAssetsToUsedPerPage { get; set; } = true;

    public SpecPlatformType GenerateShapeSizeColumn { get; set; } = SpecPlatformType.None;

    public bool IncludeValdeRoDetails { get; set; } = true;

    public string GenerateDuplicatedWidgetNamesForTextFilterInCommentStyleWithPageSeparator { get; set; } = "";

    public bool RenameConflictingFiles { get; set; } = true;

    public List<BuildResult> Results { get; private set; } = new List<BuildResult>();

    public List<BuildIssue> Issues { get; private set; } = new List<BuildIssue>();

    /// <summary>
    /// Casts the base document, so a document of another type makes this throw
    /// InvalidCastException. Every page query in this class goes through it.
    /// </summary>
    public CountedDiagram MasterDiagram => (CountedDiagram) this.GetDocument();

    /// <summary>
    /// Uses a copy of the base document's object field set plus SpecialFields. The emptiness check
    /// is taken before populating, so WidgetText and Interactions are marked selected only on the
    /// first fill. Once the list has items, later rebuilds leave selection flags to
    /// PopulateAnnotationFields.
    /// </summary>
    private void RebuildObjectAnnotationFields()
    {
      bool wasEmpty = !this._objectAnnotationFields.Any();
      AnnotationFieldSet fieldSet = this.GetDocument().DiagramObjectAnnotationFieldSet.Copy();
      this.PopulateAnnotationFields(this._objectAnnotationFields, fieldSet, new AnnotationTableSpecialField[0], this.SpecialFields);
      if (!wasEmpty)
        return;
      foreach (AnnotationFieldItem field in this._objectAnnotationFields)
      {
        if (field.Name == AnnotationTableSpecialFieldNames.GetName(AnnotationTableSpecialField.WidgetText) || field.Name == AnnotationTableSpecialFieldNames.GetName(AnnotationTableSpecialField.Interactions))
          field.Selected = true;
      }
    }

    /// <summary>
    /// Passes no special fields at all, unlike the object list, and applies no default selection.
    /// </summary>
    private void RebuildFragmentAnnotationFields()
    {
      AnnotationFieldSet fieldSet = this.MasterDiagram.PageFragmentAnnotationFieldSet.Copy();
      this.PopulateAnnotationFields(this._fragmentAnnotationFields, fieldSet, new AnnotationTableSpecialField[0], new AnnotationTableSpecialField[0]);
    }

    /// <summary>
    /// Works on the backing lists directly rather than through the properties, so no rebuild runs
    /// at this point. Saved selections are applied before the base completion step runs.
    /// </summary>
    protected override void OnLoadComplete()
    {
      this.ApplySavedAnnotationFieldSelections(this._objectAnnotationFields, this._fragmentAnnotationFields);
      base.OnLoadComplete();
    }
  }
}
