namespace Quaratia.Component
{
    /// <summary>
    /// Where a find match was made: in a widget's text, its label, an annotation, a page, widget
    /// or design note, or an interaction. NotFound and Finish are the two ends of a search that
    /// carry no match.
    /// </summary>
    public enum SearchMatchType
    {
        NotFound,
        Finish,
        TextObject,
        Label,
        Annotation,
        PageNote,
        WidgetNote,
        DesignNote,
        Interaction
    }
}
