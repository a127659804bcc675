/*
 * Holds a named set of property values keyed by PName for a document object, backed by a shared
 * table of fallback defaults, and passes changes to those values on to subscribed listeners. Props
 * enter through AddProp, which subscribes to each prop's Changed and ValueChangeRequested events.
 * Changed notices either raise PropChanged at once or, while a SuspendPropChanged scope is open,
 * are collected in pendingChanges and raised as one batch when the scope ends. Bulk copying runs
 * through SetFromProps and SetFromProp, which filter source props by the Capabilities mask and
 * drop non-overridden ones unless this is a local default style. Merge, GetEdit and the comparison
 * methods combine or compare the props of two elements name by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Constants;
using Quaratia.Platform;

namespace Vrr4
{
    /// Base class for styles, elements and groups
    [DebuggerDisplay("{ToString()} -ID:{Id}")]
    public abstract partial class GroupElement : MryA.pryg, jrrm.Nrrp, SHI.gH9
    {
        #region Static data

        /// Default property values for elements and groups
        public static readonly Dictionary<PName, object> defaultVals = new Dictionary<PName, object>
        {
            { PName.LOCATION, irxv.srxh.BcjK },
            { PName.SIZE, xrnm.wrnp.ncIT },
            { PName.PIN_HORIZONTAL, Position.None },
            { PName.PIN_VERTICAL, Position.None },
            { PName.FIXED_HEIGHT, false },
            { PName.FIXED_WIDTH, false },
            { PName.VISIBLE, true },
            { PName.PLACED, BoolOverride.TRUE },
            { PName.BASE_STYLE, Xre0.zreQ.snyN },
            { PName.FONT_NAME, NrKX.CrKf.DefaultFamily },
            { PName.FONT_SIZE, 9.75 },
            { PName.FONT_WEIGHT, 400 },
            { PName.FONT_STYLE, AxFontStyle.Normal },
            { PName.FONT_STRETCH, AxFontStretch.Normal },
            { PName.BOLD, BoolOverride.IGNORE },
            { PName.ITALIC, BoolOverride.IGNORE },
            { PName.UNDERLINE, false },
            { PName.FORE_GROUND_FILL, Mrn8.Xrna.Black },
            { PName.FILL, Mrn8.Xrna.TcEr() },
            { PName.BORDER_FILL, Xre0.zreQ.TnJg },
            { PName.OPACITY, 1.0 },
            { PName.CORNER_RADIUS, 0.0 },
            { PName.BORDER_WIDTH, 1.0 },
            { PName.LINE_PATTERN, LineStyle.Solid },
            { PName.LINE_ENDS, new Rrkv.frkh(ArrowStyle.None, ArrowStyle.None) },
            { PName.LINE_SPACING, 0.0 },
            { PName.HORIZONTAL_ALIGNMENT, AxStringAlignment.Center },
            { PName.VERTICAL_ALIGNMENT, AxStringAlignment.Center },
            { PName.PADDING_LEFT, 2.0 },
            { PName.PADDING_TOP, 2.0 },
            { PName.PADDING_RIGHT, 2.0 },
            { PName.PADDING_BOTTOM, 2.0 },
            { PName.BULLETED_LIST, zalrevo.TextIndent.NoIndent },
            { PName.BULLETED_LIST_LEGACY, false },
            { PName.NUMBERED_LIST, false },
            { PName.IMAGE, Yl3.ImageAsset.Default },
            { PName.BACK_IMAGE, Yl3.ImageAsset.Default },
            { PName.IX_STYLES, new nlR.StateStyleCollection() },
            { PName.ROTATION, 0.0 },
            { PName.TEXT_ROTATION, 0.0 },
            { PName.OUTER_SHADOW, Xre0.zreQ.ynJY },
            { PName.INNER_SHADOW, Xre0.zreQ.snJn },
            { PName.TEXT_SHADOW, Xre0.zreQ.YnJc },
            { PName.BORDER_VISIBILITY, Position.All },
            { PName.CORNER_VISIBILITY, Position.All },
            { PName.IMAGE_FILTER, Xre0.zreQ.KnJI },
            { PName.BUTTON_SIZE, 12.0 },
            { PName.CHARACTER_SPACING, 0.0 },
            { PName.TEXT_BASELINE, Baseline.Normal },
            { PName.LETTER_CASE, LetterCasing.Normal },
            { PName.STRIKETHROUGH, false },
            { PName.MASTER_VIEW, dln.ulx.JYNA },
            { PName.PAGE_ALIGNMENT, LayoutAlignment.Center },
            { PName.IMAGE_ALIGNMENT, new Orkk.AlignmentPair(LayoutAlignment.Near, LayoutAlignment.Near) },
            { PName.IMAGE_REPEAT, ImageRepeat.None },
            { PName.FAVICON, Yl3.ImageAsset.Default },
            { PName.SKETCH_FACTOR, 0.0 },
            { PName.COLOR_STYLE, Quaratia.Platform.Drawing.ColorStyle.AppliedColor },
            { PName.WRAP, -1 },
            { PName.VERTICAL, true },
            { PName.HORIZONTAL_SPACING, 0.0 },
            { PName.VERTICAL_SPACING, 0.0 },
            { PName.ITEM_BACK_COLOR, Xre0.zreQ.JnJq },
            { PName.ITEM_HAS_ALT_COLOR, false },
            { PName.ITEM_ALT_COLOR, Xre0.zreQ.JnJq },
            { PName.ITEMS_PER_PAGE, -1 },
            { PName.START_PAGE, 1 },
            { PName.LOAD_LOCAL_DEFAULT, true },
        };

        public abstract override string TypeName { get; }

        #endregion

        #region Private Fields

        private string name;
        private Guid id;

        /// Whether this is a local default style.
        public bool IsLocalDefaultStyle;

        /// <summary>
        /// Mask tested by IsApplied and Merge to decide which props this element takes from others;
        /// both constructors start it at All.
        /// </summary>
        private Quaratia.Platform.Controls.Capabilities capabilities;
        /// <summary>
        /// Within this class, entries are added only by AddProp, which also subscribes to the
        /// prop's events, and removed only by DropProp.
        /// </summary>
        protected IDictionary<PName, qreK.PropertyValue> props;
        /// <summary>
        /// Created on the first subscription, so null means no handler was ever added, and raising
        /// goes through the null-conditional operator.
        /// </summary>
        private WeakEvents.WeakEvent<u7n.R7b<PName>> propChangedListeners;
        private WeakEvents.WeakEvent<C5a.j5B<qreK.PropertyValue>> propObjectChangedListeners;
        /// <summary>
        /// Non-null exactly while a SuspendPropChanged scope is open; it collects the names of
        /// props whose Changed event fired during that scope.
        /// </summary>
        private BGc.IGt<PName> pendingChanges;
        #endregion

        /// <summary>
        /// Called from the name-taking constructor, so overrides run before the derived class's
        /// constructor body; the Guid constructor does not call it.
        /// </summary>
        public abstract void InitializeDefaults();

        /// <summary>
        /// Used by AddDefaultProps; subclasses may override it to supply values for names that have
        /// no entry in defaultVals.
        /// </summary>
        protected virtual object GetDefaultValue(PName pname)
        {
            return defaultVals[pname];
        }

        #region Constructor

        /// Protected constructor, creates a blank GDE
        protected GroupElement(SzW.rz2 doc, string name, bool loadLocalDefault = false)
            : base(doc)
        {
            Id = Guid.NewGuid();
            Name = name;
            props = new Dictionary<PName, qreK.PropertyValue>();
            Capabilities = Quaratia.Platform.Controls.Capabilities.All;
            IsLocalDefaultStyle = loadLocalDefault;
            // Runs last so that props exists and IsLocalDefaultStyle is already set when the
            // override adds its default props.
            InitializeDefaults();
            // Prevents any finalizer from running for this instance, so releasing the props
            // depends on Dispose being called.
            GC.SuppressFinalize(this);
        }

        protected GroupElement(SzW.rz2 doc, Guid id)
            : base(doc, id)
        {
            // Leaves Name null, IsLocalDefaultStyle false and props empty, and skips
            // InitializeDefaults.
            props = new Dictionary<PName, qreK.PropertyValue>();
            Capabilities = Quaratia.Platform.Controls.Capabilities.All;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Creates a new instance of one of four concrete types from a name string, matching T
        /// exactly; a non-string valueObject throws InvalidCastException, and any other T,
        /// including subclasses of those four, throws an exception with a formatted message.
        /// </summary>
        public static T FromJsonName<T>(object valueObject)
            where T : GroupElement
        {
            GroupElement result;
            System.Type specific = typeof(T);
            if (specific == typeof(Err8.rrra))
                result = new Err8.rrra(null, (string)valueObject, false);
            else if (specific == typeof(frrZ.JrrB))
                result = new frrZ.JrrB((string)valueObject, false);
            else if (specific == typeof(errH.zrrU))
                result = new errH.zrrU(null, (string)valueObject, false);
            else if (specific == typeof(Trru.orr6))
                result = new Trru.orr6(null, (string)valueObject, false);
            else
                throw new System.Exception(string.Format(fraD.xraI.qESJ(407754), specific));
            // The cast matches because result was built as exactly the type T.
            return (T)result;
        }
        #endregion

        #region Destructor

        /// This will ensure all listeners are properly unhooked from properties
        public override void Dispose()
        {
            // Drops each prop by its name before running the base disposal.
            foreach (qreK.PropertyValue prop in FHt.jHD.c2ed<qreK.PropertyValue>(Props))
            {
                DropProp(prop.Name);
            }

            base.Dispose();
        }

        #endregion

        #region Properties

        /// Not null or empty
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

        public void SetId(Guid newId, bool force = false)
        {
            // IsLocalDefault is always false in this class, so the guard only matters in
            // subclasses that override it; force bypasses it.
            if (!IsLocalDefault || force)
                Id = newId;
        }

        public bool HasEmptyId
        {
            // Compares against the same value that defaultVals uses for BASE_STYLE.
            get { return Id == Xre0.zreQ.snyN; }
        }

        /// <summary>
        /// Separate from the IsLocalDefaultStyle field: SetId reads this property, while ClearProp
        /// and SetFromProp read the field.
        /// </summary>
        public virtual bool IsLocalDefault
        {
            get { return false; }
        }

        public Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get { return capabilities; }
            set { capabilities = value; }
        }

        protected bool IsApplied(qreK.PropertyValue prop)
        {
            // A null prop counts as not applied, which lets ApplyFrom skip names the other element
            // lacks; otherwise ycmc decides, using this element's Capabilities.
            return prop != null
                && Jrkg.lrkS.ycmc(Capabilities, prop.Name, prop.fF50());
        }

        public virtual GroupElement DefaultStyle
        {
            get { return Err8.rrra.HneD; }
        }

        /// Called when a default is changed
        public virtual void LocalDefaultStyleChanged()
        {
        }

        public IEnumerable<PName> PropNames
        {
            // Live view over the dictionary: adding or dropping props while enumerating it throws
            // InvalidOperationException, and the same holds for Props.
            get { return props.Keys; }
        }

        public IEnumerable<qreK.PropertyValue> Props
        {
            get { return props.Values; }
        }

        /// Props that are overridden
        public IEnumerable<qreK.PropertyValue> OverriddenProps
        {
            get { return FHt.jHD.G2Em<qreK.PropertyValue>(props.Values, prop => prop.Overridden); }
        }

        /// Returns the given props, or all props if none are given
        public IEnumerable<qreK.PropertyValue> GetProps(IEnumerable<PName> pnames)
        {
            // A null argument returns the live Values collection rather than a lookup by name.
            if (pnames != null)
            {
                pnames = FHt.jHD.c2ed<PName>(pnames);
                return FHt.jHD.p21P<PName, qreK.PropertyValue>(props, pnames);
            }
            return props.Values;
        }

        public void SetProps(params PName[] props)
        {
            Hnnj(props);
        }

        /// Adds a prop with its default value for each of the given names that is missing.
        public void AddDefaultProps(IEnumerable<PName> pnames, bool markOverridden = false)
        {
            // Only names for which IsMissing is true get a prop, so existing props keep their
            // values; each new prop is labelled with a resource string followed by Name and goes
            // through AddProp.
            foreach (PName pn in FHt.jHD.G2Em<PName>(pnames, IsMissing))
            {
                qreK.PropertyValue newProp = qreK.PropertyValue.Create(
                    pn,
                    GetDefaultValue(pn),
                    fraD.xraI.qESJ(407824) + Name);
                // With the default false, the added defaults count as empty for IsEmpty, and
                // SetFromProp on an ordinary element drops them when they are copied with
                // dropIfDefault.
                newProp.Overridden = markOverridden;
                AddProp(newProp);
            }
        }

        /// Whether all props are overridden
        /// 
        /// Setting this affects all the props.
        public bool Overrides
        {
            // Write-only: setting it assigns Overridden on each prop present now, and props added
            // later are unaffected.
            set
            {
                foreach (var prop in Props)
                {
                    prop.Overridden = value;
                }
            }
        }

        /// Clears all the given attributes
        public void Clear(IEnumerable<PName> pnames)
        {
            foreach (PName pn in pnames)
            {
                ClearProp(pn);
            }
        }

        public void DropAllProps()
        {
            // Same drop loop as Dispose, without the base disposal.
            foreach (qreK.PropertyValue prop in FHt.jHD.c2ed<qreK.PropertyValue>(Gryj.sryw.WnY3(Props)))
            {
                DropProp(prop.Name);
            }
        }

        /// Returns true if none of this object's props are overridden
        public bool IsEmpty()
        {
            // Props that are present but not overridden, such as defaults from AddDefaultProps,
            // still count as empty.
            return FHt.jHD.All<qreK.PropertyValue>(Props, prop => !prop.Overridden);
        }

        /// Sets the value of an existing prop, or creates the prop if it doesn't exist.
        public void GetSetPropValue(PName name, object value, bool markIndeterminate = false)
        {
            // An existing prop is updated inside a suspension scope, so its change notice is
            // raised when the scope ends; if a scope is already open, SuspendPropChanged returns
            // null, using(null) does nothing, and the name joins the outer batch.
            qreK.PropertyValue prop = this[name];
            if (prop != null)
            {
                using (SuspendPropChanged())
                {
                    prop.SetValue(value, true, markIndeterminate, false);
                }
                return;
            }

            // A new prop raises no PropChanged for its name, because AddProp only subscribes to
            // its events.
            prop = qreK.PropertyValue.Create(name, value, fraD.xraI.qESJ(407854) + Name);
            // Set before AddProp, so this assignment cannot reach Prop_ValueChanged.
            prop.Indeterminate = markIndeterminate;
            AddProp(prop);
        }

        /// Adds or replaces a prop in this element's props.
        protected void AddProp(qreK.PropertyValue prop)
        {
            props[prop.Name] = prop;
            // Changed notices feed the batching in Prop_ValueChanged, and ValueChangeRequested is
            // relayed as PropObjectChanged.
            prop.Changed += Prop_ValueChanged;
            prop.ValueChangeRequested += Prop_ObjectChanged;
        }

        /// Removes a prop object by its PName key.
        public void DropProp(PName name)
        {
            // Removing a name that isn't present does nothing.
            props.Remove(name);
        }

        public void ClearProp(PName name)
        {
            // A local default style keeps the prop and only clears its Overridden flag, so the
            // value stays available; other elements remove the prop outright.
            if (IsLocalDefaultStyle)
                props[name].Overridden = false;
            else
                DropProp(name);
        }

        /// Accesses a prop by its name
        /// 
        /// If the requested prop doesn't exist, returns null.
        public qreK.PropertyValue this[PName name]
        {
            get
            {
                // A missing name yields the fallback null, not an exception.
                return FHt.jHD.G21f<PName, qreK.PropertyValue>(props, name, null);
            }
            set
            {
                // Assigning null removes the prop, so the setter doubles as DropProp.
                if (value != null)
                    AddProp(value);
                else
                    DropProp(name);
            }
        }
        #endregion

        #region Event-related
        public event EventHandler<u7n.R7b<PName>> PropChanged
        {
            add
            {
                if (propChangedListeners == null)
                    propChangedListeners = new WeakEvents.WeakEvent<u7n.R7b<PName>>();
                // Removing a handler before any was added does nothing, because of the
                // null-conditional call.
                propChangedListeners.Add(value, true);
            }
            remove
            {
                propChangedListeners?.Remove(value);
            }
        }

        protected void OnPropChanged(u7n.R7b<PName> args)
        {
            // Raised with this element as sender; nothing happens when no handler was ever added.
            propChangedListeners?.Raise(this, args);
        }

        public event EventHandler<C5a.j5B<qreK.PropertyValue>> PropObjectChanged
        {
            add
            {
                if (propObjectChangedListeners == null)
                    propObjectChangedListeners = new WeakEvents.WeakEvent<C5a.j5B<qreK.PropertyValue>>();
                propObjectChangedListeners.Add(value, true);
            }
            remove
            {
                propObjectChangedListeners?.Remove(value);
            }
        }

        private void Prop_ObjectChanged(object sender, C5a.j5B<qreK.PropertyValue> args)
        {
            // Forwards each prop's ValueChangeRequested at once with this element as sender, and
            // SuspendPropChanged does not defer it.
            propObjectChangedListeners?.Raise(this, args);
        }

        /// Hold off on calling prop changed events until
        /// IDisposable.Dispose() is called on the returned object.
        /// 
        /// Returns null if changes are already being held.
        public IDisposable SuspendPropChanged()
        {
            // Nested calls return null so that only the outermost scope flushes; for example,
            // SetFromProps opens a scope, SetFromProp's own call then gets null, and its changes
            // join the outer batch, raised once when SetFromProps finishes.
            if (pendingChanges != null)
                return null;
            pendingChanges = new BGc.IGt<PName>();
            // The returned object wraps FlushPendingChanges as its action.
            return new Disposal.DisposableAction(new gHU.FHJ(FlushPendingChanges), null);
        }

        private void Prop_ValueChanged(object sender, C5a.j5B<PName> e)
        {
            // During a suspension, the name is stored instead of being raised.
            if (pendingChanges != null)
            {
                pendingChanges.Add(e.Value);
                return;
            }
            OnPropChanged(new u7n.R7b<PName>(e.Value));
        }

        private void FlushPendingChanges()
        {
            // One PropChanged event carries every collected name, and none is raised when nothing
            // changed.
            if (!FHt.jHD.IsEmpty(pendingChanges))
                OnPropChanged(new u7n.R7b<PName>(pendingChanges));
            // Clearing the field ends the suspension, so later changes raise PropChanged at once.
            pendingChanges = null;
        }
        #endregion

        #region Other methods
        /// Sets this GDE's props from the props of another GDE.
        public bool SetFrom(GroupElement gde, bool dropIfDefault = true,
            bool excludeSourceNames = false)
        {
            // A null source returns false and changes nothing.
            if (gde == null)
                return false;
            return SetFromProps(gde.Props, dropIfDefault, excludeSourceNames);
        }

        public bool SetFromChain<T>(errR.jrri<T> chain, bool dropIfDefault = true)
            where T : GroupElement
        {
            // Passes this element's own prop names to the chain's Inl6 and copies what it returns,
            // without excluding source names.
            return SetFromProps(chain.Inl6(PropNames), dropIfDefault, false);
        }

        public bool SetFromProps(IEnumerable<qreK.PropertyValue> source, bool dropIfDefault = true,
            bool excludeSourceNames = false)
        {
            // One scope covers the whole copy, so each nested SetFromProp contributes to a single
            // batched PropChanged.
            using (SuspendPropChanged())
            {
                BGc.IGt<PName> names;
                // By default the target names are this element's current names; excludeSourceNames
                // instead builds them from this element's names and the source's names through
                // b2e3.
                if (!excludeSourceNames)
                    names = FHt.jHD.I2eH<PName>(PropNames);
                else
                    names = FHt.jHD.I2eH<PName>(FHt.jHD.b2e3<PName>(PropNames, Gryj.sryw.ynYl(source)));

                // Source props are narrowed against names by lnYR and then kept only where
                // IsApplied accepts them under this element's Capabilities.
                IEnumerable<qreK.PropertyValue> applicable = FHt.jHD.G2Em<qreK.PropertyValue>(Gryj.sryw.lnYR(source, names), IsApplied);
                foreach (qreK.PropertyValue prop in applicable)
                {
                    SetFromProp(prop, dropIfDefault, TngZ());
                }
                return FHt.jHD.L2ec<qreK.PropertyValue>(applicable);
            }
        }

        public void SetFromProp(qreK.PropertyValue source, bool dropIfDefault = true, SzW.rz2 doc = null)
        {
            // With dropIfDefault, a non-overridden source removes this element's prop instead of
            // copying it, unless this is a local default style; for example, copying a
            // non-overridden FILL into an ordinary element leaves this[PName.FILL] returning null.
            if (!source.Overridden && !IsLocalDefaultStyle && dropIfDefault)
            {
                DropProp(source.Name);
                return;
            }

            qreK.PropertyValue prop = this[source.Name];
            if (prop == null)
            {
                // A missing target is first created from the defaultVals entry, then overwritten
                // by CopyFrom.
                prop = qreK.PropertyValue.Create(source.Name, defaultVals[source.Name], string.Concat(fraD.xraI.qESJ(407894), Name));
                AddProp(prop);
            }

            // Called on its own, this batches the CopyFrom notice; inside SetFromProps, the call
            // returns null and the outer scope collects the notice.
            using (SuspendPropChanged())
            {
                prop.CopyFrom(source, true, true, doc);
            }
        }

        public void ApplyFrom(GroupElement other)
        {
            // Only props this element already has are updated, and without a suspension, so each
            // copy can raise PropChanged separately; CopyFrom gets false flags here, unlike in
            // SetFromProp.
            foreach (qreK.PropertyValue prop in Props)
            {
                qreK.PropertyValue source = other[prop.Name];
                if (IsApplied(source))
                    prop.CopyFrom(source, false, false, TngZ());
            }
        }

        public void ApplyFromChain<T>(errR.jrri<T> chain) where T : GroupElement
        {
            foreach (qreK.PropertyValue prop in Props)
            {
                // Each prop is passed with the chain's prop of the same name to hn56, without a
                // suspension scope.
                vrr2.wrrC.hn56(prop, chain[prop.Name], false);
            }
        }

        public virtual GroupElement BaseStyle
        {
            // The getter returns null in this class even after the setter has stored the given
            // style's Id as the BASE_STYLE prop.
            get { return null; }
            set { GetSetPropValue(PName.BASE_STYLE, value.Id, false); }
        }

        /// Merges the given props of another object into this one,
        /// marking props whose values differ as indeterminate.
        public void Merge(jrrm.Nrrp other, IEnumerable<PName> pnames)
        {
            // oldCaps keeps the mask from before the merge for the tests below, while Capabilities
            // becomes the union of both masks.
            Quaratia.Platform.Controls.Capabilities oldCaps = Capabilities;
            Quaratia.Platform.Controls.Capabilities otherCaps = other.Capabilities;
            Capabilities = Capabilities | otherCaps;
            foreach (PName pn in pnames)
            {
                qreK.PropertyValue prop = this[pn];
                // Because && binds tighter than ||, other's prop is copied whole when this element
                // lacks the name, or when the name was not applicable under oldCaps but is under
                // other's mask.
                if (prop == null || !Jrkg.lrkS.ycmc(oldCaps, pn, null) && Jrkg.lrkS.ycmc(otherCaps, pn, null))
                {
                    SetFromProp(other[pn], true, null);
                }
                else if (!prop.Indeterminate && Jrkg.lrkS.ycmc(otherCaps, pn, null))
                {
                    qreK.PropertyValue otherProp = other[pn];
                    // Reached only when the name applies under both masks. Matching values take
                    // other's Indeterminate flag, and differing values make the prop
                    // indeterminate; for example, merging FILL red, red, then blue leaves FILL red
                    // and indeterminate after the third merge.
                    prop.Indeterminate = prop.HasSameValue(otherProp) ? otherProp.Indeterminate : true;
                }
            }
        }

        public List<qreK.PropertyValue> GetEdit(IEnumerable<qreK.PropertyValue> objProps, Quaratia.Platform.Controls.Capabilities capabilities)
        {
            List<qreK.PropertyValue> edits = new List<qreK.PropertyValue>();
            // objProps are narrowed against this element's names by lnYR, and the own prop of each
            // name computes the edit.
            foreach (qreK.PropertyValue prop in Gryj.sryw.lnYR(objProps, PropNames))
            {
                // The capabilities argument, not this element's Capabilities, is passed on; null
                // edits are left out of the list.
                qreK.PropertyValue edit = this[prop.Name].GetEdit(prop, capabilities);
                if (edit != null)
                    edits.Add(edit);
            }
            return edits;
        }

        public List<qreK.PropertyValue> GetEdit<T>(errR.jrri<T> chain) where T : GroupElement
        {
            // The chain supplies both the source props and the capability mask.
            return GetEdit(chain.Inl6(PropNames), chain.Capabilities);
        }

        /// Checks whether another GDE has the same name and the same prop values.
        public bool BF6j(SHI.gH9 other)
        {
            // Requires a GroupElement with equal Name and an equal prop count, then each own prop
            // must match the other's prop of the same name under IsSameAs.
            GroupElement style = other as GroupElement;
            if (style == null)
                return false;
            if (Name != style.Name)
                return false;
            if (FHt.jHD.Count(Props) != FHt.jHD.Count(style.Props))
                return false;
            return FHt.jHD.All<qreK.PropertyValue>(Props, prop => prop.IsSameAs(style[prop.Name]));
        }

        /// Determines whether the overridden props of this GDE match those of another.
        public bool HasSameOverridesAs(GroupElement other)
        {
            // Non-overridden props are ignored on both sides, so elements differing only in
            // defaults still match.
            if (FHt.jHD.Count(OverriddenProps) != FHt.jHD.Count(other.OverriddenProps))
                return false;
            return FHt.jHD.All<qreK.PropertyValue>(OverriddenProps, prop => prop.IsSameAs(other[prop.Name]));
        }

        public static IEnumerable<qreK.PropertyValue> ExpandImageAlignment(IEnumerable<qreK.PropertyValue> props)
        {
            // The result is derived from props through qnYi with bnYB; an IMAGE_ALIGNMENT prop
            // accepted by Kn5y is cast to the AlignmentPair value type, and another value type
            // there throws InvalidCastException.
            IEnumerable<qreK.PropertyValue> result = Gryj.sryw.qnYi(props, Gryj.sryw.bnYB);

            Trex.GreV<Orkk.AlignmentPair> alignment = (Trex.GreV<Orkk.AlignmentPair>)FHt.jHD.i2e2<qreK.PropertyValue>(
                props,
                sp => sp.Name == PName.IMAGE_ALIGNMENT && vrr2.wrrC.Kn5y(sp));

            if (alignment != null)
            {
                // Splits the pair into two props; for example, a pair of Near and Far yields
                // IMAGE_HORIZONTAL_ALIGNMENT Near and IMAGE_VERTICAL_ALIGNMENT Far.
                FHt.jHD.h2eS<qreK.PropertyValue>(result, new qreK.PropertyValue[]
                {
                    new Trex.GreV<LayoutAlignment>(alignment.Value.Horizontal, PName.IMAGE_HORIZONTAL_ALIGNMENT, true),
                    new Trex.GreV<LayoutAlignment>(alignment.Value.Vertical, PName.IMAGE_VERTICAL_ALIGNMENT, true)
                });
            }

            return result;
        }

        private void UpdateFillSizes()
        {
            // SIZE must be present with that value type, and the method stops early when XcIQ is
            // true for the size.
            xrnm.wrnp size = ((Trex.GreV<xrnm.wrnp>)props[PName.SIZE]).Value;
            if (size.XcIQ())
                return;

            UpdateFillSize(size, PName.FILL);
            UpdateFillSize(size, PName.BORDER_FILL);
            UpdateFillSize(size, PName.FORE_GROUND_FILL);
        }

        private void UpdateFillSize(xrnm.wrnp size, PName pname)
        {
            // Fill props that are missing, or whose value is not a UrbB.lrb0, are left unchanged.
            if (!props.ContainsKey(pname))
                return;
            UrbB.lrb0 fill = ((Trex.GreV<GrVi.drVX>)props[pname]).Value as UrbB.lrb0;
            if (fill != null)
                fill.Qn0H = size;
        }

        protected override void OnLoadComplete()
        {
            // AfterLoad runs with a null document here, before the base load completion.
            AfterLoad(null);
            base.OnLoadComplete();
        }

        protected virtual void UpdateRuntimeDefaults()
        {
        }

        public virtual void AfterLoad(HrrX.Brrf document)
        {
        }

        public override string ToString()
        {
            // Formats Name, the runtime type name and the prop count, which the DebuggerDisplay
            // attribute shows next to Id.
            return string.Format(fraD.xraI.qESJ(407992), Name, GetType().Name, props.Count);
        }

        private bool IsMissing(PName pname)
        {
            // Predicate for AddDefaultProps: true when the indexer finds no prop for the name.
            return this[pname] == null;
        }
        #endregion
    }
}
