using System;

namespace sxsw
{
    /// <summary>
    /// Build C's identity of a style (the readable StyleInfo; build A's HOPP.BOP6, build B's wry2):
    /// the style's id, name and library, kept so the style can be found again once its id no
    /// longer resolves.
    /// </summary>
    public class zxsn
    {
        public zxsn(HxxX.lxxp style)
        {
            Id = style.Id;
            Name = style.Name;
            LibraryId = style.LibraryId;
            LibraryName = style.LibraryName;
        }

        public Guid Id { get; }

        public string Name { get; }

        public Guid LibraryId { get; }

        public string LibraryName { get; }
    }
}
