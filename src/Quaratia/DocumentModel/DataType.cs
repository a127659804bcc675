namespace Quaratia.DocumentModel
{
    /// <summary>
    /// The kind of value a repeater data-set cell holds. Text, Page, Image and Literal are the
    /// kinds written to the file by name (lower case); the others are the value kinds interaction
    /// expressions read (a string, a widget, variables, a reference, HTML or an expression).
    /// </summary>
    public enum DataType
    {
        Text,
        Page,
        Image,
        Literal,
        String,
        Widget,
        Variables,
        Reference,
        Html,
        Expression
    }
}
