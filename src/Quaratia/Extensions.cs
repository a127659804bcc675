/*
 * These extension methods write interaction actions and expression trees to an output object cast
 * to ufv.Qfh, and the order of writer calls sets the order of the output. Most action writers
 * share one shape: write a heading string, open a scope with s2i9, then resolve each diagram
 * object path with GetActualPath. A path whose vgct(null) is null is skipped, and each other path
 * gets an h2ix scope holding "<Element />", its sgIc() result and fields specific to that action.
 * WriteExpression dispatches on the runtime type of an expression. The array, binary and block
 * writers hand h2is a lambda that calls WriteExpression again on each child, with the same writer
 * and context.
 */
using System;

namespace Quaratia
{
	public static partial class Extensions
	{
		/// <summary>
		/// Writes the removeAll flag for each resolved path, and the label only when removeAll is
		/// false; with removeAll true, GetLabel is still called but its result is dropped.
		/// </summary>
		private static void WriteRemoveSortFromRepeater( this object action, object output, object context )
		{
			var writer = (ufv.Qfh)output;
			writer.OF6y( "Remove Sort from Repeater", false );
			// The scope from s2i9 is disposed only after the loop, so every element written below
			// sits inside it.
			using( writer.s2i9() )
			{
				foreach( var path in ( (Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action ).DiagramObjectPaths )
				{
					var actualPath = ( (Quaratia.DocumentModel.Interaction.IxAction)action ).GetActualPath( path );
					// Paths that resolve to null are passed over silently, so the output can hold
					// fewer elements than DiagramObjectPaths.
					if( actualPath.vgct( null ) == null )
					{
					}
					else
					{
						using( writer.h2ix() )
						{
							var removeAll = ( (Quaratia.DocumentModel.Interaction.IxRemoveSortFromRepeaterAction)action ).GetRemoveAll( path );
							var label = ( (Quaratia.DocumentModel.Interaction.IxRemoveSortFromRepeaterAction)action ).GetLabel( path );

							writer.OF6y( "<Element />", false );
							// The value written comes from the resolved path, not from the path as
							// stored on the action.
							writer.w2ih( actualPath.sgIc() );
							writer.w2iP( "removeAll", removeAll, false );
							if( !removeAll )
							{
								writer.f2iK( "label", label, false, false );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the set-page type as the string from SetPageTypeFunctions.GetString, followed by
		/// a page value only for SetPage.
		/// </summary>
		private static void WriteSetRepeaterToPage( this object action, object output, object context )
		{
			var writer = (ufv.Qfh)output;
			writer.OF6y( "Set Repeater/List to Page", false );
			using( writer.s2i9() )
			{
				foreach( var path in ( (Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action ).DiagramObjectPaths )
				{
					var actualPath = ( (Quaratia.DocumentModel.Interaction.IxAction)action ).GetActualPath( path );
					if( actualPath.vgct( null ) == null )
					{
					}
					else
					{
						using( writer.h2ix() )
						{
							var setType = ( (Quaratia.DocumentModel.Interaction.IxSetRepeaterToPageAction)action ).GetSetPageType( path );
							var setTypeStr = Quaratia.DocumentModel.Interaction.SetPageTypeFunctions.GetString( setType );
							var pageValue = ( (Quaratia.DocumentModel.Interaction.IxSetRepeaterToPageAction)action ).GetPageValue( path );
							writer.OF6y( "<Element />", false );
							writer.w2ih( actualPath.sgIc() );
							writer.f2iK( "type", setTypeStr, false, false );
							// For any other SetPageType, pageValue is read but not written, so
							// only the type string appears.
							if( setType == Quaratia.DocumentModel.Interaction.SetPageType.SetPage )
							{
								writer.OF6y( "<Path.page>", false );
								// P2bq, the routine WriteExpression also uses for StringLiteral,
								// writes the page value right after the "<Path.page>" marker.
								P2bq( pageValue, writer, context );
							}
						}
					}
				}
			}
		}

		private static void WriteSetItemsPerRepeaterPage( this object action, object output, object context )
		{
			var writer = (ufv.Qfh)output;
			writer.OF6y( "Set Items per Repeater/List Page", false );
			using( writer.s2i9() )
			{
				foreach( var path in ( (Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action ).DiagramObjectPaths )
				{
					var actualPath = ( (Quaratia.DocumentModel.Interaction.IxAction)action ).GetActualPath( path );
					if( actualPath.vgct( null ) == null )
					{
					}
					else
					{
						using( writer.h2ix() )
						{
							var noLimit = ( (Quaratia.DocumentModel.Interaction.IxSetItemsPerRepeaterPageAction)action ).GetNoLimit( path );
							var itemsPerPage = ( (Quaratia.DocumentModel.Interaction.IxSetItemsPerRepeaterPageAction)action ).GetItemsPerPage( path );
							writer.OF6y( "<Element />", false );
							writer.w2ih( actualPath.sgIc() );
							writer.w2iP( "noLimit", noLimit, false );
							// When noLimit is true only the flag is written; itemsPerPage is read
							// but left out of the output.
							if( noLimit )
							{
							}
							else
							{
								writer.OF6y( "<Path.itemsPerPage>", false );
								P2bq( itemsPerPage, writer, context );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes nothing at all, not even a heading.
		/// </summary>
		private static void WriteEmpty( this object action, object output, object context )
		{
		}

		/// <summary>
		/// Writes a single "Wait" entry with the wait time through o2if, with no scope and no
		/// per-path elements.
		/// </summary>
		private static void WriteWait( this object action, object output, object context )
		{
			( (ufv.Qfh)output ).o2if( "Wait", ( (Quaratia.DocumentModel.Interaction.IxWaitAction)action ).WaitTime, false );
		}

		/// <summary>
		/// Writes the description after passing it through ftc.utL.qgHJ with true, then "Action".
		/// It then passes h2is a delegate bound to state.hxx; the writer is stored on state first
		/// so that the delegate can reach it.
		/// </summary>
		private static void WriteAction( this object action, object output, object context )
		{
			var state = new aiq();
			state.writer = (ufv.Qfh)output;
			state.writer.f2iK( "desc", ftc.utL.qgHJ( ( (Quaratia.DocumentModel.Interaction.IxAction)action ).Description, true ), false, false );
			state.writer.OF6y( "Action", false );
			state.writer.h2is( new gHU.FHJ( state.hxx ) );
		}

		/// <summary>
		/// UpdateFlags runs before PathsInfoMap is read, so the loop sees flags that are up to
		/// date.
		/// </summary>
		private static void WriteFireEvents( this object action, object output, object context )
		{
			( (Quaratia.DocumentModel.Interaction.IxFireEventsAction)action ).UpdateFlags();

			var writer = (ufv.Qfh)output;
			writer.OF6y( "Raise/Fire Events", false );
			using( writer.s2i9() )
			{
				foreach( var kv in ( (Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.FireEventsActionInfo>)action ).PathsInfoMap )
				{
					var info = kv.Value;
					var actualPath = ( (Quaratia.DocumentModel.Interaction.IxAction)action ).GetActualPath( kv.Key );

					bool isPage = info.IsPage( actualPath );
					// A page entry is written even when vgct(null) is null; any other entry needs
					// a non-null result, as in the writers above.
					if( isPage || !( actualPath.vgct( null ) == null ) )
					{
						using( writer.h2ix() )
						{
							writer.OF6y( "<Element />", false );
							// For a page an empty Guid array stands where sgIc() would go, e.g. a
							// page entry writes zero ids.
							writer.w2ih( isPage ? new System.Guid[ 0 ] : actualPath.sgIc() );

							// Raised and fired events are checked on their own, so an element may
							// carry either list, both or neither.
							if( info.SupportsRaisedEvents( actualPath ) )
							{
								writer.OF6y( "<RaisedElementEvents />", false );
								writer.w2ih( info.RaisedEvents );
							}
							if( info.SupportsFiredEvents( actualPath ) )
							{
								writer.OF6y( "<FiredElementEvents />", false );
								// Each fired event type is turned into its identifier text with
								// EnumToIdentifier before the list is written.
								writer.m2iU( FHt.jHD.Select<Quaratia.Constants.IxEventType, string>( info.FiredEvents, e => e.EnumToIdentifier() ) );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Passes the enum member's name from ToString to r2bu; a value with no named member gives
		/// its numeric text instead.
		/// </summary>
		public static string EnumToIdentifier( this Enum e ) => r2bu( e.ToString() );
		
		/// <summary>
		/// Returns the source-style text "LogicalComparison.X" for each of the eight comparisons;
		/// any other value throws ArgumentOutOfRangeException.
		/// </summary>
		public static string ToConstructor( this Quaratia.Platform.LogicalComparison c )
		{
			switch( c )
			{
				case Quaratia.Platform.LogicalComparison.Equal:               return "LogicalComparison.Equal";
				case Quaratia.Platform.LogicalComparison.NotEqual:            return "LogicalComparison.NotEqual";
				case Quaratia.Platform.LogicalComparison.Contains:            return "LogicalComparison.Contains";
				case Quaratia.Platform.LogicalComparison.DoesNotContain:      return "LogicalComparison.DoesNotContain";
				case Quaratia.Platform.LogicalComparison.BeginsWith:          return "LogicalComparison.BeginsWith";
				case Quaratia.Platform.LogicalComparison.DoesNotBeginWith:    return "LogicalComparison.DoesNotBeginWith";
				case Quaratia.Platform.LogicalComparison.EndsWith:            return "LogicalComparison.EndsWith";
				case Quaratia.Platform.LogicalComparison.DoesNotEndWith:      return "LogicalComparison.DoesNotEndWith";
				default: throw new ArgumentOutOfRangeException( nameof( c ) );
			}
		}

		/// <summary>
		/// A null expression writes jF6f and stops. A type not matched below throws
		/// ArgumentException, naming its TypeName.
		/// </summary>
		public static void WriteExpression( this object expression, object output, object context )
		{
			if( (MryA.pryg)expression == null )
			{
				( (ufv.Qfh)output ).jF6f();
				return;
			}

			switch( expression )
			{
				case Quaratia.DocumentModel.Expressions.FCall c:                       v2bG( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.OptionLiteral c:               F2bc( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.KeyPressLiteral c:             Q2bY( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.StringLiteral c:               P2bq( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.AdaptiveViewLiteral c:         Y2bn( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.GlobalVariableLiteral c:       M2bO( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral c:  K2b7( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.BooleanLiteral c:              A2Bz( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.Block c:                       WriteBlock( c, output, context ); return;
				case Quaratia.DocumentModel.Expressions.RichTextLiteral c:             i2b2( c, output, context ); return;
				// break and return act the same here, since nothing follows the switch.
				case Quaratia.DocumentModel.Expressions.BinaryExpr c:                  WriteBinary( c, output, context ); break;
				case Quaratia.DocumentModel.Expressions.ArrayExpr c:                   WriteArray( c, output, context ); break;
				case Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral c:    X2bj( c, output, context ); break;
				case Quaratia.DocumentModel.Expressions.NullLiteral c:                 r2br( c, output, context ); break;
				default: throw new ArgumentException( "Unsupported expression type: " + ( (MryA.pryg)expression ).TypeName );
			}
		}

		/// <summary>
		/// Writes the operands in index order from 0 to NumOperands - 1 inside one h2is group; zero
		/// operands give an empty group.
		/// </summary>
		public static void WriteArray( this object expression, object output, object context )
		{
			var writer = (ufv.Qfh)output;
			var expr = (Quaratia.DocumentModel.Expressions.ArrayExpr)expression;
			// The context is cast once, outside the lambda, so a context of the wrong type throws
			// InvalidCastException here and not later inside h2is.
			var hrc = (NtI.rt9)context;
			writer.h2is( new gHU.FHJ( () =>
			{
				for( int i = 0; i < expr.NumOperands; ++i )
				{
					expr.GetOperand( i ).WriteExpression( writer, hrc );
				}
			} ) );
		}

		public static void WriteBinary( this object expression, object output, object context )
		{
			var writer = (ufv.Qfh)output;
			var expr = (Quaratia.DocumentModel.Expressions.BinaryExpr)expression;
			var hrc = (NtI.rt9)context;
			writer.h2is( new gHU.FHJ( () =>
			{ 
				// Left is written before Right, so the order of operands is kept in the output.
				expr.Left.WriteExpression( writer, hrc ); 
				expr.Right.WriteExpression( writer, hrc );
			} ) );
		}

		public static void WriteBlock( this object expression, object output, object context )
		{
			var writer = (ufv.Qfh)output;
			var block = (Quaratia.DocumentModel.Expressions.Block)expression;
			var hrc = (NtI.rt9)context;
			// A block adds one h2is group around its single inner expression, which is written
			// through the same dispatch.
			writer.h2is( new gHU.FHJ( () => block.Expression.WriteExpression( writer, hrc ) ) );
		}
	}
}
