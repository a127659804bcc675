namespace eOKA
{
    /// <summary>
    /// Build A's cache of loaded packages, keyed by package id and revision id (a default revision
    /// id is the current revision). Reading a package passes the cache on, so packages that refer
    /// to each other are loaded once (see Jymw.IymE.LoadPackage).
    /// </summary>
    public interface DOKO
    {
        /// <summary>The cached package, or null when it is not loaded.</summary>
        cOam.GOad this[System.Guid packageId, System.Guid revisionId] { get; set; }

        bool ContainsKey(System.Guid packageId, System.Guid revisionId, bool loadedOnly);

        /// <summary>Loads the package into the cache and returns it; template seeds a new one.</summary>
        cOam.GOad tL66(System.Guid packageId, System.Guid revisionId, cOam.GOad template);

        /// <summary>The cached package, loaded first when it is not cached yet.</summary>
        wORE.RORG iL6P(System.Guid packageId, System.Guid revisionId);
    }
}
