/*
 * Handles editor commands for a partial grid-definition class. Most handlers read the boolean
 * Value of the sending Command and copy it onto one Editor view setting. Others open dialogs
 * against Client, build or remove ruler guides through Editor, or run the F5r flow. F5r loads a
 * diagram into the editor and restores the tab's saved view state, or applies defaults when there
 * is none.
 */
using System;
using System.Collections.Generic;

namespace BNr
{
	public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe
	{
		private void QSz(object sender, EventArgs e)
		{
			WJt.CO2I();
			Editor.kGpk(true);
		}

		private void F5r(mRL.NRt diagram, bool setDiagram = false)
		{
			// The context holds diagram, setDiagram and this because the callbacks cpb and cpc,
			// which are handed to X42 below, read it later. updateDiagram is set only after the
			// early returns.
			cq context = new cq();
			context.diagram = diagram;
			context.setDiagram = setDiagram;
			context.cpa = this;
			if (Client.sFYo() == null)
			{
				return;
			}
			// The method stops unless FHt.jHD.D21i accepts the current TypeName against OFYs().
			if (!FHt.jHD.D21i<string>(OFYs(), Client.sFYo().TypeName))
			{
				return;
			}
			// viewState may be null. Each later branch either restores from it or falls back to
			// defaults.
			LeC.BeO viewState = ceW.be2.olU(TabManager.kjJv());
			X42.ynOR(N9O.N97.AdaptiveViewSet(context.diagram));
			context.updateDiagram = !context.setDiagram;
			if (X42.Cn2r() != null)
			{
				// The saved AdaptiveViewId is used when there is one, and dln.ulx.JYNA otherwise.
				// When X42.Cn2r() is null, vnOk is called with null instead.
				X42.LnOA(viewState != null ? viewState.AdaptiveViewId : dln.ulx.JYNA, new gHU.FHJ(context.cpb));
			}
			else
			{
				X42.vnOk(null, new gHU.FHJ(context.cpc), false);
			}
			// With setDiagram false, the Editor's Diagram is left unchanged.
			if (context.setDiagram)
			{
				Editor.Diagram = context.diagram;
				Editor.oGNw(true);
				Editor.AGNK(true);
			}
			uJC.jFa();
			WJt.yO2u();
			if (viewState != null)
			{
				Editor.sGCJ(viewState.vlq());
				// The saved Jle value is applied only when Editor.IGb6() is false and Jle is true.
				if (!Editor.IGb6() && viewState.Jle())
				{
					sQP.HQ4.GGbu(viewState.Yll());
					Editor.HGbi(viewState.Jle());
					Editor.PGDN();
				}
				Editor.jGCQ(viewState.Jlc());
			}
			else
			{
				// With no saved state, jGCQ gets (-15, -15) when Client.sFYo() is a P9J.f9o, and
				// irxv.srxh.BcjK otherwise.
				Editor.jGCQ(Client.sFYo() is P9J.f9o ? new irxv.srxh(-15d, -15d) : irxv.srxh.BcjK);
				Editor.DGDD();
			}
			C5T();
			List<FRF.sR1> selection = new List<FRF.sR1>();
			// The saved Guids from ylS() are looked up among the diagram's objects. If that yields
			// nothing, the selection stays empty and the saved NlO value goes to Client.fRi
			// instead.
			if (viewState != null && FHt.jHD.F2en<Guid>(viewState.ylS()))
			{
				selection.AddRange(FHt.jHD.O2EL<FRF.sR1>(context.diagram.DiagramObjects.zgny(viewState.ylS(), true, true)));
			}
			if (FHt.jHD.F2en<FRF.sR1>(selection))
			{
				Quaratia.DocumentModel.Objects.Layer layer = CRj.LogicExtensions.CommonLayer(selection);
				Editor.jGXQ(CRj.LogicExtensions.CommonDiagram(selection), layer);
			}
			else if (viewState != null)
			{
				Client.fRi(viewState.NlO());
			}
			// This call is reached on every path past the early returns, even when the list is
			// empty.
			Editor.TGvF(selection, false, false);
		}

		private void X5j()
		{
			// Each of these commands gets Editor.SGNW(). The raised-events command also requires
			// U4g to be a P9J.f9o.
			Client.KF3R().CreateGuides.fchP(Editor.SGNW());
			Client.KF3R().DeleteAllGuides.fchP(Editor.SGNW());
			Client.KF3R().SpellCheck.fchP(Editor.SGNW());
			EFY6().bcUK(fraD.xraI.qESJ(15212)).fchP(Editor.SGNW());
			DrkD.irkI raisedEventsCommand = Client.KF3R().RaisedEventsDialog;
			raisedEventsCommand.fchP(Editor.SGNW() ? U4g is P9J.f9o : false);
		}

		private void O57(object sender, EventArgs e)
		{
			ETY.XTi.Y7Mr(Client, null);
		}

		private void O5G(object sender, EventArgs e)
		{
			hT9.STR.c7Mc(Client, null);
		}

		private void P5O(object sender, EventArgs e)
		{
			new bvq.Ivu(Client, false).J7Nn();
			// A second bvq.Ivu is built to read i7sn().BnA0() into the annotation field set before
			// BF3d is called.
			Client.bF35().DiagramObjectAnnotationFieldSet.WnAC(new bvq.Ivu(Client, false).i7sn().BnA0());
			Client.BF3d();
		}

		private void y52(object sender, EventArgs e)
		{
			new Xv4.gvE(Client).J7Nn();
		}

		private void N5g(object sender, EventArgs e)
		{
			new Ev3.JvG(Client, Client.bF35().GlobalVariableSet).J7Nn();
		}

		private void q5q(object sender, EventArgs e)
		{
			P9J.f9o page = U4g as P9J.f9o;
			if (page != null)
			{
				new SPY.GPi(Client, page).J7Nn();
			}
		}

		private void G5Y(object sender, EventArgs e)
		{
			TLQ.aLm model = TLQ.aLm.Hg8k(Editor.Diagram);
			if (model == null)
			{
				return;
			}
			WFYV(model);
		}

		private void v5n(object sender, EventArgs e)
		{
			Editor.kGpk(false);
			Editor.Focus();
		}

		private void E5c(object sender, EventArgs e)
		{
			// Only the Connector objects of the current diagram go into the composite edit.
			// Nothing is shown when IsValidEdit rejects it.
			yLB.CompositeEdit dialog = LQ5.rQF.oOnh(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(Editor.Diagram.DiagramObjects));
			if (!ML6.EditExtensions.IsValidEdit(dialog))
			{
				return;
			}
			// v5n calls kGpk(false) and refocuses the Editor, the reverse of QSz's kGpk(true).
			dialog.kgzk(new EventHandler(v5n));
			Client.UFYP(this, dialog);
		}

		private void k5I(object sender, EventArgs e)
		{
			// The casts throw if sender is not a Command or its Value is not a boxed bool. The
			// same holds for every toggle handler here.
			Editor.ShowRulers = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void z5E(object sender, EventArgs e)
		{
			Editor.ShowGrid = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void w5e(object sender, EventArgs e)
		{
			Editor.SnapToGrid = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void z51(object sender, EventArgs e)
		{
			xeq.peu.gYn().JFEs(BT0.dTQ.H7P4);
		}

		private void d5u(object sender, EventArgs e)
		{
			Editor.ShowGlobalGuides = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void o5l(object sender, EventArgs e)
		{
			Editor.ShowPageGuides = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void G5R(object sender, EventArgs e)
		{
			Editor.ShowAdaptiveGuides = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void C5i(object sender, EventArgs e)
		{
			Editor.ShowPrintGuides = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void t53(object sender, EventArgs e)
		{
			Editor.LockGuides = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void q5F(object sender, EventArgs e)
		{
			Editor.SnapToGuides = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void A5S(object sender, EventArgs e)
		{
			Editor.RenderGuidesInBack = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void T55(object sender, EventArgs e)
		{
			Editor.ShowGuideLocations = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void X5y(object sender, EventArgs e)
		{
			xeq.peu.gYn().JFEs(BT0.dTQ.D7Pd);
		}

		private void E5J(object sender, EventArgs e)
		{
			Editor.SnapToObjects = (bool)((Quaratia.Commands.Command)sender).Value;
		}

		private void O54(object sender, EventArgs e)
		{
			xeq.peu.gYn().JFEs(BT0.dTQ.m7Pk);
		}

		private void h5d(object sender, EventArgs e)
		{
			csL.zst dialog = new csL.zst();
			// Owner and adaptive view are read before the dialog opens, so every guide made below
			// shares them.
			olb.ElV owner = Client.bF35().Cn2r();
			dln.ulx adaptiveView = Client.bF35().CurrentAdaptiveView;
			if (dialog.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			bool guideFlag = dialog.kG5F();
			List<RulerGuides.RulerGuideInfo> guides = new List<RulerGuides.RulerGuideInfo>();
			// Vertical example: with uG52 10, zGSC 2, TGSz 100 and YG57 20, guides land at 10,
			// 110, 130, 230, and the closing guide at 240.
			int x = dialog.uG52();
			if (dialog.zGSC() > 0)
			{
				// Both the leading guide and the closing guide depend on uG52 being positive.
				if (dialog.uG52() > 0)
				{
					guides.Add(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), owner, adaptiveView, Quaratia.Platform.Orientation.Vertical, x, false, guideFlag));
				}
				for (int column = 0; column < dialog.zGSC(); column++)
				{
					if (column != 0)
					{
						x = x + dialog.YG57();
						guides.Add(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), owner, adaptiveView, Quaratia.Platform.Orientation.Vertical, x, false, guideFlag));
					}
					x = x + dialog.TGSz();
					guides.Add(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), owner, adaptiveView, Quaratia.Platform.Orientation.Vertical, x, false, guideFlag));
				}
				if (dialog.uG52() > 0)
				{
					guides.Add(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), owner, adaptiveView, Quaratia.Platform.Orientation.Vertical, x + dialog.uG52(), false, guideFlag));
				}
			}
			// Rows follow the same pattern with rG5R, RG5Y, iG51 and PG5I, but no closing guide is
			// added after the last row.
			int y = dialog.rG5R();
			if (dialog.RG5Y() > 0)
			{
				if (dialog.rG5R() > 0)
				{
					guides.Add(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), owner, adaptiveView, Quaratia.Platform.Orientation.Horizontal, y, false, guideFlag));
				}
				for (int row = 0; row < dialog.RG5Y(); row++)
				{
					if (row != 0)
					{
						y = y + dialog.iG51();
						guides.Add(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), owner, adaptiveView, Quaratia.Platform.Orientation.Horizontal, y, false, guideFlag));
					}
					y = y + dialog.PG5I();
					guides.Add(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), owner, adaptiveView, Quaratia.Platform.Orientation.Horizontal, y, false, guideFlag));
				}
			}
			// When both counts are zero or below, nothing reaches the Editor.
			if (guides.Count == 0)
			{
				return;
			}
			Editor.PGvG(guides);
		}

		private void A5k(object sender, EventArgs e)
		{
			List<RulerGuides.RulerGuide> guides = new List<RulerGuides.RulerGuide>();
			if (Editor.ShowPageGuides && Editor.Diagram != null)
			{
				// Only guides from sources currently shown are gathered. Page guides are filtered
				// by jJq and global guides from X42's document by XJY.
				guides.AddRange(FHt.jHD.G2Em<RulerGuides.RulerGuide>(Editor.Diagram.Xgrr().vgyC(), new kHp.VHP<RulerGuides.RulerGuide, bool>(jJq)));
			}
			if (Editor.ShowGlobalGuides)
			{
				guides.AddRange(FHt.jHD.G2Em<RulerGuides.RulerGuide>(X42.DocumentReference.vgyC(), new kHp.VHP<RulerGuides.RulerGuide, bool>(XJY)));
			}
			// MGv2 is skipped when no guide matched.
			if (guides.Count > 0)
			{
				Editor.MGv2(guides);
			}
		}

		private void PrintSetup(object sender, EventArgs e)
		{
			iPG.APq dialog = new iPG.APq(Client);
			if (dialog.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			// Dialog settings are applied only on OK, followed by WJt.BO23.
			dialog.rGIp();
			WJt.BO23();
		}

		private void I5A(object sender, EventArgs e)
		{
			// The outer object is committed before the check, on both branches.
			Client.CommitOuterObject(true);
			if (U4g != null)
			{
				new jPJ.cPo(Client, true).J7Nn();
			}
			else
			{
				// With no U4g, a message box built from two resource strings is shown in place of
				// the dialog.
				B7o.O78.jq5V().kFRq(DfF.nf1.i2JE(fraD.xraI.qESJ(18414)), DfF.nf1.i2JE(fraD.xraI.qESJ(18488)), Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.Asterisk);
			}
		}
	}
}
