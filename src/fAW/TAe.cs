/*
 * Lays out controls along one grid axis, with splitter controls of type TSplitter between them.
 * The constructor picks the axis: a vertical panel indexes children by the row property and keeps
 * one proportional track on the other axis, a horizontal one the reverse; then eoM seeds two
 * tracks from aC2f and KC2L. Inserting (go0, eov) and removing (cC2p) run in an update scope and
 * add or drop a neighbouring splitter with the item. Every placement reads or writes a child's
 * track index through Nom(), so lines and those indices must stay in step.
 */
namespace fAW {
	public abstract class TAe<TSplitter> : global::MelsaVan.Models.Grid.GridTrackSizeList where TSplitter: UAM.sAi{
		/// <summary>
		/// Вертикальное поле или горизонтальное?
		/// </summary>
		private readonly bool vertical; 
				
		/// <summary>
		/// Attached property holding each child's track index along the chosen axis.
		/// </summary>
		private readonly pnc.hno<int> indexProperty; 
		
		/// <summary>
		/// Track list of the chosen axis; the constructor aliases it to the grid's own list rather
		/// than copying it.
		/// </summary>
		private readonly System.Collections.Generic.List<e0V.k0l<GnV.JnP>.zxCr> lines; 
				
		/// <summary>
		/// Вертикальное поле или горизонтальное?
		/// </summary>
		public bool Vertical => vertical;
		
		public abstract UAM.sAi aC2f();
		public abstract UAM.sAi KC2L();
	
		public pnc.hno<int> Nom() => indexProperty; 
	
		protected System.Collections.Generic.List<e0V.k0l<GnV.JnP>.zxCr> WoB() => lines; 
	
		public System.Collections.Generic.IEnumerable<GnV.JnP> Vou() => Wgh.zgc.STue<GnV.JnP>(rs7e(), typeof(TSplitter)); 
		

		public TAe(bool vertical) {
			this.vertical = vertical;

			if (Vertical) {
				Oshq(new System.Collections.Generic.List<global::MelsaVan.Models.Grid.GridTrackSize>{global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
				this.indexProperty = global::Quaratia.RP.Native.Grid.GridLayout.RowProperty;
				this.lines = gshb;
			} else {
				nshJ(new System.Collections.Generic.List<global::MelsaVan.Models.Grid.GridTrackSize>{global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
				this.indexProperty = global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty;
				this.lines = Columns;
			}

			eoM();
		}
		
		public void eoM () {
			var first = aC2f();
			var second = KC2L();

			if (Vertical) {
				nshJ(new System.Collections.Generic.List<global::MelsaVan.Models.Grid.GridTrackSize>{first.GridSize, second.GridSize });
			} else {
				Oshq(new System.Collections.Generic.List<global::MelsaVan.Models.Grid.GridTrackSize>{first.GridSize, second.GridSize });
			}
				
			AddControls(new GnV.JnP[]{first.hC2j(), second.hC2j()});
		}
		public void Goy(GnV.JnP item, global::MelsaVan.Models.Grid.GridTrackSize size, bool track=true) {
		using (BeginUpdateScope(track)) {
			
			// The child's stored index selects which track gets the new size.
			var index = fnN.xn3.AsF1<System.Int32>(item, Nom());
			WoB()[index].GridSize = size;
		}
		}
		public void XoT(int source, int target, bool track=true) {
			Wgh.zgc.lTqN<e0V.k0l<GnV.JnP>.zxCr>(WoB(), source, target);
			// After the move, children in both tracks get their index property rewritten so it
			// matches their new track.
			foreach (GnV.JnP i in WoB()[target].zWLw) {
				fnN.xn3.TsF3<System.Int32>(i, Nom(), target);
			}
			foreach (GnV.JnP i2 in WoB()[source].zWLw) {
				fnN.xn3.TsF3<System.Int32>(i2, Nom(), source);
			}
			Wgh.zgc.lTqN<GnV.JnP>(QsHh, source, target);
			
			if (track) {
				ys7h();
			}
		}
		
		protected void go0(GnV.JnP item, TSplitter splitter, bool track=true, global::MelsaVan.Models.Grid.GridTrackSize size=null) {
			// Appends after all current children, defaulting the size to Fit.
			eov(Wgh.zgc.Count(rs7e()), size ?? global::MelsaVan.Models.Grid.GridTrackSize.Fit, item, splitter, track);
		}
		
		protected void eov(int index, global::MelsaVan.Models.Grid.GridTrackSize size, GnV.JnP item, TSplitter splitter, bool track=true) {
		using (BeginUpdateScope(track)) {
			
			// Keeps insertion off the outer positions: index 0 becomes 1, and with 3 children
			// index 3 becomes 2.
			if (index == 0) {
				index++;
			} else if (index == Wgh.zgc.Count(rs7e())) {
				index--;
			}
			Astz(index, size, this.Nom(), new GnV.JnP[]{item});
			
			var splitterIndex = -1;
			// A splitter is added only when there is already more than one splitter; at index 1 it
			// goes after the item, otherwise on whichever side lacks one.
			if (Wgh.zgc.Count(Vou()) > 1) {
				if (index == 1) {
					splitterIndex = index+1;
				} else if (index == Wgh.zgc.Count(this)-2) {
					splitterIndex = index;
				} else if (Wgh.zgc.uT4I<GnV.JnP>(rs7e(), index-1).GetType() != typeof(TSplitter)) {
					splitterIndex =  index;
				} else if (Wgh.zgc.uT4I<GnV.JnP>(rs7e(), index+1).GetType() != typeof(TSplitter)) {
					splitterIndex = index+1;
				}
			}
			
			if (splitterIndex != -1) {
				Astz(splitterIndex, splitter.GridSize, Nom(), new GnV.JnP[]{splitter.hC2j()});
			}
		}
		}
	
		public override void cC2p(GnV.JnP item) {
			if (Ls7z()) {
				base.cC2p(item);
				return;
			}
			
			using (BeginUpdateScope(true)) {		
			
			var index = fnN.xn3.AsF1<System.Int32>(item, Nom());
			// Removing the item's track shifts later children down, so the old index now holds the
			// next child.
			VstL(index, Nom());
			
			if (!(item is TSplitter)) {
				if (Wgh.zgc.PTqx<GnV.JnP>(Vou())) { 
					// Drops an adjacent splitter for which IC2u() is false, trying the one before
					// first.
					var before = Wgh.zgc.uT4I<GnV.JnP>(rs7e(), index-1) as UAM.sAi;
					if (before != null && before.IC2u() == false) {
						VstL(index-1, Nom());
					} else {
						var after = Wgh.zgc.uT4I<GnV.JnP>(rs7e(), index) as UAM.sAi;
						if (after != null && after.IC2u() == false) {
							VstL(index, Nom());
						}
					}
				} else {
					// Without splitters the panel asks its parent to remove it.
					GnV.JnP owner = Parent;
					if (owner != null) {
						owner.cC2p(this);
					}
				}
			}
			}
		}
	}
}
