/*
 * Horizontal split control that pairs an editable value field (ActualSizeButton) with a zoom menu
 * group (FitButton) and keeps their values in sync in both directions. The constructor configures
 * both controls, gives them the same tooltip from settingsSaveKey, and orders them by
 * actualSizeFirst. A new FitButton value is written into the field while the updating flag is
 * raised, so the field's text handler does not echo it back. Non-blank typed text and commits go
 * the other way, and style changes on the field are copied onto FitButton.
 */
using System;
using Quaratia.Platform;
using TextUtil = global::MelsaVan.StringExtensions;

namespace QuaratiaRP.Utility.Buttons
{
  public class AWindowTopButtonGroup : SplitButton
  {
    public readonly MenuItemGroup FitButton;
    public readonly WipButton ActualSizeButton;
    /// <summary>
    /// True only while FitButton's value is being copied into the field.
    /// </summary>
    bool updating;

    public AWindowTopButtonGroup( string settingsSaveKey,
                                  double fitPadding,
                                  double actualSizePadding,
                                  double zoomPadding,
                                  bool stickyMode,
                                  double actualSizeWidth,
                                  double fitButtonZoom = 1,
                                  bool actualSizeFirst = false,
                                  double actualSizeButtonWidth = 122 )
      : base( true, 0, true, null )
    {
      Vertical = false;
      SetToolTipDelay( 8 );

      ActualSizeButton = new WipButton( true );
      ActualSizeButton.SetLightWeight( true );
      // Both controls get the same X padding (fitPadding) and Y padding (actualSizePadding).
      ActualSizeButton.SetPaddingX( fitPadding );
      ActualSizeButton.SetPaddingY( actualSizePadding );
      ActualSizeButton.SetSelectOnFocus( false );
      ActualSizeButton.Text = Strings.Get( 31112 );
      ActualSizeButton.Width = actualSizeWidth;
      ActualSizeButton.SetBorder( new Box( 0, 0, 0, 2 ) );
      ActualSizeButton.ToolTip = AccessibleText.GetLabel( settingsSaveKey );
      // The placeholder is shown only in sticky mode; otherwise it is empty.
      ActualSizeButton.SetPlaceholder( stickyMode ? Strings.Get( 18342 ) : "" );
      ActualSizeButton.SetStep( fitButtonZoom );

      var fitButton = new ZoomMenuItemGroup();
      fitButton.SetPaddingX( fitPadding );
      fitButton.SetPaddingY( actualSizePadding );
      fitButton.SetMenuPadding( zoomPadding );
      // The field's width comes from actualSizeWidth and the fit group's from
      // actualSizeButtonWidth, which defaults to 122.
      fitButton.Width = actualSizeButtonWidth;
      fitButton.ToolTip = AccessibleText.GetLabel( settingsSaveKey );
      this.FitButton = fitButton;

      if(actualSizeFirst)
        SetItems( new Element[] { ActualSizeButton, FitButton } );
      else
        SetItems( new Element[] { FitButton, ActualSizeButton } );

      // Handlers are attached after SetItems, so the initial setup raises no sync events.
      FitButton.ValueChanged += OnFitButtonValueChanged;
      ActualSizeButton.StyleChanged += OnActualSizeButtonStyleChanged;
      ActualSizeButton.Committed += OnActualSizeButtonCommitted;
      ActualSizeButton.TextChanged += OnActualSizeButtonTextChanged;
    }

    void OnActualSizeButtonTextChanged( object sender, EventArgs e )
    {
      if ( updating )
        return;

      // Blank text is ignored, so clearing the field leaves FitButton's value unchanged until
      // something is entered or committed.
      if ( TextUtil.IsBlank( ActualSizeButton.Text ) )
        return;

      FitButton.Value = ActualSizeButton.Value;
    }

    void OnFitButtonValueChanged( object sender, EventArgs e )
    {
      // The flag wraps the assignment so the TextChanged raised by setting the field's value does
      // not write back to FitButton.
      updating = true;
      ActualSizeButton.Value = FitButton.Value;
      updating = false;
    }

    void OnActualSizeButtonStyleChanged( object sender, EventArgs e )
    {
      FitButton.SetStyle( ActualSizeButton.GetStyle() );
    }

    void OnActualSizeButtonCommitted( object sender, EventArgs e )
    {
      // A commit copies the value even when the text is blank or a sync is in progress, unlike the
      // TextChanged path.
      FitButton.Value = ActualSizeButton.Value;
    }
  }
}
