/*
 * A tree-view control, derived from TreeViewBase, shows the TreeNode hierarchy of a TreeSource as
 * SelectableTreeNode visual nodes and turns user actions (add, delete, rename, move, drag and
 * drop) into TreeEditCommand objects. Every edit created here goes through KFN6, which hooks the
 * command's commit and rollback events and raises CommandExecuting. When the command finishes,
 * lFNZ raises CommandFinished and picks a node Guid to hand to zTO. Source changes come back
 * through OnTreeModified, which rebuilds the visual nodes in dFdO according to FocusNode and
 * RightClickEditing. A Guid list kept in _MouseNodes follows click and bulk select or clear calls
 * and is mirrored onto visual nodes with SetSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaratia.DocumentModel.Edit;
using Quaratia.Platform;
using TreeViewBase = eVe.AVr;
using NodeClickEventArgs = eVe.AVr.NZ0;
using TreeNode = s9X.g9f;
using VisualNode = jVJ.OVo;
using SelectableTreeNode = snF.Un1;
using TreeSource = fIG.OIq;
using Command = CL3.EditBase;
using CommandEventArgs = C5a.j5B<CL3.EditBase>;
using TreeEditCommand = h1u.C16;
using MultipleCommand = yLB.CompositeEdit;
using MouseEventModificationInfo = K7T.C7v;
using ModifierKeyInfo = irxv.srxh;
using DragEventInfo = G7N.I7e;
using Folder = u9d.B93;
using HandlerList = EventHelpers.WeakEvent;
using Sequence = FHt.jHD;

namespace dn7
{
    public class Un5 : TreeViewBase
    {
        private readonly HandlerList _TreeUpdated;
        protected readonly WeakEvents.WeakEvent<CommandEventArgs> _CommandExecuting;
        private readonly WeakEvents.WeakEvent<CommandEventArgs> _CommandFinished;
        /// <summary>
        /// Indent written onto the nodes matching TjUB() when iFr2 applies an indent or outdent;
        /// UpdateMouseNodeIndent clamps it before use.
        /// </summary>
        public int IndentLevel;
        /// <summary>
        /// When set, dFdO builds from this node's RguZ() list instead of the whole tree, and
        /// indents are measured from its aguL().
        /// </summary>
        private TreeNode _FocusNode;
        /// <summary>
        /// Read by dFdO, GetDropParent and lFdk; setting it does not trigger a rebuild, so it takes
        /// effect on the next dFdO or drop.
        /// </summary>
        private bool _RightClickEditing;
        private TreeSource _TreeSource;
        private readonly HandlerList _TreeRefreshing;
        /// <summary>
        /// Guids from SFIc().bFit; CFrW, tFry and yFrf skip Guid.Empty and duplicates before
        /// adding, but the MouseNodes setter copies its input as given.
        /// </summary>
        private List<Guid> _MouseNodes;

        public TreeNode SelectedTreeNode
        {
            // Casts fZq() to SelectableTreeNode and returns its pjU0(), or null when fZq() gives
            // null.
            get
            {
                var node = (SelectableTreeNode)fZq();
                if (node != null)
                    return node.pjU0();
                return null;
            }
            // A null value or the node already returned by the getter is ignored; otherwise the
            // node's vngU() is passed to IZl.
            set
            {
                if (SelectedTreeNode != value && value != null)
                    IZl(value.vngU());
            }
        }

        #region Events

        public event EventHandler TreeUpdated
        {
            add { _TreeUpdated.Add(value, true); }
            remove { _TreeUpdated.Remove(value); }
        }

        public void OnTreeUpdated(EventArgs e)
        {
            _TreeUpdated.Raise(this, e);
        }

        public event EventHandler<CommandEventArgs> CommandExecuting
        {
            add { _CommandExecuting.Add(value, true); }
            remove { _CommandExecuting.Remove(value); }
        }

        /// <summary>
        /// Hooks CommandStarting to Committing and RollingBack, and lFNZ to Committed and
        /// RolledBack, before raising CommandExecuting, so the hooks are in place if a handler
        /// commits or rolls back the command. The raise runs inside the using scope of sfo(), whose
        /// result is disposed when raising ends, even if a handler throws.
        /// </summary>
        public virtual void KFN6(CommandEventArgs e)
        {
            e.Value.Committing += new EventHandler(CommandStarting);
            e.Value.RollingBack += new EventHandler(CommandStarting);
            e.Value.Committed += new EventHandler(lFNZ);
            e.Value.RolledBack += new EventHandler(lFNZ);
            using (sfo())
            {
                _CommandExecuting.Raise(this, e);
            }
        }

        /// <summary>
        /// Sets UPH from the start of a commit or rollback until lFNZ clears it.
        /// </summary>
        private void CommandStarting(object sender, EventArgs e)
        {
            UPH = true;
        }

        public event EventHandler<CommandEventArgs> CommandFinished
        {
            add { _CommandFinished.Add(value, true); }
            remove { _CommandFinished.Remove(value); }
        }

        /// <summary>
        /// After raising CommandFinished, finds the node Guid for zTO. For a MultipleCommand only
        /// the last command from kg8Q() counts. AddNode takes the last node from Dq2O();
        /// DeleteNode, MoveNode and RenameNode take EditNode. An EditNodeObject edit with oq2c()
        /// false clears UPH and returns without calling zTO.
        /// </summary>
        protected virtual void lFNZ(object sender, EventArgs e)
        {
            _CommandFinished.Raise(this, new CommandEventArgs((Command)sender));
            var multiple = sender as MultipleCommand;
            object last;
            if (multiple != null)
                last = Sequence.Last<Command>(multiple.kg8Q());
            else
                last = sender;
            // Stays Guid.Empty when the last command is not a TreeEditCommand or its type has no
            // case below.
            Guid nodeGuid = Guid.Empty;
            var edit = last as TreeEditCommand;
            if (edit != null)
            {
                switch (edit.Type)
                {
                    case TreeEditType.AddNode:
                        nodeGuid = Sequence.Last<TreeNode>(edit.Dq2O()).vngU();
                        break;
                    case TreeEditType.DeleteNode:
                    case TreeEditType.MoveNode:
                    case TreeEditType.RenameNode:
                        nodeGuid = edit.EditNode.vngU();
                        break;
                    case TreeEditType.EditNodeObject:
                        if (!edit.oq2c())
                        {
                            // This early exit must clear UPH itself, because the shared reset
                            // below is skipped.
                            UPH = false;
                            return;
                        }
                        break;
                }
            }
            UPH = false;
            zTO(nodeGuid);
        }

        #endregion

        public Quaratia.Core.Document DocumentSettings
        {
            get { return Client.MF3x().DocumentSettings; }
        }

        #region Constructor

        /// <summary>
        /// _TreeSource is left null here, so SFIc() returns null until dFIp is called.
        /// </summary>
        public Un5()
        {
            _TreeUpdated = new HandlerList();
            _CommandExecuting = new WeakEvents.WeakEvent<CommandEventArgs>();
            _CommandFinished = new WeakEvents.WeakEvent<CommandEventArgs>();
            _TreeRefreshing = new HandlerList();
            _MouseNodes = new List<Guid>();

            AddTreeCommands();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// dFIp(null) detaches OnTreeModified from the current source and runs dFdO while Client is
        /// still set; Client is cleared only afterwards.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            dFIp(null);
            this.Client = null;
        }

        #endregion

        #region Commands

        public virtual CommandContext YFNP()
        {
            return CommandContext.Global;
        }

        /// <summary>
        /// Binds each cPi command to a handler through pchS; each handler only forwards to the
        /// editing method of the same purpose.
        /// </summary>
        private void AddTreeCommands()
        {
            cPi.Kcpz().pchS(new EventHandler(EditNode));
            cPi.Scvj().pchS(new EventHandler(MoveNodesUp));
            cPi.qcvG().pchS(new EventHandler(MoveNodesDown));
            cPi.acv2().pchS(new EventHandler(IndentNodes));
            cPi.ecvq().pchS(new EventHandler(OutdentNodes));
            cPi.ycvR().pchS(new EventHandler(DeleteNode));
            cPi.fcvn().pchS(new EventHandler(AddChildNode));
            cPi.kcvI().pchS(new EventHandler(AddSiblingBeforeNode));
            cPi.Acve().pchS(new EventHandler(AddSiblingAfterNode));
            cPi.ccvu().pchS(new EventHandler(RenameNode));
        }

        private void RenameNode(object sender, EventArgs e)
        {
            RenameNode();
        }

        private void EditNode(object sender, EventArgs e)
        {
            EditNode();
        }

        private void MoveNodesUp(object sender, EventArgs e)
        {
            Kfd();
        }

        private void MoveNodesDown(object sender, EventArgs e)
        {
            cf4();
        }

        private void IndentNodes(object sender, EventArgs e)
        {
            FfJ();
        }

        private void OutdentNodes(object sender, EventArgs e)
        {
            wfy();
        }

        private void DeleteNode(object sender, EventArgs e)
        {
            qFNi();
        }

        private void AddChildNode(object sender, EventArgs e)
        {
            bFNb();
        }

        private void AddSiblingBeforeNode(object sender, EventArgs e)
        {
            AddSiblingBefore();
        }

        private void AddSiblingAfterNode(object sender, EventArgs e)
        {
            AddSiblingAfter();
        }

        #endregion

        #region MouseNodeCommands

        /// <summary>
        /// Removes the nodes for which TjUB() is true from the given list itself and returns that
        /// same list.
        /// </summary>
        protected override List<VisualNode> sFrt(List<VisualNode> nodes)
        {
            nodes.RemoveAll(node => ((SelectableTreeNode)node).TjUB());
            return nodes;
        }

        /// <summary>
        /// With apply false, only the base result is returned. With apply true, and when b2eI holds
        /// for the bZc() nodes with the TjUB() predicate, Indent raises IndentLevel by one and
        /// Outdent lowers it by one; any other direction throws on this path. The level is clamped,
        /// written to the G2Em-chosen GTK() nodes, and kfT(false) is called before the base still
        /// runs.
        /// </summary>
        protected override bool iFr2(MoveNodesDirection direction, bool apply = false)
        {
            if (apply)
            {
                if (Sequence.b2eI<SelectableTreeNode>(Sequence.S2Eh<SelectableTreeNode>(bZc()), n => n.TjUB()))
                {
                    switch (direction)
                    {
                        case MoveNodesDirection.Indent:
                            IndentLevel += 1;
                            break;
                        case MoveNodesDirection.Outdent:
                            IndentLevel -= 1;
                            break;
                        default:
                            throw new InvalidEnumArgumentException();
                    }

                    UpdateMouseNodeIndent();
                    foreach (var n in Sequence.G2Em<SelectableTreeNode>(Sequence.S2Eh<SelectableTreeNode>(GTK()), n => n.TjUB()))
                        n.Indent = IndentLevel;
                    kfT(false);
                }
            }
            return base.iFr2(direction, apply);
        }

        /// <summary>
        /// Limits IndentLevel to 0 through one more than the indent of the node j2ei returns from
        /// YTh(). Example: that node has Indent 2, so the range is 0–3 and a level of 5 becomes 3.
        /// If none is found, firstIndent is -1 and the level is forced to 0.
        /// </summary>
        public void UpdateMouseNodeIndent()
        {
            SelectableTreeNode first = Sequence.j2ei<SelectableTreeNode>(Sequence.S2Eh<SelectableTreeNode>(YTh()), n => !n.TjUB());
            int firstIndent = first == null ? -1 : first.Indent;
            IndentLevel = global::MathUtilities.MathExtensions.Clamp(IndentLevel, 0, firstIndent + 1);
        }

        #endregion

        #region Public Editing Commands

        /// <summary>
        /// Does nothing and reports true; the EditNode command has no effect unless a subclass
        /// overrides this.
        /// </summary>
        public virtual bool EditNode()
        {
            return true;
        }

        /// <summary>
        /// Empty; the AddChildNode command handler calls this, so that command does nothing unless
        /// overridden.
        /// </summary>
        public virtual void bFNb()
        {
        }

        /// <summary>
        /// Inserts a new Guid at the selected node's own IndexInParent under its visual parent,
        /// e.g. selected index 2 gives insertion index 2. It does nothing when TZi() is false.
        /// </summary>
        private void AddSiblingBefore()
        {
            if (TZi())
            {
                VisualNode parent = GZF().GetParent();
                int index = ((SelectableTreeNode)GZF()).pjU0().IndexInParent;
                AddNode(parent, index, Guid.NewGuid(), null);
            }
        }

        /// <summary>
        /// With a selection, inserts just after it (IndexInParent 2 gives index 3). Without one,
        /// BgJa(null, ...) supplies the index and the parent is null, which AddNodes maps to the
        /// tree root.
        /// </summary>
        protected void AddSiblingAfter()
        {
            Guid newGuid = Guid.NewGuid();
            if (TZi())
            {
                VisualNode parent = GZF().GetParent();
                int index = ((SelectableTreeNode)GZF()).pjU0().IndexInParent + 1;
                AddNode(parent, index, newGuid, null);
            }
            else
            {
                TreeNode ignored;
                int index;
                SFIc().BgJa(null, out ignored, out index);
                AddNode(null, index, newGuid, null);
            }
        }

        /// <summary>
        /// With a selection, this uses the same parent and IndexInParent + 1 as AddSiblingAfter, so
        /// the item goes next to the selected node under the same parent. Without one, it goes
        /// under the root at SFIc().Tree.tguf().
        /// </summary>
        public void AddChildNode(object thing)
        {
            if (TZi())
            {
                VisualNode parent = GZF().GetParent();
                int index = ((SelectableTreeNode)GZF()).pjU0().IndexInParent + 1;
                AddNode(parent, index, thing, null);
            }
            else
            {
                AddNode(null, SFIc().Tree.tguf(), thing, null);
            }
        }

        /// <summary>
        /// Parent and index both come from BgJa for the selected TreeNode; the parent is mapped
        /// back to its visual node with DfY(parent.vngU()).
        /// </summary>
        public void AddSiblingAfterNode(object thing)
        {
            TreeNode parent;
            int index;
            if (TZi())
            {
                SFIc().BgJa(((SelectableTreeNode)GZF()).pjU0(), out parent, out index);
                AddNode(DfY(parent.vngU()), index, thing, null);
            }
            else
            {
                SFIc().BgJa(null, out parent, out index);
                AddNode(null, index, thing, null);
            }
        }

        /// <summary>
        /// A null parent is passed on as null, which AddNodes treats as the tree root.
        /// </summary>
        public void AddNodeToTreeNode(TreeNode parent, int index, object thing, TreeNode findThis)
        {
            AddNode(parent != null ? DfY(parent.vngU()) : null, index, thing, findThis);
        }

        /// <summary>
        /// Wraps the item in one-element arrays; findThese is therefore never null on this path, so
        /// the VWg branch in AddNodes is reached only by direct callers passing null.
        /// </summary>
        public void AddNode(VisualNode parent, int index, object thing, TreeNode findThis)
        {
            AddNodes(parent, index, new object[] { thing }, new TreeNode[] { findThis });
        }

        protected virtual void uFID()
        {
        }

        /// <summary>
        /// Runs the uFID hook, builds an AddNode edit on the parent's TreeNode (or SFIc().Tree for
        /// a null parent), fills in index, items and findThese, and registers NFI1 through Jq2e. It
        /// then executes the edit through KFN6. The last node from Dq2O() is looked up and given to
        /// NFIL.
        /// </summary>
        public void AddNodes(VisualNode parent, int index, IEnumerable<object> things, IEnumerable<TreeNode> findThese)
        {
            uFID();

            TreeNode newParent = parent != null ? ((SelectableTreeNode)parent).pjU0() : SFIc().Tree;
            TreeEditCommand e = CreateTreeEdit(TreeEditType.AddNode, newParent);
            e.Sq2Y(index);
            e.vqOX(things);
            e.mq22(findThese);
            if (findThese == null && !hUM.aUs.D2qK(VWg))
                e.mqO0(VWg);
            e.Jq2e(new EventHandler<Q1J.L1o>(NFI1));

            KFN6(new CommandEventArgs(e));
            VisualNode addedNode = FindNode(Sequence.Last<TreeNode>(e.Dq2O()));

            NFIL(addedNode);

            // The setting name is built with nameof as "AppConfigKeys.FocusAfterCreation".
            // Focusing happens only when the added node was found and Dux reports true for that
            // key.
            if (addedNode == null || !Client.siP().Dux($"{nameof(AppConfigKeys)}.{nameof(AppConfigKeys.FocusAfterCreation)}"))
                return;

            Client.vF3i(Client.siP().UuS($"{nameof(AppConfigKeys)}.{nameof(AppConfigKeys.FocusAfterCreation)}"), null);
            ufb(addedNode);
            // Uses a left-button MouseEventModificationInfo with zero values; cTn is the same call
            // RenameNode makes on the selected node.
            Rfp(addedNode, new MouseEventModificationInfo(AxMouseButtons.Left, 0L, ModifierKeyInfo.BcjK, 0d, 0d, 0d, 0d, false), true);
            cTn(addedNode);
        }

        protected virtual void NFIL(VisualNode addedNode)
        {
        }

        protected virtual void NFI1(object sender, Q1J.L1o e)
        {
        }

        /// <summary>
        /// FocusNode only while right-click editing, otherwise the root; that root is null when no
        /// source is set.
        /// </summary>
        private TreeNode GetDropParent()
        {
            if (FocusNode != null && RightClickEditing)
                return FocusNode;
            return RootTreeNode;
        }

        /// <summary>
        /// Returns false with no change when wFjP() or TZi() fails. Otherwise it deletes the list
        /// Mf6 builds from bZc() and returns true, even when DeleteNodes finds the edit invalid and
        /// does nothing.
        /// </summary>
        public virtual bool qFNi()
        {
            if (!wFjP())
                return false;
            if (!TZi())
                return false;
            List<VisualNode> v;
            Mf6(bZc(), out v);
            DeleteNodes(v, false);
            return true;
        }

        /// <summary>
        /// Builds one DeleteNode TreeEditCommand per TreeNode and wraps them in a single
        /// MultipleCommand, so lFNZ later uses only the last inner edit's node. Nothing happens
        /// unless IsValidEdit accepts the whole group.
        /// </summary>
        protected void DeleteNodes(IEnumerable<VisualNode> nodes, bool untracked = false)
        {
            nodes = Sequence.c2ed<VisualNode>(nodes);
            MultipleCommand multiple = new MultipleCommand((IEnumerable<Command>)Sequence.Select<TreeNode, TreeEditCommand>(ToTreeNodes(nodes), CreateDeleteEdit));
            if (ML6.EditExtensions.IsValidEdit(multiple))
            {
                if (!untracked)
                {
                    // For tracked deletes, the next sibling, previous sibling and parent of fZq()
                    // are gathered and filtered through O2EL, i2ET with the deleted nodes, and
                    // Q2eO, then handed to jZY before the command runs.
                    var remainingNodes = new List<VisualNode>();
                    remainingNodes.Add(fZq().GetNextSibling());
                    remainingNodes.Add(fZq().GetPreviousSibling());
                    remainingNodes.Add(fZq().GetParent());
                    jZY(Sequence.Q2eO<VisualNode>(Sequence.i2ET<VisualNode>(Sequence.O2EL<VisualNode>(remainingNodes), nodes)));
                }

                KFN6(new CommandEventArgs(multiple));

                Focus();
            }
        }

        /// <summary>
        /// Commands built by the base view go through KFN6 too, so they get the same commit and
        /// rollback hooks and events.
        /// </summary>
        protected override void WFYV(Command command)
        {
            KFN6(new CommandEventArgs(command));
        }

        #endregion

        #region Mouse Editing Commands

        /// <summary>
        /// Returns the selected TreeNodes in the order of the tree's RguZ() list rather than the
        /// order given. For example, if RguZ yields A, B, C and the selection is C, A, the result
        /// is A, C.
        /// </summary>
        private IEnumerable<TreeNode> SortInTreeOrder(IEnumerable<VisualNode> nodes)
        {
            TreeNode[] allNodes = SFIc().Tree.RguZ();

            List<TreeNode> selectedTns = Sequence.c2ed<TreeNode>(Sequence.Select<VisualNode, TreeNode>(nodes, node => ((SelectableTreeNode)node).pjU0()));
            int c = selectedTns.Count;
            var d = new List<TreeNode>();
            int count = 0;
            foreach (var child in allNodes)
                if (selectedTns.Contains(child))
                {
                    d.Add(child);

                    if (count++ == c)
                        break;
                }

            return d;
        }

        /// <summary>
        /// Starts cTn on GZF() only when TZi() is true.
        /// </summary>
        private void RenameNode()
        {
            if (TZi())
                cTn(GZF());
        }

        #endregion

        #region Properties

        public TreeNode FocusNode
        {
            get { return _FocusNode; }
            // A rebuild through dFdO happens only when the value actually changes.
            set
            {
                if (_FocusNode != value)
                {
                    _FocusNode = value;
                    dFdO();
                }
            }
        }

        public bool RightClickEditing
        {
            get { return _RightClickEditing; }
            set
            {
                _RightClickEditing = value;
            }
        }

        public virtual TreeSource SFIc()
        {
            return _TreeSource;
        }

        /// <summary>
        /// Calls rg4g with OnTreeModified on the old source and hg42 with it on the new one, then
        /// rebuilds. Passing the current source again unhooks and rehooks the same handler.
        /// </summary>
        public virtual void dFIp(TreeSource value)
        {
            if (_TreeSource != null)
            {
                _TreeSource.rg4g(new EventHandler(OnTreeModified));
            }
            _TreeSource = value;

            if (_TreeSource != null)
            {
                _TreeSource.hg42(new EventHandler(OnTreeModified));
            }
            dFdO();
        }

        private TreeNode RootTreeNode
        {
            get { return SFIc() != null ? SFIc().Tree : null; }
        }

        #endregion

        #region TreeEventHandling

        /// <summary>
        /// Asks iFr2 without applying for each of the four directions and passes each answer to the
        /// matching command's fchP; dFdO calls this at the end of a full rebuild.
        /// </summary>
        public virtual void eFIu()
        {
            cPi.Scvj().fchP(iFr2(MoveNodesDirection.Up, false));
            cPi.qcvG().fchP(iFr2(MoveNodesDirection.Down, false));
            cPi.acv2().fchP(iFr2(MoveNodesDirection.Indent, false));
            cPi.ecvq().fchP(iFr2(MoveNodesDirection.Outdent, false));
        }

        /// <summary>
        /// TreeUpdated is raised after dFdO returns, including when dFdO only set RPz and returned
        /// early.
        /// </summary>
        private void OnTreeModified(object sender, EventArgs e)
        {
            dFdO();
            OnTreeUpdated(EventArgs.Empty);
        }

        #endregion

        #region HelperMethods

        protected static List<TreeNode> ToTreeNodes(IEnumerable<VisualNode> nodes)
        {
            return Sequence.c2ed<TreeNode>(Sequence.Select<SelectableTreeNode, TreeNode>(Sequence.j2EX<SelectableTreeNode>(nodes), node => node.pjU0()));
        }

        #endregion

        #region Refreshing

        public event EventHandler TreeRefreshing
        {
            add { _TreeRefreshing.Add(value, true); }
            remove { _TreeRefreshing.Remove(value); }
        }

        /// <summary>
        /// Called by dFdO before tfz and before any nodes are built.
        /// </summary>
        public virtual void uFIC(EventArgs e)
        {
            _TreeRefreshing.Raise(this, e);
        }

        /// <summary>
        /// While Client.JFYe() is true, only RPz is set and the rebuild waits. Otherwise RPz is
        /// cleared, TreeRefreshing is raised and tfz runs; the rebuild stops when there is no
        /// source or zgJp() is true.
        /// </summary>
        public override void dFdO()
        {
            if (Client != null && Client.JFYe())
            {
                RPz = true;
                return;
            }

            RPz = false;

            uFIC(EventArgs.Empty);
            tfz();
            TreeSource tree = SFIc();
            if (tree == null || tree.zgJp())
                return;
            if (!tree.Tree.ygum())
            {
                IEnumerable<TreeNode> nodes;
                if (FocusNode == null)
                    nodes = Sequence.b2ev<TreeNode>(tree.Tree.RguZ(), 1);
                else if (RightClickEditing)
                    nodes = Sequence.b2ev<TreeNode>(FocusNode.RguZ(), 1);
                else
                    nodes = FocusNode.RguZ();

                int index;
                if (FocusNode == null)
                    index = 1;
                else if (RightClickEditing)
                    index = FocusNode.aguL() + 1;
                else
                    index = FocusNode.aguL();

                // Maps each indent to the latest node built at that indent. A new node is attached
                // with sFmv to the latest node at indent - 1, e.g. an indent-2 node goes under the
                // most recent indent-1 node. Nodes with no entry at indent - 1, such as indent 0,
                // get no sFmv call.
                var indentStack = new Dictionary<int, VisualNode>();

                foreach (var node in nodes)
                {
                    var n = CreateNode(node, index);
                    // With the EFN8 shown here, which returns null, the loop ends at the first
                    // node, and FFNs, base.dFdO and eFIu are skipped.
                    if (n == null)
                        return;
                    var indent = n.Indent;
                    if (indentStack.ContainsKey(indent - 1))
                        n.sFmv(indentStack[indent - 1]);
                    indentStack[indent] = n;
                    lT7(n);
                }
            }

            // The list FFNs returns is discarded here; only its call matters.
            FFNs();
            base.dFdO();
            eFIu();
        }

        protected SelectableTreeNode CreateNode(TreeNode node, int startLine)
        {
            SelectableTreeNode snode = EFN8(node, this);

            if (snode == null)
                return null;
            snode.WjUC(node);
            snode.Client = this.Client;

            snode.OH6(true);
            snode.Indent = node.aguL() - startLine;

            return snode;
        }

        public virtual List<VisualNode> FFNs()
        {
            return new List<VisualNode>();
        }

        protected internal virtual SelectableTreeNode EFN8(TreeNode node, TreeViewBase t)
        {
            return null;
        }

        #endregion

        #region Mouse Nodes

        /// <summary>
        /// The getter exposes the live list. The setter stores a copy and selects each found node,
        /// but it does not deselect nodes that were in the old list.
        /// </summary>
        public IEnumerable<Guid> MouseNodes
        {
            get { return _MouseNodes; }
            set
            {
                _MouseNodes = new List<Guid>(value);
                foreach (var nodeGuid in value)
                {
                    VisualNode tn = FindNode(nodeGuid);
                    if (tn != null)
                        tn.SetSelected(true);
                }
            }
        }

        /// <summary>
        /// After a click, the clicked node's Guid is added when PHP() is true and the Guid is not
        /// empty; otherwise the Guid is removed if present. There are no duplicates, and the base
        /// handler runs afterwards.
        /// </summary>
        public override void CFrW(NodeClickEventArgs e)
        {
            var tn = (SelectableTreeNode)e.tOUo();
            Guid g = SFIc().bFit(tn.pjU0());
            if (tn.PHP() && g != Guid.Empty)
            {
                if (!_MouseNodes.Contains(g))
                    _MouseNodes.Add(g);
            }
            else if (_MouseNodes.Contains(g))
            {
                _MouseNodes.Remove(g);
            }
            base.CFrW(e);
        }

        /// <summary>
        /// Filter used by tFry and yFrf to decide which nodes may be added; the default admits
        /// every node.
        /// </summary>
        public virtual bool rFIg(TreeNode node)
        {
            return true;
        }

        /// <summary>
        /// Adds every node of the whole tree except Folder instances, nodes rejected by rFIg, empty
        /// Guids and Guids already listed, and marks the visual node selected when one exists.
        /// </summary>
        public override void tFry()
        {
            TreeNode[] nodeList = SFIc().Tree.RguZ();
            for (int i = 0; i < nodeList.Length; i++)
            {
                TreeNode node = nodeList[i];
                if (node is Folder)
                    continue;
                if (!rFIg(node))
                    continue;
                Guid g = SFIc().bFit(node);
                if (g == Guid.Empty)
                    continue;
                if (_MouseNodes.Contains(g))
                    continue;

                _MouseNodes.Add(g);
                VisualNode tn = DfY(node.vngU());
                if (tn != null)
                    tn.SetSelected(true);
            }
        }

        public override void iFra()
        {
            // Iterates over a copy, because removing from a List while enumerating it with foreach
            // throws InvalidOperationException.
            foreach (var nodeGuid in new List<Guid>(_MouseNodes))
            {
                _MouseNodes.Remove(nodeGuid);
                // A Guid with no matching TreeNode from TgJU is still removed, only without
                // deselecting anything.
                TreeNode node = SFIc().TgJU(nodeGuid);
                if (node != null)
                {
                    VisualNode tn = DfY(node.vngU());
                    if (tn != null)
                        tn.SetSelected(false);
                }
            }
        }

        /// <summary>
        /// Like tFry, but covers only the RguZ() list of the given node and has no Folder check.
        /// </summary>
        public override void yFrf(VisualNode tn)
        {
            TreeNode[] nodeList = ((SelectableTreeNode)tn).pjU0().RguZ();
            for (int i = 0; i < nodeList.Length; i++)
            {
                TreeNode node = nodeList[i];
                if (rFIg(node))
                {
                    Guid g = SFIc().bFit(node);
                    if (g != Guid.Empty)
                    {
                        if (!_MouseNodes.Contains(g))
                        {
                            _MouseNodes.Add(g);
                            VisualNode tn2 = DfY(node.vngU());
                            if (tn2 != null)
                                tn2.SetSelected(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the Guids of the given node's RguZ() list and deselects their visual nodes;
        /// unlike yFrf it applies no rFIg check.
        /// </summary>
        public override void tFr4(VisualNode a)
        {
            TreeNode[] nodeList = ((SelectableTreeNode)a).pjU0().RguZ();
            for (int i = 0; i < nodeList.Length; i++)
            {
                TreeNode node = nodeList[i];
                Guid g = SFIc().bFit(node);
                if (g != Guid.Empty && _MouseNodes.Contains(g))
                {
                    _MouseNodes.Remove(g);
                    VisualNode tn = DfY(node.vngU());
                    if (tn != null)
                        tn.SetSelected(false);
                }
            }
        }

        /// <summary>
        /// Resolves the Guid with SgJm, then maps it to a visual node; null at either step gives
        /// null.
        /// </summary>
        public VisualNode FindNode(Guid g)
        {
            return FindNode(SFIc().SgJm(g));
        }

        public VisualNode FindNode(TreeNode node)
        {
            if (node == null)
                return null;
            return DfY(node.vngU());
        }

        #endregion

        #region NodeRenaming

        /// <summary>
        /// The text is trimmed first, so "  Notes " against "Notes" counts as unchanged and issues
        /// no edit. Changed text issues a RenameNode edit when AFIM accepts it, and otherwise calls
        /// B7o.O78.bq5P. In every case the node is looked up again from tNode and reselected with a
        /// left-button click.
        /// </summary>
        public override void RFdr(VisualNode tn, string newText)
        {
            TreeNode tNode = ((SelectableTreeNode)tn).pjU0();
            newText = newText.Trim();
            if (tn.Text != newText)
            {
                if (AFIM(newText))
                {
                    TreeEditCommand edit = CreateTreeEdit(TreeEditType.RenameNode, tNode);
                    edit.mqO0(newText);
                    KFN6(new CommandEventArgs(edit));
                }
                else
                {
                    B7o.O78.bq5P(rfc.RfL.l2JG);
                }
            }

            VisualNode node = FindNode(tNode);
            if (node != null)
            {
                ufb(node);
                Rfp(node, new MouseEventModificationInfo(AxMouseButtons.Left, 0L, ModifierKeyInfo.BcjK, 0d, 0d, 0d, 0d, false), true);
            }
        }

        public virtual bool AFIM(string newName)
        {
            return IsValidName(newName);
        }

        /// <summary>
        /// The value is cast to string, and a name that is empty after Trim is rejected.
        /// </summary>
        public static bool IsValidName(object value)
        {
            return !Sequence.IsEmpty(((string)value).Trim());
        }

        #endregion

        #region Tree Editing

        /// <summary>
        /// Wraps the single node with B2eT; the edit is bound to the current SFIc().
        /// </summary>
        public TreeEditCommand CreateTreeEdit(TreeEditType type, TreeNode node)
        {
            return CreateTreeEditForNodes(type, Sequence.B2eT<TreeNode>(node));
        }

        private TreeEditCommand CreateTreeEditForNodes(TreeEditType type, IEnumerable<TreeNode> nodes)
        {
            return new TreeEditCommand(type, SFIc(), nodes);
        }

        private TreeEditCommand CreateDeleteEdit(TreeNode node)
        {
            return CreateTreeEdit(TreeEditType.DeleteNode, node);
        }

        #endregion

        #region Drag and Drop

        protected List<TreeNode> SelectedTreeNodes
        {
            get { return ToTreeNodes(bZc()); }
        }

        protected IEnumerable<TreeNode> DisplayedTreeNodes
        {
            get { return Sequence.Select<SelectableTreeNode, TreeNode>(Sequence.j2EX<SelectableTreeNode>(pZE()), node => node.pjU0()); }
        }

        /// <summary>
        /// Guid.Empty when TZi() is false or GZF() is not an inz.nnl.
        /// </summary>
        protected Guid SelectedNodeGuid
        {
            get
            {
                if (!TZi())
                    return Guid.Empty;
                inz.nnl snode = GZF() as inz.nnl;
                if (snode == null)
                    return Guid.Empty;
                return SFIc().bFit(snode.pjU0());
            }
        }

        protected IEnumerable<Guid> SelectedNodeGuids
        {
            get { return Sequence.Select<inz.nnl, Guid>(Sequence.S2Eh<inz.nnl>(bZc()), GetNodeGuid); }
        }

        private Guid GetNodeGuid(inz.nnl node)
        {
            return SFIc().bFit(node.pjU0());
        }

        /// <summary>
        /// When no node list is stored under KeyStrings.TreelistValue, or b2eI holds for nodes with
        /// TjUB(), the event is marked with aqFQ(true) and effect None, and the base handler is
        /// skipped.
        /// </summary>
        protected internal override void lFdi(DragEventInfo e)
        {
            List<VisualNode> nodes = e.Data.rquB<List<VisualNode>>(KeyStrings.TreelistValue);
            if (nodes == null || Sequence.b2eI<VisualNode>(nodes, node => node is SelectableTreeNode snode && snode.TjUB()))
            {
                e.aqFQ(true);
                e.UqFf(AxDragDropEffects.None);
                return;
            }

            base.lFdi(e);
        }

        /// <summary>
        /// A target with TjUB() is refused. With no target, the parent is FocusNode only while
        /// right-click editing, otherwise null. The final answer comes from igJM on the dragged
        /// nodes in tree order.
        /// </summary>
        public override bool lFdk(List<VisualNode> draggedNodes, VisualNode tn)
        {
            if (tn != null && ((SelectableTreeNode)tn).TjUB())
                return false;
            TreeNode newParent = null;
            if (tn == null)
            {
                if (FocusNode != null && RightClickEditing)
                {
                    newParent = FocusNode;
                }
            }
            else
            {
                SelectableTreeNode snode = (SelectableTreeNode)tn;
                if (snode.TjUB())
                    return false;
                newParent = snode.pjU0();
                if (newParent == null)
                    return false;
            }

            return SFIc().igJM(SortInTreeOrder(draggedNodes), newParent);
        }

        /// <summary>
        /// The move goes under the target's TreeNode, or GetDropParent() when there is none;
        /// placement 0 gives index 0. Otherwise the index follows the child before the placement,
        /// e.g. placement 3 with that child at IndexInParent 5 gives 6. A top-level predecessor
        /// with TjUB() uses placement itself, and a null predecessor TreeNode under a target yields
        /// no command.
        /// </summary>
        protected override Command AFd8(List<VisualNode> draggedNodes, VisualNode tn, int placement)
        {
            TreeEditCommand td = CreateTreeEditForNodes(TreeEditType.MoveNode, SortInTreeOrder(draggedNodes));
            td.Nq27(tn == null ? GetDropParent() : ((SelectableTreeNode)tn).pjU0());
            int index = 0;
            if (placement > 0)
            {
                if (tn != null)
                {
                    TreeNode prevTn = ((SelectableTreeNode)tn.GetChildAt(placement - 1)).pjU0();
                    if (prevTn == null)
                        return null;
                    index = prevTn.IndexInParent + 1;
                }
                else
                {
                    SelectableTreeNode prevSnode = (SelectableTreeNode)Sequence.S21S<VisualNode>(Children, placement - 1);
                    index = prevSnode.TjUB() ? placement : prevSnode.pjU0().IndexInParent + 1;
                }
            }

            td.Sq2Y(index);
            return td;
        }

        /// <summary>
        /// Runs the dropped command through KFN6, so drops get the same hooks and events as other
        /// edits.
        /// </summary>
        public override void iFd6(Command td)
        {
            KFN6(new CommandEventArgs(td));
        }

        #endregion
    }
}
