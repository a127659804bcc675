/*
 * Step that carries an nxa7 in wWxy, which Rxas.hWxW folds into its running transform.
 */
namespace Rxuf
{
	internal class WxuO : Uxu0.Cxut
	{
		public WxuO()
		{
		}
		internal static bool Rd6R()
		{
			return Gd6A == null;
		}

		internal static WxuO id67()
		{
			return Gd6A;
		}

		internal Kxaq.nxa7 wWxy;
		internal static WxuO Gd6A;
	}
}
