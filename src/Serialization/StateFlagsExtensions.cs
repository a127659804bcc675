/*
 * Extension methods test single StateFlags bits, each true when its flag is set whatever other
 * bits hold; a static field backs an initialization check.
 */
namespace Serialization {
  using Quaratia.IO;

  public static partial class StateFlagsExtensions {
    public static bool IsWritingObject(this StateFlags a) => (a & StateFlags.WritingObject) != 0;
    public static bool IsWritingArray(this StateFlags a) => (a & StateFlags.WritingArray) != 0;
    public static bool IsFirst(this StateFlags a) => (a & StateFlags.IsFirst) != 0;
    public static bool IsExpectingValue(this StateFlags a) => (a & StateFlags.ExpectingValue) != 0;

    // The obfuscator's instance slot; the program never sets it.
    internal static object Wy82;

    /// <summary>
    /// True only while Wy82 is null; assigning any object makes it false.
    /// </summary>
    internal static bool IsNotInitialized() => Wy82 == null;
  }
}
