namespace iRE {
	public abstract class fRT {
		public static void I2b3() {
			// The delegate passed to LogBlock is empty, so the block itself does no work.
			Logging.RPProcess.LogBlock(fraD.xraI.qESJ(289540), (System.Action)delegate
			{
			});
		}

		private static void DoNothing() {
		}
	}
}
