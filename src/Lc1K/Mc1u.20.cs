/*
 * Handles a press on the diagram grid and starts in-place editing of the one selected object. The
 * press handler records where and when the press happened, detects a double click from timing and
 * distance, then offers the event to a fixed chain of handlers until one returns true, with the
 * tool from McTM() as fallback. Hit-testing resolves the object under a point through the BcBM
 * cache, keyed by point, and passes over locked objects that aren't selected. Tcqp picks an editor
 * by the selected object's type, and pcqz selects that object, scrolls it into view and hosts the
 * editor.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;

namespace Lc1K
{
	public partial class Mc1u : WUWq.GridDefinition
	{
		/// <summary>
		/// Claims only a left press over an object that resolves and isn't locked; mcYX is
		/// overwritten here even when the result is false.
		/// </summary>
		private bool dcqR(q1JU.P1J1 a, xAkU.PAk1 b)
		{
			if (!global::Quaratia.Platform.PlatformEnumExtensions.Left(a.J1JM()))
			{
				return false;
			}
			// ScjF returns the point that qcq5 stored through dcjs, so this must run after that
			// call.
			mcYX = ccq6(ScjF());
			if (mcYX != null)
			{
				return !mcYX.IsLocked;
			}
			return false;
		}

		private eI6b.FI6j ccq6(global::Quaratia.Geometry.Vector2D a)
		{
			if (hcTO())
			{
				return null;
			}
			eI6b.FI6j instance;
			// A point resolved before, including one that resolved to null, is answered from BcBM
			// without hit-testing again.
			if (BcBM.ContainsKey(a))
			{
				instance = BcBM[a];
			}
			else
			{
				eI6b.FI6j hit = dcOC(a);
				if (hit == null)
				{
					return null;
				}
				hit = hit.iI83();
				eI6b.FI6j resolved;
				// A locked object that isn't in the selection gives way to whatever GetAt finds at
				// the same point among the unlocked items of acsz().
				if (hit.Locked(true, false) && !Selection.Yyxq(hit))
				{
					resolved = eIpl.DiagramObjectExtensions.GetAt(eIpl.DiagramObjectExtensions.Unlocked(acsz(), true), a, ocj8());
				}
				else
				{
					resolved = hit;
				}
				BcBM[a] = resolved;
				instance = resolved;
			}
			// When ocj8() is null or already holds the instance it stands; otherwise an unselected
			// instance is replaced by the hit among the selection, hidden objects included.
			if (instance == null || ocj8() == null || ocj8().Contains(instance))
			{
				return instance;
			}
			if (!Selection.Yyxq(instance))
			{
				return eIpl.DiagramObjectExtensions.GetAtIncludingHidden(Selection, a, ocj8());
			}
			return instance;
		}

		[SpecialName]
		public bool rcjM()
		{
			return WcYZ;
		}

		[SpecialName]
		private void ucjq(bool a)
		{
			WcYZ = a;
		}

		/// <summary>
		/// Claims a left press only when McTM().xLau() is false, and records the press in WcYZ
		/// through ucjq.
		/// </summary>
		private bool tcqP(q1JU.P1J1 a, xAkU.PAk1 b)
		{
			if (McTM().xLau())
			{
				return false;
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.Left(a.J1JM()))
			{
				return false;
			}
			ucjq(true);
			return true;
		}

		[SpecialName]
		public global::Quaratia.Geometry.Vector2D ScjF()
		{
			return gcYS;
		}

		[SpecialName]
		private void dcjs(global::Quaratia.Geometry.Vector2D a)
		{
			gcYS = a;
		}

		/// <summary>
		/// Rounds to whole units with midpoints away from zero, so a component of 2.5 becomes 3 and
		/// -2.5 becomes -3.
		/// </summary>
		[SpecialName]
		public global::Quaratia.Geometry.Vector2D ccjH()
		{
			return ScjF().Round(0, MidpointRounding.AwayFromZero);
		}

		private void qcq5(object a, q1JU.P1J1 b)
		{
			vcYi = false;
			HciR.iOs5(true);
			if (Diagram == null || !Gc9f())
			{
				return;
			}
			bool isDoubleClick = false;
			// Counts as a double click when the press is left, comes sooner after the previous one
			// than the system threshold, and lies within half the tolerance width of it (2 units
			// for a width of 4).
			if (!McjN() && global::Quaratia.Platform.PlatformEnumExtensions.Left(b.J1JM()) && b.T1JY() - bcYu < B12G.C123.Information.lLJm())
			{
				global::Quaratia.Geometry.Vector2D location = b.Location;
				global::Quaratia.Geometry.Vector2D lastLocation = pcYQ;
				global::Geometry.Size2D tolerance = B12G.C123.Information.FLJG();
				isDoubleClick = eAZd.PAZt.cAZP(location, lastLocation, tolerance.Width / 2d) && !zcjI();
			}
			qcjc(isDoubleClick);
			// The time and location of this press are stored only after the check, so the next
			// press is compared against this one.
			bcYu = b.T1JY();
			vcFL();
			pcLO();
			HciR.Focus();
			// The view is disposed in the finally block even if a handler throws.
			xAkU.PAk1 view = JcOo(true);
			try
			{
				pcYQ = b.Location;
				dcjs(eAZd.PAZt.cASV(pcYQ, view));
				dcYf = b.Location;
				DcbT(eAZd.PAZt.cASV(dcYf, view));
				using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(AcFa), false))
				{
					lcOT();
				}
				// The editing state is read before WcLV(false) changes it, and that value goes to
				// WLkB.
				bool editing = wc9o();
				WcLV(false);
				bool handled = false;
				// Handlers run in this order and each one runs only while none before it has
				// returned true.
				if (!McTM().QLaK())
				{
					handled = bcqD(b, view);
					if (!handled)
					{
						if (global::Quaratia.Platform.PlatformEnumExtensions.Left(b.J1JM()))
						{
							GcTB(null);
						}
						lcsl(false);
					}
					else
					{
						IcYW = null;
					}
					if (!handled)
					{
						handled = RcqC(b);
					}
					if (!handled)
					{
						handled = McTM().WLkB(b.J1JM(), false, editing, false);
					}
					if (!handled)
					{
						handled = dcqR(b, view);
					}
					if (!handled)
					{
						handled = tcqP(b, view);
					}
				}
				// When the chain doesn't claim the press, DLkE gets a chance only while McjN()
				// holds, and OLam takes whatever is left.
				if (!handled)
				{
					if (McjN())
					{
						handled = McTM().DLkE(this, b, view);
					}
					if (!handled)
					{
						McTM().OLam(this, b, view);
					}
				}
				// b1Jm(true) is called on the event whether or not a handler claimed it.
				b.b1Jm(true);
			}
			finally
			{
				if (view != null)
				{
					view.Dispose();
				}
			}
		}

		public void dcq4(global::Geometry.Rect a)
		{
			// The rectangle is scaled by Zoom before scrolling, so a is given in diagram units.
			Hcsj().ScrollIntoView(a * Zoom + 10d, true);
		}

		/// <summary>
		/// Selects the object's selectable widget, starts editing it, and selects b and c in the
		/// editor if one opened.
		/// </summary>
		public void Ccq8(eI6b.FI6j a, int b, int c)
		{
			HcM2(qIpQ.WidgetTreeExtensions.GetSelectableWidget(a, false), false, false);
			Tcqp(true, true);
			oU7I.AU7V editor = OcjB();
			if (editor != null)
			{
				editor.Select(b, c);
			}
		}

		/// <summary>
		/// Does nothing unless nLad() holds; d reaches the editor only after the selection set by
		/// Ccq8.
		/// </summary>
		public void ncqJ(eI6b.FI6j a, int b, int c, string d)
		{
			if (!nLad())
			{
				return;
			}
			Ccq8(a, b, c);
			if (OcjB() == null)
			{
				return;
			}
			OcjB().nLzu(d);
		}

		/// <summary>
		/// Needs exactly one selected text object that isn't a list or a vector shape with a
		/// reference page or folder; returns false when no editor opens, otherwise forwards b if
		/// given, else a.
		/// </summary>
		private bool lcq2(string a, c17M.P17A b = null)
		{
			if (mcHA() != 1)
			{
				return false;
			}
			if (!(zcHq() is IHasText))
			{
				return false;
			}
			if (zcHq() is ListObject)
			{
				return false;
			}
			if (Bcum.mcud.lcuh(McTM()))
			{
				return false;
			}
			if (zcHq() is VectorShape shape && shape.HasReferencePageOrFolder)
			{
				return false;
			}
			Tcqp(true, false);
			if (OcjB() == null)
			{
				return false;
			}
			if (b != null)
			{
				OcjB().PLzZ(b);
			}
			else
			{
				OcjB().nLzu(a);
			}
			return true;
		}

		[SpecialName]
		public XOFN.YOFg Fcjj()
		{
			return LcYl;
		}

		[SpecialName]
		private void Bcjb(XOFN.YOFg a)
		{
			LcYl = a;
		}

		/// <summary>
		/// Returns the editor from either of the two host kinds held in Fcjj, or null for any other
		/// host.
		/// </summary>
		[SpecialName]
		public oU7I.AU7V OcjB()
		{
			if (Fcjj() == null)
			{
				return null;
			}
			if (Fcjj() is MU4H.IU49 host)
			{
				return (oU7I.AU7V)host.vU4o();
			}
			if (Fcjj() is KUQl.PUQK view)
			{
				return view.kUnV;
			}
			return null;
		}

		/// <summary>
		/// Refuses while already editing, unless exactly one object is selected, or when Jc9d() is
		/// false and the object lacks CanAlwaysEdit; returns true for an inner repeater without
		/// opening anything.
		/// </summary>
		public bool Tcqp(bool a = false, bool b = false)
		{
			if (wc9o())
			{
				return false;
			}
			if (Selection.Count != 1)
			{
				return false;
			}
			if (Bcum.mcud.lcuh(McTM()))
			{
				return false;
			}
			eI6b.FI6j selected = zcHq();
			if (!Jc9d() && !selected.CanAlwaysEdit)
			{
				return false;
			}
			if (selected is Layer layer)
			{
				RcLH(layer.OI4z(), layer);
				return true;
			}
			if (selected is DynamicPanel panel)
			{
				RcLH(panel.CurrentPanelDiagram, null);
				return true;
			}
			if (selected is ReferenceDiagramObject referenceDiagramObject)
			{
				rcOw(referenceDiagramObject);
				return true;
			}
			if (selected is Repeater repeater)
			{
				if (!repeater.IsInnerRepeater)
				{
					YcOt(repeater);
				}
				return true;
			}
			if (selected is InlineFrame inlineFrame)
			{
				Ocmk.Hcma.pchl(eVaz.mVap.yVDZ<InlineFrame>(inlineFrame), Client);
				return true;
			}
			if (selected is Screenshot screenshot)
			{
				if (screenshot.ReferredPackageInfo != null && !screenshot.ScaleToFit)
				{
					ics0().UcdS(screenshot);
				}
				else
				{
					YgcR.XgcC.hgIg(this, eVaz.mVap.qVk1<Screenshot>(Selection));
				}
				return true;
			}
			if (selected is ImageBox imageBox)
			{
				// The argument a or a held control key opens the text editor; otherwise the image
				// is replaced.
				if (a || global::Quaratia.Constants.AxKeysExtensions.HasControlKey(B12G.C123.O127().UL2D()))
				{
					pcqz(new scRR.dcRC(this, imageBox));
				}
				else
				{
					global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.ReplaceImage(this, false);
				}
				return true;
			}
			if (selected is Connector connector)
			{
				pcqz(new scRR.dcRC(this, connector));
				return true;
			}
			if (selected is Button button)
			{
				pcqz(new scRR.dcRC(this, button));
				return true;
			}
			if (selected is TextArea textArea)
			{
				pcqz(new scRR.dcRC(this, textArea));
				return true;
			}
			if (selected is TextBox textBox)
			{
				pcqz(new scRR.dcRC(this, textBox));
				return true;
			}
			if (selected is InlineLink inlineLink)
			{
				scRR.dcRC linkEditor = new scRR.dcRC(this, inlineLink.ContainingObject);
				linkEditor.pcRz(OcRW.OcR0.zcRX(inlineLink.Range));
				pcqz(linkEditor);
				return true;
			}
			if (selected is ListObject list)
			{
				new Igua.ngul(list, this).cNUw();
				return true;
			}
			if (selected is SelectionButton selectionButton)
			{
				pcqz(new scRR.dcRC(this, selectionButton));
				return true;
			}
			if (selected is TableCell tableCell)
			{
				pcqz(new scRR.dcRC(this, tableCell));
				return true;
			}
			if (selected is TreeNodeObject treeNode)
			{
				// A tree root can't be edited; other nodes edit their vector shape.
				if (treeNode.IsTreeRoot)
				{
					return false;
				}
				pcqz(new scRR.dcRC(this, treeNode.VectorShape));
				return true;
			}
			if (selected is VectorShape vectorShape)
			{
				if (vectorShape.HasReferencePageOrFolder)
				{
					Ocmk.Hcma.wcoP();
				}
				else
				{
					pcqz(new scRR.dcRC(this, vectorShape));
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The target is selected only if it isn't already, then scrolled into view before the
		/// editor is hosted and hcO1 runs.
		/// </summary>
		private void pcqz(scRR.dcRC a)
		{
			eI6b.FI6j target = qIpQ.WidgetTreeExtensions.GetSelectableWidget(a.XcR4(), false);
			if (!Selection.Yyxq(target))
			{
				HcM2(target, false, true);
			}
			dcq4(target.OI4D());
			NcLx<oU7I.AU7V>(a);
			hcO1(target, null);
		}

		/// <summary>
		/// Passes the host that the editor returns from hcCW to ecLg.
		/// </summary>
		public void NcLx<RcLr>(acC0.lcCn<RcLr> a) where RcLr : oU7I.AU7V
		{
			MU4H.IU49 host = a.hcCW();
			ecLg(host);
		}
	}
}
