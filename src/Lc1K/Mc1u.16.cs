/*
 * Editing commands that act on the editor's current Selection: converting and editing vector
 * shapes, combining shapes, ruler guide edits, z-order, lock state, orientation and alignment, and
 * changes to the selection itself. Many commands build an edit object (CompositeEdit, V1h0, K1vE
 * or c1oX) and commit it through ycM1(edit, true). The lock commands instead open a disposable
 * scope with wcMU and change items directly inside it. Several shape commands call lcOT before
 * they read the selection. Selection changes update Selection, then call WcU2 and raise TcOp with
 * EventArgs.Empty.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Objects;
using B12G;
using BAW8;
using COnD;
using cywb;
using dIDy;
using eI6b;
using eIpl;
using eVaz;
using I1vw;
using iOnT;
using K1oZ;
using lLQ0;
using LVaf;
using Size2D = global::Geometry.Size2D;
using MV8j;
using OMn7;
using oyFs;
using R1w1;
using SIDp;
using sVPy;
using t1hW;
using v1Gq;
using V1oR;
using VysV;
using vyxV;
using WUWq;
using dAPE = global::Quaratia.Geometry.Vector2D;
using zAia;
using zVPW;
using MelsaVan.Project.PageGuides;

namespace Lc1K
{
	public partial class Mc1u : GridDefinition
	{
		/// <summary>
		/// Shared path for the per-shape commands: createEdit turns each selected VectorShape into
		/// one edit, and every edit goes into a single CompositeEdit committed by ycM1.
		/// </summary>
		private void fcM0(gVah<VectorShape, D1wy> createEdit)
		{
			this.lcOT();
			List<VectorShape> vectorShapes = mVap.lVD1<VectorShape>(mVap.qVk1<VectorShape>(this.Selection));
			if (mVap.yV7Q<VectorShape>(vectorShapes))
			{
				CompositeEdit edit = new CompositeEdit(Array.Empty<D1wy>());
				List<VectorShape> source = vectorShapes;
				// The predicate delegate is created on first use, stored in Mc1u.sh.faf and reused
				// on later calls.
				gVah<VectorShape, bool> filter = Mc1u.sh.faf;
				bool flag = filter == null;
				if (flag)
				{
					filter = new gVah<VectorShape, bool>(Mc1u.sh.eyr.fco);
					Mc1u.sh.faf = filter;
				}
				List<VectorShape> toConvert = mVap.lVD1<VectorShape>(mVap.CVkx<VectorShape>(source, filter));
				bool flag2 = mVap.yV7Q<VectorShape>(toConvert);
				if (flag2)
				{
					// The conversion of the filtered shapes to Shape.Vector is added before the
					// per-shape edits, so it comes first in the composite.
					edit.Add(VectorShapeEdit.mypI(toConvert, Quaratia.Platform.Shape.Vector, false));
				}
				edit.Add(mVap.DVkI<D1wy>(mVap.Select<VectorShape, D1wy>(vectorShapes, createEdit)));
				this.ycM1(edit, true);
			}
		}

		public void zcMW()
		{
			this.lcOT();
			List<VectorShape> vectorShapes = mVap.lVD1<VectorShape>(mVap.qVk1<VectorShape>(this.Selection));
			bool flag = mVap.yV7Q<VectorShape>(vectorShapes);
			if (flag)
			{
				CompositeEdit edit = new CompositeEdit(Array.Empty<D1wy>());
				// Unlike fcM0, no conversion edit is added, and the composite is committed only
				// when mVap.yV7Q holds for edit.c1G9().
				edit.Add(mVap.DVkI<D1wy>(mVap.Select<VectorShape, D1wy>(vectorShapes, Mc1u.sh.fag ?? (Mc1u.sh.fag = new gVah<VectorShape, D1wy>(Mc1u.sh.eyr.fcp)))));
				bool flag2 = mVap.yV7Q<D1wy>(edit.c1G9());
				if (flag2)
				{
					this.ycM1(edit, true);
				}
			}
		}

		public void pcMX(bool isHorizontal)
		{
			// The closure object captures isHorizontal, so the delegate passed to fcM0 carries the
			// direction for every shape.
			Mc1u.ts closure = new Mc1u.ts();
			closure.isHorizontal = isHorizontal;
			this.fcM0(new gVah<VectorShape, D1wy>(closure.ffu));
		}

		public void rcMZ()
		{
			this.fcM0(Mc1u.sh.fah ?? (Mc1u.sh.fah = new gVah<VectorShape, D1wy>(Mc1u.sh.eyr.fcq)));
		}

		public void wcMS()
		{
			this.fcM0(Mc1u.sh.fai ?? (Mc1u.sh.fai = new gVah<VectorShape, D1wy>(Mc1u.sh.eyr.fcr)));
		}

		public void CombineShapes()
		{
			this.lcOT();
			// FlattenLayers is applied before the VectorShape items are taken, so shapes inside
			// layers are included; fewer than two shapes does nothing.
			List<VectorShape> shapes = mVap.lVD1<VectorShape>(mVap.qVk1<VectorShape>(DiagramObjectExtensions.FlattenLayers(this.Selection, false)));
			bool flag = mVap.Count<VectorShape>(shapes) > 1;
			if (flag)
			{
				// The first shape is kept and the rest are passed to hcMn apart from it; for
				// shapes A, B and C, others is B and C and paths holds A's, then B's, then C's
				// paths in that order.
				List<VectorShape> others = mVap.lVD1<VectorShape>(mVap.qVCM<VectorShape>(shapes, 1));
				VectorShape first = mVap.First<VectorShape>(shapes);
				List<List<PathAdjuster>> paths = mVap.lVD1<List<PathAdjuster>>(first.CypE());
				foreach (VectorShape current in others)
				{
					paths.AddRange(mVap.lVD1<List<PathAdjuster>>(current.CypE()));
				}
				this.hcMn(others, paths, first);
			}
		}

		public void jcMK(IEnumerable<Fysc> guides)
		{
			// The add edit is committed first, then the display flags are set; these flags are
			// only ever switched on here, never off.
			this.ycM1(new V1h0(RulerGuideEditType.Add, this.Client.QLna().gyor().GetSettings(), this.Diagram.vIRn(), guides), true);
			bool flag = mVap.AV7e<Fysc>(guides, Mc1u.sh.faj ?? (Mc1u.sh.faj = new gVah<Fysc, bool>(Mc1u.sh.eyr.fcs)));
			if (flag)
			{
				VMnk.ShowGlobalGuides.Info.Value = true;
			}
			bool flag2 = mVap.AV7e<Fysc>(guides, Mc1u.sh.fak ?? (Mc1u.sh.fak = new gVah<Fysc, bool>(Mc1u.sh.eyr.fct)));
			if (flag2)
			{
				VMnk.ShowPageGuides.Info.Value = true;
			}
		}

		public void bcMl(IEnumerable<ValueTypes.ValuePair<RulerGuide, int>> moves)
		{
			// Each of the guide commands below commits one V1h0 edit of the matching
			// RulerGuideEditType for all the given guides.
			this.ycM1(new V1h0(RulerGuideEditType.Move, moves), true);
		}

		public void VcMa(IEnumerable<RulerGuide> guides)
		{
			this.ycM1(new V1h0(RulerGuideEditType.Remove, guides), true);
		}

		public void acMk(IEnumerable<RulerGuide> guides)
		{
			this.ycM1(new V1h0(RulerGuideEditType.Lock, guides), true);
		}

		public void LcM7(IEnumerable<RulerGuide> guides)
		{
			this.ycM1(new V1h0(RulerGuideEditType.UnLock, guides), true);
		}

		private bool Portrait
		{
			get
			{
				return Client.DocumentSettings.IsPrintPortrait;
			}
		}

		/// <summary>
		/// Usable print extent in print resolution units: portrait uses PrintSize.Width less margin
		/// width, otherwise Height. For example, width 8.5, margin width 1 and resolution 100 give
		/// (8.5 - 1) * 100 = 750.
		/// </summary>
		public double pcTQ()
		{
			// ClientSettings.MAS is called on DocumentSettings before any print value is read.
			Quaratia.Client.ClientSettings.MAS(Client.DocumentSettings);
			aywj documentSettings = Client.DocumentSettings;
			Size2D size = this.Portrait ? documentSettings.PrintSize : documentSettings.PrintSize;
			double num = this.Portrait ? size.Width : size.Height;
			BoundingBox printMargins = documentSettings.PrintMargins;
			return (num - (double)printMargins.Width) * (double)documentSettings.PrintResolution;
		}

		/// <summary>
		/// Counterpart of pcTQ for the other axis: portrait uses Height less margin height,
		/// otherwise Width.
		/// </summary>
		public double VcTv()
		{
			Quaratia.Client.ClientSettings.MAS(Client.DocumentSettings);
			aywj documentSettings = Client.DocumentSettings;
			Size2D size = this.Portrait ? documentSettings.PrintSize : documentSettings.PrintSize;
			double num = this.Portrait ? size.Height : size.Width;
			BoundingBox printMargins = documentSettings.PrintMargins;
			return (num - (double)printMargins.Height) * (double)documentSettings.PrintResolution;
		}

		/// <summary>
		/// Collects guide sets for one axis: vertical uses the diagram origin's X, otherwise its Y.
		/// </summary>
		private PVPe<int> ccMD(bool vertical = false)
		{
			PVPe<int> guides = new PVPe<int>();
			AdaptiveViewSet viewState = this.xc9y();
			eOn7 viewport = this.pc9U();
			double num;
			dAPE origin;
			List<RulerGuide> globalGuides;
			if (vertical)
			{
				origin = this.Diagram.CLCo();
				num = origin.X;
			}
			else
			{
				origin = this.Diagram.CLCo();
				num = origin.Y;
			}
			// Rounded away from zero, so 2.5 becomes 3 and -2.5 becomes -3.
			int position = (int)Math.Round(num, MidpointRounding.AwayFromZero);
			bool showPageGuides = this.ShowPageGuides;
			if (showPageGuides)
			{
				// Page guides are added with offset 0, while the other sets use the rounded origin
				// position.
				guides.Add(kyFF.yyFT(kyFF.wyFH(kyFF.byF9(this.Diagram.vIRn().RysK(), viewState, viewport), vertical), 0));
			}
			// The global guide list is built even when no global, adaptive or print set is shown,
			// because all three are derived from it.
			globalGuides = mVap.lVD1<RulerGuide>(kyFF.wyFH(kyFF.byF9(((DesignDocument)this.Diagram.rFrX()).GetSettings().RysK(), viewState, viewport), vertical));
			bool showGlobalGuides = this.ShowGlobalGuides;
			if (showGlobalGuides)
			{
				guides.Add(kyFF.yyFT(kyFF.Regular(globalGuides), position));
			}
			bool showAdaptiveGuides = this.ShowAdaptiveGuides;
			if (showAdaptiveGuides)
			{
				guides.Add(kyFF.yyFT(kyFF.wyFH(kyFF.Adaptive(globalGuides), false), position));
			}
			bool showPrintGuides = this.ShowPrintGuides;
			if (showPrintGuides)
			{
				guides.Add(kyFF.yyFT(kyFF.Print(globalGuides), position));
			}
			return guides;
		}

		/// <summary>
		/// Builds one z-order edit per layer within each diagram of the selection; groups for which
		/// j1vh returns null are skipped.
		/// </summary>
		public void UcMC(ZOrderEditAction action)
		{
			List<K1vE> list = new List<K1vE>();
			using (IEnumerator<lVPc<xID2, FI6j>> enumerator = DiagramObjectExtensions.GroupByDiagram(this.Selection).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					lVPc<xID2, FI6j> diagramGroup = enumerator.Current;
					xID2 key = diagramGroup.Key;
					using (IEnumerator<lVPc<Layer, FI6j>> enumerator2 = DiagramObjectExtensions.GroupByLayer(diagramGroup.Group).GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							IEnumerable<FI6j> group = enumerator2.Current.Group;
							K1vE edit = K1vE.j1vh(action, key, group);
							bool flag = edit == null;
							if (!flag)
							{
								list.Add(edit);
							}
						}
					}
				}
			}
			bool flag2 = mVap.owv(list);
			if (!flag2)
			{
				this.lcOT();
				Mc1u editor = this;
				// A single edit is committed on its own; two or more are wrapped in one
				// CompositeEdit.
				D1wy zOrderEdit = (list.Count > 1) ? new CompositeEdit(list) : (D1wy)list[0];
				editor.ycM1(zOrderEdit, true);
			}
		}

		public void LockObjects()
		{
			// Every selected item is locked inside the wcMU scope; the finally block disposes the
			// scope even if setting IsLocked throws.
			IDisposable disposable = this.wcMU(new Q1oC(this.Selection), true);
			try
			{
				foreach (FI6j item in this.Selection)
				{
					item.IsLocked = true;
				}
			}
			finally
			{
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		public void UnlockObjects()
		{
			// If no selected object passes GIpK.Locked, a message is shown and nothing is changed or
			// recorded.
			bool flag = !mVap.yV7Q<FI6j>(mVap.lVD1<FI6j>(DiagramObjectExtensions.Locked(this.Selection)));
			if (flag)
			{
				C123.u12S(AIVB.sIVi.UIVh(ELQe.ULf1(195322)));
				return;
			}
			IDisposable disposable = this.wcMU(new Q1oC(this.Selection), true);
			try
			{
				// After the check, every selected item is unlocked, not only those that were
				// locked.
				foreach (FI6j item in this.Selection)
				{
					item.IsLocked = false;
				}
			}
			finally
			{
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		public void EcMR(Quaratia.Platform.Orientation orientation)
		{
			// An empty selection returns at once; a null edit from c1oX is not committed.
			bool flag = this.Selection.Count == 0;
			if (!flag)
			{
				c1oX edit = c1oX.K1ol(this.Selection, DiagramObjectExtensions.CommonDiagram(this.Selection), orientation);
				bool flag2 = edit != null;
				if (flag2)
				{
					this.ycM1(edit, true);
				}
			}
		}

		public void zcM6(Quaratia.Platform.Alignment horizontal, Quaratia.Platform.Alignment vertical)
		{
			bool flag = this.Selection.Count == 0;
			if (!flag)
			{
				c1oX edit = c1oX.x1ou(this.Selection, DiagramObjectExtensions.CommonDiagram(this.Selection), horizontal, vertical);
				bool flag2 = edit != null;
				if (flag2)
				{
					this.ycM1(edit, true);
				}
			}
		}

		public void scMP(FI6j item, bool filter = false)
		{
			// The single item is wrapped in tyxc and passed through NotInLayers before it replaces
			// the selection.
			this.fcM5(DiagramObjectExtensions.NotInLayers(new tyxc(item)), filter);
		}

		public void fcM5(IEnumerable<FI6j> items, bool filter = false)
		{
			// When filter is set, the items are first passed through GIpK.ProjectToLayer with Jcj6 before
			// they replace the selection.
			List<FI6j> procesed = filter ? mVap.lVD1<FI6j>(DiagramObjectExtensions.ProjectToLayer(items, this.Jcj6(), false)) : mVap.lVD1<FI6j>(items);
			// The selection is replaced first, then WcU2 runs and TcOp is raised, in that order.
			this.Selection.wyx1(procesed);
			this.WcU2();
			this.TcOp(EventArgs.Empty);
		}

		/// <summary>
		/// Clears the selection; TcOp is raised in every case, while WcU2 runs only when update is
		/// set.
		/// </summary>
		public void WcM4(bool selectDiagram = false, bool update = false)
		{
			this.Selection.Clear();
			bool flag = update;
			if (flag)
			{
				this.WcU2();
			}
			bool flag2 = selectDiagram;
			if (flag2)
			{
				// When TcbS returns true, the current panel diagram is selected instead of
				// Diagram.
				this.RcLH(this.TcbS() ? this.zcbQ().CurrentPanelDiagram : this.Diagram, null);
			}
			this.TcOp(EventArgs.Empty);
		}

		public void AddToSelection(FI6j obj)
		{
			this.AddToSelection(mVap.yVDZ<FI6j>(obj));
		}

		public void AddToSelection(IEnumerable<FI6j> objects)
		{
			// Selection.IsEmpty() is read before the new objects are added, so qcMz sees whether
			// the selection was empty beforehand.
			this.Selection.dyxU(this.qcMz(objects, false, this.Selection.IsEmpty(), true));
			this.WcU2();
			this.TcOp(EventArgs.Empty);
		}

		public void ccM8()
		{
			// Nothing happens when exactly one VectorShape is already selected.
			bool flag = this.Selection.Count == 1 && this.Selection[0] is VectorShape;
			if (flag)
			{
				return;
			}
			VectorShape vectorShape = mVap.WV7Y<VectorShape>(mVap.qVk1<VectorShape>(this.DiagramObjects));
			bool flag2 = vectorShape == null;
			if (flag2)
			{
				// With no VectorShape among DiagramObjects, a 140 by 40 rectangle with corner
				// radius 5 is made at 200, 200, with text from ELQe.ULf1(195530), and passed to
				// mcqA.
				vectorShape = new VectorShape(this.Diagram.FORD(), Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.None, true);
				vectorShape.Text = AIVB.sIVi.UIVh(ELQe.ULf1(195530));
				vectorShape.tyJS();
				vectorShape.jI6P(new Size2D(140.0, 40.0), true, true);
				vectorShape.BI6D(new dAPE(200.0, 200.0), true, true);
				vectorShape.CornerRadius = 5.0;
				this.mcqA(vectorShape, true);
			}
			this.HcM2(vectorShape, false, true);
		}
	}
}
