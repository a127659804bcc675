namespace Quaratia.DocumentModel.SpecGen
{
    /// <summary>
    /// The language-neutral names of the annotation table's special fields. Their spellings are
    /// not in the tree: each name is its own constant's name.
    /// </summary>
    public static class AnnotationFieldNames
    {
        public const string Footnote = "Footnote";
        public const string FootnoteAlternate = "FootnoteAlternate";
        public const string FootnoteLegacy = "FootnoteLegacy";
        public const string Interactions = "Interactions";
        public const string ListOptions = "ListOptions";
        public const string LocationAndSize = "LocationAndSize";
        public const string MasterBehavior = "MasterBehavior";
        public const string Name = "Name";
        public const string NameLegacy = "NameLegacy";
        public const string ObjectId = "ObjectId";
        public const string PageMaster = "PageMaster";
        public const string PageMasterId = "PageMasterId";
        public const string PageMasterName = "PageMasterName";
        public const string PageMasterNumber = "PageMasterNumber";
        public const string WidgetText = "WidgetText";
        public const string WidgetTooltip = "WidgetTooltip";
    }
}
