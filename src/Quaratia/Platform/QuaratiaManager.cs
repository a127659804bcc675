/*
 * Holds editor-wide settings as static state: style data for each shape category, the UI colour
 * mode, proxy and highlight colours, panel flags, and a server clock for each model. A
 * RememberedStyle value is turned into style data by GetStyleForShape. That data is then either
 * applied to a shape through ApplyStyle or turned into a list of page view models by GetViews.
 * ApplyStyle does nothing until _isUpgradeAvailable turns true through the subscription from
 * SubscribeIsUpgradeAvailable. Changing ProxyEnabled or either error colour sets
 * TokenManager.IsValid to false, and SetModelExternalClock stores a clock and then raises
 * OnModelTimestampChanged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Constants;
using Quaratia.Models;
using Quaratia.Platform;
using Quaratia.Proxy;
using Quaratia.Shapes;
using Quaratia.Utility;
using Quaratia.WebService.Utility.UserSession;

namespace Quaratia.Platform
{
    public static class QuaratiaManager
    {
        /// <summary>
        /// ApplyStyle passes this to GetModelProperty to read a shape's style properties.
        /// </summary>
        public static readonly IPropertySet<PName> StyleProperties;
        static ConnectorType _connectorType;
        static bool _isUpgradeAvailable;

        public static ConnectorType ConnectorType { get => _connectorType; set => _connectorType = value; }

        /// <summary>
        /// The callback writes each received value into _isUpgradeAvailable, and the current value
        /// is passed as the start value. The flag starts false, so styles are not applied until a
        /// true value arrives.
        /// </summary>
        public static IDisposable SubscribeIsUpgradeAvailable()
        {
            return ValueSubscription.Subscribe(val => _isUpgradeAvailable = val, _isUpgradeAvailable);
        }

        public static StyleData ConnectorStyle { get; set; }
        public static StyleData VectorStyle { get; set; }
        public static StyleData RectStyle { get; set; }
        public static StyleData TextStyle { get; set; }
        public static StyleData ShapeStyle { get; set; }
        static UiColorMode _uiColorMode;
        public static UiColorMode UiColorMode
        {
            get => _uiColorMode;
            // Every assignment calls ChangeUiColorMode, even when the value is unchanged.
            // QuaratiaHost.Current must exist by then.
            set
            {
                _uiColorMode = value;
                Quaratia.Proxy.QuaratiaHost.Current.ChangeUiColorMode();
            }
        }

        public static void ApplyConnectorStyle(object shape, IEnumerable<PName> properties)
        {
            ApplyStyle(shape, ConnectorStyle);
        }

        /// <summary>
        /// None has no style: GetStyleForShape returns null for it, so ApplyStyleForShape does
        /// nothing and GetViewForRememberedStyle returns an empty list.
        /// </summary>
        public enum RememberedStyle
        {
            None = 0,
            Vector,
            Rect,
            Text,
            Misc,
        }

        /// <summary>
        /// Misc maps to ShapeStyle rather than a same-named property. None, and any integer cast to
        /// this enum outside the named members, fall through to null.
        /// </summary>
        static StyleData GetStyleForShape(RememberedStyle value)
        {
            switch (value)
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
                    break;
            }
            return null;
        }

        public static void ApplyStyleForShape(object shape, RememberedStyle styleRef)
        {
            ApplyStyle(shape, GetStyleForShape(styleRef));
        }

        /// <summary>
        /// Both checks must pass before anything happens. When they do, shape must implement
        /// IModelElement&lt;StyleData&gt; and value must implement IVectorStyle, or the casts throw
        /// InvalidCastException.
        /// </summary>
        public static void ApplyStyle(object shape, object value)
        {
            if (_isUpgradeAvailable)
            {
                if (value != null)
                    ((IVectorStyle)value).ApplyToVectorShape(((IModelElement<StyleData>)shape).GetModelProperty(StyleProperties), true, true);
            }
        }

        public static IEnumerable<IPageViewModel> GetConnectorViews(IEnumerableLimit limit = null)
        {
            return GetViews(ConnectorStyle, limit);
        }

        public static IEnumerable<IPageViewModel> GetViewForRememberedStyle(RememberedStyle style, IEnumerableLimit limit = null)
        {
            return GetViews(GetStyleForShape(style), limit);
        }

        /// <summary>
        /// A null style gives a new empty list, so callers can always enumerate the result.
        /// Otherwise the list comes from the style's property names. LineWidth's selection then
        /// picks at most one entry, which is removed when no limit is given or the limit has no
        /// data for it. For example, with limit null, a line-width entry that is found is always
        /// dropped.
        /// </summary>
        static IEnumerable<IPageViewModel> GetViews(object style, object limit)
        {
            if (style == null)
                return new List<IPageViewModel>();

            var result = ((IVectorStyle)style).GetPropertyNames().SafeToList<IPageViewModel>();
            var widtOut = Property.LineWidth.ExternalSelection.CalculateSelectionOptimized(result);
            if (widtOut.HasValue() && (limit == null || ((ISelection<StyleData>)limit).GetDataForProperty(widtOut.Value, true) == null)) 
                result.Remove((IPageViewModel)widtOut);
            return result;
        }


        /// <summary>
        /// Works like SubscribeIsUpgradeAvailable, but feeds IsPageProperties, a public field that
        /// other code can also assign directly.
        /// </summary>
        public static IDisposable SubscribePage()
        {
            return ValueSubscription.Subscribe((show) => IsPageProperties = show, IsPageProperties);
        }

        public static bool IsPageProperties;

        public static bool IsInteractionProperties;

        public static bool IsWidgetProperties { get; set; }

        static bool _isProxyEnabled = false;
        public static bool ProxyEnabled
        {
            get => _isProxyEnabled;
            set
            {
                // Assigning the same value returns early, so the token is invalidated only on a
                // real change.
                if (_isProxyEnabled == value) return;
                _isProxyEnabled = value;
                TokenManager.IsValid = false;
            }
        }

        static string _borderColorLight;
        static string _borderColorDark;
        static string _suppressedBorderColorLight;
        static string _suppressedBorderColorDark;
        static string _marginColorLight;
        static string _marginColorDark;
        static string _paddingColorLight;
        static string _paddingColorDark;
        static string _selectionColor;

        /// <summary>
        /// Reads and writes _borderColorLight. Like ProxyEnabled, a real change sets
        /// TokenManager.IsValid to false; the suppressed, margin, padding and selection colours
        /// below do not.
        /// </summary>
        public static string ErrorColorLight
        {
            get => _borderColorLight;
            set
            {
                if (_borderColorLight == value) return;
                _borderColorLight = value;
                TokenManager.IsValid = false;
            }
        }
        public static string ErrorColorDark
        {
            get => _borderColorDark;
            set
            {
                if (_borderColorDark == value) return;
                _borderColorDark = value;
                TokenManager.IsValid = false;
            }
        }
        public static string SuppressedErrorColorLight { get => _suppressedBorderColorLight; set => _suppressedBorderColorLight = value; }
        public static string SuppressedErrorColorDark { get => _suppressedBorderColorDark; set => _suppressedBorderColorDark = value; }
        public static string MarginColorLight { get => _marginColorLight; set => _marginColorLight = value; }
        public static string MarginColorDark { get => _marginColorDark; set => _marginColorDark = value; }
        public static string PaddingColorLight { get => _paddingColorLight; set => _paddingColorLight = value; }
        public static string PaddingColorDark { get => _paddingColorDark; set => _paddingColorDark = value; }
        public static string SelectionColor { get => _selectionColor; set => _selectionColor = value; }

        /// <summary>
        /// Keyed by model Guid and safe for concurrent reads and writes. SetModelExternalClock
        /// overwrites any existing entry for the same model.
        /// </summary>
        public static readonly ConcurrentDictionary<Guid, ServerClock> ModelToServerClock = new System.Collections.Concurrent.ConcurrentDictionary<Guid, ServerClock>();
        public static void SetModelExternalClock(Guid value, object val)
        {
            // The cast throws InvalidCastException if val is not a ServerClock. The map is written
            // before the event fires, so handlers that call GetModelClock see the new clock.
            var exc = ((ServerClock)val);
            ModelToServerClock[value] = exc;
            ModelTimestampChanged(new ModelTimestampArgs(value, exc));
        }

        /// <summary>
        /// Returns null for a model with no entry. A found clock has Update called with the current
        /// UTC time on every read before it is returned.
        /// </summary>
        public static ServerClock GetModelClock(Guid value)
        {
            ServerClock result;
            if (ModelToServerClock.TryGetValue(value, out result))
                result.Update(DateTime.UtcNow);
            return result;
        }

        static readonly JustHandler<ModelTimestampArgs> _timestampChanged = new JustHandler<ModelTimestampArgs>();
        public static event EventHandler<ModelTimestampArgs> OnModelTimestampChanged
        {
            add => _timestampChanged.Add(value, true);
            remove => _timestampChanged.Remove(value);
        }
        /// <summary>
        /// The parameter is the event arguments despite its name. Handlers always receive a null
        /// sender.
        /// </summary>
        static void ModelTimestampChanged(object sender)
        {
            _timestampChanged.Invoke(null, (ModelTimestampArgs)sender);
        }
        /// <summary>
        /// Carries the model Guid and the clock that was just stored for it in ModelToServerClock.
        /// </summary>
        public class ModelTimestampArgs : EventArgs
        {
            public Guid ModelID;
            public readonly ServerClock ServerTime;

            public ModelTimestampArgs(Guid modelID, ServerClock serverTime)
            {
                ModelID = modelID;
                ServerTime = serverTime;
            }
        }
    }
}
