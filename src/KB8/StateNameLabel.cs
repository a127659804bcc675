/*
 * Shows the name of a panel state as a label and re-renders it whenever that state raises its
 * change event. The PanelState setter moves the change-handler subscription from the old state to
 * the new one, and a null state instead passes this label to Editor.yGD9. Rendering cuts the text
 * short where the parent's duplicate button begins. For the state returned by Editor.qGtw,
 * visibility changes also show or hide the parent's duplicate and delete buttons. A click hands
 * the state to Editor.jGXQ.
 */
using System;
using Quaratia.Platform;

namespace KB8 {
    public class StateNameLabel : lBE.PanelButton, No7.co5
    {
        private EIy.G9z _state;
        private static readonly irxv.srxh _pad = new irxv.srxh( 0, 20 );
        protected override ScalingMode qFj3() => ScalingMode.FixedSize | ScalingMode.FixedLowerLeft;
        private static orKY.DrKi Font => hOX.TOf.Current.cF77();

        public StateNameLabel( CBv.JBh parentPanel, EIy.G9z state ) : base( parentPanel ) {
            Lraj.eraw.uYtZJ6();
            this.PanelState = state;
            this.vOSX( 16 );
        }

        public EIy.G9z PanelState
        {
            get { return this._state; }
            set
            {
                // The old state is detached first so that it stops triggering re-renders of this
                // label. A fresh delegate still removes the handler, because delegates with the
                // same target and method compare equal.
                if ( this._state != null ) this._state.rFsL( new EventHandler( this.OnStateChanged ) );
                this._state = value;
                if ( this._state != null ) this._state.WFsD( new EventHandler( this.OnStateChanged ) );
                else Editor.yGD9( this );
            }
        }

        private string StateName => this.PanelState.Name;

        private void OnStateChanged( object sender, EventArgs e )
        {
            this.cOJX();
        }

        public override void Render( lrbk.FrbA graphics )
        {
            var bounds = this.oOSw( graphics );
            var duplicateBounds = this.ParentPanel.Duplicate.oOSw( graphics );
            // If the label reaches into the duplicate button, the width is reduced by the overlap.
            // For example, Right 120 and duplicate Left 100 give a width 20 smaller.
            if ( bounds.Right >= duplicateBounds.Left )
                bounds = bounds.qcjB( new xrnm.wrnp( bounds.Width - ( bounds.Right - duplicateBounds.Left ), bounds.Height ) );

            XrKJ.WrKo textColor;
            // Hover on an enabled label takes priority over the highlight colour for the
            // Editor.qGtw state.
            if ( this.IsMouseOver && this.IsEnabled )
                textColor = hOX.TOf.Uqam().CanvasAccentColor;
            else if ( this.PanelState == Editor.qGtw() )
                textColor = hOX.TOf.Uqam().DynamicPanelColor;
            else
                textColor = hOX.TOf.Uqam().DefaultTextColor;

            using ( Editor.eGVt( graphics, false ) )
            {
                graphics.FFQe( this.StateName, StateNameLabel.Font, textColor.mnQn(), bounds,
                    new TextFormatting.TextFormat( AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.EllipsisCharacter, Quaratia.Platform.Drawing.AxStringFormatFlags.None ) );
            }
        }

        public override bool Visible {
            get
            {
                return base.Visible;
            }
            set
            {
                // Returning early on an unchanged value keeps the sibling buttons from being
                // toggled again.
                if ( base.Visible == value ) return;
                base.Visible = value;
                if ( this.PanelState == Editor.qGtw() )
                {
                    // The duplicate and delete buttons follow this label only for the Editor.qGtw
                    // state. For other states they keep their own visibility.
                    this.ParentPanel.Duplicate.Visible = value;
                    this.ParentPanel.Delete.Visible = value;
                }
            }
        }

        private double HitTolerance => 8.0 * ( 1.0 / Editor.xGCy() );

        public override bool qFjv( irxv.srxh mouse_location )
        {
            if ( !this.IsEnabled ) return false;
            Editor.jGXQ( this.PanelState, null );
            // Both paths return false, including the enabled click that reaches Editor.jGXQ.
            return false;
        }

        public void RefreshName()
        {
            this.cOJX();
        }
    }
}
