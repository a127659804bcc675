/*
 * Builds and maintains a tree of diagram objects for a diagram editor. dFdO runs inside a
 * suspended-update scope and adds optional rows for the This and Target objects and for several
 * special placeholder widgets. It then walks DiagramObjects and adds a node for each listed
 * object, with its child nodes nested beneath it. Which objects appear depends on a predicate
 * filter and two sets of container flags: containers says which container kinds get rows on their
 * own, and containerFilter says which kinds may be expanded. JOxc, IsListed and TOx2 call one
 * another recursively to decide whether a container still deserves a row. WFdN pushes the tree
 * selection to the editor, and collapsedIds carries collapse state across rebuilds.
 */
using System;
using System.Collections.Generic;

namespace OZk
{
	public class tZA : eVe.AVr
	{
		public SzW.rz2 KOxR()
		{
			return this.diagram;
		}

		public void DOxi(SzW.rz2 value)
		{
			this.diagram = value;
		}

		/// <summary>
		/// Each container kind has a read over containers (UOxU, WOxh, dOxf, DOxP) and a negated
		/// twin here (jOxF, ROx5, tOxJ, kOxd); JOxc uses the twins to reject container rows whose
		/// flag is off.
		/// </summary>
		public bool jOxF()
		{
			return !this.UOxU();
		}

		public bool ROx5()
		{
			return !this.WOxh();
		}

		public bool tOxJ()
		{
			return !this.dOxf();
		}

		public bool kOxd()
		{
			return !this.DOxP();
		}

		public Quaratia.Platform.Containers JOxA()
		{
			return this.containers;
		}

		public void yOx6(Quaratia.Platform.Containers value)
		{
			this.containers = value;
		}

		public Quaratia.Platform.Containers VOxx()
		{
			return this.containerFilter;
		}

		public void zOx9(Quaratia.Platform.Containers value)
		{
			this.containerFilter = value;
		}

		public bool UOxU()
		{
			return l50.i5Q.yq3c(this.JOxA());
		}

		/// <summary>
		/// Setters do not flip a bit in place: they pass the current value and the wanted bool to
		/// l50.i5Q and store the returned Containers through yOx6.
		/// </summary>
		public void VOxQ(bool value)
		{
			this.yOx6(l50.i5Q.Yq3e(this.JOxA(), value));
		}

		public bool WOxh()
		{
			return l50.i5Q.Lq3I(this.JOxA());
		}

		public void XOxo(bool value)
		{
			this.yOx6(l50.i5Q.yq31(this.JOxA(), value));
		}

		public bool dOxf()
		{
			return l50.i5Q.Repeater(this.JOxA());
		}

		public void pOxT(bool value)
		{
			this.yOx6(l50.i5Q.Mq3u(this.JOxA(), value));
		}

		public bool DOxP()
		{
			return l50.i5Q.eq3E(this.JOxA());
		}

		public void HOxW(bool value)
		{
			this.yOx6(l50.i5Q.Aq3l(this.JOxA(), value));
		}

		/// <summary>
		/// These four read containerFilter, not containers; TOx2 uses them to decide whether a
		/// container kind may get child rows.
		/// </summary>
		public bool cOxM()
		{
			return l50.i5Q.yq3c(this.VOxx());
		}

		public bool BOxH()
		{
			return l50.i5Q.Lq3I(this.VOxx());
		}

		public bool hOxD()
		{
			return l50.i5Q.Repeater(this.VOxx());
		}

		public bool uOxv()
		{
			return l50.i5Q.eq3E(this.VOxx());
		}

		public Predicate<Nrec.ereL> TOxB()
		{
			return this.filter;
		}

		public void KOxb(Predicate<Nrec.ereL> value)
		{
			this.filter = value;
		}

		public tZA.cor DOx0()
		{
			return this.nodeFactory;
		}

		public void JOxC(tZA.cor value)
		{
			this.nodeFactory = value;
		}

		public IEnumerable<FRF.sR1> DiagramObjects
		{
			get
			{
				return this.diagramObjects;
			}
			set
			{
				// The setter stores the list that c2ed returns for value, and dFdO iterates it as
				// the top-level objects.
				this.diagramObjects = FHt.jHD.c2ed<FRF.sR1>(value);
			}
		}

		public tZA()
		{
			// Defaults are no special widget rows, no container kind listed on its own (None),
			// every kind expandable (All), and a filter accepting every object; syncSelection
			// starts true from its initializer.
			Lraj.eraw.uYtZJ6();
			this.MZB(true);
			this.DTb(false);
			this.MO9E(Quaratia.Platform.SpecialWidgets.None);
			this.yOx6(Quaratia.Platform.Containers.None);
			this.zOx9(Quaratia.Platform.Containers.All);
			this.KOxb(dobj => true);
			mPA.QOUA(true);
		}

