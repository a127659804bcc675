/*
 * Shows the nodes of an outline document as rows of a tree control, and turns commands, renames,
 * deletes and drag-and-drop moves into TreeEdit objects. Edits built here, and those handed in
 * through IssueEdit and gLXX, all go through PerformEdit, which attaches start and finish handlers
 * and raises EditPerforming; the finish handler raises EditCompleted and passes one node id to
 * RSq. Setting Document subscribes HandleDocumentChanged, so each document change rebuilds every
 * row in aLXb from a flat node list, attaching each row to the last row one indent shallower.
 * Expanded state is a list of node Guids that aLXb never touches, kept up to date by lLWP, dLW8,
 * aLWJ, tLW2 and kLWp. Row objects come from CreateNodeModel, which returns null here, so a
 * subclass has to supply them.
 */
using Quaratia;
using Quaratia.Core;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.View;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using OutlineNode = byyy.NyyI;
using OutlineNodeModel = DrZd.ErZt;
using OutlineDocument = cy9b.uy9j;
using TreeNodeModel = fD0.rDe;
using TreeControl = SZF.TZL;
using DocumentEdit = R1w1.D1wy;
using CompositeEdit = v1Gq.CompositeEdit;
using EventSource = pIyO.SimpleWeakEvent;
using AxMouseEventArgs = q1JU.P1J1;
using TreeDragEventArgs = k18N.u18g;
using NodeToggleEventArgs = SZF.TZL.BVxn;
using IOutlineNodeView = YruF.rruL;

namespace orZX
{
    public class OutlineTreeControl : SZF.TZL
    {
        /// <summary>
        /// Raised only through OnOutlineChanged, which HandleDocumentChanged calls after the rows
        /// have been rebuilt.
        /// </summary>
        private readonly EventSource outlineChanged;
        /// <summary>
        /// PerformEdit calls nothing on the edit beyond attaching handlers; it hands the edit on by
        /// raising this event, so subscribers receive every edit built by this control.
        /// </summary>
        protected readonly lIy9.WeakEvent<V15o.N15m<DocumentEdit>> EditPerformingSource;
        private readonly lIy9.WeakEvent<V15o.N15m<DocumentEdit>> editCompleted;
        /// <summary>
        /// Moved up or down by one in IndentInternal and then clamped by LevelsIndent to the range
        /// 0 to one more than the first ordinary row's indent.
        /// </summary>
        public int CurrentLevel;
        private OutlineNode rootNode;
        private bool hideRootNode;
        private OutlineDocument document;
        private readonly EventSource treeReloading;
        /// <summary>
        /// Holds ids from Document.EL6G, not row objects, so it outlives the row rebuilds done by
        /// aLXb. The ExpandedNodeIds setter replaces the whole list.
        /// </summary>
        private List<Guid> expandedNodeIds;

        #region Events

        /// <summary>
        /// Reads the row returned by Sus() and maps it to its outline node with NrZQ(). A non-null
        /// row that is not an OutlineNodeModel makes the cast throw InvalidCastException.
        /// </summary>
        public OutlineNode SelectedOutlineNode
        {
            get
            {
                OutlineNodeModel node = (OutlineNodeModel)Sus();
                if (node != null)
                    return node.NrZQ();
                return null;
            }
            set
            {
                // Assigning null or the node already selected does nothing, so selection can't be
                // cleared through this setter. Any other node is selected by passing its bORZ()
                // value to du3.
                if (SelectedOutlineNode == value)
                    return;
                if (value == null)
                    return;
                du3(value.bORZ());
            }
        }

        public event EventHandler OutlineChanged
        {
            add { outlineChanged.Add(value, true); }
            remove { outlineChanged.Remove(value); }
        }

        public void OnOutlineChanged(EventArgs e)
        {
            outlineChanged.Raise(this, e);
        }

        public event EventHandler<V15o.N15m<DocumentEdit>> EditPerforming
        {
            add { EditPerformingSource.Add(value, true); }
            remove { EditPerformingSource.Remove(value); }
        }

        /// <summary>
        /// Execute and undo both route through the same start and finish handlers, so redo and undo
        /// also set HK8 and raise EditCompleted. Handlers are added on each call, so an edit
        /// object passed here twice gets them twice.
        /// </summary>
        public virtual void PerformEdit(V15o.N15m<DocumentEdit> e)
        {
            e.Value.IL5Y(OnEditStarting);
            e.Value.lL5G(OnEditStarting);
            e.Value.A1wG(OnEditFinished);
            e.Value.h1wt(OnEditFinished);
            // The scope from lZa() is disposed by the using block even when an EditPerforming
            // handler throws.
            using (lZa())
            {
                EditPerformingSource.Raise(this, e);
            }
        }

        /// <summary>
        /// Paired with OnEditFinished, which clears HK8 again on every path, including the early
        /// return for an unchanged object edit.
        /// </summary>
        private void OnEditStarting(object sender, EventArgs e)
        {
            HK8 = true;
        }

        public event EventHandler<V15o.N15m<DocumentEdit>> EditCompleted
        {
            add { editCompleted.Add(value, true); }
            remove { editCompleted.Remove(value); }
        }

