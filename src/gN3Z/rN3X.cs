/*
 * Abstract panel base that applies fixed layout settings when constructed; assigning Configuration
 * stores it in vN3u and recomputes xN3S from it, so the two fields stay in step.
 */
using Quaratia.Platform;
using Wybt;

namespace gN3Z
{
    public abstract class rN3X : YUp2.JUpJ
    {
        protected rN3X()
        {
            dLvA.DLvO.MTTr();
            MUzj(true);
            eOsH(BorderStyle.None);
            eUzG(true);
            SUzs(new BAW8.BoundingBox(5d, 0d, 0d, 0d));
        }

        public virtual Q1iz.O1ip Configuration
        {
            get { return vN3u; }
            set
            {
                vN3u = value;
                xN3S = vN3u.B1Bx().ryEx();
            }
        }

        protected Wybt.zybw xN3S = null;
        protected Q1iz.O1ip vN3u = null;
    }
}
