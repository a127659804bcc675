/*
 * Provides the row view for an annotation node: it builds an edit control around the node's
 * annotation, keeps its footnote label current and turns the control's events into diagram
 * actions. Typed position text moves the node in the annotation tree. Nodes for which KtDu() is
 * true also get edit-start, change, cancel and commit handlers, and the commit handler removes
 * them again. Layout and pointer callbacks pass sizing and hover work on to the diagram
 * controller.
 */
using System;
using System.Linq;
using Quaratia;
using Quaratia.DocumentModel.Edit;

namespace Kq8
{
	public class Gqa : nQS.jQM
	{
		private YJW.mJD annotation;

		private yq7.sqQ editControl;

		private tQX.ElementBase selectedNode;

		private wqu.Eqq GetNodeModel()
		{
			return (wqu.Eqq)Aes();
		}

		private GqT.sqG GetDiagram()
		{
			return (GqT.sqG)Aes().GetController();
		}

		private hdw.Xdn Client
		{
			get
			{
				return Aes().GetController().Client;
			}
		}

		private VJX.JJp GetAnnotations()
		{
			return GetDiagram().GtuX();
		}
		
		/// <summary>
		/// The handlers are attached after stBX(true) and before stBX(false), and AddControl runs
		/// before otBd loads the annotation and ztuk sets the first footnote.
		/// </summary>
		public Gqa(tQX.ElementBase a)
		    : base(a)
		{
			wqu.Eqq annotationDiagramNodeModel = (wqu.Eqq)a;
			annotation = annotationDiagramNodeModel.Annotation;
			editControl = new yq7.sqQ(Client, "AnnotationEditControl", Client.ICAd()?.BaseDiagram);
			editControl.gtBb(annotationDiagramNodeModel);
			editControl.Resize += new EventHandler<Uvp.DvW>(OnControlActivated);
			editControl.stJJ(new EventHandler<UvM.vvi>(OnPositionTextEntered));
			editControl.stBX(true);
			if (annotationDiagramNodeModel.KtDu())
			{
				editControl.JtJQ(new EventHandler(OnEditStarted));
				editControl.dtJ4(new EventHandler(OnEditCancelled));
				editControl.HtJg(new EventHandler(OnEditChanged));
				editControl.QtJ3(new EventHandler(OnEditCommitted));
				editControl.BtWe(true);
			}
			AddControl(editControl, true);
			editControl.otBd(annotation);
			ztuk();
			editControl.stBX(false);
			editControl.ResetView(Client.fCAY());
		}

		/// <summary>
		/// Accepts "parentText`n" or just "n", where n is a 1-based position and a missing parent
		/// means the tree root. Text that can't be parsed, or an unknown parent, only restores the
		/// footnote.
		/// </summary>
		private void OnPositionTextEntered(object a, UvM.vvi b)
		{
			string text = b.Text;
			iFk.TreeMapNode parentNode = null;
			int position = 0;
			// LastIndexOf lets the parent text itself contain backticks; only the text after the
			// last one is read as the position.
			int i = text.LastIndexOf("`");
			if (i > -1)
			{
				string parentText = text.Substring(0, i);
				parentNode = GetAnnotations().ITXX(parentText);
				bool flag = parentNode == null;
				if (flag)
				{
					ztuk();
					return;
				}
				bool flag2 = i == text.Length - 1 || !int.TryParse(text.Substring(i + 1), out position);
				if (flag2)
				{
					ztuk();
					return;
				}
			}
			else
			{
				bool flag3 = !int.TryParse(text, out position);
				if (flag3)
				{
					ztuk();
					return;
				}
			}
			iFk.TreeMapNode nodeParts = GetNodeModel().ltDO();
			bool flag4 = parentNode == null;
			if (flag4)
			{
				parentNode = GetAnnotations().Tree;
			}
			// Under the same parent the node is counted among the children, so the upper bound
			// drops by one. Example: 3 children, node at index 0, input "3" gives min(2, 2) = 2,
			// which is then bumped to 3 below; input "1" gives 0, the current index, so nothing
			// moves; input "0" is clamped to 0.
			bool sameParent = nodeParts.ParentNode == parentNode;
			position = System.Math.Max(0, System.Math.Min(position - 1, parentNode.GetChildrenCount() - (sameParent ? 1 : 0)));
			bool flag5 = sameParent && nodeParts.IndexInParent == position;
			if (flag5)
			{
				ztuk();
				return;
			}
			bool flag6 = sameParent && position > nodeParts.IndexInParent;
			if (flag6)
			{
				position += 1;
			}
			xEr.TreeEdit treeEditArgs = GetDiagram().ctD5(TreeEditType.MoveNode, GetNodeModel().ltDO());
			treeEditArgs.TargetParent = parentNode;
			treeEditArgs.InsertIndex = position;
			// The tree's edit submission (wQx.ExecuteDropCommand, build C's BCRM).
			GetDiagram().ExecuteDropCommand(treeEditArgs);
		}

