/*
 * Part of a diagram view that draws snap guides and works out which zone or diagram object lies
 * under a point. Hit results are cached per point: Lytw holds normal lookups and Hyth holds
 * connector lookups, and both are filled from the lazily built object list in UywL. A zone
 * captured through JMSe overrides every normal lookup until it is released. For Cut, Copy and
 * Paste, input-capturing modes get the first chance, and the selection helper SywF is the
 * fallback. tMSp applies a boolean either to the open text editor or, as one batch of edit
 * commands, to every selected text object.
 */
namespace PM6 {
	
	public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		private void vMSF(Ix7j.jx7C graphics)
		{
			RMZ.st state = new RMZ.st();
			state.gfx = graphics;
			
			// Horizontal and vertical guides are mapped to lines under the first context, which is
			// disposed before the second context is entered for drawing.
			System.IDisposable scope = EnterContext(state.gfx, true);
			
			System.Collections.Generic.List<gxqi.Qxqy> lines;
			
			try {
				// The horizontal guides come first in the list, followed by the vertical ones from
				// eyMM.
				lines = Wgh.zgc.ITqD<gxqi.Qxqy>(Wgh.zgc.Select<global::Quaratia.Events.SnapEvaluation.HorizontalGuide, gxqi.Qxqy>(this.XyMy, new YgM.igb<global::Quaratia.Events.SnapEvaluation.HorizontalGuide, gxqi.Qxqy>(state.ffg)));
				
				lines.AddRange(Wgh.zgc.Select<global::Quaratia.Events.SnapEvaluation.VerticalGuide, gxqi.Qxqy>(this.eyMM, new YgM.igb<global::Quaratia.Events.SnapEvaluation.VerticalGuide, gxqi.Qxqy>(state.ffh)));
			} finally {
				if (scope != null) {
					scope.Dispose();
				}
				
			}
			
			scope = EnterContext(state.gfx, false);
			
			try {
				// A single dashed pen in the snap-line colour is shared by every guide line.
				global::Strokes.StrokePen pen = new global::Strokes.StrokePen(pdN.Yd3.ObjectSnapLineColor);
				
				pen.jmNj(Quaratia.Platform.AxDashStyle.Dash);
				
				System.Collections.Generic.List<gxqi.Qxqy>.Enumerator lineEnumerator = lines.GetEnumerator();
				
				try {
					while (lineEnumerator.MoveNext()) {
						gxqi.Qxqy line = lineEnumerator.Current;
						
						// Each line is drawn with the pen from the two values returned by wChI and
						// QChL.
						state.gfx.oCyy(pen, line.wChI(), line.QChL());
					}
				} finally {
					lineEnumerator.Dispose();
				}
				
				this.CMSV();
			} finally {
				if (scope != null) {
					scope.Dispose();
				}
				
			}
			
		}
		
		private void CMSV()
		{
			
		}
		
		internal object wMS2(global::Geometry.Vector2D point)
		{
			// A captured zone overrides every hit test until GMSc releases it.
			if (this.Yywf != null) {
				return this.Yywf;
			}
			
			LSO.Zone fallback = null;
			
			System.Collections.Generic.IEnumerator<System.Collections.Generic.IEnumerable<LSO.Zone>> sources = Wgh.zgc.Select<cSr.DiagramMode, System.Collections.Generic.IEnumerable<LSO.Zone>>(Wgh.zgc.bTuF<cSr.DiagramMode>(this.oyw2, new YgM.igb<cSr.DiagramMode, bool>(RMZ.si.faa.fcr)), new YgM.igb<cSr.DiagramMode, System.Collections.Generic.IEnumerable<LSO.Zone>>(RMZ.si.faa.fcs)).GetEnumerator();
			
			try {
				while (sources.MoveNext()) {
					LSO.Zone hit = GS2.ZoneExtensions.FirstVisibleAt(sources.Current, point);
					
					if (hit == null) {
						continue;
					}
					
					pM1.mM5.UWK lockable = hit as pM1.mM5.UWK;
					
					// A lockable zone is passed over while bytd is set or the zone itself is
					// locked.
					bool skipped = lockable != null && (this.bytd || lockable.IsLocked);
					
					if (skipped == false && !(hit is pMg.WMU.RWS)) {
						tMk.YMN candidate = hit as tMk.YMN;
						
						if (candidate == null || candidate.gCU1() == false) {
							return hit;
						}
						
						// Yywf is already known to be null here, so SMS5 answers from Lytw or a
						// fresh scan. The candidate is returned only when n0mw accepts its SyvF
						// value together with that object.
						YJv.oJ2 underlying = this.SMS5(point, false) as YJv.oJ2;
						
						if (rJw.PJn.n0mw(candidate.SyvF(), underlying)) {
							return candidate;
						}
					}
					
					// The first lockable zone met that was not returned is kept. It is used only
					// when the object hit test below finds nothing.
					if (fallback == null) {
						fallback = lockable;
					}
				}
			} finally {
				if (sources != null) {
					sources.Dispose();
				}
				
			}
			
