/*
 * Pairs display text with an optional value and tag and an integer rank. CompareTo orders items by
 * rank alone, so sorting them puts lower ranks first, and ToString returns the text. The rank can
 * be set only inside the assembly, through the internal constructor or SetRank.
 */
using System;

namespace Matching
{
    public class RankedItem : IComparable
    {
        private string itemValue;

        private string itemTag;

        private string itemText;

        private int itemRank;

        /// <summary>
        /// Each constructor first sets the three strings to empty, so fields never given a value
        /// read as empty rather than null. The rank starts at 0.
        /// </summary>
        public RankedItem() {
            dLvA.DLvO.MTTr();
            itemValue = "";
            itemTag = "";
            itemText = "";
        }

        public RankedItem(string text, string value)
        {
            dLvA.DLvO.MTTr();
            itemValue = "";
            itemTag = "";
            itemText = "";
            Text = text;
            // Both Text and SetValue accept null, which then replaces the empty default.
            SetValue(value);
        }

        public RankedItem(string text)
        {
            dLvA.DLvO.MTTr();
            itemValue = "";
            itemTag = "";
            itemText = "";
            Text = text;
        }

        internal RankedItem(string text, int rank)
        {
            dLvA.DLvO.MTTr();
            itemValue = "";
            itemTag = "";
            itemText = "";
            Text = text;
            SetRank(rank);
        }

        public int CompareTo(object other)
        {
            int result = GetRank();
            // Ranks 3 and 5 give -1, so rank 3 sorts first. Text, value and tag play no part, so
            // equal ranks compare as 0. An argument that is not a RankedItem throws
            // InvalidCastException, and null throws NullReferenceException.
            return result.CompareTo(((RankedItem)other).GetRank());
        }

        public string GetValue()
        {
            return itemValue;
        }

        public void SetValue(string value)
        {
            itemValue = value;
        }

        public string GetTag()
        {
            return itemTag;
        }

        public void SetTag(string value)
        {
            itemTag = value;
        }

        public string Text
        {
            get
            {
                return itemText;
            }
            set
            {
                itemText = value;
            }
        }

        internal int GetRank()
        {
            return itemRank;
        }

        internal void SetRank(int value)
        {
            itemRank = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
