/*
 * Connects editor commands to their click handlers and implements some of those handlers. mga is
 * the setup routine: it first calls mg2, then gives each command from Client.DCA6() and each
 * static toggle on uxCs.jxTz a handler through uW9Q. It also builds a batch of named commands from
 * three index-aligned arrays and registers them through JCQv(), along with a one-item list
 * command. The private SpecialName accessors each return one command from Client.DCA6() for use in
 * mga. The handlers near the end either act on Editor directly or pass a string from
 * wxDc.FxDB.bJku to BgC.
 */
using System;
using System.Collections.Generic;

namespace iHx
{
    public partial class QHs : global::MelsaVan.Models.Grid.GridTrackSizeList, AXa.EXu, Ipz.apm, gXH.XXd, DxT6.rxTZ, uXQ.IMasterCacheEntry
    {
		/// <summary>
		/// Uses the standard event signature, and neither argument is read. It takes a Guid from
		/// the object returned by Client.cCAx() and hands it, wrapped by Wgh.zgc.WTqS&lt;Guid&gt;,
		/// to le7.feQ.yyIU together with Client; yyIU runs only when cCAx() returns non-null.
		/// </summary>
		private void Bgx( object a, System.EventArgs b )
		{
			System.Guid id = Client.cCAx( ).WCEd( );
			if( Client.cCAx( ) != null )
			{
				le7.feQ.yyIU( Client, Wgh.zgc.WTqS<System.Guid>( id ) );
			}
		}