        /// <summary>
        /// sender is cast straight to DocumentEdit, so the handler must be raised by the edit
        /// object itself; any other sender throws InvalidCastException.
        /// </summary>
        protected virtual void OnEditFinished(object sender, EventArgs e)
        {
            // Raised before the editing flag is cleared, so handlers still see HK8 as true.
            editCompleted.Raise(this, new V15o.N15m<DocumentEdit>((DocumentEdit)sender));

            // For a composite edit only its last inner edit picks the node reported to
            // RSq. For a multi-node delete that is the last node deleted.
            CompositeEdit composite = sender as CompositeEdit;
            // Enumerable.Last throws InvalidOperationException when the composite holds no edits.
            object edit;
            if (composite != null)
                edit = composite.GetEdits().Last();
            else
                edit = sender;

            // Stays Guid.Empty for edit types not listed below and for edits that are not tree
            // edits. RSq still runs with that value.
            Guid nodeId = Guid.Empty;
            TreeEdit treeEdit = edit as TreeEdit;
            if (treeEdit != null)
            {
                switch (treeEdit.Type)
                {
                    // Several names added in one edit report only the last added node; adding
                    // three names reports the third.
                    case TreeEditType.AddNode:
                        nodeId = treeEdit.AddedNodes.Last().bORZ();
                        break;
                    case TreeEditType.DeleteNode:
                    case TreeEditType.MoveNode:
                    case TreeEditType.RenameNode:
                        // Delete, move and rename all report the node the edit was created for.
                        nodeId = treeEdit.EditNode.bORZ();
                        break;
                    case TreeEditType.EditNodeObject:
                        // An object edit that changed nothing clears the editing flag and returns
                        // without calling RSq. The EditCompleted event above has already
                        // been raised.
                        if (!treeEdit.IsObjectChanged())
                        {
                            HK8 = false;
                            return;
                        }
                        break;
                }
            }

            // HK8 is cleared before RSq runs, so RSq sees it as false.
            HK8 = false;
            RSq(nodeId);
        }

        #endregion

        /// <summary>
        /// Read through Client on every access, so Client must be set; after Dispose it is null.
        /// </summary>
        public cywb.aywj DocumentSettings
        {
            get { return Client.QLna().DocumentSettings; }
        }

        /// <summary>
        /// The event sources are created before RegisterCommands, so every field is ready by the
        /// time a command handler could be called.
        /// </summary>
        public OutlineTreeControl()
        {
            outlineChanged = new EventSource();
            EditPerformingSource = new lIy9.WeakEvent<V15o.N15m<DocumentEdit>>();
            editCompleted = new lIy9.WeakEvent<V15o.N15m<DocumentEdit>>();
            treeReloading = new EventSource();
            expandedNodeIds = new List<Guid>();
            RegisterCommands();
        }

        /// <summary>
        /// Document = null runs the Document setter, which unsubscribes HandleDocumentChanged and
        /// calls aLXb. Client is cleared only afterwards, so that reload still sees the client.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Document = null;
            Client = null;
        }

        public virtual CommandContext CommandContext
        {
            get { return CommandContext.Global; }
        }

        #region Commands

        /// <summary>
        /// Called once from the constructor. Each of the ten commands from yKE gets one handler
        /// through dMf6; the handlers below ignore sender and arguments and forward to the matching
        /// method.
        /// </summary>
        private void RegisterCommands()
        {
            yKE.KMDa().dMf6(new EventHandler(EditNode));
            yKE.FMD7().dMf6(new EventHandler(MoveNodeUp));
            yKE.iMDC().dMf6(new EventHandler(MoveNodeDown));
            yKE.BMD6().dMf6(new EventHandler(DemoteNode));
            yKE.CMD5().dMf6(new EventHandler(PromoteNode));
            yKE.vMCN().dMf6(new EventHandler(DeleteNode));
            yKE.AMD8().dMf6(new EventHandler(AddChildNode));
            yKE.uMD2().dMf6(new EventHandler(AddSiblingBeforeNode));
            yKE.WMDz().dMf6(new EventHandler(AddSiblingAfterNode));
            yKE.AMCT().dMf6(new EventHandler(RenameNode));
        }

        private void RenameNode(object sender, EventArgs e)
        {
            RenameNode();
        }

        private void EditNode(object sender, EventArgs e)
        {
            EditNode();
        }

        private void MoveNodeUp(object sender, EventArgs e)
        {
            MoveNodesUp();
        }

        private void MoveNodeDown(object sender, EventArgs e)
        {
            MoveNodesDown();
        }

        private void DemoteNode(object sender, EventArgs e)
        {
            IndentNodes();
        }

        private void PromoteNode(object sender, EventArgs e)
        {
            OutdentNodes();
        }

        private void DeleteNode(object sender, EventArgs e)
        {
            DeleteSelectedNodes();
        }

        private void AddChildNode(object sender, EventArgs e)
        {
            AddChildNode();
        }

        private void AddSiblingBeforeNode(object sender, EventArgs e)
        {
            OnAddSiblingBeforeNode();
        }

        private void AddSiblingAfterNode(object sender, EventArgs e)
        {
            OnAddSiblingAfterNode();
        }

        #endregion

        /// <summary>
        /// Changes the passed list in place and returns that same list, dropping every row whose
        /// NrZm() is true.
        /// </summary>
        protected override List<TreeNodeModel> FilterTreeMenu(List<TreeNodeModel> items)
        {
            items.RemoveAll(node => ((OutlineNodeModel)node).NrZm());
            return items;
        }

