/*
 * Edits a page style of type gOzE in a Tgpw dialog, taking styles from the page style sheet of
 * Client.hLn7() and from the page that bVnM.pVnL(Client) returns. Applying calls JyUC on that page
 * and, when Pgzw() holds, passes it the edited style through eyUR; exit clears that style and
 * calls zyU7. The dialog's Style is seeded from the page's style chain.
 */
using Dgpd;
using eVaz;
using FVnq;
using Quaratia.Styling;
using MAOu;
using OOzw;
using oyUQ;
using rVnT;
using tA1v;
using VOPp;
using XA19;

namespace IgpY
{
	public partial class XgpB : Tgpw<gOzE>
	{
		/// <summary>
		/// The dialog is disposed by the using declaration after ogph returns; owner must be an
		/// aVnH or the cast throws.
		/// </summary>
		public static gOzE qgp3(object owner, gOzE initialStyle = null)
		{
			using XgpB dialog = new XgpB((aVnH)owner, initialStyle);
			return dialog.ogph();
		}

		protected override pAOZ<gOzE> bLlT()
		{
			return Client.hLn7().PageStyleSheet;
		}

		protected override gOzE OLlj()
		{
			if (bVnM.pVnL(Client) is gyUo page)
			{
				return page.jyOD();
			}
			return null;
		}

		protected override void PLlb()
		{
		}

		protected override void ULli()
		{
		}

		protected override void TLlB()
		{
			if (bVnM.pVnL(Client) == null)
			{
				return;
			}
			// Every change, including each one routed through DLlY, repeats this JyUC call before
			// the edited style is passed on.
			bVnM.pVnL(Client).JyUC(true, true, false, true);
			if (Pgzw())
			{
				bVnM.pVnL(Client).eyUR(Mgzd());
			}
		}

		protected override void DLlY()
		{
			TLlB();
		}

		protected override void xLl3()
		{
			if (bVnM.pVnL(Client) != null)
			{
				if (Pgzw())
				{
					bVnM.pVnL(Client).eyUR(null);
				}
				bVnM.pVnL(Client).zyU7();
			}
			base.xLl3();
		}

		private StyleStack<gOzE> PageStyleChain()
		{
			if (bVnM.pVnL(Client) == null)
			{
				return null;
			}
			return bVnM.pVnL(Client).nyOu();
		}

		protected override bool WLlG()
		{
			return PageStyleChain() != null;
		}

		protected override void ILlE()
		{
			gOzE mergedStyle = PageStyleChain().CreateStyle(lLQ0.ELQe.ULf1(132358));
			mergedStyle.Overrides = false;
			// A property stays overridden once any style from the chain, or that style's base,
			// overrides it, since |= never clears a flag set by an earlier style.
			foreach (gOzE style in PageStyleChain().vVRd().qVCM(1))
			{
				gOzE baseStyle = (gOzE)style.BaseStyle;
				foreach (lA1f prop in mergedStyle.Props.WO53(UO7f.QO7Q.pO7X))
				{
					prop.Overridden |= style[prop.Name].Overridden() || (baseStyle != null && baseStyle[prop.Name].Overridden());
				}
			}
			// ogzh() decides whether Style is loaded from DO46() or from the raw Props.
			Style.hO4m(ogzh() ? mergedStyle.DO46() : mergedStyle.Props, true, false);
		}
	}
}
