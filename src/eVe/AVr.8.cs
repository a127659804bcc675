/*
 * Handles dragging over and leaving a tree control. The drag-over handler scrolls near the host's
 * edges and maps the pointer to a target row (kPF) and a parent row (SPS). It then walks up or
 * down the tree until lFdk accepts the dragged items, sets the drag effect, and repaints only the
 * rows whose drop marker changed. kPF and SPS are shared by the helpers below and reset when the
 * drag leaves. Thin wrappers pass through to mPA, iYUB and CW2, and the nested eZm list can keep a
 * map from each item to its position.
 */
using System;
using System.Collections.Generic;

namespace eVe
{
  public partial class AVr : Ywq.Gwu
  {
    protected internal override void xFds( G7N.I7e a )
    {
      // When input is refused or cP5 is false, the event is marked handled with no effect, and no
      // scrolling or marker update happens.
      if ( !AcceptsInput() || !cP5 )
      {
        a.UqFf( Quaratia.Platform.AxDragDropEffects.None );
        a.aqFQ( true );
        return;
      }

      double scrollY = a.Location.Y;
      // Auto-scroll: a pointer within 10 units of the host's top or bottom shifts the requested
      // scroll position by 10 in that direction.
      double viewY = scrollY + yYQp().Y;
      if ( viewY - Host.hYZf().Location.Y < 10d )
      {
        scrollY = scrollY - 10d;
      }
      if ( Host.hYZf().Bottom - viewY < 10d )
      {
        scrollY = scrollY + 10d;
      }
      ufb( RfU( scrollY ) );
      a.UqFf( Quaratia.Platform.AxDragDropEffects.Move );
      a.aqFQ( true );

      int oldTarget = kPF;
      int oldParent = SPS;

      // A pointer in the top 10 units means "before the first row" (kPF = -1). Otherwise the row
      // under Y-10 is used, and a miss falls back to the last row.
      if ( a.Location.Y < 10d )
      {
        kPF = -1;
      }
      else
      {
        int row = Ufm( a.Location.Y - 10d, false );
        kPF = row == -1 ? oTT() - 1 : row;
      }

      bool fromOutside = KTp() && zFdZ( a.Data );
      var items = a.Data.rquB<List<jVJ.OVo>>( fraD.xraI.qESJ( 32518 ) );

      // A drop before the first row has no parent. Outside data is copied, and internal items move
      // only if lFdk accepts them at the root.
      if ( kPF == -1 )
      {
        if ( fromOutside )
        {
          a.UqFf( Quaratia.Platform.AxDragDropEffects.Copy );
        }
        else
        {
          a.UqFf( lFdk( items, null ) ? Quaratia.Platform.AxDragDropEffects.Move : Quaratia.Platform.AxDragDropEffects.None );
        }
        SPS = -1;
        InvalidateDropRow( 0 );
        InvalidateDropRows( oldTarget, oldParent, a.kqFK() );
        return;
      }

      if ( a.kqFK() == Quaratia.Platform.AxDragDropEffects.None )
      {
        InvalidateDropRows( oldTarget, oldParent, a.kqFK() );
        return;
      }

      // Internal drags must carry at least one item, and the first item must belong to this tree.
      if ( items != null && ( items.Count < 1 || !ReferenceEquals( items[0].GetTree(), this ) ) )
      {
        a.UqFf( Quaratia.Platform.AxDragDropEffects.None );
        InvalidateDropRows( oldTarget, oldParent, a.kqFK() );
        return;
      }

      var targetItem = JfE( kPF );
      // The horizontal position picks the nesting level. For example, X=63 gives (int)54/18-1 = 2.
      // Below the last row's bottom edge, the level is instead one less than the target row's
      // indent.
      int level = (int)( a.Location.X - 9d ) / 18 - 1;
      var lastItem = JfE( oTT() - 1 );
      if ( a.Location.Y > YfQ( oTT() - 1 ) + hOX.TOf.EqDb.Height + vFdo( lastItem ) )
      {
        level = targetItem.Indent - 1;
      }

      var parent = targetItem;
      bool accepted = fromOutside;

      if ( LFrb() )
      {
        if ( level == lTP().Indent - 1 )
        {
          MoveDropTargetToRoot();
          if ( !accepted )
          {
            accepted = lFdk( items, null );
          }
        }
        else
        {
          // Climbs Indent-level ancestors. When the level is not below the target's indent, the
          // loop does not run and the target row itself is the parent.
          for ( int step = 0; step < targetItem.Indent - level; step++ )
          {
            parent = parent.GetParent();
          }
          UpdateDropTarget( parent );

          // Climbs one ancestor per iteration until lFdk accepts. Once parent becomes null, the
          // root is offered once (lFdk with null) before the loop stops.
          while ( !accepted )
          {
            accepted = lFdk( items, parent );
            if ( parent == null || accepted )
            {
              break;
            }
            parent = parent.GetParent();
            if ( parent == null )
            {
              MoveDropTargetToRoot();
            }
            else
            {
              UpdateDropTarget( parent );
            }
          }
        }
      }
      else
      {
        int minIndent = items[0].Indent;
        UpdateDropTarget( parent );

        while ( !accepted )
        {
          accepted = lFdk( items, parent );
          if ( parent == null || accepted )
          {
            break;
          }
          // An ancestor shallower than the first dragged item's indent is swapped for its first
          // child, which becomes both the target and the parent row. A childless ancestor ends the
          // search with null.
          if ( parent.Indent < minIndent )
          {
            parent = parent.HasChildren() ? parent.GetChildAt( 0 ) : null;
            if ( parent != null )
            {
              SPS = Efn( parent );
              kPF = SPS;
            }
          }
          else
          {
            parent = parent.GetParent();
            if ( parent != null )
            {
              UpdateDropTarget( parent );
            }
            else
            {
              MoveDropTargetToRoot();
            }
          }
        }
      }

      if ( fromOutside )
      {
        a.UqFf( Quaratia.Platform.AxDragDropEffects.Copy );
      }
      else
      {
        a.UqFf( accepted ? Quaratia.Platform.AxDragDropEffects.Move : Quaratia.Platform.AxDragDropEffects.None );
      }
      InvalidateDropRows( oldTarget, oldParent, a.kqFK() );
    }