		/// <summary>
		/// Clears the diagram's changed flag and KtDu state, attaches the annotation's tree node,
		/// refreshes the footnote and removes the edit handlers added in the constructor, so a
		/// later edit on this view raises none of them.
		/// </summary>
		private void OnEditCommitted(object a, EventArgs b)
		{
			GetDiagram().Ntqw(false);
			GetNodeModel().itDq(false);
			// The id is read before the tree node is attached, while GetId still falls back to the
			// annotation's id.
			Guid guid = GetNodeModel().GetId();
			GetNodeModel().htDR(GetAnnotations().H01Y(annotation));
			GetDiagram().tHO(guid);
			ztuk();
			editControl.vtJG(new EventHandler(OnEditStarted));
			editControl.ctJO(new EventHandler(OnEditCancelled));
			editControl.GtJP(new EventHandler(OnEditChanged));
			editControl.EtJ1(new EventHandler(OnEditCommitted));
			editControl.BtWe(false);
			Invalidate(false, false);
			selectedNode = null;
		}

		private void OnEditChanged(object a, EventArgs b)
		{
			GetDiagram().Ntqw(true);
		}

		public bool Ttud()
		{
			return editControl.EtB6();
		}

		/// <summary>
		/// New nodes pass the argument to the control; other nodes call StWN instead.
		/// </summary>
		public void Wtua(YJv.oJ2 a)
		{
			bool flag = GetNodeModel().KtDu();
			if (flag)
			{
				editControl.ftBP(a);
			}
			else
			{
				editControl.StWN();
			}
		}

		/// <summary>
		/// Runs its body only while selectedNode is null, so repeated start events before a commit
		/// or cancel don't retake the selection or reposition the host again.
		/// </summary>
		private void OnEditStarted(object a, EventArgs b)
		{
			bool flag = selectedNode == null;
			if (flag)
			{
				selectedNode = GetDiagram().XCDP()[0];
				GetDiagram().X96(false);
				// The region passed to the host spans from x = 0 at this view's Y, at least as
				// wide as the host, and 150 units taller than this view.
				double width = Host.SCGZ().Width > Width ? Host.SCGZ().Width : Width;
				global::Geometry.Vector2D location = AbsoluteLocation;
				double y = location.Y;
				double num = Height + 150.0;
				Host.qsFe(new gxqi.Qxqy(0.0, y, width, num), GetDiagram());
			}
		}

		/// <summary>
		/// Acts only if OnEditStarted recorded a selection, and clears it so the next start event
		/// takes effect again.
		/// </summary>
		private void OnEditCancelled(object a, EventArgs b)
		{
			bool flag = selectedNode != null;
			if (flag)
			{
				GetDiagram().StuU();
				selectedNode = null;
				GetDiagram().X96(false);
			}
		}

		public void ztuk()
		{
			bool flag = GetNodeModel().KtDu();
			if (flag)
			{
				editControl.Footnote = BuildNewFootnote();
				return;
			}

			editControl.Footnote = GetAnnotations().RTXz(annotation);
		}

