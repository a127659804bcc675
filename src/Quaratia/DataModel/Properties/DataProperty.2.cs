using System.Collections.Generic;
using Quaratia.Constants;
using StyleProperties;

namespace Quaratia.DataModel.Properties
{
    public partial class DataProperty<TValue>
    {
        /// <summary>
        /// Reads back what mFgA writes: the packed key (determinate and overridden flags) and the
        /// value. The flags are set directly, so loading raises no change event.
        /// </summary>
        protected void NAUE(PName name, qOZB.iOZi propDict, tV0a.TV0l version)
        {
            Name = name;
            int key = (int)ReadEntry(propDict, lLQ0.ELQe.ULf1(419426));
            KAUO = !key.IsFlagged();
            kAUA = key.Overridden();
            VFgM(ReadEntry(propDict, lLQ0.ELQe.ULf1(89310)), version);
        }

        private static jO6I.xO6V ReadEntry(qOZB.iOZi propDict, string key)
        {
            foreach (KeyValuePair<eO6M.RO6A, jO6I.xO6V> entry in (IEnumerable<KeyValuePair<eO6M.RO6A, jO6I.xO6V>>)propDict)
            {
                if ((string)entry.Key == key)
                {
                    return entry.Value;
                }
            }
            return null;
        }
    }
}
