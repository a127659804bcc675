/*
 * Substitutes replacement text for named tokens in a string. Callers first register
 * name-to-replacement pairs, matched without regard to case. They then add tokens, and only tokens
 * whose name has a pair are kept. Apply writes each kept token's replacement over its name at its
 * Location.
 */
namespace Uxyx
{
    using System.Collections.Generic;
    using YxyQ;

    public class TokenReplacer
    {
        private readonly Dictionary<string, string> replacements;
        private readonly List<Token> tokens;
        public TokenReplacer() {
            replacements = new Dictionary<string, string>();
            tokens = new List<Token>();
        }

        public void AddReplacement(string name, string replacement)
        {
            // Dictionary.Add throws if two names differ only in case.
            replacements.Add(name.ToLower(), replacement);
        }

        public void AddToken(Token token)
        {
            if (!replacements.ContainsKey(token.Name.ToLower()))
                return;
            tokens.Add(token);
        }

        public void Clear()
        {
            // Only the collected tokens are dropped, and the registered replacements stay for the
            // next run.
            tokens.Clear();
        }

        public string Apply(string text) {
            // Sorting by descending Location lets each splice leave earlier offsets valid. For
            // example, with "a+bb", a mapped to "10" and bb to "2", bb at 2 goes first to give
            // "a+2", then a at 0 gives "10+2".
            tokens.Sort((x, y) => y.Location - x.Location);
            foreach (Token token in tokens)
                text = text.Substring(0, token.Location) + replacements[token.Name.ToLower()] +
                    text.Substring(token.Location + token.Name.Length);
            return text;
        }
    }
}
