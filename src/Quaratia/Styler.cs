/*
 * Keeps process-wide styling state in static members: the implicit style nodes for connectors,
 * shapes, text, rectangles and vectors, named style strings, proxy flags, and a Guid-keyed
 * registry of custom style sources. SetBaseStyle pushes a container's inherited properties into an
 * implicit style node, but only while _updatingStyles is set through UpdatingStyles.
 * StylesForSource walks a node's path to its root and removes the base style container entry when
 * the caller's style option cannot find it. Assigning a new value to DialogStyle,
 * TextPlaceholderStyle or ProxyEnabled marks StyleCache invalid, and registering a custom source
 * raises a weak event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Model;
using Quaratia.Model.Style;
using Quaratia.Platform;
using Quaratia.Utility;
using Quaratia.ViewModel.Widget;

namespace Quaratia
{
  public abstract class Styler
  {
    public enum RememberedStyle
    {
      None,
      Vector,
      Rect,
      Text,
      Misc
    }

    /// <summary>
    /// Holds the connector implicit style properties plus BASE_STYLE and LINE_ENDS; SetBaseStyle
    /// reads exactly these values from the container.
    /// </summary>
    public static readonly ParameterKey<PName> inheritPropListKey =
      new ParameterKey<PName>(StyleUtils.connectorImplicitStyleProps).Union(new[] { PName.BASE_STYLE, PName.LINE_ENDS }).ToParameterKey();

    public static ConnectorType ConnectorType { get; set; }

    private static bool _updatingStyles;

    /// <summary>
    /// Hands ScopedValue a setter for _updatingStyles along with the flag's current value;
    /// SetBaseStyle does nothing unless that flag is true.
    /// </summary>
    public static IDisposable UpdatingStyles()
    {
      return ScopedValue.Set(value => _updatingStyles = value, _updatingStyles);
    }

    public static ImplicitStyleNode ConnectorStyle { get; set; }

    public static ImplicitStyleNode ShapeStyle { get; set; }

    public static ImplicitStyleNode TextStyle { get; set; }

    public static ImplicitStyleNode RectStyle { get; set; }

    public static ImplicitStyleNode VectorStyle { get; set; }

    private static UiColorMode _uiColorMode;

    public static UiColorMode UiColorMode
    {
      get => _uiColorMode;
      // There is no equality check here, so every assignment makes the shell refill its paints,
      // even when the mode is unchanged.
      set
      {
        _uiColorMode = value;
        AxShell.Current.RefillPaintsUsingCurrentMode();
      }
    }

    public static bool IsProxyingStyles;

    public static bool SuppressStyleUpdates;

    public static readonly ConcurrentDictionary<Guid, WidgetViewModelBase> CustomStyleSources = new ConcurrentDictionary<Guid, WidgetViewModelBase>();

    private static readonly WeakEvent<CustomStyleSourceUpdatedArgs> _customStyleUpdated = new WeakEvent<CustomStyleSourceUpdatedArgs>();

    /// <summary>
    /// The event context is ignored, and the base is always ConnectorStyle.
    /// </summary>
    public static void SetImplicitPropertyBase(object sender, IEnumerable<PName> eventContext)
    {
      SetBaseStyle(sender, ConnectorStyle);
    }

    /// <summary>
    /// Misc maps to ShapeStyle. None and any other value give null, which SetBaseStyle treats as a
    /// no-op and StylesForSource treats as an empty list.
    /// </summary>
    private static ImplicitStyleNode StyleForName(RememberedStyle rName)
    {
      switch (rName)
      {
        case RememberedStyle.Vector:
          return VectorStyle;
        case RememberedStyle.Rect:
          return RectStyle;
        case RememberedStyle.Text:
          return TextStyle;
        case RememberedStyle.Misc:
          return ShapeStyle;
        default:
          return null;
      }
    }

    public static void RestoreDefaultImplicitStyle(object styleContainer, RememberedStyle rStyle)
    {
      SetBaseStyle(styleContainer, StyleForName(rStyle));
    }

    public static void SetBaseStyle(object styleContainer, object styleSource)
    {
      // The casts throw if the source is not an ImplicitStyleNode or the container is not an
      // IPropertyContainer<ImplicitStyleNode>.
      if (_updatingStyles && styleSource != null)
      {
        ((ImplicitStyleNode)styleSource).ApplyProperties(((IPropertyContainer<ImplicitStyleNode>)styleContainer).GetPropertyValues(inheritPropListKey), true, true);
      }
    }

    public static IEnumerable<IScopeNode> StylesForConnector(IStyleContainer styleOption = null)
    {
      return StylesForSource(ConnectorStyle, styleOption);
    }

    public static IEnumerable<IScopeNode> StylesForStyleType(RememberedStyle rStyle, IStyleContainer styleOption = null)
    {
      return StylesForSource(StyleForName(rStyle), styleOption);
    }

    private static IEnumerable<IScopeNode> StylesForSource(ImplicitStyleNode localCachedStyle, IStyleContainer styleOption)
    {
      if (localCachedStyle == null)
      {
        return new List<IScopeNode>();
      }
      // ToList gives a separate list, so the Remove below does not touch the node's own path.
      List<IScopeNode> localStyles = localCachedStyle.PathToRoot().ToList();
      var baseContainerId = StyleUtils.FindFirstBaseStyleContainerId(localStyles);
      if (baseContainerId.IsSome())
      {
        // The base container is kept only when a style option is given and its FindStyleContainer
        // call returns a match. A null option always drops it.
        if (styleOption == null || styleOption.FindStyleContainer(baseContainerId.Value, true) == null)
        {
          localStyles.Remove((IScopeNode)baseContainerId);
        }
      }
      return localStyles;
    }

    public static IDisposable ProxyingStyles()
    {
      return ScopedValue.Set(value => IsProxyingStyles = value, IsProxyingStyles);
    }

    /// <summary>
    /// This auto-property is separate from ProxyEnabled below, and setting it does not invalidate
    /// StyleCache.
    /// </summary>
    public static bool ProxyingEnabled { get; set; }

    private static bool _proxyEnabled;

    public static bool ProxyEnabled
    {
      get => _proxyEnabled;
      set
      {
        if (_proxyEnabled == value)
        {
          return;
        }
        _proxyEnabled = value;
        StyleCache.IsValid = false;
      }
    }

    private static string _dialogStyle;

    public static string DialogStyle
    {
      get => _dialogStyle;
      set
      {
        if (_dialogStyle != value)
        {
          _dialogStyle = value;
          StyleCache.IsValid = false;
        }
      }
    }

    private static string _textPlaceholderStyle;

    public static string TextPlaceholderStyle
    {
      get => _textPlaceholderStyle;
      set
      {
        if (_textPlaceholderStyle != value)
        {
          _textPlaceholderStyle = value;
          StyleCache.IsValid = false;
        }
      }
    }

    /// <summary>
    /// Unlike DialogStyle and TextPlaceholderStyle, these setters leave StyleCache valid.
    /// </summary>
    public static string ListBoxStyle { get; set; }

    public static string ListDividerStyle { get; set; }

    public static string InputPlaceholderStyle { get; set; }

    public static string TextLinkStyle { get; set; }

    public static string InputInvalidStyle { get; set; }

    public static string CheckboxInvalidStyle { get; set; }

    public static string RadioInvalidStyle { get; set; }

    public static void AddUpdatedStyleSource(Guid id, object source)
    {
      // The indexer replaces any existing entry for the same id. The event below is raised for new
      // entries and replacements alike.
      CustomStyleSources[id] = (WidgetViewModelBase) source;
      RaiseUpdatedStyleSource(new CustomStyleSourceUpdatedArgs(id, (WidgetViewModelBase) source));
    }

    public static WidgetViewModelBase GetStyleSource(Guid id)
    {
      // On a miss TryGetValue leaves targetWidget null, so the method returns null. On a hit it
      // stamps the widget's modifiedTime with the current UTC time.
      if (CustomStyleSources.TryGetValue(id, out WidgetViewModelBase targetWidget))
      {
        targetWidget.modifiedTime = DateTime.UtcNow;
      }
      return targetWidget;
    }

    public static event EventHandler<CustomStyleSourceUpdatedArgs> CustomStyleSourceUpdated
    {
      add => _customStyleUpdated.Add(value, true);
      remove => _customStyleUpdated.Remove(value);
    }

    private static void RaiseUpdatedStyleSource(object args)
    {
      // Subscribers receive a null sender, because the event belongs to the static class.
      _customStyleUpdated.Raise(null, (CustomStyleSourceUpdatedArgs) args);
    }

    public class CustomStyleSourceUpdatedArgs : EventArgs
    {
      public Guid targetId;
      public readonly WidgetViewModelBase source;

      public CustomStyleSourceUpdatedArgs(Guid targetId, WidgetViewModelBase source)
      {
        this.targetId = targetId;
        this.source = source;
      }
    }
  }
}
