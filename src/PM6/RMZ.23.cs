/*
 * Handles pointer-driven editing of diagram objects. NM6a tracks the hovered zone and feeds
 * snapped offsets to vMjj(). gM6P and fM6k start a drag of the selection. xM63 applies the
 * pointer's progress as batched moves through gM61. QM6K ends the drag either by committing the
 * batch or by pasting offset copies. The shared state is the Eyhx flag, option B (set while a move
 * is in progress), the yyh2 connector batch, the Oyhf working set and the Dyh5/myhM positions;
 * EM6E clears the batch state on both the fM6k and QM6K paths.
 */
using System;
using System.Collections.Generic;

namespace PM6
{
	public partial class RMZ
	{
		[System.Runtime.CompilerServices.SpecialName]
		private void cMLX(LSO.Zone value)
		{
			// Assigning the current value does nothing. Otherwise the old zone gets OCST() before
			// it is replaced, and only then does the new one get jCSB(), so the two are never
			// active at once.
			if (this.myhF == value)
				return;
			if (this.myhF != null)
				this.myhF.OCST();
			this.myhF = value;
			if (this.myhF != null)
				this.myhF.jCSB();
		}

		private bool NM6a(QvZ.Sv4 args, Ix7j.jx7C view)
		{
			// Hover tracking is skipped while either option is set, so the active zone stays fixed
			// during an operation.
			if (!this.GetOptionA() && !this.GetOptionB())
				this.cMLX(this.wMS2(this.mMzT()) as LSO.Zone);

			if (!this.aMjY())
			{
				bool dragging = this.Eyhx;

				if (!dragging && args.HvP5() == Quaratia.Platform.AxMouseButtons.Left)
				{
					LSO.Zone target;

					if (this.mMzT() == this.DMLM())
						target = this.gMLp();
					else
						target = this.wMS2(this.DMLM()) as LSO.Zone;

					// A left-button drag starts only when the item under the press point is the
					// same instance as vMjj() and its GetMovementFreedom() is non-zero.
					dragging = target != null && object.ReferenceEquals(target, this.vMjj()) && target.GetMovementFreedom() != 0;

					// Returning false here leaves the event unhandled, so no drag begins for a
					// target whose lCSo() holds while IsEditable() is false.
					if (dragging && !this.IsEditable() && target.lCSo())
						return false;
				}

				if (dragging)
				{
					this.Eyhx = true;

					// Snapping applies only when eCtG is false for the VCnX lookup, at least one
					// snap mode is on, and vMjj().WCUw() holds; otherwise the raw pointer point is
					// used.
					if (!AppRuntime.AppHost.Services.eCtG(AppRuntime.AppHost.SitePageFileLookup.VCnX())
						&& (this.SnapToGrid || this.SnapToGuides || this.SnapToObjects)
						&& this.vMjj().WCUw())
					{
						UKd.SKx.PWn shape = this.vMjj() as UKd.SKx.PWn;

						if (shape != null)
						{
							double angle = 0d;
							// The rotation is taken only for a single selection. With two or more
							// selected items the angle stays 0 and the position is snapped
							// unrotated.
							if (this.Selection.Count == 1)
								angle = Wgh.zgc.First<YJv.oJ2>((IEnumerable<YJv.oJ2>)this.Selection).Rotation;

							this.zyhG = this.mMzT() + this.AMY0(this.EMYT(this.mMzT()), G2e.a2K.Rotate(G2e.a2K.Ivay(shape.Position), angle), view, true, true);
						}
						else
						{
							this.zyhG = this.mMzT() + this.bMYw(this.mMzT(), view);
						}
					}
					else
					{
						this.zyhG = this.mMzT();
					}

					// The offset is measured from dyhQ, not from the previous move, so each call
					// passes the total displacement so far to Scaled.
					global::Geometry.Vector2D offset = this.zyhG - this.dyhQ;

					this.vMjj().Scaled(offset.X, offset.Y, this.mMzT(), view);
					return true;
				}
			}

			// With no drag in progress, the event goes to the zone from gMLp(), if one exists.
			if (this.gMLp() != null)
				return this.gMLp().KCUW(this.mMzT());
			return false;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool nMLj()
		{
			if (this.Eyhx)
				return this.vMjj() is lMo.IMY.xWl;
			return false;
		}

		private void vM6i()
		{
			if (Diagram != null)
			{
				// Outside connector mode this passes null, which clears any connector being drawn.
				if (this.IsEditable())
					this.pMp3().SetDrawingConnector((this.pMp3().IsConnectorMode ? this.nMSN(this.mMzT()) : null));
			}
		}

		private bool dM6g(QvZ.Sv4 args)
		{
			// Returning early here leaves kyhV unchanged, so the next call still compares against
			// the older value.
			if (this.cMjt().pCUv())
				return false;

			// XMNA runs once per change of syhk, because kyhV catches up on every call that gets
			// past the first check.
			if (this.OMLw() && this.kyhV != this.syhk)
			{
				this.XMNA();
				this.kyhV = this.syhk;
				return true;
			}

			this.kyhV = this.syhk;
			return false;
		}

		private bool gM6P(QvZ.Sv4 args)
		{
			if (!this.IsEditable() || this.aMjY())
				return false;
			if (!G2e.a2K.Left(args.HvP5()) || this.GetOptionB() || this.qyhI == null)
				return false;
			// The negated comparison means a value of exactly 8 does not start a drag, and neither
			// does a NaN result.
			if (!(exQj.dxQC.xmrq(this.eyhP, this.syhk) > 8d))
				return false;
			this.fM6k(this.qyhI);
			return true;
		}

		public void fM6k(YJv.oJ2 item)
		{
			// Option B acts as a re-entry guard: a second call while a drag is being set up or is
			// running returns at once.
			if (this.GetOptionB())
				return;

			this.iyhm = true;
			this.SetOptionB(true);
			this.DyhB = this.aMjO().Scale(3d);
			this.EMYd();
			this.jyht = this.syhk;
			this.qyhh = this.mMzT();

			if (this.Selection.IsEmpty())
			{
				this.SelectOnlyObject(item, false, true);
			}
			else if (!this.Selection.j0Wm(item))
			{
				YJv.oJ2 hit;

				hit = LJz.DiagramObjectExtensions.GetSingleObjectAtPoint(this.Selection, this.DMLM(), null);
				if (hit == null || hit.IsLocked || Wgh.zgc.MTuN<pJE.tJh>(Wgh.zgc.First<YJv.oJ2>((IEnumerable<YJv.oJ2>)this.Selection).R0Tc()))
					this.SelectOnlyObject(item, false, true);
			}

			// The working set is the selection with layers flattened, locked objects removed, and
			// only objects still in DiagramObjects kept.
			this.Oyhf = Wgh.zgc.jTqX<YJv.oJ2>(LJz.DiagramObjectExtensions.IntersectFrom(LJz.DiagramObjectExtensions.Unlocked(LJz.DiagramObjectExtensions.FlattenLayers(this.Selection, false), true), this.DiagramObjects));

			if (Wgh.zgc.PTqx<YJv.oJ2>(this.Oyhf))
			{
				this.yyh2 = new ch9.ConnectorStateEdit(this.Oyhf, Wgh.zgc.jTqX<Quaratia.DocumentModel.Objects.Connector>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Connector>(this.GetActiveDiagram().DiagramObjects)));

				using (Ix7j.jx7C view = this.CreateContext(true))
				{
					// Dyh5 and myhM start equal, so xM63 issues no move until myhM changes.
					this.Dyh5 = this.myhM = this.TML0();
					this.jyhy = exQj.dxQC.emru(this.myhM, view);
				}

				this.ayhO = this.jytm.v0wm(this.IsOwnerEnabled(), this.Oyhf);
				this.OMpT().eCE6(this.jytm.v0wm(this.IsOwnerEnabled(), this.Oyhf), (Quaratia.Platform.AxDragDropEffects.Move | Quaratia.Platform.AxDragDropEffects.Copy));
			}

			// Once eCE6 returns, the batch and working set are cleared whether or not anything
			// moved.
			this.EM6E();
			// SetOptionB(true) at the start is always paired with SetOptionB(false) here, including when
			// nothing gets dragged.
			this.SetOptionB(false);
		}

