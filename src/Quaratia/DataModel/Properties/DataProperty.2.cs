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
            int key = (int)tA1v.lA1f.ReadEntry(propDict, lLQ0.ELQe.ULf1(419426));
            KAUO = !key.IsFlagged();
            kAUA = key.Overridden();
            VFgM(tA1v.lA1f.ReadEntry(propDict, lLQ0.ELQe.ULf1(89310)), version);
        }
    }
}
