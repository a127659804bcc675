/*
 * A TLx keeps a client and a zYA.yYH settings object. Its sC4k sets itself up once, limiting
 * choices to objects that RepeaterFunctions.Linkable accepts, then applies the settings and runs
 * the base logic.
 */
using System;
using Quaratia.Platform;

namespace cLd
{
	public class TLx : Fyd.hyx
	{
		public TLx(hdw.Xdn a, YL7.eLQ b, zYA.yYH c) : base(b, true)
		{
			this.Client = a;
			this.Shd0(c);
		}

		public zYA.yYH EhdT()
		{
			return this.settings;
		}

		public void Shd0(zYA.yYH a)
		{
			this.settings = a;
		}

		public override void sC4k()
		{
			// The setup steps run only while iMGV is null.
			if (this.iMGV() == null)
			{
				this.MMZF();
				this.zMZV();
				Predicate<Gxd9.MxdE> predicate = obj => Quaratia.DocumentModel.Objects.RepeaterFunctions.Linkable(obj);
				this.gMZn(SpecialWidgets.None, Quaratia.Platform.Containers.None, Quaratia.Platform.Containers.All, predicate);
			}
			// Runs on every call, so settings passed to Shd0 take effect on the next sC4k.
			this.iMZY(null, this.EhdT());
			base.sC4k();
		}

		internal static bool pKc()
		{
			return TLx.NKj == null;
		}

		internal static TLx UKD()
		{
			return TLx.NKj;
		}

		private zYA.yYH settings;

		internal static TLx NKj;
	}
}
