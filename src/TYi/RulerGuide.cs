/*
 * Represents a ruler guide with an orientation, an integer position, a lock state and the view set
 * and view it is scoped to. The constructor chosen fixes the guide's kind: the generated
 * constructor gives Adaptive or Print, and the others give Global or Page. Value and Locked raise
 * their change handlers only when the stored value actually changes. AppliesTo and IsSameAs
 * compare guides by their scoping ids and state. When loading completes, OnLoadComplete settles
 * the view-set and view ids from a legacy view or the default view set before calling the base.
 */
using Quaratia.DocumentModel;
using Quaratia.Platform;
using am7;
using BYW;
using gmu;
using gzw;
using Jm8;
using pxsC;
using rYS;
using System;
using System.Diagnostics;
using Wgh;
using WwO;
using yFn;

namespace TYi {
  [DebuggerDisplay("{Orientation} - {Value}")]
  public class RulerGuide : gxsT {
    /// <summary>
    /// Generated guides apply to all views, are locked and keep the initializer defaults of
    /// Guid.Empty and Pma.BaseId. Setting Locked here reaches no handler, because none can be
    /// subscribed during construction.
    /// </summary>
    public RulerGuide(qzn document, Orientation orientation, Int32 value, Boolean isAdaptive)
      : base(document) {
      RulerGuideId = Guid.NewGuid();
      this.Orientation = orientation;
      this.Value = value;
      this.appliesToAllViews = true;
      this.isGenerated = true;
      this.Locked = true;

      Type = (isAdaptive) ? GuideType.Adaptive : GuideType.Print;
    }
    /// <summary>
    /// Here appliesToAllViews, isGenerated and Locked stay false, so AppliesTo must match both the
    /// view-set id and the view id.
    /// </summary>
    public RulerGuide(qzn document, Orientation orientation, Int32 value, Guid adaptiveViewSetId, Guid viewId, Boolean isGlobal)
      : base(document) {
      RulerGuideId = Guid.NewGuid();
      this.Orientation = orientation;
      this.Value = value;
      this.adaptiveViewSetId = adaptiveViewSetId;
      this.viewId = viewId;

      this.Type = (isGlobal) ? GuideType.Global : GuideType.Page;
    }

    /// <summary>
    /// The snapshot's id is reused rather than a new one created, and Type comes from the isGlobal
    /// argument instead of info.
    /// </summary>
    public RulerGuide(qzn document, RulerGuideInfo info, Boolean isGlobal)
      : base(document) {
      RulerGuideId = info.RulerGuideId;
      this.Orientation = info.Orientation;
      this.Value = info.Value;
      this.adaptiveViewSetId = info.AdaptiveViewSetId;
      this.viewId = info.ViewId;
      this.Locked = info.Locked;

      this.Type = (isGlobal) ? GuideType.Global : GuideType.Page;
    }

    /// <summary>
    /// Leaves every field at its initializer or default value and keeps the given id.
    /// </summary>
    public RulerGuide(qzn document, Guid id)
      : base(document, id) {
    }

    public override String TypeName { get { return "RulerGuide"; } }

    private RulerGuideSpecification collection;
    public RulerGuideSpecification GetCollection() {
      return this.collection;
    }
    public void SetCollection(RulerGuideSpecification value) {
      this.collection = value;
    }

    private GuideType type;
    public GuideType Type {
      get { return type; }
      // Unlike Value and Locked, changing Type raises no event.
      set {
        this.type = value;
      }
    }

    public Boolean IsGlobal() {
      return this.Type == GuideType.Global;
    }

    private Guid rulerGuideId;
    public Guid RulerGuideId {
      get { return rulerGuideId; }
      private set {
        this.rulerGuideId = value;
      }
    }

    private readonly Boolean isGenerated;
    public Boolean IsGenerated() {
      return this.isGenerated;
    }

    public Boolean IsPrint() {
      return this.Type == GuideType.Print;
    }

    public Boolean IsAdaptive() {
      return this.Type == GuideType.Adaptive;
    }

    private Guid adaptiveViewSetId = Guid.Empty;
    public Guid AdaptiveViewSetId {
      get { return adaptiveViewSetId; }
    }

