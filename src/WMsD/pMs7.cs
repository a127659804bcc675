/*
 * Stores a block of `count` samples at positions start, start+step, start+2·step and so on, each
 * sample being a row of zM9T values. The rows are int arrays when the sample type is the enum
 * default and byte arrays when it is BYTE; the other array stays null. bMsC, zMsR and pMs6 convert
 * between positions and row indices, and TMsP wraps one row in a dMFh stamped with its position.
 */
using YMFo;
using pMFH;
using LMTN;
using uMTr;
using dLvA;
using lLQ0;

namespace WMsD
{
	public class pMs7
	{
		internal readonly int dM99;

		internal readonly int EM9H;

		/// <summary>
		/// Length of every sample row, taken from the format according to the constructor's flag
		/// argument.
		/// </summary>
		internal readonly int zM9T;

		private bMF9 format;

		private dMFh.ESampleType sampleType;

		private bool flag;

		private int start;

		private int count;

		private int step;

		private int[][] intSamples;

		private byte[][] byteSamples;

		public bMF9 NMs5()
		{
			return format;
		}

		private void SetFormat(bMF9 value)
		{
			format = value;
		}

		public dMFh.ESampleType WMsJ()
		{
			return sampleType;
		}

		private void SetSampleType(dMFh.ESampleType value)
		{
			sampleType = value;
		}

		public bool MMsz()
		{
			return flag;
		}

		private void SetFlag(bool value)
		{
			flag = value;
		}

		public int LM9g()
		{
			return start;
		}

		private void SetStart(int value)
		{
			start = value;
		}

		public int GM9V()
		{
			return count;
		}

		private void SetCount(int value)
		{
			count = value;
		}

		public int FM91()
		{
			return step;
		}

		private void SetStep(int value)
		{
			step = value;
		}

		public int[][] sM9A()
		{
			return intSamples;
		}

		private void SetIntSamples(int[][] value)
		{
			intSamples = value;
		}

		public byte[][] zM9L()
		{
			return byteSamples;
		}

		private void SetByteSamples(byte[][] value)
		{
			byteSamples = value;
		}

		public pMs7(bMF9 format, dMFh.ESampleType sampleType, bool flag, int start, int count, int step)
		{
			DLvO.MTTr();
			SetFormat(format);
			EM9H = format.OMFY;
			dM99 = format.sMFj;
			SetSampleType(sampleType);
			// The stored flag is true when the argument is true or format.fMFw is false, but zM9T
			// below uses the raw argument.
			SetFlag(flag ? true : !format.fMFw);
			SetStart(start);
			SetCount(count);
			SetStep(step);
			zM9T = flag ? format.iMFd : format.eMFm;
			if (sampleType == default(dMFh.ESampleType))
			{
				SetIntSamples(new int[count][]);
				for (int i = 0; i < count; i++)
				{
					sM9A()[i] = new int[zM9T];
				}
				SetByteSamples(null);
				return;
			}
			// Any sample type other than the default and BYTE throws, so exactly one of the two
			// row arrays is ever built.
			if (sampleType != dMFh.ESampleType.BYTE)
			{
				throw new tMTg(ELQe.ULf1(527476));
			}
			SetByteSamples(new byte[count][]);
			for (int j = 0; j < count; j++)
			{
				zM9L()[j] = new byte[zM9T];
			}
			SetIntSamples(null);
		}

		/// <summary>
		/// Gives the nearest valid index, clamped to [0, count-1]. With start 10 and step 5,
		/// position 32 gives 22/5 = 4. Integer division truncates toward zero, so position 8 gives
		/// 0.
		/// </summary>
		public int bMsC(int position)
		{
			int index = (position - LM9g()) / FM91();
			if (index < 0)
			{
				return 0;
			}
			if (index >= GM9V())
			{
				return GM9V() - 1;
			}
			return index;
		}

		public int zMsR(int position)
		{
			position -= LM9g();
			// Only exact grid positions map to an index. With start 10 and step 5, position 25
			// gives 3, while 27 or 5 gives -1.
			int index = (position < 0 || position % FM91() != 0) ? (-1) : (position / FM91());
			if (index >= GM9V())
			{
				return -1;
			}
			return index;
		}

		/// <summary>
		/// Inverse of zMsR: index 3 with start 10 and step 5 gives 25.
		/// </summary>
		public int pMs6(int index)
		{
			return index * FM91() + LM9g();
		}

		public dMFh TMsP(int index)
		{
			if (index < 0 || index >= GM9V())
			{
				string text = ELQe.ULf1(527594) + index.ToString();
				throw new jMTx(text + ELQe.ULf1(527614) + GM9V().ToString());
			}
			dMFh result;
			if (WMsJ() == default(dMFh.ESampleType))
			{
				result = new dMFh(NMs5(), WMsJ(), MMsz(), sM9A()[index], (byte[])null);
			}
			else
			{
				result = new dMFh(NMs5(), WMsJ(), MMsz(), (int[])null, zM9L()[index]);
			}
			// Stamps the sample with its grid position.
			result.SMFJ(pMs6(index));
			return result;
		}
	}
}