    private void InvalidateDropRows( int oldTarget, int oldParent, Quaratia.Platform.AxDragDropEffects effect )
    {
      // QWu records whether any drop is currently allowed. The current target and parent are
      // always repainted, and the old ones only if they moved.
      QWu = effect != Quaratia.Platform.AxDragDropEffects.None;
      InvalidateDropRow( kPF );
      if ( SPS != kPF )
      {
        InvalidateDropRow( SPS );
      }
      if ( oldParent != SPS )
      {
        InvalidateDropRow( oldParent );
      }
      if ( oldTarget != kPF )
      {
        InvalidateDropRow( oldTarget );
      }
    }

    private void UpdateDropTarget( jVJ.OVo parent )
    {
      // SPS becomes the parent's row. If the pointer is already on that row, kPF stays put.
      SPS = Efn( parent );
      if ( SPS == kPF )
      {
        return;
      }

      // Scans forward from kPF. Stopping before the first row where vTi(parent, row) is false, or
      // at a visible-skipping direct child, or at a last child not followed by a deeper row, fixes
      // where the marker sits. If no row matches, kPF is left unchanged.
      for ( int row = kPF; row < oTT(); row++ )
      {
        var item = JfE( row );
        if ( !vTi( parent, item ) )
        {
          kPF = row - 1;
          return;
        }
        if ( item.IsInView() )
        {
          continue;
        }
        if ( item.Indent == parent.Indent + 1 )
        {
          kPF = row;
          return;
        }
        if ( item.GetIndex() == item.GetParent().GetChildCount() - 1 )
        {
          var next = row < oTT() - 1 ? JfE( row + 1 ) : null;
          if ( next == null || next.Indent - parent.Indent <= 1 )
          {
            kPF = row;
            return;
          }
        }
      }
    }

    private void MoveDropTargetToRoot()
    {
      // No parent row. The target moves to just before the next parentless item after kPF, or to
      // the last row if there is none.
      SPS = -1;
      for ( int row = kPF + 1; row < oTT(); row++ )
      {
        if ( JfE( row ).GetParent() == null )
        {
          kPF = row - 1;
          return;
        }
      }
      kPF = oTT() - 1;
    }

