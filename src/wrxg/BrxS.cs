/*
 * Carries one zoom request from DrxA.Zoom to its handlers: the scale, the new origin, the anchor
 * point and whether the zoom is finished. All four values are plain get/set pairs and stay at zero
 * or false until the sender fills them.
 */
using GrxE;

namespace wrxg
{
    public class BrxS : System.EventArgs
    {
        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public irxv.srxh RcrE()
        {
            return this.origin;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Kcre(irxv.srxh value)
        {
            this.origin = value;
        }

        public irxv.srxh Anchor
        {
            get
            {
                return this.anchor;
            }
            set
            {
                this.anchor = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool scrR()
        {
            return this.finish;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Gcri(bool value)
        {
            this.finish = value;
        }

        public BrxS()
        {
            Lraj.eraw.uYtZJ6();
        }

        private double scale;

        private irxv.srxh origin;

        private irxv.srxh anchor;

        /// <summary>
        /// True when the sender marked this as the final step of the zoom; Zoom passes false unless
        /// told otherwise.
        /// </summary>
        private bool finish;
    }
}
