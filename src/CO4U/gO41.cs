/*
 * Holds a style as a dictionary of named property objects, with a static table of fallback values
 * for properties that must be created on demand. Every property enters through OO4b, which hooks
 * its callbacks so that value changes surface as change events. HO4G opens a batch that collects
 * changed names and raises them as one event when its handle is disposed. Merge methods (GO4w,
 * AO4t, hO4m, LO4h, WO4v) copy properties from another style or a style stack, filtered by
 * Capabilities, and the equality and edit helpers compare or derive property sets.
 */
namespace CO4U;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;

using Quaratia.DataModel.Properties;
using cOam;
using COnD;
using DAAo;
using dArd;
using DOZ1;
using eAhI;
using eVaz;
using fO8A;
using gAlY;
using QMc4 = global::QuaratiaRP.QMc4;
using LinkStyles;
using Quaratia.Styling;
using lIy9;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using Alignment;
using qAkw;
using qOZB;
using StyleSupport;
using SOWk;
using V15o;
using vAUD;
using VOPp;
using vVa2;
using wORE;
using XA19;
using dAPE = global::Quaratia.Geometry.Vector2D;
using zVPW;

[DebuggerDisplay("{ToString()} -ID:{Id}")]
public abstract partial class gO41 : RORG, cO8O, qVaJ
{
    /// <summary>
    /// Fallback values read by BFr8 and LO4h when a property is created; a name with no entry here
    /// makes those lookups throw KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<PName, object> mO8r = new()
        {
            { PName.LOCATION, dAPE.Zero },
            { PName.SIZE, Size2D.Zero },
            { PName.PIN_HORIZONTAL, Position.None },
            { PName.PIN_VERTICAL, Position.None },
            { PName.FIXED_HEIGHT, false },
            { PName.FIXED_WIDTH, false },
            { PName.VISIBLE, true },
            { PName.PLACED, BoolOverride.TRUE },
            { PName.BASE_STYLE, LAU7.kAOB },
            { PName.FONT_NAME, tAhV.pAoj },
            { PName.FONT_SIZE, 9.75 },
            { PName.FONT_WEIGHT, 400 },
            { PName.FONT_STYLE, AxFontStyle.Normal },
            { PName.FONT_STRETCH, 5 },
            { PName.BOLD, BoolOverride.IGNORE },
            { PName.ITALIC, BoolOverride.IGNORE },
            { PName.UNDERLINE, false },
            { PName.FORE_GROUND_FILL, QMc4.Black },
            { PName.FILL, QMc4.TMcz() },
            { PName.BORDER_FILL, LAU7.HAOf },
            { PName.OPACITY, 1.0 },
            { PName.CORNER_RADIUS, 0.0 },
            { PName.BORDER_WIDTH, 1.0 },
            { PName.LINE_PATTERN, LineStyle.Solid },
            { PName.LINE_ENDS, new ArrowPair(ArrowStyle.None, ArrowStyle.None) },
            { PName.LINE_SPACING, 0.0 },
            { PName.HORIZONTAL_ALIGNMENT, AxStringAlignment.Center },
            { PName.VERTICAL_ALIGNMENT, AxStringAlignment.Center },
            { PName.PADDING_LEFT, 2.0 },
            { PName.PADDING_TOP, 2.0 },
            { PName.PADDING_RIGHT, 2.0 },
            { PName.PADDING_BOTTOM, 2.0 },
            { PName.BULLETED_LIST, LAAh.HAAk },
            { PName.BULLETED_LIST_LEGACY, false },
            { PName.NUMBERED_LIST, false },
            { PName.IMAGE, CacheableImageSource.Empty },
            { PName.BACK_IMAGE, CacheableImageSource.Empty },
            { PName.IX_STYLES, new SOZy() },
            { PName.ROTATION, 0.0 },
            { PName.TEXT_ROTATION, 0.0 },
            { PName.OUTER_SHADOW, LAU7.bAOn },
            { PName.INNER_SHADOW, LAU7.VAOe },
            { PName.TEXT_SHADOW, LAU7.cAO0 },
            { PName.BORDER_VISIBILITY, Position.All },
            { PName.CORNER_VISIBILITY, Position.All },
            { PName.IMAGE_FILTER, LAU7.RAOW },
            { PName.BUTTON_SIZE, 12.0 },
            { PName.CHARACTER_SPACING, 0.0 },
            { PName.TEXT_BASELINE, Baseline.Normal },
            { PName.LETTER_CASE, LetterCasing.Normal },
            { PName.STRIKETHROUGH, false },
            { PName.MASTER_VIEW, eOn7.bOeu },
            { PName.PAGE_ALIGNMENT, LayoutAlignment.Center },
            { PName.IMAGE_ALIGNMENT, new AlignmentPair(LayoutAlignment.Near, LayoutAlignment.Near) },
            { PName.IMAGE_REPEAT, ImageRepeat.None },
            { PName.FAVICON, CacheableImageSource.Empty },
            { PName.SKETCH_FACTOR, 0.0 },
            { PName.COLOR_STYLE, ColorStyle.AppliedColor },
            { PName.WRAP, -1 },
            { PName.VERTICAL, true },
            { PName.HORIZONTAL_SPACING, 0.0 },
            { PName.VERTICAL_SPACING, 0.0 },
            { PName.ITEM_BACK_COLOR, LAU7.bAOv },
            { PName.ITEM_HAS_ALT_COLOR, false },
            { PName.ITEM_ALT_COLOR, LAU7.bAOv },
            { PName.ITEMS_PER_PAGE, -1 },
            { PName.START_PAGE, 1 },
            { PName.LOAD_LOCAL_DEFAULT, true },
        };

