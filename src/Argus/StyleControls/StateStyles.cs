/*
 * A style panel for editing text styles per interaction state of the selected widgets. The
 * constructor builds the layout, adds one property row per style property, gives each state its
 * own default TextStyle, then loads colors for the requested state or for the state shown in the
 * dropdown. Choosing another state in the dropdown reloads its colors. Property rows are shown or
 * hidden by state and style mode. For menus and trees, the styles go to the child items instead of
 * the selected objects.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Localization;

namespace Argus.StyleControls
{
    public class StateStyles : StylePanelBase
    {
        // Controls
        public CheckControl StatePreviewCheck;
        private DropDownList mStateDropDown;

        // Constructor
        private StateStyles( TableVisibilityDelegate tableVisibilityDelegate, IxStyleState styleState, IEnumerable<FObject> selectedObject = null ) : base( tableVisibilityDelegate, selectedObject )
        {
            InitializeComponent();
            AssignStyledObjects();
            SetPropertyEventHandlers();
            // Each state key gets a new default TextStyle, which replaces any earlier entry for
            // that state.
            foreach( IxStyleState xIxStyleState in IxStyleStateToDisplayString.Keys )
            {
                ObjectToStyle[ xIxStyleState ] = StyleDefaults.Create<TextStyle>();
            }

            // For a state other than Normal, the dropdown is moved to that state's label first.
            // Otherwise the label already shown is mapped back to its state, so the dropdown and
            // the loaded colors agree.
            if( !StyleStateHelper.Normal( styleState ) )
            {
                mStateDropDown.Select( StyleStateHelper.ToDisplayString( styleState ) );
                UpdateStyleColors( styleState );
            }
            else
            {
                UpdateStyleColors( IxStyleStateToDisplayString.GetKeyFromValue( mStateDropDown.GetText() ) );
            }
        }

        /// <summary>
        /// The dropdown gets one label per state. It also gets as many extra empty items. Any state
        /// the selection's capabilities lack is disabled by its label.
        /// </summary>
        private void InitializeComponent()
        {
            InitializeLayout();
            SetSpacing( 10d );
            SetRowDefinitions( new GridSizing.GridSize[] { GridSizing.GridSize.Auto } );
            SetColumnDefinitions( new GridSizing.GridSize[] { GridSizing.GridSize.Create( 30d, double.MinValue ), GridSizing.GridSize.Auto } );

            // States
            DropDownList stateDropDown = new DropDownList( double.MinValue, true, LayoutAlignment.Near );
            stateDropDown.AddItems( IxStyleStateToDisplayString.Values );
            this.mStateDropDown = stateDropDown;
            for( int i = 0; i < IxStyleStateToDisplayString.Count; i++ )
            {
                this.mStateDropDown.AddItem( new UIControl() );
            }
            this.mStateDropDown.ItemClicked += Dropdown_Clicked;

            // disable interaction styles that don't apply to the selected widgets
            Capabilities capabilities = WidgetCapabilities.Capabilities( GetSelectedObjects() );
            if( !CapabilityHelper.MouseOver( capabilities ) )
            {
                this.mStateDropDown.EnableItem( IxStyleStateToDisplayString[ IxStyleState.MouseOver ], false );
            }
            if( !CapabilityHelper.MouseDown( capabilities ) )
            {
                this.mStateDropDown.EnableItem( IxStyleStateToDisplayString[ IxStyleState.MouseDown ], false );
            }
            if( !CapabilityHelper.Selected( capabilities ) )
            {
                this.mStateDropDown.EnableItem( IxStyleStateToDisplayString[ IxStyleState.Selected ], false );
            }
            if( !CapabilityHelper.Disabled( capabilities ) )
            {
                this.mStateDropDown.EnableItem( IxStyleStateToDisplayString[ IxStyleState.Disabled ], false );
            }
            if( !CapabilityHelper.Hint( capabilities ) )
            {
                this.mStateDropDown.EnableItem( IxStyleStateToDisplayString[ IxStyleState.Hint ], false );
            }
            if( !CapabilityHelper.Focused( capabilities ) )
            {
                this.mStateDropDown.EnableItem( IxStyleStateToDisplayString[ IxStyleState.Focused ], false );
            }
            if( !CapabilityHelper.Error( capabilities ) )
            {
                this.mStateDropDown.EnableItem( IxStyleStateToDisplayString[ IxStyleState.Error ], false );
            }

            // Standard
            ComboControl xComboControl = new ComboControl( StyleResources.Current().StandardTitle, ControlSize.Regular, true );
            xComboControl.MaxDropDownItems = EnumerableHelper.Count( GetStyleOptions() ) * 5;
            SetHeader( xComboControl );

            InitializePropertyTable( GetPropertyTable() );
            UpdatePropertyVisibility();

            // Preview
            this.StatePreviewCheck = new CheckControl( "", ControlSize.Regular, true, false, false, true );
            this.StatePreviewCheck.Text = Localizer.Localize( StringTable.Get( 132252 ) );
            this.StatePreviewCheck.Selected = IsStatePreviewShown();
            this.StatePreviewCheck.SetMargins( new Margins( 15d, 5d, 0d, 0d ) );
            this.StatePreviewCheck.SelectedChanged += StatePreviewCheck_Changed;

            GroupPanel propertiesPanel = new GroupPanel( StringTable.Get( 132270 ), true, false, null );
            propertiesPanel.Content = GetPropertyTable();
            propertiesPanel.SetBorderStyle( BorderStyle.None );
            propertiesPanel.SetStretch( true );
            propertiesPanel.SetMargins( new Margins( 10d, 0d, 0d, 0d ) );

            // Append
            SetChildren( new UIControl[] { this.mStateDropDown, propertiesPanel } );
        }

        protected void SetPropertyEventHandlers()
        {
            foreach( PName property in StyleDefaults.AllProperties )
            {
                // Every property in StyleDefaults.AllProperties gets a row in the table, and each
                // row reports edits to PropertyRow_ValueChanged.
                GetPropertyTable().AddRow( property, false, -1d ).ValueChanged += PropertyRow_ValueChanged;
            }
        }

        /// <summary>
        /// Called when [dropdown clicked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Dropdown_Clicked( object sender, EventArgs e )
        {
            // The state is found by reverse lookup of the dropdown's current text in the
            // state-to-label map.
            UpdateStyleColors( IxStyleStateToDisplayString.GetKeyFromValue( this.mStateDropDown.GetText() ) );
        }

        /// <summary>
        /// Subscribing to Style.PropertyChanged makes each later style change run RefreshStyles.
        /// </summary>
        public void Panel_Attached( object sender, PanelEventArgs e )
        {
            RefreshLayout();
            AttachEvents();
            Style.PropertyChanged += OnStylePropertyChanged;
        }

        /// <summary>
        /// Visibility is decided in two passes. First the switch applies rules per property, and
        /// geometry rows are always hidden. Then, in Hint state, any row still visible is hidden
        /// unless its property is in HintProperties. For example, in Hint state LineColor is hidden
        /// by the switch. A default row not in HintProperties is hidden by the second check.
        /// </summary>
        public override void UpdatePropertyVisibility()
        {
            foreach( PropertyTable.PropertyRow row in GetPropertyTable().Rows )
            {
                switch( row.GetProperty() )
                {
                    case PName.LineWidth:
                    case PName.LineColor:
                    case PName.OuterShadow:
                    case PName.InnerShadow:
                        row.Visible = GetCurrentStyleState() != IxStyleState.Hint;
                        break;
                    case PName.Left:
                    case PName.Top:
                    case PName.Width:
                    case PName.Height:
                    case PName.Rotation:
                    case PName.Padding:
                    case PName.LineSpacing:
                        row.Visible = false;
                        break;
                    case PName.ImageColor:
                        // The image color row is shown only in Image or Shape style mode.
                        row.Visible = GetStyleMode() == StyleMode.Image || GetStyleMode() == StyleMode.Shape;
                        break;
                    default:
                        row.Visible = row.DefaultVisibility();
                        break;
                }

                // hint styles only support a subset of the properties
                if( GetCurrentStyleState() == IxStyleState.Hint && row.Visible && !StyleDefaults.HintProperties.Contains( row.GetProperty() ) )
                {
                    row.Visible = false;
                }
            }
        }

        protected override void OnStylePropertyChanged( object sender, PropertyEventArgs<PName> e )
        {
            RefreshStyles();
        }

        protected override void OnSelectionChanged( object sender, EventArgs e )
        {
            UpdateSelection();
        }

        private void StatePreviewCheck_Changed( object sender, EventArgs e )
        {
            ShowStatePreview( this.StatePreviewCheck.Selected );
        }

        private bool IsMenuOrTree
        {
            get { return GetStyleMode() == StyleMode.Menu || GetStyleMode() == StyleMode.Tree; }
        }

        private void AssignStyledObjects()
        {
            if( IsMenuOrTree )
            {
                SetStyledObjects( GetChildObjects() );
            }
            else
            {
                SetStyledObjects( GetSelectedObjects() );
            }
        }

        /// <summary>
        /// Menu mode returns menu items. Any other mode returns tree nodes, which covers Tree
        /// because this is only called when IsMenuOrTree holds.
        /// </summary>
        private IEnumerable<FObject> GetChildObjects()
        {
            if( GetStyleMode() != StyleMode.Menu )
            {
                return TreeNodeObject.GetTreeNodes( GetSelectedObjects() );
            }
            return MenuObject.GetMenuItems( GetSelectedObjects() );
        }
    }
}
