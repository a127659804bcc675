/*
 * Tree node bound to a Repeater, which it gets by casting the result of xFIJ, that follows the
 * object collection of the repeater's base diagram. Each property in the chain Repeater, Diagram
 * and DiagramObjects yields null when the step before it is missing. UFIB moves the change
 * handlers across an item change. Every handler only calls dFdO on GetTree. The rendered text
 * always takes the selection colour.
 */
using System;
using System ;
using System . Collections . Generic ;
using System . ComponentModel ;
using System . Diagnostics . CodeAnalysis ;
using System . Linq ;
using System . Text ;
using System . Threading . Tasks ;
using u7n ;
using FRF ;
namespace iST
{
    public  class TSv : qSS . LSn
    {
        private static TSv instance;
        private Quaratia . DocumentModel . Objects . Repeater Repeater
        {
            get
            {
                // The as cast yields null when xFIJ returns anything other than a Repeater, and
                // that null makes Diagram and aFm3 take their fallback branches.
                return ( xFIJ ( ) as Quaratia . DocumentModel . Objects . Repeater ) ;
            }
        }
        public XIe . CIr Diagram
        {
            get
            {
                Quaratia . DocumentModel . Objects . Repeater repeater = Repeater ;
                if ( repeater == null )
                {
                    return null ;
                }
                return repeater . BaseDiagram;
            }
        }
        public override void UFIB ( FRF . sR1 item )
        {
            // Repeater is read again from xFIJ on every access, so the first group of calls works
            // on the collection reached before base.UFIB runs and the second on whatever
            // collection is reached after it.
            if ( MryA . pryg . op_Inequality ( Repeater , null ) )
            {
                DiagramObjects . Lgnw ( new System.EventHandler < KJL . UJD < FRF . sR1 > > ( OnDiagramObjectChanged ) );
                DiagramObjects . DgnH ( new System.EventHandler < KJL . UJD < FRF . sR1 > > ( OnDiagramObjectChanged ) );
                DiagramObjects . Ggnp ( new System.EventHandler < u7n . R7b < FRF . sR1 > > ( OnDiagramObjectsChanged ) );
            }
            base . UFIB ( item ) ;
            if ( MryA . pryg . op_Inequality ( Repeater , null ) )
            {
                DiagramObjects . wgnW ( new System.EventHandler < KJL . UJD < FRF . sR1 > > ( OnDiagramObjectChanged ) );
                DiagramObjects . Qgna ( new System.EventHandler < KJL . UJD < FRF . sR1 > > ( OnDiagramObjectChanged ) );
                DiagramObjects . sgnD ( new System.EventHandler < u7n . R7b < FRF . sR1 > > ( OnDiagramObjectsChanged ) );
            }
        }
        private q9n . i9x DiagramObjects
        {
            get
            {
                XIe . CIr diagram = Diagram ;
                if ( diagram == null )
                {
                    return null ;
                }
                return diagram . DiagramObjects;
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override System . Guid aFm3 ( )
        {
            Quaratia . DocumentModel . Objects . Repeater repeater = Repeater ;
            if ( repeater == null )
            {
                // Without a repeater the id is Guid.Empty; otherwise it comes from the repeater's
                // vngU.
                return System . Guid . Empty ;
            }
            return repeater . vngU ( );
        }
        /// <summary>
        /// Any change to the object collection triggers a full refresh through the owner returned
        /// by GetTree.
        /// </summary>
        private void OnDiagramObjectsChanged ( object sender , u7n . R7b < FRF . sR1 > e )
        {
            GetTree() . dFdO ( );
        }
        private void OnDiagramObjectChanged ( object sender , KJL . UJD < FRF . sR1 > e )
        {
            // Single-object events take the same path as collection events and call dFdO.
            GetTree() . dFdO ( );
        }
        public override t5S . a5n RenderString
        {
            get
            {
                t5S.a5n renderString;
                // The base value is taken first and returned with its Color replaced by
                // SelectionColor, whatever colour the base supplied.
                renderString = base . RenderString ;
                renderString . Color = hOX . TOf . Uqam ( ) . SelectionColor ;
                // Only when cH3 returns true is the font weight replaced by the value from dqaT;
                // otherwise the base weight is kept.
                if ( cH3 ( ) )
                {
                    renderString . FontWeight = B7o . O78 . cq50 ( ) . dqaT ( ) ;
                }
                return renderString ;
            }
        }
        internal static bool HasNoInstance ( )
        {
            return instance == null;
        }
        internal static TSv GetInstance ( )
        {
            return instance;
        }
    }
}
