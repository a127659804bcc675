/*
 * A three-by-three picker of anchor buttons (top, left, center, right, bottom) that reads and
 * writes a horizontal and a vertical Position value and raises Updated when the user changes it.
 * Each button click goes through OnMoveClicked, which deselects buttons that conflict with the
 * clicked one and then notifies listeners. The Horizontal and Vertical properties combine the
 * buttons' positions when read and reselect the buttons when written. A shared isUpdating flag,
 * set through FlagScope during clicks and Reset, stops nested click handling while the picker is
 * changing its own buttons.
 */
using Ui;
using Ui.Drawing;
using Ui.Events;
using Quaratia.Platform;
using System;
using Theme = global::Quaratia.RP.Core.Theme;
using ThemeColor = global::XrKJ.WrKo;

namespace Ui.Widgets
{
    /// <summary>
    /// The grid holds the buttons as children, and OnPaint draws a rounded border around them.
    /// </summary>
    internal class PositionPicker : GridPanel
    {
        readonly Move  leftButton;
        readonly Move  topButton;
        readonly Move  rightButton;
        readonly Move  bottomButton;

        /// <summary>
        /// The center button carries separate horizontal and vertical selection, so the two axes
        /// can be centered independently.
        /// </summary>
        readonly CenterMove  centerButton;
        /// <summary>
        /// Created on the first subscription to Updated, so it stays null while nobody listens.
        /// </summary>
        EventHandlers  updatedHandlers ;
        /// <summary>
        /// Guard read at the start of OnMoveClicked; while it is set, click handling returns at
        /// once.
        /// </summary>
        bool isUpdating;
        /// <summary>
        /// Read only by ClearConflicting: when false, Left and Right cannot both stay selected.
        /// </summary>
        bool allowHorizontalStretch;
        bool  allowVerticalStretch;

        public PositionPicker ()
        {
            // Runs before any track, spacing or child is set up.
            Startup
                .EnsureInitialized ();
            // Three column tracks: auto-sized outer columns around a weighted middle column that
            // has no effective size bounds. Rows use the same layout.
            Columns =
                new Grid.Track [ ]
                {
                    Grid.Track.Auto ,
                    Grid.Track.Weighted (
                        1.3 ,
                        double .MinValue ,
                        double .MaxValue ) ,
                    Grid.Track.Auto
                } ;

            Rows =
                new Grid.Track [ ]
                {
                    Grid.Track.Auto ,
                    Grid.Track.Weighted (
                        1.3 ,
                        double .MinValue ,
                        double .MaxValue ) ,
                    Grid.Track.Auto
                } ;

            ColumnSpacing = 1.0 ;
            RowSpacing = 1.0;

            // Nine children are added in order: top row, middle row, then bottom row. Read that
            // way, the plain Element instances fill the four corners and the buttons form a cross.
            Add (

                new
                    Element ( )
                ,
                true ) ;

            topButton =
                new
                    Move ( Position.Top ) ;

            // Every button, including the center one, shares one handler. The handler tells the
            // buttons apart by the sender's Position.
            topButton.Clicked += OnMoveClicked;

            Add (

                topButton
                ,
                true ) ;

            Add (

                new
                    Element ( )
                ,
                true ) ;

            leftButton =
                new
                    Move (
                        Position
                        .Left ) ;

            leftButton
                .Clicked
                +=
                    OnMoveClicked ;

            Add (

                leftButton
                ,
                true ) ;

            centerButton =
                new CenterMove ( ) ;

            centerButton.Clicked += OnMoveClicked;

            Add (

                centerButton
                ,
                true ) ;

            rightButton =
                new
                    Move (
                        Position
                        .Right ) ;

            rightButton
                .Clicked
                +=
                    OnMoveClicked ;

            Add (

                rightButton
                ,
                true ) ;

            Add (

                new
                    Element ( )
                ,
                true ) ;

            bottomButton =
                new
                    Move (
                        Position
                        .Bottom ) ;

            bottomButton
                .Clicked
                +=
                    OnMoveClicked ;

            Add (

                bottomButton
                ,
                true ) ;

            Add (

                new
                    Element ( )
                ,
                true ) ;
        }

