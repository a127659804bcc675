/*
 * Applies one reversible edit to nodes of a document's tree: adding, deleting, moving or renaming.
 * Commit and RollBack each pick a paired private method by edit type and then call the base class.
 * Commit stores what undo needs, such as the old name, the original parents and indices, and the
 * deleted node's position, in the UndoState hashtable, so RollBack relies on Commit having run
 * first. Add and delete edits also keep copies of package entries, so an undone add can be
 * committed again and an undone delete can bring back the packages it removed. Subscribers to
 * RollingBack can cancel the undo of an add.
 */
using Quaratia.DocumentModel.Edit;
using System;
using System.Collections;
using System.Collections.Generic;

namespace xEr
{
  public class TreeEdit : global::MelsaVanLib.Edits.CommandEditBase
  {
    /// <summary>
    /// Used only by add edits. CommitAdd replaces it with the result of s01j, and BeforeRollBack
    /// and RollBackAdd read it.
    /// </summary>
    private IEnumerable<iFk.TreeMapNode> addedNodes;
    private iFk.TreeMapNode targetParent;
    private readonly Hashtable undoState;
    private readonly wYP.wYl document;
    private readonly TreeEditType type;
    private string newName;
    private readonly List<iFk.TreeMapNode> nodes;
    /// <summary>
    /// Filled by RollBackAdd and added back to the owner by the next CommitAdd. It is null until
    /// the first rollback, so the first commit re-adds nothing.
    /// </summary>
    private List<vzf.wzO> removedPackages;
    /// <summary>
    /// Copies of the packages referenced by nodes in the deleted subtree, which
    /// RestoreDeletedPackages adds back on undo.
    /// </summary>
    private List<vzf.wzO> deletedPackages;
    /// <summary>
    /// Related packages that pass MatchesPackageType, collected by CommitDelete. RollBackDelete
    /// recreates any of them that the owner no longer holds.
    /// </summary>
    private List<vzf.wzO> packagesToRestore;
    private int insertIndex;
    private bool flag;
    /// <summary>
    /// Weak event store behind RollingBack.
    /// </summary>
    private readonly global::Events.WeakEvent<tEg.XEU> rollingBackHandlers;
    private IEnumerable<object> nodeData;

    public TreeEdit(TreeEditType type, wYP.wYl document, IEnumerable<iFk.TreeMapNode> nodes)
      : base(true)
    {
      this.rollingBackHandlers = new global::Events.WeakEvent<tEg.XEU>();
      this.undoState = new Hashtable();
      this.document = document;
      this.type = type;
      // Copies the caller's sequence, so later changes to it do not change which nodes the edit
      // acts on.
      this.nodes = new List<iFk.TreeMapNode>(nodes);
    }

    public override IEnumerable<gzw.qzn> EditedOuterObjects
    {
      get
      {
        yield return this.Document.Vmsi();
      }
    }

    public Hashtable UndoState
    {
      get
      {
        return this.undoState;
      }
    }

    public wYP.wYl Document
    {
      get
      {
        return this.document;
      }
    }

    public IEnumerable<object> NodeData
    {
      get
      {
        return this.nodeData;
      }
      set
      {
        this.nodeData = Wgh.zgc.ITqD<object>(value);
      }
    }

    public TreeEditType Type
    {
      get
      {
        return this.type;
      }
    }

    public string NewName
    {
      get
      {
        return this.newName;
      }
      set
      {
        this.newName = value;
      }
    }

    public string OldName
    {
      get
      {
        return (string) this.UndoState[(object) wxDc.FxDB.bJku(359744)];
      }
    }

    public iFk.TreeMapNode EditNode
    {
      get
      {
        // The first node is the one that add, delete and rename act on. An empty node list makes
        // this getter throw.
        return this.Nodes[0];
      }
    }

    private List<iFk.TreeMapNode> Nodes
    {
      get
      {
        return this.nodes;
      }
    }

    public iFk.TreeMapNode TargetParent
    {
      get
      {
        return this.targetParent;
      }
      set
      {
        // Only move edits accept a target parent. Any other type throws.
        if (this.Type != TreeEditType.MoveNode)
          throw new InvalidOperationException(wxDc.FxDB.bJku(359762));
        this.targetParent = value;
      }
    }

