/*
 * Edits an object style of type zO8b in a Tgpw dialog and shows it on the styled objects in the
 * editor's selection. Setup counts how many objects use the edited style, uses that count to turn
 * live preview on or off, and stores a snapshot in savedState. Each preview step resets the
 * targets from that snapshot before it applies the style again. Exit clears the applied style and
 * the view state. Style is seeded from a merge of the selection, with override flags read from the
 * first styled object's chain.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using DArE;
using Dgpd;
using eI6b;
using eIpl;
using eVaz;
using FVnq;
using Quaratia.Styling;
using MAOu;
using pA5n = global::Geometry.Rect;
using rVnT;
using StyleSupport;
using tA1v;
using UO8i;
using VOPp;
using XA19;

namespace SgpM
{
	public partial class ggpA : Tgpw<zO8b>
	{
		private readonly List<FI6j> targetObjects;

		private List<TextRectObject> textRects;

		private bool livePreview;

		private readonly VArG savedState;

		/// <summary>
		/// Each text rectangle gets a NaN rect for gy2g; setting the list to null makes a second
		/// Dispose skip the loop.
		/// </summary>
		public override void Dispose()
		{
			if (textRects != null)
			{
				foreach (TextRectObject textRect in textRects)
				{
					textRect.gy2g = pA5n.NaN;
				}
				textRects = null;
			}
			base.Dispose();
		}

		public static zO8b Hgpq(object owner, zO8b initialStyle = null)
		{
			using ggpA dialog = new ggpA((aVnH)owner, initialStyle);
			return dialog.ogph();
		}

		protected override pAOZ<zO8b> bLlT()
		{
			return Client.hLn7().StyleSheet;
		}

		protected override zO8b OLlj()
		{
			if (Client.nLeg() is FI6j selected)
			{
				return selected.UI8W();
			}
			return null;
		}

		protected override void PLlb()
		{
			foreach (zO8b item in RgzU())
			{
				vAUD.LAU7.SAOU(item, null);
			}
		}

		protected override void ULli()
		{
			// Only 25 or fewer matching descendants enable live preview: 25 gives true and
			// GNNP(125), while 26 turns preview off.
			int count = mVap.Count<FI6j>(DiagramObjectExtensions.Descendants(targetObjects, false, true, true, true, false, false, null), UsesEditedStyle);
			livePreview = count <= 25;
			SgzA().GNNP(count * 5);
			savedState.EArw(sgze());
		}

		protected override void TLlB()
		{
			if (bVnM.pVnL(Client) == null)
			{
				return;
			}
			// With a null Editor the using statement has nothing to dispose and the body still
			// runs.
			using (Editor?.lcUz(true))
			{
				bVnM.pVnL(Client).yyU6(true, null);
				if (Pgzw())
				{
					foreach (FI6j item in StyledSelection())
					{
						item.fIPu(Mgzd());
					}
				}
			}
		}

		protected override void DLlY()
		{
			// Without live preview, edits are not pushed to the objects from here.
			if (!livePreview)
			{
				return;
			}
			if (bVnM.pVnL(Client) == null)
			{
				return;
			}
			foreach (FI6j item in targetObjects)
			{
				// Every target is reset from savedState before the style is applied again.
				item.TLRC(savedState);
			}
			ReferenceDiagramObject.MyPq.Clear();
			if (Pgzw())
			{
				foreach (FI6j item in StyledSelection())
				{
					item.fIPu(Mgzd());
				}
			}
		}

		protected override void xLl3()
		{
			// A False value in either setting becomes IGNORE before the base exit runs; the ! only
			// silences null warnings, so a null result throws.
			if (nI9b.oI9j.False(ogzy().qOJF()!.Value))
			{
				ogzy().qOJF()!.Value = BoolOverride.IGNORE;
			}
			if (nI9b.oI9j.False(ogzy().SOJ9()!.Value))
			{
				ogzy().SOJ9()!.Value = BoolOverride.IGNORE;
			}
			if (Pgzw())
			{
				using (IEnumerator<FI6j> enumerator = StyledSelection().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						enumerator.Current.fIPu(null);
					}
				}
			}
			if (Client.VLeN() is { } view)
			{
				view.oIC9(null);
			}
			base.xLl3();
		}

		private IEnumerable<FI6j> StyledSelection()
		{
			return mVap.CVkx<FI6j>(Editor.Selection, obj => CapabilityExtensions.StyleName(obj.Capabilities));
		}

		private StyleStack<zO8b> SelectionStyleChain()
		{
			List<FI6j> selection = StyledSelection().lVD1();
			if (selection.WV67())
			{
				return null;
			}
			FI6j first = selection.First();
			// A table is replaced by its first cell and a tree root by its first child before
			// wI8D() is read; First() throws on an empty table or a childless root.
			if (first is Table table)
			{
				first = table.AllTableCells.First();
			}
			else if (first is TreeNodeObject { IsTreeRoot: true } treeNodeObject)
			{
				first = treeNodeObject.ChildNodes.First();
			}
			return first.wI8D();
		}

		protected override bool WLlG()
		{
			return StyledSelection().yV7Q();
		}

		protected override void ILlE()
		{
			List<FI6j> selection = StyledSelection().lVD1();
			if (selection.WV67())
			{
				return;
			}
			zO8b mergedStyle = DiagramObjectExtensions.MakeStyle(selection, lLQ0.ELQe.ULf1(132312), null);
			mergedStyle.Overrides = false;
			foreach (zO8b style in SelectionStyleChain().vVRd().qVCM(2))
			{
				zO8b baseStyle = (zO8b)style.BaseStyle;
				foreach (lA1f prop in mergedStyle.Props.WO53(vAUD.LAU7.TAO9()))
				{
					prop.Overridden |= style[prop.Name].Overridden() || (baseStyle != null && baseStyle[prop.Name].Overridden());
				}
				// These two flags are cleared on every pass, so the chain never leaves them
				// overridden; the typeface check below forces YOJy, kOJU and AOJA to overridden.
				mergedStyle.qOJF().Overridden = false;
				mergedStyle.SOJ9().Overridden = false;
				if (!style.Typeface.IAhy(false) && (baseStyle == null || !baseStyle.Typeface.IAhy(false)))
				{
					continue;
				}
				mergedStyle.YOJy().Overridden = true;
				mergedStyle.YOJy().Overridden = true;
				mergedStyle.kOJU().Overridden = true;
				mergedStyle.AOJA().Overridden = true;
			}
			// Properties that the merge left indeterminate lose both flags.
			foreach (lA1f prop in VOPp.oOP2.Indeterminate(mergedStyle.Props))
			{
				prop.Indeterminate = false;
				prop.Overridden = false;
			}
			// Loading, dNNh and SAOU all run inside the scope that Style.HO4G() opens.
			using (Style.HO4G())
			{
				Style.hO4m(ogzh() ? mergedStyle.DO46() : mergedStyle.Props, false, false);
				SgzA().dNNh();
				vAUD.LAU7.SAOU(Style, null);
			}
		}

		private bool UsesEditedStyle(FI6j obj)
		{
			return obj.cIPn(sgze());
		}
	}
}
