namespace Quaratia.Client.SpellCheck
{
    /// <summary>
    /// The kind of a spelling error: a word not in the dictionary, or the same word twice in a row.
    /// </summary>
    public enum SpellingErrorType
    {
        UnknownWord,
        DoubledWord
    }
}