    public IEnumerable<iFk.TreeMapNode> AddedNodes
    {
      get
      {
        return this.addedNodes;
      }
      set
      {
        // Only add edits accept added nodes. Any other type throws.
        if (this.Type != TreeEditType.AddNode)
          throw new InvalidOperationException(wxDc.FxDB.bJku(359824));
        this.addedNodes = Wgh.zgc.ITqD<iFk.TreeMapNode>(value);
      }
    }

    public int InsertIndex
    {
      get
      {
        return this.insertIndex;
      }
      set
      {
        this.insertIndex = value;
      }
    }

    public bool Flag
    {
      get
      {
        return this.flag;
      }
      set
      {
        this.flag = value;
      }
    }

    public override void Commit()
    {
      switch (this.Type)
      {
        case TreeEditType.AddNode:
          this.CommitAdd();
          break;
        case TreeEditType.DeleteNode:
          this.CommitDelete();
          break;
        case TreeEditType.MoveNode:
          this.CommitMove();
          break;
        case TreeEditType.RenameNode:
          this.CommitRename();
          break;
      }
      // The type-specific work runs before the base commit. A type outside the four cases runs
      // only the base commit.
      base.Commit();
    }

    private void CommitRename()
    {
      // Stores the current name first so that OldName can hand it to RollBackRename.
      this.UndoState[(object) wxDc.FxDB.bJku(359744)] = (object) this.Document.lCFc(this.EditNode);
      this.Document.QCFF(this.EditNode, this.NewName);
    }

    private void RollBackRename()
    {
      this.Document.QCFF(this.EditNode, this.OldName);
    }

    private void CommitMove()
    {
      // Records every node's parent and index before any node moves, because each move can shift
      // the indices of the nodes after it.
      ArrayList indices = new ArrayList();
      List<iFk.TreeMapNode> parents = new List<iFk.TreeMapNode>();
      foreach (iFk.TreeMapNode node in this.Nodes)
      {
        indices.Add((object) node.IndexInParent);
        parents.Add(node.ParentNode);
      }
      this.UndoState[(object) wxDc.FxDB.bJku(359874)] = (object) parents;
      this.UndoState[(object) wxDc.FxDB.bJku(359898)] = (object) indices;
      // The position advances after each node unless that node already sat under TargetParent
      // below the current position. For example, with InsertIndex 5 and two nodes at indices 1 and
      // 2 under TargetParent, both are placed at 5. A node from another parent, or from index 5 or
      // higher, pushes the next position to 6.
      int num = this.InsertIndex;
      for (int index = 0; index < this.Nodes.Count; ++index)
      {
        this.Document.W0Kh(this.Nodes[index], this.TargetParent, num);
        if (parents[index] != this.TargetParent || (int) indices[index] >= num)
          ++num;
      }
    }

    private void RollBackMove()
    {
      List<iFk.TreeMapNode> parents = (List<iFk.TreeMapNode>) this.UndoState[(object) wxDc.FxDB.bJku(359874)];
      ArrayList indices = (ArrayList) this.UndoState[(object) wxDc.FxDB.bJku(359898)];
      for (int index = 0; index < this.Nodes.Count; ++index)
      {
        // A node from another parent goes back to its recorded index. A node from TargetParent at
        // or below InsertIndex also does. A node above InsertIndex gets the remaining node count
        // added: with three nodes, the second, at recorded index 7 and InsertIndex 4, goes to 7 +
        // (3 - 1) = 9.
        int num = parents[index] != this.TargetParent ? (int) indices[index] : ((int) indices[index] <= this.InsertIndex ? (int) indices[index] : (int) indices[index] + (indices.Count - index));
        this.Document.W0Kh(this.Nodes[index], parents[index], num);
      }
    }

