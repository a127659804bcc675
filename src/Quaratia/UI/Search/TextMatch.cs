/*
 * Immutable record of one search hit, holding its start position in the searched text and its
 * length.
 */
using Quaratia;
using System;

namespace Quaratia.UI.Search
{
    public class TextMatch
    {
        public readonly int Index;
        public readonly int Length;

        public TextMatch(int index, int length)
        {
            Index = index;
            Length = length;
        }
    }
}
