using System;

namespace lzI
{
    /// <summary>
    /// The packages loaded for a document, by package id and sub-key (version or path): the
    /// project file's loader (Oog.BoU) and the client's package cache (fzY.AzF).
    /// </summary>
    public interface xz1
    {
        /// <summary>The loaded package under the key and sub-key, or null; setting stores one.</summary>
        gzw.qzn this[Guid key, Guid subKey] { get; set; }

        /// <summary>The package under the key and sub-key, loading it when needed.</summary>
        pxdB.IPackage DCYw(Guid key, Guid subKey = default(Guid));

        /// <summary>
        /// Loads the package under the key and sub-key (root: the package that asks for it); null
        /// while the same pair is already loading.
        /// </summary>
        gzw.qzn zCY7(Guid key, Guid subKey = default(Guid), gzw.qzn root = null);
    }
}