			object result = this.SMS5(point, false);
			
			if (result == null) {
				return fallback;
			}
			
			return result;
		}
		
		/// <summary>
		/// Lytw, the point-to-object cache, is always cleared. The visible-object lists, the select tool's hitCache
		/// and the other point caches are dropped only when clearAll is true.
		/// </summary>
		internal void pMSf(bool clearAll = true)
		{
			this.Lytw.Clear();
			
			if (clearAll) {
				// Nulling these makes jMp5 and cMpc rebuild their lists on their next call.
				this.UywL = null;
				
				this.hywz = null;
				
				this.mMpG().hitCache.Clear();
				
				this.nytt.Clear();
				
				this.Hyth.Clear();
			}
		}
		
		internal Jr9.brh<YJv.oJ2> jMp5()
		{
			if (this.UywL == null) {
				RMZ.su filter = new RMZ.su();
				// The filter receives aMjO() plus 10, so for example 90 becomes 100.
				filter.visible = this.aMjO() + 10d;
				
				// The list is built once and reused until pMSf(true) clears it.
				this.UywL = Wgh.zgc.jTqX<YJv.oJ2>(Wgh.zgc.bTuF<YJv.oJ2>(LJz.DiagramObjectExtensions.FlattenContainers(this.DiagramObjects), new YgM.igb<YJv.oJ2, bool>(filter.ffi)));
			}
			
			return this.UywL;
		}
		
		internal Jr9.brh<YJv.oJ2> cMpc()
		{
			if (this.hywz == null) {
				pJE.tJh page = this.GetActiveDiagram();
				
				zYA.yYH pageDiagram;
				
				if (page == null) {
					pageDiagram = null;
				} else {
					// The active page counts only if it converts to an object set. Without one,
					// hywz ends up as the same list instance as UywL.
					pageDiagram = vFm.MFw.AsDiagramObjectSet(page);
				}
				
				zYA.yYH diagram = pageDiagram;
				if (diagram != null) {
					System.Collections.Generic.IEnumerable<YJv.oJ2> inherited = this.XMnh(diagram.DiagramObjects, this.GetOpenEditContainers());
					
					// Objects from the page, taken with the open edit containers, are combined
					// with this view's own object list.
					this.hywz = Wgh.zgc.jTqX<YJv.oJ2>(Wgh.zgc.ITup<YJv.oJ2>(inherited, this.jMp5()));
				} else {
					this.hywz = this.jMp5();
				}
			}
			
			return this.hywz;
		}
		
		private object SMS5(global::Geometry.Vector2D point, bool forConnector = false)
		{
			if (forConnector == false) {
				if (this.Yywf != null) {
					return this.Yywf;
				}
				
				// A cached null also counts as a hit, so a point known to be empty is not
				// rescanned.
				if (this.Lytw.MTRB(point)) {
					return this.Lytw[point];
				}
			}
			
			object found = null;
			
			System.Collections.Generic.IEnumerator<YJv.oJ2> items = Wgh.zgc.qT4b<YJv.oJ2>(this.jMp5()).GetEnumerator();
			
			try {
				YJv.oJ2 item;
				
				while (items.MoveNext()) {
					item = items.Current;
					
					if (forConnector) {
						// A connector lookup ignores objects that do not allow connector points.
						if (item.AllowConnectorPoints() == false) {
							continue;
						}
					}
					
					if (item.IsAtPoint(point, forConnector)) {
						found = item;
						
						if (forConnector == false) {
							Quaratia.DocumentModel.Objects.DiagramObjectContainer container = found as Quaratia.DocumentModel.Objects.DiagramObjectContainer;
							
							// A normal lookup then descends into nested containers, moving to the
							// single inner object at the point each time. It stops at the first
							// level with no inner object or whose object is not a container.
							while (container != null) {
								YJv.oJ2 inner = LJz.DiagramObjectExtensions.GetSingleObjectAtPoint(container.DiagramObjects, point, this.GetCurrentEditContainer());
								
								if (inner == null) {
									break;
								}
								
								found = inner;
								
								container = inner as Quaratia.DocumentModel.Objects.DiagramObjectContainer;
							}
						}
						
						// Only the first matching object in the scan order is used.
						break;
					}
				}
			} finally {
				if (items != null) {
					items.Dispose();
				}
				
			}
			
