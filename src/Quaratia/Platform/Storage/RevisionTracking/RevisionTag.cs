/*
 * Holds the names of three revision tags as static string fields.
 */
namespace Quaratia.Platform.Storage.RevisionTracking
{
    public class RevisionTag
    {
        public static string Head = "Head";
        public static string Base = "Base";
        public static string Previous = "Previous";
    }
}
