/*
 * Abstract base on TOLR that keeps an integer tag and computes a position by adding the Location
 * of the control returned by vO9I to this object's own Location. The tag is set through kggK by
 * the constructor and can be read back with lggu.
 */
using System;
using Utilities.Numerics;
using dAPE = global::Quaratia.Geometry.Vector2D;
using f1JK;
using iggh;
using pA5n = global::Geometry.Rect;
using XOFN;
using YOL6;

namespace mggS
{
    public abstract class yggZ : TOLR
    {
        /// <summary>
        /// Written only through kggK, which the constructor calls, so it holds the constructor
        /// argument until kggK is called again.
        /// </summary>
        private int tag;

        public int lggu() { return tag; }

        public void kggK(int value)
        {
            this.tag = value;
        }

        /// <summary>
        /// Rows with no control fall back to dAPE.Zero. Every result is shifted 2 px up.
        /// </summary>
        public virtual dAPE MLKV()
        {
            dAPE? controlLocation = null;
            YOFg ctrl = vO9I();
            if (ctrl != null)
            {
                controlLocation = ctrl.Location;
            }
            dAPE pen = Location;
            dAPE? textPen = controlLocation;
            dAPE result;
            if (textPen.HasValue)
            {
                result = pen + textPen.GetValueOrDefault();
            }
            else
            {
                result = dAPE.Zero;
            }
            // Example: with Location (10, 20) and a control at (5, 5), the sum is (15, 25) and the
            // method returns (15, 23). With no control, it returns (0, -2).
            return result + new dAPE(0, -2);
        }

        protected virtual string eLKI()
        {
            return "";
        }

        protected yggZ(int Tag)
        {
            kggK(Tag);
        }

        protected override void cLWe(EventArgs e)
        {
            // The event argument is not used; COF6 is called with both flags false.
            COF6(false, false);
        }
    }
}