		/// <summary>
		/// Each accessor in this group calls Client.DCA6() again on every use and keeps no cached
		/// copy, so it returns whatever command object DCA6() gives at that moment.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB F3K( )
		{
			return Client.DCA6( ).ZoomList;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB m3G( )
		{
			return Client.DCA6( ).PointerIntersectMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB c3I( )
		{
			return Client.DCA6( ).PointerContainsMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB E3Z( )
		{
			return Client.DCA6( ).ConnectorMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB X3b( )
		{
			return Client.DCA6( ).VectorMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB H37( )
		{
			return Client.DCA6( ).VectorEditMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB P38( )
		{
			return Client.DCA6( ).RectangleMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB T39( )
		{
			return Client.DCA6( ).OvalMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB S3F( )
		{
			return Client.DCA6( ).LineMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB j32( )
		{
			// Unlike its neighbours, this accessor reaches its command through the method BWfM()
			// rather than a property; mga attaches SgF to the result.
			return Client.DCA6( ).BWfM( );
		}

		[System.Runtime.CompilerServices.SpecialName]
		private jxTc.fxTB K35( )
		{
			return Client.DCA6( ).InsertImage;
		}

		/// <summary>
		/// Runs the whole wiring in one pass. The locals declared here are filled in later blocks:
		/// names, handlers and commands by the batch block, and listItems and listCommand by the
		/// final list block. Nothing in this method checks whether a handler is already attached,
		/// so each run passes every handler to uW9Q again.
		/// </summary>
		private void mga( )
		{
			string[] names;
			System.EventHandler[] handlers;
			MelsaVan.Commands.Command[] commands;
			jxTc.fxTB listCommand;
			int index;
			ValueListControls.ValueListControl listItems;
			{
				// Runs before any handler below is attached.
				mg2( );
			}
			{
				// Each block from here passes one EventHandler to the Info object of a single
				// command through uW9Q; the pairing of command and handler is fixed only by these
				// lines.
				Client.DCA6( ).LimboObjects.Info.uW9Q( new System.EventHandler( Limbo_OnClicked ) );
			}
			{
				Client.DCA6( ).Hidden.Info.uW9Q( new System.EventHandler( EditState_OnClicked ) );
			}
			{
				Client.DCA6( ).LockObjects.Info.uW9Q( new System.EventHandler( OPc ) );
			}
			{
				Client.DCA6( ).UnlockObjects.Info.uW9Q( new System.EventHandler( bPN ) );
			}
			{
				Client.DCA6( ).ResetZoom.Info.uW9Q( new System.EventHandler( A3t ) );
			}
			{
				Client.DCA6( ).CenterCanvas.Info.uW9Q( new System.EventHandler( o3w ) );
			}
			{
				Client.DCA6( ).ZoomToSelection.Info.uW9Q( new System.EventHandler( Gkz ) );
			}
			{
				Client.DCA6( ).CenterSelection.Info.uW9Q( new System.EventHandler( skL ) );
			}
			{
				Client.DCA6( ).MoveToOrigin.Info.uW9Q( new System.EventHandler( Ekj ) );
			}
			{
				// These commands are reached through the SpecialName accessors above rather than
				// by calling Client.DCA6() inline; the object returned is the same either way.
				F3K( ).Info.uW9Q( new System.EventHandler( ykA ) );
			}
			{
				m3G( ).Info.uW9Q( new System.EventHandler( mgb ) );
			}
			{
				c3I( ).Info.uW9Q( new System.EventHandler( dgD ) );
			}
			{
				E3Z( ).Info.uW9Q( new System.EventHandler( eg7 ) );
			}
			{
				X3b( ).Info.uW9Q( new System.EventHandler( Igo ) );
			}
			{
				H37( ).Info.uW9Q( new System.EventHandler( mg8 ) );
			}
			{
				P38( ).Info.uW9Q( new System.EventHandler( Cgd ) );
			}
			{
				T39( ).Info.uW9Q( new System.EventHandler( yg9 ) );
			}
			{
				S3F( ).Info.uW9Q( new System.EventHandler( IgH ) );
			}
			{
				j32( ).Info.uW9Q( new System.EventHandler( SgF ) );
			}
			{
				// dWf0() is the shape command whose Info.Value is read back by Vgg when it fires.
				Client.DCA6( ).dWf0( ).Info.uW9Q( new System.EventHandler( Vgg ) );
			}
			{
				K35( ).Info.uW9Q( new System.EventHandler( mgi ) );
			}
			{
				Client.DCA6( ).TextFieldMode.Info.uW9Q( new System.EventHandler( YgP ) );
			}
			{
				Client.DCA6( ).TextAreaMode.Info.uW9Q( new System.EventHandler( HgZ ) );
			}
			{
				Client.DCA6( ).CheckboxMode.Info.uW9Q( new System.EventHandler( ygl ) );
			}
			{
				Client.DCA6( ).RadioButtonMode.Info.uW9Q( new System.EventHandler( ygI ) );
			}
			{
				Client.DCA6( ).DroplistMode.Info.uW9Q( new System.EventHandler( RgE ) );
			}
			{
				Client.DCA6( ).ListBoxMode.Info.uW9Q( new System.EventHandler( ugG ) );
			}
			{
				Client.DCA6( ).DynamicPanelMode.Info.uW9Q( new System.EventHandler( ogQ ) );
			}
			{
				Client.DCA6( ).RepeaterMode.Info.uW9Q( new System.EventHandler( hgK ) );
			}
			{
				Client.DCA6( ).InlineFrameMode.Info.uW9Q( new System.EventHandler( Jg1 ) );
			}
			{
				Client.DCA6( ).ImageMapMode.Info.uW9Q( new System.EventHandler( Ig3 ) );
			}
			{
				Client.DCA6( ).ScreenshotMode.Info.uW9Q( new System.EventHandler( jgk ) );
			}
			{
				Client.DCA6( ).WidgetStyleDialog.Info.uW9Q( new System.EventHandler( cPh ) );
			}
			{
				Client.DCA6( ).PageStyleDialog.Info.uW9Q( new System.EventHandler( PPM ) );
			}
			{
				Client.DCA6( ).CustomFieldsDialog.Info.uW9Q( new System.EventHandler( VPy ) );
			}
			{
				Client.DCA6( ).QWfN( ).Info.uW9Q( new System.EventHandler( EPT ) );
			}
			{
				Client.DCA6( ).GlobalVariablesDialog.Info.uW9Q( new System.EventHandler( XP0 ) );
			}
			{
				Client.DCA6( ).RaisedEventsDialog.Info.uW9Q( new System.EventHandler( WPv ) );
			}
			{
				Client.DCA6( ).WebLayout.Info.uW9Q( new System.EventHandler( Xkd ) );
			}
			{
				Client.DCA6( ).PrintLayout.Info.uW9Q( new System.EventHandler( wk9 ) );
			}
			{
				// The mask and show toggles come from the static uxCs.jxTz, not from
				// Client.DCA6(), so their handlers are attached without going through the client
				// instance.
				uxCs.jxTz.MaskHiddenObjects.Info.uW9Q( new System.EventHandler( Rk2 ) );
			}
			{
				uxCs.jxTz.MaskMasters.Info.uW9Q( new System.EventHandler( Vkf ) );
			}
			{
				uxCs.jxTz.MaskDynamicPanels.Info.uW9Q( new System.EventHandler( mk5 ) );
			}
			{
				uxCs.jxTz.MaskRepeaters.Info.uW9Q( new System.EventHandler( fke ) );
			}
			{
				uxCs.jxTz.MaskHyperlinks.Info.uW9Q( new System.EventHandler( Dkc ) );
			}
			{
				uxCs.jxTz.MaskImageMaps.Info.uW9Q( new System.EventHandler( FkN ) );
			}
			{
				uxCs.jxTz.ShowFootnotes.Info.uW9Q( new System.EventHandler( xkH ) );
			}
			{
				uxCs.jxTz.ShowHalo.Info.uW9Q( new System.EventHandler( wkF ) );
			}
			{
				uxCs.jxTz.ShowLocSizeTooltip.Info.uW9Q( new System.EventHandler( tkV ) );
			}
			{
				uxCs.jxTz.ShowBackgroundStyles.Info.uW9Q( new System.EventHandler( GkS ) );
			}
			{
				uxCs.jxTz.ShowRulers.Info.uW9Q( new System.EventHandler( UPB ) );
			}
			{
				uxCs.jxTz.ShowGrid.Info.uW9Q( new System.EventHandler( hPJ ) );
			}
			{
				uxCs.jxTz.SnapToGrid.Info.uW9Q( new System.EventHandler( CPu ) );
			}
			{
				// Settings and guide actions such as GridSettings, CreateGuides and
				// DeleteAllGuides come from Client.DCA6(), while the toggles around them come from
				// uxCs.jxTz.
				Client.DCA6( ).GridSettings.Info.uW9Q( new System.EventHandler( TPq ) );
			}
			{
				uxCs.jxTz.ShowGlobalGuides.Info.uW9Q( new System.EventHandler( bP4 ) );
			}
			{
				uxCs.jxTz.ShowPageGuides.Info.uW9Q( new System.EventHandler( XPO ) );
			}
			{
				uxCs.jxTz.ShowAdaptiveGuides.Info.uW9Q( new System.EventHandler( vPR ) );
			}
			{
				uxCs.jxTz.ShowPrintGuides.Info.uW9Q( new System.EventHandler( QPx ) );
			}
			{
				uxCs.jxTz.LockGuides.Info.uW9Q( new System.EventHandler( APa ) );
			}
			{
				uxCs.jxTz.SnapToGuides.Info.uW9Q( new System.EventHandler( EPi ) );
			}
			{
				uxCs.jxTz.RenderGuidesInBack.Info.uW9Q( new System.EventHandler( MPg ) );
			}
			{
				uxCs.jxTz.ShowGuideLocations.Info.uW9Q( new System.EventHandler( aPP ) );
			}
			{
				Client.DCA6( ).CreateGuides.Info.uW9Q( new System.EventHandler( ePK ) );
			}
			{
				Client.DCA6( ).DeleteAllGuides.Info.uW9Q( new System.EventHandler( HPQ ) );
			}
			{
				Client.DCA6( ).GuideSettings.Info.uW9Q( new System.EventHandler( QPk ) );
			}
			{
				uxCs.jxTz.SnapToObjects.Info.uW9Q( new System.EventHandler( gP3 ) );
			}
			{
				Client.DCA6( ).ObjectSnapSettings.Info.uW9Q( new System.EventHandler( YP1 ) );
			}
			{
				// names, handlers and commands are parallel arrays of 27 entries each. Position i
				// in one belongs with position i in the others: for example, index 4 pairs
				// Cut_OnClicked with the fifth command and the name from bJku(15350). A new entry
				// must go into all three at the same position.
				names = new string[] { wxDc.FxDB.bJku( 15174 ), wxDc.FxDB.bJku( 15212 ), wxDc.FxDB.bJku( 15248 ), wxDc.FxDB.bJku( 15294 ), wxDc.FxDB.bJku( 15350 ), wxDc.FxDB.bJku( 15386 ),
					wxDc.FxDB.bJku( 15424 ), wxDc.FxDB.bJku( 15464 ), wxDc.FxDB.bJku( 15522 ), wxDc.FxDB.bJku( 15556 ), wxDc.FxDB.bJku( 15586 ), wxDc.FxDB.bJku( 15620 ), wxDc.FxDB.bJku( 15648 ),
					wxDc.FxDB.bJku( 15688 ), wxDc.FxDB.bJku( 15720 ), wxDc.FxDB.bJku( 15756 ), wxDc.FxDB.bJku( 15784 ), wxDc.FxDB.bJku( 15812 ), wxDc.FxDB.bJku( 15850 ), wxDc.FxDB.bJku( 15894 ),
					wxDc.FxDB.bJku( 15918 ), wxDc.FxDB.bJku( 15940 ), wxDc.FxDB.bJku( 15972 ), wxDc.FxDB.bJku( 16004 ), wxDc.FxDB.bJku( 16026 ), wxDc.FxDB.bJku( 16062 ), wxDc.FxDB.bJku( 16090 ) };
				// The order here has to match commands exactly, because the loop below attaches
				// handlers[i] to commands[i]. Reordering only one of the two arrays moves handlers
				// onto the wrong commands.
				handlers = new System.EventHandler[] { new System.EventHandler( FPs ), new System.EventHandler( APW ), new System.EventHandler( AddStateInOutline_OnClicked ), new System.EventHandler( OpenPanelStates_OnClicked ),
					new System.EventHandler( Cut_OnClicked ), new System.EventHandler( Copy_OnClicked ), new System.EventHandler( Paste_OnClicked ), new System.EventHandler( Delete_OnClicked ), new System.EventHandler( tkn ),
					new System.EventHandler( KPS ), new System.EventHandler( kPp ), new System.EventHandler( KPX ), new System.EventHandler( WPA ), new System.EventHandler( TPj ),
					new System.EventHandler( PasteAsPlainText_OnClicked ), new System.EventHandler( PasteAsImage_OnClicked ), new System.EventHandler( PasteAsTable_OnClicked ), new System.EventHandler( PasteAsAnnotation_OnClicked ), new System.EventHandler( PasteIncludingLocked_OnClicked ),
					new System.EventHandler( PasteStyle_OnClicked ), new System.EventHandler( SelectAll_OnClicked ), new System.EventHandler( SelectAllBelow_OnClicked ), new System.EventHandler( SelectAllAbove_OnClicked ), new System.EventHandler( gPU ),
					new System.EventHandler( lPr ), new System.EventHandler( TPY ), new System.EventHandler( GP6 ) };
				// Most entries are NxTY with no shortcut. Index 8 is a vxT9 constructed with
				// false, and it pairs with tkn. Indices 11 to 13 carry combined-key shortcuts and
				// pair with KPX, WPA and TPj. Index 14 carries ControlShift+V for
				// PasteAsPlainText_OnClicked, index 18 carries ControlShiftAlt+V for
				// PasteIncludingLocked_OnClicked, and index 19 carries ControlAlt+V for
				// PasteStyle_OnClicked.
				commands = new MelsaVan.Commands.Command[] { new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ),
					new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null,
					System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ),
					new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new ixT2.vxT9( false, null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null,
					System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( new MelsaVan.Commands.Shortcuts.CommandShortcut( Quaratia.Constants.AxKeys.Capital |
					Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt ), null,
					System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( new MelsaVan.Commands.Shortcuts.CommandShortcut( Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed |
					Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt ), null,
					System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( new MelsaVan.Commands.Shortcuts.CommandShortcut( Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital |
					Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt ), null,
					System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( new MelsaVan.Commands.Shortcuts.CommandShortcut( Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.V ), null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ),
					new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null,
					System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( new MelsaVan.Commands.Shortcuts.CommandShortcut( Quaratia.Constants.AxKeys.ControlShiftAlt, Quaratia.Constants.AxKeys.V ), null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ),
					new uxTo.NxTY( new MelsaVan.Commands.Shortcuts.CommandShortcut( Quaratia.Constants.AxKeys.ControlAlt, Quaratia.Constants.AxKeys.V ), null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null,
					System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ),
					new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null,
					System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ), new uxTo.NxTY( null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>( ) ) };
			}
			{
				// Attaching handlers for z-order, grouping, alignment and distribution commands
				// resumes here, after the batch arrays are built but before they are registered.
				Client.DCA6( ).BringToFront.Info.uW9Q( new System.EventHandler( RPF ) );
			}
			{
				Client.DCA6( ).SendToBack.Info.uW9Q( new System.EventHandler( oPV ) );
			}
			{
				Client.DCA6( ).BringForward.Info.uW9Q( new System.EventHandler( iP2 ) );
			}
			{
				Client.DCA6( ).SendBackward.Info.uW9Q( new System.EventHandler( QPf ) );
			}
			{
				Client.DCA6( ).Group.Info.uW9Q( new System.EventHandler( MP5 ) );
			}
			{
				Client.DCA6( ).Ungroup.Info.uW9Q( new System.EventHandler( vPe ) );
			}
			{
				// AlignWidgetsOption and DistributeWidgetsOption get their own handlers here, and
				// their Info is given an image a few lines below.
				Client.DCA6( ).AlignWidgetsOption.Info.uW9Q( new System.EventHandler( rPL ) );
			}
			{
				Client.DCA6( ).AlignWidgetsLeft.Info.uW9Q( new System.EventHandler( Kkw ) );
			}
			{
				Client.DCA6( ).AlignWidgetsCenter.Info.uW9Q( new System.EventHandler( ykt ) );
			}
			{
				Client.DCA6( ).AlignWidgetsRight.Info.uW9Q( new System.EventHandler( Akh ) );
			}
			{
				Client.DCA6( ).AlignWidgetsTop.Info.uW9Q( new System.EventHandler( dkM ) );
			}
			{
				Client.DCA6( ).AlignWidgetsVertMiddle.Info.uW9Q( new System.EventHandler( oky ) );
			}
			{
				Client.DCA6( ).AlignWidgetsBottom.Info.uW9Q( new System.EventHandler( AlignBottom_OnClicked ) );
			}
			{
				Client.DCA6( ).DistributeWidgetsOption.Info.uW9Q( new System.EventHandler( UPz ) );
			}
			{
				Client.DCA6( ).DistributeWidgetsHorizontally.Info.uW9Q( new System.EventHandler( DistributeHorizontally_OnClicked ) );
			}
			{
				Client.DCA6( ).DistributeWidgetsVertically.Info.uW9Q( new System.EventHandler( DistributeVertically_OnClicked ) );
			}
			{
				((MelsaVan.Commands.Controls.CommandCheckbox)(object)Client.DCA6( ).AlignWidgetsOption.Info).Image = uvO.Hv0.align_left;
			}
			{
				((MelsaVan.Commands.Controls.CommandCheckbox)(object)Client.DCA6( ).DistributeWidgetsOption.Info).Image = uvO.Hv0.distribute_horizontally;
			}
			{
				// Loops over handlers.Length and indexes commands with the same index, so commands
				// must be at least as long as handlers. With both at 27, each command receives
				// exactly one handler.
				for( index = 0; index < handlers.Length; index++ )
				{
					commands[ index ].uW9Q( handlers[ index ] );
				}
			}
			{
				// Registers the batch only after every command has its handler; names and commands
				// are passed together to RWdv.
				JCQv( ).yW71( jxTc.fxTB.RWdv( names, commands ) );
			}
			{
				// LockObjects, UnlockObjects and InsertLink are passed to JCQv() one at a time
				// with RW7P; LockObjects and UnlockObjects already received handlers earlier in
				// this method.
				JCQv( ).RW7P( Client.DCA6( ).LockObjects );
			}
			{
				JCQv( ).RW7P( Client.DCA6( ).UnlockObjects );
			}
			{
				JCQv( ).RW7P( Client.DCA6( ).InsertLink );
			}
			{
				// Builds a one-entry List-style control whose single item is text from DT1g paired
				// with the value Guid.Empty, using index 0 and the flags false and true as given.
				// SPn is attached to it, it is wrapped in an fxTB named by bJku(16138) with the
				// remaining arguments null, and it is handed to rW73 as a one-element array.
				listItems = new ValueListControls.ValueListControl( Quaratia.Platform.Component.Commands.ListStyle.List, new string[] { hVv.VV2.DT1g( wxDc.FxDB.bJku( 16122) ) }, new object[] { System.Guid.Empty }, 0, false, true );
				listItems.uW9Q( new System.EventHandler( SPn ) );
				listCommand = new jxTc.fxTB( wxDc.FxDB.bJku( 16138 ), listItems, null, null, null, null );
				JCQv( ).rW73( new jxTc.fxTB[] { listCommand } );
			}
		}

		/// <summary>
		/// Attached to the command returned by K35 (InsertImage) and simply forwards to
		/// Editor.InsertImage.
		/// </summary>
		private void mgi( object a, System.EventArgs b )
		{
			{
				Editor.InsertImage( );
			}
		}

		/// <summary>
		/// Toggles a shape tool. The shape comes from the command's Info.Value and falls back to
		/// Star when that value is null; a non-null value that is not a Shape would make the
		/// unboxing cast throw. If the editor's current tool (from cMjt) is a tSH with the same
		/// shape, qMnf is called. Otherwise a new tSH for that shape is installed through bMnV. For
		/// example, with a null Value and a current Star tSH, qMnf runs; with a null Value and any
		/// other tool, a new Star tool is set.
		/// </summary>
		private void Vgg( object a, System.EventArgs b )
		{
			Quaratia.Platform.Shape shape;
			XSA.tSH current;
			object value = Client.DCA6( ).dWf0( ).Info.Value;
			if( value != null )
			{
				shape = (Quaratia.Platform.Shape)value;
			}
			else
			{
				shape = Quaratia.Platform.Shape.Star;
			}
			// The as-cast yields null for any tool that is not a tSH, which sends control to the
			// else branch.
			current = Editor.cMjt( ) as XSA.tSH;
			if( current != null && current.EyqA( ) == shape )
			{
				Editor.qMnf( );
			}
			else
			{
				Editor.bMnV( XSA.tSH.Fyqe( Editor, shape ), true, true );
			}
		}

		/// <summary>
		/// Attached to TextFieldMode in mga; like the following handlers, it only passes its own
		/// bJku string to BgC.
		/// </summary>
		private void YgP( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16166 ) );
			}
		}

		/// <summary>
		/// Attached to ScreenshotMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void jgk( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16224 ) );
			}
		}

		/// <summary>
		/// Attached to ImageMapMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void Ig3( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16288 ) );
			}
		}

		/// <summary>
		/// Attached to InlineFrameMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void Jg1( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16360 ) );
			}
		}

		/// <summary>
		/// Attached to RepeaterMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void hgK( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16426 ) );
			}
		}

		/// <summary>
		/// Attached to DynamicPanelMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void ogQ( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16486 ) );
			}
		}

		/// <summary>
		/// Attached to ListBoxMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void ugG( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16554 ) );
			}
		}

		/// <summary>
		/// Attached to DroplistMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void RgE( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16612 ) );
			}
		}

		/// <summary>
		/// Attached to RadioButtonMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void ygI( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16672 ) );
			}
		}

		/// <summary>
		/// Attached to CheckboxMode in mga and passes its bJku string to BgC.
		/// </summary>
		private void ygl( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16738 ) );
			}
		}

		/// <summary>
		/// Attached to TextAreaMode in mga; each of these BgC handlers differs only in the bJku
		/// index it passes, so the index decides which mode is requested.
		/// </summary>
		private void HgZ( object a, System.EventArgs b )
		{
			{
				BgC( wxDc.FxDB.bJku( 16798 ) );
			}
		}
    }
}
