/*
 * Holds the view settings of a diagram control and gives access to its selection. The settings
 * cover editing and interaction flags, masking toggles, footnotes, halo, tooltip, background
 * styles, rulers and grid. Most settings live in pdN.Yd3 and are mirrored in a private field. A
 * setter acts when either copy differs from the new value, then triggers a refresh. Turning off
 * editing or interaction ends the current edit through EndEdit(true).
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Controller;

using Quaratia.Platform.Controls;

namespace PM6
{
	public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		#region Editing State

		/// <summary>
		/// Stores the flag in Pytq. GMNj(false) runs only when a diagram is loaded; without one the
		/// flag is just kept.
		/// </summary>
		public void SetMaskAll( bool value )
		{
			Pytq = value;
			if ( this.Diagram != null )
			{
				GMNj( false );
			}
		}

		/// <summary>
		/// Needs both the client's edit mode and a loaded diagram; if either is missing, the result
		/// is false.
		/// </summary>
		public bool IsEditable( )
		{
			if ( !this.Client.IsEditMode )
			{
				return false;
			}
			return this.Diagram != null;
		}

		/// <summary>
		/// Re-checks IsEditable rather than the passed value, so setting true while no diagram is
		/// loaded still ends the edit.
		/// </summary>
		public void SetEditable( bool value )
		{
			this.Client.SetEditMode( value );
			if ( !IsEditable( ) )
			{
				EndEdit( true );
			}
		}

		/// <summary>
		/// Checks short-circuit left to right: any active text edit, OMLw, GetOptionA or GetOptionB
		/// gives false before Eyhx is read.
		/// </summary>
		public override bool OCUj( )
		{
			if ( !IsEditable( ) || IsTextEditing( ) || OMLw( ) || GetOptionA( ) || GetOptionB( ) )
			{
				return false;
			}
			return !Eyhx;
		}

		/// <summary>
		/// Text editing counts as active whenever vMLB returns a non-null value.
		/// </summary>
		private bool IsTextEditing( )
		{
			return vMLB( ) != null;
		}

		public bool AllowsInteraction( )
		{
			return byt4;
		}

		/// <summary>
		/// Turning interaction off ends any edit in progress; turning it on changes only the flag.
		/// </summary>
		public void SetAllowsInteraction( bool value )
		{
			byt4 = value;
			if ( !byt4 )
			{
				EndEdit( true );
			}
		}

		#endregion

		#region Masking

		/// <summary>
		/// The getter also yields false while lMj8() holds. The setter runs when the stored setting
		/// or the mirror qytO differs from the value. For example, with the stored setting true and
		/// qytO false, setting true still refreshes. Only this mask, when a diagram is loaded,
		/// passes the objects for which Q0Tn holds to kMST before JMNr runs.
		/// </summary>
		public bool MaskHiddenObjects
		{
			get
			{
				return pdN.Yd3.MaskHiddenObjects && !lMj8( );
			}
			set
			{
				if ( pdN.Yd3.MaskHiddenObjects != value || qytO != value )
				{
					qytO = value;
					pdN.Yd3.MaskHiddenObjects = value;
					if ( this.Diagram != null )
					{
						kMST( this.DiagramObjects.Where( doc => doc.Q0Tn() ), null );
					}
					JMNr( );
				}
			}
		}

		/// <summary>
		/// Follows the MaskHiddenObjects pattern with mirror pytR, but has no per-object pass.
		/// </summary>
		public bool MaskMasters
		{
			get
			{
				return pdN.Yd3.MaskMasters && !lMj8( );
			}
			set
			{
				if ( pdN.Yd3.MaskMasters != value || pytR != value )
				{
					pytR = value;
					pdN.Yd3.MaskMasters = value;
					JMNr( );
				}
			}
		}

		public bool MaskDynamicPanels
		{
			get
			{
				return pdN.Yd3.MaskDynamicPanels && !lMj8( );
			}
			set
			{
				if ( pdN.Yd3.MaskDynamicPanels != value || eytx != value )
				{
					eytx = value;
					pdN.Yd3.MaskDynamicPanels = value;
					JMNr( );
				}
			}
		}

		public bool MaskRepeaters
		{
			get
			{
				return pdN.Yd3.MaskRepeaters && !lMj8( );
			}
			set
			{
				if ( pdN.Yd3.MaskRepeaters != value || Syta != value )
				{
					Syta = value;
					pdN.Yd3.MaskRepeaters = value;
					JMNr( );
				}
			}
		}

		public bool MaskHyperlinks
		{
			get
			{
				return pdN.Yd3.MaskHyperlinks && !lMj8( );
			}
			set
			{
				if ( pdN.Yd3.MaskHyperlinks != value || Tyti != value )
				{
					Tyti = value;
					pdN.Yd3.MaskHyperlinks = value;
					JMNr( );
				}
			}
		}

		public bool MaskImageMaps
		{
			get
			{
				return pdN.Yd3.MaskImageMaps && !lMj8( );
			}
			set
			{
				if ( pdN.Yd3.MaskImageMaps != value || mytg != value )
				{
					mytg = value;
					pdN.Yd3.MaskImageMaps = value;
					JMNr( );
				}
			}
		}

		#endregion

		#region Footnotes

		/// <summary>
		/// Footnotes count as shown only when the stored setting is on and lMj8() is false.
		/// </summary>
		public bool GetShowFootnotes( )
		{
			return pdN.Yd3.ShowFootnotes && !lMj8( );
		}

		/// <summary>
		/// When a diagram is loaded, calls bMpi().dyTD() and then XMNA(); with no diagram only the
		/// two copies are updated.
		/// </summary>
		public void SetShowFootnotes( bool value )
		{
			if ( pdN.Yd3.ShowFootnotes != value || PytP != value )
			{
				PytP = value;
				pdN.Yd3.ShowFootnotes = value;
				if ( this.Diagram != null )
				{
					bMpi( ).dyTD( );
					XMNA( );
				}
			}
		}

		/// <summary>
		/// Makes the same bMpi().dyTD() call the footnote setter makes, without the setter's other
		/// steps.
		/// </summary>
		public void RefreshFootnote( )
		{
			bMpi( ).dyTD( );
		}

		#endregion

		#region Halo

		/// <summary>
		/// Unlike the masks, the getter ignores lMj8().
		/// </summary>
		public bool ShowHalo
		{
			get
			{
				return pdN.Yd3.ShowHalo;
			}
			set
			{
				if ( pdN.Yd3.ShowHalo != value || zytk != value )
				{
					zytk = value;
					pdN.Yd3.ShowHalo = value;

					if ( this.Diagram != null )
					{
						GMNj( false );
					}
				}
			}
		}

		#endregion

		#region Location/Size Tooltip

		/// <summary>
		/// Written straight through, with no change check and no refresh.
		/// </summary>
		public bool ShowLocSizeTooltip
		{
			get
			{
				return pdN.Yd3.ShowLocSizeTooltip;
			}
			set
			{
				pdN.Yd3.ShowLocSizeTooltip = value;
			}
		}

		#endregion

		#region Background Styles

		/// <summary>
		/// Yields false with no diagram or no owner from y0wn. Otherwise it yields true only when
		/// QmWR returns true.
		/// </summary>
		public bool IsOwnerEnabled( )
		{
			var diagram = this.Diagram;
			if ( diagram == null )
			{
				return false;
			}
			var owner = diagram.y0wn( );
			bool? enabled = owner != null ? Xxsz.fxsm.QmWR( owner ) : ( bool? ) null;
			return enabled == true;
		}

		/// <summary>
		/// When a diagram is loaded, calls GMNj(false) and then redraws all three layers.
		/// </summary>
		public bool ShowBackgroundStyles
		{
			get
			{
				return pdN.Yd3.ShowBackgroundStyles;
			}
			set
			{
				if ( pdN.Yd3.ShowBackgroundStyles != value || uyt3 != value )
				{
					uyt3 = value;
					pdN.Yd3.ShowBackgroundStyles = value;

					if ( this.Diagram != null )
					{
						GMNj( false );
						this.FullRedraw( );
					}
				}
			}
		}

		private void FullRedraw( )
		{
			// Redraws the three layers: the background (zywW), the content (xMSt, only recorded
			// during a batch) and the foreground (XMNA).
			fMNY( zywW, null );
			xMSt( );
			XMNA( );
		}

		#endregion

		#region Controller & Capabilities & Selection

		public kxTi.KxTy Controller
		{
			get
			{
				return this.Client.Controller;
			}
		}

		/// <summary>
		/// The setter raises XMS1 on every assignment, even when the value is unchanged.
		/// </summary>
		public Capabilities Capabilities
		{
			get
			{
				return vyh1;
			}
			private set
			{
				vyh1 = value;
				XMS1( System.EventArgs.Empty );
			}
		}

		public hF7.SameContainerObjectList Selection
		{
			get
			{
				return cyt1;
			}
		}

		/// <summary>
		/// Builds a new list from Selection, so later selection changes don't reach it;
		/// GetSelection returns the live list.
		/// </summary>
		public hF7.SameContainerObjectList GetSelectionCopy( )
		{
			return new hF7.SameContainerObjectList( this.Selection );
		}

		public hF7.SameContainerObjectList GetSelection( )
		{
			return this.Selection;
		}

		public IEnumerable<YJv.oJ2> GetSelectedObjects( bool deep = false )
		{
			// Deep also lists the objects inside selected layers, after their layer.
			return deep ? LJz.DiagramObjectExtensions.FlattenLayers( this.Selection, true ) : this.Selection;
		}

		public IEnumerable<YJv.oJ2> GetSelectedTopLevelObjects( )
		{
			return LJz.DiagramObjectExtensions.TopLevel( this.Selection );
		}

		public int SelectionCount( )
		{
			return this.Selection.Count;
		}

		/// <summary>
		/// Enumerable.First throws InvalidOperationException when nothing is selected.
		/// </summary>
		public YJv.oJ2 FirstSelected( )
		{
			return this.Selection.First( );
		}

		/// <summary>
		/// The limit is strict: exactly 100 selected objects is not large.
		/// </summary>
		public bool IsLargeSelection( )
		{
			return SelectionCount( ) > 100;
		}

		public bool IsSelected( YJv.oJ2 item, bool deep = false, bool excludeDeepRoot = false )
		{
			return this.Selection.IsContainedOrNested( item, deep, excludeDeepRoot );
		}

		/// <summary>
		/// True only when exactly one object is selected and it is the given item.
		/// </summary>
		public bool IsOnlySelected( YJv.oJ2 item )
		{
			return ( SelectionCount( ) == 1 ) && this.Selection.Contains( item );
		}

		/// <summary>
		/// Tests objects with a shallow IsSelected check, without the deep options.
		/// </summary>
		private bool CheckOrigin( IEnumerable<YJv.oJ2> objs )
		{
			return Wgh.zgc.WTqi<YJv.oJ2>( objs, o => IsSelected( o ) );
		}

		public void DeselectAll( )
		{
			ClearSelection( false, true );
		}

		#endregion

		#region Rulers

		public bool ShowRulers
		{
			get
			{
				return pdN.Yd3.ShowRulers;
			}
			set
			{
				if ( pdN.Yd3.ShowRulers != value || uytK != value )
				{
					uytK = value;

					pdN.Yd3.ShowRulers = value;
					ShowRulers_();
				}
			}
		}

		/// <summary>
		/// Shows or hides the three ruler controls together, following ShowRulers.
		/// </summary>
		private void ShowRulers_( )
		{
			pyw8.Visible = uywo.Visible = Oyw7.Visible = this.ShowRulers;
		}

		#endregion

		#region Grid

		/// <summary>
		/// Besides the stored setting, GridSize.Width times BMAA() must reach 4. A width of 5 with
		/// BMAA() 0.5 gives 2.5, so no grid is shown. With BMAA() 1 it gives 5, and the grid shows
		/// if lMj8() and IsGridHidden() are both false.
		/// </summary>
		public bool ShowGrid
		{
			get
			{
				if ( pdN.Yd3.ShowGrid )
				{
					var direct = GridSize;

					if ( direct.Width * BMAA( ) >= 4 && !lMj8( ) )
					{
						return !IsGridHidden( );
					}
				}
				return false;
			}
			set
			{
				if ( pdN.Yd3.ShowGrid != value || wytQ != value )
				{
					wytQ = value;

					pdN.Yd3.ShowGrid = value;

					BMnK( );
				}
			}
		}

		/// <summary>
		/// Written straight through; no mirror field and no refresh.
		/// </summary>
		public bool SnapToGrid
		{
			get
			{
				return pdN.Yd3.SnapToGrid;
			}
			set
			{
				pdN.Yd3.SnapToGrid = value;
			}
		}

		/// <summary>
		/// Compared against both the stored color and the mirror MytG; a change calls BMnK as
		/// ShowGrid does.
		/// </summary>
		public nxAg.NxAU GridDotColor
		{
			get
			{
				return pdN.Yd3.GridDotColor;
			}
			set
			{
				if ( pdN.Yd3.GridDotColor != value || MytG != value )
				{
					MytG = value;

					pdN.Yd3.GridDotColor = value;

					BMnK( );
				}
			}
		}

		#endregion
	}
}
