/*
 * Builds the editor panel for a set-image action, with one shape for each of five style states,
 * starting with Normal. The first state's shape goes straight into the panel; the remaining
 * states' shapes go into a nested container, which is then added to the panel. Every shape is
 * created, registered and bound to the current action in the same way. Each shape is also stored
 * by its state in styleShapes.
 */
using System.Collections.Generic;

using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.ObjectPersistanceContext;

namespace vN5u
{
	internal class jN5S : qgcH.dgcs< og3Y.IxSetImageAction>
	{
		static readonly IEnumerable< IxStyleState> Stes = new[]
		{
			IxStyleState.Normal ,
			IxStyleState.MouseOver ,
			IxStyleState.MouseDown ,
			IxStyleState.Selected ,
			IxStyleState.Disabled ,
		};

		// Shapes created per style state.
		readonly Dictionary< IxStyleState , CN57.wN5k> styleShapes;

		public jN5S( SIDp.xID2 site , IxAction action , qsM.MsA client ) : base( site , action , client )
		{
			styleShapes = new Dictionary< IxStyleState , CN57.wN5k>();
			QNDV( AIVB.sIVi.UIVh( lLQ0.ELQe.ULf1( 185094 ) ) );
		}

		CN57.wN5k CreateShape( qsM.MsA client , IxStyleState state )
		{
			// BLK1 is the factory overridden below, so every shape here is a new wN5k.
			var shape = ( CN57.wN5k )BLK1( client );
			cgcT( shape );
			shape.State = state;
			shape.Rgc0( ( og3Y.IxSetImageAction )fNDg().Sus() );
			// A second shape for the same state replaces the earlier entry.
			styleShapes[ state ] = shape;
			return shape;
		}

		protected override kgcm.lgct< og3Y.IxSetImageAction> BLK1( qsM.MsA client )
			=> new CN57.wN5k( client );

		protected override XOFN.YOFg wLKU( qsM.MsA client )
		{
			var panel = new hOM0.wOMe( true , 14d , true , ( IEnumerable< XOFN.YOFg> )null );
			// Stes lists Normal first, so Normal gets the shape placed directly in the panel.
			panel.vOFS( CreateShape( client , eVaz.mVap.First( Stes ) ) , true );
			pNav( FNaU.aNa1.rNaG() );

			// Shapes for the remaining states.
			SNaf().Utw().jOFZ( eVaz.mVap.lVD1( eVaz.mVap.Select( eVaz.mVap.qVCM( Stes , 1 ) ,
				new LVaf.gVah< IxStyleState , CN57.wN5k>( state => CreateShape( client , state ) ) ) ) );
			panel.vOFS( SNaf() , true );
			return panel;
		}
	}
}
