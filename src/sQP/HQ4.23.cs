/*
 * Handles pointer hover, dragging and moving of selected diagram objects on this grid surface.
 * yGXw runs for each pointer move: it updates the hovered item, decides whether a drag is under
 * way (kept in TOjQ), works out a possibly snapped point VOjw and moves WG8S by its distance from
 * AOjW. UGXH starts a move through NGXV once the pointer has gone far enough from dOjK. NGXV
 * collects the movable objects into vO7r and a tracker into NOjz, KGXD applies moves while
 * dragging, and hGXv finishes the move before CGXb clears that shared state.
 */
using System;


using System.Linq;

using Quaratia;

using Quaratia.Constants;

using Quaratia.Platform;

using Quaratia.DocumentModel;

using Quaratia.DocumentModel.Objects;

using Quaratia.DocumentModel.Markings;

using Quaratia.DocumentModel.Common;

using Quaratia.DocumentModel.Annotations;

using Quaratia.DocumentModel.Primitives.Common;

using Quaratia.DocumentModel.Primitives.Connections;

using Quaratia.DocumentModel.Primitives.Containers;

using Quaratia.DocumentModel.Primitives.States;

using Quaratia.DocumentModel.Primitives.Widgets;

using Quaratia.DocumentModel.States;

namespace sQP
{
	public partial class HQ4 : GridDefinitions.GridDefinition
	{
		/// <summary>
		/// Calls qF8v on the old hovered item and fF8Y on the new one, then stores the new one in
		/// OOj8; passing the current item does nothing, and null on either side is skipped.
		/// </summary>
		private void TGtR(s02.u0C hovered)
		{
			if (this.OOj8 == hovered)
			{
				return;
			}
			s02.u0C previous = this.OOj8;
			if (previous != null)
			{
				previous.qF8v();
			}
			this.OOj8 = hovered;
			if (this.OOj8 != null)
			{
				this.OOj8.fF8Y();
			}
		}

		private bool yGXw(K7T.C7v dragInfo, lrbk.FrbA frame)
		{
			// Hover is updated only when neither EGb0 nor AGbt holds.
			if (!this.EGb0() && !this.AGbt())
			{
				this.TGtR(this.AGDY(this.eGtk()) as s02.u0C);
			}
			// While uG8u holds, the result depends only on whether GGtl accepts the current point
			// through oFjm, and no drag is started.
			if (this.uG8u())
			{
				return this.GGtl() != null && this.GGtl().oFjm(this.eGtk());
			}
			// A new drag needs the left button and a target under EG8k (or GGtl when the pointer
			// is still at EG8k) that is the same instance as WG8S and has a nonzero MF8J.
			bool dragging = this.TOjQ;
			if (!dragging && dragInfo.CqSd() == AxMouseButtons.Left)
			{
				s02.u0C target;
				if (this.eGtk() == this.EG8k())
				{
					target = this.GGtl();
				}
				else
				{
					target = this.AGDY(this.EG8k()) as s02.u0C;
				}
				dragging = target != null && ReferenceEquals(target, this.WG8S()) && target.MF8J() != 0;
				// Returns false without setting TOjQ, so the next move checks again.
				if (dragging && !this.SGNW() && target.xF80())
				{
					return false;
				}
			}
			if (!dragging)
			{
				return this.GGtl() != null && this.GGtl().oFjm(this.eGtk());
			}
			this.TOjQ = true;
			// Snapping needs the gFR4 check to fail, at least one snap option on and WG8S.bFjK
			// true; an a82 snaps with its Position rotated by the rotation of a single selected
			// object, or 0 when several are selected.
			if (!B7o.O78.jq5V().gFR4(B7o.O78.tqy7().yFAY()) && (this.SnapToGrid || this.SnapToGuides || this.SnapToObjects) && this.WG8S().bFjK())
			{
				VBe.pBr.a82 a = this.WG8S() as VBe.pBr.a82;
				if (a != null)
				{
					double rotation = 0.0;
					if (this.Selection.Count == 1)
					{
						rotation = FHt.jHD.First<FRF.sR1>(this.Selection).Rotation;
					}
					this.VOjw = this.eGtk() + this.DGv9(this.CGvx(this.eGtk()), l50.i5Q.Rotate(l50.i5Q.PqRM(a.Position), rotation), frame, true, true);
				}
				else
				{
					this.VOjw = this.eGtk() + this.oGvd(this.eGtk(), frame);
				}
			}
			else
			{
				this.VOjw = this.eGtk();
			}
			// The element moves by VOjw minus AOjW: with AOjW (10,10) and VOjw (25,12) it gets
			// (15,2).
			irxv.srxh srxh = this.VOjw - this.AOjW;
			this.WG8S().EFjY(srxh.X, srxh.Y, this.eGtk(), frame);
			return true;
		}