		public static string OOs0(object item)
		{
			// Text comes from tOsY when the node's target info reports AgIm, otherwise from LF8S.
			AZb.TargetNode eZV = (AZb.TargetNode)item;
			string result;
			if (!eZV.GetTargetInfo().AgIm())
			{
				result = eZV.LF8S();
			}
			else
			{
				result = eZV.tOsY();
			}
			return result;
		}

		protected override Qw3.kwG XFdm(jVJ.OVo node)
		{
			// Chooses the control for a node in order: non-TargetNode gives null, a panel-state
			// node wraps its state in EZF, a node whose AOsF holds and whose target info yields an
			// f9C shows that diagram, the cached placeholder boxes give null, and anything else is
			// built from its object cast to sR1.
			AZb.TargetNode eZV = node as AZb.TargetNode;
			if (eZV == null)
			{
				return null;
			}
			BZn.DiagramTargetNode dZx = eZV as BZn.DiagramTargetNode;
			if (dZx != null)
			{
				return new tSp.FSM.EZF(dZx.xOsD());
			}
			if (eZV.AOsF())
			{
				E92.f9C f9C = eZV.GetTargetInfo().TngZ() as E92.f9C;
				if (f9C != null)
				{
					return tSp.FSM.qjK5(f9C.Diagram);
				}
			}
			if (this.IsSpecialItem(eZV.DiagramObject))
			{
				return null;
			}
			return tSp.FSM.WjKS((FRF.sR1)eZV.DiagramObject);
		}

		private bool IsSpecialItem(Nrec.ereL diagramObject)
		{
			// Compares by reference against the cached placeholder boxes; pageItem is not among
			// them.
			return diagramObject == this.focusedItem || diagramObject == this.widgetsBelow || diagramObject == this.widgetsRight;
		}

		public sQP.HQ4 DiagramEditor
		{
			get
			{
				// Null when there is no Client; otherwise the client's editor cast to HQ4.
				iej.eew client = this.Client;
				bool flag = client == null;
				object result;
				if (flag)
				{
					result = null;
				}
				else
				{
					result = client.DiagramEditor;
				}
				return (sQP.HQ4)result;
			}
		}

		public bool gO9j()
		{
			return this.syncSelection;
		}

		public void IO97(bool value)
		{
			this.syncSelection = value;
		}

		public override void WFdN(jVJ.OVo node)
		{
			// With no Client the method returns before base.WFdN, so the base handling is skipped
			// as well. With syncSelection on, the editor selection is cleared for non-TargetNode
			// nodes, nodes failing bOsx and the focused placeholder, and otherwise set from the
			// node.
			if (this.Client == null)
			{
				return;
			}
			if (this.gO9j())
			{
				AZb.TargetNode eZV = node as AZb.TargetNode;
				if (eZV == null || !eZV.bOsx() || eZV.DiagramObject == this.focusedItem)
				{
					this.DiagramEditor.eGb7(null);
				}
				else
				{
					FRF.sR1 selected;
					BZn.DiagramTargetNode dZx = eZV as BZn.DiagramTargetNode;
					if (dZx != null)
					{
						// A panel-state node selects the panel that owns the state; if the editor
						// already holds that panel through yGtZ, the state's diagram also becomes
						// its preview override.
						selected = dZx.xOsD().PgFn();
						if (this.DiagramEditor.yGtZ() == selected)
						{
							((Quaratia.DocumentModel.Objects.DynamicPanel)selected).PreviewSelectionDiagramOverride = dZx.xOsD();
						}
					}
					else
					{
						tkB.ActionPathNode ek = eZV as tkB.ActionPathNode;
						Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = eZV.DiagramObject as Quaratia.DocumentModel.Objects.DynamicPanel;
						// An ActionPathNode with M7YU, or a panel the editor already holds, clears
						// the selection instead of selecting the object.
						if (ek != null && ek.M7YU())
						{
							selected = null;
						}
						else if (dynamicPanel != null && this.DiagramEditor.yGtZ() == dynamicPanel)
						{
							selected = null;
						}
						else
						{
							selected = eZV.DiagramObject as FRF.sR1;
						}
					}
					this.DiagramEditor.eGb7(selected);
					// LGzm gets a new List built from BgIq, so later edits to it do not reach the
					// node's own sequence.
					this.DiagramEditor.LGzm = new List<Guid>(eZV.GetTargetInfo().BgIq());
				}
			}
			base.WFdN(node);
		}

