/*
 * Builds a view object for each node of a tree and, through each child's constructor, for the
 * whole subtree below it. The constructor registers hot-zone handles with the shared host,
 * subscribes to the node's added-object and expand events, then creates a child FSZ for each child
 * node. Clear undoes all of this in reverse, recursing into the children. EyOy turns keys into
 * selection moves or expand/collapse edits sent through Editor. The nested dWc handle toggles
 * expansion when clicked.
 */
using System;
using System.Collections.Generic;
using gxqi;
using Ix7j;
using WMP;
using lMo;
using Quaratia;
using global::Events;
using PM6;
using Wgh;
using Quaratia.Constants;
using Quaratia.Platform;
using tMk;
using YJv;
using LSO;
using G2e;
using bxT8;
using Quaratia.DocumentModel.Objects;

namespace ES6
{
  public partial class FSZ : fM3.UMV
  {
    private readonly Quaratia.DocumentModel.Objects.TreeNodeObject treeNode;

    private readonly List<FSZ> children;

    internal static FSZ FHc;

    private void AddHandle(YMN handle)
    {
      this.Wyv3().AddHotZone(handle);
    }

    public FSZ(Quaratia.DocumentModel.Objects.TreeNodeObject treeNode, IMY host) : base(treeNode, host)
    {
      // Runs before any field is set, so nothing it does can read this instance's state.
      VxDz.txDm.oWct5B();
      this.children = new List<FSZ>();
      this.treeNode = treeNode;
      if (this.treeNode.IsTreeRoot)
      {
        // A root node gets four dMl handles, one per side, and no expand toggle. Every other node
        // gets a single dWc toggle instead.
        this.AddHandle(new dMl(this, Quaratia.Platform.Position.Left));
        this.AddHandle(new dMl(this, Quaratia.Platform.Position.Top));
        this.AddHandle(new dMl(this, Quaratia.Platform.Position.Right));
        this.AddHandle(new dMl(this, Quaratia.Platform.Position.Bottom));
      }
      else
      {
        this.AddHandle(new FSZ.dWc(this));
      }
      // Clear must later remove these two handlers. Delegates built from the same method and
      // target compare equal, so Clear can pass new delegate instances to remove them.
      this.treeNode.DiagramObjects.w0Wp(new EventHandler<global::Events.IndexedValueEventArgs<oJ2>>(this.OnDiagramObjectAdded));
      this.treeNode.IsExpandedChanged += new EventHandler(this.OnIsExpandedChanged);
      // Each child's constructor calls CreateChildren again, so a single root construction builds
      // the whole subtree.
      this.CreateChildren();
    }

    public override void Clear()
    {
      base.Clear();
      foreach (Zone hs0 in zgc.ITqD<Zone>(this.Wyv3().HotZones))
        this.Wyv3().RemoveHotZone(hs0);
      this.treeNode.DiagramObjects.Y0WX(new EventHandler<global::Events.IndexedValueEventArgs<oJ2>>(this.OnDiagramObjectAdded));
      this.treeNode.IsExpandedChanged -= new EventHandler(this.OnIsExpandedChanged);
      // Each child is cleared before the list is emptied, so every descendant unsubscribes and
      // drops its hot zones too.
      foreach (FSZ fsz in this.children)
        fsz.Clear();
      this.children.Clear();
    }

    private void CreateChildren()
    {
      foreach (Quaratia.DocumentModel.Objects.TreeNodeObject childNode in this.treeNode.ChildNodes)
        this.AddChild(childNode);
    }

    private void AddChild(Quaratia.DocumentModel.Objects.TreeNodeObject childNode)
    {
      // Children share this object's host (Wyv3), so all hot zones in the tree go to the same
      // host.
      this.children.Add(new FSZ(childNode, this.Wyv3()));
    }

    private void OnDiagramObjectAdded(object sender, global::Events.IndexedValueEventArgs<oJ2> e)
    {
      // Added diagram objects that are not TreeNodeObjects are ignored.
      if (!(e.Value is Quaratia.DocumentModel.Objects.TreeNodeObject treeNodeObject))
        return;
      this.AddChild(treeNodeObject);
    }

    private void OnIsExpandedChanged(object sender, EventArgs e)
    {
      // Only direct children have Visible set to match this node's IsExpanded. Deeper descendants
      // are not touched here.
      IEnumerator<Quaratia.DocumentModel.Objects.TreeNodeObject> enumerator = this.treeNode.ChildNodes.GetEnumerator();
      try
      {
        while (enumerator.MoveNext())
          enumerator.Current.Visible = this.treeNode.IsExpanded;
      }
      finally
      {
        if (enumerator != null)
          enumerator.Dispose();
      }
    }

