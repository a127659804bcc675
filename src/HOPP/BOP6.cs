using System;

namespace HOPP
{
    /// <summary>
    /// Build A's identity of a style (the readable StyleInfo; build C's sxsw.zxsn): the style's
    /// id, name and library, kept so the style can be found again once its id no longer resolves
    /// (see UO8i.zO8b.cO8Y).
    /// </summary>
    public class BOP6
    {
        /// <summary>
        /// The identity of the style. The second value (the master view, or the id of the sheet
        /// asking) takes no part in the matching.
        /// </summary>
        public BOP6(UO8i.zO8b style, Guid? masterView)
            : this(style.LibraryId, style.LibraryName, style.Id, style.Name)
        {
        }

        public BOP6(Guid libraryId, string libraryName, Guid id, string name)
        {
            LibraryId = libraryId;
            LibraryName = libraryName;
            Id = id;
            Name = name;
        }

        public Guid Id { get; }

        public string Name { get; }

        public Guid LibraryId { get; }

        public string LibraryName { get; }
    }
}
