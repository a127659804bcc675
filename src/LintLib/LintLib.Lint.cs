/*
 * Holds one shared regular expression, built once by the static constructor from a stored pattern
 * string.
 */
namespace LintLib {
  internal abstract class Lint {
    internal static readonly System.Text.RegularExpressions.Regex InvocationPattern;
    static Lint() {
      InvocationPattern = new System.Text.RegularExpressions.Regex(lLQ0.ELQe.ULf1(554352));
    }
  }
}