		[System.Runtime.CompilerServices.SpecialName]
		private bool LMLz()
		{
			if (this.GetOptionB() && AppRuntime.AppHost.IsKeyDown(AppRuntime.AppHost.SitePageFileLookup.JCnV()))
				return !AppRuntime.AppHost.IsKeyDown(AppRuntime.AppHost.SitePageFileLookup.VCnT());
			return false;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool PMzt()
		{
			return AppRuntime.AppHost.IsKeyDown(AppRuntime.AppHost.SitePageFileLookup.VCnT());
		}

		private void xM63(Ix7j.jx7C view)
		{
			using (Client.OR8(true, null))
			{
				// GetOptionB picks the edit type, so QMYD reports Move only while a drag is in
				// progress.
				this.QMYD(view, this.GetOptionB() ? Quaratia.Platform.GeometryEditType.Move : Quaratia.Platform.GeometryEditType.None);

				if (this.yyh2 != null)
				{
					// LMLz or IsHighlighted means the release will copy the items, so the batch is
					// discarded with evtS instead of moving the originals.
					if (this.LMLz() || this.IsHighlighted())
					{
						this.yyh2.Pause();
					}
					else
					{
						using (Disposables.DisposableAction.Swap<bool>(new ugr.Callback<bool>(this.jMYl), false, true))
						{
							this.yyh2.Continue();
						}
						// Only the step since the last call is applied. For example, with Dyh5 at
						// (10,10) and myhM at (25,10), the offset is (15,0), and Dyh5 then becomes
						// (25,10).
						if (this.Dyh5 != this.myhM)
						{
							global::Geometry.Vector2D offset;

							offset = this.myhM - this.Dyh5;
							// Passing startBatch false makes gM61 reuse the yyh2 batch made in
							// fM6k instead of opening a new one.
							this.gM61(this.Oyhf, offset, false, false);
							this.Dyh5 = this.myhM;
						}
					}
					this.sM6S();
				}
			}
		}

		public void gM61(Jr9.brh<YJv.oJ2> objects, global::Geometry.Vector2D offset, bool startBatch = true, bool reportMove = false)
		{
			RMZ.ud move;
			move.fhr = this;
			move.objects = objects;
			move.offset = offset;
			bool started = false;

			using (Client.OR8(true, null))
			{
				// A new batch is opened when the caller asks for one and Iv1Z holds, CvK0 is off,
				// or there is no current yyh2 state.
				if (startBatch && (DvI.Yv1.Iv1Z() || !DvI.Yv1.CvK0 || this.yyh2 == null || !this.yyh2.IsCurrentState))
				{
					this.yyh2 = new ch9.ConnectorStateEdit(move.objects, Wgh.zgc.jTqX<Quaratia.DocumentModel.Objects.Connector>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Connector>(this.GetActiveDiagram().DiagramObjects)));
					this.MoveWithConnectors(ref move);
					this.mMUh(this.yyh2, false);
					started = true;
				}
				else
				{
					this.MoveWithConnectors(ref move);
				}
			}

			// When a batch was opened here, mMUh has already recorded it. Only a move into an
			// existing batch calls kRF and sends the LOCATION change notice.
			if (!started)
			{
				Client.kRF();
				if (reportMove)
				{
					this.BM6x(this.yyh2.ObjectIds, Quaratia.Platform.GeometryEditType.Move);
				}
				Controller.iWDQ(new uv8.Tvu<Quaratia.Constants.PName>(new[] { Quaratia.Constants.PName.LOCATION }));
			}
		}