    private bool MoveSelection(Quaratia.Platform.Direction direction)
    {
      // Applies only when exactly one object is selected and this node is not the root. Otherwise
      // it returns false and the key stays unhandled.
      if (Selection.Count != 1)
        return false;
      if (this.treeNode.IsTreeRoot)
        return false;
      // The current edit is ended before the selection changes.
      Editor.EndEdit(true);
      Quaratia.DocumentModel.Objects.TreeNodeObject treeNodeObject = a2K.Up(direction)
        ? this.treeNode.SelectPreviousVisible()
        : this.treeNode.SelectNextVisible();
      // Null means there is no visible neighbour in that direction, so the key is reported as
      // unhandled.
      if (treeNodeObject == null)
        return false;
      Editor.SelectOnlyObject(treeNodeObject, false, true);
      Editor.Focus();
      return true;
    }

    private bool SetExpanded(bool expanded)
    {
      if (Editor.eMLs() != null)
        return false;
      if (this.treeNode.IsTreeRoot)
        return false;
      // Because of this check, NewExpanded below always equals the requested value. For example,
      // expanded=true with IsExpanded=false gives NewExpanded=true.
      if (this.treeNode.IsExpanded == expanded)
        return false;
      TreeNodeObjectEdit treeNodeObjectEdit = new TreeNodeObjectEdit(zgc.WTqS<Quaratia.DocumentModel.Objects.TreeNodeObject>(this.treeNode), TreeNodeObjectEditType.Expanded);
      treeNodeObjectEdit.NewExpanded = !this.treeNode.IsExpanded;
      Editor.mMUh(treeNodeObjectEdit, true);
      return true;
    }

    /// <summary>
    /// Returns true only when the key caused a selection move or an expand edit.
    /// </summary>
    public bool EyOy(AxKeys keys)
    {
      if (keys == AxKeys.Tab)
        return this.MoveSelection(Quaratia.Platform.Direction.Down);
      switch (keys)
      {
        case AxKeys.Left:
          return this.SetExpanded(false);
        case AxKeys.Up:
          return this.MoveSelection(Quaratia.Platform.Direction.Up);
        case AxKeys.Right:
          return this.SetExpanded(true);
        case AxKeys.Down:
          return this.MoveSelection(Quaratia.Platform.Direction.Down);
      }
      // This combined flag value is tested after the switch because none of the single-value cases
      // can match it.
      if (keys == (AxKeys.Cancel | AxKeys.Back | AxKeys.Shift))
        return this.MoveSelection(Quaratia.Platform.Direction.Up);
      return false;
    }

    internal static bool xHD()
    {
      return FSZ.FHc == null;
    }

    internal static FSZ uHB()
    {
      return FSZ.FHc;
    }

    internal partial class dWc : YMN
    {
      internal readonly FSZ eyXy;

      internal readonly Quaratia.DocumentModel.Objects.TreeNodeObject QyXT;

      /// <summary>
      /// Keeps the owner and its node so the handle can read expand state and geometry directly.
      /// </summary>
      public dWc(FSZ owner) : base(owner.eyvC, owner.Wyv3())
      {
        this.eyXy = owner;
        this.QyXT = owner.treeNode;
      }

      private static FSZ.dWc shared;

      public override bool SCUa()
      {
        // The toggle applies only when the node has children and RootShowPlusMinus is set.
        return this.QyXT.HasChildNodes && this.QyXT.RootShowPlusMinus;
      }

      protected override void pCUc()
      {
        // Takes the node's expand-icon rectangle and offsets it by pyve() to get the handle's
        // geometry.
        Qxqy rectangle = this.QyXT.BoundingRectangle_ExpandIcon();
        this.SetGeometry(rectangle.Translate(this.pyve()));
      }

      public override rxTa GetStyle()
      {
        if (!this.Visible)
          return base.GetStyle();
        return rxTa.OWCp();
      }

      public override void SetStyle(rxTa color)
      {
        base.SetStyle(color);
      }

      /// <summary>
      /// Toggles for any call, whichever button is passed.
      /// </summary>
      public override bool HandlesButton(AxMouseButtons buttons = AxMouseButtons.Left)
      {
        return this.ToggleExpanded();
      }

      public override bool BCSX()
      {
        return this.ToggleExpanded();
      }

      private bool ToggleExpanded()
      {
        // A hidden handle leaves the node unchanged and returns false. Otherwise it submits a flip
        // of IsExpanded through Tyv8.
        if (!this.Visible)
          return false;
        TreeNodeObjectEdit treeNodeObjectEdit = new TreeNodeObjectEdit(zgc.WTqS<Quaratia.DocumentModel.Objects.TreeNodeObject>(this.QyXT), TreeNodeObjectEditType.Expanded);
        treeNodeObjectEdit.NewExpanded = !this.QyXT.IsExpanded;
        this.Tyv8(treeNodeObjectEdit);
        return true;
      }

      /// <summary>
      /// Draws nothing; the handle only provides a hit area.
      /// </summary>
      public override void Render(jx7C context)
      {
      }

      internal static bool uyAp()
      {
        return FSZ.dWc.shared == null;
      }

      internal static FSZ.dWc UyAP()
      {
        return FSZ.dWc.shared;
      }
    }
  }
}