		protected override bool EFdd()
		{
			// Returns false when the client reports J35; otherwise true when this tree's
			// horizontal centre lies right of the editor's. Example: a tree centred at X 900 and
			// an editor at X 500 give true.
			if (this.Client != null && this.Client.J35())
			{
				return false;
			}
			double x = tZA.mOxu(this).X;
			return x > tZA.mOxu(this.DiagramEditor).X;
		}

		public bool FO9O()
		{
			// FO9O and iO9g gate the This and Target rows in dFdO.
			return this.This != null;
		}

		public bool iO9g()
		{
			return this.Target != null;
		}

		public bool CO9Y()
		{
			return this.showInlineLinks;
		}

		public void QO9n(bool value)
		{
			this.showInlineLinks = value;
		}

		public Quaratia.Platform.SpecialWidgets VO9I()
		{
			return this.specialWidgets;
		}

		public void MO9E(Quaratia.Platform.SpecialWidgets value)
		{
			this.specialWidgets = value;
		}

		public bool uO91()
		{
			// These six read specialWidgets through l50.i5Q, and each one gates a placeholder row
			// in dFdO.
			return l50.i5Q.Focused(this.VO9I());
		}

		public bool rO9l()
		{
			return l50.i5Q.uq3Y(this.VO9I());
		}

		public bool jO9i()
		{
			return l50.i5Q.Page(this.VO9I());
		}

		public bool PO9F()
		{
			return l50.i5Q.Jq3q(this.VO9I());
		}

		public bool AO95()
		{
			return l50.i5Q.WidgetsBelow(this.VO9I());
		}

		public bool KO9J()
		{
			return l50.i5Q.WidgetsRight(this.VO9I());
		}

		public Nrec.ereL This
		{
			get
			{
				return this.thisObject;
			}
			set
			{
				this.thisObject = value;
			}
		}

		public Nrec.ereL Target
		{
			get
			{
				return this.targetObject;
			}
			set
			{
				this.targetObject = value;
			}
		}

		public Nrec.ereL OO9s()
		{
			// Created once with id sgIK and cached in focusedItem, so repeated builds reuse one
			// box and IsSpecialItem can match it by reference.
			Quaratia.DocumentModel.Objects.TextBox textBox = this.focusedItem;
			if (textBox == null)
			{
				textBox = new Quaratia.DocumentModel.Objects.TextBox(this.KOxR(), J9E.k9T.sgIK);
				textBox.Name = DfF.nf1.i2JE(fraD.xraI.qESJ(202150));
				this.focusedItem = textBox;
			}
			return textBox;
		}

		public FRF.sR1 lO99()
		{
			// Unlike OO9s, builds a new box with id DgIf on every call and overwrites focusedItem;
			// when dFdO adds both rows, focusedItem ends up as this box.
			Quaratia.DocumentModel.Objects.TextBox textBox = new Quaratia.DocumentModel.Objects.TextBox(this.KOxR(), J9E.k9T.DgIf);
			textBox.Name = DfF.nf1.i2JE(fraD.xraI.qESJ(202182));
			this.focusedItem = textBox;
			return textBox;
		}

		public FRF.sR1 TO9U()
		{
			// Created once through XOs8 and cached in pageItem.
			Quaratia.DocumentModel.Objects.TextBox textBox = this.pageItem;
			if (textBox == null)
			{
				textBox = (this.pageItem = tZA.XOs8(this.KOxR()));
			}
			return textBox;
		}

		public Nrec.ereL WidgetsBelow
		{
			get
			{
				// Lazily created with id dgIW and cached, so IsSpecialItem matches it by
				// reference; IsRealObject instead recognises it by that id.
				FRF.sR1 sr = this.widgetsBelow;
				if (sr == null)
				{
					Quaratia.DocumentModel.Objects.TextBox textBox = new Quaratia.DocumentModel.Objects.TextBox(this.KOxR(), J9E.k9T.dgIW);
					textBox.Name = DfF.nf1.i2JE(fraD.xraI.qESJ(202204));
					sr = (this.widgetsBelow = textBox);
				}
				return sr;
			}
		}

		public Nrec.ereL WidgetsRight
		{
			get
			{
				// Same lazy caching as WidgetsBelow, with id WgIw.
				FRF.sR1 sr = this.widgetsRight;
				if (sr == null)
				{
					Quaratia.DocumentModel.Objects.TextBox textBox = new Quaratia.DocumentModel.Objects.TextBox(this.KOxR(), J9E.k9T.WgIw);
					textBox.Name = DfF.nf1.i2JE(fraD.xraI.qESJ(202252));
					sr = (this.widgetsRight = textBox);
				}
				return sr;
			}
		}

