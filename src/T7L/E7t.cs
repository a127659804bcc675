/*
 * Holds three independent boolean flags, each with a getter and setter; all start false, and
 * nothing here links them.
 */
using Quaratia.Platform;
using g7i;


namespace T7L {
	public class E7t: Q7X {

		
		bool firstFlag;
		public bool Xq9E() { return firstFlag; }
		public void Tq9e(bool a) { firstFlag = a;  }

		
		bool secondFlag;
		public bool uq9u() { return secondFlag; }
		public void tq9l(bool a) { secondFlag = a;  }

		
		bool thirdFlag;
		public bool Nq9i() { return thirdFlag; }
		public void Sq93(bool a) { thirdFlag = a;  }

}}