		/// <summary>
		/// GT4Z gets the diagram elements whose KtDu() is true, plus this node's model, and one is
		/// added to its result; that number is added to the target's child count. Example: a parent
		/// with 2 children and a result of 0 gives "#3".
		/// </summary>
		private string BuildNewFootnote()
		{
			int num = Wgh.zgc.GT4Z<tQX.ElementBase>(Wgh.zgc.bTuF<tQX.ElementBase>(GetDiagram().dHU(), node => ((Ou9.euE)node).KtDu()), Aes()) + 1;
			bool flag = GetNodeModel().GetParent() != null;
			if (flag)
			{
				YJW.mJD parentAnnotation = ((wqu.Eqq)GetNodeModel().GetParent()).Annotation;
				string arg = GetAnnotations().RTXz(parentAnnotation);
				return string.Format("> On `{0}`#{1}", arg, GetAnnotations().H01Y(parentAnnotation).Children.Count + num);
			}
			return string.Format("> Root#{0}", GetAnnotations().Tree.Children.Count + num);
		}

		private void OnControlActivated(object a, EventArgs b)
		{
			GetDiagram().X96(false);
		}

		/// <summary>
		/// Returns the control's minimum height plus a 17-unit margin; Eqq.GetRowHeight uses it as
		/// the row height.
		/// </summary>
		public double ntuK()
		{
			return editControl.MinimumHeight + 17.0;
		}

		internal override void aCRm()
		{
			bool flag = editControl == null;
			if (!flag)
			{
				editControl.RtWz();
			}
		}

		/// <summary>
		/// Removes each handler the constructor may have added, so the control stops calling into
		/// this view once it is disposed.
		/// </summary>
		public override void Dispose()
		{
			bool flag = editControl != null;
			if (flag)
			{
				editControl.Resize -= new EventHandler<Uvp.DvW>(OnControlActivated);
				editControl.WtJu(new EventHandler<UvM.vvi>(OnPositionTextEntered));
				editControl.vtJG(new EventHandler(OnEditStarted));
				editControl.ctJO(new EventHandler(OnEditCancelled));
				editControl.GtJP(new EventHandler(OnEditChanged));
				editControl.EtJ1(new EventHandler(OnEditCommitted));
			}
			base.Dispose();
		}

		internal void htuQ()
		{
			editControl.ntWY();
		}

		internal void EtuG()
		{
			editControl.LtBT();
		}

		internal bool ytuE()
		{
			return editControl.rtWj();
		}

		/// <summary>
		/// The diagram width is clamped at 0 before the cast, and the height comes from the node
		/// model's GetRowHeight.
		/// </summary>
		public override void PCRH()
		{
			Width = System.Math.Max(0, (int)GetDiagram().Width);
			editControl.Width = Width;
			Height = Aes().GetRowHeight();
			base.PCRH();
		}

		public void wtuI()
		{
			bool flag = editControl != null;
			if (flag)
			{
				editControl.RtWz();
			}
		}

		public luT.duG rtul(global::DocumentNames.DocumentNameProperty a)
		{
			return editControl?.ctBy(a);
		}

		internal override void VCRx(global::Geometry.Vector2D a)
		{
			fQd.wQx.u9z();
			GetDiagram().NFg(Aes());
		}

		/// <summary>
		/// Returns null for nodes with KtDu() true, so KCRy never shows the menu for them.
		/// </summary>
		protected yxTX.GxTp DtuH()
		{
			bool flag = GetNodeModel().KtDu();
			if (flag)
			{
				return null;
			}
			return GetDiagram().xCR9(Aes());
		}

		public override void KCRy(global::Geometry.Vector2D a)
		{
			GetDiagram().NFg(Aes());
			bool flag = GetDiagram().XHz();
			if (flag)
			{
				yxTX.GxTp dragData = DtuH();
				bool flag2 = dragData != null;
				if (flag2)
				{
					// Shows the row's menu at the point (wQx.OnCommentHover, build C's rHQ, as the
					// rows of fTi and wQK do).
					GetDiagram().OnCommentHover(Aes(), a, dragData);
				}
			}

		}
	}
}
