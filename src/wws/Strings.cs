namespace wws
{
    /// <summary>
    /// The program's named text resources, under the name this namespace's files know them by. Every caller
    /// passes them through the translation lookup itself (some after adding a suffix), so each is the untranslated
    /// key, made from its own name; the texts themselves are not in the tree.
    /// </summary>
    public static class Strings
    {
        public static string Cloud => nameof(Cloud);
        public static string Initial => nameof(Initial);
        public static string LocalHostText => nameof(LocalHostText);
        public static string Overwrite => nameof(Overwrite);
        public static string OverwriteHelpText => nameof(OverwriteHelpText);
        public static string PublishText => nameof(PublishText);
        public static string TeamHelpText => nameof(TeamHelpText);
        public static string TeamProject => nameof(TeamProject);
        public static string Update => nameof(Update);
        public static string UpdateCssHelpText => nameof(UpdateCssHelpText);
        public static string Web => nameof(Web);
    }
}