		public static Quaratia.DocumentModel.Objects.TextBox XOs8(object diagram)
		{
			// diagram is cast to rz2 for the constructor whatever it is; the name is the diagram's
			// own Name only when it is also a P9J.f9o, otherwise a resource string.
			Quaratia.DocumentModel.Objects.TextBox textBox = new Quaratia.DocumentModel.Objects.TextBox((SzW.rz2)diagram, J9E.k9T.DgIZ);
			string name;
			bool flag = diagram is P9J.f9o;
			if (flag)
			{
				name = ((SzW.rz2)diagram).Name;
			}
			else
			{
				name = DfF.nf1.i2JE(fraD.xraI.qESJ(36348));
			}
			textBox.Name = name;
			return textBox;
		}

		public jVJ.OVo wO9o()
		{
			// thisNode, targetNode and extraNode keep the rows from the most recent dFdO run.
			return this.thisNode;
		}

		private void SetThisNode(jVJ.OVo value)
		{
			this.thisNode = value;
		}

		public jVJ.OVo EO9T()
		{
			return this.targetNode;
		}

		private void SetTargetNode(jVJ.OVo value)
		{
			this.targetNode = value;
		}

		public jVJ.OVo oO9W()
		{
			return this.extraNode;
		}

		private void SetExtraNode(jVJ.OVo value)
		{
			this.extraNode = value;
		}

		public override void dFdO()
		{
			// Row order is fixed: This, Target, the two focused rows, widgets below, widgets
			// right, page, placeholder, then the objects. The finally block resumes updates even
			// when building throws.
			IDisposable disposable = this.SuspendUpdates();
			try
			{
				this.tfz();
				bool flag = this.FO9O();
				if (flag)
				{
					// CreateThisNode returns null when JOxc rejects the object, so only a non-null
					// node is added.
					this.SetThisNode(this.CreateThisNode());
					bool flag2 = this.wO9o() != null;
					if (flag2)
					{
						this.lT7(this.wO9o());
					}
				}
				bool flag3 = this.iO9g();
				if (flag3)
				{
					this.SetTargetNode(this.CreateTargetNode());
					bool flag4 = this.EO9T() != null;
					if (flag4)
					{
						this.lT7(this.EO9T());
					}
				}
				bool flag5 = this.uO91();
				if (flag5)
				{
					// Unlike JOxc, these special rows call the node factory directly with a null
					// parent and take UHo from VT0 rather than pOxI.
					AZb.TargetNode eZV = (AZb.TargetNode)this.DOx0()(this.OO9s(), null);
					eZV.UHo(this.VT0());
					eZV.pOsu(true);
					this.lT7(eZV);
				}
				bool flag6 = this.rO9l();
				if (flag6)
				{
					AZb.TargetNode eZV2 = (AZb.TargetNode)this.DOx0()(this.lO99(), null);
					eZV2.UHo(this.VT0());
					eZV2.KOsi(true);
					this.lT7(eZV2);
				}
				bool flag7 = this.AO95();
				if (flag7)
				{
					AZb.TargetNode eZV3 = this.CreateSideNode(false);
					// The below row gets PHQ only when no right row follows, and the right row
					// always gets it, so only the last side row carries it.
					eZV3.PHQ(!this.KO9J());
					this.lT7(eZV3);
				}
				bool flag8 = this.KO9J();
				if (flag8)
				{
					AZb.TargetNode eZV4 = this.CreateSideNode(true);
					eZV4.PHQ(true);
					this.lT7(eZV4);
				}
				bool flag9 = this.jO9i();
				if (flag9)
				{
					AZb.TargetNode eZV5 = (AZb.TargetNode)this.DOx0()(this.TO9U(), null);
					eZV5.UHo(this.VT0());
					eZV5.oOsS(true);
					this.lT7(eZV5);
				}
				bool flag10 = this.PO9F();
				if (flag10)
				{
					// A new placeholder node is made on each build and kept in extraNode.
					this.SetExtraNode(new CZg.PlaceholderTargetNode());
					this.lT7(this.oO9W());
				}
				// When the widget manager sorts front to back, the top-level list goes through
				// B21A first; AddChildNodes and Sgfq apply the same setting at nested levels.
				IEnumerable<FRF.sR1> enumerable = this.IsFrontToBack() ? FHt.jHD.B21A<FRF.sR1>(this.DiagramObjects) : this.DiagramObjects;
				foreach (FRF.sR1 sR in enumerable)
				{
					this.AddObjectNodes(sR, null);
				}
				base.dFdO();
			}
			finally
			{
				bool flag11 = disposable != null;
				if (flag11)
				{
					disposable.Dispose();
				}
			}
		}

