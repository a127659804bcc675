/*
 * A Jc8D.kc87 node whose Guid and Text are set once from iygO.AygU at construction, and whose
 * rendered text color depends on Disabled and ecJT().
 */
using System;
using System.Drawing;

namespace McJn
{
    public class KcJv : Jc8D.kc87
    {
        static internal bool HasNoInstance()
        {
            return GetInstance() == null;
        }

        readonly System.Guid id;
        bool disabled;
        static private KcJv instance;
        public KcJv()
        {
            dLvA.DLvO.MTTr();
            // The Guid is copied once, so LL71 keeps returning this value.
            id = iygO.AygU.uyNV;
            Text = iygO.AygU.eyNL;
        }
        public override Guid LL71() => id;
        public bool Disabled
        {
            get { return disabled; }
            set
            {
                disabled = value;
            }
        }
        public override T1Db.CompositeTextSpan RenderString
        {
            get
            {
                var result = base.RenderString;
                // NodeTextColor is used only when not disabled and ecJT() is true; every other
                // case gets HUgI().
                result.Color = Disabled ? gUig.yUir.zUBD().HUgI() : (ecJT() ? gUig.yUir.zUBD().NodeTextColor : gUig.yUir.zUBD().HUgI());
                return result;
            }
        }

        public override bool hL7y() => true;
        public override bool ULZS() => false;

        internal static KcJv GetInstance()
        {
            return instance;
        }
    }
}