			if (forConnector == false) {
				// Only normal lookups are stored here, including misses. Connector results are
				// cached separately by nMSN in Hyth.
				this.Lytw[point] = found;
			}
			
			return found;
		}
		
		public void JMSe(LSO.Zone captured)
		{
			this.Yywf = captured;
		}
		
		public void GMSc(LSO.Zone captured)
		{
			// The release takes effect only when the same zone is still captured, so releasing an
			// older zone leaves a newer capture in place.
			if (this.Yywf == captured) {
				this.Yywf = null;
			}
		}
		
		private YJv.oJ2 nMSN(global::Geometry.Vector2D point)
		{
			// Hyth is emptied only by pMSf(true), so connector results outlive a pMSf(false) call.
			if (this.Hyth.MTRB(point)) {
				return this.Hyth[point];
			}
			
			Rln.bl0<global::Geometry.Vector2D, YJv.oJ2> cache = this.Hyth;
			global::Geometry.Vector2D key = point;
			YJv.oJ2 found = this.SMS5(point, true) as YJv.oJ2;
			
			cache[key] = found;
			
			return found;
		}
		
		internal YJv.oJ2 UMSS(global::Geometry.Vector2D point)
		{
			return this.mMpG().GetObjectAtPointCached(point);
		}
		
		public void WMSn(YJv.oJ2 item, bool flag = default)
		{
			this.mMpG().Cygj(item, flag);
		}
		
		public bool MMSU()
		{
			System.Collections.Generic.List<cSr.DiagramMode> handlers = this.oyw2;
			
			// The predicate delegate is created on first use and stored in a static field, so
			// later calls reuse it. CMSY and Paste follow the same pattern.
			YgM.igb<cSr.DiagramMode, bool> predicate = RMZ.si.fal;
			
			if (predicate == null) {
				predicate = new YgM.igb<cSr.DiagramMode, bool>(RMZ.si.faa.fct);
				
				RMZ.si.fal = predicate;
			}
			return Wgh.zgc.WTqi<cSr.DiagramMode>(handlers, predicate);
		}
		
		public bool CMSY()
		{
			System.Collections.Generic.List<cSr.DiagramMode> handlers = this.oyw2;
			
			YgM.igb<cSr.DiagramMode, bool> predicate = RMZ.si.fam;
			
			if (predicate == null) {
				predicate = new YgM.igb<cSr.DiagramMode, bool>(RMZ.si.faa.fcv);
				
				RMZ.si.fam = predicate;
			}
			return Wgh.zgc.WTqi<cSr.DiagramMode>(handlers, predicate);
		}
		
		public bool Cut()
		{
			if (this.IsTextEditing()) {
				return false;
			}
			
			System.Collections.Generic.List<cSr.DiagramMode>.Enumerator handlers = this.oyw2.GetEnumerator();
			
			try {
				cSr.DiagramMode handler;
				
				while (handlers.MoveNext()) {
					handler = handlers.Current;
					
					// Modes that capture input are asked in list order, and the first one that
					// handles Cut ends the command.
					if (handler.CapturesInput) {
						if (handler.Cut()) {
							return true;
						}
					}
				}
			} finally {
				handlers.Dispose();
			}
			
			if (this.Selection.Count == 0) {
				return false;
			}
			
			// The selection is copied first and is deleted only when OCUj allows it. Either way
			// the method returns true.
			this.SywF.Copy(false);
			
			if (this.OCUj()) {
				this.Delete(true, null);
			}
			
			return true;
		}
		
		internal gYu.LYq JMS6(pJE.tJh page, System.Collections.Generic.IEnumerable<YJv.oJ2> objects, bool firstFlag, out System.Guid[] ids, bool secondFlag, bool thirdFlag = default)
		{
			string unused;
			
			// The final out string from fynJ is discarded.
			return RMZ.WW6.fynJ(this.Client, page, objects, firstFlag, out ids, secondFlag, thirdFlag, default, out unused);
		}
		
