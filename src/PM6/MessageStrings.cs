namespace PM6
{
    /// <summary>
    /// Keys of the editor's message texts, under the names the paste code knows them by. Their
    /// texts are not in the tree: each key is made from its own name and the callers pass it
    /// through the translation lookup (hVv.VV2.DT1g), so an untranslated message shows its key.
    /// </summary>
    public static class MessageStrings
    {
        /// <summary>Title of the warning shown when a pasted image file cannot be read.</summary>
        public const string InvalidImageTitle = nameof(InvalidImageTitle);

        /// <summary>Text of that warning; the callers append the reason.</summary>
        public const string InvalidImageMessage = nameof(InvalidImageMessage);
    }
}
