/*
 * Binds an editable value source to the current set-function action, so that edits made in the
 * source become the action's call expression. Loading the action (on the host event or when
 * editors are refreshed) pushes the action's expression into the source. Choosing a variable picks
 * a read operation and writes the resulting expression back to the set function. The updating flag
 * keeps these loads from echoing back through the change handler. A host tracker follows the
 * mapped list object, and the source is refreshed whenever that list's options change.
 */
#pragma warning disable MA0040,MA0051,MA0101

using System;
using System.Collections.Generic;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;

namespace DN53
{
	public class VN5Y : GN7z.hN7p
	{
		private readonly qsM.MsA client;
		private readonly SIDp.xID2 site;
		private readonly LgAZ.TgAX valueSource;
		private readonly ggAc.pgAN hostTracker;
		private bool updating;

		private readonly Dictionary<iygO.AygU , Expr> onChangeVarValueExprs = new Dictionary<iygO.AygU , Expr>();

		public qsM.MsA Client => client;

		public override void Dispose()
		{
			// Detaches the change handler first, so clearing and disposing below cannot write back
			// into the action.
			valueSource.mgMJ( OnValueSourceChanged );

			onChangeVarValueExprs.Clear();
			base.Dispose();

			if( hostTracker != null )
			{
				// Unhooks from the list the tracker still reports before the tracker is disposed.
				if( hostTracker.BgAF() is ListObject list ) list.OptionsChanged -= OnListOptionsChanged;
				hostTracker.Dispose();
			}
		}

		private void OnValueSourceChanged( object sender , EventArgs e )
		{
			var action = ( MgHX.ygHW )fNDg().Sus();
			if( action == null ) return;

			action.Expr = ( FCall )valueSource.fgMK();
			// Runs only for edits made by the user, because loads set the updating flag while they
			// fill the source.
			if( site != null && !updating ) VN5f().t1I6( cNDO() , action.Expr );
		}

		private void OnListOptionsChanged( object sender , EventArgs e )
		{
			valueSource.KgMA( sender as ListObject );
		}

		protected override void NLXy( EventArgs e )
		{
			// The tracker must point at Host before LoadAction, which reads the tracker's list and
			// updates it.
			hostTracker.zgA3( Host );
			LoadAction( fNDg().Sus() );
			base.NLXy( e );
		}

		public static fD0.rDe LN5w( object target , object state , object command )
		{
			var source = ( NNRb.uNRj )command;
			var action = new MgHX.ygHW( ( YAA2.NAAJ )target , source );
			action.Action = source.VNRY();
			return action;
		}

		public IxActionSetFunction VN5f()
		{
			return ( IxActionSetFunction )JNDL;
		}

		private void ResetValueSource()
		{
			valueSource.kgA5( ReadValueOperation.ValueOfVariable , null );
			valueSource.nO94( false );
		}

		private void LoadAction( fD0.rDe item )
		{
			if( Host == null ) return;

			var action = item as MgHX.ygHW;
			if( action == null )
			{
				ResetValueSource();
				return;
			}

			UpdateListSubscription();
			hostTracker.dgAs( VN5f().IxMap.GyV4() );

			var variable = action.OcJ9();
			// If vygB is true the expression is null; otherwise the action's own expression wins,
			// and ResolveExpression is used only when that is null.
			FCall expr = variable.vygB() ? null : action.Expr ?? ResolveExpression( variable );

			updating = true;
			valueSource.xgMl( expr );
			updating = false;
			// A loaded action enables the source, while ResetValueSource disables it.
			valueSource.nO94( true );
		}

		protected override void wLaF( iygO.AygU variable , bool notify )
		{
			if( variable == null ) return;

			updating = true;
			UpdateListSubscription();
			hostTracker.dgAs( VN5f().IxMap.GyV4() );
			ApplyReadOperation( variable );
			updating = false;
			// Pushes the new expression only after the flag is cleared, exactly once per variable
			// change.
			VN5f().t1I6( cNDO() , ( FCall )valueSource.fgMK() );
		}

		private void UpdateListSubscription()
		{
			var previous = hostTracker.BgAF() as ListObject;
			var current = VN5f().IxMap.GyV4() as ListObject;
			// When the list is unchanged, including both being null, the handler is not added
			// twice.
			if( previous == current ) return;

			if( previous != null ) previous.OptionsChanged -= OnListOptionsChanged;
			if( current != null ) current.OptionsChanged += OnListOptionsChanged;
		}

		protected override void UpdateEditors()
		{
			LoadAction( fNDg().Sus() );
			base.UpdateEditors();
		}

		private void ApplyReadOperation( iygO.AygU variable )
		{
			// Variables for which QygS is true read the focused widget's text; all others take an
			// operation derived from the set function.
			var operation = variable.QygS()
				? ReadValueOperation.FocusedWidgetText
				: LgAZ.TgAX.vgML( VN5f().SetFunction );
			valueSource.kgA5( operation , variable );
		}

		private FCall ResolveExpression( iygO.AygU variable )
		{
			// If the variable itself has no expression, the lookup retries with the variable
			// mapped through NgMw.
			var expr = VN5f().X1yN( variable ) ?? VN5f().X1yN( LgAZ.TgAX.NgMw( variable ) );
			return ( FCall )expr;
		}
	}
}
#pragma warning restore MA0040,MA0051,MA0101
