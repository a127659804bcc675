/*
 * Levels use spaced values 1, 10, 50 and 100, so 0 names no member.
 */
namespace Quaratia.GarbageCollection
{
    public enum GCLevel
    {
        VeryLight = 1,
        Light = 10,
        Normal = 50,
        Aggresive = 100
    }
}
