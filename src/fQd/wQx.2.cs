/*
 * Keeps view nodes only for the items that fall inside the host's visible area, and routes mouse
 * input to the node under the pointer. X96 works out which items are visible from the scroll
 * offset and the host height. It then compares them with the live nodes in cVd, removes nodes that
 * are out of view and creates views for items that have just come into view. W9r places each node
 * by the total height of the rows above it and resizes the control through UpdateSize. The mouse
 * overrides turn a Y coordinate into a row index with p95 and pass node-relative locations to that
 * row's node. G9n and K9U bracket a rebuild so that refresh requests arriving during it are held
 * in V2w and replayed afterwards.
 */
using System;

#nullable enable
namespace fQd
{
    public partial class wQx : Gnl.Unr
    {
        #region Properties
        /// <summary>
        /// X9b is raised only when the value actually changes, so setting the same number again
        /// fires no event.
        /// </summary>
        private void SetTrackedValue( int value )
        {
            if( jVj == value )
                return;

            jVj = value;
            X9b( EventArgs.Empty );
        }

        public virtual gxqi.Qxqy AC2b()
        {
            return gxqi.Qxqy.rWyH;
        }

        protected Guid nFf()
        {
            return t2M;
        }

        protected void AF5( Guid value )
        {
            t2M = value;
        }

        protected Guid HFc()
        {
            return P2y;
        }

        protected void mFN( Guid value )
        {
            P2y = value;
        }

        /// <summary>
        /// The element is looked up again through y9g from the id stored by AF5 on every call.
        /// </summary>
        private tQX.ElementBase TFn()
        {
            return y9g( nFf() );
        }

        protected tQX.ElementBase yFC()
        {
            return y9g( HFc() );
        }
        #endregion

        #region Static members
        /// <summary>
        /// True while either Control or Shift is held, as reported by DNa.wNu.QTbL for the host
        /// services.
        /// </summary>
        private static bool IsModifierKeyDown()
        {
            return DNa.wNu.QTbL( AppRuntime.AppHost.Services.yCtE(), Quaratia.Constants.AxKeys.Control )
                || DNa.wNu.QTbL( AppRuntime.AppHost.Services.yCtE(), Quaratia.Constants.AxKeys.Shift );
        }

        private static void OnScrollTimerElapsed( object sender, object args )
        {
            S2h = true;
        }

        /// <summary>
        /// Stopping O2t before clearing S2h and starting again means each scroll restarts the
        /// countdown instead of letting an earlier one finish.
        /// </summary>
        private static void RestartScrollTimer()
        {
            O2t.Stop();
            S2h = false;
            O2t.Start();
        }

        /// <summary>
        /// Undoes what gHw sets up: stops A2T and drops the static reference to the control.
        /// </summary>
        internal static void u9z()
        {
            A2T.Stop();
            J2v = null;
        }
        #endregion

        #region Misc
        /// <summary>
        /// Returns the height of the first count rows: a fixed 26 per row unless HFz is true, in
        /// which case UC2H is summed per item. For example, count 3 with fixed rows gives 78.
        /// </summary>
        protected int V9c( int count )
        {
            if( !HFz() )
                return count * 26;

            int total = 0;
            for( int index = 0; index < count; index++ )
                total += UC2H( F91( index ) );

            return total;
        }

        /// <summary>
        /// Makes the location relative to the node by subtracting node.Y and leaving X unchanged.
        /// For example, Y 130 over a node at 104 becomes 26.
        /// </summary>
        private global::Geometry.Vector2D e9N( nQS.jQM node, global::Geometry.Vector2D location )
        {
            return new global::Geometry.Vector2D( location.X, location.Y - node.Y );
        }

