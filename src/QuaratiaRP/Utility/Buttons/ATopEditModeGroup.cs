/*
 * Toolbar group that shows a list of button managers in a centered inner split-button group above
 * a caption. The constructor resets each button, refreshes its state and subscribes to its
 * visibility changes. Each change recomputes whether the group is shown and which visible buttons
 * get rounded ends. Its menu buttons are the buttons' own menu buttons, in list order. The inner
 * group paints separators between visible items and lays itself out again when a button's layout
 * changes.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using RectangleD = global::Geometry.Rect;

namespace QuaratiaRP.Utility.Buttons
{
  public partial class ATopEditModeGroup : ToolbarGroup
  {
    /// <summary>
    /// The caller's list instance is kept, not copied.
    /// </summary>
    readonly List<AToolbarButtonManager> buttons;
    readonly ButtonsGroup innerButtonsGroup;

    public List<AToolbarButtonManager> Buttons
    {
      get { return buttons; }
    }

    ButtonsGroup InnerButtonsGroup
    {
      get { return innerButtonsGroup; }
    }

    public ATopEditModeGroup( string displayName, List<AToolbarButtonManager> buttons ) : base(displayName, displayName, false, false)
    {
      this.buttons = buttons;
      // Visibility is accumulated as an OR over the buttons, so an empty list leaves the group
      // hidden.
      bool visible = false;

      Buttons.ForEach( button =>
      {
        button.Highlighted = false;
        button.Expanded = false;
        button.UpdateState();
        button.VisibilityChanged += OnButtonVisibilityChanged;
        visible |= button.IsVisible();
      } );
      Visible = visible;
      // Must follow setting Visible, because UpdateCorners does nothing while the group is hidden.
      UpdateCorners();
      this.innerButtonsGroup = new ButtonsGroup( Buttons );

      var alignBox = new AlignBox( LayoutAlignment.Center, LayoutAlignment.Center, default( Box ) );
      alignBox.Content = InnerButtonsGroup;
      Content = ToolbarGroup.Stack( new Element[] { alignBox, CreateCaption() } );
    }

    private void OnButtonVisibilityChanged( object sender, EventArgs e )
    {
      Visible = Sequence.Any<AToolbarButtonManager>( Buttons, b => b.IsVisible() );
      UpdateCorners();
    }

    private void UpdateCorners()
    {
      if( !IsVisible() )
        return;

      // Only visible buttons are reassigned; hidden ones keep their last corner setting.
      AToolbarButtonManager[] buttonsArray = Sequence.ToArray<AToolbarButtonManager>( Sequence.Where<AToolbarButtonManager>( Buttons, b => b.IsVisible() ) );
      int last = buttonsArray.Length - 1;

      // A lone visible button is rounded on all corners; with three, the first gets BottomLeft,
      // the last TopRight and the middle one None.
      if( last == 0 )
      {
        buttonsArray[0].CornerVisibility = Position.All;
        return;
      }

      buttonsArray[0].CornerVisibility = Position.BottomLeft;
      buttonsArray[last].CornerVisibility = Position.TopRight;

      for( int i = 1; i < last; i++ )
        buttonsArray[i].CornerVisibility = Position.None;
    }

    public override IEnumerable<MenuButton> GetMenuButtons()
    {
      return Sequence.SelectMany<AToolbarButtonManager, MenuButton>( Buttons, button => button.GetMenuButtons(), false );
    }

    private partial class ButtonsGroup : SplitButton
    {
      private void OnButtonLayoutChanged( object sender, EventArgs e )
      {
        UpdateLayout( false, false );
      }

      public override void OnPaint( PaintContext context )
      {
        base.OnPaint( context );

        Canvas canvas = context.GetCanvas();
        RectangleD bounds = GetBounds();
        IEnumerable<Element> items = GetItems();
        // Separators are drawn only between visible items, so hidden buttons leave no gap marks.
        GroupPainter.PaintSeparators( canvas, bounds, Sequence.ToArray<Element>( Sequence.Where<Element>( items, item => item.IsVisible() ) ), GetStyle() );
      }

      private void AttachButton( AToolbarButtonManager button )
      {
        button.LayoutChanged += OnButtonLayoutChanged;
      }
    }
  }
}