    private void CommitAdd()
    {
      Jr9.brh<string> childNames = new Jr9.brh<string>();
      // Names of the existing children are collected only when EditNode has children, and are
      // passed on to s01j.
      if (!this.EditNode.IsLeafNode())
      {
        foreach (iFk.TreeMapNode child in this.EditNode.Children)
          childNames.Add(this.Document.xCFa(child));
      }
      List<vzf.wzO> packages = this.removedPackages;
      // After an undo, this adds back the packages that RollBackAdd took out, so committing again
      // works as a redo.
      if (packages != null)
        packages.ForEach(new Action<vzf.wzO>(this.EditNode.uCEn().im0a));
      this.AddedNodes = this.Document.s01j(this.AddedNodes, this.EditNode, this.InsertIndex, this.NodeData, childNames, this.NewName);
    }

    private void RollBackAdd()
    {
      // Each package id from the added nodes is looked up and kept in removedPackages before its
      // package is removed, and s0Kt runs only after that.
      IEnumerable<object> packageIds = this.Document.C01n(this.AddedNodes);
      this.removedPackages = new List<vzf.wzO>();
      foreach (Guid packageId in Wgh.zgc.ATu5<Guid>(packageIds))
      {
        vzf.wzO package = this.EditNode.uCEn().Wm04(packageId);
        this.removedPackages.Add(package);
        this.EditNode.uCEn().im0x(packageId);
      }
      this.Document.s0Kt(this.AddedNodes);
    }

    private void CollectDeletedPackages()
    {
      List<vzf.wzO> packages = new List<vzf.wzO>();
      // Nodes whose value from J01S is not a Guid are skipped. For each package found, a copy is
      // kept, the package is filtered out of packagesToRestore, and then it is removed from the
      // owner.
      foreach (iFk.TreeMapNode node in Wgh.zgc.ITqD<iFk.TreeMapNode>(this.EditNode.GetAllNodesInSubTree()))
      {
        object value = this.Document.J01S(node);
        if (this.Type != TreeEditType.DeleteNode || !(value is Guid))
          continue;
        Guid packageId = (Guid) value;
        vzf.wzO package = node.uCEn().Wm04(packageId);
        packages.Add((vzf.wzO) package.Copy((gzw.qzn) node.uCEn()));
        Wgh.zgc.pTqe<vzf.wzO>(this.packagesToRestore, new YgM.igb<vzf.wzO, bool>(pkg => pkg.PackageId == packageId));
        node.uCEn().im0x(packageId);
      }
      this.deletedPackages = packages;
    }

    private void CommitDelete()
    {
      List<vzf.wzO> packages = new List<vzf.wzO>();
      // For every Guid-valued node in the subtree, the related ids from qmhq are resolved through
      // GetPackage. Only the packages that pass MatchesPackageType are copied.
      foreach (Guid packageId in Wgh.zgc.ITqD<Guid>(Wgh.zgc.ATu5<Guid>(Wgh.zgc.Select<iFk.TreeMapNode, object>((IEnumerable<iFk.TreeMapNode>) this.EditNode.GetAllNodesInSubTree(), new YgM.igb<iFk.TreeMapNode, object>(this.Document.J01S)))))
      {
        IEnumerable<vzf.wzO> related = Wgh.zgc.Select<Guid, vzf.wzO>((IEnumerable<Guid>) this.EditNode.uCEn().Wm04(packageId).qmhq(true, false), new YgM.igb<Guid, vzf.wzO>(this.GetPackage));
        foreach (vzf.wzO package in Wgh.zgc.bTuF<vzf.wzO>(related, new YgM.igb<vzf.wzO, bool>(TreeEdit.MatchesPackageType)))
          packages.Add((vzf.wzO) package.Copy((gzw.qzn) this.EditNode.uCEn()));
      }
      this.packagesToRestore = packages;
      // Must run after packagesToRestore is set, since CollectDeletedPackages filters that list.
      this.CollectDeletedPackages();
      List<iFk.TreeMapNode> parents = new List<iFk.TreeMapNode>();
      parents.Add(this.EditNode.ParentNode);
      // The parent and index are saved before a0Kw runs, so that RollBackDelete can reinsert
      // EditNode at the same place through o01z.
      this.UndoState[(object) wxDc.FxDB.bJku(359874)] = (object) parents;
      this.UndoState[(object) wxDc.FxDB.bJku(359932)] = (object) this.EditNode.IndexInParent;
      this.Document.a0Kw(this.EditNode);
    }

