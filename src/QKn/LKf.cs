/*
 * Provides an abstract base for a panel that is bound to a client, shown in a diagram editor and
 * backed by a layout object stored in document settings under a Guid that the subclass supplies.
 * MyG9 loads that layout and byG5 saves it back. Size, location and the collapsed flag are all
 * read and written through the layout. Events from the editor's host are forwarded to the client,
 * and a change of client blurs both editors.
 */
using System;
using System.Runtime.CompilerServices;

namespace QKn
{
public abstract class LKf : Layout.ClientBoundBase, gXH.XXd, System.IDisposable, uXQ.IMasterCacheEntry
{
  [SpecialName]
  protected abstract double nCS6();

  [SpecialName]
  public abstract global::Quaratia.SizeD UCS4();

  [SpecialName]
  public abstract global::Quaratia.SizeD yCSs();

  [SpecialName]
  public abstract System.Guid tCSU();

  [SpecialName]
  protected abstract Xo4.aoL dCSS();

  protected PM6.RMZ DiagramEditor => diagramEditor;

  readonly PM6.RMZ diagramEditor;

  /// <summary>The panel belongs to the given diagram editor for its whole life.</summary>
  protected LKf(PM6.RMZ a)
  {
    diagramEditor = a;
  }

  protected doj.UoC DocumentSettings => Client.PCAU().DocumentSettings;

  protected void MyG9()
  {
    // Reads the stored layout for this panel's Guid and falls back to the subclass default when
    // settings return null; Layout stays unset until this runs, so call it before using Size,
    // Location or byG5.
    Layout = DocumentSettings.K07O(tCSU()) ?? dCSS();
  }

  public GnV.JnP Editor
  {
    get
    {
      return this.editor;
    }
    protected set
    {
      // Returning early on the same instance keeps the handlers from being attached twice.
      if (value == this.editor)
      {
        return;
      }
      if (this.editor != null)
      {
        this.editor.EnabledChanged -= new EventHandler(OnEditorHostDetaching);
        this.editor.TextChanged -= new EventHandler(OnEditorHostAttached);
      }
      this.editor = value;
      if (this.editor != null)
      {
        this.editor.EnabledChanged += new EventHandler(OnEditorHostDetaching);
        this.editor.TextChanged += new EventHandler(OnEditorHostAttached);
      }
    }
  }

  GnV.JnP editor;

  [SpecialName]
  public GnV.JnP JyGn() => secondaryEditor;

  [SpecialName]
  protected void DyGU(GnV.JnP a)
  {
    secondaryEditor = a;
  }

  GnV.JnP secondaryEditor;

  [SpecialName]
  public tn0.Vnt GetCache() => Editor.Host;

  /// <summary>
  /// GetCache reads Editor.Host, so the host handlers are attached to the host of the editor
  /// current at that moment.
  /// </summary>
  private void OnEditorHostAttached(object a, EventArgs b)
  {
    if (GetCache() != null)
    {
      GetCache().Cs2b(new EventHandler(OnHostActivity));
      GetCache().Bs2S(new EventHandler<QvZ.Sv4>(OnHostNotification));
    }
  }

  /// <summary>
  /// Removes the same two handlers that OnEditorHostAttached adds.
  /// </summary>
  private void OnEditorHostDetaching(object a, EventArgs b)
  {
    if (GetCache() != null)
    {
      GetCache().ts2D(new EventHandler(OnHostActivity));
      GetCache().es2n(new EventHandler<QvZ.Sv4>(OnHostNotification));
    }
  }

  /// <summary>
  /// Each host notification is forwarded to the client with this panel as sender and null as its
  /// argument.
  /// </summary>
  private void OnHostNotification(object a, QvZ.Sv4 b)
  {
    Client.bCAM(this, null);
  }

  private void OnHostActivity(object a, EventArgs b) => Clear();

  /// <summary>
  /// Needs Client to be an hdw.Xdn, because of the cast here.
  /// </summary>
  public void Clear()
  {
    (Client as hdw.Xdn).cRS(this);
  }

