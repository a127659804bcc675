/*
 * Handles pointer presses, drag positioning and drag-and-drop for a diagram surface, using the
 * mouse position from DMLM throughout. Presses go to registered mode handlers, to the zone under
 * the pointer, or to the object under the pointer, and vMYf caches object hits per location in
 * nytt. QMYD turns the drag position qyhh into the rounded location myhM, optionally snapping and
 * holding one axis, then raises the new bounds through nMSE. For a drop, HMYE either measures the
 * moving selection or renders a preview image RyhJ of a source diagram under the target's styles,
 * and EMYd disposes that image after the drop.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace PM6
{
	public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		public bool aMjY()
		{
			return this.Tyhi;
		}

		private void sMj6(bool bNewValue)
		{
			this.Tyhi = bNewValue;
		}

		public bool JMjp()
		{
			return this.Uyhg;
		}

		private void iMjX(bool bNewValue)
		{
			this.Uyhg = bNewValue;
		}

		private LSO.Zone vMjj()
		{
			return this.DyhK;
		}

		private void KMjL(LSO.Zone bNewValue)
		{
			// When CompleteMove(null) returns true, the change is logged with the old zone, read
			// before the field is replaced, and the display string of the new one.
			if (this.CompleteMove(null))
			{
				UVR.EV6.nTiJ(string.Format(wxDc.FxDB.bJku(189836), this.vMjj(), global::MelsaVan.StringExtensions.ToDisplayString(bNewValue)));
			}
			this.DyhK = bNewValue;
		}

		internal global::Geometry.Vector2D tMjS()
		{
			return this.YyhR;
		}

		private void rMjn(global::Geometry.Vector2D bNewValue)
		{
			this.YyhR = bNewValue;
		}

		internal global::Geometry.Vector2D mMj5()
		{
			return this.jyht;
		}

		internal global::Geometry.Vector2D NMjc()
		{
			return this.qyhh;
		}

		public global::Geometry.Vector2D DMLM()
		{
			return this.lyhZ;
		}

		private void bMLy(global::Geometry.Vector2D bNewValue)
		{
			this.lyhZ = bNewValue;
		}

		public bool OMLw()
		{
			return this.jyhl;
		}

		private void OMLt(bool bNewValue)
		{
			this.jyhl = bNewValue;
		}

		private bool oMYF(QvZ.Sv4 mouseArgs, Ix7j.jx7C args)
		{
			// Handlers are tried in list order, and the first one that accepts the press ends the
			// loop, so later handlers never see it.
			foreach (cSr.DiagramMode handler in this.oyw2)
			{
				if (handler.MouseDown(mouseArgs, args))
				{
					return true;
				}
			}
			return false;
		}

		private bool zMYV(QvZ.Sv4 mouseArgs)
		{
			// Anything other than a zone under the pointer clears both the current zone and the
			// last pressed zone cyhE.
			LSO.Zone item = this.wMS2(this.DMLM()) as LSO.Zone;
			if (item == null)
			{
				this.KMjL(null);
				this.cyhE = null;
				return false;
			}
			// On a surface that is not editable, a zone for which lCSo is true is left unhandled
			// and no state changes.
			if (!this.IsEditable() && item.lCSo())
			{
				return false;
			}
			this.qyhI = null;
			// When aMjY is set, a YW2 zone whose BCSX is true hands the press to an xSy editor
			// from cMjt. Pressing the same zone instance as last time returns BCSX without making
			// it current again. A YW2 zone with no editor falls through.
			if (this.aMjY())
			{
				if (item is OSb.VSR.YW2)
				{
					if (item.BCSX())
					{
						OSi.xSy editor = this.cMjt() as OSi.xSy;
						if (editor != null)
						{
							editor.Qyxv();
							return true;
						}
					}
				}
				else if (object.ReferenceEquals(item, this.cyhE))
				{
					return item.BCSX();
				}
			}
			this.KMjL(item);
			// dyhQ keeps the zone centre as it was at press time.
			this.dyhQ = item.GetCenter();
			// A left press is handled when xCUT takes it or GetMovementFreedom is not zero; otherwise a right
			// press is handled if fCUq takes it.
			bool handled = G2e.a2K.Left(mouseArgs.HvP5()) && (item.xCUT(this.DMLM()) || item.GetMovementFreedom() != 0);
			if (!handled)
			{
				handled = G2e.a2K.Right(mouseArgs.HvP5()) && item.fCUq(this.DMLM());
			}
			// Remembering the zone lets the next press detect a repeat on the same instance.
			this.cyhE = item;
			return handled;
		}

		private bool WMY2(QvZ.Sv4 mouseArgs, Ix7j.jx7C args)
		{
			if (!G2e.a2K.Left(mouseArgs.HvP5()))
			{
				return false;
			}
			// The object under the mouse is kept in qyhI even when it is locked, but only an
			// unlocked one makes the press handled.
			this.qyhI = this.vMYf(this.DMLM());
			if (this.qyhI != null)
			{
				return !this.qyhI.IsLocked;
			}
			return false;
		}

		private YJv.oJ2 vMYf(global::Geometry.Vector2D location)
		{
			// No lookup is made while JMAz is true.
			if (this.JMAz())
			{
				return null;
			}
			YJv.oJ2 found;
			// Results are stored in nytt by location, including a null from the unlocked fallback,
			// so repeated lookups at one point skip hit testing. An empty first hit is not stored.
			if (this.nytt.MTRB(location))
			{
				found = this.nytt[location];
			}
			else
			{
				YJv.oJ2 hit = this.UMSS(location);
				if (hit == null)
				{
					return null;
				}
				hit = hit.W0TY();
				// A locked hit that is not selected is replaced by the single object at the point
				// among the unlocked objects of jMp5, within the current edit container.
				if (hit.Locked(true) && !this.Selection.j0Wm(hit))
				{
					found = LJz.DiagramObjectExtensions.GetSingleObjectAtPoint(LJz.DiagramObjectExtensions.Unlocked(this.jMp5(), true), location, this.GetCurrentEditContainer());
				}
				else
				{
					found = hit;
				}
				this.nytt[location] = found;
			}
			// A found item outside GetCurrentEditContainer and not selected gives way to the selected item at that
			// location.
			if (found == null || this.GetCurrentEditContainer() == null || this.GetCurrentEditContainer().Contains(found) || this.Selection.j0Wm(found))
			{
				return found;
			}
			return LJz.DiagramObjectExtensions.ObjectAtPoint(this.Selection, location, this.GetCurrentEditContainer());
		}

		private bool jMY5(QvZ.Sv4 mouseArgs, Ix7j.jx7C args)
		{
			// Refused when pCUv is true on cMjt or the button is not left; otherwise jyhl is set
			// through OMLt.
			if (this.cMjt().pCUv())
			{
				return false;
			}
			if (!G2e.a2K.Left(mouseArgs.HvP5()))
			{
				return false;
			}
			this.OMLt(true);
			return true;
		}

		private void QMYD(Ix7j.jx7C args, Quaratia.Platform.GeometryEditType editType = Quaratia.Platform.GeometryEditType.Drag)
		{
			this.WM6H();
			gxqi.Qxqy bounds = this.OMj2();
			bool lockAxis = DNa.wNu.aTbz(AppRuntime.AppHost.Services.yCtE());
			bool snapping = !AppRuntime.AppHost.Services.eCtG(AppRuntime.AppHost.SitePageFileLookup.VCnX()) && (SnapToGrid || SnapToGuides || SnapToObjects);
			if (snapping)
			{
				bool snappedX = false;
				if (lockAxis)
				{
					// With axis lock, cMYb picks the held axis and the bounds shift on that axis
					// only, e.g. TML0().X 80 and qyhh.X 100 move bounds.X by -20.
					global::Geometry.Vector2D constrained = this.cMYb(this.qyhh, out snappedX);
					if (snappedX)
					{
						bounds.X = bounds.X + (constrained.X - this.qyhh.X);
					}
					else
					{
						bounds.Y = bounds.Y + (constrained.Y - this.qyhh.Y);
					}
				}
				UKd.SKx.PWn handle = this.vMjj() as UKd.SKx.PWn;
				// A PWn zone supplies its handle position to the snap; any other zone uses the
				// default Position.
				Quaratia.Platform.Position position = (handle == null) ? default(Quaratia.Platform.Position) : (Quaratia.Platform.Position)G2e.a2K.Ivay(handle.Position);
				// Without axis lock both flags passed to AMY0 are true; with it, only one is,
				// depending on snappedX.
				global::Geometry.Vector2D location = this.qyhh + this.AMY0(bounds, position, args, !lockAxis || snappedX, !lockAxis || !snappedX);
				// Rounding sends midpoints away from zero.
				this.myhM = location.Round(0, MidpointRounding.AwayFromZero);
				if (lockAxis)
				{
					// The axis hold is applied again after snapping, because the snap offset can
					// move the held coordinate.
					this.myhM = this.UMYC(this.myhM);
				}
			}
			else
			{
				this.myhM = this.qyhh.Round(0, MidpointRounding.AwayFromZero);
				if (lockAxis)
				{
					this.myhM = this.UMYC(this.myhM);
				}
				// Without snapping, aMY7 empties the guide lists so that no guides from earlier
				// remain.
				this.aMY7();
			}
			global::Geometry.Vector2D gridLocation = exQj.dxQC.emru(this.myhM, args);
			// sM6S runs only when the grid location changes, and jyhy then holds the new value for
			// the next comparison.
			if (this.jyhy != gridLocation)
			{
				this.sM6S();
				this.jyhy = gridLocation;
			}
			this.nMSE(new S2p.ValueEventArgs<ValueTuple<gxqi.Qxqy, Quaratia.Platform.GeometryEditType>>(new ValueTuple<gxqi.Qxqy, Quaratia.Platform.GeometryEditType>(this.AMjF() + this.GetContainerPaddingOffset(), editType)));
		}

		public void aMY7()
		{
			// Both guide lists are replaced with new empty lists between the sM6S and CMSV calls.
			this.sM6S();
			this.eyMM = new List<global::Quaratia.Events.SnapEvaluation.VerticalGuide>();
			this.XyMy = new List<global::Quaratia.Events.SnapEvaluation.HorizontalGuide>();
			this.CMSV();
		}

		private void HMYE(I2Z.b24 data)
		{
			if (this.GetOptionB())
			{
				// When GetOptionB is true, the moving objects are measured instead. Connector
				// feedback is paused if fyhW is set, Syhq becomes the part inside DyhB relative to
				// the mouse, and Lyh4 becomes the full bounds relative to TML0.
				if (this.fyhW)
				{
					ch9.ConnectorStateEdit dragFeedback = this.yyh2;
					if (dragFeedback != null)
					{
						dragFeedback.Pause();
					}
				}
				gxqi.Qxqy placedBounds = this.zMYI();
				gxqi.Qxqy visibleBounds = this.DyhB.Intersection(placedBounds);
				this.Syhq = visibleBounds - this.DMLM();
				this.Lyh4 = placedBounds - this.TML0();
				return;
			}
			bool isDuplicate = false;
			// The drag data holds either a tJh or an SFf whose Diagram is used. An SFf that is
			// also a gFU marks a duplicate.
			pJE.tJh sourceDiagram = (pJE.tJh)data.cvRW(typeof(pJE.tJh));
			if (sourceDiagram == null)
			{
				yFn.SFf source = (yFn.SFf)data.cvRW(typeof(yFn.SFf));
				isDuplicate = source is xFg.gFU;
				sourceDiagram = source.Diagram;
			}
			Quaratia.DocumentModel.Objects.RepeaterFunctions.AllowEveryCache(sourceDiagram, true);
			// The source sheet is switched to the target's styles while the image is rendered, and
			// the finally block restores it even if rendering throws.
			IDisposable styleRestore = this.FMYZ(sourceDiagram);
			try
			{
				this.RyhJ = AppRuntime.AppHost.Services.DClp(sourceDiagram.V0wu(false, isDuplicate));
				// A duplicate uses a rectangle of the bounds' size taken from QChL; other sources
				// use WWyQ. Both Lyh4 and Syhq receive the result.
				gxqi.Qxqy bounds = isDuplicate ? sourceDiagram.Bounds.QChL().ToSize().ToRect() : sourceDiagram.Bounds.WWyQ();
				this.Lyh4 = this.Syhq = bounds;
			}
			finally
			{
				if (styleRestore != null)
				{
					styleRestore.Dispose();
				}
			}
		}

		private void dMYo(Ix7j.jx7C e, pvQ.DragDropEventArgs args)
		{
			// Only a surface that is not yet selected is selected here and, when the data carries
			// the checked format, prepared through HMYE. Every call then updates the drag through
			// QMYD.
			if (!this.IsSelected())
			{
				this.SetSelected(true);
				bool flag = args.Data.vvRu(wxDc.FxDB.bJku(66654));
				if (flag)
				{
					this.HMYE(args.Data);
				}
			}
			this.QMYD(e, Quaratia.Platform.GeometryEditType.Drag);
		}

		private void wMY8(pJE.tJh a, pvQ.DragDropEventArgs args)
		{
			try
			{
				this.mywd.SetFocused(false);
				bool flag = GetOptionB();
				bool flag2 = flag;
				// With GetOptionB, QM6K handles the drop and reports Move. Otherwise a selected
				// surface copies the diagram through EMYu and reports Copy. Exceptions are logged
				// and not rethrown.
				if (flag2)
				{
					this.QM6K();
					args.DropEffect = Quaratia.Platform.AxDragDropEffects.Move;
					this.qyhI = null;
				}
				else
				{
					bool flag3 = IsSelected();
					bool flag4 = flag3;
					if (flag4)
					{
						this.EMYu(a, null);
						args.DropEffect = Quaratia.Platform.AxDragDropEffects.Copy;
					}
				}
				this.EMYd();
			}
			catch (Exception error)
			{
				UVR.EV6.RTi4(error);
			}
		}

		private void EMYd()
		{
			// When RyhJ is already null, this only sets the field to null again.
			ox7b.IImage restore = this.RyhJ;
			bool flag = restore != null;
			if (flag)
			{
				restore.Dispose();
			}
			this.RyhJ = null;
		}

		private void eMY9(object sender, EventArgs e)
		{
			this.UMYq((c8N.T83)sender);
		}

		private void oMYH(c8N.T83 htmlElement)
		{
			object obj = htmlElement;
			bool lockTaken = false;
			try
			{
				// The lock covers both the etSd check and the Finished subscription. When etSd is
				// true, UMYq runs later through eMY9; otherwise it runs at once.
				Monitor.Enter(obj, ref lockTaken);
				bool flag = htmlElement.etSd();
				bool flag2 = flag;
				if (flag2)
				{
					htmlElement.Finished += this.eMY9;
				}
				else
				{
					this.UMYq(htmlElement);
				}
			}
			finally
			{
				bool flag3 = lockTaken;
				if (flag3)
				{
					Monitor.Exit(obj);
				}
			}
			this.EMYd();
		}

		private gxqi.Qxqy zMYI()
		{
			// When Lyhv is set, locked master references are kept out of the placed bounds.
			if (!this.Lyhv)
			{
				return LJz.DiagramObjectExtensions.SizingBounds(LJz.DiagramObjectExtensions.Placed(this.Oyhf));
			}
			return LJz.DiagramObjectExtensions.SizingBounds(Wgh.zgc.vTqG<YJv.oJ2>(LJz.DiagramObjectExtensions.Placed(this.Oyhf), Wgh.zgc.bTuF<YJv.oJ2>(this.Oyhf, (YJv.oJ2 a) => !((a is global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject) && a.IsLocked))));
		}

		private void jMYl(bool selected)
		{
			// Sets w0s2 on every object in Oyhf to the same value.
			Wgh.zgc.IT4E<YJv.oJ2>(this.Oyhf, delegate(YJv.oJ2 x)
			{
				x.w0s2 = selected;
			});
		}

		private IDisposable FMYZ(pJE.tJh sourceDiagram)
		{
			// All objects of the source diagram are flattened first, so nested items have their
			// styles handled too.
			List<YJv.oJ2> placedSheetItems = Wgh.zgc.ITqD<YJv.oJ2>(LJz.DiagramObjectExtensions.FlattenObjects(sourceDiagram.DiagramObjects, true, true, true, true, false, false, null));
			var repeaters = Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Repeater>(placedSheetItems);
			var sourceSheet = sourceDiagram.uCEn().StyleSheet;
			var targetSheet = Diagram.uCEn().StyleSheet;
			var originalDefaultStyle = sourceSheet.DefaultStyle;
			var originalCustomStyles = sourceSheet.Styles;
			var originalIdToDuplicate = sourceSheet.DuplicateStyleIds;
			sourceSheet.DefaultStyle = targetSheet.DefaultStyle;
			// The source keeps its own custom styles as a new list, while its default style and
			// DuplicateStyleIds come from the target. ClearCachedStyles then drops styles resolved
			// under the old sheet.
			sourceSheet.Styles = Wgh.zgc.ITqD<HxxX.lxxp>(Wgh.zgc.Select<HxxX.lxxp, HxxX.lxxp>((IEnumerable<HxxX.lxxp>)originalCustomStyles, (HxxX.lxxp a) => a));
			sourceSheet.DuplicateStyleIds = targetSheet.DuplicateStyleIds;
			sourceSheet.ClearCachedStyles();
			Dictionary<YJv.oJ2, Guid> dict = new Dictionary<YJv.oJ2, Guid>();
			// Each visible item whose style value passes Fm3h has that id recorded in dict before
			// its own style is cleared through mCyL(null).
			foreach (YJv.oJ2 item in LJz.DiagramObjectExtensions.Visible(placedSheetItems))
			{
				yxda.Cxdq<Guid> sourceStyle = item.MyStyle.qmBp();
				if (Jxxn.nxxf.Fm3h(sourceStyle))
				{
					dict[item] = sourceStyle.Value;
					item.MyStyle.mCyL(null);
				}
			}
			sourceDiagram.ATzz(new axx3.dxxV(true));
			// When smvs is true on the source, each visible item is translated after the ATzz
			// call.
			if (sourceDiagram.uCEn().smvs())
			{
				foreach (YJv.oJ2 item2 in LJz.DiagramObjectExtensions.Visible(placedSheetItems))
				{
					item2.Translate();
				}
			}
			// Disposing this puts back the source sheet's default style, custom styles and DuplicateStyleIds,
			// in that order.
			return new Disposables.DisposableAction(new Lg5.Ogg(() =>
			{
				sourceSheet.DefaultStyle = originalDefaultStyle;
				sourceSheet.Styles = originalCustomStyles;
				sourceSheet.DuplicateStyleIds = originalIdToDuplicate;
			}), null);
		}

		private global::Geometry.Vector2D UMYC(global::Geometry.Vector2D location)
		{
			bool snappedX;
			// The axis choice from cMYb is discarded here.
			return this.cMYb(location, out snappedX);
		}

		private global::Geometry.Vector2D cMYb(global::Geometry.Vector2D location, out bool snappedX)
		{
			global::Geometry.Vector2D mouseLocation = this.DMLM();
			// The axis along which the mouse has moved less from qyhh is held at TML0. For
			// example, mouse (105,160) and qyhh (100,100) give 5 < 60, so X becomes TML0().X, Y is
			// kept and snappedX is true. On a tie, Y is held.
			bool flag = Math.Abs(mouseLocation.X - this.qyhh.X) < Math.Abs(mouseLocation.Y - this.qyhh.Y);
			if (flag)
			{
				snappedX = true;
				return new global::Geometry.Vector2D(this.TML0().X, location.Y);
			}
			snappedX = false;
			return new global::Geometry.Vector2D(location.X, this.TML0().Y);
		}
	}
}
