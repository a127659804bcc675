/*
 * Holds six independent boolean flags, each written by one setter method and read back by one
 * getter method in matching pairs. No method reads or changes another flag, and every flag is
 * false until its setter is first called.
 */
namespace PIEQ
{
	public class RIEo
	{
		private bool firstFlag;
		private bool secondFlag;
		private bool thirdFlag;
		private bool fourthFlag;
		private bool fifthFlag;
		private bool sixthFlag;

		public void XIEv(bool value)
		{
			this.firstFlag = value;
		}

		public bool hIEf()
		{
			return firstFlag;
		}

		public void IIE0(bool value)
		{
			secondFlag = value;
		}

		public bool RIEe()
		{
			return secondFlag;
		}

		public void IIEZ(bool value)
		{
			thirdFlag = value;
		}

		public bool CIEX()
		{
			return thirdFlag;
		}

		public void TIEK(bool value)
		{
			fourthFlag = value;
		}

		public bool XIEu()
		{
			return fourthFlag;
		}

		public void AIEk(bool value)
		{
			fifthFlag = value;
		}

		public bool VIEa()
		{
			return fifthFlag;
		}

		public void KIEC(bool value)
		{
			sixthFlag = value;
		}

		public bool qIED()
		{
			return sixthFlag;
		}
	}
}
