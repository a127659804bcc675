using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using qreK;

namespace errR
{
    /// <summary>
    /// Build B's chain of styles (build C's nxxY.StyleStack): the first style of the chain from
    /// its head on that overrides a setting gives its value, then that style's base style, and
    /// last the default style. Resolved settings are cached until a style of the chain changes
    /// them through the chain.
    /// </summary>
    public class jrri<T> : List<T>, jrrm.Nrrp where T : Vrr4.GroupElement
    {
        private int headIndex;
        private WeakEvents.WeakEvent<u7n.R7b<PName>> propsChangedListeners;
        private BGc.IGt<PName> pendingChanges;
        private readonly Dictionary<PName, PropertyValue> resolvedProps = new Dictionary<PName, PropertyValue>();
        private bool inheritFromBase = true;

        public jrri(params T[] styles)
        {
            AddRange(styles.Where(s => s != null));
        }

        public jrri(IEnumerable<T> styles)
        {
            AddRange(styles.Where(s => s != null));
        }

        /// <summary>An empty chain of this type, so code that copies chains keeps the type.</summary>
        public virtual jrri<T> Create()
        {
            return new jrri<T>();
        }

        public T DefaultStyle
        {
            get { return (T)Head.DefaultStyle; }
        }

        public Capabilities Capabilities
        {
            get { return Head.Capabilities; }
        }

        public int jnlm()
        {
            return headIndex;
        }

        public void CnlU(int a)
        {
            headIndex = a;
        }

        public T Head
        {
            get { return this[headIndex]; }
        }

        /// <summary>The first style of the chain the predicate picks (with b, the base styles are asked too); null when none.</summary>
        public T r3c4(Func<T, bool> a, bool b)
        {
            foreach (T style in this)
            {
                if (a(style))
                {
                    return style;
                }
                T baseStyle = b ? style.BaseStyle as T : null;
                if (baseStyle != null && a(baseStyle))
                {
                    return baseStyle;
                }
            }
            return null;
        }

        /// <summary>The styles below the head, with the head's base style first.</summary>
        private jrri<T> BaseChain()
        {
            jrri<T> chain = new jrri<T>(this.Skip(headIndex + 1));
            T baseStyle = Head.BaseStyle as T;
            if (baseStyle != null)
            {
                chain.Insert(0, baseStyle);
            }
            return chain;
        }

        public void YnlM(EventHandler<u7n.R7b<PName>> a)
        {
            if (propsChangedListeners == null)
            {
                propsChangedListeners = new WeakEvents.WeakEvent<u7n.R7b<PName>>();
            }
            propsChangedListeners.Add(a, true);
        }

        /// <summary>Only the outermost batch collects; a nested one gets null and joins it.</summary>
        private IDisposable BeginBatch()
        {
            if (pendingChanges != null)
            {
                return null;
            }
            pendingChanges = new BGc.IGt<PName>();
            return new Disposal.DisposableAction(new gHU.FHJ(EndBatch), null);
        }

        private void EndBatch()
        {
            if (pendingChanges.Count > 0)
            {
                propsChangedListeners?.Raise(this, new u7n.R7b<PName>(pendingChanges));
            }
            pendingChanges = null;
        }

        private void RecordChange(PName name)
        {
            if (pendingChanges != null)
            {
                pendingChanges.Add(name);
            }
            else
            {
                propsChangedListeners?.Raise(this, new u7n.R7b<PName>(name));
            }
        }

        private void SetTypeface(NrKX.CrKf typeface)
        {
            znll(PName.FONT_NAME, typeface.Family);
            znll(PName.FONT_WEIGHT, typeface.Weight);
            znll(PName.FONT_STYLE, typeface.Style);
            znll(PName.FONT_STRETCH, typeface.Stretch);
        }

        /// <summary>
        /// Sets the setting on the head style; an equal determinate value changes nothing and
        /// raises nothing. A typeface is split into its four font settings, each set on its own.
        /// </summary>
        public void znll(PName a, object b)
        {
            if (a == PName.TYPEFACE)
            {
                SetTypeface((NrKX.CrKf)b);
                return;
            }
            PropertyValue current = this[a];
            if (!current.Indeterminate && current.HasValue(b))
            {
                return;
            }
            Head.GetSetPropValue(a, b, false);
            UpdateResolved(Head[a], true);
            RecordChange(a);
        }

        public void CnlR()
        {
            resolvedProps.Clear();
        }

        public void Vnli(PName a)
        {
            resolvedProps.Remove(a);
        }

