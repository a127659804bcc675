using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using dxd7;

namespace XxxR
{
    /// <summary>
    /// Build C's style: a named set of property values with an id and capabilities. Build A holds
    /// the same class as CO4U.gO41, build B as Vrr4.GroupElement.
    /// The default-prop prefix 407902 is pinned (B's GroupElement 407824; C's HxxX.lxxp, Rxx1.cxx5
    /// and Wxxr.ExxI write it at the same call). B's prop-source prefixes (407854 in JmWf, 407894
    /// in OmWp), unknown-type message (407754, hmW7) and ToString format (407992) are hidden
    /// strings whose build C ids are not known, so they are left out.
    /// </summary>
    public abstract class jxx6 : pxsC.gxsT
    {
        /// <summary>
        /// Default property values for styles. Only the defaults whose value types build C holds
        /// are listed; the others (colours, shadows, fonts, images) come with their types.
        /// </summary>
        public static readonly Dictionary<PName, object> hmB3 = new Dictionary<PName, object>
        {
            { PName.LOCATION, global::Geometry.Vector2D.Zero },
            { PName.SIZE, global::Quaratia.SizeD.Zero },
            { PName.PIN_HORIZONTAL, Position.None },
            { PName.PIN_VERTICAL, Position.None },
            { PName.FIXED_HEIGHT, false },
            { PName.FIXED_WIDTH, false },
            { PName.VISIBLE, true },
            { PName.PLACED, BoolOverride.TRUE },
            { PName.BASE_STYLE, nxde.UxdK.nm1D },
            { PName.FONT_SIZE, 9.75 },
            { PName.FONT_WEIGHT, 400 },
            { PName.FONT_STYLE, AxFontStyle.Normal },
            { PName.FONT_STRETCH, 5 },
            { PName.BOLD, BoolOverride.IGNORE },
            { PName.ITALIC, BoolOverride.IGNORE },
            { PName.UNDERLINE, false },
            { PName.OPACITY, 1.0 },
            { PName.CORNER_RADIUS, 0.0 },
            { PName.BORDER_WIDTH, 1.0 },
            { PName.LINE_PATTERN, LineStyle.Solid },
            { PName.LINE_ENDS, new VxT4.pxTL(ArrowStyle.None, ArrowStyle.None) },
            { PName.LINE_SPACING, 0.0 },
            { PName.HORIZONTAL_ALIGNMENT, AxStringAlignment.Center },
            { PName.VERTICAL_ALIGNMENT, AxStringAlignment.Center },
            { PName.PADDING_LEFT, 2.0 },
            { PName.PADDING_TOP, 2.0 },
            { PName.PADDING_RIGHT, 2.0 },
            { PName.PADDING_BOTTOM, 2.0 },
            { PName.BULLETED_LIST_LEGACY, false },
            { PName.NUMBERED_LIST, false },
            { PName.ROTATION, 0.0 },
            { PName.TEXT_ROTATION, 0.0 },
            { PName.BORDER_VISIBILITY, Position.All },
            { PName.CORNER_VISIBILITY, Position.All },
            { PName.IMAGE_FILTER, nxde.UxdK.Hm1U },
            { PName.BUTTON_SIZE, 12.0 },
            { PName.CHARACTER_SPACING, 0.0 },
            { PName.TEXT_BASELINE, Baseline.Normal },
            { PName.LETTER_CASE, LetterCasing.Normal },
            { PName.STRIKETHROUGH, false },
            { PName.PAGE_ALIGNMENT, LayoutAlignment.Center },
            { PName.IMAGE_ALIGNMENT, new kxTj.XxTC(LayoutAlignment.Near, LayoutAlignment.Near) },
            { PName.IMAGE_REPEAT, ImageRepeat.None },
            { PName.SKETCH_FACTOR, 0.0 },
            { PName.COLOR_STYLE, Quaratia.Platform.Drawing.ColorStyle.AppliedColor },
            { PName.WRAP, -1 },
            { PName.VERTICAL, true },
            { PName.HORIZONTAL_SPACING, 0.0 },
            { PName.VERTICAL_SPACING, 0.0 },
            { PName.ITEM_HAS_ALT_COLOR, false },
            { PName.ITEMS_PER_PAGE, -1 },
            { PName.START_PAGE, 1 },
            { PName.LOAD_LOCAL_DEFAULT, true },
        };

        /// <summary>Whether this is a local default style: cleared props stay and lose their override.</summary>
        public bool omBQ;

        private string name;
        private Guid id;
        private Capabilities capabilities;
        protected IDictionary<PName, PropertyValue> props;
        private global::Events.WeakEvent<uv8.Tvu<PName>> propChangedHandlers;
        private global::Events.WeakEvent<S2p.ValueEventArgs<PropertyValue>> propObjectChangedHandlers;
        private Jr9.brh<PName> pendingChanges;

        /// <summary>Registers the style's own props with their defaults.</summary>
        public abstract void uCMR();

        protected virtual object oCyN(PName a)
        {
            return hmB3[a];
        }

