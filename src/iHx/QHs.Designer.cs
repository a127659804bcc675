using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace iHx
{
    public partial class QHs
    {
        #region Attributes

		private void vPw(pJE.tJh diagram, bool setDiagram = false)
		{
			cl closure = new cl();
			closure.diagram = diagram;
			closure.setDiagram = setDiagram;
			closure.cos = this;
			if (Client.cCAx() == null)
			{
				return;
			}
			if (!Wgh.zgc.zT4Q<string>(GCQ2(), Client.cCAx().TypeName))
			{
				return;
			}
			Kd0.Bdt state = odf.LdO.SOb(TabManager.Pt1B());
			Kd0.Bdt current = state;
			auxiliaryView.PmTX(RFO.SF0.AdaptiveViewSet(closure.diagram));
			closure.updateDiagram = !closure.setDiagram;
			if (auxiliaryView.bm09() != null)
			{
				auxiliaryView.om00((current == null) ? Jm8.Pma.BaseId : current.AdaptiveViewId, new Lg5.Ogg(closure.cot));
			}
			else
			{
				auxiliaryView.vm0T(null, new Lg5.Ogg(closure.cou), false);
			}
			if (closure.setDiagram)
			{
				Editor.Diagram = closure.diagram;
				Editor.SetEditable(true);
				Editor.AMXJ(true);
			}
			notificationBar.jie();
			settingsExtension.oyTz();
			if (state != null)
			{
				Editor.RMAj(state.iOv());
				if (!Editor.nMph() && state.POu())
				{
					PM6.RMZ.xMrS(state.nOO());
					Editor.zMrY(state.POu());
					Editor.MMnI();
				}
				Editor.cMjs(state.XOW());
			}
			else
			{
				Editor.cMjs(Client.cCAx() is xFg.gFU ? new global::Geometry.Vector2D(-15.0, -15.0) : global::Geometry.Vector2D.Zero);
				Editor.lMn3();
			}
			dPH();
			List<YJv.oJ2> objects = new List<YJv.oJ2>();
			if (state != null && Wgh.zgc.PTqx<Guid>(state.WOg()))
			{
				objects.AddRange(Wgh.zgc.ATuf<YJv.oJ2>(closure.diagram.DiagramObjects.k0WD(state.WOg(), true, true)));
			}
			if (Wgh.zgc.PTqx<YJv.oJ2>(objects))
			{
				Quaratia.DocumentModel.Objects.Layer layer = LJz.DiagramObjectExtensions.CommonLayer(objects);
				Editor.eM6m(LJz.DiagramObjectExtensions.CommonDiagram(objects), layer);
			}
			else if (state != null)
			{
				Client.IRx(state.xOy());
			}
			Editor.SelectOnly(objects, false, false);
		}

		private void SPt()
		{
			Client.DCA6().CreateGuides.eWdI(Editor.IsEditable());
			Client.DCA6().DeleteAllGuides.eWdI(Editor.IsEditable());
			Client.DCA6().SpellCheck.eWdI(Editor.IsEditable());
			JCQv().YW7K(wxDc.FxDB.bJku(15212)).eWdI(Editor.IsEditable());
			jxTc.fxTB raisedEventsDialog = Client.DCA6().RaisedEventsDialog;
			bool enabled;
			if (Editor.IsEditable())
			{
				enabled = attachedView is xFg.gFU;
			}
			else
			{
				enabled = false;
			}
			raisedEventsDialog.eWdI(enabled);
		}

		private void cPh(object sender, System.EventArgs e)
		{
			ILk.xLN.Ch5D(Client, null);
		}

		private void PPM(object sender, System.EventArgs e)
		{
			DLF.mLJ.Jh5f(Client, null);
		}

		private void VPy(object sender, System.EventArgs e)
		{
			new ejI.rj1(Client, false).Khp2();
			Client.rCA5().DiagramObjectAnnotationFieldSet.ymIo(new ejI.rj1(Client, false).BhII().ImI7());
			Client.UCAX();
		}

		private void EPT(object sender, System.EventArgs e)
		{
			new AjZ.cj4(Client).Khp2();
		}

		private void XP0(object sender, System.EventArgs e)
		{
			new ojl.Mjr(Client, Client.rCA5().GlobalVariableSet).Khp2();
		}

		private void WPv(object sender, System.EventArgs e)
		{
			xFg.gFU target = attachedView as xFg.gFU;
			if (target != null)
			{
				new g6k.N6N(Client, target).Khp2();
			}
		}

		private void FPs(object sender, System.EventArgs e)
		{
			lcK.ScS item = lcK.ScS.ForPasteAfterEvent(Editor.Diagram);
			if (item != null)
			{
				RCQS(item);
			}
		}

		private void kPm(object sender, System.EventArgs e)
		{
			Editor.UMUt(false);
			Editor.Focus();
		}

		private void APW(object sender, System.EventArgs e)
		{
			gcD.wce dialog = gM2.bM9.uyWg(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Connector>(Editor.Diagram.DiagramObjects));
			if (NcI.Tc1.IsValid(dialog))
			{
				dialog.Changed += new System.EventHandler(kPm);
				Client.BCQf(this, dialog);
			}
		}

		private void UPB(object sender, System.EventArgs e)
		{
			Editor.ShowRulers = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void hPJ(object sender, System.EventArgs e)
		{
			Editor.ShowGrid = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void CPu(object sender, System.EventArgs e)
		{
			Editor.SnapToGrid = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void TPq(object sender, System.EventArgs e)
		{
			TdI.AppEngine.esm().dCsD(mLS.RLM.lhVL);
		}

		private void bP4(object sender, System.EventArgs e)
		{
			Editor.ShowGlobalGuides = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void XPO(object sender, System.EventArgs e)
		{
			Editor.ShowPageGuides = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void vPR(object sender, System.EventArgs e)
		{
			Editor.ShowAdaptiveGuides = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void QPx(object sender, System.EventArgs e)
		{
			Editor.ShowPrintGuides = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void APa(object sender, System.EventArgs e)
		{
			Editor.LockGuides = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void EPi(object sender, System.EventArgs e)
		{
			Editor.SnapToGuides = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void MPg(object sender, System.EventArgs e)
		{
			Editor.RenderGuidesInBack = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void aPP(object sender, System.EventArgs e)
		{
			Editor.ShowGuideLocations = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void QPk(object sender, System.EventArgs e)
		{
			TdI.AppEngine.esm().dCsD(mLS.RLM.whVz);
		}

		private void gP3(object sender, System.EventArgs e)
		{
			Editor.SnapToObjects = (bool)((MelsaVan.Commands.Command)sender).Value;
		}

		private void YP1(object sender, System.EventArgs e)
		{
			TdI.AppEngine.esm().dCsD(mLS.RLM.oh2w);
		}

		private void ePK(object sender, System.EventArgs e)
		{
			KRc.pRB dialog = new KRc.pRB();
			gmu.Cmq page = Client.rCA5().bm09();
			Jm8.Pma currentAdaptiveView = Client.rCA5().CurrentAdaptiveView;
			if (dialog.Khp2() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			bool global = dialog.OptionSelected;
			List<rYS.RulerGuideInfo> guides = new List<rYS.RulerGuideInfo>();
			int x = dialog.FirstValue4;
			if (dialog.FirstValue1 > 0)
			{
				if (dialog.FirstValue4 > 0)
				{
					guides.Add(new rYS.RulerGuideInfo(Guid.NewGuid(), page, currentAdaptiveView, Quaratia.Platform.Orientation.Vertical, x, false, global));
				}
				int column = 0;
				while (column < dialog.FirstValue1)
				{
					if (column != 0)
					{
						x += dialog.FirstValue3;
						guides.Add(new rYS.RulerGuideInfo(Guid.NewGuid(), page, currentAdaptiveView, Quaratia.Platform.Orientation.Vertical, x, false, global));
					}
					x += dialog.FirstValue2;
					guides.Add(new rYS.RulerGuideInfo(Guid.NewGuid(), page, currentAdaptiveView, Quaratia.Platform.Orientation.Vertical, x, false, global));
					column++;
				}
				if (dialog.FirstValue4 > 0)
				{
					guides.Add(new rYS.RulerGuideInfo(Guid.NewGuid(), page, currentAdaptiveView, Quaratia.Platform.Orientation.Vertical, x + dialog.FirstValue4, false, global));
				}
			}
			int y = dialog.SecondValue4;
			if (dialog.SecondValue1 > 0)
			{
				if (dialog.SecondValue4 > 0)
				{
					guides.Add(new rYS.RulerGuideInfo(Guid.NewGuid(), page, currentAdaptiveView, Quaratia.Platform.Orientation.Horizontal, y, false, global));
				}
				int row = 0;
				while (row < dialog.SecondValue1)
				{
					if (row != 0)
					{
						y += dialog.SecondValue3;
						guides.Add(new rYS.RulerGuideInfo(Guid.NewGuid(), page, currentAdaptiveView, Quaratia.Platform.Orientation.Horizontal, y, false, global));
					}
					y += dialog.SecondValue2;
					guides.Add(new rYS.RulerGuideInfo(Guid.NewGuid(), page, currentAdaptiveView, Quaratia.Platform.Orientation.Horizontal, y, false, global));
					row++;
				}
			}
			if (guides.Count != 0)
			{
				Editor.AddRulerGuides(guides);
			}
		}

		private void HPQ(object sender, System.EventArgs e)
		{
			List<TYi.RulerGuide> guides = new List<TYi.RulerGuide>();
			if (Editor.ShowPageGuides && Editor.Diagram != null)
			{
				guides.AddRange(Wgh.zgc.bTuF<TYi.RulerGuide>(Editor.Diagram.e0tu().RulerGuides, new YgM.igb<TYi.RulerGuide, bool>(V3v)));
			}
			if (Editor.ShowGlobalGuides)
			{
				guides.AddRange(Wgh.zgc.bTuF<TYi.RulerGuide>(auxiliaryView.DefaultViewDefinitions.RulerGuides, new YgM.igb<TYi.RulerGuide, bool>(C3s)));
			}
			if (guides.Count > 0)
			{
				Editor.RemoveRulerGuides(guides);
			}
		}

		private void PrintSetup(object sender, System.EventArgs e)
		{
			C6r.y6I dialog = new C6r.y6I(Client);
			if (dialog.Khp2() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			dialog.SaveChanges();
			settingsExtension.jy0M();
		}

		private void TPG(object sender, System.EventArgs e)
		{
			Client.CommitOuterObject(true);
			if (attachedView != null)
			{
				new H6X.PrintDialog(Client, true).Khp2();
			}
			else
			{
				AppRuntime.AppHost.Services.dCth(hVv.VV2.DT1g(wxDc.FxDB.bJku(18414)), hVv.VV2.DT1g(wxDc.FxDB.bJku(18488)), Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Prints the whole document: the dialog is opened with printCurrentOnly false, so it lists
		/// the print configurations. Pending edits are committed first, as for TPG.
		/// </summary>
		private void JPE(object sender, System.EventArgs e)
		{
			Client.CommitOuterObject(true);
			new H6X.PrintDialog(Client, false).Khp2();
		}
        #endregion

		/// <summary>
		/// State of one vPw call, read when the adaptive view has been applied.
		/// </summary>
		private sealed class cl
		{
			internal pJE.tJh diagram;
			internal bool setDiagram;
			internal QHs cos;
			internal bool updateDiagram;

			/// <summary>
			/// Refreshes the diagram's page view; when setDiagram is set, the refresh runs inside an
			/// editor update scope that is disposed even if the refresh throws.
			/// </summary>
			internal void cot()
			{
				yFn.SFf view = diagram.PageFragment;
				IDisposable scope = setDiagram ? cos.Editor.RMNL(false) : null;
				try
				{
					view.s0xj(true, false, false, updateDiagram);
					view.G0xz(true, null);
				}
				finally
				{
					if (scope != null)
					{
						scope.Dispose();
					}
				}
			}

			internal void cou()
			{
				yFn.SFf view = diagram.PageFragment;
				IDisposable scope = setDiagram ? cos.Editor.RMNL(false) : null;
				try
				{
					view.s0xj(true, false, false, updateDiagram);
					view.G0xz(true, null);
				}
				finally
				{
					if (scope != null)
					{
						scope.Dispose();
					}
				}
			}
		}
	}
}
