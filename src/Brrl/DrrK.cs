/*
 * Builds and runs a style pane with two pages that swap places. One page stacks the style editors
 * for the selection under a style selector and a thin separator. The other stacks page settings
 * with the page style editor. TL0Z creates every editor, page and event hook, and the other
 * methods use fields that only TL0Z sets, so it has to run first. The pane starts on the page
 * style page with the selector and separator hidden. sLS1 and mLSU switch pages and keep
 * currentPage in step, BLSI feeds each selection to the editors, and RefreshEditors re-reads them
 * all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AIVB;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using BAW8;
using dLvA;
using eI6b;
using frvO;
using Grre;
using hOM0;
using I14L;
using iU02;
using JrBZ;
using lLQ0;
using xOim = Quaratia.UI.Controls.ControlHost;
using OMn7;
using OrH6;
using q1JU;
using srG7;
using V15o;
using Vrbh;
using XOFN;
using Yr3y;
using yrez;
using YUp2;
using zrYU;
namespace Brrl
{
	public class DrrK : Arrn
	{
		private readonly ToolBoxContext toolBoxContext;

		private wOMe widgetEditorStack;

		private rrvU styleEditor;

		private gr3I repeaterStyleEditor;

		private mrY1 masterStyleEditor;

		private MrBX panelDiagramStyleEditor;

		private mrGk widgetStyleEditor;

		private JUpJ widgetStylePage;

		private Orbm pageStyleEditor;

		private JUpJ pageStylePage;

		private WrHR pageSettingsEditor;

		private wrep styleSelector;

		private YOFg separator;

		/// <summary>
		/// Holds whichever of the two pages is shown. TL0Z sets it to the page style page, and
		/// sLS1, mLSU and OnMouseEnter compare it by reference.
		/// </summary>
		private JUpJ currentPage;

		public override ToolBoxContext wL0e()
		{
			return toolBoxContext;
		}

		private wOMe GetWidgetEditorStack()
		{
			return widgetEditorStack;
		}

		private void SetWidgetEditorStack(wOMe value)
		{
			widgetEditorStack = value;
		}

		public rrvU Rrr6()
		{
			return styleEditor;
		}

		public void zrrP(rrvU value)
		{
			styleEditor = value;
		}

		public gr3I RepeaterStyleEditor
		{
			get
			{
				return repeaterStyleEditor;
			}
			set
			{
				repeaterStyleEditor = value;
			}
		}

		public mrY1 vrrJ()
		{
			return masterStyleEditor;
		}

		public void Frr2(mrY1 value)
		{
			masterStyleEditor = value;
		}

		public MrBX PanelDiagramStyleEditor
		{
			get
			{
				return panelDiagramStyleEditor;
			}
			set
			{
				panelDiagramStyleEditor = value;
			}
		}

		public mrGk mrgr()
		{
			return widgetStyleEditor;
		}

		public void Argg(mrGk value)
		{
			widgetStyleEditor = value;
		}

		public JUpJ ergc()
		{
			return widgetStylePage;
		}

		public void MrgV(JUpJ value)
		{
			widgetStylePage = value;
		}

		public Orbm PageStyleEditor
		{
			get
			{
				return pageStyleEditor;
			}
			private set
			{
				pageStyleEditor = value;
			}
		}

		public JUpJ UrgU()
		{
			return pageStylePage;
		}

		private void SetPageStylePage(JUpJ value)
		{
			pageStylePage = value;
		}

		public WrHR urgM()
		{
			return pageSettingsEditor;
		}

		private void SetPageSettingsEditor(WrHR value)
		{
			pageSettingsEditor = value;
		}

		public wrep nrgF()
		{
			return styleSelector;
		}

		private void SetStyleSelector(wrep value)
		{
			styleSelector = value;
		}

		private YOFg GetSeparator()
		{
			return separator;
		}

		private void SetSeparator(YOFg value)
		{
			separator = value;
		}

		public override string pLSg()
		{
			return sIVi.UIVh(ELQe.ULf1(34646));
		}

		public override string UL00()
		{
			return ELQe.ULf1(8084);
		}

		public override void FL0X()
		{
			base.FL0X();
			// The three-entry list set below has one entry per child that TL0Z adds through WOFX,
			// in order: the selector, the separator (whose height is 1.0, like the Fixed entry),
			// then the page.
			List<iU02.GridSize> list2 = new List<iU02.GridSize>();
			list2.Add(iU02.GridSize.PUWI);
			iUWR(list2);
			List<iU02.GridSize> list = new List<iU02.GridSize>();
			list.Add(iU02.GridSize.VUWy);
			list.Add(iU02.GridSize.Fixed(1.0, -1.7976931348623157E+308));
			list.Add(iU02.GridSize.PUWI);
			bUWD(list);
		}

		public override void TL0Z()
		{
			SetStyleSelector(new wrep(Client, false));
			nrgF().aOT9(YrNA);
			zrrP(new rrvU(Client));
			// The selector binds to a member of the style editor's SrnE() object, so the style
			// editor has to be created before this line.
			nrgF().br0q(Rrr6().SrnE().vrbA);
			PanelDiagramStyleEditor = new MrBX(Client);
			RepeaterStyleEditor = new gr3I(Client);
			// Corner radius and corner visibility rows are built by the panel diagram editor's
			// drYg and handed to the general style editor, along with the repeater editor's ArGY.
			// Both special editors must therefore exist by this point.
			Rrr6().Frnn(PanelDiagramStyleEditor.drYg.YNg2(Quaratia.Constants.PName.CORNER_RADIUS, true, 29.0));
			Rrr6().MrnW(PanelDiagramStyleEditor.drYg.YNg2(Quaratia.Constants.PName.CORNER_VISIBILITY, true, 22.0));
			Rrr6().frnS(RepeaterStyleEditor.ArGY);
			Frr2(new mrY1(Client));
			Argg(new mrGk(Client));
			SetWidgetEditorStack(new wOMe(true));
			// The array order is the order in which the widget editors are stacked.
			GetWidgetEditorStack().WOFX(new YOFg[] { mrgr(), Rrr6(), PanelDiagramStyleEditor, RepeaterStyleEditor, vrrJ() });
			JUpJ jUpJ = new JUpJ(ELQe.ULf1(34660), true);
			jUpJ.Content = GetWidgetEditorStack();
			jUpJ.eOsH(BorderStyle.None);
			jUpJ.SUzs(new BoundingBox(0.0));
			jUpJ.MUzj(true);
			jUpJ.eUzG(true);
			jUpJ.RO9Q(260.0);
			MrgV(jUpJ);
			// Both editor stacks send PreviewMouseDown to the inherited ArNM handler.
			GetWidgetEditorStack().Host.PreviewMouseDown += ArNM;
			SetPageSettingsEditor(new WrHR(Client));
			PageStyleEditor = new Orbm(Client);
			wOMe pageEditorStack = new wOMe(true);
			pageEditorStack.WOFX(new YOFg[] { urgM(), PageStyleEditor });
			JUpJ jUpJ2 = new JUpJ(ELQe.ULf1(34694), true);
			jUpJ2.Content = pageEditorStack;
			jUpJ2.eOsH(BorderStyle.None);
			jUpJ2.SUzs(new BoundingBox(0.0));
			jUpJ2.MUzj(true);
			jUpJ2.eUzG(true);
			jUpJ2.RO9Q(260.0);
			SetPageStylePage(jUpJ2);
			PageStyleEditor.Host.PreviewMouseDown += ArNM;
			YOFg newSeparator = new YOFg();
			double height = 1.0;
			EO9n(height);
			newSeparator.Height = height;
			newSeparator.DLlo(ELQe.ULf1(30990));
			SetSeparator(newSeparator);
			// The pane opens on the page style page, so the selector and separator start hidden;
			// sLS1 shows them again.
			bool visible = false;
			GetSeparator().Visible = visible;
			nrgF().Visible = visible;
			WOFX(new YOFg[] { nrgF(), GetSeparator(), UrgU() });
			// This matches the only page added to the layout above. The widget page enters the
			// layout later, through sLS1.
			currentPage = UrgU();
			Client.qLnu().ShowStyleEditor.Info.OnFire += ShowStyleEditor;
			Client.qLnu().ShowPageStyleEditor.Info.OnFire += ShowPageStyleEditor;
			Client.fLns(RefreshEditors);
			Client.QLna().EyoY(OnDocumentChanged);
			base.TL0Z();
		}

		public override void lLSA(xOim target, g14q.HandlingType handlingType = g14q.HandlingType.None)
		{
			// Attaches to target first, then registers this pane with the client and stores
			// OLSY()'s result in VMnk.AMlf.
			oLSG(target);
			Client.aLne(this);
			VMnk.AMlf = OLSY();
		}

		public override void Dispose()
		{
			base.Dispose();
			// Only one page is in the layout at a time, because sLS1 and mLSU swap them, so both
			// are handled here directly. A page is skipped when its xOsn() returns true.
			if (!ergc().xOsn())
			{
				ergc().Dispose();
			}
			if (!UrgU().xOsn())
			{
				UrgU().Dispose();
			}
		}

		private void OnDocumentChanged(object sender, N15m<DocumentChangeAction> e)
		{
		}

		private void ShowPageStyleEditor(object sender, EventArgs e)
		{
			mLSU();
		}

		private void RefreshEditors(object sender, g14q e)
		{
			// Runs on each notice registered through Client.fLns in TL0Z. Each editor re-reads its
			// state through COF5, and the selector through Xr0V.
			nrgF().Xr0V();
			PanelDiagramStyleEditor.COF5();
			RepeaterStyleEditor.COF5();
			vrrJ().COF5();
			mrgr().COF5();
			PageStyleEditor.COF5();
			urgM().COF5();
		}

		private void ShowStyleEditor(object sender, EventArgs e)
		{
			sLS1(true);
		}

		protected override void ELSy()
		{
			PageStyleEditor.brbW();
		}

		protected override void BLSI(List<FI6j> diagramObjects)
		{
			nrgF().cr0O(Client.Editor.NcjE());
			Rrr6().Visible = true;
			Rrr6().DiagramObjects = diagramObjects;
			FI6j first = diagramObjects.FirstOrDefault();
			// Only a selection of exactly one object can show a special editor. With two objects,
			// single is false, all three casts give null, every special editor hides and the else
			// branch calls Nrvq(true). With one Repeater, only the repeater editor shows, and
			// SrnE() receives ErnZ() and Jrno().
			bool single = diagramObjects.Count == 1;
			DynamicPanel dynamicPanel = (single ? (first as DynamicPanel) : null);
			PanelDiagramStyleEditor.wrBp(dynamicPanel?.CurrentPanelDiagram);
			PanelDiagramStyleEditor.nO94(dynamicPanel != null && Client.DLeb());
			PanelDiagramStyleEditor.Visible = dynamicPanel != null;
			Quaratia.DocumentModel.Objects.Repeater repeater = (single ? (first as Quaratia.DocumentModel.Objects.Repeater) : null);
			RepeaterStyleEditor.Repeater = repeater;
			RepeaterStyleEditor.nO94(repeater != null && Client.DLeb());
			RepeaterStyleEditor.Visible = repeater != null;
			ReferenceDiagramObject referenceDiagramObject = (single ? (first as ReferenceDiagramObject) : null);
			vrrJ().erYY(referenceDiagramObject);
			vrrJ().nO94(referenceDiagramObject != null && Client.DLeb());
			vrrJ().Visible = referenceDiagramObject != null;
			// When any special editor shows, the branches below fill SrnE() in a fixed priority:
			// panel diagram first, then repeater, then master. All of them run inside the
			// disposable scope returned by VOFf(true).
			if (PanelDiagramStyleEditor.Visible || RepeaterStyleEditor.Visible || vrrJ().Visible)
			{
				Rrr6().Nrvq(false);
				PanelDiagramStyleEditor.cOFe();
				RepeaterStyleEditor.cOFe();
				vrrJ().cOFe();
				using (VOFf(true))
				{
					if (PanelDiagramStyleEditor.Visible)
					{
						Rrr6().SrnE().irbg(Rrr6().Nrnv());
						Rrr6().SrnE().CrbV(Rrr6().Nrn0());
					}
					else if (RepeaterStyleEditor.Visible)
					{
						Rrr6().SrnE().irbg(Rrr6().ErnZ());
						Rrr6().SrnE().CrbV(Rrr6().Jrno());
					}
					else
					{
						Rrr6().SrnE().irbg(Rrr6().Ornd());
						Rrr6().SrnE().CrbV(Rrr6().Jrno());
					}
				}
			}
			else
			{
				Rrr6().Nrvq(true);
			}
		}

		protected override void sLS1(bool animate = true)
		{
			// Returns at once if the widget page is already current, so repeated ShowStyleEditor
			// events change nothing.
			if (currentPage == ergc())
			{
				return;
			}
			bool visible = true;
			GetSeparator().Visible = visible;
			nrgF().Visible = visible;
			// ALWB removes the old page before vOFS adds the new one, which keeps exactly one page
			// in the layout.
			ALWB(UrgU());
			vOFS(ergc(), true);
			UrgU().Visible = false;
			ergc().Visible = true;
			currentPage = ergc();
		}

		protected override void mLSU()
		{
			// The same guard as in sLS1, here against switching to the page style page twice.
			if (currentPage == UrgU())
			{
				return;
			}
			bool visible = false;
			GetSeparator().Visible = visible;
			nrgF().Visible = visible;
			ALWB(ergc());
			vOFS(UrgU(), true);
			ergc().Visible = false;
			UrgU().Visible = true;
			currentPage = UrgU();
		}

		public override void OnMouseEnter(P1J1 e)
		{
			// The client message is sent only while the widget style page is shown.
			if (currentPage == ergc())
			{
				Client.VLew(sIVi.UIVh(ELQe.ULf1(34724)));
			}
			base.OnMouseEnter(e);
		}

		public DrrK()
		{
			DLvO.MTTr();
		}
	}
}
