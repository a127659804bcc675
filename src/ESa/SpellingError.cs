/*
 * Holds one spelling error, made of its type, the start and length of the flagged span and the
 * word, plus a static slot for a shared instance.
 */
using Quaratia.Client.SpellCheck;

namespace ESa
{
  public class SpellingError
  {
    private readonly SpellingErrorType errorType;
    private readonly int start;
    private readonly int length;
    private readonly string word;

    /// <summary>
    /// Nothing in this class assigns it, so it stays null until set elsewhere.
    /// </summary>
    internal static SpellingError shared;

    /// <summary>
    /// Values are stored unchecked: a negative start or length, or a null word, is kept as given.
    /// </summary>
    public SpellingError(SpellingErrorType errorType, int start, int length, string word)
    {
      Lraj.eraw.uYtZJ6();

      this.errorType = errorType;
      this.start = start;
      this.length = length;
      this.word = word;
    }

    public SpellingErrorType ErrorType => this.errorType;

    public int GetStart() => this.start;

    public int GetLength() => this.length;

    public string GetWord() => this.word;

    internal static bool IsSharedMissing() => SpellingError.shared == null;

    internal static SpellingError GetShared() => SpellingError.shared;
  }
}
