namespace Quaratia.DocumentModel
{
    /// <summary>
    /// The kind of value a repeater data-set cell or a data binding holds. Text, Page, Image and
    /// Literal are the kinds written to the file by name (lower case); the others are the value
    /// kinds interaction expressions read (a widget, variables, a reference, HTML, an
    /// expression, rich text, an event) and the binding kinds (an instance, a collection, a
    /// driven value). Unknown (-1) marks a cell whose kind was not read.
    /// </summary>
    public enum DataType
    {
        Text,
        Page,
        Image,
        Literal,
        Widget,
        Variables,
        Reference,
        Html,
        Expression,
        RichText,
        Event,
        Instance,
        Collection,
        Driven,
        Unknown = -1
    }
}
