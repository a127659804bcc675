namespace bxjt
{
	/// <summary>
	/// Resource helper that leaves URLs unchanged and forwards image requests with their scale.
	/// </summary>
	public class Ixjv : aty.Gtb
	{
		/// <summary>
		/// Returns the URL unchanged; cache folder and version are ignored.
		/// </summary>
		public string nCto(string url, string classicCacheFolder, fXY.SXF systemVersion)
		{
			return url;
		}

		public Y2a.I2u oCtj(string id, double scale)
		{
			return Sx4w.lx4n.FBCe(id, scale);
		}

		public Ixjv()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