		private AZb.TargetNode CreateSideNode(bool right)
		{
			// Shared by both side rows: EOsJ is set for the below row and xOsk for the right row,
			// and both get the same IFmB string and FH9(true).
			AZb.TargetNode eZV = (AZb.TargetNode)this.DOx0()(right ? this.WidgetsRight : this.WidgetsBelow, null);
			eZV.UHo(this.VT0());
			eZV.EOsJ(!right);
			eZV.xOsk(right);
			eZV.IFmB(fraD.xraI.qESJ(202320));
			eZV.FH9(true);
			return eZV;
		}

		private bool IsFrontToBack()
		{
			return Gei.deX.WidgetManagerOrderSort == Quaratia.Platform.OrderSort.FrontToBack;
		}

		private void AddObjectNodes(Nrec.ereL diagramObject, jVJ.OVo parentNode)
		{
			// COxG yields the object and, when it fails the filter, some of its children, so a
			// filtered-out object is replaced by those children at the same level. Each accepted
			// node is added before its children, and children follow only when TOx2 approves.
			foreach (Nrec.ereL ereL in this.COxG(diagramObject))
			{
				jVJ.OVo node = this.JOxc(ereL, parentNode);
				if (node != null)
				{
					this.lT7(node);
					if (this.TOx2(ereL))
					{
						this.AddChildNodes(ereL, node);
					}
				}
			}
		}

		private void AddChildNodes(Nrec.ereL diagramObject, jVJ.OVo parentNode)
		{
			// Objects whose ActualTypeName equals resource string 16486 are treated as
			// DynamicPanel and get one DiagramTargetNode per panel state, each followed by that
			// state's objects; the return skips the generic sub-object branch.
			FRF.sR1 sr = diagramObject as FRF.sR1;
			if (sr != null)
			{
				bool flag = sr.ActualTypeName == fraD.xraI.qESJ(16486);
				if (flag)
				{
					foreach (global::Quaratia.Diagram.Interface.PanelState zIN in ((Quaratia.DocumentModel.Objects.DynamicPanel)diagramObject).PanelStates)
					{
						BZn.DiagramTargetNode dZx = new BZn.DiagramTargetNode(zIN);
						dZx.SetTree(this);
						dZx.Text = zIN.Name ?? "";
						dZx.sFmv(parentNode);
						dZx.qOsU(this.KOxR());
						dZx.FH9(true);
						bool flag2 = parentNode != null;
						if (flag2)
						{
							// Panel-state rows sit one level below the panel row and copy its eHA
							// value through OH6.
							dZx.Indent = parentNode.Indent + 1;
							dZx.OH6(parentNode.eHA());
						}
						this.lT7(dZx);
						foreach (FRF.sR1 sr2 in qDH.uDU.Sgfq(zIN.Diagram, this.IsFrontToBack()))
						{
							this.AddObjectNodes(sr2, dZx);
						}
					}
					return;
				}
			}
			Quaratia.DocumentModel.Objects.TextRectObject textRectObject = diagramObject as Quaratia.DocumentModel.Objects.TextRectObject;
			IEnumerable<Nrec.ereL> enumerable;
			// Text rectangles recurse into their inline links; other objects recurse into
			// SubObjects.
			if (textRectObject == null)
			{
				enumerable = diagramObject.SubObjects;
			}
			else
			{
				IEnumerable<Nrec.ereL> enumerable2 = textRectObject.InlineLinks;
				enumerable = enumerable2;
			}
			IEnumerable<Nrec.ereL> enumerable3 = enumerable;
			IEnumerable<Nrec.ereL> enumerable4 = this.IsFrontToBack() ? FHt.jHD.B21A<Nrec.ereL>(enumerable3) : enumerable3;
			foreach (Nrec.ereL ereL in enumerable4)
			{
				// ImageBox children of a TreeNodeObject are skipped.
				bool flag3 = diagramObject is Quaratia.DocumentModel.Objects.TreeNodeObject && ereL is Quaratia.DocumentModel.Objects.ImageBox;
				if (!flag3)
				{
					this.AddObjectNodes(ereL, parentNode);
				}
			}
		}

		public override void iFra()
		{
			base.iFra();
			foreach (jVJ.OVo oVo in this.GTK())
			{
				// After the base step, every node gets SetSelected(false).
				oVo.SetSelected(false);
			}
		}

		private IDisposable SuspendUpdates()
		{
			// Disposing the returned object runs ResumeUpdates, which calls QOUA(true) again.
			mPA.QOUA(false);
			return new Disposal.DisposableAction(new gHU.FHJ(this.ResumeUpdates), null);
		}