    private void RestoreDeletedPackages()
    {
      foreach (vzf.wzO info in Wgh.zgc.ATuf<vzf.wzO>(this.deletedPackages))
        this.EditNode.uCEn().im0a((vzf.wzO) info.Copy((gzw.qzn) this.EditNode.uCEn()));
    }

    private void RollBackDelete()
    {
      // Throws if the owner returned by uCEn is not a ProjectDocument.
      VJc.ProjectDocument doc = (VJc.ProjectDocument) (object) this.EditNode.uCEn();
      List<vzf.wzO> missingPackages = Wgh.zgc.ITqD<vzf.wzO>(Wgh.zgc.bTuF<vzf.wzO>(this.packagesToRestore, new YgM.igb<vzf.wzO, bool>(info => doc.Wm04(info.PackageId) == null)));
      // Only runs when some packages are missing. Each one is copied back into the owner and given
      // a new child in DefaultConfiguration.Tree tagged with its id, and the calls to v01p and
      // k01X bracket these changes.
      if (Wgh.zgc.PTqx<vzf.wzO>(missingPackages))
      {
        doc.DefaultConfiguration.v01p();
        foreach (vzf.wzO package in missingPackages)
        {
          doc.im0a((vzf.wzO) package.Copy(package.Vmsi()));
          iFk.TreeMapNode packageNode = doc.DefaultConfiguration.Tree.CreateChild();
          doc.DefaultConfiguration.WCa1(packageNode, (object) package.PackageId);
        }
        doc.DefaultConfiguration.k01X();
      }
      // Packages from the deleted subtree are restored before the node itself goes back into the
      // tree.
      this.RestoreDeletedPackages();
      iFk.TreeMapNode parent = ((List<iFk.TreeMapNode>) this.UndoState[(object) wxDc.FxDB.bJku(359874)])[0];
      int index = (int) this.UndoState[(object) wxDc.FxDB.bJku(359932)];
      this.Document.o01z(this.EditNode, parent, index);
    }

    public event EventHandler<tEg.XEU> RollingBack
    {
      add
      {
        this.rollingBackHandlers.Add(value, true);
      }
      remove
      {
        this.rollingBackHandlers.Remove(value);
      }
    }

    public override bool BeforeRollBack()
    {
      // Only add edits raise RollingBack. If a handler sets Cancel, this returns false without
      // asking the base class.
      if (this.Type == TreeEditType.AddNode)
      {
        tEg.XEU e = new tEg.XEU(this.AddedNodes);
        this.rollingBackHandlers.Raise(this, e);
        if (e.Cancel)
          return false;
      }
      return base.BeforeRollBack();
    }

    public override void RollBack()
    {
      switch (this.Type)
      {
        case TreeEditType.AddNode:
          this.RollBackAdd();
          break;
        case TreeEditType.DeleteNode:
          this.RollBackDelete();
          break;
        case TreeEditType.MoveNode:
          this.RollBackMove();
          break;
        case TreeEditType.RenameNode:
          this.RollBackRename();
          break;
      }
      base.RollBack();
    }

    public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool option = false)
    {
      // Yields nothing when uCYv is true. Otherwise it yields MemberDiagramObjectReference, but
      // only when Document is an lFK and that reference is an oJ2.
      if (this.uCYv())
        yield break;
      IFe.lFK owner = (object) this.Document as IFe.lFK;
      if ((object) owner != null && (object) owner.MemberDiagramObjectReference is YJv.oJ2)
        yield return (YJv.oJ2) (object) owner.MemberDiagramObjectReference;
    }

    private vzf.wzO GetPackage(Guid packageId)
    {
      return this.EditNode.uCEn().Wm04(packageId);
    }

    private static bool MatchesPackageType(vzf.wzO info)
    {
      // A null info never matches.
      return info != null && info.gmh8() == wxDc.FxDB.bJku(2338);
    }
  }
}
