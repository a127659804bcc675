/*
 * Abstract base class that keeps a Polynomial and a list of recorded values, each with a count and
 * an odd-count flag, and lists them within optional bounds set by PTJn. Subclasses record values
 * through MC5v. pTJp yields every value inside the bounds, inclusive, while UTJA yields only
 * odd-count values strictly inside them.
 */
using System.Collections.Generic;
using System.Linq;
using Numerics;

namespace oUw
{
	public abstract class fUn
	{
		protected double kTJL;

		protected double JTJz;

		protected double BTuw;

		protected double tTut;

		protected double dTuh;

		protected double gTuM;

		protected readonly Polynomial aTuy;

		protected List<kN4> HTuT;

		public bool OTu0;

		[System.Runtime.CompilerServices.SpecialName]
		public IEnumerable<double> pTJp()
		{
			// A NaN bound leaves that side open, so its filter is skipped.
			IEnumerable<kN4> fromLower = ((!double.IsNaN(dTuh)) ? from item in HTuT
				where item.QT7G >= dTuh
				select item : ((IEnumerable<kN4>)HTuT));
			IEnumerable<kN4> inRange = ((!double.IsNaN(gTuM)) ? from item in fromLower
				where item.QT7G <= gTuM
				select item : fromLower);
			return from item in inRange
				select item.QT7G;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public IEnumerable<double> UTJA()
		{
			IEnumerable<kN4> fromLower = ((!double.IsNaN(dTuh)) ? from item in HTuT
				where item.QT7G > dTuh
				select item : ((IEnumerable<kN4>)HTuT));
			IEnumerable<kN4> inRange = ((!double.IsNaN(gTuM)) ? from item in fromLower
				where item.QT7G < gTuM
				select item : fromLower);
			return from item in inRange
				where item.KT7I
				select item.QT7G;
		}

		protected fUn(Polynomial source)
		{
			VxDz.txDm.oWct5B();
			kTJL = double.NaN;
			JTJz = double.NaN;
			BTuw = double.NaN;
			tTut = double.NaN;
			dTuh = double.NaN;
			gTuM = double.NaN;
			aTuy = source;
			HTuT = new List<kN4>();
			OTu0 = false;
		}

		protected virtual void MC5v(double a, int b = 1)
		{
			// A count of 3 flags true and 2 false; a negative odd count gives remainder -1 here,
			// so it flags false.
			bool isOdd = b % 2 == 1;
			kN4 entry = new kN4();
			entry.QT7G = a;
			entry.nT7E = b;
			entry.KT7I = isOdd;
			HTuT.Add(entry);
		}

		public static bool vTJS(double a, double b, double c)
		{
			double upper = default(double);
			double lower = default(double);
			// Bounds may come in either order, so a=2, b=5, c=1 returns true.
			global::Shared.Numerics.NumberExtensions.Order(b, c, out lower, out upper);
			if (a >= lower)
			{
				return a <= upper;
			}
			return false;
		}

		public void PTJn(double a, double b)
		{
			dTuh = a;
			gTuM = b;
		}

		protected class kN4
		{
			public double QT7G;

			internal int nT7E;

			public bool KT7I;

			public double gT7l;

			public double XT7Z;

			public kN4()
			{
				VxDz.txDm.oWct5B();
			}
		}
	}
}