        /// <summary>
        /// Custom accessors let handlers be stored in the lazily created EventHandlers list instead
        /// of a compiler-generated delegate field.
        /// </summary>
        public
            event
            EventHandler
            Updated
        {
            add
            {
                if (
                    updatedHandlers ==
                        null )
                {
                    updatedHandlers =
                        new EventHandlers ( ) ;
                }

                updatedHandlers
                    .Add (
                        value ,
                        true ) ;
            }

            remove
            {
                // Removing a handler before any was added does nothing, because the list is still
                // null.
                updatedHandlers ?.Remove (
                    value ) ;
            }
        }


        void OnMoveClicked (
            object sender ,
            EventArgs e )
        {
            // Ignores clicks that happen while the picker is already updating. Without this guard,
            // a nested click could run the conflict clearing and raise Updated a second time.
            if ( isUpdating )
            {
                return ;
            }

            // The scope gets a callback that writes isUpdating and the flag's current value. The
            // conflict clearing and the Updated notification both run inside it.
            using ( FlagScope
                .Enter (
                    new ugr.Callback<bool>(
                        SetUpdatingOnClick ) ,
                    isUpdating ) )
            {
                Position
                    position =
                        ( ( Move ) sender )
                        .Position ;

                ClearConflicting (
                    position ) ;

                // Listeners are notified inside the scope, so clicks they cause are ignored by the
                // guard above.
                updatedHandlers
                    ?.Invoke (
                        this ,
                        EventArgs.Empty ) ;
            }
        }

        public
            bool
            AllowHorizontalStretch
        {
            get
            {
                return
                    allowHorizontalStretch ;
            }

            set
            {
                allowHorizontalStretch =
                    value ;
            }
        }

        public
            bool
            AllowVerticalStretch
        {
            get
            {
                return
                    allowVerticalStretch ;
            }

            set
            {
                allowVerticalStretch =
                    value ;
            }
        }

        /// <summary>
        /// Deselects buttons that cannot stay selected together with the clicked position, one axis
        /// at a time. Picking center clears both edge buttons on that axis, and picking an edge
        /// clears center on that axis. For example, with AllowHorizontalStretch false and Left
        /// already selected, clicking Right clears horizontal center. If Horizontal then reports
        /// both Left and Right, the button other than the clicked one is cleared. Here position is
        /// not Left, so leftButton is deselected and Right remains.
        /// </summary>
        void ClearConflicting (
            Position
                position )
        {
            if ( PositionHelper
                .HasHorizontalCenter ( position ) )
            {
                leftButton
                        .Selected =
                    false ;

                rightButton
                        .Selected =
                    false ;
            }
            else if ( PositionHelper
                    .HasLeft ( position ) ||
                PositionHelper
                    .HasRight ( position ) )
            {
                centerButton
                        .HorizontalSelected =
                    false ;

                // Stretch means both edges of an axis are selected. The check reads the combined
                // Horizontal value after the click, not just the clicked position.
                if ( PositionHelper
                        .HasLeftAndRight ( Horizontal ) &&
                    !AllowHorizontalStretch )
                {
                    if ( PositionHelper
                        .HasLeft ( position ) )
                    {
                        rightButton
                                .Selected =
                            false ;
                    }
                    else
                    {
                        leftButton
                                .Selected =
                            false ;
                    }
                }
            }

            // The vertical axis is handled independently with the same rules, so one click can
            // affect both axes if its position carries flags for both.
            if ( PositionHelper
                .HasVerticalCenter ( position ) )
            {
                topButton
                        .Selected =
                    false ;

                bottomButton
                        .Selected =
                    false ;
            }
            else if ( PositionHelper
                    .HasTop ( position ) ||
                PositionHelper
                    .HasBottom ( position ) )
            {
                centerButton
                        .VerticalSelected =
                    false ;

                if ( PositionHelper
                        .HasTopAndBottom ( Vertical ) &&
                    !AllowVerticalStretch )
                {
                    if ( PositionHelper
                        .HasTop ( position ) )
                    {
                        bottomButton
                                .Selected =
                            false ;
                    }
                    else
                    {
                        topButton
                                .Selected =
                            false ;
                    }
                }
            }
        }

