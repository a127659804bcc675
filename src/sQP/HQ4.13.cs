/*
 * Runs diagram commands for a grid view: submitting edits, deleting or moving objects to limbo
 * (with lock handling), selection helpers, SVG export, combining objects into an image, and
 * grouping into layers. Most commands build one or more edits and pass them to SGpA. SGpA runs
 * inside the scope returned by WGps, attaches result and error handlers to the edit, and hands it
 * to Client.riH(). The TGzz item list controls overlays and the sGbP element through jGpd, which
 * runs after every add or remove.
 */
using System;
using System.Collections.Generic;
using CRj;
using FHt;
using kHp;
namespace sQP {

	public partial class HQ4 : GridDefinitions.GridDefinition {

		[System.Runtime.CompilerServices.SpecialName]
		public void JGCo ( r9L.u9t value ) { 
			tOjI = value;
		}

		public DrxM.prxs hGp5 ( DrxM.prxs value ) { 
			DrxM.prxs result;
			// The context from SGVC(true) is disposed when the block ends; the result is captured
			// inside the block and returned afterwards.
			using ( lrbk.FrbA context = SGVC ( true ) ) {
				result = lrVk.hrVA.WnX5 ( value, context );
			}
			return result;
		}

		public DrxM.prxs zGpy ( DrxM.prxs value ) { 
			DrxM.prxs result = default;
			using ( lrbk.FrbA context = SGVC ( true ) ) {
				result = lrVk.hrVA.VnXy ( value, context );
			}
			return result;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public DrxM.prxs oGCf ( ) { 
			// Both values come from WGb9(), so the view must exist when this is called.
			return WGb9 ( ).hYZf ( ) / xGCy ( );
		}

		[System.Runtime.CompilerServices.SpecialName]
		public DrxM.prxs KGCZ ( ) { 
			return WGb9 ( ).hYZf ( );
		}

		public void pGpJ ( E0G.Q0q item ) { 
			TGzz.Add ( item );
			jGpd ( );
		}

		public void UGp4 ( E0G.Q0q item ) { 
			TGzz.Remove ( item );
			jGpd ( );
		}

		 void jGpd ( ) { 
			// anyExclusive is true when TGzz holds at least one D08.S0a item.
			bool anyExclusive = FHt.jHD.F2en<D08.S0a> ( FHt.jHD.S2Eh<D08.S0a> ( TGzz ) );
			IEnumerable<GQE.AQT> overlays = FHt.jHD.S2Eh<GQE.AQT> ( TGzz );
			bool anyOverlays = FHt.jHD.F2en<GQE.AQT> ( overlays );
			foreach ( GQE.AQT overlay in overlays ) {
				// Each overlay gets MGHr while an exclusive item is present and mGH7 otherwise.
				if ( anyExclusive ) {
					overlay.MGHr ( );
				} else {
					overlay.mGH7 ( );
				}
			}
			// Overlays are updated before this early return; sGbP is left alone only when both
			// rG8v() and nG8B()?.LgOS() are null.
			if ( rG8v ( ) == null && nG8B ( )?.LgOS ( ) == null ) {
				return;
			}
			// For example, if TGzz holds only one overlay, that overlay gets mGH7 and sGbP is
			// hidden. sGbP is updated only when TGzz has neither kind of item.
			if ( anyExclusive || anyOverlays ) {
				sGbP ( ).Hide ( );
			} else {
				sGbP ( ).Update ( );
			}
		}

		public void kGpk ( bool reset = false ) { 
			PGVJ ( true );
			pGVi ( VGzk , null );
			// PGVJ and pGVi always run; RGzQ is cleared only when reset is requested.
			if ( reset ) {
				RGzQ = null;
			}
		}

		public bool SGpA ( CL3.EditBase edit , bool getFocus = true ) { 
			// An invalid edit returns false with no handlers attached and nothing submitted.
			if ( !ML6.EditExtensions.IsValidEdit ( edit ) ) {
				return false;
			}
			using ( WGps ( ) ) {
				if ( EGb0 ( ) ) {
					PGX4 ( null );
				}
				// Handlers are attached before submission, so events raised while the edit is
				// processed reach them.
				edit.Committed += NGBm;
				edit.RolledBack += wGBU;
				edit.Finished += DetachEditEventHandlers;
				edit.ErrorOccurred += QGpx;
				Client.riH ( ).WFYV ( edit );
				if ( getFocus ) {
					Focus ( );
				}
				return true;
			}
		}

		public IDisposable xGp6 ( CL3.EditBase edit , bool getFocus = true ) { 
			// Captures the view, the edit and the focus flag in state; the returned
			// DisposableAction is built around state.ffd.
			HQ4.tk state = new HQ4.tk ( );
			state.ffc = this;
			state.edit = edit;
			state.getFocus = getFocus;
			return new Disposal.DisposableAction ( new gHU.FHJ ( state.ffd ) , null );
		}

		public IDisposable WGps ( ) { 
			iw7.tw5 view = WGb9 ( );
			if ( view == null ) {
				// A null result is valid in SGpA's using block, because C# skips disposal for
				// null.
				return null;
			}
			return view.PFV5 ( );
		}

		private void QGpx ( object sender , CL3.EditBase.EditErrorEventArgs e ) { 
			B7o.O78.bq5P ( e.Message );
		}
		
		public bool Delete ( bool allAdaptiveViews = false , IEnumerable<FRF.sR1> objects = null ) {
			if ( nGNa ( ) ) {
				return false;
			}
			// The first item that reports sFji() and deletes itself takes over the command, and
			// the selection is left untouched.
			foreach ( E0G.Q0q item in TGzz ) {
				if ( item.sFji ( ) && item.Delete ( ) ) {
					return true;
				}
			}
			// Falls back to the current selection and copies it into a list before checking for
			// empty.
			objects = objects ?? Selection;
			objects = objects.c2ed ( );
			if ( FHt.jHD.IsEmpty ( objects ) ) {
				return false;
			}
			// When the selection is all locked or all unlocked, DGv1 runs. A mixed selection
			// instead selects the locked objects and deletes only the rest. For example, with
			// three selected and one locked, TGvF gets the locked object and two are deleted.
			if ( CRj.LogicExtensions.AllLocked ( objects , false ) || CRj.LogicExtensions.NoneLocked ( objects , false ) ) {
				DGv1 ( false , true );
			} else {
				TGvF ( CRj.LogicExtensions.Locked ( objects , false ) , false , true );
				objects = CRj.LogicExtensions.WhereNotLocked ( objects , false );
			}
			if ( Client.bF35 ( ).EditAllAdaptive || allAdaptiveViews ) {
				SGpA ( dGpm ( objects , true ) );
			} else {
				// Objects flagged ShouldBeDeleteWithSharedObject are deleted through a
				// layer-expanding edit; the remaining objects go to wyd inside an EnableCombining
				// scope.
				List<FRF.sR1> shared = objects.G2Em ( new VHP<FRF.sR1, bool>( obj => obj.ShouldBeDeleteWithSharedObject ) ).c2ed ( );
				if ( FHt.jHD.F2en ( shared ) ) {
					SGpA ( dGpm ( shared , true ) );
					using ( CL3.EditBase.EnableCombining ( ) ) {
						Client.riH ( ).wyd ( CRj.LogicExtensions.ExceptObjects ( objects , shared ) );
					}
				} else {
					Client.riH ( ).wyd ( objects );
				}
			}
			// eGb7(null) runs after every path that deletes something.
			eGb7 ( null );
			return true;
		}

		public bool Limbo ( ) { 
			// The capability check comes before the selection, nGNa and lock checks.
			if ( ! Jrkg.lrkS.Limbo ( Client.Capabilities ) ) {
				return false;
			}
			List<FRF.sR1> objects = Selection.c2ed ( );
			if ( nGNa ( ) ) {
				return false;
			}
			if ( FHt.jHD.pqo ( objects ) ) {
				return false;
			}
			if ( CRj.LogicExtensions.AllLocked ( objects , false ) || CRj.LogicExtensions.NoneLocked ( objects , false ) ) {
				DGv1 ( false , true );
			} else {
				TGvF ( CRj.LogicExtensions.Locked ( objects , false ) , false , true );
				objects = CRj.LogicExtensions.WhereNotLocked ( objects , false ).c2ed ( );
			}
			( ( BNr.nNy ) Client.jF3w ( ) ).wyd ( objects );
			return true;
		}
		
		CL3.EditBase bGp9 ( FRF.sR1 obj , Quaratia.DocumentModel.RetainAnn retain ) {
			return dGpm ( FHt.jHD.B2eT ( obj ) , false , retain );
		}
		
		internal CL3.EditBase dGpm ( IEnumerable<FRF.sR1> objects , bool normalize = true , Quaratia.DocumentModel.RetainAnn retain = Quaratia.DocumentModel.RetainAnn.None ) {
			// With normalize set, layers are expanded first; bGp9 turns this off so its single
			// object is used as is.
			return vGvQ ( normalize ? objects.ExpandLayers ( true ) : objects , nGt7 ( ) , retain );
		}
		
		public bool SelectSimilar ( ) { 
			FRF.sR1 first = Selection.Q2eO ( );
			if ( first == null ) {
				return false;
			}
			String type = first.StyleTypeName;
			// Every diagram object whose StyleTypeName equals the first selected object's is
			// selected.
			TGvF ( DiagramObjects.G2Em ( obj => obj.StyleTypeName == type ) , false , true );
			return true;
		}

		public void RGpU ( ) { 
			uBJ.YBo.rO4f ( Selection , Quaratia.DocumentModel.Objects.ImageBox.SvgContext ( ) , false );
		}

		public void YGpQ ( ) { 
			p9P.e94 context = Quaratia.DocumentModel.Objects.ImageBox.SvgContext ( );
			( ( MrnF.Trn1 ) context.UgIt ( ) ).YcuE ( ( zrxP.Erx4 ) Diagram.Bounds );
			using ( lrVk.hrVA.vnvb ( context.UgIt ( ) , AGzL , double.NaN , double.NaN ) ) {
				tGHd ( context.UgIt ( ) );
			}
			uBJ.YBo.rO4f ( Diagram.DiagramObjects , context , true );
		}
		
		public void CombineToImage ( bool svg ) { 
			p9K.U9N selection = Selection;
			List<FRF.sR1> combineObjects = CRj.LogicExtensions.Flattened ( selection , true , true , true , true , false , false , null ).c2ed ( );
			mRL.NRt diagram = CRj.LogicExtensions.Diagram ( selection );
			Quaratia.DocumentModel.Objects.ImageBox image = Quaratia.DocumentModel.Objects.ImageBox.CombineToImageBox ( diagram , combineObjects , selection , svg , out List<CL3.EditBase> undoEdits );
			
			List<CL3.EditBase> redoEdits = new List<CL3.EditBase> ( );
			// Redo edits, in order: remove the selection (retaining all), add the image, then the
			// D1q.vq2s edit based on the first selected object.
			redoEdits.Add ( dGpm ( selection , true, Quaratia.DocumentModel.RetainAnn.All ) );
			redoEdits.Add ( ( CL3.EditBase ) uGvL ( image , diagram.Vgrq ( ) , irxv.srxh.BcjK , null ) );
			redoEdits.Add ( ( CL3.EditBase ) c1G.D1q.vq2s ( diagram , image , FHt.jHD.First<FRF.sR1> ( Selection ).wgOr ( ) ) );
			List<CL3.EditBase> edits = redoEdits;
			// edits is the same list instance as redoEdits, so the undo edits from
			// CombineToImageBox are appended to it before the composite is submitted.
			edits.AddRange ( undoEdits );
			SGpA ( new yLB.CompositeEdit ( edits ), true );
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal IEnumerable<FRF.sR1> uGCW ( ) { 
			// Uses the layers of nGt7() when it is set, otherwise EGNs().
			return nGt7() != null ? nGt7().RecurseLayers(false) : EGNs();
		}

		public bool SelectAll ( ) { 
			if ( nGNa ( ) ) {
				return false;
			}
			M0m.A0p editor = dGCA ( ) as M0m.A0p;
			// When dGCA() is an A0p editor, selection happens inside its target and the diagram
			// selection is not changed.
			if ( editor != null ) {
				Q0M.v0s target = editor.QORo ( );
				if ( target != null ) {
					target.fOlR ( );
				}
				return true;
			}
			// If U0i.Select fails on dGCA(), POF4 is called before every object from uGCW is
			// selected.
			if ( !q0Y.U0i.Select ( dGCA ( ) ) ) {
				dGCA ( ).POF4 ( );
			}
			TGvF ( uGCW ( ) , false , true );
			return true;
		}

		public void SelectAllBelow ( ) { 
			TGvF ( FHt.jHD.G2Em<FRF.sR1> ( uGCW ( ) , new VHP<FRF.sR1 , bool> ( EGBB ) ) , false , true );
		}

		public void SelectAllAbove ( ) { 
			TGvF ( FHt.jHD.G2Em<FRF.sR1> ( uGCW ( ) , new VHP<FRF.sR1 , bool> ( xGBb ) ) , false , true );
		}

		public bool Group ( ) { 
			return YGpf ( TGpL );
		}

		public void TGpL ( ) { 
			HQ4.tm state = new HQ4.tm ( );
			List<FRF.sR1> selection = Selection.c2ed ( );
			// selectionDeep and the per-view style map are filled before the new layer and edits
			// are created, so they reflect the state before grouping.
			state.selectionDeep = rGDT ( true );
			mRL.NRt diagram = CRj.LogicExtensions.Diagram ( Selection );
			state.viewToObjectsToStyles = new Dictionary<dln.ulx , IDictionary<FRF.sR1 , Err8.rrra>> ( );
			N9O.N97.agRR ( diagram , new sHu.JHH<dln.ulx> ( state.fff ) , true , false );
			state.newLayer = new Quaratia.DocumentModel.Objects.Layer ( diagram.TngZ ( ) );
			// The kcy edit wraps a single q1f edit, which combines the selection, the new layer
			// and a uGvL edit for that layer; state.ffg is passed as the per-view callback.
			SGpA ( new ucr.kcy ( diagram , new sHu.JHH<dln.ulx> ( state.ffg ) , new CL3.EditBase [ 1 ] { new r1X.q1f ( diagram , selection , state.newLayer , uGvL ( state.newLayer , nGt7 ( ) , default ( irxv.srxh ) , null ) , false , true ) } ) , true );
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool OGCM ( ) { 
			return FHt.jHD.F2en ( FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Layer> ( Selection ) );
		}

		public void hGph ( ) { 
			HQ4.tp state = new HQ4.tp ( );
			state.ffh = this;
			UGVW ( );
			state.parentDiagram = CRj.LogicExtensions.Diagram ( Selection );
			// Builds one q1f edit per selected Layer through state.ffj and submits them as one
			// composite, after UGVW has run.
			SGpA ( new yLB.CompositeEdit ( FHt.jHD.Select<Quaratia.DocumentModel.Objects.Layer , r1X.q1f> ( FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Layer> ( Selection ) , new VHP<Quaratia.DocumentModel.Objects.Layer , r1X.q1f> ( state.ffj ) ) ) , true );
		}
	}
}
