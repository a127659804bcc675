namespace Quaratia.StringFunctionsParser
{
    /// <summary>
    /// The type tag of an expression node. Unknown is 0: writers skip a node type equal to 0.
    /// </summary>
    public enum Type
    {
        Unknown,
        Int,
        Float,
        Boolean,
        String,
        Date,
        Class,
        Widget,
        Item,
        ItemProp,
        Error
    }
}
