/*
 * Calls RUm.PUp.V2YK with a looked-up string and an empty callback.
 */
namespace iRE {
	public abstract class fRT {
		public static void I2b3() {
			RUm.PUp.V2YK(fraD.xraI.qESJ(289540), delegate
			{
			});
		}

		private static void DoNothing() {
		}
	}
}
