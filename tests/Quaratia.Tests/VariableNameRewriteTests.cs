using Uxyx;
using YxyG;
using Xunit;

namespace Quaratia.Tests
{
    // Variables, renamed (build C's Uxyx.TokenReplacer): the variable names found in a text are swapped for
    // their new names whatever their case, spliced from the last one back so earlier offsets stay right; a name
    // with no new name stays as written, and after Clear the same replacer serves the next text.
    public class VariableNameRewriteTests
    {
        private static IdentifierToken Use(string text, string name, int from = 0)
        {
            return new IdentifierToken(name, name, false) { Location = text.IndexOf(name, from, System.StringComparison.Ordinal) };
        }

        [Fact]
        public void EveryUseTakesItsNewNameWhateverItsCaseAndOtherNamesStay()
        {
            var replacer = new TokenReplacer();
            replacer.AddReplacement("Total", "OrderTotal");
            replacer.AddReplacement("n", "count");

            const string text = "[[total + N]] of [[Total]] for [[other]]";
            replacer.AddToken(Use(text, "Total"));
            replacer.AddToken(Use(text, "total"));
            replacer.AddToken(Use(text, "other"));
            replacer.AddToken(Use(text, "N"));
            Assert.Equal("[[OrderTotal + count]] of [[OrderTotal]] for [[other]]", replacer.Apply(text));

            replacer.Clear();
            const string next = "[[n]] items";
            Assert.Equal(next, replacer.Apply(next));
            replacer.AddToken(Use(next, "n"));
            Assert.Equal("[[count]] items", replacer.Apply(next));
        }
    }
}
