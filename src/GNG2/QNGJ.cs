/*
 * Abstract base view that keeps an L1LY.R1LB configuration behind a virtual property; its
 * constructor makes a fixed series of base setup calls.
 */
using Quaratia;
using Quaratia.Platform;

namespace GNG2
{
    public abstract class qNGJ : YUp2.JUpJ
    {
        private L1LY.R1LB configuration;

        protected qNGJ()
        {
            dLvA.DLvO.MTTr();
            MUzj(true);
            eOsH(Quaratia.Platform.BorderStyle.None);
            eUzG(true);
            SUzs(new BAW8.BoundingBox(5.0, 0.0, 0.0, 0.0));
        }

        public virtual L1LY.R1LB Configuration
        {
            get
            {
                return configuration;
            }
            set
            {
                // Stores the value as given, null included.
                configuration = value;
            }
        }
    }
}
