/*
 * Drives pointer-based dragging of diagram objects and handles. The pointer-move path tracks the
 * holder under the pointer and moves an active handle (dcjU) with optional snapping. Once the
 * pointer travels more than 8 units, a drag-and-drop of the selection starts. CcLh sets up shared
 * drag state: KcYP (the edit), ScY5 (dragged objects), and mcY4/JcYL (last applied and current
 * points). acLo advances that state during the drag, jcLf finishes it by pasting a rebuilt diagram
 * or committing KcYP, and ccLe clears it.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.Platform;
using System;
using WUWq;

namespace Lc1K
{
	public partial class Mc1u : GridDefinition
	{
		/// <summary>
		/// Swaps the current holder, calling VLkW on the old one and ELk0 on the new one; null on
		/// either side is tolerated.
		/// </summary>
		private void PcbI(ecly.jclI holder)
		{
			// Reference comparison, so passing the same holder again does not trigger the
			// leave/enter pair.
			if ((object)XcYR == (object)holder)
			{
				return;
			}
			ecly.jclI previous = XcYR;
			if (previous != null)
			{
				previous.VLkW();
			}
			XcYR = holder;
			ecly.jclI current = XcYR;
			if (current != null)
			{
				current.ELk0();
			}
		}

		/// <summary>
		/// Handles a pointer move and returns true when the handle item was moved; otherwise it
		/// defers to FcbV().HLaX, or returns false when there is no FcbV().
		/// </summary>
		private bool AcLw(q1JU.P1J1 e, xAkU.PAk1 args)
		{
			if (!dcsK() && !lcsk())
			{
				PcbI(lcOK(fcbH()) as ecly.jclI);
			}
			if (!McjN())
			{
				bool result = icYd;
				if (!result && e.J1JM() == AxMouseButtons.Left)
				{
					// When the pointer is still at ScjF(), the existing FcbV() holder is reused
					// instead of looking it up again.
					ecly.jclI ruleInfoHolder = (fcbH() == ScjF()) ? FcbV() : (lcOK(ScjF()) as ecly.jclI);
					result = ruleInfoHolder != null && (object)ruleInfoHolder == (object)dcjU() && ruleInfoHolder.KLkQ() != 0;
					// The drag is refused here when Jc9d() is false and the holder reports JLkd().
					if (result && !Jc9d() && ruleInfoHolder.JLkd())
					{
						return false;
					}
				}
				if (result)
				{
					icYd = true;
					// The raw pointer point is used when the key check passes, when no snap mode
					// is on, or when the item reports wLaf() false.
					if (B12G.C123.O127().bL27(B12G.C123.D1pg().CLJF()) || !(SnapToGrid || SnapToGuides || SnapToObjects) || !dcjU().wLaf())
					{
						CcY0 = fcbH();
					}
					else
					{
						Mcac.YcaN.bVGD bvGD = dcjU() as Mcac.YcaN.bVGD;
						if (bvGD != null)
						{
							double num = 0.0;
							// Only a single selected object's rotation is applied to the bvGD
							// position before snapping; with several objects the angle stays 0.
							if (Selection.Count == 1)
							{
								num = eVaz.mVap.First<eI6b.FI6j>(Selection).Rotation;
							}
							CcY0 = fcbH() + ycqO(ecqU(fcbH()), global::Quaratia.Platform.PlatformEnumExtensions.Rotate(global::Quaratia.Platform.PlatformEnumExtensions.m160(bvGD.Position), num), args, true, true);
						}
						else
						{
							CcY0 = fcbH() + ocqc(fcbH(), args);
						}
					}
					// The delta is measured from ccYe, which this method does not change.
					global::Quaratia.Geometry.Vector2D dAPE2 = CcY0 - ccYe;
					dcjU().VLan(dAPE2.X, dAPE2.Y, fcbH(), args);
					return true;
				}
			}
			if (FcbV() == null)
			{
				return false;
			}
			return FcbV().HLaX(fcbH());
		}

		public bool Dcb1()
		{
			if (icYd)
			{
				return dcjU() is mcdv.hcdf.QVic;
			}
			return false;
		}

		private void ScLt()
		{
			if (Diagram != null && Jc9d())
			{
				mcdv.hcdf hover = ics0();
				hover.McdK(ics0().ScmM() ? McOD(fcbH()) : null);
			}
		}

		/// <summary>
		/// Returns true only when rcjM() holds and dcYf moved since the last call; XcY6 is updated
		/// on both later paths, so one point never triggers WcU2 twice.
		/// </summary>
		private bool ncLd(q1JU.P1J1 e)
		{
			if (McTM().xLau())
			{
				return false;
			}
			if (rcjM() && XcY6 != dcYf)
			{
				WcU2();
				XcY6 = dcYf;
				return true;
			}
			XcY6 = dcYf;
			return false;
		}

		private bool DcLm(q1JU.P1J1 e)
		{
			if (!Jc9d())
			{
				return false;
			}
			if (McjN())
			{
				return false;
			}
			if (!global::Quaratia.Platform.PlatformEnumExtensions.Left(e.J1JM()))
			{
				return false;
			}
			if (lcsk())
			{
				return false;
			}
			if (mcYX == null)
			{
				return false;
			}
			// For example, a CASy result of 5 between pcYQ and dcYf does nothing, while 9 starts
			// the drag.
			if (!(eAZd.PAZt.CASy(pcYQ, dcYf) > 8.0))
			{
				return false;
			}
			CcLh(mcYX);
			return true;
		}

		public void CcLh(eI6b.FI6j a)
		{
			if (lcsk())
			{
				return;
			}
			YcYb = true;
			tcs7(true);
			hcYB = ycT3().Scale(3.0);
			Ecql();
			DcYM = dcYf;
			wcYq = fcbH();
			// Object a replaces the selection when nothing is selected. It also does when a is
			// outside the selection and the pointer is over no selected object, over a locked one,
			// or gVkL passes for the first item's wI8j().
			if (Selection.IsEmpty())
			{
				HcM2(a, false, true);
			}
			else if (!Selection.Yyxq(a))
			{
				eI6b.FI6j fI6j = eIpl.DiagramObjectExtensions.GetAt(Selection, ScjF(), null);
				if (fI6j == null || fI6j.IsLocked || eVaz.mVap.gVkL(eVaz.mVap.First<eI6b.FI6j>(Selection).wI8j()))
				{
					HcM2(a, false, true);
				}
			}
			// The dragged set is the selection filtered by SI6V("complex") with layers flattened,
			// locked objects removed and items limited to DiagramObjects.
			ScY5 = eVaz.mVap.hVCN(eIpl.DiagramObjectExtensions.IntersectFrom(eIpl.DiagramObjectExtensions.Unlocked(eIpl.DiagramObjectExtensions.FlattenLayers(eVaz.mVap.gVkc(Selection, (eI6b.FI6j fI6j2) => fI6j2.SI6V("complex")), false), true), DiagramObjects));
			if (eVaz.mVap.yV7Q(ScY5))
			{
				KcYP = new F1oj.o1oT(ScY5);
				using (xAkU.PAk1 args = JcOo(true))
				{
					// Both points start equal, so acLo applies no offset until JcYL changes.
					mcY4 = JcYL = ccjH();
					McYF = eAZd.PAZt.RASI(JcYL, args);
				}
				jcYw = AcBj.wICE(Rc92(), ScY5);
				Hcsj().DoDragDrop(AcBj.wICE(Rc92(), ScY5), AxDragDropEffects.Copy | AxDragDropEffects.Move);
			}
			// Drag state is cleared after the drag-and-drop call, whether or not anything was
			// dragged.
			ccLe();
			tcs7(false);
		}

		private bool zcbO()
		{
			if (!lcsk())
			{
				return false;
			}
			if (!B12G.C123.D12v(B12G.C123.D1pg().wLJM()))
			{
				return false;
			}
			return !B12G.C123.D12v(B12G.C123.D1pg().FLJ9());
		}

		public bool BcbM()
		{
			return B12G.C123.D12v(B12G.C123.D1pg().FLJ9());
		}

		public bool ccbL()
		{
			return ecbG().DeepSelection;
		}

		private void acLo(xAkU.PAk1 args)
		{
			using (Client.BeginEdit(true, null))
			{
				// The edit type follows lcsk(): Copy when it holds, Move otherwise.
				fcqZ(args, lcsk() ? GeometryEditType.Copy : GeometryEditType.Move);
				if (KcYP == null)
				{
					return;
				}
				if (zcbO() || AcsC())
				{
					KcYP.n1tk();
				}
				else
				{
					using (YVS5.dVSP.lVSp<bool>(new bVak.tVal<bool>(Jcqe), false, true))
					{
						KcYP.Continue();
					}
					// Only the offset since the last applied point is moved: mcY4 (10,10) and JcYL
					// (15,12) move objects by (5,2), then mcY4 becomes (15,12).
					if (mcY4 != JcYL)
					{
						global::Quaratia.Geometry.Vector2D offset = JcYL - mcY4;
						jcLQ(ScY5, offset, false, false);
						mcY4 = JcYL;
					}
				}
				kcL2();
			}
		}

		public void jcLQ(zVPW.PVPe<eI6b.FI6j> objects, global::Quaratia.Geometry.Vector2D offset, bool startEdit = true, bool notifyMove = false)
		{
			bool flag = false;
			using (Client.BeginEdit(true, null))
			{
				// A new edit is created only when startEdit is set and one of the listed
				// conditions holds; otherwise the objects move inside the current KcYP.
				if (startEdit && (Y1pD.T1p7.P1zs() || !Y1pD.T1p7.f1zR || KcYP == null || !KcYP.m1ok))
				{
					KcYP = new F1oj.o1oT(objects);
					DcF7(objects, offset);
					ycM1(KcYP, false);
					flag = true;
				}
				else
				{
					DcF7(objects, offset);
				}
			}
			// Diagram refresh, optional move notice and the LOCATION tooltip update run only when
			// no new edit was created.
			if (!flag)
			{
				Client.l9T(eIpl.DiagramObjectExtensions.Diagrams(objects));
				if (notifyMove)
				{
					WcLE(KcYP.x1t7, GeometryEditType.Move);
				}
				Controller.SMdf(new QuaratiaRP.Shapes.TooltipEventArgs<PName>(new PName[1]
				{
					PName.LOCATION
				}));
			}
		}

		private void jcLf()
		{
			icYd = false;
			vcjO(null);
			TcqS();
			Ccqw(false, null);
			if (zcbO() || AcsC())
			{
				Guid[] selectedPageOrMasterIds;
				ayq1.iyqy diagram = KcO5(Diagram, Selection, false, out selectedPageOrMasterIds, false, false);
				// The offset applied to each rebuilt object is JcYL minus the point ccjH() returns
				// now.
				global::Quaratia.Geometry.Vector2D b = JcYL - ccjH();
				bool edit = Diagram.rFrX().EditAllAdaptive;
				foreach (eI6b.FI6j item in diagram.Diagram.DiagramObjects)
				{
					item.lL6g(b, diagram.Diagram.DiagramObjects, edit);
				}
				if (zcbO())
				{
					Eci5.dVHG(diagram, false, default(global::Quaratia.Geometry.Vector2D), false, false);
				}
				else
				{
					pcLv(diagram);
				}
			}
			else
			{
				KcYP.r1oE();
				ycM1(KcYP, true);
			}
			ccLe();
			OcLn();
			tcs7(false);
			kcL2();
		}

		/// <summary>
		/// Records an edit over the unlocked selection, captures DcTu() state if present, then
		/// inserts the diagram inside the o1wA scope.
		/// </summary>
		private void pcLv(ayq1.iyqy diagram)
		{
			R1w1.D1wy edit = hcMq(eIpl.DiagramObjectExtensions.Unlocked(Selection, true), true, RetainAnn.All);
			ycM1(edit, true);
			if (DcTu() != null)
			{
				edit.ClientState.S1wN = DcTu().bORZ();
			}
			using (R1w1.D1wy.o1wA())
			{
				Eci5.dVHG(diagram, false, default(global::Quaratia.Geometry.Vector2D), false, false);
			}
		}

		private void OcLn()
		{
			gcsR(false);
			ycT0(false);
			DcYT = false;
			GcTZ(false);
		}

		private void ccLe()
		{
			KcYP = null;
			ScY5.Clear();
			jcYw = null;
		}
	}
}
