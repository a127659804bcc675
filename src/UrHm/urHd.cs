/*
 * Provides an outline tree control whose context menu is built once in the constructor and then,
 * on each request, has its items enabled or disabled from nLad() and trial IndentInternal calls.
 * Deletion, whether from the keyboard or from DeleteSelectedNodes, leaves out Ar9R.Br9C rows whose
 * NrZm() is true by narrowing the selection first. GetExtraRows puts a synthetic Br9C row ahead of
 * the base rows. That row wraps a new mIKp.QIK2 owned by the client's FI6j document. The GUIDs of
 * individual rows go to DocumentSettings through wLXG and wLXE, and XLXY reads them back when a
 * Client exists.
 */
namespace UrHm
{
	public class urHd : orZX.OutlineTreeControl
	{
		/// <summary>
		/// Assigned once by BuildContextMenu; rLXT never rebuilds it, it only toggles the items and
		/// returns this same instance.
		/// </summary>
		private lMoT.MMoH contextMenu;
		/// <summary>
		/// Read only by trHa and written only by RrHk.
		/// </summary>
		private bool stateFlag;
		
		public urHd()
			: base()
		{
			dLvA.DLvO.MTTr();
			InitializeComponent();
			// Must run before any rLXT call, or GetContextMenu would return null.
			BuildContextMenu();
			// With this predicate, llL accepts every node, including null.
			llL = new System.Predicate<fD0.rDe>(AcceptAll);
			GSJ(true);
			ReadOnly = false;
			huJ(true);
			UuA(Quaratia.Platform.TreeNodeFit.Wrap);
		}
		
		private bool AcceptAll(fD0.rDe node)
		{
			return true;
		}
		
		public override Quaratia.Platform.CommandContext CommandContext
		{
			get { return Quaratia.Platform.CommandContext.Interaction; }
		}
		
		private void InitializeComponent()
		{
		}
		
		private lMoT.MMoH GetContextMenu()
		{
			return contextMenu;
		}
		
		private void SetContextMenu(lMoT.MMoH value)
		{
			contextMenu = value;
		}
		