  protected override void OnClientDetaching(EventArgs a)
  {
    // Client handlers are added and removed as a pair through OnClientDetaching and
    // OnClientAttached, each before calling the base.
    Client.vCA9(new EventHandler<L2v.n22>(OnClientChanged));
    base.OnClientDetaching(a);
  }

  protected override void OnClientAttached(EventArgs a)
  {
    Client.dCAI(new EventHandler<L2v.n22>(OnClientChanged));
    base.OnClientAttached(a);
  }

  /// <summary>
  /// Both the secondary editor and Editor must be set when the client changes.
  /// </summary>
  private void OnClientChanged(object a, L2v.n22 b)
  {
    JyGn().Blur();
    Editor.Blur();
  }

  public virtual void Dispose()
  {
    // Clearing Client detaches the panel from its client.
    Client = null;
  }

  internal void Hide()
  {
    // Resets the diagram editor with QMro(null) only when the editor's RsoB returns true.
    if (Editor.RsoB())
    {
      DiagramEditor.QMro(null);
    }
  }

  [SpecialName] public virtual bool JCQF() => canCut;

  [SpecialName] public virtual bool BCQc() => canCopy;

  [SpecialName] public virtual bool vCQa() => canPaste;

  [SpecialName] public virtual bool dCQY() => canDelete;

  public virtual void Cut()
  {
  }

  public virtual void Copy()
  {
  }

  public virtual void Paste()
  {
  }

  public virtual void SelectAll()
  {
  }

  public virtual void Delete()
  {
  }

  [SpecialName] public global::Quaratia.SizeD ayG6() => Layout.d08y();

  [SpecialName]
  public void SyGr(global::Quaratia.SizeD a)
  {
    Layout.j08T(a);
  }

  public global::Geometry.Vector2D Location
  {
    get
    {
      // Layout stores the position in diagram-editor coordinates, and this property converts it to
      // and from screen coordinates.
      return DiagramEditor.PointToScreen(Layout.Location);
    }
    set
    {
      Layout.Location = DiagramEditor.PointFromScreen(value);
    }
  }

  /// <summary>
  /// The collapsed size takes its width from nCS6 and its height from the secondary editor.
  /// </summary>
  [SpecialName] public global::Quaratia.SizeD jyGj() => new global::Quaratia.SizeD(nCS6(), JyGn().Height);

  public global::Quaratia.SizeD Size
  {
    get
    {
      // While collapsed, the getter reports the collapsed size and the setter ignores new values,
      // so the stored expanded size survives until Expand.
      if (iyEM())
      {
        return jyGj();
      }
      return ayG6();
    }
    set
    {
      if (iyEM())
      {
        return;
      }
      SyGr(value);
    }
  }

  /// <summary>
  /// Combines Location and Size, so the result reflects the collapsed state.
  /// </summary>
  [SpecialName] public gxqi.Qxqy cyEt() => new gxqi.Qxqy(Location, Size);

  [SpecialName] public bool iyEM() => Layout.w08v();

  [SpecialName]
  protected void TyEy(bool a)
  {
    Layout.n08s(a);
  }

  public virtual void Collapse()
  {
    TyEy(true);
  }

  public virtual void Expand()
  {
    TyEy(false);
  }

  protected Xo4.aoL Layout
  {
    get
    {
      return layout;
    }
    private set
    {
      layout = value;
    }
  }

  Xo4.aoL layout;

  public void byG5()
  {
    // Saves under the same Guid that MyG9 reads from.
    DocumentSettings.H07R(tCSU(), Layout);
  }

  readonly bool canCut;

  readonly bool canCopy;

  readonly bool canPaste;

  readonly bool canDelete;

  [SpecialName]
  public void UyEs(bool a)
  {
    // Sets the active state of the secondary editor first, then of the main editor.
    JyGn().SetActive(a);
    Editor.SetActive(a);
  }
}
}