		public bool VGt3()
		{
			return this.TOjQ && this.WG8S() is PQD.GQI.z8q;
		}

		private void nGXM()
		{
			if (this.Diagram != null && this.SGNW())
			{
				this.CGbp().YOq5(this.CGbp().GOqa() ? this.pGDe(this.eGtk()) : null);
			}
		}

		private bool MGXa(K7T.C7v dragInfo)
		{
			// Returns true, after qGVy, only when MG8J holds and HOjf differs from the point saved
			// by the previous call; sOjt is updated on every path that gets past dFjw, so a
			// repeated call at the same point returns false.
			if (this.dGCA().dFjw())
			{
				return false;
			}
			if (this.MG8J() && this.sOjt != this.HOjf)
			{
				this.qGVy();
				this.sOjt = this.HOjf;
				return true;
			}
			this.sOjt = this.HOjf;
			return false;
		}

		private bool UGXH(K7T.C7v dragInfo)
		{
			if (!this.SGNW() || this.uG8u())
			{
				return false;
			}
			if (!l50.i5Q.Left(dragInfo.CqSd()) || this.AGbt() || this.COja == null)
			{
				return false;
			}
			// A move starts only once snXx of dOjK and HOjf is above 8.
			if (lrVk.hrVA.snXx(this.dOjK, this.HOjf) > 8d)
			{
				this.NGXV(this.COja);
				return true;
			}
			return false;
		}

		public void NGXV(FRF.sR1 clicked)
		{
			if (this.AGbt())
			{
				return;
			}
			this.AOjd = true;
			this.FGbz(true);
			this.uOjA = this.oGCf().Scale(3d);
			this.bGXG();
			this.mOji = this.HOjf;
			this.mOj3 = this.eGtk();
			// The clicked object replaces the selection when nothing is selected, or when it is
			// not selected and the point hits no selected object, hits a locked one, or the first
			// selected object's parent is an NRt.
			if (this.Selection.IsEmpty())
			{
				base.PGv3(clicked, false, true);
			}
			else if (!this.Selection.HgY8(clicked))
			{
				FRF.sR1 hit = CRj.LogicExtensions.IncludedAtPoint(this.Selection, this.EG8k(), null);
				if (hit == null || hit.IsLocked || FHt.jHD.i2Ef<mRL.NRt>(FHt.jHD.First<FRF.sR1>(this.Selection).GetParent()))
				{
					base.PGv3(clicked, false, true);
				}
			}
			// vO7r holds the unlocked objects of the selection, with layers expanded, picked from
			// DiagramObjects; nothing more is set up when it is empty.
			this.vO7r = FHt.jHD.I2eH<FRF.sR1>(CRj.LogicExtensions.PickFrom(CRj.LogicExtensions.WhereNotLocked(CRj.LogicExtensions.ExpandLayers(this.Selection, false), true), this.DiagramObjects));
			if (FHt.jHD.F2en<FRF.sR1>(this.vO7r))
			{
				this.NOjz = new Fcc.NcL(this.vO7r, FHt.jHD.I2eH<Connector>(FHt.jHD.S2Eh<Connector>(this.BG8H().DiagramObjects)));
				lrbk.FrbA frame = this.SGVC(true);
				try
				{
					// MO7j and AOjF start equal, so KGXD applies no offset until AOjF changes.
					this.MO7j = this.AOjF = this.IG8s();
					this.dOjS = lrVk.hrVA.mnXs(this.AOjF, frame);
				}
				finally
				{
					if (frame != null)
					{
						frame.Dispose();
					}
				}
				this.OOjm = this.uOrd.w2tC(this.pG0I(), this.vO7r);
				// w2tC is called twice: one result is kept in OOjm and a separate one goes to
				// DFVs.
				base.WGb9().DFVs(this.uOrd.w2tC(this.pG0I(), this.vO7r), AxDragDropEffects.Copy | AxDragDropEffects.Move);
			}
			this.CGXb();
			this.FGbz(false);
		}

		private bool IGtS()
		{
			return this.AGbt() && B7o.O78.Mq5L(B7o.O78.tqy7().XFAB()) && !B7o.O78.Mq5L(B7o.O78.tqy7().aFAr());
		}

		public bool QGty()
		{
			return B7o.O78.Mq5L(B7o.O78.tqy7().aFAr());
		}

		private void KGXD(lrbk.FrbA frame)
		{
			using (IDisposable batch = Client.mRo(true, null))
			{
				this.nGvz(frame, this.AGbt() ? GeometryEditType.EditGeometry : GeometryEditType.Move);
				if (this.NOjz != null)
				{
					// With IGtS or LGNj the tracker runs pqrs; otherwise Continue runs inside a
					// DisposableAction scope that changes yGv0 and restores it afterwards.
					if (this.IGtS() || this.LGNj())
					{
						this.NOjz.pqrs();
					}
					else
					{
						using (Disposal.DisposableAction suspend = Disposal.DisposableAction.Change<bool>(new sHu.JHH<bool>(this.yGv0), false, true))
						{
							this.NOjz.Continue();
						}
						// MO7j then catches up with AOjF, so each offset is applied only once.
						if (this.MO7j != this.AOjF)
						{
							irxv.srxh offset = this.AOjF - this.MO7j;
							this.MGXp(this.vO7r, offset, false, false);
							this.MO7j = this.AOjF;
						}
					}
					this.zGB1();
				}
			}
		}

