/*
 * Builds a package-contents step of an import sequence whose tree control lists either pages or
 * masters, as chosen by the virtual OC44. The constructor creates the tree, then YhPi stores the
 * import context and LoadContents fills the tree from the context's package. GC46 later hands the
 * tree's Qt7w result back to the context.
 */
using Quaratia.Client.Import;
using bC0;
using global::MelsaVan.Models.Grid;
using dax;
using eCh;
using hVv;
using QaQ;
using SxQx = global::Quaratia.RectD;
using uuw;
using VQs;
using VxDz;
using wfu;
using wxDc;
using MelsaVan.Models.Grid;

namespace MCz
{
	public class zCm : GridTrackSizeList, SCc
	{
		protected zCm(jCt context)
		{
			txDm.oWct5B();
			nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			Oshq(new GridTrackSize[]
			{
				GridTrackSize.OneProportion
			});
			// OC44 is virtual and is called from the constructor, so an override runs before any
			// derived constructor body and must not rely on derived fields.
			this.contentTree = ((OC44() != ImportType.Masters) ? new maA() : new Oun());
			this.contentTree.iFm(true);
			this.contentTree.XF0(false);
			Ofq frame = new Ofq();
			frame.psgq(false);
			frame.Content = this.contentTree;
			frame.Margin = new SxQx(1.0, 0.0, 0.0, 0.0);
			AddControl(new tAz(this.contentTree, 10.0, 5.0), true);
			AddControl(frame, true);
			// Must come after the tree is created, since LoadContents writes into contentTree.
			YhPi(context);
			XC4s();
		}

		public jCt EC4R()
		{
			return this.importContext;
		}

		public void YhPi(jCt value)
		{
			this.importContext = value;
			LoadContents();
		}

		public string Title
		{
			get
			{
				return VV2.IT1i("{0} Package Contents", new object[]
				{
					(OC44() != ImportType.Masters) ? VV2.DT1g("Page") : VV2.DT1g("Masters")
				});
			}
		}

		protected virtual ImportType OC44()
		{
			return ImportType.Pages;
		}

		public string Description
		{
			get
			{
				if (OC44() == ImportType.Masters)
				{
					return VV2.DT1g(FxDB.bJku(96412));
				}
				return VV2.DT1g(FxDB.bJku(96310));
			}
		}

		public void GC46()
		{
			// Only Pages goes to ShiL; every other ImportType goes to zhgt, including values other
			// than Masters.
			if (OC44() == ImportType.Pages)
			{
				EC4R().ShiL(this.contentTree.Qt7w());
			}
			else
			{
				EC4R().zhgt(this.contentTree.Qt7w());
			}
		}

		private void LoadContents()
		{
			this.contentTree.Rt8B(EC4R().Rhi8().Q09P());
			// Pages use the package Sitemap and Chij(), while masters use DefaultConfiguration and uhgw().
			// Together with Rt8B, these feed the tree from one package source.
			if (OC44() != ImportType.Masters)
			{
				this.contentTree.QCDk(EC4R().Rhi8().Q09P().Sitemap);
				this.contentTree.ot7t(EC4R().Chij());
			}
			else
			{
				this.contentTree.QCDk(EC4R().Rhi8().Q09P().DefaultConfiguration);
				this.contentTree.ot7t(EC4R().uhgw());
			}
		}

		protected virtual void XC4s()
		{
			EC4R().ihiN(ImportSteps.SelectMasters);
		}

		private readonly tas contentTree;

		private jCt importContext;
	}
}