    private Guid viewId = Pma.BaseId;
    public Guid ViewId {
      get { return this.viewId; }
    }

    private Pma View {
      get {
        return this.uCEn().qm0h(this.AdaptiveViewSetId, this.ViewId, null);
      }
    }

    /// <summary>
    /// For example, a guide built with set A and view B matches only a viewSet whose item id is A
    /// and a view whose bin id is B. Guides from the generated constructor match every pair.
    /// </summary>
    public Boolean AppliesTo(Cmq viewSet, Pma view) {
      if (this.AppliesToAllViews()) return true;
      if (this.AdaptiveViewSetId != Gw0.ItemId(viewSet)) return false;

      return this.ViewId == Gw0.BinId(view);
    }

    private readonly Boolean appliesToAllViews;
    public Boolean AppliesToAllViews() {
      return this.appliesToAllViews;
    }

    private Orientation orientation;
    public Orientation Orientation {
      get { return this.orientation; }
      set {
        this.orientation = value;
      }
    }

    private Int32 value;
    public Int32 Value {
      get { return this.value; }
      set {
        // Assigning the current value is silent, so ValueChanged fires only on a real change.
        if (this.value != value) {
          this.value = value;

          this.OnValueChanged(EventArgs.Empty);
        }
      }
    }

    private Boolean locked;
    public Boolean Locked {
      get {
        return this.locked;
      }
      set {
        if (this.locked != value) {
          this.locked = value;

          this.OnLockedChanged(EventArgs.Empty);
        }
      }
    }
    public EventHandler LockedChanged;
    private void OnLockedChanged(EventArgs e) {
      // Copying the delegate to a local means a handler removed between the null check and the
      // call cannot cause a null invocation.
      EventHandler handler = this.LockedChanged;
      if (handler != null) handler(this, e);
    }
    public EventHandler ValueChanged;
    private void OnValueChanged(EventArgs e) {
      EventHandler handler = this.ValueChanged;
      if (handler != null) handler(this, e);
    }

    /// <summary>
    /// RulerGuideId, Type and AppliesToAllViews are not compared, so two guides with different ids
    /// can still be the same. A null other throws NullReferenceException.
    /// </summary>
    public Boolean IsSameAs(RulerGuide other) {
      if (this.AdaptiveViewSetId != other.AdaptiveViewSetId) return false;
      if (this.ViewId != other.ViewId) return false;
      if (this.Orientation != other.Orientation) return false;
      if (this.Value != other.Value) return false;
      if (this.Locked != other.Locked) return false;
      return this.IsGenerated() == other.IsGenerated();
    }

    /// <summary>
    /// These two fields are read only in OnLoadComplete, where they decide how the view ids are
    /// settled.
    /// </summary>
    private lmQ legacyView;
    private Boolean useDefaultViewSet;

    protected override void OnLoadComplete() {
      // With no legacy view, the default view set is adopted only when the reader's flag is
      // present and true. The view then resets to Pma.BaseId.
      if (this.legacyView == null && this.useDefaultViewSet) {
        SFf reader = this.qCEh() as SFf;
        if (reader != null && reader.q0if.HasValue) {
          if (reader.q0if.Value) {
            this.adaptiveViewSetId = Gw0.ItemId(zgc.RTqu<Cmq>(this.uCEn().AdaptiveViewSets));
            this.viewId = Pma.BaseId;
          }
        }
      }

      // When useDefaultViewSet is set, the view-set id is replaced with the item id of what
      // zgc.RTqu returns from AdaptiveViewSets. The legacy view is then looked up in that set.
      if (this.legacyView != null) {
        if (this.useDefaultViewSet) {
          this.adaptiveViewSetId = Gw0.ItemId(zgc.RTqu<Cmq>(this.uCEn().AdaptiveViewSets));
        }
        Pma view = this.uCEn().Hm0M(this.adaptiveViewSetId, this.legacyView);
        if (view != null) {
          this.viewId = view.Id;
        } else {
          // An unresolved legacy view drops the guide from its collection, so SetCollection must
          // have been called before loading completes.
          this.GetCollection().RemoveRulerGuide(this);
        }
      }

      // The base call comes last so it sees the settled view-set and view ids.
      base.OnLoadComplete();
    }

  }
}
