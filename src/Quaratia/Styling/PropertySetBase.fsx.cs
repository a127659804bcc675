/*
 * Keeps a list of styles and resolves each property by walking the list from index 0 upward. For
 * every style it checks that style's own value, then its BaseStyle's value, and falls back to
 * DefaultStyle if nothing matches. Resolved values are cached in Resolved. Writes go only to the
 * style at HeadIndex, after which RefreshProp recomputes that cache entry against the Inherited
 * stack. Changes are reported through PropertiesChanged. Outside a batch each name is raised at
 * once; inside a batch opened by BeginBatch, names are collected in pendingChanges and raised
 * together by EndBatch.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform.Controls;

namespace Quaratia.Styling {
    public class StyleStack<TStyle> : List<TStyle>, fO8A.cO8O where TStyle : CO4U.gO41 {
        /// <summary>
        /// Index of the style that receives every write. Head reads base[HeadIndex], so an index
        /// outside the list throws.
        /// </summary>
        private int headIndex;
        /// <summary>
        /// Created lazily on the first subscription. Until then OnPropertiesChanged returns without
        /// raising anything.
        /// </summary>
        private lIy9.WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<PName>> changedHandlers;
        /// <summary>
        /// Non-null only while a batch is open. MarkChanged uses this to choose between raising an
        /// event immediately and deferring the name.
        /// </summary>
        private zVPW.PVPe<PName> pendingChanges;
        /// <summary>
        /// Cache of resolved properties keyed by name. GetProp fills it; UpdateResolved and
        /// ResetProp overwrite entries; Invalidate and ClearResolved drop entries so the next
        /// GetProp resolves them again.
        /// </summary>
        public readonly Dictionary<PName, tA1v.lA1f> Resolved = new Dictionary<Quaratia.Constants.PName, tA1v.lA1f>();
        /// <summary>
        /// When false, UpdateResolved caches the head's own property without consulting other
        /// styles, and RefreshAll does nothing.
        /// </summary>
        private bool resolveInheritance = true;

        public StyleStack(params TStyle[] styles) {
            base.AddRange(eVaz.mVap.DVkI<TStyle>(styles));
        }

        public StyleStack(IEnumerable<TStyle> styles) {
            base.AddRange(eVaz.mVap.DVkI<TStyle>(styles));
        }

        public virtual StyleStack<TStyle> Create() => new StyleStack<TStyle>();

        public TStyle DefaultStyle => (TStyle) Head.DefaultStyle;

        public Capabilities Capabilities => Head.Capabilities;

        public int HeadIndex {
          get => headIndex;
          set => headIndex = value;
        }

        public TStyle Head => base[HeadIndex];

        /// <summary>
        /// A new stack is built on every access, so its HeadIndex is 0 and its Resolved cache
        /// starts empty. Each lookup through it therefore resolves from scratch.
        /// </summary>
        private StyleStack<TStyle> Inherited {
          get {
            var inherited = new StyleStack<TStyle>(eVaz.mVap.qVCM<TStyle>(this, HeadIndex + 1));
            // The head's BaseStyle goes to the front, so it is checked before any style passed in
            // with HeadIndex + 1.
            if (Head.BaseStyle != null) inherited.Insert(0, (TStyle) Head.BaseStyle);
            return inherited;
          }
        }

        public IEnumerable<TStyle> FromHead => eVaz.mVap.qVCM<TStyle>(this, HeadIndex);

        public void AddStyle(TStyle style) {
          if (style == null) return;
          Add(style);
        }

        /// <summary>
        /// A null sequence counts as all empty.
        /// </summary>
        public static bool AllEmpty(IEnumerable<TStyle> styles) => styles != null ? eVaz.mVap.All<TStyle>(styles, style => style.IsEmpty()) : true;

        public bool ContainsStyle(TStyle style) {
          return eVaz.mVap.AV7e<TStyle>(this, s => s == style || s.BaseStyle == style);
        }

        public event EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>> PropertiesChanged {
          add {
            if (changedHandlers == null) changedHandlers = new lIy9.WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<PName>>();
            changedHandlers.Add(value, true);
          }
          remove => changedHandlers?.Remove(value);
        }

        private void OnPropertiesChanged(QuaratiaRP.Shapes.TooltipEventArgs<PName> args) {
            var handlers = changedHandlers;
            if (handlers == null) return;
            handlers.Raise(this, args);
        }

        private IDisposable BeginBatch() {
          // When a batch is already open this returns null, which a using statement accepts. The
          // inner batch then adds nothing, and the outer batch raises all collected names once.
          if (pendingChanges != null) return null;
          pendingChanges = new zVPW.PVPe<PName>();
          return new YVS5.dVSP(new rVaK.dVau(EndBatch), null);
        }

        private void MarkChanged(PName name) {
            if (pendingChanges != null) {
              pendingChanges.Add(name);
            } else {
              OnPropertiesChanged(new QuaratiaRP.Shapes.TooltipEventArgs<PName>(name));
            }
        }

        /// <summary>
        /// Each of the four parts goes through SetValue separately. Each part is compared and
        /// marked on its own, so outside a batch this can raise up to four events.
        /// </summary>
        private void SetTypeface(eAhI.tAhV typeface) {
          SetValue(PName.FONT_NAME, typeface.Family);
          SetValue(PName.FONT_WEIGHT, typeface.Weight);
          SetValue(PName.FONT_STYLE, typeface.Style);
          SetValue(PName.FONT_STRETCH, typeface.Stretch);
        }

        public void SetValue(PName name, object value) {
            // TYPEFACE is never stored itself; only the four parts are written.
            if (name == PName.TYPEFACE) {
              SetTypeface((eAhI.tAhV) value);
              return;
            }

            var current = GetProp(name);
            // An indeterminate current value always leads to a write. A determinate one is skipped
            // when dA1X accepts the new value.
            if (!current.Indeterminate && current.dA1X(value)) return;

            // Order matters: write to the head, refresh the cache, then notify. Handlers that read
            // GetProp during the event then see the new value.
            Head.dO4j(name, value, false);
            RefreshProp(name, true);
            MarkChanged(name);
        }

        public void ClearResolved() {
            Resolved.Clear();
        }

        public void Invalidate(PName name) {
            Resolved.Remove(name);
        }

        public tA1v.lA1f GetProp(PName name) {
            tA1v.lA1f prop;
            if (Resolved.TryGetValue(name, out prop)) {
              return prop;
            }
            Resolved[name] = prop = ResolveProp(name);
            return prop;
        }

        public tA1v.lA1f ResolveProp(PName name, bool determinateOnly = false) {
          // For a property the capabilities do not support, only the last style is consulted, then
          // the default style.
          if (!StyleSupport.CapabilityExtensions.SupportsProperty(Capabilities, name, null)) {
            var last = eVaz.mVap.Last<TStyle>(this)[name];
            return last ?? DefaultStyle[name];
          }

          // The first match wins. Earlier styles in the list outrank later ones, and a style's own
          // value outranks its BaseStyle's. With determinateOnly set, indeterminate values are
          // passed over.
          foreach (var style in this) {
            var prop = style[name];
            if (prop != null) {
              if (prop.Overridden) {
                if (!determinateOnly || !prop.Indeterminate) {
                  if (prop.jFgO(Capabilities)) return prop;
                }
              }
            }

            var baseStyle = style.BaseStyle;
            if (baseStyle != null) {
              prop = baseStyle[name];
              if (prop != null) {
                if (prop.Overridden) {
                  if (!determinateOnly || !prop.Indeterminate) {
                    if (prop.jFgO(Capabilities)) return prop;
                  }
                }
              }
            }
          }

          var defaultProp = DefaultStyle[name];
          if (defaultProp != null) return defaultProp;

          // Lists every style's value and base value for the name, to help trace why no default
          // exists.
          var message = $"Default style property not found: {name}";
          foreach (var style in this) {
            message = $"{message} {style}: {style[name]}";
            if (style.BaseStyle != null) {
              message = $"{message} {style.BaseStyle[name]}";
            }
          }

          throw new Exception("Default style property not found: " + message);
        }

        public IEnumerable<PName> ApplyProps(IEnumerable<tA1v.lA1f> props, IEnumerable<PName> resetNames = null, cOam.GOad options = null) {
          // The return expression is evaluated before the batch is disposed. The caller therefore
          // gets the changed names before EndBatch clears pendingChanges.
          using (BeginBatch()) {
            props = eVaz.mVap.lVD1(props);
            if (resetNames != null) {
              var selected = VOPp.oOP2.TO50(props);
              // When resetNames is given, one property selected from props is applied before the
              // resets, and every entry of props is applied after them.
              if (XA19.eA1s.Overridden(selected)) ApplyProp(selected, options);
              ResetProps(resetNames);
            }

            foreach (var prop in props) {
              ApplyProp(prop, options);
            }

            return eVaz.mVap.lVD1(pendingChanges);
          }
        }

        private void ApplyProp(tA1v.lA1f prop, cOam.GOad options = null) {
          // No write and no event when the resolved value already satisfies MA10 against the
          // incoming property.
          if (GetProp(prop.Name).MA10(prop)) return;
          Head.LO4h(prop, true, options);
          RefreshProp(prop.Name, true);
          MarkChanged(prop.Name);
        }

        public bool ResolveInheritance {
          get => resolveInheritance;
          set => resolveInheritance = value;
        }

        private void RefreshProp(PName name, bool propagate = false) => UpdateResolved(Head[name], propagate);

        private void UpdateResolved(tA1v.lA1f prop, bool propagate = false) {
          var key = prop.Name;
          if (!ResolveInheritance) {
            Resolved[key] = prop;
            return;
          }

          // Resolves the name against the styles below the head, starting with the head's
          // BaseStyle.
          var inherited = Inherited[key];

          XA19.eA1s.tA1m(prop, inherited, propagate);

          // If the head's property passes the capability check, the cache holds it when overridden
          // and the inherited value otherwise. If it fails, the entry is dropped so the next
          // GetProp resolves through the whole list.
          if (prop.jFgO(Capabilities)) {
            Resolved[key] = prop.Overridden ? prop : inherited;
          } else {
            Resolved.Remove(key);
          }
        }

        public void RefreshAll() {
            if (!ResolveInheritance) return;
            // Recomputes the cache for every property the head holds. No propagation is requested
            // and no event is raised.
            using (var enumerator = Head.Props.GetEnumerator()) {
              while (enumerator.MoveNext()) {
                var current = enumerator.Current;
                UpdateResolved(current);
              }
            }
        }

        private static IEnumerable<PName> SupportedProps {
          get {
            // The set of names ResetProps may touch depends on TStyle.
            if (typeof(TStyle) != typeof(OOzw.gOzE)) {
              return vAUD.LAU7.TAO9();
            }
            return UO7f.QO7Q.pO7X;
          }
        }

        public void ResetProps(IEnumerable<PName> names) {
            // All resets share one batch, so at most one event reports every name that changed.
            using (BeginBatch()) {
              foreach (var name in eVaz.mVap.lVD1(eVaz.mVap.zVkw(names, SupportedProps))) {
                ResetProp(name);
              }
            }
        }

        public void ResetAllProps() {
          ResetProps(VOPp.oOP2.HO5Y(VOPp.oOP2.qO5t(Head.Props)));
        }

        public void ResetProp(PName name) {
          var own = Head[name];
          // Only properties the head overrides are reset; anything else is left as is.
          if (!XA19.eA1s.Overridden(own)) return;

          Head[name] = null;
          var inherited = Inherited.GetProp(name);
          Resolved[name] = inherited;

          // Example: if the inherited value is determinate and the head's value was determinate
          // and WA1W reports them matching, nothing is raised. If the inherited value is
          // indeterminate, a change is reported only when the head's value was determinate.
          bool changed = inherited.Indeterminate
              ? !own.Indeterminate
              : own.Indeterminate || !own.WA1W(inherited);

          if (!changed) return;
          MarkChanged(name);
        }

        public tA1v.lA1f this[PName name] => GetProp(name);

        /// <summary>
        /// Builds a detached style carrying this stack's capabilities. Every property RO4D lists is
        /// seeded from this stack's resolved values.
        /// </summary>
        public TStyle CreateStyle(string name) {
            var style = (CO4U.gO41) CO4U.gO41.eO4O<TStyle>(name);
            style.Capabilities = Capabilities;
            style.JO8c = true;
            style.FL0X();
            foreach (var propName in eVaz.mVap.lVD1(style.RO4D())) {
              style.LO4h(GetProp(propName), true, null);
            }

            return (TStyle) style;
        }

        public IEnumerable<tA1v.lA1f> GetProps(IEnumerable<PName> names) {
          return eVaz.mVap.Select(names, GetProp);
        }

        public IEnumerable<tA1v.lA1f> GetProps(params PName[] propNames) {
          return eVaz.mVap.Select((IEnumerable<PName>) propNames, GetProp);
        }

        private void EndBatch() {
          // One event carries every collected name, and none is raised for an empty batch.
          // pendingChanges is always cleared so later changes raise immediately.
          if (!eVaz.mVap.IsEmpty(pendingChanges)) {
            OnPropertiesChanged(new QuaratiaRP.Shapes.TooltipEventArgs<PName>(pendingChanges));
          }
          pendingChanges = null;
        }
    }
}