		public IEnumerable<Nrec.ereL> COxG(Nrec.ereL diagramObject)
		{
			// Lazy iterator whose first item is always the object itself, and that is all when the
			// object passes the filter. Otherwise it also yields SubObjects for the three named
			// types, or else inline links when showInlineLinks is on. Example: a failing object of
			// a named type with two sub-objects yields three items, and AddObjectNodes rejects the
			// first and keeps the other two.
			yield return diagramObject;
			if (this.PassesFilter(diagramObject))
			{
				yield break;
			}
			if (dRW.BR2.igqB(diagramObject, new string[]
			{
				fraD.xraI.qESJ(17962),
				fraD.xraI.qESJ(209008),
				fraD.xraI.qESJ(209062)
			}))
			{
				foreach (Nrec.ereL subObject in diagramObject.SubObjects)
				{
					yield return subObject;
				}
			}
			else if (this.CO9Y())
			{
				Quaratia.DocumentModel.Objects.TextRectObject textRectObject = diagramObject as Quaratia.DocumentModel.Objects.TextRectObject;
				if (textRectObject != null)
				{
					foreach (Quaratia.DocumentModel.Objects.InlineLink inlineLink in textRectObject.InlineLinks)
					{
						yield return inlineLink;
					}
				}
			}
		}

		private bool PassesFilter(Nrec.ereL diagramObject)
		{
			// Objects matching any of the four container type names pass whatever the predicate
			// says; JOxc weighs them by the container flags instead.
			bool flag = dRW.BR2.igqB(diagramObject, new string[]
			{
				fraD.xraI.qESJ(18026),
				fraD.xraI.qESJ(16486),
				fraD.xraI.qESJ(16426),
				fraD.xraI.qESJ(18186)
			});
			bool result;
			if (flag)
			{
				result = true;
			}
			else
			{
				result = this.TOxB()(diagramObject);
			}
			return result;
		}

		internal bool TOx2(Nrec.ereL diagramObject)
		{
			// Decides whether an object gets child rows. Each container kind needs its
			// containerFilter flag plus a check of its inner objects through IsListed (IsEmpty for
			// panels, b2eI otherwise). Inner repeaters and references with BadMaster never expand,
			// text rectangles need showInlineLinks and F2en on their links, and anything else
			// needs non-empty SubObjects. IsListed calls back here, so the check descends through
			// nested containers.
			Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = diagramObject as Quaratia.DocumentModel.Objects.DynamicPanel;
			if (dynamicPanel != null)
			{
				return this.BOxH() && !dynamicPanel.IsEmpty(new kHp.VHP<FRF.sR1, bool>(this.IsListed));
			}
			Quaratia.DocumentModel.Objects.Repeater repeater = diagramObject as Quaratia.DocumentModel.Objects.Repeater;
			if (repeater != null)
			{
				return this.hOxD() && !repeater.IsInnerRepeater && FHt.jHD.b2eI<FRF.sR1>(repeater.BaseDiagram.DiagramObjects, new kHp.VHP<FRF.sR1, bool>(this.IsListed));
			}
			Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceDiagramObject = diagramObject as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
			if (referenceDiagramObject != null)
			{
				return this.cOxM() && !referenceDiagramObject.BadMaster && FHt.jHD.b2eI<FRF.sR1>(referenceDiagramObject.ReferredPage.Diagram.DiagramObjects, new kHp.VHP<FRF.sR1, bool>(this.IsListed));
			}
			Quaratia.DocumentModel.Objects.Layer layer = diagramObject as Quaratia.DocumentModel.Objects.Layer;
			if (layer != null)
			{
				return this.uOxv() && FHt.jHD.b2eI<FRF.sR1>(layer.DiagramObjects, new kHp.VHP<FRF.sR1, bool>(this.IsListed));
			}
			Quaratia.DocumentModel.Objects.TextRectObject textRectObject = diagramObject as Quaratia.DocumentModel.Objects.TextRectObject;
			if (textRectObject != null)
			{
				return this.CO9Y() && FHt.jHD.F2en<Quaratia.DocumentModel.Objects.InlineLink>(textRectObject.InlineLinks);
			}
			return !FHt.jHD.IsEmpty(diagramObject.SubObjects);
		}

		private bool IsListed(Nrec.ereL diagramObject)
		{
			// Returns false when b2eI over COxG's items with PassesFilter fails. A container kind
			// is then listed if its containers flag is on, or else if TOx2 approves its content;
			// any other object is listed.
			if (!FHt.jHD.b2eI<Nrec.ereL>(this.COxG(diagramObject), new kHp.VHP<Nrec.ereL, bool>(this.PassesFilter)))
			{
				return false;
			}
			string typeName = dRW.BR2.Igqp(diagramObject);
			if (typeName == fraD.xraI.qESJ(18026))
			{
				return this.UOxU() || this.TOx2(diagramObject);
			}
			if (typeName == fraD.xraI.qESJ(16486))
			{
				return this.WOxh() || this.TOx2(diagramObject);
			}
			if (typeName == fraD.xraI.qESJ(16426))
			{
				return this.dOxf() || this.TOx2(diagramObject);
			}
			if (typeName == fraD.xraI.qESJ(18186))
			{
				return this.DOxP() || this.TOx2(diagramObject);
			}
			return true;
		}

