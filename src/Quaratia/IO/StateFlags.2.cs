/*
 * Bit flags for writer state; each member is a distinct power-of-two bit.
 */
namespace Quaratia.IO
{
    public enum StateFlags
    {
        WritingObject = 1,
        WritingArray = 2,
        IsFirst = 4,
        ExpectingValue = 8,
        /// <summary>
        /// Value 5, combining bits 1 and 4.
        /// </summary>
        Default = WritingObject | IsFirst
    }

}