        /// <summary>
        /// The level handling runs only when isSubs is true and at least one item from FuT() has
        /// NrZm() true. In every case the base implementation is called afterwards with the same
        /// arguments.
        /// </summary>
        protected override bool IndentInternal(MoveNodesDirection direction, bool isSubs = false)
        {
            if (isSubs)
            {
                var hasIndentNode = FuT().OfType<OutlineNodeModel>().Where((node) => node.NrZm()).Any();
                if (hasIndentNode)
                {
                    switch (direction)
                    {
                        case MoveNodesDirection.Indent:
                            // Indent example: CurrentLevel 3 becomes 4 here, and if the first
                            // ordinary row has indent 1, LevelsIndent clamps it to Min(Max(4, 0),
                            // 2) = 2.
                            CurrentLevel += 1;
                            break;
                        case MoveNodesDirection.Outdent:
                            CurrentLevel -= 1;
                            break;
                        default:
                            // Up and Down reach this branch when isSubs is true and such rows
                            // exist, and they throw here. UpdateMoveCommands passes false, so it
                            // never reaches this branch.
                            throw new InvalidEnumArgumentException();
                    }

                    LevelsIndent();
                    // Every NrZm() row from pSk() gets the same clamped level, not only the
                    // selected ones.
                    var nodes = pSk().OfType<OutlineNodeModel>().Where((node) => node.NrZm());
                    foreach (var sub in nodes)
                    {
                        sub.Indent = CurrentLevel;
                    }

                    YZD(false);
                }
            }

            return base.IndentInternal(direction, isSubs);
        }

        /// <summary>
        /// With no row whose NrZm() is false, indent is -1 and the upper bound becomes 0, so
        /// CurrentLevel ends at 0. With a first row at indent 2, a level of -1 becomes Min(0, 3) =
        /// 0.
        /// </summary>
        public void LevelsIndent()
        {
            OutlineNodeModel firstNode = SSl().OfType<OutlineNodeModel>().FirstOrDefault(node => !node.NrZm());
            int indent = firstNode == null ? -1 : firstNode.Indent;
            this.CurrentLevel = Math.Min(Math.Max(CurrentLevel, 0), indent + 1);
        }

        /// <summary>
        /// Does nothing and always returns true unless a subclass overrides it; the EditNode
        /// command calls this.
        /// </summary>
        public virtual bool EditNode()
        {
            return true;
        }

        /// <summary>
        /// The AddChildNode command reaches this empty method, so it does nothing unless a subclass
        /// overrides it.
        /// </summary>
        public virtual void AddChildNode()
        {
        }

        #region Editing Tree Structure

        /// <summary>
        /// Does nothing when VuE() is false. The new node takes the focused node's own
        /// IndexInParent under the focused row's yLZt() parent: with the focused node at index 2,
        /// the new node goes to index 2 and the focused node follows it.
        /// </summary>
        private void OnAddSiblingBeforeNode()
        {
            if (!VuE())
                return;

            TreeNodeModel parentNode = yut().yLZt();
            int siblingIndex = ((OutlineNodeModel)yut()).NrZQ().IndexInParent;
            AddNode(parentNode, siblingIndex, Guid.NewGuid(), null);
        }

        /// <summary>
        /// The name is a fresh Guid. The focused node at index 2 puts the new node at index 3.
        /// </summary>
        protected void OnAddSiblingAfterNode()
        {
            Guid name = Guid.NewGuid();
            if (VuE())
            {
                TreeNodeModel parentNode = yut().yLZt();
                int siblingIndex = ((OutlineNodeModel)yut()).NrZQ().IndexInParent + 1;
                AddNode(parentNode, siblingIndex, name, null);
            }
            else
            {
                OutlineNode parentNode;
                int siblingIndex;
                // Only siblingIndex from GetInsertPosition is used; null is passed as the parent,
                // so AddNodes adds under Document.Tree.
                Document.GetInsertPosition(null, out parentNode, out siblingIndex);
                AddNode(null, siblingIndex, name, null);
            }
        }

        /// <summary>
        /// Same placement as OnAddSiblingAfterNode with a name from the caller. Without VuE() the
        /// node goes under the document root at index Document.Tree.MyyE().
        /// </summary>
        public void AddNodeAfterSelection(object name)
        {
            if (VuE())
            {
                TreeNodeModel parentNode = yut().yLZt();
                int siblingIndex = ((OutlineNodeModel)yut()).NrZQ().IndexInParent + 1;
                AddNode(parentNode, siblingIndex, name, null);
            }
            else
            {
                AddNode(null, Document.Tree.MyyE(), name, null);
            }
        }

        /// <summary>
        /// The insert position comes from Document.GetInsertPosition. In the focused case the
        /// outline parent it returns is turned back into a row by vZ9 on its bORZ() value, because
        /// AddNode takes a row.
        /// </summary>
        public void InsertNode(object name)
        {
            OutlineNode parentNode;
            int siblingIndex;

            if (VuE())
            {
                Document.GetInsertPosition(((OutlineNodeModel)yut()).NrZQ(), out parentNode, out siblingIndex);
                AddNode(vZ9(parentNode.bORZ()), siblingIndex, name, null);
            }
            else
            {
                Document.GetInsertPosition(null, out parentNode, out siblingIndex);
                AddNode(null, siblingIndex, name, null);
            }
        }