		private jVJ.OVo CreateThisNode()
		{
			// Marks the row with This = true when it is a TargetNode; a null from JOxc passes
			// straight through.
			jVJ.OVo ovo = this.JOxc(this.This, null);
			AZb.TargetNode eZV = ovo as AZb.TargetNode;
			bool flag = eZV != null;
			if (flag)
			{
				eZV.This = true;
			}
			return ovo;
		}

		private jVJ.OVo CreateTargetNode()
		{
			// A Target that is the widgets-below or widgets-right box gets no row here.
			bool flag = this.IsRealObject(this.Target);
			jVJ.OVo result;
			if (flag)
			{
				result = this.JOxc(this.Target, null);
			}
			else
			{
				result = null;
			}
			AZb.TargetNode eZV = result as AZb.TargetNode;
			bool flag2 = eZV != null;
			if (flag2)
			{
				eZV.Target = true;
			}
			return result;
		}

		private bool IsRealObject(Nrec.ereL diagramObject)
		{
			// Recognises the boxes by UniqueIdentifier, not by reference; a null object counts as
			// real.
			Guid? id = (diagramObject == null) ? default(Guid?) : new Guid?(diagramObject.UniqueIdentifier);
			Guid widgetsBelowId = J9E.k9T.dgIW;
			if (id.HasValue && id.GetValueOrDefault() == widgetsBelowId)
			{
				return false;
			}
			Guid widgetsRightId = J9E.k9T.WgIw;
			return !id.HasValue || id.GetValueOrDefault() != widgetsRightId;
		}

		internal jVJ.OVo JOxc(Nrec.ereL diagramObject, jVJ.OVo parentNode)
		{
			// Rejects objects that fail PassesFilter. For a container kind whose containers flag
			// is off, it also rejects objects of that kind unless TOx2 approves them, so a flagged
			// kind always gets a row. Without a node factory, a plain TargetNode scoped to the
			// diagram is built.
			if (!this.PassesFilter(diagramObject))
			{
				return null;
			}
			if (this.jOxF() && dRW.BR2.Ogqv(diagramObject, fraD.xraI.qESJ(18026)) && !this.TOx2(diagramObject))
			{
				return null;
			}
			if (this.ROx5() && dRW.BR2.Ogqv(diagramObject, fraD.xraI.qESJ(16486)) && !this.TOx2(diagramObject))
			{
				return null;
			}
			if (this.tOxJ() && dRW.BR2.Ogqv(diagramObject, fraD.xraI.qESJ(16426)) && !this.TOx2(diagramObject))
			{
				return null;
			}
			if (this.kOxd() && dRW.BR2.Ogqv(diagramObject, fraD.xraI.qESJ(18186)) && !this.TOx2(diagramObject))
			{
				return null;
			}
			jVJ.OVo node;
			if (this.DOx0() == null)
			{
				AZb.TargetNode eZV = new AZb.TargetNode();
				eZV.SetScope(this.KOxR());
				((ySx.KSb)eZV).DiagramObject = diagramObject;
				eZV.SetTree(this);
				eZV.OH6(true);
				eZV.IHb(false);
				node = eZV;
			}
			else
			{
				node = this.DOx0()(diagramObject, parentNode);
			}
			// Child rows are indented one step past their parent, and UHo gets pOxI's result only
			// when VT0 holds.
			node.FH9(true);
			if (parentNode != null)
			{
				node.Indent = parentNode.Indent + 1;
				node.sFmv(parentNode);
			}
			if (this.VT0())
			{
				node.UHo(this.pOxI(diagramObject));
			}
			return node;
		}

		public bool YO9a()
		{
			// Uses the node from fZq: true when it reports GF8x, otherwise pOxI of its object,
			// which gives false when there is no node.
			AZb.TargetNode eZV = (AZb.TargetNode)this.fZq();
			if (eZV != null && eZV.GF8x())
			{
				return true;
			}
			return this.pOxI((eZV == null) ? null : eZV.DiagramObject);
		}

