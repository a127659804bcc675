/*
 * Holds five shared string tables, each filled once from fraD.xraI.qESJ lookups; the class is
 * abstract and has no instance members.
 */
namespace MrbE
{
	public abstract class UrbT
	{
		public static readonly string[] Nn09;

		public static readonly string[] Ln0m;

		public static readonly string[] Jn0U;

		public static readonly string[] Cn0Q;

		public static readonly string[] rn0L;

		/// <summary>
		/// Runs before any of these fields is first read, so readers never see them null; lengths
		/// are 4, 1, 1, 2 and 3.
		/// </summary>
		static UrbT()
		{
			Lraj.eraw.uYtZJ6();
			Nn09 = new string[4] { fraD.xraI.qESJ(72222), fraD.xraI.qESJ(72234), fraD.xraI.qESJ(526508), fraD.xraI.qESJ(526520) };
			Ln0m = new string[1] { fraD.xraI.qESJ(2594) };
			Jn0U = new string[1] { fraD.xraI.qESJ(72166) };
			Cn0Q = new string[2] { fraD.xraI.qESJ(208278), fraD.xraI.qESJ(526534) };
			rn0L = new string[3] { fraD.xraI.qESJ(79818), fraD.xraI.qESJ(526548), fraD.xraI.qESJ(526560) };
		}
	}
}
