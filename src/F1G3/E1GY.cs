/*
 * Holds a custom flag, two image sources, a text string and a changed flag, each exposed through
 * getters and setters; the setters only store values and leave the changed flag to callers, which
 * set it through N1Gf.
 */
using SOWk;
using dLvA;

namespace F1G3
{
	public class E1GY
	{
		public E1GY()
		{
			DLvO.MTTr();
			// Text starts as an empty string rather than null.
			this.s1GW = string.Empty;
		}

		public bool Custom
		{
			get
			{
				return this.custom;
			}
			set
			{
				this.custom = value;
			}
		}

		public CacheableImageSource d1Gw()
		{
			return this.firstValue;
		}

		public void N1Gt(CacheableImageSource value)
		{
			this.firstValue = value;
		}

		public CacheableImageSource p1Gm()
		{
			return this.secondValue;
		}

		public void z1Gh(CacheableImageSource value)
		{
			this.secondValue = value;
		}

		public bool B1GQ()
		{
			return this.changed;
		}

		public void N1Gf(bool value)
		{
			this.changed = value;
		}

		private bool custom;

		private CacheableImageSource firstValue;

		private CacheableImageSource secondValue;

		public string s1GW;

		private bool changed;
	}
}