		internal bool pOxI(Nrec.ereL diagramObject)
		{
			// Null gives false, each container kind returns its containers flag, and any other
			// object gives true.
			if (diagramObject == null)
			{
				return false;
			}
			if (dRW.BR2.Ogqv(diagramObject, fraD.xraI.qESJ(16486)))
			{
				return this.WOxh();
			}
			if (dRW.BR2.Ogqv(diagramObject, fraD.xraI.qESJ(16426)))
			{
				return this.dOxf();
			}
			if (dRW.BR2.Ogqv(diagramObject, fraD.xraI.qESJ(18186)))
			{
				return this.DOxP();
			}
			if (dRW.BR2.Ogqv(diagramObject, fraD.xraI.qESJ(18026)))
			{
				return this.UOxU();
			}
			return true;
		}

		public AZb.TargetNode SOxE(J9E.k9T id)
		{
			// Linear scan over YTh that returns the first node whose target info matches id
			// through PgcH, or null.
			foreach (jVJ.OVo ovo in this.YTh())
			{
				AZb.TargetNode eZV = (AZb.TargetNode)ovo;
				bool flag = l9v.B9h.PgcH(eZV.GetTargetInfo(), id);
				if (flag)
				{
					return eZV;
				}
			}
			return null;
		}

		public IEnumerable<J9E.k9T> LOxe()
		{
			// Lazy: the node list is read when the caller enumerates the result, not when this is
			// called.
			foreach (jVJ.OVo ovo in this.YTh())
			{
				yield return ((AZb.TargetNode)ovo).aOsL();
			}
		}

		public void OOx1(mRL.NRt source)
		{
			// Takes the diagram and objects from source and turns on the containers flag that WOxh
			// reads.
			this.DOxi(source.TngZ());
			this.DiagramObjects = source.u2tX();
			this.XOxo(true);
		}

		public override void CFdn(IEnumerable<jVJ.OVo> nodes)
		{
			// Re-collapses each given node whose target info is in collapsedIds, so collapse state
			// carries over to newly built node objects.
			List<J9E.k9T> list = this.collapsedIds;
			foreach (jVJ.OVo element in nodes)
			{
				AZb.TargetNode eZV = (AZb.TargetNode)element;
				bool flag = list.Contains(eZV.GetTargetInfo());
				if (flag)
				{
					this.Collapse(eZV, false, false);
				}
			}
		}

		public override void cFdJ(jVJ.OVo node)
		{
			// cFdJ drops the node's id from collapsedIds; hFdB stores the result of Copy rather
			// than the node's own id object.
			this.collapsedIds.Remove(((AZb.TargetNode)node).aOsL());
		}

		public override void hFdB(jVJ.OVo node)
		{
			this.collapsedIds.Add((J9E.k9T)((AZb.TargetNode)node).aOsL().Copy());
		}

		internal static irxv.srxh mOxu(object control)
		{
			// Centre point: HYUR applied to Location, plus half of Size through zcIi. Example: if
			// HYUR gives X 100 and the width is 300, X is 250.
			Qw3.kwG kwG = (Qw3.kwG)control;
			return kwG.HYUR(kwG.Location) + kwG.Size.zcIi() * 0.5;
		}

		private void ResumeUpdates()
		{
			mPA.QOUA(true);
		}

		internal static bool Wrl()
		{
			// Wrl reports whether the static drm is unset; Nrr returns it as is.
			return tZA.drm == null;
		}

		internal static tZA Nrr()
		{
			return tZA.drm;
		}

		private List<FRF.sR1> diagramObjects;

		private Quaratia.DocumentModel.Objects.TextBox focusedItem;

		private Quaratia.DocumentModel.Objects.TextBox pageItem;

		private SzW.rz2 diagram;

		private Quaratia.Platform.Containers containers;

		private Quaratia.Platform.Containers containerFilter;

		private Predicate<Nrec.ereL> filter;

		/// <summary>
		/// When this is null JOxc falls back to a plain TargetNode, but dFdO's special rows invoke
		/// it directly.
		/// </summary>
		private tZA.cor nodeFactory;

		private bool syncSelection = true;

		private bool showInlineLinks;

		private Quaratia.Platform.SpecialWidgets specialWidgets;

		private Nrec.ereL thisObject;

		private Nrec.ereL targetObject;

		private FRF.sR1 widgetsBelow;

		private FRF.sR1 widgetsRight;

		private jVJ.OVo thisNode;

		private jVJ.OVo targetNode;

		private jVJ.OVo extraNode;

		/// <summary>
		/// Ids read by CFdn to restore collapsed nodes after a rebuild.
		/// </summary>
		private readonly List<J9E.k9T> collapsedIds = new List<J9E.k9T>();

		internal static tZA drm;

		/// <summary>
		/// Builds a node for an object under a parent row; top-level and special rows pass null as
		/// the parent.
		/// </summary>
		public delegate jVJ.OVo cor(Nrec.ereL diagramObject, jVJ.OVo parentTreeNode);
	}
}
