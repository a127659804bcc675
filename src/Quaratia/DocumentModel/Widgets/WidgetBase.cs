/*
 * Shared behaviour for document widgets: naming, state flags, visibility and placement. Display
 * names come from the widget's Name or, for text rectangles, from their text, combined with the
 * friendly type name and resource strings. The Disabled, Selected and Error flags each raise an
 * overridable hook that invalidates iIpT, unless the widget is suspended. Visibility is worked out
 * at several levels: the widget's own flag, its parent widget chain, its parent layer, per-view
 * state and settings. Several of these checks recurse up through parents, so they depend on
 * GetParentWidget and GetParentLayer ending at a root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TextUtil = global::MelsaVan.StringExtensions;

namespace Quaratia.DocumentModel.Widgets {
    public abstract partial class WidgetBase : ModelCore.ModelObject, ModelCore.IAnnotatable, ModelCore.IWidget, ModelCore.IObjectNode {
        public bool HasConnectorAt(Geometry.Point2D point) {
            // Maps every connector point to its location and compares each one to the point with
            // object.Equals, so it matches on value equality rather than on the same instance.
            return ((IEnumerable<Quaratia.DocumentModel.Objects.ConnectorPoint>)ConnectorPoints.Values)
                .Select<Quaratia.DocumentModel.Objects.ConnectorPoint, Geometry.Point2D>(GetConnectorLocation)
                .Any(location => object.Equals(location, point));
        }

        public virtual bool CanAnnotate {
            get {
                return true;
            }
        }

        public virtual Quaratia.Platform.FootnoteOrientation FootnoteOrientation {
            get {
                return Quaratia.Platform.FootnoteOrientation.OnCorner;
            }
        }

        public virtual Quaratia.Platform.Controls.Capabilities Capabilities {
            get {
                return Quaratia.Platform.Controls.Capabilities.None;
            }
        }

        protected void SetCapabilities(Quaratia.Platform.Controls.Capabilities capabilities) {
            // A contained widget takes no capabilities of its own; the call does nothing for it.
            if (IsContained) {
                return;
            }
            if (MyStyle != null) {
                MyStyle.Capabilities = capabilities;
            }
            // After the style, the same capabilities value is copied onto every entry in xIpA.
            foreach (var entry in xIpA) {
                entry.Value.Capabilities = capabilities;
            }
        }

        public string DisplayName {
            get {
                // When there is no short name, the friendly type name is wrapped in resource
                // strings as a fallback label.
                string name = ShortName;
                if (name != null) {
                    return name;
                }
                return Quaratia.Resources.Strings.Get(52480) + FriendlyTypeName + Quaratia.Resources.Strings.Get(21124);
            }
        }

        public string NameWithType {
            get {
                // ShortName may be null here, so concatenation yields only the separator and the
                // type text in that case.
                return ShortName + Quaratia.Resources.Strings.Get(21116) + FriendlyTypeName + Quaratia.Resources.Strings.Get(21124);
            }
        }

        private string ShortName {
            get {
                // A non-empty Name always wins; text content is only a fallback, and only for
                // TextRectObject instances.
                if (!string.IsNullOrEmpty(Name)) {
                    return Name;
                }
                Quaratia.DocumentModel.Objects.TextRectObject textObject = this as Quaratia.DocumentModel.Objects.TextRectObject;
                if (textObject is null) {
                    return null;
                }
                if (TextUtil.IsBlank(textObject.OriginalText)) {
                    return null;
                }
                string text = textObject.OriginalText;
                if (text == null) {
                    return null;
                }
                // The text is cut with TextUtil.First using 20 as the limit, then passed to
                // TextUtil.Clean along with a resource string.
                return TextUtil.Clean(TextUtil.First(text, 20), Quaratia.Resources.Strings.Get(3272));
            }
        }

        ModelCore.IObjectOwner ModelCore.IObjectNode.Owner {
            get {
                // Returns null when the owner does not implement IObjectOwner, because of the "as"
                // cast.
                return GetOwner() as ModelCore.IObjectOwner;
            }
        }

        public virtual string FriendlyTypeName {
            get {
                return TypeNames.ToFriendlyName(ActualTypeName);
            }
        }

        public string TypeWithName {
            get {
                // With no usable Name, only the type name is shown, so there is no empty pair of
                // brackets or separators.
                if (!TextUtil.HasText(Name)) {
                    return FriendlyTypeName;
                }
                return string.Concat(FriendlyTypeName, Quaratia.Resources.Strings.Get(21116), Name, Quaratia.Resources.Strings.Get(21124));
            }
        }

        public virtual IEnumerable<ModelCore.IObjectNode> SubObjects {
            get {
                // A fresh empty array on each call; subclasses with children override this.
                return new ModelCore.ObjectNode[0];
            }
        }

        public virtual string ActualTypeName {
            get {
                return TypeName;
            }
        }

        public virtual void Refresh() {
        }

        public bool HasDisabledAncestor {
            get {
                // Layers are checked first and panels only if no layer matches; Any stops at the
                // first disabled ancestor.
                if (GetAncestorLayers().Any(layer => layer.Disabled)) {
                    return true;
                }
                return GetAncestorPanels().Any(panel => panel.Disabled);
            }
        }

        public bool Disabled {
            get {
                // A contained widget reports its parent widget's state rather than its own stored
                // value.
                if (IsContained) {
                    return GetParentWidget().Disabled;
                }
                return DI2e.Value;
            }
            set {
                // The hook fires only on a real change, and is skipped while suspended, so batched
                // updates do not invalidate repeatedly.
                if (DI2e.Value != value) {
                    DI2e.Value = value;
                    if (!IsSuspended()) {
                        OnDisabledChanged();
                    }
                }
            }
        }

        protected internal virtual void OnDisabledChanged() {
            // Passes true to Invalidate, as do the Selected and Error hooks below.
            iIpT.Invalidate(true);
        }

        public bool HasSelectedAncestor {
            get {
                if (GetAncestorLayers().Any(layer => layer.Selected)) {
                    return true;
                }
                return GetAncestorPanels().Any(panel => panel.Selected);
            }
        }

        public bool Selected {
            get {
                return BI20.Value;
            }
            set {
                // Same guard as Disabled: unchanged values and suspended widgets raise no hook.
                if (BI20.Value != value) {
                    BI20.Value = value;
                    if (!IsSuspended()) {
                        OnSelectedChanged();
                    }
                }
            }
        }

        protected internal virtual void OnSelectedChanged() {
            iIpT.Invalidate(true);
        }

        public bool HasErrorAncestor {
            get {
                if (GetAncestorLayers().Any(layer => layer.Error)) {
                    return true;
                }
                return GetAncestorPanels().Any(panel => panel.Error);
            }
        }

        public bool Error {
            get {
                return hI2W.Value;
            }
            set {
                // Follows the same change-then-notify pattern as Disabled and Selected.
                if (hI2W.Value != value) {
                    hI2W.Value = value;
                    if (!IsSuspended()) {
                        OnErrorChanged();
                    }
                }
            }
        }

        protected internal virtual void OnErrorChanged() {
            iIpT.Invalidate(true);
        }

        public event EventHandler VisibleChanged {
            add {
                // The handler list is created lazily on the first subscription, so widgets nobody
                // listens to carry none.
                if (gI2X == null) {
                    gI2X = new ModelCore.WeakHandlerList();
                }
                gI2X.Add(value, true);
            }
            remove {
                ModelCore.WeakHandlerList handlers = gI2X;
                if (handlers != null) {
                    handlers.Remove(value);
                }
            }
        }

        public virtual void OnVisibleChanged() {
            ModelCore.WeakHandlerList handlers = gI2X;
            // Copies the field to a local first, so a concurrent removal that clears the field
            // cannot cause a null dereference mid-call.
            if (handlers != null) {
                handlers.Invoke(this, EventArgs.Empty);
            }
        }

        public bool Visible {
            get {
                // The own flag is checked first; when it is set, the result is the parent widget's
                // Visible, recursively, up to a widget with no parent.
                if (!iI2Z.Value) {
                    return false;
                }
                WidgetBase parent = GetParentWidget();
                if (parent is null) {
                    return true;
                }
                return parent.Visible;
            }
            set {
                if (iI2Z.Value != value) {
                    // NotifyChanging runs before the stored value changes, so listeners see the
                    // old state.
                    NotifyChanging(false, true);
                    iI2Z.Value = value;
                    // When the stored value is overridden, the change event is not raised.
                    if (!iI2Z.Overridden) {
                        OnVisibleChanged();
                    }
                }
            }
        }

        public bool IsEffectivelyVisible {
            get {
                // Computed only while pI2S has no value; afterwards the stored result is returned.
                // It starts as true and is set to false by the first failing check: own flags,
                // then parent widget, then parent layer.
                if (!pI2S.HasValue) {
                    pI2S = new bool?(true);
                    if (!Visible || !Placed || !VisibleFromSettings) {
                        pI2S = new bool?(false);
                    } else {
                        WidgetBase parent = GetParentWidget();
                        if (parent != null && !parent.IsEffectivelyVisible) {
                            pI2S = new bool?(false);
                        } else {
                            Quaratia.DocumentModel.Objects.Layer layer = GetParentLayer();
                            if (layer != null && !layer.IsEffectivelyVisible) {
                                pI2S = new bool?(false);
                            }
                        }
                    }
                }
                return pI2S.Value;
            }
        }

        public bool IsDisplayed() {
            // UnplacedOverride lets an unplaced widget still count as displayed.
            if (!Placed && !UnplacedOverride) {
                return false;
            }
            if (!VisibleFromSettings) {
                return false;
            }
            WidgetBase parent = GetParentWidget();
            // A parent widget takes precedence; the layer is consulted only for widgets without
            // one.
            if (!(parent is null)) {
                return parent.IsDisplayed();
            }
            Quaratia.DocumentModel.Objects.Layer layer = GetParentLayer();
            if (!(layer is null)) {
                return layer.IsEffectivelyVisible;
            }
            return true;
        }

        private bool ViewStateVisible {
            get {
                return GetViewState().Visible;
            }
            set {
                GetViewState().Visible = value;
            }
        }

        public bool ShownInView {
            get {
                if (!ViewStateVisible) {
                    return false;
                }
                // Non-original widgets skip the layer check, so for them only the view state
                // decides.
                if (!IsOriginal()) {
                    return true;
                }
                return IsLayerShown;
            }
            set {
                ViewStateVisible = value;
            }
        }

        public virtual bool ForceVisible {
            get {
                // Only the original stores the flag in wI2u; any other widget reads it from
                // GetOriginal.
                if (IsOriginal()) {
                    return wI2u;
                }
                return GetOriginal().ForceVisible;
            }
            set {
                if (IsOriginal()) {
                    if (wI2u != value) {
                        wI2u = value;
                        // Views are updated only when the view state hides the widget, since
                        // forcing a visible widget changes nothing.
                        if (!IsVisibleInViewState) {
                            UpdateViews(new ModelCore.ViewInfo[] { GetCurrentView() });
                        }
                    }
                    return;
                }
                // A non-original widget forwards the value to its parent widget, if there is one,
                // instead of storing it.
                if (GetParentWidget() != null) {
                    GetParentWidget().ForceVisible = value;
                }
            }
        }

        public bool IsVisibleInViewState {
            get {
                return ViewStateVisible;
            }
        }

        public bool IsLayerShown {
            get {
                Quaratia.DocumentModel.Objects.Layer layer = GetParentLayer();
                // Falls through in order: no layer, no page, or the page's root layer all count as
                // shown; otherwise the layer's own ShownInView, then IsTerminalParent, decides.
                if (layer == null) {
                    return true;
                }
                if (GetPage() == null) {
                    return true;
                }
                if (layer == GetPage().GetRootLayer()) {
                    return true;
                }
                if (layer.ShownInView) {
                    return true;
                }
                return layer.IsTerminalParent;
            }
        }

        public bool IsPlacedInTree {
            get {
                Quaratia.DocumentModel.Objects.Layer layer = GetParentLayer();
                // An unplaced widget is never in the tree; otherwise the answer recurses up the
                // layers until a widget or layer has no parent layer.
                if (!Placed) {
                    return false;
                }
                if (layer == null) {
                    return true;
                }
                return layer.IsPlacedInTree;
            }
        }

        public virtual bool UnplacedOverride {
            get {
                return TI2K;
            }
            set {
                // NotifyChanging is called only on a real change, passing false for both
                // arguments, unlike the Visible setter, which passes true for the second.
                if (TI2K != value) {
                    TI2K = value;
                    NotifyChanging(false, false);
                }
            }
        }
    }
}