        /// <summary>
        /// Stores this control in the static J2v and the item's id in f20, then starts A2T; u9z
        /// reverses this.
        /// </summary>
        internal void gHw( tQX.ElementBase item )
        {
            J2v = this;
            f20 = item.GetId();
            A2T.Start();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// A press on empty space (index -1) passes null to NFg. Modifier state at press time is
        /// saved in wVL, which UCMD checks later to suppress the click.
        /// </summary>
        public override void lCMn( QvZ.Sv4 a )
        {
            Focus();

            global::Geometry.Vector2D location = a.Location;
            int index = p95( location.Y, false );
            zVo = false;

            if( index >= 0 )
            {
                // Only an effectively active control forwards the press to the row's element
                // through qHh.
                if( IsEffectivelyActive() )
                {
                    tQX.ElementBase item = F91( index );
                    qHh( item, a, false );
                }
            }
            else
            {
                NFg( null );
            }

            wVL = IsModifierKeyDown();
            base.lCMn( a );

            if( IsEffectivelyActive() )
                a.evkM( true );
        }

        /// <summary>
        /// DVZ remembers the hovered row. When the pointer moves to another row, the old node gets
        /// GCRd and the new one gets mCRh. The check against GH6 keeps a stale DVZ from indexing
        /// past a list that has shrunk.
        /// </summary>
        public override void QCMc( QvZ.Sv4 eventArgs )
        {
            int index = p95( eventArgs.Location.Y, false );
            if( DVZ != index && DVZ > -1 && DVZ < GH6() )
            {
                nQS.jQM? previous = A9K( DVZ );
                if( previous != null )
                    previous.GCRd();
            }

            DVZ = index;
            if( index != -1 )
            {
                nQS.jQM? node = A9K( index );
                if( node != null )
                {
                    global::Geometry.Vector2D location = e9N( node, eventArgs.Location );
                    node.mCRh( location );
                }
            }

            // A left-button move away from the press point while zVo is set clears zVo and records
            // YV8. Base handling then runs inside a Disposables.DisposableAction.Swap scope built
            // from THf, vs7Q() and false.
            if( G2e.a2K.Left( eventArgs.HvP5() ) && mouseDownLocation != eventArgs.Location && zVo )
            {
                using( Disposables.DisposableAction.Swap<bool>( new ugr.Callback<bool>( THf ), vs7Q(), false ) )
                {
                    zVo = false;
                    YV8 = eventArgs.Location;
                    base.QCMc( eventArgs );
                }
                return;
            }

            // When the pointer is closer than 8 units to YV8 (for example 5 away), base handling
            // runs in a similar scope built with RH5.
            if( exQj.dxQC.xmrq( eventArgs.Location, YV8 ) < 8d )
            {
                using( Disposables.DisposableAction.Swap<bool>( new ugr.Callback<bool>( RH5 ), vs7Q(), false ) )
                {
                    base.QCMc( eventArgs );
                }
                return;
            }

            base.QCMc( eventArgs );
        }

        /// <summary>
        /// Leaving the control clears the hover on the last node and resets DVZ to -1, so the next
        /// move starts fresh.
        /// </summary>
        public override void jCMY( EventArgs eventArgs )
        {
            if( DVZ != -1 && DVZ < GH6() )
            {
                nQS.jQM? node = A9K( DVZ );
                if( node != null )
                    node.GCRd();
            }

            DVZ = -1;
            base.jCMY( eventArgs );
        }

        /// <summary>
        /// Undoes the subscriptions made in BC23. Removal with a new delegate works because
        /// delegates with the same target and method compare equal.
        /// </summary>
        protected override void XC2O( EventArgs eventArgs )
        {
            if( Host != null )
            {
                if( cC24() )
                    Host.xs29( new EventHandler( OnHostUpdated ) );

                Host.Scrolled -= new EventHandler<YvD.Ave>( OnHostScrolled );
            }

            foreach( nQS.jQM node in cVd )
                node.Host = null;

            base.XC2O( eventArgs );
        }

        /// <summary>
        /// OnHostUpdated is wired only when cC24 is true; otherwise OnResize triggers the refresh.
        /// X96 then builds views for the new host.
        /// </summary>
        protected override void BC23( EventArgs eventArgs )
        {
            if( Host != null )
            {
                if( cC24() )
                    Host.Is2d( new EventHandler( OnHostUpdated ) );

                Host.Scrolled += new EventHandler<YvD.Ave>( OnHostScrolled );
            }

            foreach( nQS.jQM node in cVd )
                node.Host = Host;

            X96( false );
            base.BC23( eventArgs );
        }

        private void OnHostUpdated( object sender, EventArgs args )
        {
            X96( true );
        }

        /// <summary>
        /// X96 wraps its own work in this scope, so refresh calls made while it runs are deferred
        /// instead of re-entering.
        /// </summary>
        protected internal IDisposable G9n()
        {
            aVz = true;
            return new Disposables.DisposableAction( new Lg5.Ogg( K9U ), null );
        }

        /// <summary>
        /// Clears aVz and then replays a deferred refresh, but only if one is pending and neither
        /// c2J nor EFj blocks it.
        /// </summary>
        public void K9U()
        {
            aVz = false;

            if( !V2w )
                return;
            if( c2J )
                return;
            if( EFj() )
                return;

            V2w = false;
            X96( false );
        }

        /// <summary>
        /// A Kq8.Gqa node whose ytuE is true is left in place, still in cVd. Any other node is
        /// detached, removed from cVd and cC2p, and disposed.
        /// </summary>
        private void RemoveNodeView( nQS.jQM node )
        {
            Kq8.Gqa? cachedElement = node as Kq8.Gqa;
            if( cachedElement != null && cachedElement.ytuE() )
                return;

            node.aCRm();
            cVd.Remove( node );
            cC2p( node );
            node.Dispose();
        }

        public void X96( bool a = false )
        {
            if( Host == null || c2J )
                return;

            // During a batch only the argument is stored in V2w; K9U replays the refresh only when
            // it is true.
            if( aVz )
            {
                V2w = a;
                return;
            }

            // When EFj blocks the rebuild it is marked pending so that K9U can run it later.
            if( EFj() )
            {
                V2w = true;
                return;
            }

            using( G9n() )
            {
                using( Host.rCEY() )
                {
                    Jr9.brh<tQX.ElementBase> visibleItems = new Jr9.brh<tQX.ElementBase>();
                    // The control's origin mapped into the host has a negative Y once scrolled
                    // down, so -scrollY is the scrolled distance, clamped at zero.
                    global::Geometry.Vector2D scroll = PointToHost( global::Geometry.Vector2D.Zero, true );
                    double scrollY = scroll.Y;
                    int firstIndex = p95( Math.Max( 0d, -scrollY ), true );
                    int firstHeight = 26;

                    if( firstIndex > -1 )
                    {
                        double totalHeight = 0d;
                        for( int index = firstIndex; index < GH6(); index++ )
                        {
                            tQX.ElementBase item = F91( index );
                            visibleItems.Add( item );
                            int itemHeight = UC2H( item );
                            totalHeight += itemHeight;

                            if( index == firstIndex )
                                firstHeight = HFz() ? itemHeight : 26;

                            // Stops once the accumulated height passes the viewport height plus
                            // the first row's height, so a partly hidden first row still leaves
                            // the bottom covered. For example, with a host height of 300, scrollY
                            // -50 and 26-pixel rows, the limit is 326 and the loop stops after 13
                            // rows (338).
                            if( totalHeight > Host.rCGN().Height - Math.Max( 0d, scrollY ) + firstHeight )
                                break;
                        }
                    }

                    // Stale nodes are those whose element is no longer visible; the next pass
                    // collects visible items that have no node yet, matched by reference.
                    Jr9.brh<nQS.jQM> staleNodes = new Jr9.brh<nQS.jQM>();
                    foreach( nQS.jQM node in cVd )
                    {
                        if( !visibleItems.Contains( node.Aes() ) )
                            staleNodes.Add( node );
                    }

                    Jr9.brh<tQX.ElementBase> addedItems = new Jr9.brh<tQX.ElementBase>();
                    foreach( tQX.ElementBase item in visibleItems )
                    {
                        bool found = false;
                        foreach( nQS.jQM node in cVd )
                        {
                            if( ReferenceEquals( item, node.Aes() ) )
                            {
                                found = true;
                                break;
                            }
                        }

                        if( !found )
                            addedItems.Add( item );
                    }

                    foreach( nQS.jQM node in staleNodes )
                        RemoveNodeView( node );

                    foreach( tQX.ElementBase item in addedItems )
                    {
                        // Each new view starts with the control's current activity state before it
                        // joins cVd and the child controls.
                        nQS.jQM node = item.CreateView();
                        node.SetActive( IsEffectivelyActive() );
                        cVd.Add( node );
                        AddControl( node, true );
                    }

                    W9r();
                }

                Invalidate( false, false );
            }
        }

        /// <summary>
        /// Each node's top is V9c of the value m9P returns for its element, which is the summed
        /// height of that many leading rows. Width comes from iT43 over the node widths, and the
        /// nodes are then stretched to the control's final Width.
        /// </summary>
        protected void W9r()
        {
            System.Collections.Generic.List<nQS.jQM> nodes = Wgh.zgc.ITqD<nQS.jQM>( cVd );

            foreach( nQS.jQM node in nodes )
            {
                int top = V9c( m9P( node.Aes() ) );
                node.Y = top;
                node.PCRH();
            }

            double contentWidth;
            if( cVd.Count <= 0 )
            {
                contentWidth = 0d;
            }
            else
            {
                contentWidth = Wgh.zgc.iT43<nQS.jQM, double>( cVd, new YgM.igb<nQS.jQM, double>( node => node.Width ) );
            }

            GC2U( (int)contentWidth );
            UpdateSize();

            foreach( nQS.jQM node in nodes )
                node.Width = Width;

            Invalidate( false, false );
        }

        /// <summary>
        /// As the host's content, the control grows to at least the host size and reports its size
        /// through Ms2R. Otherwise it takes the content height, and its width follows the host when
        /// PFq wraps and VC2s when it does not.
        /// </summary>
        private void UpdateSize()
        {
            bool isHostContent = Host != null && ReferenceEquals( Wgh.zgc.RTqu<GnV.JnP>( Host.Hs2M() ), this );
            double contentHeight = zF9() + pHA();

            if( !isHostContent )
            {
                Height = contentHeight;
                if( G2e.a2K.Wrap( PFq() ) )
                    Width = Host.SCGZ().Width;
                else
                    Width = VC2s();
                return;
            }

            global::Quaratia.SizeD hostSize = Host.SCGZ();
            double width;
            if( hostSize.Width > VC2s() )
                width = Host.SCGZ().Width;
            else
                width = VC2s();
            Width = width;

            hostSize = Host.SCGZ();
            double height;
            if( hostSize.Height > contentHeight )
                height = Host.SCGZ().Height;
            else
                height = contentHeight;
            Height = height;

            Host.Ms2R( new global::Quaratia.SizeD( Width, Height ) );
        }

        /// <summary>
        /// Scrolling restarts the idle timer and refreshes with a set to true, so during a batch
        /// the refresh is remembered.
        /// </summary>
        private void OnHostScrolled( object sender, EventArgs args )
        {
            RestartScrollTimer();
            X96( true );
        }

        /// <summary>
        /// When cC24 is true, the refresh comes through OnHostUpdated instead of here.
        /// </summary>
        protected override void OnResize( Uvp.DvW a )
        {
            if( !cC24() )
                X96( false );

            base.OnResize( a );

            if( TV7 )
                gV9.Width = Width;
        }

        /// <summary>
        /// A left-button event on a row passes the node-relative location to ECRE and marks the
        /// event handled.
        /// </summary>
        public override void yC2m( QvZ.Sv4 eventArgs )
        {
            if( eventArgs.HvP5() == Quaratia.Platform.AxMouseButtons.Left )
            {
                using( Disposables.DisposableAction.Swap<bool>( new ugr.Callback<bool>( wHe ), vs7Q(), false ) )
                {
                    int index = p95( eventArgs.Location.Y, false );
                    if( index > -1 && index < GH6() )
                    {
                        nQS.jQM? node = A9K( index );
                        if( node != null )
                        {
                            node.ECRE( e9N( node, eventArgs.Location ) );
                            eventArgs.evkM( true );
                        }
                    }
                }
            }

            base.yC2m( eventArgs );
        }

        /// <summary>
        /// Fires pCRG only when the release row equals the press row and no modifier was held at
        /// either point. For example, pressing on row 2 and releasing on row 3 does nothing.
        /// </summary>
        protected override void UCMD( C20.a2t a )
        {
            if( wVL || IsModifierKeyDown() )
                return;

            global::Geometry.Vector2D location = a.yvgG();
            int index = p95( location.Y, false );
            int pressedIndex = p95( mouseDownLocation.Y, false );

            if( index != pressedIndex || index < 0 || index >= GH6() )
                return;

            nQS.jQM? node = A9K( index );
            if( node == null )
                return;

            node.pCRG( e9N( node, location ) );
        }
        #endregion
    }
}