        /// <summary>
        /// Converts an outline parent to its row. A null parent stays null, which AddNodes treats
        /// as the document root.
        /// </summary>
        public void AddNodeUnder(OutlineNode parentNode, int siblingIndex, object name, OutlineNode node)
        {
            TreeNodeModel parent;
            if (parentNode == null)
                parent = null;
            else
                parent = vZ9(parentNode.bORZ());
            this.AddNode(parent, siblingIndex, name, node);
        }

        /// <summary>
        /// Always wraps name and node in one-element arrays, so nodes is never null in AddNodes on
        /// this path, even when node is null; the klF name in AddNodes applies only to callers
        /// passing null nodes directly.
        /// </summary>
        public void AddNode(TreeNodeModel parent, int siblingIndex, object name, OutlineNode node)
        {
            AddNodes(parent, siblingIndex, new object[] { name }, new OutlineNode[] { node });
        }

        protected virtual void OnBeforeEditingTreeStructure()
        {
        }

        /// <summary>
        /// Runs OnBeforeEditingTreeStructure, builds one AddNode TreeEdit on the parent's outline
        /// node, performs it and runs OnAfterEditingTreeStructure with the new row. It then does
        /// the follow-up steps only when that row exists and the registry holds the command named
        /// by lLQ0.ELQe.ULf1(7922).
        /// </summary>
        public void AddNodes(TreeNodeModel parent, int siblingIndex, IEnumerable<object> names, IEnumerable<OutlineNode> nodes)
        {
            OnBeforeEditingTreeStructure();

            OutlineNode parentNode;
            if (parent != null)
                parentNode = ((OutlineNodeModel)parent).NrZQ();
            else
                parentNode = Document.Tree;

            TreeEdit modification = CreateTreeEdit(TreeEditType.AddNode, parentNode);
            modification.SiblingIndex = siblingIndex;
            modification.Names = names;
            modification.Nodes = nodes;

            // A non-empty klF replaces the edit's Name only when no node objects are given.
            if (nodes == null && !string.IsNullOrEmpty(klF))
            {
                modification.Name = klF;
            }

            // NodeAdded does nothing here; subclasses can override it to react while the edit
            // runs.
            modification.NodeAddedCallback = new EventHandler<NodeAddedEventArgs>(NodeAdded);
            PerformEdit(new V15o.N15m<DocumentEdit>(modification));

            // AddedNodes is read after PerformEdit returns, so this works only if the edit has
            // filled it by then; Enumerable.Last throws on an empty sequence.
            // OnAfterEditingTreeStructure is called even when no row is found.
            TreeNodeModel node1 = FindNodeModel(modification.AddedNodes.Last());
            OnAfterEditingTreeStructure(node1);

            if (node1 == null || !Client.GetCommandRegistry().Contains(lLQ0.ELQe.ULf1(7922)))
            {
                return;
            }

            // After the command runs, the new row is passed to ESg, then to GZp with a synthetic
            // left click at the origin with all other values zero, and finally to tSH.
            Client.ExecuteCommand(Client.GetCommandRegistry().Get(lLQ0.ELQe.ULf1(7922)), null);
            ESg(node1);
            GZp(node1, new AxMouseEventArgs(AxMouseButtons.Left, 0L, new global::Quaratia.Geometry.Vector2D(0d, 0d), 0d, 0d, 0d, 0d, false), true);
            tSH(node1);
        }

        protected virtual void OnAfterEditingTreeStructure(TreeNodeModel newlyAddedNode)
        {
        }

        protected virtual void NodeAdded(object sender, NodeAddedEventArgs e)
        {
        }

        /// <summary>
        /// A hidden RootNode receives drops on the empty area. Otherwise the document root does,
        /// even when a visible RootNode is set; without a document the result is null.
        /// </summary>
        private OutlineNode GetDropParent()
        {
            if (RootNode != null && HideRootNode)
                return RootNode;
            return TreeRoot;
        }

        #endregion

        #region Deleting

        /// <summary>
        /// Returns false without deleting when either nLad() or VuE() is false. It returns true
        /// once DeleteNodes is called, even if s1Ep refuses the edit there.
        /// </summary>
        public virtual bool DeleteSelectedNodes()
        {
            if (!nLad())
                return false;
            if (!VuE())
                return false;

            List<TreeNodeModel> nodes;
            GZe(FuT(), out nodes);
            DeleteNodes(nodes, false);
            return true;
        }

        /// <summary>
        /// The rows are copied to a list first, so the same objects are used for building the edits
        /// and for the Except below. Each row gives one DeleteNode edit inside a single
        /// CompositeEdit, so OnEditFinished reports the last deleted node.
        /// </summary>
        protected void DeleteNodes(IEnumerable<TreeNodeModel> nodes, bool keepSelection = false)
        {
            nodes = nodes.ToList();
            CompositeEdit edit = new CompositeEdit((IEnumerable<DocumentEdit>)ToOutlineNodes(nodes).Select(CreateDeleteEdit));
            if (A1E2.e1EJ.s1Ep(edit))
            {
                if (!keepSelection)
                {
                    // Unless keepSelection is true, selection moves before the edit runs.
                    // Candidates are CC2(), wCz() and yLZt() of the Sus() row, in that order;
                    // duplicates and deleted rows are dropped and the first non-null one is passed
                    // to Cu9, or null if none remains.
                    List<TreeNodeModel> neighbours = new List<TreeNodeModel>();
                    neighbours.Add(Sus().CC2());
                    neighbours.Add(Sus().wCz());
                    neighbours.Add(Sus().yLZt());
                    Cu9(neighbours.Distinct().Except(nodes).FirstOrDefault(node => node != null));
                }
                PerformEdit(new V15o.N15m<DocumentEdit>(edit));
                Focus();
            }
        }

