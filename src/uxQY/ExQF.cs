/*
 * Wraps another NxQk and forwards nearly every member to it, so the wrapper behaves like the
 * wrapped object. There are two exceptions: Color writes reach the wrapped object only while the
 * shared static tdq2 is unset, and Indeterminate is fixed at true.
 */
using System.Drawing;
using GxQJ;
namespace uxQY
{
    public class ExQF : NxQk
    {
        public NxQk zmA0()
        {
            return inner;
        }

        /// <summary>
        /// The wrapped object is set once here and not checked, so a null argument surfaces only
        /// when a forwarded member is first used.
        /// </summary>
        public ExQF(NxQk gray)
        {
            inner = gray;
        }

        private readonly NxQk inner;

        /// <summary>
        /// Shared by every instance: while it holds any value, Color assignments on all wrappers
        /// are silently dropped.
        /// </summary>
        internal static ExQF tdq2;

        public override nxAg.NxAU Color
        {
            get
            {
                return zmA0().Color;
            }
            set
            {
                if (ExQF.tdq2 == null)
                {
                    zmA0().Color = value;
                }
            }
        }

        public override bool wCxn()
        {
            return zmA0().wCxn();
        }

        public override bool IsTransparent
        {
            get
            {
                return zmA0().IsTransparent;
            }
        }

        public override bool pCxt()
        {
            return zmA0().pCxt();
        }

        public override bool uCxl()
        {
            return zmA0().uCxl();
        }

        public override yxAb.GxAR MCx1(nxqb.IPointQuad imgAtt, bool bEditMode = false)
        {
            return zmA0().MCx1(imgAtt, bEditMode);
        }

        public override yxAb.GxAR aCxG(gxqi.Qxqy data)
        {
            return zmA0().aCxG(data);
        }

        /// <summary>
        /// Reports true regardless of the wrapped object.
        /// </summary>
        public override bool Indeterminate
        {
            get
            {
                return true;
            }
        }
        public override NxQk yCxE()
        {
            return zmA0().yCxE();
        }
        public override double Evaluate(out NxQk result)
        {
            return zmA0().Evaluate(out result);
        }
        /// <summary>
        /// Any two ExQF instances compare equal, whatever objects they wrap.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ExQF;
        }
        public override int GetHashCode()
        {
            return zmA0().GetHashCode();
        }
		internal static ExQF Jdqc()
		{
			return ExQF.tdq2;
		}

		/// <summary>
		/// True exactly when the Color setter would forward assignments.
		/// </summary>
		internal static bool edqj()
		{
			return ExQF.tdq2 == null;
		}
	}
}
