/*
 * A txaS that wraps a single NxAU colour in DWiO. It passes that colour to a new Dxup, compares
 * instances by colour, scales the colour's alpha for opacity, and writes the colour out as
 * dictionary entries.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Hxap
{
	public class WxaW : SxaK.txaS
	{
		public override GxQJ.NxQk YChF(nxqb.IPointQuad context)
		{
			return new hxuX.Dxup(this.DWiO);
		}
		public WxaW(nxAg.NxAU color)
		{
			this.DWiO = color;
		}

		public override bool Equals(object obj)
		{
			WxaW other = obj as WxaW;
			return other != null && this.DWiO == other.DWiO;
		}

		public override nxAg.NxAU OChY()
		{
			return this.DWiO;
		}

		internal override void mChi(double opacity)
		{
			this.DWiO = SxaK.txaS.BWiT(opacity, this.DWiO);
		}

		internal override Dictionary<string, string> TCha(bool alternate, out XElement element)
		{
			string text;
			string key;
			string key2;
			// The alternate flag swaps the keys. The key that gets the fixed value in one mode
			// gets the colour in the other.
			if (alternate)
			{
				text = wxDc.FxDB.bJku(532578);
				key = wxDc.FxDB.bJku(532594);
				key2 = wxDc.FxDB.bJku(271158);
			}
			else
			{
				text = wxDc.FxDB.bJku(271158);
				key = wxDc.FxDB.bJku(404038);
				key2 = wxDc.FxDB.bJku(532578);
			}
			Dictionary<string, string> dictionary = new Dictionary<string, string>
			{
				{
					text,
					this.DWiO.smow()
				},
				{
					key2,
					wxDc.FxDB.bJku(271380)
				}
			};
			// The entry under key is added only when IsOne with tolerance 1E-05 rejects cmok();
			// for example 0.5 gives a third entry, while 1 leaves two.
			if (!global::Shared.Numerics.NumberExtensions.IsOne(this.DWiO.cmok(), 1E-05))
			{
				dictionary[key] = global::MelsaVan.StringExtensions.ToCultureString(this.DWiO.cmok());
			}
			// No element is produced; the whole output is in the dictionary.
			element = null;
			return dictionary;
		}

		public nxAg.NxAU DWiO;
		private static WxaW Md6E;
        internal static bool wd66()
        {
            return Md6E == null;
        }

        internal static WxaW Sd6f()
        {
            return Md6E;
        }
	}
}
