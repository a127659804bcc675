/*
 * Abstract base for one toolbar entry, keyed by a string. It holds display state (name, highlight,
 * expanded, rounded corners, tooltip) and a visibility flag that can be saved to client settings
 * under its key. Static helpers build a styled icon button from a command item, compose tooltip
 * text with the active shortcut, and add shortcut text to menu buttons. Subclasses hook in through
 * UpdateState, GetMenuButtons and Bind. SetVisibility is the one place that changes visibility,
 * refreshes state and saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client;
using Quaratia.Platform;
using IconButton = global::sWC.MWO;
using Theme = global::Quaratia.RP.Core.Theme;

namespace QuaratiaRP.Utility.Buttons
{
  public abstract class AToolbarButtonManager : AlignBox
  {
    /// <summary>
    /// Used as the settings name when visibility is saved, and appended by ToString.
    /// </summary>
    readonly string key;
    string displayName;
    bool highlighted;
    bool expanded;
    Quaratia.Platform.Position cornerVisibility;
    string toolTip;
    public readonly bool defaultValue;
    bool keepVisible;
    /// <summary>
    /// When true, SetVisibility writes ShowInToolbar to ClientSettings under Key.
    /// </summary>
    readonly bool saveVisibility;

    public string Key => key;

    public virtual string DisplayName
    {
      get { return displayName; }
      set { displayName = value; }
    }

    public bool Highlighted
    {
      get { return highlighted; }
      set { highlighted = value; }
    }

    public virtual bool Expanded
    {
      get { return expanded; }
      set { expanded = value; }
    }

    public virtual Quaratia.Platform.Position CornerVisibility
    {
      get { return cornerVisibility; }
      set { cornerVisibility = value; }
    }

    public string ToolTipText
    {
      get
      {
        // With no explicit tooltip, the current DisplayName is returned, so overriding DisplayName
        // also changes the tooltip.
        if( toolTip == null )
          return DisplayName;

        return toolTip;
      }
      // Every occurrence of the localized string is removed from the assigned text before it is
      // stored.
      set { toolTip = value.Replace( Strings.Get( 31118 ), "" ); }
    }

    public bool KeepVisible
    {
      get { return keepVisible; }
      private set { keepVisible = value; }
    }

    /// <summary>
    /// True when the element is visible or when it is kept visible while hidden; this combined
    /// value is what gets saved.
    /// </summary>
    public bool ShowInToolbar
    {
      get
      {
        if( IsVisible() )
          return true;

        return KeepVisible;
      }
    }

    /// <summary>
    /// Visible is set first so that UpdateState runs only for a now-visible button and the saved
    /// value reflects both new flags; e.g. visible=false with keep=true saves true.
    /// </summary>
    public void SetVisibility( bool visible, bool keep )
    {
      Visible = visible;

      if( KeepVisible != keep )
        KeepVisible = keep;

      if( Visible )
        UpdateState();

      if( saveVisibility )
        ClientSettings.SetBool( Key, ShowInToolbar );
    }

    public virtual void UpdateState()
    {
    }

    /// <summary>
    /// Pads only when the image is smaller than the target in width or height; the padding is
    /// target minus image, e.g. a 16x16 image with a 20x20 target gets 4x4 padding.
    /// </summary>
    protected static void PadToSize( object button, ElementSize size )
    {
      var imageSize = ( (IconButton)button ).Image.Size;

      if( imageSize.Width < size.Width || imageSize.Height < size.Height )
        ( (IconButton)button ).SetImagePadding( size - ( (IconButton)button ).Image.Size );
    }

    /// <summary>
    /// The button starts at zero size; corner rounding, radius 3 and zero margin apply only when
    /// rounded is true, while hover, border and background are turned off and micro size is set in
    /// every case.
    /// </summary>
    protected static IconButton CreateButton( object command, Quaratia.Platform.Position corners = Quaratia.Platform.Position.None, bool withToolTip = true, bool rounded = true )
    {
      var button = new IconButton( ( (CommandItem)command ).GetIcon(), new ElementSize( 0, 0 ), false, true, null );
      button.SetContext( ControlContext.MainToolbar );

      if( withToolTip )
        button.ToolTip = GetToolTip( command );

      if( rounded )
      {
        button.SetRoundedCorners( corners );
        button.SetCornerRadius( 3 );
        button.SetMargin( new ElementSize( 0, 0 ) );
      }

      button.SetShowHover( false );
      button.SetShowBorder( false );
      button.SetShowBackground( false );
      button.SetControlSize( ControlSize.Micro );

      return button;
    }

    /// <summary>
    /// A single-key shortcut is used when allowed and defined; otherwise the command's regular
    /// shortcut is used. The command's tooltip is preferred, with its label as the fallback text.
    /// </summary>
    protected static string GetToolTip( object command )
    {
      var item = (CommandItem)command;

      KeyShortcut shortcutKey = null;
      if( ClientSettings.AllowSingleKeyShortcuts )
        shortcutKey = item.Info.GetSingleKeyShortcut();
      if( shortcutKey == null )
        shortcutKey = item.Info.Shortcut;

      var text = item.GetToolTip();
      if( text == null )
        text = item.GetLabel();

      return ShortcutText.Append( text, shortcutKey, true );
    }

    public virtual IEnumerable<MenuButton> GetMenuButtons()
    {
      return Enumerable.Empty<MenuButton>();
    }

    /// <summary>
    /// Picks the shortcut the same way as GetToolTip, but appends it to the menu button's existing
    /// label with the flag false instead of true.
    /// </summary>
    protected static void ApplyShortcut( object menuButton, object command )
    {
      var item = (CommandItem)command;

      KeyShortcut shortcutKey = null;
      if( ClientSettings.AllowSingleKeyShortcuts )
        shortcutKey = item.Info.GetSingleKeyShortcut();
      if( shortcutKey == null )
        shortcutKey = item.Info.Shortcut;

      ( (MenuButton)menuButton ).Label.Text = ShortcutText.Append( ( (MenuButton)menuButton ).Label.Text, shortcutKey, false );
      ( (Element)menuButton ).Font = Theme.Current().GetMenuFont();
      ( (Element)menuButton ).Visible = true;
    }

    public override string ToString()
    {
      return base.ToString() + Strings.Get( 13082 ) + Key;
    }

    /// <summary>
    /// No-op by default; subclasses override it to attach a command.
    /// </summary>
    public virtual void Bind( CommandItem command )
    {
    }
  }
}
