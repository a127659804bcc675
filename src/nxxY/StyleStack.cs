/*
 * Keeps an ordered list of styles in which the head entry receives every edit, and answers
 * property reads from the resolvedProps cache. GetProp fills that cache on demand by walking the
 * styles, their base styles and finally the head's default style. SetProp, ApplyProps and Clear
 * change the head style, refresh the cached value and record the name as changed. While a batch
 * from BeginBatch is open, changed names collect in pendingChanges and go out as one notification
 * when its disposable runs EndBatch. Outside a batch, each change is raised at once to the weakly
 * held handlers.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using dxd7;
using exsH;
using gzw;
using Jr9;
using Jxxn;
using Lg5;
using global::Events;
using nxde;
using pxsC;
using Rxx1;
using uv8;
using VxxS;
using wxDc;
using XxxR;
using Xxsz;
using xxAk;
using yxda;
using YgM;

namespace nxxY
{
  public class StyleStack<TStyle> : List<TStyle>, SxxM where TStyle : jxx6
  {
    /// <summary>
    /// Position of the style that receives edits. It starts at zero and is not range-checked here,
    /// so Head throws when it lies outside the list.
    /// </summary>
    private int headIndex;
    private global::Events.WeakEvent<Tvu<PName>> propsChangedHandlers;
    /// <summary>
    /// Non-null only while a batch is open. Its presence makes RecordChange defer notifications and
    /// stops a nested BeginBatch from starting a second batch.
    /// </summary>
    private brh<PName> pendingChanges;
    /// <summary>
    /// Cache keyed by property name. GetProp fills it lazily, and edits overwrite or remove entries
    /// so later reads skip the resolution walk.
    /// </summary>
    public readonly Dictionary<PName, PropertyValue> resolvedProps = new Dictionary<PName, PropertyValue>();
    /// <summary>
    /// When false, edits cache the head's own value without merging it with the base stack, and
    /// RefreshResolved does nothing.
    /// </summary>
    private bool inheritFromBase = true;

    public StyleStack(params TStyle[] styles) => base.AddRange(Wgh.zgc.ATuf<TStyle>(styles));

    public StyleStack(IEnumerable<TStyle> styles) => base.AddRange(Wgh.zgc.ATuf<TStyle>(styles));

    public virtual StyleStack<TStyle> Create() => new StyleStack<TStyle>();

    /// <summary>
    /// DefaultStyle and Capabilities both come from the head, so moving headIndex changes what
    /// resolution falls back to and checks support against.
    /// </summary>
    public TStyle DefaultStyle => (TStyle) (object) ((jxx6) this.Head).DefaultStyle;

    public Capabilities Capabilities => ((jxx6) this.Head).Capabilities;

    public int GetHeadIndex() => this.headIndex;

    public void SetHeadIndex(int index) => this.headIndex = index;

    public TStyle Head => this[(GetHeadIndex())];

    private StyleStack<TStyle> GetBaseStack()
    {
      // The base stack is built from fTqz applied to this list and the index after the head. The
      // head's BaseStyle, when present, is put first.
      StyleStack<TStyle> baseStack = new StyleStack<TStyle>(Wgh.zgc.fTqz<TStyle>(this, this.GetHeadIndex() + 1));
      if (gxsT.op_Inequality((object) (TStyle) (object) ((jxx6) this.Head).BaseStyle, (object) null))
        baseStack.Insert(0, (TStyle) (object) ((jxx6) this.Head).BaseStyle);
      return baseStack;
    }

    public IEnumerable<TStyle> GetStylesFromHead() => Wgh.zgc.fTqz<TStyle>(this, this.GetHeadIndex());

    public static bool AreAllEmpty(IEnumerable<TStyle> styles) => styles == null || Wgh.zgc.All<TStyle>(styles, (igb<TStyle, bool>) (style => ((jxx6) style).IsEmpty()));

    public bool ContainsStyle(TStyle style)
    {
      return Wgh.zgc.WTqi<TStyle>(this, new igb<TStyle, bool>(s => gxsT.op_Equality((object) s, (object) style) || gxsT.op_Equality((object) ((jxx6) s).BaseStyle, (object) style)));
    }

    public void AddPropsChangedHandler(EventHandler<Tvu<PName>> handler)
    {
      // The handler list is created on first registration. Removing and raising both do nothing
      // while it is still null.
      if (this.propsChangedHandlers == null)
        this.propsChangedHandlers = new global::Events.WeakEvent<Tvu<PName>>();
      this.propsChangedHandlers.Add(handler, true);
    }

    public void RemovePropsChangedHandler(EventHandler<Tvu<PName>> handler)
    {
      global::Events.WeakEvent<Tvu<PName>> handlers = this.propsChangedHandlers;
      if (handlers == null)
        return;
      handlers.Remove((EventHandler<Tvu<PName>>) handler);
    }

    private void RaisePropsChanged(Tvu<PName> args)
    {
      global::Events.WeakEvent<Tvu<PName>> handlers = this.propsChangedHandlers;
      if (handlers == null)
        return;
      handlers.Raise((object) this, args);
    }

    private IDisposable BeginBatch()
    {
      // An outer batch is already collecting, so the caller gets null and its dispose check skips
      // it. Only the outermost batch ends collection and raises the event.
      if ((object) this.pendingChanges != null)
        return (IDisposable) null;
      this.pendingChanges = new brh<PName>();
      return (IDisposable) new Disposables.DisposableAction(new Ogg(this.EndBatch), null);
    }

    private void RecordChange(PName name)
    {
      if ((object) this.pendingChanges != null)
        this.pendingChanges.Add(name);
      else
        this.RaisePropsChanged(new Tvu<PName>(name));
    }

    private void SetTypeface(dxAN typeface)
    {
      this.SetProp(PName.FONT_NAME, (object) typeface.Family);
      this.SetProp(PName.FONT_WEIGHT, (object) typeface.Weight);
      this.SetProp(PName.FONT_STYLE, (object) typeface.Style);
      this.SetProp(PName.FONT_STRETCH, (object) typeface.Stretch);
    }

    public void SetProp(PName name, object value)
    {
      // TYPEFACE is split into four font properties, each set separately. Listeners therefore see
      // those four names, never TYPEFACE itself.
      if (name == PName.TYPEFACE)
      {
        this.SetTypeface((dxAN) value);
      }
      else
      {
        PropertyValue current = this.GetProp(name);
        // A determinate current value that already matches skips both the write and the
        // notification. An indeterminate current value is always overwritten.
        if (!current.Indeterminate && current.IsValue(value))
          return;
        ((jxx6) this.Head).JmWf(name, value, false);
        // Runs after the head write because UpdateResolved reads the value back from the head.
        this.UpdateResolved(name, true);
        this.RecordChange(name);
      }
    }

    public void ClearResolved() => this.resolvedProps.Clear();

    public void RemoveResolved(PName name) => this.resolvedProps.Remove(name);

    public PropertyValue GetProp(PName name)
    {
      PropertyValue yxdQ;
      if (this.resolvedProps.TryGetValue(name, out yxdQ))
        return yxdQ;
      PropertyValue resolved = this.ResolveProp(name);
      this.resolvedProps[name] = resolved;
      return resolved;
    }

    public PropertyValue ResolveProp(PName name, bool skipIndeterminate = false)
    {
      // For a property the capabilities don't support, the last style's value is returned as is,
      // or the default style's when that is null, with no override check.
      if (!CapabilitiesHelper.SupportsProperty(this.Capabilities, name, null))
      {
        PropertyValue lastValue = ((jxx6) Wgh.zgc.Last<TStyle>((IList<TStyle>) this))[name];
        if ((object) lastValue != null)
          return lastValue;
        return ((jxx6) this.DefaultStyle)[name];
      }
      // Styles are searched front to back, each one before its own BaseStyle. A value counts only
      // if it is non-null, overridden and supported, and also determinate when skipIndeterminate
      // is set. For example, with styles A then B, an overridden value on A's BaseStyle wins over
      // B's value when A's own value is not overridden.
      foreach (TStyle style in this)
      {
        PropertyValue value = ((jxx6) style)[name];
        if (PropertyValue.op_Inequality((object) value, (object) null) && value.Overridden && !(skipIndeterminate && value.Indeterminate) && value.IsSupported(this.Capabilities))
          return value;
        jxx6 baseStyle = ((jxx6) style).BaseStyle;
        if (!gxsT.op_Inequality((object) baseStyle, (object) null))
          continue;
        PropertyValue baseValue = baseStyle[name];
        if (PropertyValue.op_Inequality((object) baseValue, (object) null) && baseValue.Overridden && !(skipIndeterminate && baseValue.Indeterminate) && baseValue.IsSupported(this.Capabilities))
          return baseValue;
      }
      PropertyValue defaultValue = ((jxx6) this.DefaultStyle)[name];
      if (PropertyValue.op_Inequality((object) defaultValue, (object) null))
        return defaultValue;
      // Neither any style nor the default has a value, so the message lists every style with its
      // value, and its base style's value, before throwing.
      string message = FxDB.bJku(408528) + name.ToString();
      foreach (TStyle style in this)
      {
        message = message + FxDB.bJku(2700) + ((object) style)?.ToString() + FxDB.bJku(14028) + ((jxx6) style)[name]?.ToString();
        if (gxsT.op_Inequality((object) ((jxx6) style).BaseStyle, (object) null))
          message = message + FxDB.bJku(2700) + ((jxx6) style).BaseStyle[name]?.ToString();
      }
      throw new Exception(FxDB.bJku(408542) + message);
    }

    public IEnumerable<PName> ApplyProps(IEnumerable<PropertyValue> props, IEnumerable<PName> clearNames = null, qzn options = null)
    {
      // Inside an existing batch this returns null, so nested ApplyProps or ClearProps calls fold
      // into the outer notification.
      IDisposable batch = this.BeginBatch();
      try
      {
        props = Wgh.zgc.ITqD<PropertyValue>(props);
        if (clearNames != null)
        {
          // When names are to be cleared, the property omWs takes from props is applied before the
          // clearing. ApplyProp's match check then skips any later application of it with an
          // unchanged value.
          Cxdq<Guid> guidProp = Xxsz.fxsm.omWs(props);
          if (Jxxn.nxxf.Overridden(guidProp))
            this.ApplyProp(guidProp, options);
          this.ClearProps(clearNames);
        }
        foreach (PropertyValue yxdQ in props)
          this.ApplyProp(yxdQ, options);
        // Built from the pending set before the finally runs EndBatch. Inside an outer batch it
        // also includes names the outer batch gathered earlier.
        return Wgh.zgc.ITqD<PName>(this.pendingChanges);
      }
      finally
      {
        if ((object) batch != null)
          batch.Dispose();
      }
    }

    private void ApplyProp(PropertyValue prop, qzn options = null)
    {
      // Skips a property whose resolved value already matches, so no head write and no change
      // record happen.
      if (this.GetProp(prop.Name).Matches(prop))
        return;
      ((jxx6) this.Head).OmWp(prop, true, options);
      this.UpdateResolved(prop.Name, true);
      this.RecordChange(prop.Name);
    }

    public bool GetInheritFromBase() => this.inheritFromBase;

    public void SetInheritFromBase(bool value) => this.inheritFromBase = value;

    private void UpdateResolved(PName name, bool b = false) => this.UpdateResolvedValue(((jxx6) this.Head)[name], b);

    private void UpdateResolvedValue(PropertyValue prop, bool b = false)
    {
      PName key = prop.Name;
      // Without inheritance, the head's value is cached directly, even when it is not overridden
      // or not supported.
      if (!this.GetInheritFromBase())
      {
        this.resolvedProps[key] = prop;
        return;
      }
      // The inherited value is resolved through the base stack's own fresh cache and merged into
      // prop by Dm3s with b. An unsupported result is dropped from the cache, and a non-overridden
      // one falls back to the inherited value.
      PropertyValue inherited = this.GetBaseStack()[key];
      Jxxn.nxxf.Dm3s(prop, inherited, b);
      if (!prop.IsSupported(this.Capabilities))
        this.resolvedProps.Remove(key);
      else
        this.resolvedProps[key] = !prop.Overridden ? inherited : prop;
    }

    public void RefreshResolved()
    {
      if (!this.GetInheritFromBase())
        return;
      using (IEnumerator<PropertyValue> enumerator = ((jxx6) this.Head).Props.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          PropertyValue current = enumerator.Current;
          this.UpdateResolvedValue(current);
        }
      }
    }

    private static IEnumerable<PName> GetAllPropNames()
    {
      // cxx5 styles use the name set dxsd.cmTg, and every other style type uses UxdK.Ym1E.
      if (typeof (TStyle) == typeof (cxx5))
        return dxsd.cmTg;
      return UxdK.Ym1E();
    }

    public void ClearProps(IEnumerable<PName> names)
    {
      IDisposable batch = this.BeginBatch();
      try
      {
        // Only names known to the style type are cleared, and any others are ignored.
        foreach (PName key in Wgh.zgc.ITqD<PName>(Wgh.zgc.Intersect<PName>(names, StyleStack<TStyle>.GetAllPropNames())))
          this.Clear(key);
      }
      finally
      {
        if ((object) batch != null)
          batch.Dispose();
      }
    }

    public void ClearAllProps()
    {
      this.ClearProps(Xxsz.fxsm.hmmp(Xxsz.fxsm.Pmmz(((jxx6) this.Head).Props)));
    }

    public void Clear(PName name)
    {
      PropertyValue yxdQ = ((jxx6) this.Head)[name];
      // A name not overridden on the head has nothing to clear, so no change is recorded.
      if (!Jxxn.nxxf.Overridden(yxdQ))
        return;
      ((jxx6) this.Head)[name] = (PropertyValue) null;
      // After the head value is removed, the cache takes the base stack's resolution. A change is
      // recorded when exactly one of the old and new values is indeterminate, or when both are
      // determinate but differ. For example, an indeterminate head over an indeterminate base
      // records nothing.
      PropertyValue b = this.GetBaseStack().GetProp(name);
      this.resolvedProps[name] = b;
      if (b.Indeterminate ? !yxdQ.Indeterminate : (yxdQ.Indeterminate || !yxdQ.SameValue(b)))
        this.RecordChange(name);
    }

    public PropertyValue this[PName a] => this.GetProp(a);

    public TStyle CreateStyle(string a)
    {
      // The new style copies the stack's capabilities and, for each name from QmBB, takes the
      // current resolved value from GetProp.
      jxx6 style = (jxx6) jxx6.hmW7<TStyle>(a);
      style.Capabilities = this.Capabilities;
      style.omBQ = true;
      style.uCMR();
      foreach (PName propName in Wgh.zgc.ITqD<PName>(style.QmBB()))
        style.OmWp(this.GetProp(propName), true, (qzn) null);
      return (TStyle) (object) style;
    }

    public IEnumerable<PropertyValue> SelectProps(IEnumerable<PName> names) => (IEnumerable<PropertyValue>) Wgh.zgc.Select<PName, PropertyValue>(names, new igb<PName, PropertyValue>(this.GetProp));

    public IEnumerable<PropertyValue> GetProps(params PName[] propNames) => (IEnumerable<PropertyValue>) Wgh.zgc.Select<PName, PropertyValue>((IEnumerable<PName>) propNames, new igb<PName, PropertyValue>(this.GetProp));

    private void EndBatch()
    {
      // Raises one event for all gathered names, or none if nothing changed. The field is then
      // cleared so the next BeginBatch starts a fresh batch.
      if (!Wgh.zgc.IsEmpty((object) this.pendingChanges))
        this.RaisePropsChanged(new Tvu<PName>((IEnumerable<PName>) this.pendingChanges));
      this.pendingChanges = (brh<PName>) null;
    }
  }
}