		public bool Copy(bool copyText = default)
		{
			if (this.IsTextEditing()) {
				return false;
			}
			
			System.Collections.Generic.List<cSr.DiagramMode>.Enumerator handlers = this.oyw2.GetEnumerator();
			
			try {
				cSr.DiagramMode handler;
				
				while (handlers.MoveNext()) {
					handler = handlers.Current;
					
					// Copy follows the same order as Cut: capturing modes first, then the
					// selection.
					if (handler.CapturesInput) {
						if (handler.Copy()) {
							return true;
						}
					}
				}
			} finally {
				handlers.Dispose();
			}
			
			if (this.Selection.Count == 0) {
				return false;
			}
			
			return this.SywF.Copy(copyText);
		}
		
		/// <summary>
		/// Handlers are given the paste before the IsTextEditing check, so a handler can still paste when
		/// IsTextEditing blocks the default path.
		/// </summary>
		public bool Paste(bool fromContextMenu = default)
		{
			System.Collections.Generic.List<cSr.DiagramMode> handlers = this.oyw2;
			
			YgM.igb<cSr.DiagramMode, bool> predicate = RMZ.si.fan;
			
			if (predicate == null) {
				predicate = new YgM.igb<cSr.DiagramMode, bool>(RMZ.si.faa.fcw);
				
				RMZ.si.fan = predicate;
			}
			
			if (Wgh.zgc.WTqi<cSr.DiagramMode>(handlers, predicate)) {
				return true;
			}
			
			if (this.IsTextEditing()) {
				return false;
			}
			
			// A context-menu paste is placed at TML0(). Otherwise a null position is passed.
			return this.SywF.Paste(fromContextMenu ? new System.Nullable<global::Geometry.Vector2D>(this.TML0()) : default);
		}
		
		public void wMSr(System.Collections.Generic.IEnumerable<YJv.oJ2> objects)
		{
			((iHx.QHs)this.Client.nCA0()).mkQ(objects);
		}
		
		public void PasteAsTable()
		{
			this.SywF.PasteAsTable();
		}
		
		public void PasteAsImage(bool fromContextMenu)
		{
			this.SywF.PasteAsImage(fromContextMenu ? new System.Nullable<global::Geometry.Vector2D>(this.TML0()) : default);
		}
		
		public void PasteAsPlainText(bool fromContextMenu)
		{
			if (this.vMLB() != null) {
				// While vMLB returns an editor, plain-text paste goes to that editor instead of
				// the selection helper.
				this.vMLB().FC1c();
			} else {
				this.SywF.PasteAsPlainText(fromContextMenu ? new System.Nullable<global::Geometry.Vector2D>(this.TML0()) : default);
			}
		}
		
		public bool tMSp(bool value)
		{
			if (this.vMLB() != null) {
				// The editor's selection range is read before the change so it can be restored
				// afterwards.
				var start = this.vMLB().tC1a();
				
				var length = this.vMLB().wC1Y();
				
				var selected = this.vMLB().SC1i();
				
				// The value is applied to the selected text when fvud accepts it, and otherwise to
				// the whole text, if fvud accepts that.
				if (T9Y.N9F.fvud(selected)) {
					selected.yv47(value);
					
					this.vMLB().XC1e(selected);
				} else {
					var whole = this.vMLB().AttributedString;
					
					if (T9Y.N9F.fvud(whole)) {
						whole.yv47(value);
						
						this.vMLB().AttributedString = whole;
					}
				}
				
				this.vMLB().Select(start, length);
				
				return true;
			}
			
			gcD.wce changes = new gcD.wce(System.Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
			
			System.Collections.Generic.IEnumerator<Quaratia.DocumentModel.Objects.IHasText> items = Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.IHasText>(this.GetSelection()).GetEnumerator();
			
			try {
				Quaratia.DocumentModel.Objects.IHasText item;
				
				Y2a.I2u text;
				
				Y2a.I2u updated;
				
				while (items.MoveNext()) {
					item = items.Current;
					
					text = item.AttributedString;
					
					if (T9Y.N9F.fvud(text) == false) {
						continue;
					}
					
					// The value is applied to the result of Ov43 and submitted as an edit command,
					// rather than assigned to the item directly.
					updated = text.Ov43();
					
					updated.yv47(value);
					
					changes.Add(TextEditCommands.TextEditCommand.Create((YJv.oJ2)(object)item, updated));
				}
			} finally {
				if (items != null) {
					items.Dispose();
				}
				
			}
			
			// All changes go to mMUh as one batch. An empty selection still passes an empty batch.
			return this.mMUh(changes, false);
		}
	}
}