        #endregion

        /// <summary>
        /// Routes edits raised by the base control through PerformEdit, so they get the same
        /// handlers and events as edits built here.
        /// </summary>
        protected override void IssueEdit(DocumentEdit edit)
        {
            PerformEdit(new V15o.N15m<DocumentEdit>(edit));
        }

        /// <summary>
        /// Walks the whole document node list from lyyt() and keeps the wanted nodes in that order,
        /// so the result follows tree order, not selection order. Selected [C, A] with tree order
        /// A, B, C gives [A, C]; nodes not in that list are dropped. Contains is a linear search
        /// for each node.
        /// </summary>
        private IEnumerable<OutlineNode> OrderByTreePosition(IEnumerable<TreeNodeModel> nodes)
        {
            OutlineNode[] allNodes = Document.Tree.lyyt();
            List<OutlineNode> wanted = nodes.Select(node => ((OutlineNodeModel)node).NrZQ()).ToList();
            int count = wanted.Count;
            List<OutlineNode> ordered = new List<OutlineNode>();
            int found = 0;
            foreach (OutlineNode node in allNodes)
            {
                if (wanted.Contains(node))
                {
                    ordered.Add(node);
                    if (found++ == count)
                    {
                        break;
                    }
                }
            }
            return ordered;
        }

        #region Renaming

        /// <summary>
        /// Does nothing when VuE() is false; otherwise passes the yut() row to tSH.
        /// </summary>
        private void RenameNode()
        {
            if (!VuE())
            {
                return;
            }
            tSH(yut());
        }

        /// <summary>
        /// The name is trimmed before comparing, so "  Intro " against the text "Intro" makes no
        /// edit. A blank or otherwise invalid name shows an alert and makes no edit. A null name
        /// throws at Trim.
        /// </summary>
        public override void tLXh(TreeNodeModel node, string name)
        {
            OutlineNode outlineNode = ((OutlineNodeModel)node).NrZQ();
            name = name.Trim();
            if (node.Text != name)
            {
                if (IsValidNodeName(name))
                {
                    TreeEdit edit = CreateTreeEdit(TreeEditType.RenameNode, outlineNode);
                    edit.Name = name;
                    PerformEdit(new V15o.N15m<DocumentEdit>(edit));
                }
                else
                {
                    Alerts.Show(AlertKind.InvalidNodeName);
                }
            }

            // aLXb builds fresh row objects on each reload, so the row is looked up again from the
            // outline node instead of reusing node. If no row is found, ESg and GZp are skipped.
            TreeNodeModel renamedNode = FindNodeModel(outlineNode);
            if (renamedNode == null)
            {
                return;
            }
            ESg(renamedNode);
            GZp(renamedNode, new AxMouseEventArgs(AxMouseButtons.Left, 0L, new global::Quaratia.Geometry.Vector2D(0d, 0d), 0d, 0d, 0d, 0d, false), true);
        }

        /// <summary>
        /// The default rule accepts any name that is not empty after trimming.
        /// </summary>
        public virtual bool IsValidNodeName(string name)
        {
            return IsNotBlank(name);
        }

        /// <summary>
        /// The argument is cast to string, so a non-string throws InvalidCastException and null
        /// throws NullReferenceException at Trim. "   " gives false.
        /// </summary>
        public static bool IsNotBlank(object name)
        {
            return ((string)name).Trim().Length != 0;
        }

        #endregion

        #region Document

        /// <summary>
        /// Reloads through aLXb only when a different node is assigned; assigning the current value
        /// does nothing.
        /// </summary>
        public OutlineNode RootNode
        {
            get { return rootNode; }
            set
            {
                if (rootNode == value)
                {
                    return;
                }
                rootNode = value;
                aLXb();
            }
        }

        public bool HideRootNode
        {
            get { return hideRootNode; }
            // Changing this does not reload. The new value takes effect on the next aLXb.
            set { hideRootNode = value; }
        }

        /// <summary>
        /// The HandleDocumentChanged subscription moves from the old document to the new one before
        /// the reload. Assigning the same document again unsubscribes and resubscribes, so it keeps
        /// one subscription, and it still reloads.
        /// </summary>
        public virtual OutlineDocument Document
        {
            get { return document; }
            set
            {
                if (document != null)
                {
                    document.syHI(HandleDocumentChanged);
                }
                document = value;
                if (document != null)
                {
                    document.GyHV(HandleDocumentChanged);
                }
                aLXb();
            }
        }

        /// <summary>
        /// Null without a document; used by GetDropParent.
        /// </summary>
        private OutlineNode TreeRoot
        {
            get
            {
                if (Document == null)
                    return null;
                return Document.Tree;
            }
        }