		/// <summary>
		/// Builds a new tracker when startMove is set and any of the B76 checks or the existing
		/// tracker's IqG9 calls for it; in that case SGpA(NOjz, false) runs and the commit and
		/// notification below are skipped.
		/// </summary>
		public void MGXp(BGc.IGt<FRF.sR1> objects, irxv.srxh offset, bool startMove = true, bool commitMove = false)
		{
			uk state;
			state.fgt = this;
			state.objects = objects;
			state.offset = offset;
			bool flag = false;
			IDisposable disposable = Client.mRo(true, null);
			try
			{
				if (startMove && (B76.u7H.oqJE() || !B76.u7H.VqJH || this.NOjz == null || !this.NOjz.IqG9))
				{
					this.NOjz = new Fcc.NcL(state.objects, FHt.jHD.I2eH<Connector>(FHt.jHD.S2Eh<Connector>(this.BG8H().DiagramObjects)));
					this.KGB8(ref state);
					this.SGpA(this.NOjz, false);
					flag = true;
				}
				else
				{
					this.KGB8(ref state);
				}
			}
			finally
			{
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			if (!flag)
			{
				// Runs after the batch from mRo is disposed; the commit uses the tracker's cqrx,
				// then LOCATION is reported through Controller.
				Client.pRZ();
				if (commitMove)
				{
					this.pGXW(this.NOjz.cqrx, GeometryEditType.Move);
				}
				Controller.rcmf(new u7n.R7b<PName>(new PName[]
				{
					PName.LOCATION
				}));
			}
		}

		private void hGXv()
		{
			this.TOjQ = false;
			this.UG85(null);
			this.iGXr();
			this.sGva(false, null);
			if (this.IGtS() || this.LGNj())
			{
				// The adaptive path moves every object in the edit copy by AOjF minus IG8s, then
				// applies it directly when IGtS holds, or through MGXX otherwise.
				eIb.YIV edit = this.eGDi(this.Diagram, this.Selection, false, out Guid[] ids, false, false);
				irxv.srxh offset = this.AOjF - this.IG8s();
				bool editAllAdaptive = this.Diagram.pFVH().EditAllAdaptive;
				foreach (FRF.sR1 diagramObject in edit.Diagram.DiagramObjects)
				{
					diagramObject.MoveAdaptive(offset, edit.Diagram.DiagramObjects, editAllAdaptive);
				}
				if (this.IGtS())
				{
					this.LGz8.UODJ(edit, false, default(irxv.srxh), false, false);
				}
				else
				{
					this.MGXX(edit);
				}
			}
			else
			{
				this.NOjz.VqGl();
				this.SGpA(this.NOjz, true);
			}
			this.CGXb();
			this.RGXB();
			this.FGbz(false);
			this.zGB1();
		}

		private void MGXX(eIb.YIV edit)
		{
			E9l.U9j u9j = CRj.LogicExtensions.Diagram(this.Selection) as E9l.U9j;
			// The snapshot of unlocked selected objects is taken and passed to SGpA before UODJ
			// applies the edit, so the two can be combined inside EnableCombining.
			CL3.EditBase snapshot = this.dGpm(CRj.LogicExtensions.WhereNotLocked(this.Selection, true), true, RetainAnn.All);
			this.SGpA(snapshot, true);
			if (u9j != null)
			{
				snapshot.ClientState.Wgzn = u9j.vngU();
			}
			using (CL3.EditBase.EnableCombining())
			{
				this.LGz8.UODJ(edit, false, default(irxv.srxh), false, false);
			}
		}

		private void RGXB()
		{
			this.QGN7(false);
			this.aGCB(false);
			this.HOjJ = false;
			this.iGC0(false);
		}

		private void CGXb()
		{
			this.NOjz = null;
			// vO7r is cleared rather than set to null; NGXV gives it a new collection on the next
			// move.
			this.vO7r.Clear();
			this.OOjm = null;
		}

		public void MGXN(srkn.frkx P_0)
		{
			base.WGb9().IYTe(P_0, false);
		}

		public void FGX0()
		{
			base.WGb9().VYT1();
		}

		public void uGXC()
		{
			base.WGb9().DFV6();
		}

		public void NGt4(srkn.frkx P_0)
		{
			this.aGzN.Cursor = P_0;
			base.WGb9().dYTE();
		}
	}
}