		/// <summary>
		/// The yKE items passed here are the same objects rLXT enables and disables through oMvq,
		/// so adding an item here also needs a matching oMvq call there.
		/// </summary>
		private void BuildContextMenu()
		{
			var menu = new lMoT.MMoH(null);
			menu.AddItems(new global::Menus.MenuItem[]
			{
				new global::Menus.MenuItem(yKE.KMDa(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(51974)), pU1q.HU1M.edit_all_dynamic_panel_states),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(yKE.FMD7(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52002)), pU1q.HU1M.move_dynamic_panel_state_up),
				new global::Menus.MenuItem(yKE.iMDC(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52032)), pU1q.HU1M.move_dynamic_panel_state_down),
				new global::Menus.MenuItem(yKE.BMD6(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36538)), pU1q.HU1M.indent_16),
				new global::Menus.MenuItem(yKE.CMD5(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36554)), pU1q.HU1M.outdent_16),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(yKE.vMCN(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16578)), pU1q.HU1M.lUFp())
			});
			SetContextMenu(menu);
		}
		
		/// <summary>
		/// The context argument is ignored. When the selected row is a Br9C with NrZm() true, no
		/// menu is shown.
		/// </summary>
		public override lMoT.MMoH rLXT(fD0.rDe context)
		{
			var selectedNode = Sus() as Ar9R.Br9C;
			if (selectedNode != null && selectedNode.NrZm())
			{
				return null;
			}
			
			// Each move item is enabled only when nLad() holds and a trial IndentInternal call for
			// that direction, with false as its second argument, returns true. For example, if
			// nLad() is false, all six items are disabled but the menu is still returned.
			if (nLad())
			{
				yKE.CMD5().oMvq(IndentInternal(SZF.TZL.MoveNodesDirection.Outdent, false));
			}
			else
			{
				yKE.CMD5().oMvq(false);
			}
			
			if (nLad())
			{
				yKE.BMD6().oMvq(IndentInternal(SZF.TZL.MoveNodesDirection.Indent, false));
			}
			else
			{
				yKE.BMD6().oMvq(false);
			}
			
			if (nLad())
			{
				yKE.FMD7().oMvq(IndentInternal(SZF.TZL.MoveNodesDirection.Up, false));
			}
			else
			{
				yKE.FMD7().oMvq(false);
			}
			
			if (nLad())
			{
				yKE.iMDC().oMvq(IndentInternal(SZF.TZL.MoveNodesDirection.Down, false));
			}
			else
			{
				yKE.iMDC().oMvq(false);
			}
			
			yKE.KMDa().oMvq(nLad());
			yKE.vMCN().oMvq(nLad());
			return GetContextMenu();
		}
		
		/// <summary>
		/// The mode argument is unused. If the result of dy9E is not a QIK2, the as-cast leaves
		/// Annotation null.
		/// </summary>
		protected internal override DrZd.ErZt CreateNodeModel(byyy.NyyI location, SZF.TZL mode)
		{
			var dropTarget = Document.dy9E(location);
			
			Ar9R.Br9C annotation = new Ar9R.Br9C();
			annotation.Annotation = dropTarget as mIKp.QIK2;
			annotation.Text = lLQ0.ELQe.ULf1(52066);
			return annotation;
		}
		
		public pIlu.rIlS srHS()
		{
			// This direct cast throws InvalidCastException when Document is not a pIlu.rIlS.
			return (pIlu.rIlS)Document;
		}
		
		private DrZd.ErZt GetSelectedItem()
		{
			return (DrZd.ErZt)Sus();
		}
		
		public override zVPW.PVPe<System.Guid> XLXY()
		{
			// Without a Client, DocumentSettings is not touched and an empty PVPe is returned.
			if (Client != null)
			{
				return DocumentSettings.Uytn();
			}
			else
			{
				return new zVPW.PVPe<System.Guid>();
			}
		}
		
		public override void wLXG(fD0.rDe doc)
		{
			// Both handlers key DocumentSettings by the row's XLZw() GUID; wLXG calls hyw7 and
			// wLXE calls QywD.
			DocumentSettings.hyw7(doc.XLZw());
		}
		
		public override void wLXE(fD0.rDe doc)
		{
			DocumentSettings.QywD(doc.XLZw());
		}
		
		public override void PerformEdit(V15o.N15m<R1w1.D1wy> visitor)
		{
			base.PerformEdit(visitor);
		}
		
		protected override void OnEditFinished(System.Object sender, System.EventArgs e)
		{
			base.OnEditFinished(sender, e);
		}
		
		private void RestoreSelection(System.Collections.Generic.List<System.Guid> selected, System.Double scrollY, System.Guid guid, System.Guid clickedGuid)
		{
			// The selection is restored first. The view then scrolls vertically to scrollY while
			// keeping the current X, and finally the two GUIDs go to xuZ and zuK.
			xLW7(selected);
			var size = Host.ScrollLocation;
			Host.ScrollTo(new global::Quaratia.Geometry.Vector2D(size.X, scrollY));
			xuZ(guid);
			zuK(clickedGuid);
		}
		
		/// <summary>
		/// Left empty because rLXT already sets the enabled state of the move items each time the
		/// menu opens.
		/// </summary>
		public override void UpdateMoveCommands()
		{
		}
		
		public override System.Boolean EditNode()
		{
			if (!nLad())
			{
				return false;
			}
			
			if (Sus() == null)
			{
				return false;
			}
			
			// The method returns true even when the selected row has no tr9p container, in which
			// case XrHA is skipped.
			var childContainer = LZs(Sus()) as Lr9z.tr9p;
			if (childContainer != null)
			{
				childContainer.XrHA();
			}
			return true;
		}
		
		protected override void rLXr()
		{
			// Built the same way as the synthetic row in GetExtraRows, but OwnerId is left unset.
			var annotation = new mIKp.QIK2(srHS().FORD());
			annotation.vIlO(lLQ0.ELQe.ULf1(51804));
			InsertNode(annotation);
		}
		
		public override System.Boolean qLXm()
		{
			if (base.qLXm())
			{
				return true;
			}
			else
			{
				// This branch is reached only when the base returns false, and it dereferences
				// Client without a null check.
				return Client.WTg();
			}
		}
		
		protected internal override void OL0r(S18i.p18b e)
		{
			// When qLXm() is true, the method returns here, so base.OL0r never sees the key.
			if (qLXm())
			{
				return;
			}
			
			var keycode = e.Q18m();
			if ((keycode) == Quaratia.Constants.AxKeys.Delete || (keycode) == Quaratia.Constants.AxKeys.Back)
			{
				e.J18n(qLXm() ? false : DeleteSelectedNodes());
			}
			else if (keycode == (Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Control)
				|| keycode == (Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Control))
			{
				// The event is marked handled from AV7e applied with NrZm() to the selected Br9C
				// rows; base.OL0r still runs afterwards.
				e.J18n(eVaz.mVap.AV7e<Ar9R.Br9C>(eVaz.mVap.qVkl<Ar9R.Br9C>(FuT()), node => node.NrZm()));
			}
			base.OL0r(e);
		}
		
		public override System.Boolean DeleteSelectedNodes()
		{
			// Deletion is refused outright when AV7e with crHB() holds for the tr9p controls in
			// WKf.
			if (eVaz.mVap.AV7e<Lr9z.tr9p>(eVaz.mVap.qVkl<Lr9z.tr9p>(WKf), control => control.crHB()))
			{
				return false;
			}
			
			System.Collections.Generic.List<Ar9R.Br9C> nodes = eVaz.mVap.lVD1<Ar9R.Br9C>(eVaz.mVap.CVkx<Ar9R.Br9C>(eVaz.mVap.qVkl<Ar9R.Br9C>(FuT()), node => !node.NrZm()));
			// For example, if three Br9C rows are selected and one has NrZm() true, nodes.Count is
			// 2, so the selection becomes those two GUIDs before the base method deletes.
			if (nodes.Count != eVaz.mVap.Count(FuT()))
			{
				xLW7(eVaz.mVap.lVD1<System.Guid>(eVaz.mVap.Select<Ar9R.Br9C, System.Guid>(nodes, node => node.XLZw())));
			}
			return base.DeleteSelectedNodes();
		}
		
		/// <summary>
		/// These four overrides return constants and ignore all state.
		/// </summary>
		public override System.Boolean oLW0()
		{
			return false;
		}
		
		public override System.Boolean aLWW()
		{
			return true;
		}
		
		public override System.Boolean HLWZ()
		{
			return true;
		}
		
		public override System.Boolean SLWu()
		{
			return true;
		}
		
		public System.Boolean trHa()
		{
			return stateFlag;
		}
		
		internal void RrHk(System.Boolean value)
		{
			stateFlag = value;
		}
		
		public void qrHv()
		{
			// lVD1 materialises SSl() into a list before the loop runs. Rows with no tr9p
			// container from LZs are skipped.
			foreach (var control in eVaz.mVap.lVD1<fD0.rDe>(SSl()))
			{
				var childContainer = LZs(control) as Lr9z.tr9p;
				if (childContainer == null) continue;
				
				childContainer.drHL();
			}
		}
		
		public override System.Collections.Generic.List<fD0.rDe> GetExtraRows()
		{
			// Runs before CurrentLevel is read further down.
			LevelsIndent();
			
			var doc = Client.nLeg() as eI6b.FI6j;
			// If nLeg() is not an FI6j, OwnerId becomes Guid.Empty.
			var ownerId = doc == null ? System.Guid.Empty : doc.bORZ();
			
			var newSiteAnnotation = new Ar9R.Br9C();
			var annotation = new mIKp.QIK2(srHS().FORD());
			annotation.vIlO(lLQ0.ELQe.ULf1(51804));
			annotation.OwnerId = ownerId;
			newSiteAnnotation.Annotation = annotation;
			newSiteAnnotation.Text = lLQ0.ELQe.ULf1(52076);
			newSiteAnnotation.Client = Client;
			newSiteAnnotation.JCy(true);
			newSiteAnnotation.drZh(true);
			JSA(newSiteAnnotation);
			// Indent is assigned after JSA so the synthetic entry takes the panel's CurrentLevel indent
			// rather than anything JSA may set.
			newSiteAnnotation.Indent = CurrentLevel;
			// The synthetic row always comes first, ahead of every row from base.GetExtraRows.
			var list = new System.Collections.Generic.List<fD0.rDe>();
			list.Add(newSiteAnnotation);
			list.AddRange(base.GetExtraRows());
			return list;
		}
		
		public void prHn(eI6b.FI6j doc)
		{
			// Calls hr96 with the same doc on each Br9C that qVk1 yields from SSl().
			foreach (var collection in eVaz.mVap.qVk1<Ar9R.Br9C>(SSl()))
			{
				collection.hr96(doc);
			}
		}
		
		public fD0.rDe rrHe()
		{
			// Removes the element that Last returns from HKn and hands it to the caller.
			fD0.rDe parent = eVaz.mVap.Last<fD0.rDe>(HKn);
			HKn.Remove(parent);
			return parent;
		}
		
		protected override void iLXq(xAkU.PAk1 g)
		{
			foreach (var control in WKf)
			{
				// Each control in WKf whose h7t().Current is true is drawn with a width of 2.0, at
				// GO90() reduced by 4 in height.
				if (control.h7t().Current)
				{
					new AAfl.ShapePath(2.0, Quaratia.Platform.BoxModel.BorderBox).AddRectangle((NA5v.GA5f)control.GO90());
					g.tFgK(gUig.yUir.zUBD().YUcP().VABz(2.0), control.GO90() - new global::Geometry.Size2D(0.0, 4.0));
				}
			}
		}
		
		public override void OnTreeReloading(System.EventArgs e)
		{
			// The selection is cleared through Cu9(null) before the base reload runs.
			Cu9(null);
			base.OnTreeReloading(e);
		}
		
		internal fD0.rDe BrH0(System.Guid annId)
		{
			// Each HKn entry is cast to Br9C and its Annotation is dereferenced. Every entry
			// therefore has to be a Br9C with a non-null Annotation, or the search throws.
			return eVaz.mVap.vV7G<fD0.rDe>(HKn, new pVaY.jVai<fD0.rDe>(node => ((Ar9R.Br9C)node).Annotation.bORZ() == annId));
		}
	}
}