        /// <summary>
        /// A new style gets a fresh id; uCMR runs from here, before any derived constructor body.
        /// </summary>
        protected jxx6(gzw.qzn a, string b, bool c = false) : base(a)
        {
            Id = Guid.NewGuid();
            Name = b;
            props = new Dictionary<PName, PropertyValue>();
            Capabilities = Capabilities.All;
            omBQ = c;
            uCMR();
            GC.SuppressFinalize(this);
        }

        /// <summary>A loaded style takes its id from the caller and registers no defaults.</summary>
        protected jxx6(gzw.qzn a, Guid b) : base(a, b)
        {
            props = new Dictionary<PName, PropertyValue>();
            Capabilities = Capabilities.All;
            GC.SuppressFinalize(this);
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Guid Id
        {
            get { return id; }
            internal set { id = value; }
        }

        public Capabilities Capabilities
        {
            get { return capabilities; }
            set { capabilities = value; }
        }

        public abstract jxx6 DefaultStyle
        {
            get;
        }

        public IEnumerable<PName> QmBB()
        {
            return props.Keys;
        }

        public IEnumerable<PropertyValue> Props
        {
            get { return props.Values; }
        }

        /// <summary>True when no property is overridden, including when the style holds none.</summary>
        public bool IsEmpty()
        {
            foreach (PropertyValue prop in Props)
            {
                if (prop.Overridden)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A new property is added directly. An existing one is updated inside a batch so that its
        /// change raises at most one event.
        /// </summary>
        public void JmWf(PName a, object b, bool c = false)
        {
            PropertyValue d = this[a];
            if (d == null)
            {
                d = PropertyValue.Create(a, b, Name);
                d.Indeterminate = c;
                CmW5(d);
                return;
            }
            using (EmWn())
            {
                d.SetValue(b, true, c, false);
            }
        }

        /// <summary>Adds or replaces a prop; its changes are passed on as this style's changes.</summary>
        protected void CmW5(PropertyValue a)
        {
            props[a.Name] = a;
            a.Changed += OnPropValueChanged;
            a.EditRequested += OnPropObjectChanged;
        }

        /// <summary>
        /// A source that is not overridden removes the prop here, unless this is a local default
        /// style or b is false. A missing prop is created first and then takes the source's value.
        /// </summary>
        public void OmWp(PropertyValue a, bool b = true, gzw.qzn c = null)
        {
            if (!a.Overridden && !omBQ && b)
            {
                props.Remove(a.Name);
                return;
            }
            PropertyValue d = this[a.Name];
            if (d == null)
            {
                d = PropertyValue.Create(a.Name, a.xCyo(), Name);
                CmW5(d);
            }
            using (EmWn())
            {
                d.CopyFrom(a, true, true, c);
            }
        }

        /// <summary>
        /// Copies the source props whose names this style holds (with c, only names held both here
        /// and in the source), skipping props outside its capabilities. The whole copy raises one
        /// change. Returns whether any source prop applied.
        /// </summary>
        public bool smWr(IEnumerable<PropertyValue> a, bool b = true, bool c = false)
        {
            using (EmWn())
            {
                HashSet<PName> names = new HashSet<PName>(QmBB());
                if (c)
                {
                    HashSet<PName> sourceNames = new HashSet<PName>();
                    foreach (PropertyValue prop in a)
                    {
                        sourceNames.Add(prop.Name);
                    }
                    names.IntersectWith(sourceNames);
                }
                List<PropertyValue> applied = new List<PropertyValue>();
                foreach (PropertyValue prop in a)
                {
                    if (prop != null && names.Contains(prop.Name) && prop.IsSupported(Capabilities))
                    {
                        applied.Add(prop);
                    }
                }
                foreach (PropertyValue prop in applied)
                {
                    OmWp(prop, b, Vmsi());
                }
                return applied.Count > 0;
            }
        }

        /// <summary>
        /// Keeps only the props of the given names: every other prop is dropped (build A's
        /// CO4U.gO41.WO4s, build B's Vrr4.GroupElement.Hnnj).
        /// </summary>
        public void KeepProps(IEnumerable<PName> a)
        {
            HashSet<PName> keep = new HashSet<PName>(a);
            foreach (PName name in new List<PName>(props.Keys))
            {
                if (!keep.Contains(name))
                {
                    props.Remove(name);
                }
            }
        }

        /// <summary>
        /// Adds a prop with its default value (oCyN) for each given name that has none yet;
        /// existing props and their overridden state are left as they are; b marks the new ones
        /// overridden (build B's Vrr4.GroupElement.AddDefaultProps). The id 407902 is B's 407824
        /// + 78, as every pinned pair around it (B's 407754, 407854, 407894, 407992 -> 407832,
        /// 407932, 407972, 408070 here), and HxxX.lxxp writes it at its own default-prop site.
        /// </summary>
        public void rmWF(IEnumerable<PName> a, bool b = false)
        {
            foreach (PName name in a)
            {
                if (this[name] == null)
                {
                    PropertyValue d = PropertyValue.Create(name, oCyN(name), wxDc.FxDB.bJku(407902) + Name);
                    d.Overridden = b;
                    CmW5(d);
                }
            }
        }

        /// <summary>A null source applies nothing and returns false.</summary>
        public bool AmWY(jxx6 a, bool b = true, bool c = false)
        {
            if (a == null)
            {
                return false;
            }
            return smWr(a.Props, b, c);
        }

        /// <summary>
        /// True when the other style has this one's name and as many props, each matching its
        /// counterpart by name. A null style is never the same.
        /// </summary>
        public bool XC5A(jxx6 a)
        {
            if (a == null || Name != a.Name || props.Count != a.props.Count)
            {
                return false;
            }
            foreach (PropertyValue prop in Props)
            {
                if (!prop.Matches(a[prop.Name]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Takes the chain's resolved values of the settings this style holds.</summary>
        public bool TmWA<T>(nxxY.StyleStack<T> a, bool b = true) where T : jxx6
        {
            return smWr(a.SelectProps(QmBB()), b, false);
        }

        public List<PropertyValue> GetEdit(IEnumerable<PropertyValue> objProps, Capabilities capabilities)
        {
            List<PropertyValue> result = new List<PropertyValue>();
            foreach (PropertyValue objProp in Xxsz.fxsm.immX(objProps, QmBB()))
            {
                PropertyValue edit = this[objProp.Name].GetEdit(objProp, capabilities);
                if (edit != null)
                {
                    result.Add(edit);
                }
            }
            return result;
        }

        public List<PropertyValue> GetEdit<T>(nxxY.StyleStack<T> chain) where T : jxx6
        {
            return GetEdit(chain.SelectProps(QmBB()), chain.Capabilities);
        }

        /// <summary>
        /// A new, not default style of exactly the given type with the name. Build C holds two style
        /// types; any other type throws (build B's twin: Vrr4.GroupElement.FromJsonName).
        /// </summary>
        public static T hmW7<T>(object name) where T : jxx6
        {
            jxx6 result;
            System.Type specific = typeof(T);
            if (specific == typeof(HxxX.lxxp))
                result = new HxxX.lxxp(null, (string)name, false);
            else if (specific == typeof(Rxx1.cxx5))
                result = new Rxx1.cxx5(null, (string)name, false);
            else
                throw new Exception();
            return (T)result;
        }

        /// <summary>Reading returns null for an absent name. Assigning null removes the entry.</summary>
        public PropertyValue this[PName a]
        {
            get
            {
                PropertyValue b;
                return props.TryGetValue(a, out b) ? b : null;
            }
            set
            {
                if (value == null)
                {
                    props.Remove(a);
                }
                else
                {
                    CmW5(value);
                }
            }
        }

        /// <summary>Stores only the id of the style, not the style itself.</summary>
        public virtual jxx6 BaseStyle
        {
            get { return null; }
            set { JmWf(PName.BASE_STYLE, value.Id, false); }
        }

        public void smBx(EventHandler<uv8.Tvu<PName>> a)
        {
            propChangedHandlers ??= new global::Events.WeakEvent<uv8.Tvu<PName>>();
            propChangedHandlers.Add(a, true);
        }

        public void ImBa(EventHandler<uv8.Tvu<PName>> a)
        {
            propChangedHandlers?.Remove(a);
        }

        public void BmBg(EventHandler<S2p.ValueEventArgs<PropertyValue>> a)
        {
            propObjectChangedHandlers ??= new global::Events.WeakEvent<S2p.ValueEventArgs<PropertyValue>>();
            propObjectChangedHandlers.Add(a, true);
        }

        public void QmBP(EventHandler<S2p.ValueEventArgs<PropertyValue>> a)
        {
            propObjectChangedHandlers?.Remove(a);
        }

        private void OnPropObjectChanged(object sender, S2p.ValueEventArgs<PropertyValue> e)
        {
            propObjectChangedHandlers?.Raise(this, e);
        }

        /// <summary>
        /// Holds back prop change events until the returned object is disposed; nested calls return
        /// null, so only the outermost scope raises, once.
        /// </summary>
        public IDisposable EmWn()
        {
            if (pendingChanges != null)
            {
                return null;
            }
            pendingChanges = new Jr9.brh<PName>();
            return new Disposables.DisposableAction(new Lg5.Ogg(FlushPendingChanges), null);
        }

        private void FlushPendingChanges()
        {
            if (pendingChanges.Count > 0)
            {
                propChangedHandlers?.Raise(this, new uv8.Tvu<PName>(pendingChanges));
            }
            pendingChanges = null;
        }

        /// <summary>
        /// Reports a change of one setting to the listeners as a change of its value would: held
        /// back inside EmWn and raised with the others when it ends.
        /// </summary>
        public void OnPropertyChanged(PName name)
        {
            if (pendingChanges != null)
            {
                pendingChanges.Add(name);
                return;
            }
            propChangedHandlers?.Raise(this, new uv8.Tvu<PName>(name));
        }

        private void OnPropValueChanged(object sender, S2p.ValueEventArgs<PName> e)
        {
            if (pendingChanges != null)
            {
                pendingChanges.Add(e.Value);
                return;
            }
            propChangedHandlers?.Raise(this, new uv8.Tvu<PName>(e.Value));
        }
    }
}