        /// <summary>
        /// Resets each child that is a Move. The updating flag is held during the loop, so clicks
        /// raised by those resets are ignored.
        /// </summary>
        public
            void
            Reset ( )
        {
            using ( FlagScope
                .Enter (
                    new ugr.Callback<bool>(
                        SetUpdatingOnReset ) ,
                    isUpdating ) )
            {
                foreach ( Element child in Children )
                {
                    Move
                        button =
                            child as Move ;

                    if ( button != null )
                    {
                        button
                            .Reset ( ) ;
                    }
                }
            }

            // Raised once, after the scope ends, so listeners see the final reset state rather
            // than one event per button.
            updatedHandlers
                ?.Invoke (
                    this ,
                    EventArgs.Empty ) ;
        }

        public
            Position
            Horizontal
        {
            // Combines with bitwise OR the positions reported by the left, center and right
            // buttons. The result can hold more than one horizontal flag.
            get
            {
                return
                    leftButton
                    .Position |
                    centerButton
                    .HorizontalPosition |
                    rightButton
                    .Position ;
            }

            set
            {
                // Setting this does not raise Updated and does not apply the conflict rules. Each
                // button just follows the matching flag in the value.
                SelectHorizontal (
                    value ) ;
            }
        }

        public
            Position
            Vertical
        {
            get
            {
                // Combines the top, center and bottom positions the same way as Horizontal.
                return
                    topButton
                    .Position |
                    centerButton
                    .VerticalPosition |
                    bottomButton
                    .Position ;
            }

            set
            {
                SelectVertical (
                    value ) ;
            }
        }

        /// <summary>
        /// Each horizontal button is selected exactly when its flag is present. A value that has
        /// Left and Right is kept as given, whatever AllowHorizontalStretch says.
        /// </summary>
        void SelectHorizontal (
            Position
                position )
        {
            leftButton
                    .Selected =
                PositionHelper
                    .HasLeft ( position ) ;

            rightButton
                    .Selected =
                PositionHelper
                    .HasRight ( position ) ;

            centerButton
                    .HorizontalSelected =
                PositionHelper
                    .HasHorizontalCenter ( position ) ;
        }

        /// <summary>
        /// Vertical counterpart of SelectHorizontal, driving top, bottom and the center button's
        /// vertical selection.
        /// </summary>
        void SelectVertical (
            Position
                position )
        {
            topButton
                    .Selected =
                PositionHelper
                    .HasTop ( position ) ;

            bottomButton
                    .Selected =
                PositionHelper
                    .HasBottom ( position ) ;

            centerButton
                    .VerticalSelected =
                PositionHelper
                    .HasVerticalCenter ( position ) ;
        }

        public
            override
            void
            OnPaint (
                PaintArgs
                    args )
        {
            // One-unit border on the border box, with radius-2 corners on all four corners sized
            // to the actual size.
            BorderShape
                border =
                    new BorderShape (
                        1d ,
                        BoxModel
                        .BorderBox ) ;

            border
                .SetRoundedCorners (
                    ( Extent ) ActualSize ,
                    2d ,
                    Position.All ) ;

            ThemeColor
                color =
                    Theme
                    .Current
                    .SoftContrastUiColor ;

            // A disabled picker gets the theme's disabled variant of the border color. Opacity is
            // then forced to full before drawing.
            if ( !IsEnabled )
            {
                color =
                    Theme
                    .Current
                    .Disabled ( color ) ;
            }

            args
                .Graphics
                .DrawBorder (
                    color
                        .WithOpacity ( 1d ) ,
                    border ) ;

            // Base painting runs after the border is drawn.
            base .OnPaint ( args ) ;
        }

        /// <summary>
        /// Callback handed to FlagScope.Enter from OnMoveClicked; it only writes the guard flag.
        /// </summary>
        void SetUpdatingOnClick (
            bool
                value )
        {
            isUpdating =
                value ;
        }

        /// <summary>
        /// Callback handed to FlagScope.Enter from Reset; it also only writes the guard flag.
        /// </summary>
        void SetUpdatingOnReset (
            bool
                value )
        {
            isUpdating =
                value ;
        }
    }
}
