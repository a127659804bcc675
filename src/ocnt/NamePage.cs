/*
 * A page that draws its name: NameText looks up a brush for curName on every access, and KLZy
 * paints it into rect p.
 */
using scu3;

namespace ocnt
{
	public class NamePage : hcuY
	{
		readonly string curName;
		
		public NamePage(xcSS.tcSZ id, string curName): base(id) 
		{
			this.curName = curName;
		}

		private uABq.BrushBase NameText
		{
			get
			{
				KABK.fABu name = gUig.yUir.zUBD().zUru(curName);
				return name.pABp();
			}
		}

		protected override void KLZy(xAkU.PAk1 dc, global::Geometry.Rect p)
		{
			dc.aFg7(NameText, p);
		}
	}
}