		private void QM6K()
		{
			this.Eyhx = false;
			this.KMjL(null);
			this.aMY7();
			this.dMYg(false, null);

			// This runs before SetOptionB(false), because LMLz only returns true while option B is
			// set.
			if (this.LMLz() || this.IsHighlighted())
			{
				System.Guid[] ids;
				gYu.LYq copied = this.JMS6(this.Diagram, this.Selection, false, out ids, false, false);
				// The copies are shifted by the whole drag. For example, if TML0() is (100,50) and
				// myhM is (130,50), each copy moves by (30,0).
				global::Geometry.Vector2D offset = this.myhM - this.TML0();
				bool editAll = this.Diagram.uCEn().EditAllAdaptive;

				foreach (YJv.oJ2 item in copied.Diagram.DiagramObjects)
				{
					item.MoveAdaptive(offset, copied.Diagram.DiagramObjects, editAll);
				}

				if (this.LMLz())
					this.SywF.PasteData(copied, false, default(global::Geometry.Vector2D), false, false);
				else
					this.oM6Q(copied);
			}
			else
			{
				// In the move case the batch is finished with hvy7 and recorded by mMUh; it must
				// run before EM6E sets yyh2 to null.
				this.yyh2.hvy7();
				this.mMUh(this.yyh2, true);
			}

			this.EM6E();
			this.SM6G();
			this.SetOptionB(false);
			this.sM6S();
		}

		private void oM6Q(gYu.LYq copied)
		{
			OYs.oFz diagram = LJz.DiagramObjectExtensions.Diagram(this.Selection) as OYs.oFz;
			// fMUv runs on the unlocked originals and is recorded before the paste. The paste runs
			// inside a combine scope.
			global::MelsaVanLib.Edits.CommandEditBase changes = this.fMUv(LJz.DiagramObjectExtensions.Unlocked(this.Selection, true), true, Quaratia.DocumentModel.RetainAnn.All);
			this.mMUh(changes, true);
			if (diagram != null)
				changes.ClientState.Second = diagram.EmsJ();
			using (global::MelsaVanLib.Edits.CommandEditBase.CreateCombineScope())
			{
				this.SywF.PasteData(copied, false, default(global::Geometry.Vector2D), false, false);
			}
		}

		private void SM6G()
		{
			this.SetHighlighted(false);
			this.XMjI(false);
			this.Lyhv = false;
			this.SMjC(false);
		}

		private void EM6E()
		{
			this.yyh2 = null;
			this.Oyhf.Clear();
			this.ayhO = null;
		}

		public void UM6I(bxT8.rxTa cursor)
		{
			{
				this.OMpT().LsFN(cursor, false);
			}
		}

		public void fM6l()
		{
			{
				this.OMpT().BsFS();
			}
		}

		public void VM6Z()
		{
			{
				this.OMpT().QCE2();
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void HMzM(bxT8.rxTa cursor)
		{
			this.mywd.Cursor = cursor;
			{
				this.OMpT().msFc();
			}
		}
	}
}
