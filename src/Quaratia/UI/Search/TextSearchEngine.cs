/*
 * Finds every occurrence of a search string in a text and returns each hit as a TextMatch. It can
 * ignore case by lowering both the text and the term. Search returns the hits either lazily or as
 * a list built up front, and matching reads the current MatchCase and SearchText at each step.
 */
using System;
using System.Collections.Generic;
using StringHelper = global::MelsaVan.StringExtensions;
using SearchEngine = global::FXy.IXb;

namespace Quaratia.UI.Search
{
    public class TextSearchEngine : SearchEngine
    {
        private bool _MatchCase;
        private string _SearchText;
        private bool _BufferResults;

        public TextSearchEngine()
        {
            SearchText = "";
            MatchCase = true;
        }

        public bool MatchCase
        {
            get { return _MatchCase; }
            set { _MatchCase = value; }
        }

        public string SearchText
        {
            get { return _SearchText; }
            set { _SearchText = value; }
        }

        public bool BufferResults
        {
            get { return _BufferResults; }
            set { _BufferResults = value; }
        }

        private string GetSearchTerm()
        {
            if (!MatchCase)
            {
                return SearchText.ToLower();
            }
            return SearchText;
        }

        private IEnumerable<TextMatch> FindMatches(string text)
        {
            if (StringHelper.IsNullOrEmpty(text))
            {
                yield break;
            }
            int index = 0;
            while (index >= 0 && index < text.Length)
            {
                string source = MatchCase ? text : text.ToLower();
                index = source.IndexOf(GetSearchTerm(), index);
                if (index < 0)
                {
                    yield break;
                }
                // The length is taken from SearchText, so the lowered term and the original report
                // the same length.
                yield return new TextMatch(index, SearchText.Length);
                // The scan moves on by one position rather than by the match length, so hits can
                // overlap: "aa" in "aaa" yields indexes 0 and 1.
                index++;
            }
        }

        public IEnumerable<TextMatch> Search(string text)
        {
            // Copying into a list runs the whole scan now. Otherwise the scan runs only when the
            // caller enumerates, with the property values at that time.
            if (BufferResults)
            {
                IEnumerable<TextMatch> matches = new List<TextMatch>(FindMatches(text));
                return matches;
            }
            return FindMatches(text);
        }
    }
}