    private void InvalidateDropRow( int row )
    {
      // The repaint strip spans the wider of host and control, plus 2.
      double width = Host.RFxg().Width > Width ? Host.RFxg().Width : Width;
      width = width + 2d;

      if ( row == -1 )
      {
        // Row -1 is the marker above the first row, a thin strip at the top.
        Host.QYTI( new DrxM.prxs( -1d, -1d, width, hOX.TOf.EqDb.Height / 2d + 2d ), this );
        return;
      }

      if ( row < 0 || row >= oTT() )
      {
        return;
      }

      var rowView = Kfe( row );
      if ( rowView == null )
      {
        return;
      }

      // The rectangle extends half the marker height above the row and the rest below, so a marker
      // drawn on either edge is covered.
      double top = YfQ( row ) - hOX.TOf.EqDb.Height / 2d;
      double height = rowView.Height + hOX.TOf.EqDb.Height + 2d;
      Host.QYTI( new DrxM.prxs( -1d, top, width, height ), this );
    }

    /// <summary>
    /// Decides whether items may be dropped under b (null means root). This version accepts
    /// nothing, so only outside data (Copy) is ever allowed unless a subclass overrides it.
    /// </summary>
    public virtual bool lFdk( List<jVJ.OVo> a, jVJ.OVo b )
    {
      return false;
    }

    protected internal override void gFdU( G7N.I7e a )
    {
      // With no target row, the top strip is repainted. With a target, its marker is cleared only
      // when cP5 and sYUp() both hold.
      if ( kPF < 0 )
      {
        InvalidateDropRow( 0 );
        WYUT( false, false );
      }

      if ( cP5 && sYUp() && kPF >= 0 )
      {
        InvalidateDropRow( kPF );
        kPF = -1;
      }

      cP5 = false;
      base.gFdU( a );
    }

    protected override bool hFdA()
    {
      return false;
    }

    public IEnumerable<jVJ.OVo> ETA( jVJ.OVo a )
    {
      return mPA.ROUk( a );
    }

    public IEnumerable<jVJ.OVo> AT6( jVJ.OVo a )
    {
      return mPA.YOUd( a );
    }

    public bool nTs( jVJ.OVo a )
    {
      return mPA.LOUJ( a );
    }

    public bool sTx( jVJ.OVo a )
    {
      return mPA.jOU4( a );
    }

    private void SelectNext( bool aSelect )
    {
      iYUB( aSelect );
    }

    private void SelectPrev( bool aSelect )
    {
      iYUB( aSelect );
    }

    private void AddSelectNext( bool aSelect )
    {
      iYUB( aSelect );
    }

    private bool MatchesFilter( jVJ.OVo item )
    {
      return CW2( item );
    }

    private bool PassesFilter( jVJ.OVo item )
    {
      return CW2( item );
    }

    private partial class eZm : IList<jVJ.OVo>
    {
      /// <summary>
      /// When tracking is on, indices maps each item to its position in items.
      /// </summary>
      private readonly List<jVJ.OVo> items;
      private readonly Dictionary<jVJ.OVo, int> indices;
      private bool trackIndices;

      public bool TrackIndices
      {
        private get
        {
          return trackIndices;
        }
        set
        {
          // Turning tracking on fills the map from the current list. If an item appears twice, its
          // later position wins.
          trackIndices = value;
          RebuildIndices();
        }
      }

      private void RebuildIndices()
      {
        if ( !TrackIndices )
        {
          return;
        }

        for ( int index = 0; index < items.Count; index++ )
        {
          indices[items[index]] = index;
        }
      }

      private void DecrementIndicesFrom( int start )
      {
        if ( !TrackIndices )
        {
          return;
        }

        // Each item from start onward has its recorded index lowered by one, the shift left that
        // follows removing an element before start. Every such item must already be in the map, or
        // the dictionary indexer throws.
        for ( int index = start; index < items.Count; index++ )
        {
          var item = items[index];
          indices[item] = indices[item] - 1;
        }
      }
    }
  }
}