        /// <summary>The resolved setting, cached.</summary>
        public PropertyValue this[PName a]
        {
            get
            {
                PropertyValue value;
                if (!resolvedProps.TryGetValue(a, out value))
                {
                    value = dnlF(a, false);
                    resolvedProps[a] = value;
                }
                return value;
            }
        }

        /// <summary>
        /// Looks the setting up: each style before its base style, both before the next style;
        /// a setting the capabilities do not cover is read from the last style or the default.
        /// </summary>
        public PropertyValue dnlF(PName a, bool b)
        {
            if (!Jrkg.lrkS.ycmc(Capabilities, a, null))
            {
                return this[Count - 1][a] ?? DefaultStyle[a];
            }
            foreach (T style in this)
            {
                PropertyValue value = style[a];
                if (Applies(value, b))
                {
                    return value;
                }
                Vrr4.GroupElement baseStyle = style.BaseStyle;
                if (baseStyle != null && Applies(baseStyle[a], b))
                {
                    return baseStyle[a];
                }
            }
            PropertyValue fallback = DefaultStyle[a];
            if (fallback == null)
            {
                // The message (hidden strings in C's StyleStack) has no known build B ids, so it is left out.
                throw new Exception();
            }
            return fallback;
        }

        private bool Applies(PropertyValue value, bool skipIndeterminate)
        {
            return value != null && value.Overridden && !(skipIndeterminate && value.Indeterminate) && value.IsSupported(Capabilities);
        }

        /// <summary>
        /// Applies the settings to the head in one batch (after clearing the names in b, keeping
        /// the base style id); returns the names that changed.
        /// </summary>
        public IEnumerable<PName> WnlS(IEnumerable<PropertyValue> a, IEnumerable<PName> b, SzW.rz2 c)
        {
            IDisposable batch = BeginBatch();
            try
            {
                List<PropertyValue> props = a.ToList();
                if (b != null)
                {
                    PropertyValue baseId = props.FirstOrDefault(p => p.Name == PName.BASE_STYLE);
                    if (vrr2.wrrC.Overridden(baseId))
                    {
                        ApplyProp(baseId, c);
                    }
                    foreach (PName name in b.ToList())
                    {
                        ClearProp(name);
                    }
                }
                foreach (PropertyValue prop in props)
                {
                    ApplyProp(prop, c);
                }
                return pendingChanges.ToList();
            }
            finally
            {
                batch?.Dispose();
            }
        }

        private void ApplyProp(PropertyValue prop, SzW.rz2 doc)
        {
            if (this[prop.Name].IsSameAs(prop))
            {
                return;
            }
            Head.SetFromProp(prop, true, doc);
            UpdateResolved(Head[prop.Name], true);
            RecordChange(prop.Name);
        }

        public void lnlZ(bool a)
        {
            inheritFromBase = a;
        }

        /// <summary>
        /// Without inheritance the head's own setting is cached; with it, the setting is compared
        /// with what the styles below the head resolve to.
        /// </summary>
        private void UpdateResolved(PropertyValue prop, bool force)
        {
            if (prop == null)
            {
                return;
            }
            if (!inheritFromBase)
            {
                resolvedProps[prop.Name] = prop;
                return;
            }
            PropertyValue inherited = BaseChain()[prop.Name];
            vrr2.wrrC.hn56(prop, inherited, force);
            if (!prop.IsSupported(Capabilities))
            {
                resolvedProps.Remove(prop.Name);
            }
            else
            {
                resolvedProps[prop.Name] = prop.Overridden ? prop : inherited;
            }
        }

        /// <summary>Clears the head's own setting; the change is reported only when the value shown changes.</summary>
        private void ClearProp(PName name)
        {
            PropertyValue own = Head[name];
            if (!vrr2.wrrC.Overridden(own))
            {
                return;
            }
            Head[name] = null;
            PropertyValue shown = BaseChain()[name];
            resolvedProps[name] = shown;
            if (shown.Indeterminate ? !own.Indeterminate : (own.Indeterminate || !own.HasSameValue(shown)))
            {
                RecordChange(name);
            }
        }

        /// <summary>A new style of the head's type holding the chain's resolved settings.</summary>
        public T KnlA(string a)
        {
            T style = Vrr4.GroupElement.FromJsonName<T>(a);
            style.Capabilities = Capabilities;
            style.CnnV = true;
            style.InitializeDefaults();
            foreach (PName name in style.PropNames.ToList())
            {
                style.SetFromProp(this[name], true, null);
            }
            return style;
        }

        public IEnumerable<PropertyValue> Inl6(IEnumerable<PName> a)
        {
            return a.Select(name => this[name]);
        }
    }
}