        /// <summary>
        /// The rows are rebuilt before OutlineChanged is raised, so its handlers see the new rows.
        /// </summary>
        private void HandleDocumentChanged(object sender, EventArgs e)
        {
            aLXb();
            OnOutlineChanged(EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Passes isSubs as false, so only the base IndentInternal decides each of the four
        /// results. Each result goes to oMvq on the matching command.
        /// </summary>
        public virtual void UpdateMoveCommands()
        {
            yKE.FMD7().oMvq(IndentInternal(MoveNodesDirection.Up, false));
            yKE.iMDC().oMvq(IndentInternal(MoveNodesDirection.Down, false));
            yKE.BMD6().oMvq(IndentInternal(MoveNodesDirection.Indent, false));
            yKE.CMD5().oMvq(IndentInternal(MoveNodesDirection.Outdent, false));
        }

        /// <summary>
        /// Cast throws InvalidCastException for any row that is not an OutlineNodeModel. The result
        /// is a new list on each call.
        /// </summary>
        protected static List<OutlineNode> ToOutlineNodes(IEnumerable<TreeNodeModel> items)
        {
            return items.Cast<OutlineNodeModel>().Select(node => node.NrZQ()).ToList();
        }

        #region Loading

        public event EventHandler TreeReloading
        {
            add { treeReloading.Add(value, true); }
            remove { treeReloading.Remove(value); }
        }

        public virtual void OnTreeReloading(EventArgs e)
        {
            treeReloading.Raise(this, e);
        }

        /// <summary>
        /// While Client.ValidateEditProvider is true, the reload is skipped and only vl1 is set.
        /// Otherwise TreeReloading is raised before TS1, and nothing more runs without a document
        /// or when Ky9k() is true. When Tree.Myyj() is true, no rows are built, but GetExtraRows,
        /// base.aLXb and UpdateMoveCommands still run.
        /// </summary>
        public override void aLXb()
        {
            if (Client != null && Client.ValidateEditProvider)
            {
                vl1 = true;
                return;
            }

            vl1 = false;
            OnTreeReloading(EventArgs.Empty);
            TS1();

            OutlineDocument outline = Document;
            if (outline == null || outline.Ky9k())
            {
                return;
            }

            if (!outline.Tree.Myyj())
            {
                IEnumerable<OutlineNode> nodes;
                // Without RootNode, the first entry of the document's list is skipped. A hidden
                // RootNode skips the first entry of its own list; a visible one keeps it.
                if (RootNode == null)
                    nodes = outline.Tree.lyyt().Skip(1);
                else if (HideRootNode)
                    nodes = RootNode.lyyt().Skip(1);
                else
                    nodes = RootNode.lyyt();

                // Subtracted from each node's kyyB() to give the row indent. With a hidden
                // RootNode at kyyB() 2, baseDepth is 3, so a node at depth 3 gets indent 0;
                // without RootNode, a node at depth 3 gets indent 2.
                int baseDepth;
                if (RootNode == null)
                    baseDepth = 1;
                else if (HideRootNode)
                    baseDepth = RootNode.kyyB() + 1;
                else
                    baseDepth = RootNode.kyyB();

                // Each row is attached with YLZd to the most recent row whose indent is one less.
                // Indents 0, 1, 1, 0, 1 put the second and third rows under the first and the
                // fifth under the fourth; a row with no entry at indent - 1 gets no YLZd call.
                // Entries are overwritten, never cleared.
                Dictionary<int, TreeNodeModel> lastRowByIndent = new Dictionary<int, TreeNodeModel>();
                foreach (OutlineNode node in nodes)
                {
                    OutlineNodeModel row = CreateRow(node, baseDepth);
                    // A null row ends the reload at once. The rows added so far stay, and
                    // GetExtraRows, base.aLXb and UpdateMoveCommands do not run. The base
                    // CreateNodeModel always returns null, so a subclass must override it before
                    // any rows appear.
                    if (row == null)
                    {
                        return;
                    }

                    int indent = row.Indent;
                    if (lastRowByIndent.ContainsKey(indent - 1))
                    {
                        row.YLZd(lastRowByIndent[indent - 1]);
                    }

                    lastRowByIndent[indent] = row;
                    JSA(row);
                }
            }

            GetExtraRows();
            base.aLXb();
            UpdateMoveCommands();
        }

        /// <summary>
        /// Passes a null model straight back, which ends aLXb. Otherwise it links the row to its
        /// node and Client, calls SetLoaded(true) and sets Indent to node.kyyB() - baseDepth.
        /// </summary>
        protected OutlineNodeModel CreateRow(OutlineNode node, int baseDepth)
        {
            OutlineNodeModel row = CreateNodeModel(node, this);
            if (row == null)
                return null;
            row.SetOutlineNode(node);
            row.Client = Client;
            row.SetLoaded(true);
            row.Indent = node.kyyB() - baseDepth;
            return row;
        }

        public virtual List<TreeNodeModel> GetExtraRows()
        {
            return new List<TreeNodeModel>();
        }

        protected internal virtual OutlineNodeModel CreateNodeModel(OutlineNode node, TreeControl owner)
        {
            return null;
        }

        #endregion

        #region Expanded nodes

        /// <summary>
        /// The getter returns the live list, not a copy. The setter stores a copy of value and
        /// calls CLZi(true) on each row found by FindNodeModel; ids without a row stay in the list.
        /// value is enumerated twice.
        /// </summary>
        public IEnumerable<Guid> ExpandedNodeIds
        {
            get { return expandedNodeIds; }
            set
            {
                expandedNodeIds = new List<Guid>(value);
                foreach (Guid id in value)
                {
                    TreeNodeModel node = FindNodeModel(id);
                    if (node != null)
                    {
                        node.CLZi(true);
                    }
                }
            }
        }

        /// <summary>
        /// When bLX2() is true and the id is not empty, the id is recorded once. In every other
        /// case it is removed if present. The base handler runs last in both cases.
        /// </summary>
        public override void lLWP(NodeToggleEventArgs e)
        {
            OutlineNodeModel node = (OutlineNodeModel)e.Node;
            Guid id = Document.EL6G(node.NrZQ());
            if (node.bLX2() && id != Guid.Empty)
            {
                if (!expandedNodeIds.Contains(id))
                {
                    expandedNodeIds.Add(id);
                }
            }
            else if (expandedNodeIds.Contains(id))
            {
                expandedNodeIds.Remove(id);
            }
            base.lLWP(e);
        }

        public virtual bool CanExpandNode(OutlineNode node)
        {
            return true;
        }

        /// <summary>
        /// Records every non-leaf node that CanExpandNode allows, skipping empty or already
        /// recorded ids. Ids are recorded even when the node has no row; CLZi(true) is called only
        /// on rows that exist.
        /// </summary>
        public override void dLW8()
        {
            OutlineNode[] nodes = Document.Tree.lyyt();
            for (int i = 0; i < nodes.Length; i++)
            {
                OutlineNode node = nodes[i];
                // Leaf nodes and nodes refused by CanExpandNode are skipped. tLW2 below
                // does not check for leaf nodes.
                if (node is OutlineLeafNode || !CanExpandNode(node))
                {
                    continue;
                }

                Guid id = Document.EL6G(node);
                if (id == Guid.Empty || expandedNodeIds.Contains(id))
                {
                    continue;
                }

                expandedNodeIds.Add(id);
                TreeNodeModel model = vZ9(node.bORZ());
                if (model != null)
                {
                    model.CLZi(true);
                }
            }
        }

        /// <summary>
        /// Walks a copy because the loop removes from the list. Every id is removed, even when Dy9m
        /// finds no node for it.
        /// </summary>
        public override void aLWJ()
        {
            foreach (Guid id in new List<Guid>(expandedNodeIds))
            {
                expandedNodeIds.Remove(id);
                OutlineNode node = Document.Dy9m(id);
                if (node == null)
                {
                    continue;
                }

                TreeNodeModel model = vZ9(node.bORZ());
                if (model != null)
                {
                    model.CLZi(false);
                }
            }
        }

        /// <summary>
        /// Records the nodes from the given row's outline node lyyt() that CanExpandNode allows,
        /// with the same Empty and duplicate checks as dLW8.
        /// </summary>
        public override void tLW2(TreeNodeModel node)
        {
            OutlineNode[] nodes = ((OutlineNodeModel)node).NrZQ().lyyt();
            for (int i = 0; i < nodes.Length; i++)
            {
                OutlineNode outlineNode = nodes[i];
                if (!CanExpandNode(outlineNode))
                {
                    continue;
                }

                Guid id = Document.EL6G(outlineNode);
                if (id == Guid.Empty || expandedNodeIds.Contains(id))
                {
                    continue;
                }

                expandedNodeIds.Add(id);
                TreeNodeModel model = vZ9(outlineNode.bORZ());
                if (model != null)
                {
                    model.CLZi(true);
                }
            }
        }

        /// <summary>
        /// Removes recorded ids for the nodes from the row's outline node lyyt() and calls
        /// CLZi(false) on their rows. CanExpandNode is not consulted.
        /// </summary>
        public override void kLWp(TreeNodeModel node)
        {
            OutlineNode[] nodes = ((OutlineNodeModel)node).NrZQ().lyyt();
            for (int i = 0; i < nodes.Length; i++)
            {
                OutlineNode outlineNode = nodes[i];
                Guid id = Document.EL6G(outlineNode);
                if (id == Guid.Empty || !expandedNodeIds.Contains(id))
                {
                    continue;
                }

                expandedNodeIds.Remove(id);
                TreeNodeModel model = vZ9(outlineNode.bORZ());
                if (model != null)
                {
                    model.CLZi(false);
                }
            }
        }

        #endregion

        #region Lookup

        /// <summary>
        /// Resolves the id with Document.qy9d, so Document must be set. An id that resolves to null
        /// gives null.
        /// </summary>
        public TreeNodeModel FindNodeModel(Guid id)
        {
            return FindNodeModel(Document.qy9d(id));
        }

        public TreeNodeModel FindNodeModel(OutlineNode node)
        {
            if (node == null)
            {
                return null;
            }
            return vZ9(node.bORZ());
        }

        /// <summary>
        /// Every TreeEdit built here is bound to the Document current at creation time.
        /// </summary>
        public TreeEdit CreateTreeEdit(TreeEditType type, OutlineNode node)
        {
            return CreateTreeEditForNodes(type, new[] { node });
        }

        private TreeEdit CreateTreeEditForNodes(TreeEditType type, IEnumerable<OutlineNode> nodes)
        {
            return new TreeEdit(type, Document, nodes);
        }

        /// <summary>
        /// Casts each selected row, so a row that is not an OutlineNodeModel throws.
        /// </summary>
        protected List<OutlineNode> SelectedOutlineNodes
        {
            get { return ToOutlineNodes(FuT()); }
        }

        protected IEnumerable<OutlineNode> AllOutlineNodes
        {
            get { return SSl().Cast<OutlineNodeModel>().Select(node => node.NrZQ()); }
        }

        /// <summary>
        /// Guid.Empty when VuE() is false or the yut() row is not an IOutlineNodeView; otherwise
        /// the id comes from Document.EL6G.
        /// </summary>
        protected Guid FocusedNodeGuid
        {
            get
            {
                if (!VuE())
                {
                    return Guid.Empty;
                }
                IOutlineNodeView node = yut() as IOutlineNodeView;
                if (node == null)
                {
                    return Guid.Empty;
                }
                return Document.EL6G(node.NrZQ());
            }
        }

        /// <summary>
        /// OfType skips rows that are not IOutlineNodeView instead of throwing. The sequence is
        /// lazy and is evaluated against the selection at enumeration time.
        /// </summary>
        protected IEnumerable<Guid> SelectedNodeGuids
        {
            get { return FuT().OfType<IOutlineNodeView>().Select(GetNodeGuid); }
        }

        private TreeEdit CreateDeleteEdit(OutlineNode node)
        {
            return CreateTreeEdit(TreeEditType.DeleteNode, node);
        }

        private Guid GetNodeGuid(IOutlineNodeView node)
        {
            return Document.EL6G(node.NrZQ());
        }

        #endregion

        #region Drag and drop

        /// <summary>
        /// The dragged rows are read from the drag data under the key lLQ0.ELQe.ULf1(31638). The
        /// base handler runs only when that list exists and holds no NrZm() row; missing data is
        /// refused the same way, with j18U(true) and the None effect.
        /// </summary>
        protected internal override void zLXK(TreeDragEventArgs e)
        {
            List<TreeNodeModel> nodes = e.Data.p1Cv<List<TreeNodeModel>>(lLQ0.ELQe.ULf1(31638));
            if (nodes != null && !nodes.Any(node => node is OutlineNodeModel && ((OutlineNodeModel)node).NrZm()))
            {
                base.zLXK(e);
                return;
            }

            e.j18U(true);
            e.P18L(AxDragDropEffects.None);
        }

        /// <summary>
        /// Refuses NrZm() targets and targets without an outline node. A null target means a hidden
        /// RootNode, or null otherwise, matching GetDropParent. The decision is left to
        /// Document.CanMoveNodes, with the nodes in tree order.
        /// </summary>
        public override bool qLXl(List<TreeNodeModel> nodes, TreeNodeModel target)
        {
            if (target != null && ((OutlineNodeModel)target).NrZm())
            {
                return false;
            }

            OutlineNode targetNode = null;
            if (target == null)
            {
                if (RootNode != null && HideRootNode)
                {
                    targetNode = RootNode;
                }
            }
            else
            {
                OutlineNodeModel targetModel = (OutlineNodeModel)target;
                if (targetModel.NrZm())
                {
                    return false;
                }
                targetNode = targetModel.NrZQ();
                if (targetNode == null)
                {
                    return false;
                }
            }
            return Document.CanMoveNodes(OrderByTreePosition(nodes), targetNode);
        }

        protected override DocumentEdit aLXW(List<TreeNodeModel> nodes, TreeNodeModel target, int index)
        {
            // Dragged nodes are put in tree order, so a multi-node move keeps their document
            // order.
            TreeEdit edit = CreateTreeEditForNodes(TreeEditType.MoveNode, OrderByTreePosition(nodes));
            OutlineNode targetParent;
            if (target == null)
            {
                targetParent = GetDropParent();
            }
            else
            {
                targetParent = ((OutlineNodeModel)target).NrZQ();
            }
            edit.TargetParent = targetParent;

            // Index 0 always gives sibling index 0.
            int siblingIndex = 0;
            if (index > 0)
            {
                if (target != null)
                {
                    // Under a target, the row at target.UDX(index - 1) gives the slot. Its
                    // IndexInParent of 5 gives 6. A missing outline node returns null, so no edit
                    // is made.
                    OutlineNode previousNode = ((OutlineNodeModel)target.UDX(index - 1)).NrZQ();
                    if (previousNode == null)
                    {
                        return null;
                    }
                    siblingIndex = previousNode.IndexInParent + 1;
                }
                else
                {
                    // At top level the preceding row among Children decides. An NrZm() row has no
                    // usable IndexInParent, so the raw row index is used.
                    OutlineNodeModel previousRow = (OutlineNodeModel)Children.ElementAt(index - 1);
                    if (!previousRow.NrZm())
                    {
                        siblingIndex = previousRow.NrZQ().IndexInParent + 1;
                    }
                    else
                    {
                        siblingIndex = index;
                    }
                }
            }

            edit.SiblingIndex = siblingIndex;
            return edit;
        }

        /// <summary>
        /// Performs the edit through PerformEdit, the same path as IssueEdit.
        /// </summary>
        public override void gLXX(DocumentEdit edit)
        {
            PerformEdit(new V15o.N15m<DocumentEdit>(edit));
        }

        #endregion
    }
}
