/*
 * Builds and registers the panel's View menu when vFY2 runs, after hooking the content-change and
 * document-change handlers. BuildViewMenu puts the toolbars, panes, reset, masks and
 * display-toggle entries into a ten-slot array and hands the finished menu to the host via VcUT.
 * It then calls l4X to append toolbox entries to panesMenu. The static constructor supplies K4N,
 * which is the View menu's title. The instance constructor creates G4t before BuildViewMenu wraps
 * it in a menu item.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using BJx;
using C5a;
using DrkD;
using erkJ;
using iej;
using KJL;
using l50;
using Prk1;
using qJV;
using SrkZ;
using urkG;
using yb0;
using YJh;

namespace iNN
{
	public class NNe : Doc.DocumentPanelBase
	{
		public static readonly string K4N;
		private readonly Dictionary<qJK, hrkq> toolboxItems;
		private hrkq toolbarsMenu;
		private MenuItem panesMenu;
		public readonly irkI G4t;

		private void BuildViewMenu()
		{
			this.toolbarsMenu = new hrkq(null, DfF.nf1.i2JE(fraD.xraI.qESJ(20078)), null);
			this.toolbarsMenu.dcLr(new hrkq[]
			{
				new hrkq(Client.KF3R().Ecf5(), DfF.nf1.i2JE(fraD.xraI.qESJ(20100)), null),
				new hrkq(Client.KF3R().JcfA(), DfF.nf1.i2JE(fraD.xraI.qESJ(20130)), null),
				new hrkq(Client.KF3R().ycf4(), DfF.nf1.i2JE(fraD.xraI.qESJ(20186)), null)
			});

			// Each time this runs, OnResetViewExecuted is attached to ResetView's info through
			// ncof, so executing Reset View calls fFKw on the client's siP result.
			Client.KF3R().ResetView.Info.ncof(new EventHandler(this.OnResetViewExecuted));

			hrkq resetViewItem = new hrkq(Client.KF3R().ResetView, DfF.nf1.i2JE(fraD.xraI.qESJ(20218)), null);

			// panesMenu must exist before l4X runs at the end of this method, because l4X adds
			// toolbox items to it.
			this.panesMenu = new MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(20244)), 0);
				this.panesMenu.dcLr(new hrkq[]{
					new hrkq(Client.KF3R().ToggleLeftToolboxes, DfF.nf1.i2JE(fraD.xraI.qESJ(20260)), null),
					new hrkq(Client.KF3R().ToggleRightToolboxes, DfF.nf1.i2JE(fraD.xraI.qESJ(20300)), null),
					hrkq.ycLs
				});

			prkB host = EFY6();
			MenuItem viewMenu = new MenuItem(NNe.K4N, 3);
				// Slots 0 to 9 are all filled below in display order. hrkq.ycLs appears in slot 4
				// and also in the panes submenu.
				hrkq[] items = new hrkq[10];
				items[0] = this.toolbarsMenu;
				items[1] = this.panesMenu;
				items[2] = resetViewItem;

				hrkq optionalItem = new hrkq(this.G4t, DfF.nf1.i2JE(fraD.xraI.qESJ(20342)), null);
				// Visibility is set from zFAO once, when the menu is built.
				optionalItem.Visible = B7o.O78.tqy7().zFAO();
				optionalItem.LcQP(false);
				items[3] = optionalItem;
				items[4] = hrkq.ycLs;
				items[5] = Client.KF3R().Icwr();

				MenuItem masksMenu = new MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(20366)), 0);
				masksMenu.dcLr(new hrkq[]
				{
					new hrkq(Wrkl.irkj.MaskHiddenObjects, DfF.nf1.i2JE(fraD.xraI.qESJ(20382)), null),
					new hrkq(Wrkl.irkj.MaskMasters, DfF.nf1.i2JE(fraD.xraI.qESJ(20426)), null),
					new hrkq(Wrkl.irkj.MaskDynamicPanels, DfF.nf1.i2JE(fraD.xraI.qESJ(20456)), null),
					new hrkq(Wrkl.irkj.MaskRepeaters, DfF.nf1.i2JE(fraD.xraI.qESJ(20500)), null),
					new hrkq(Wrkl.irkj.MaskHyperlinks, DfF.nf1.i2JE(fraD.xraI.qESJ(20534)), null),
					new hrkq(Wrkl.irkj.MaskImageMaps, DfF.nf1.i2JE(fraD.xraI.qESJ(20570)), null)
				}
				);
				items[6] = masksMenu;

				// The footnotes entry's label depends on whether the active configuration allows
				// annotations.
				items[7] = new hrkq(Wrkl.irkj.ShowFootnotes, Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations ? DfF.nf1.i2JE(fraD.xraI.qESJ(20658)) : DfF.nf1.i2JE(fraD.xraI.qESJ(20604)), null);
				items[8] = new hrkq(Wrkl.irkj.ShowLocSizeTooltip, DfF.nf1.i2JE(fraD.xraI.qESJ(20730)), null);
				items[9] = new hrkq(Wrkl.irkj.ShowBackgroundStyles, DfF.nf1.i2JE(fraD.xraI.qESJ(20796)), null);
				viewMenu.dcLr(items);
				host.VcUT(viewMenu);

			this.l4X();
		}

        private void OnResetViewExecuted(object sender, EventArgs e)
        {
            ((eew)Client).siP().fFKw();
        }

		protected override void vFY2(EventArgs e)
		{
			Client.hF34().R2gC(new EventHandler<UJD<qJb>>(this.OnContentChanged));
			Client.MF3x().DocumentChanged += new EventHandler<j5B<DocumentChangeAction>>(this.OnDocumentChanged);
			this.BuildViewMenu();
			base.vFY2(e);
		}

		private void OnDocumentChanged(object sender, j5B<DocumentChangeAction> e)
		{
		}

		private void OnContentChanged(object sender, UJD<qJb> e)
		{
		}

		public void l4X()
        {
			foreach (qJK toolbox in Client.hF3f())
			{
				ToolBoxContext context = toolbox.GFvb();
				// A toolbox for which xqiM holds is skipped, and the loop goes on to the next one.
				if (i5Q.xqiM(context))
				{
					continue;
				}
				// The first toolbox that matches none of AqiZ, mqiw or XqiW ends the loop.
				// Toolboxes after it get no entry, even if they would match.
				if (!i5Q.AqiZ(context) && !i5Q.mqiw(context) && !i5Q.XqiW(context))
				{
					break;
				}
				// Each entry wraps a new irkI built from the toolbox's LFm2 and wzQ, and is
				// labelled with IFN0.
				hrkq item = new hrkq(new irkI(toolbox.LFm2(), ((pbQ)toolbox).wzQ, null, null, null, null), toolbox.IFN0(), null);
				this.panesMenu.lcQQ(item);
			}
		}

		private void OnToolEvent(object sender, TJk e)
		{
		}

        private bool IsIncluded(qJK toolbox)
        {
            return true;
        }

        public NNe()
        {
            Lraj.eraw.uYtZJ6();
            this.toolboxItems = new Dictionary<qJK, hrkq>();
            this.G4t = new irkI(fraD.xraI.qESJ(20832), new Srkc(false, AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control | AxKeys.Alt), null, null, null, null);
        }

        static NNe()
        {
            Lraj.eraw.uYtZJ6();
            K4N = DfF.nf1.i2JE(fraD.xraI.qESJ(20868));
        }
	}
}
