/*
 * Read, Write and ReadWrite are numbered 0 to 2; this is not a flags enum, since ReadWrite is 2,
 * not Read | Write.
 */
namespace Quaratia.IO
{
    public enum AccessMode
    {
        Read, Write, ReadWrite
    }
}
