/*
 * Declares an empty abstract class with no members.
 */
namespace rxSN
{
    public abstract class HxS3
    {
    }
}