    /// <summary>
    /// When true, cO4B resets the Overridden flag instead of removing the entry, and LO4h copies a
    /// non-overridden source property instead of removing its own.
    /// </summary>
    public bool JO8c;

    private string name;
    private Guid id;
    private Capabilities capabilities;
    /// <summary>
    /// One entry per name; OO4b replaces any existing entry stored under the same name.
    /// </summary>
    protected IDictionary<PName, tA1v.lA1f> lO8I;
    private WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<PName>>? changedHandlers;
    private WeakEvent<N15m<tA1v.lA1f>>? propChangedHandlers;
    /// <summary>
    /// Non-null only while a batch opened by HO4G is active; OnPropValueChanged collects names here
    /// instead of raising events.
    /// </summary>
    private PVPe<PName>? pendingChanges;

    public abstract override string TypeName
    {
        get;
    }

    public abstract void FL0X();

    /// <summary>
    /// Default value for a newly created property; subclasses may override it, while the base
    /// version throws for a name missing from mO8r.
    /// </summary>
    protected virtual object BFr8(PName a)
    {
        return mO8r[a];
    }

    protected gO41(GOad? a, string b, bool c = false)
        : base(a)
    {
        dLvA.DLvO.MTTr();
        Name = b;
        lO8I = new Dictionary<PName, tA1v.lA1f>();
        Capabilities = Capabilities.All;
        Id = Guid.NewGuid();
        JO8c = c;
        // FL0X is virtual and runs from this base constructor, so an override executes before the
        // derived class's constructor body, though after lO8I, Capabilities and Id are set.
        FL0X();
        // Finalization is suppressed for this instance, so no finalizer declared in the hierarchy
        // runs for it.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Matches the exact requested type against four concrete style types and passes a as the name,
    /// so a must be a string; a subclass of one of them, or any other type, reaches the throw.
    /// Example: eO4O&lt;iO8F.FilledTextStyle&gt;("x") builds a FilledTextStyle named "x".
    /// </summary>
    public static mO4A eO4O<mO4A>(object a) where mO4A : gO41
    {
        Type type = typeof(mO4A);

        gO41? result;

        if (type == typeof(UO8i.zO8b))
        {
            result = new UO8i.zO8b(null, (string)a);
        }
        else if (type == typeof(iO8F.FilledTextStyle))
        {
            result = new iO8F.FilledTextStyle((string)a);
        }
        else if (type == typeof(OOzw.gOzE))
        {
            result = new OOzw.gOzE(null, (string)a);
        }
        else if (type == typeof(aOzC.eOzD))
        {
            result = new aOzC.eOzD(null, (string)a);
        }
        else
        {
            throw new Exception(string.Format(ELQe.ULf1(418652), type));
        }

        return (mO4A)((object)result);
    }

    /// <summary>
    /// Removes every property entry by name before the base disposal runs.
    /// </summary>
    public override void Dispose()
    {
        foreach (var prop in mVap.lVD1<tA1v.lA1f>(Props))
            TO4i(prop.Name);

        base.Dispose();
    }

    #region Properties
    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
    public Guid Id
    {
        get
        {
            return id;
        }
        internal set
        {
            id = value;
        }
    }
    /// <summary>
    /// Replaces the Id unless LFrJ() is true and b is false; with the base LFrJ, which returns
    /// false, the Id is set whatever b is.
    /// </summary>
    public void vO4M(Guid a, bool b = false)
    {
        if (!LFrJ() || b)
            Id = a;
    }
    #endregion

    [SpecialName]
    public bool LO4a()
    {
        // True exactly when Id equals LAU7.kAOB, the same value mO8r uses as the BASE_STYLE
        // default.
        return !(this.Id != LAU7.kAOB);
    }

    [SpecialName]
    public virtual bool LFrJ()
    {
        return false;
    }

    public Capabilities Capabilities
    {
        get
        {
            return capabilities;
        }
        set
        {
            capabilities = value;
        }
    }

    /// <summary>
    /// A null property is never supported; otherwise CapabilityExtensions decides from the property
    /// name and the value returned by a.SFgy().
    /// </summary>
    protected bool IO4q(tA1v.lA1f a)
    {
        return (a == null)
            ? false
            : CapabilityExtensions.SupportsProperty(Capabilities, a.Name, a.SFgy());
    }
    public virtual gO41 DefaultStyle
    {
        get
        {
            return UO8i.zO8b.UOzq;
        }
    }
    public virtual void lFr2()
    {
        return;
    }
    [SpecialName]
    public IEnumerable<PName> RO4D()
    {
        return this.lO8I.Keys;
    }
    public IEnumerable<tA1v.lA1f> Props
    {
        get
        {
            return lO8I.Values;
        }
    }
    [SpecialName]
    public IEnumerable<tA1v.lA1f> DO46()
    {
        return mVap.CVkx<tA1v.lA1f>(this.lO8I.Values, prop => prop.Overridden);
    }
    /// <summary>
    /// A null a returns every property; otherwise entries are looked up by the given names through
    /// mVap.NV6B.
    /// </summary>
    public IEnumerable<tA1v.lA1f> pO4L(IEnumerable<PName>? a)
    {
        if (a != null)
        {
            a = mVap.lVD1<PName>(a);
            return mVap.NV6B<PName, tA1v.lA1f>(lO8I, a);
        }
        return this.lO8I.Values;
    }

    /// <summary>
    /// Passing no names removes every property, since WO4s keeps only the names given.
    /// </summary>
    public void GO4F(params PName[] props)
    {
        WO4s(props);
    }

    /// <summary>
    /// Keeps only the named properties: every property whose name is not in a is removed.
    /// </summary>
    public void WO4s(IEnumerable<PName> a)
    {
        HashSet<PName> keep = new HashSet<PName>(a);
        foreach (PName name in mVap.lVD1<PName>(RO4D()))
        {
            if (!keep.Contains(name))
            {
                TO4i(name);
            }
        }
    }

    /// <summary>
    /// Only names with no entry get a new property, built from BFr8's default with Overridden set
    /// to b; existing entries are left as they are.
    /// </summary>
    public void LO49(IEnumerable<PName>? a, bool b = false)
    {
        foreach (PName c in mVap.CVkx<PName>(a, IsMissing))
        {
            tA1v.lA1f d = tA1v.lA1f.Create(c, BFr8(c), ELQe.ULf1(418722) + this.Name);
            d.Overridden = b;
            OO4b(d);
        }
    }

    /// <summary>
    /// Write-only: sets the Overridden flag of every current property.
    /// </summary>
    public bool Overrides
    {
        set
        {
            foreach (var prop in Props)
                prop.Overridden = value;
        }
    }

    public void NO4H(IEnumerable<PName> a)
    {
        foreach (PName name in a)
            this.cO4B(name);
    }

    /// <summary>
    /// Removes by name each property yielded by oOP2.xO5E over Props.
    /// </summary>
    public void rO4T()
    {
        using IEnumerator<tA1v.lA1f> enumerator = mVap.lVD1<tA1v.lA1f>(oOP2.xO5E(this.Props)).GetEnumerator();
        tA1v.lA1f sp;

        while (enumerator.MoveNext())
        {
            sp = enumerator.Current;
            this.TO4i(sp.Name);
        }
    }

    /// <summary>
    /// True when no property is overridden, including when there are no properties at all.
    /// </summary>
    public bool IsEmpty()
    {
        return mVap.All<tA1v.lA1f>(Props, (tA1v.lA1f prop) => !prop.Overridden);
    }

    /// <summary>
    /// A missing property is created with value b and Indeterminate c; an existing one is updated
    /// inside a batch so its change notifications reach listeners as one event.
    /// </summary>
    public void dO4j(PName a, object b, bool c = false)
    {
        tA1v.lA1f? d = this[a];
        if (d == null)
        {
            d = tA1v.lA1f.Create(a, b, ELQe.ULf1(418752) + this.Name);
            d.Indeterminate = c;
            OO4b(d);
            return;
        }

        using (HO4G())
        {
            d.eA1Z(b, true, c, false);
        }
    }
    /// <summary>
    /// wA1J forwards property changes to the propChanged listeners, and aA15 feeds the name-change
    /// event through OnPropValueChanged.
    /// </summary>
    protected void OO4b(tA1v.lA1f a)
    {
        a.wA1J(OnPropChanged);
        lO8I[a.Name] = a;

        a.aA15(OnPropValueChanged);
    }

    public void TO4i(PName a)
    {
        lO8I.Remove(a);
    }

    /// <summary>
    /// With JO8c set the entry must already exist, because the dictionary indexer throws for a
    /// missing name.
    /// </summary>
    public void cO4B(PName a)
    {
        if (JO8c)
        {
            lO8I[a].Overridden = false;
            return;
        }

        TO4i(a);
    }

    /// <summary>
    /// The getter yields null for a missing name; the setter removes on null and otherwise stores
    /// the value under value.Name, not under a.
    /// </summary>
    public tA1v.lA1f? this[PName a]
    {
        get
        {
            return mVap.bV6M<PName, tA1v.lA1f>(lO8I, a, null);
        }
        set
        {
            if (value == null)
                TO4i(a);
            else
                OO4b(value);
        }
    }

    private bool IsMissing(PName a)
    {
        return this[a] == null;
    }

    #region Events
    [SpecialName]
    public void JO48(EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>> a)
    {
        changedHandlers ??= new();
        changedHandlers.Add(a, true);
    }

    [SpecialName]
    public void eO4J(EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>> a)
    {
        changedHandlers?.Remove(a);
    }

    protected void aO4Y(QuaratiaRP.Shapes.TooltipEventArgs<PName> a)
    {
        changedHandlers?.Raise(this, a);
    }

    [SpecialName]
    public void bO4p(EventHandler<N15m<tA1v.lA1f>> a)
    {
        propChangedHandlers ??= new();
        propChangedHandlers.Add(a, true);
    }

    [SpecialName]
    public void sO4z(EventHandler<N15m<tA1v.lA1f>> a)
    {
        propChangedHandlers?.Remove(a);
    }
    private void OnPropChanged(object? a, N15m<tA1v.lA1f> b)
    {
        propChangedHandlers?.Raise(this, b);
    }
    #endregion

    /// <summary>
    /// Only the outermost call opens a batch and returns a handle whose disposal runs
    /// FlushPendingChanges; nested calls return null, which a using statement accepts, so their
    /// changes join the outer batch. Example: hO4m opens a batch, each LO4h inside gets null, and
    /// the merge raises one event.
    /// </summary>
    public IDisposable? HO4G()
    {
        if (this.pendingChanges == null)
        {
            pendingChanges = new();
            return new YVS5.dVSP(new rVaK.dVau(FlushPendingChanges), null);
        }
        return null;
    }

    /// <summary>
    /// Raises a single event for all collected names if there are any, then clears the batch so the
    /// next HO4G starts a new one.
    /// </summary>
    private void FlushPendingChanges()
    {
        if (!mVap.IsEmpty(pendingChanges))
            aO4Y(new QuaratiaRP.Shapes.TooltipEventArgs<PName>((IEnumerable<PName>)pendingChanges));

        pendingChanges = null;
    }

    /// <summary>
    /// Outside a batch each changed name is raised at once as its own event.
    /// </summary>
    private void OnPropValueChanged(object? a, N15m<PName> b)
    {
        if (this.pendingChanges != null)
        {
            pendingChanges.Add(b.Value);
            return;
        }
        aO4Y(new(b.Value));
    }

    /// <summary>
    /// A null source returns false and changes nothing; otherwise all of the source's properties
    /// are merged.
    /// </summary>
    public bool GO4w(gO41? a, bool b = true, bool c = false)
    {
        if (a == null)
            return false;

        return hO4m(a.Props, b, c);
    }

    /// <summary>
    /// Asks the stack only for values of the names this style already holds.
    /// </summary>
    public bool AO4t<LO4d>(StyleStack<LO4d> a, bool b = true)
        where LO4d : gO41
    {
        return hO4m(a.GetProps(RO4D()), b, false);
    }

    /// <summary>
    /// With c false, only names this style already holds are merged; with c true, those names are
    /// combined by mVap.IV74 with names derived from a by oOP2.HO5Y. Source properties are then
    /// filtered by name and by IO4q, and each is merged through LO4h inside one batch.
    /// </summary>
    public bool hO4m(IEnumerable<tA1v.lA1f> a, bool b = true, bool c = false)
    {

        using (IDisposable? d = HO4G())
        {
            PVPe<PName> e;
            if (!c)
                e = mVap.hVCN<PName>(RO4D());
            else
                e = mVap.hVCN<PName>(mVap.IV74<PName>(RO4D(), oOP2.HO5Y(a)));

            IEnumerable<tA1v.lA1f> f = mVap.CVkx<tA1v.lA1f>(oOP2.WO53(a, e), IO4q);
            foreach (tA1v.lA1f g in f)
                LO4h(g, b, this.FORD());

            return mVap.jV7v<tA1v.lA1f>(f);
        }
    }

    /// <summary>
    /// A non-overridden source property, with JO8c false and b true, removes this style's entry
    /// instead of copying it. Otherwise a missing entry is created from mO8r, not BFr8, and then
    /// receives the source value inside a batch.
    /// </summary>
    public void LO4h(tA1v.lA1f a, bool b = true, GOad? c = null)
    {
        if (!a.Overridden && !this.JO8c && b)
        {
            TO4i(a.Name);
            return;
        }

        tA1v.lA1f? d = this[a.Name];
        if (d == null)
        {
            d = tA1v.lA1f.Create(a.Name, mO8r[a.Name], ELQe.ULf1(418792) + this.Name);
            OO4b(d);
        }

        using (HO4G())
        {
            d.OA1S(a, true, true, c);
        }
    }

    /// <summary>
    /// a[sp.Name] may be null; IO4q returns false for null, so such a property is skipped rather
    /// than copied.
    /// </summary>
    public void UO4o(gO41 a)
    {
        foreach (tA1v.lA1f sp in Props)
        {
            tA1v.lA1f sp2 = a[sp.Name]!;

            if (IO4q(sp2))
                sp.OA1S(sp2, false, false, FORD());
        }
    }

    [SpecialName]
    public void BO4Q<kO4f>(StyleStack<kO4f> a)
        where kO4f : gO41
    {
        // Passes each own property with the stack's property of the same name to eA1s.tA1m.
        foreach (tA1v.lA1f prop in Props)
        {
            eA1s.tA1m(prop, a[prop.Name]!, false);
        }
    }

    /// <summary>
    /// The base getter returns null; the setter stores value.Id in BASE_STYLE, so value must not be
    /// null.
    /// </summary>
    public virtual gO41? BaseStyle
    {
        get
        {
            return null;
        }
        set
        {
            dO4j(PName.BASE_STYLE, value.Id);
        }
    }

    /// <summary>
    /// Both capability sets are read before this style's Capabilities is widened with a's. A
    /// missing name, or one this style did not support but a does, is copied from a through LO4h.
    /// Otherwise, for a name a supports, an entry that is not yet indeterminate becomes
    /// indeterminate when a's is indeterminate or c.WA1W(a[name]) returns false.
    /// </summary>
    public void WO4v(cO8O a, IEnumerable<PName> b)
    {
        Capabilities a2 = this.Capabilities;
        Capabilities b2 = a.Capabilities;

        Capabilities |= b2;

        foreach (PName name in b) {
            tA1v.lA1f? c = this[name];
            if (c == null
                || !CapabilityExtensions.SupportsProperty(a2, name, null) && CapabilityExtensions.SupportsProperty(b2, name, null)) {
                this.LO4h(a[name], true);
                continue;
            }

            if (!c.Indeterminate && CapabilityExtensions.SupportsProperty(b2, name, null))
                c.Indeterminate = a[name].Indeterminate || !c.WA1W(a[name]);
        }
    }

    /// <summary>
    /// Only source properties whose names this style holds pass the oOP2.WO53 filter, so the
    /// indexer below finds an entry; edits that come back null are dropped.
    /// </summary>
    public List<tA1v.lA1f> GetEdit(IEnumerable<tA1v.lA1f> objProps, Capabilities capabilities)
    {
        List<tA1v.lA1f> result = new();
        foreach (var objProp in oOP2.WO53(objProps, RO4D()))
        {
            var prop = this[objProp.Name]!.GetEdit(objProp, capabilities);
            if (prop != null)
                result.Add(prop);
        }
        return result;
    }


    public List<tA1v.lA1f> GetEdit<T>(StyleStack<T> chain) where T : gO41
    {
        return GetEdit(chain.GetProps(RO4D()), chain.Capabilities);
    }

    /// <summary>
    /// Equal when the other object is a gO41 with the same Name and the same number of properties,
    /// and each property satisfies MA10 against the other's property of the same name.
    /// </summary>
    public bool DL7z(qVaJ? a)
    {
        gO41? style = a as gO41;

        if (style != null
            && this.Name == style.Name
            && mVap.Count(Props) == mVap.Count(style.Props))
        {
            return mVap.All<tA1v.lA1f>(Props, prop => prop.MA10(style[prop.Name]));
        }

        return false;
    }
    /// <summary>
    /// Compares only overridden properties and ignores Name, unlike DL7z.
    /// </summary>
    public bool SO4n(gO41? a)
    {
        if (a != null
            && mVap.Count(DO46()) == mVap.Count(a.DO46()))
        {
            return mVap.All<tA1v.lA1f>(DO46(), prop => prop.MA10(a[prop.Name]));
        }

        return false;
    }

    /// <summary>
    /// When a holds an IMAGE_ALIGNMENT accepted by eA1s.eA1T, it must be a
    /// DataProperty&lt;AlignmentPair&gt;, and its two halves are added as separate horizontal and
    /// vertical properties. Example: a pair of Near and Center yields IMAGE_HORIZONTAL_ALIGNMENT
    /// Near and IMAGE_VERTICAL_ALIGNMENT Center.
    /// </summary>
    public static IEnumerable<tA1v.lA1f> jO4e(IEnumerable<tA1v.lA1f> a)
    {
        IEnumerable<tA1v.lA1f> result = oOP2.UO5G(a, oOP2.tO4c);

        DataProperty<AlignmentPair>? info = (DataProperty<AlignmentPair>?)mVap.vV7G<tA1v.lA1f>(a, (tA1v.lA1f sp) => sp.Name == PName.IMAGE_ALIGNMENT && eA1s.eA1T(sp));
        if (info != null)
        {
            mVap.gV7p<tA1v.lA1f>(result, new tA1v.lA1f[]
                {
                    new DataProperty<LayoutAlignment>(info.Value.Horizontal, PName.IMAGE_HORIZONTAL_ALIGNMENT, true),
                    new DataProperty<LayoutAlignment>(info.Value.Vertical, PName.IMAGE_VERTICAL_ALIGNMENT, true)
                });
        }

        return result;
    }
    
    /// <summary>
    /// SIZE must exist as a DataProperty&lt;Size2D&gt;; an unset size leaves all three fills
    /// unchanged.
    /// </summary>
    private void ApplySizeToFills()
    {
        Size2D size = ((DataProperty<Size2D>)this.lO8I[PName.SIZE]).Value;
        if (size.IsUnset)
            return;

        this.ApplySizeToFill(size, PName.FILL);
        this.ApplySizeToFill(size, PName.BORDER_FILL);
        this.ApplySizeToFill(size, PName.FORE_GROUND_FILL);
        return;
    }

    /// <summary>
    /// Only a present fill whose value is an xAkE receives the size; other fill values are left
    /// unchanged.
    /// </summary>
    private void ApplySizeToFill(Size2D a, PName b)
    {
        if (this.lO8I.ContainsKey(b))
            if (((DataProperty<qAlB>)this.lO8I[b]).Value is xAkE fill)
                fill.eAk0 = a;

        return;
    }

    /// <summary>
    /// As in builds B and C, a style keeps no object data of its own beyond its properties, so the
    /// save and load hooks add nothing.
    /// </summary>
    public override void TLCO()
    {
    }

    public override void sLCA()
    {
    }

    #region Protected methods

    /// <summary>
    /// KFgr(null) runs before the base hook; the base KFgr does nothing, so any effect comes from
    /// overrides.
    /// </summary>
    protected override void yLCi()
    {
        KFgr(null);
        base.yLCi();

        return;
    }

    protected virtual void QFgx()
    {
        return;
    }

    public virtual void KFgr(dArd.nArt? a)
    {
        return;
    }

    #endregion

    /// <summary>
    /// Shows the name, runtime type name and property count; DebuggerDisplay appends the Id.
    /// </summary>
    public override string ToString()
    {
        return string.Format(ELQe.ULf1(418890), this.Name, this.GetType().Name, this.lO8I.Count);

    }
}
