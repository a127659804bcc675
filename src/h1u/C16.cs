/*
 * Records one undoable edit on a node tree (adding, deleting, moving or renaming nodes), applying
 * it in Commit and reversing it in RollBack. Both dispatch on the edit type given to the
 * constructor and then call the base method. Commit saves what the undo needs (old name, old
 * parents and indexes, package copies) in the editState table or list fields before changing the
 * document. RollBack reads those back, so it relies on an earlier Commit of the same instance. The
 * target parent, index, name and added data are read during Commit, so they are set beforehand,
 * and for adds BeforeRollBack lets registered handlers veto the undo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel.Edit;
using BGc;
using CL3;
using CRD;
using WeakEvents;
using FHt;
using fIG;
using FRF;
using MzC;
using Q1J;
using s9X;
using SzW;
using y90;

namespace h1u
{
    public class C16 : EditBase
    {
        /// <summary>
        /// Filled by AddNodeCommit from what HgJK returns, and handed back to HgJK when the edit is
        /// committed again after an undo.
        /// </summary>
        private IEnumerable<g9f> addedNodes;//Nodes created by AddNode
        private g9f targetParent;//The parent node for moving node

        /// <summary>
        /// Move and delete store their parent list under the same key, and both undo paths read it
        /// back as a List&lt;g9f&gt;.
        /// </summary>
        private readonly Hashtable editState = new Hashtable();//For Delete/Rename/Move
        private readonly OIq document;//Doc
        private readonly TreeEditType editType;
        private string newName;
        private readonly List<g9f> editNodes;
        /// <summary>
        /// Filled by AddNodeUndo and put back into the node's document by the next AddNodeCommit.
        /// </summary>
        private List<xzO> removedPackages;
        private List<xzO> nestedPackages;
        private List<xzO> deletedPackages;//For Delete Node
        private int targetIndex;
        private bool flag;
        private readonly WeakEvent<L1o> nodesRemovingHandlers = new WeakEvent<L1o>();


        private IEnumerable<object> addedData;
        public C16(TreeEditType a, OIq b, IEnumerable<g9f> c) : base(true)
        {
            document = b;
            editType = a;
            // The nodes are copied into a new list, and EditNode is its first entry, so an empty
            // sequence makes EditNode throw.
            editNodes = new List<g9f>(c);
        }

        public override IEnumerable<rz2> EditedOuterObjects
        {
            get
            {
                yield return document.TngZ();
            }
        }

        public Hashtable eqOH()
        {
            return editState;
        }

        public OIq yqOD()
        {
            return document;
        }

        public IEnumerable<object> LqOv()
        {
            return addedData;
        }

        public void vqOX(IEnumerable<object> a)
        {
            addedData = jHD.c2ed(a);
        }

        public TreeEditType Type => editType;

        public string FqON()
        {
            return newName;
        }

        public void mqO0(string a)
        {
            newName = a;
        }

        /// <summary>
        /// Holds a value only after RenameNodeCommit has stored it; before that the table lookup
        /// gives null.
        /// </summary>
        public string OldName => (string)eqOH()[fraD.xraI.qESJ(359580)];

        public g9f EditNode => GetEditNodes()[0];

        private List<g9f> GetEditNodes()
        {
            return editNodes;
        }

        public g9f Aq2j()
        {
            return targetParent;
        }

        /// <summary>
        /// Only a move edit accepts a target parent; every other type throws
        /// InvalidOperationException.
        /// </summary>
        public void Nq27(g9f a)
        {
            switch (Type)
            {
                case TreeEditType.MoveNode:
                    targetParent = a;
                    break;
                default:
                    throw new InvalidOperationException(fraD.xraI.qESJ(359598));
            }
        }

        public IEnumerable<g9f> Dq2O()
        {
            return addedNodes;
        }

        /// <summary>
        /// AddNodeCommit stores its result through this method, which is why the type check passes
        /// on that path.
        /// </summary>
        public void mq22(IEnumerable<g9f> a)
        {
            if (Type != TreeEditType.AddNode)
            {
                throw new InvalidOperationException(fraD.xraI.qESJ(359660));
            }

            addedNodes = jHD.c2ed(a);
        }

        public int rq2q()
        {
            return targetIndex;
        }

        public void Sq2Y(int a)
        {
            targetIndex = a;
        }

        public bool oq2c()
        {
            return flag;
        }

        public void Eq2I(bool a)
        {
            flag = a;
        }

        public override void Commit()
        {
            switch (Type)
            {
                case TreeEditType.AddNode:
                    AddNodeCommit();
                    break;
                case TreeEditType.DeleteNode:
                    DeleteNodeCommit();
                    break;
                case TreeEditType.MoveNode:
                    MoveNodeCommit();
                    break;
                case TreeEditType.RenameNode:
                    RenameNodeCommit();
                    break;
            }

            base.Commit();
        }

        /// <summary>
        /// Rename
        /// </summary>
        private void RenameNodeCommit()
        {
            eqOH()[fraD.xraI.qESJ(359580)] = yqOD().CFZV(EditNode);
            yqOD().dFZx(EditNode, FqON());
        }

        private void RenameUndo()
        {
            yqOD().dFZx(EditNode, OldName);
        }


        private void MoveNodeCommit()
        {
            var b = new List<g9f>();
            var a = new ArrayList();
            foreach (var d in GetEditNodes())
            {
                b.Add(d.ParentNode);
                a.Add(d.IndexInParent);
            }

            // Parents and indexes are saved before any call to fgJW, which would otherwise change
            // ParentNode and IndexInParent.
            eqOH()[fraD.xraI.qESJ(359710)] = b;
            eqOH()[fraD.xraI.qESJ(359734)] = a;
            var f = rq2q();
            // The insert index grows by one after each node unless that node came from the target
            // parent at an index below it. Two nodes from another parent with target index 2 go to
            // 2 and then 3. A node from the target parent at index 1 leaves the index at 2 for the
            // next node.
            for (var i = 0; i < GetEditNodes().Count; i++)
            {
                yqOD().fgJW(GetEditNodes()[i], Aq2j(), f);
                if (b[i] != Aq2j() || (int)a[i] >= f)
                {
                    f++;
                }
            }
        }

        private void MoveNodeUndo()
        {
            var a = (List<g9f>)eqOH()[fraD.xraI.qESJ(359710)];
            var b = (ArrayList)eqOH()[fraD.xraI.qESJ(359734)];
            for (var i = 0; i < GetEditNodes().Count; i++)
            {
                var c = (int)b[i];
                // Worked case: with three moved nodes, target index 2 and a first node that sat at
                // 5 in the same parent, it is put back at 5 + (3 - 0) = 8.
                if (a[i] == Aq2j() && (int)b[i] > rq2q())
                {
                    c += b.Count - i;
                }

                yqOD().fgJW(GetEditNodes()[i], a[i], c);
            }
        }

        private void AddNodeCommit()
        {
            var a = new IGt<string>();
            // Names of the existing children are gathered unless ygum() is true, and HgJK receives
            // them together with the new name.
            if (!EditNode.ygum())
            {
                foreach (var item in EditNode.Children)
                {
                    a.Add(yqOD().gFZ5(item));
                }
            }

            // On a recommit, packages saved by AddNodeUndo are added back before the nodes are
            // re-created.
            removedPackages?.ForEach(EditNode.pFVH().GnOT);
            mq22(yqOD().HgJK(Dq2O(), EditNode, rq2q(), LqOv(), a, FqON()));
        }

        private void AddNodeUndo()
        {
            var a = yqOD().fgJx(Dq2O());
            removedPackages = new List<xzO>();
            // Only Guid results of fgJx are treated as package ids; each package is kept before
            // bnOf removes it.
            foreach (var item in jHD.S2Eh<Guid>(a))
            {
                var c = EditNode.pFVH().UnOh(item);
                removedPackages.Add(c);
                EditNode.pFVH().bnOf(item);
            }

            yqOD().dgJP(Dq2O());
        }

        private void CollectNestedPackages()
        {
            var a = new List<xzO>();
            foreach (var item in jHD.c2ed(EditNode.RguZ()))
            {
                var d = yqOD().agJs(item);
                // Packages are taken from the nested nodes only for a delete, so deletedPackages
                // has been set by DeleteNodeCommit before this runs.
                if (Type == TreeEditType.DeleteNode && d is Guid)
                {
                    var pkgId = (Guid)d;
                    var c = item.pFVH().UnOh(pkgId);
                    a.Add((xzO)c.Copy(item.pFVH()));
                    jHD.b2eo<xzO>(deletedPackages, pkg => pkg.PackageId == pkgId);
                    item.pFVH().bnOf(pkgId);
                }
            }

            nestedPackages = a;
        }

        private void DeleteNodeCommit()
        {
            List<g9f> a;
            var b = new List<xzO>();
            // Ids come from agJs over every node in RguZ(), keeping only the Guid values.
            var ids = jHD.c2ed(jHD.S2Eh<Guid>(jHD.Select<g9f, object>(EditNode.RguZ(), yqOD().agJs)));
            foreach (var d in ids)
            {
                // Guids from inrL become packages through GetPackage; missing ones and those whose
                // fnrt() differs from the fixed string are dropped.
                var e = jHD.G2Em<xzO>(
                    jHD.Select<Guid, xzO>(EditNode.pFVH().UnOh(d).inrL(true, false), GetPackage),
                    info => info != null && info.fnrt() == fraD.xraI.qESJ(2338));
                foreach (var f in e)
                {
                    // Copies are kept so DeleteNodeUndo can recreate any of them that are gone by
                    // then.
                    b.Add((xzO)f.Copy(EditNode.pFVH()));
                }
            }

            deletedPackages = b;
            // Must follow the assignment above, since the nested scan passes deletedPackages to
            // b2eo.
            CollectNestedPackages();
            var g = new List<g9f>();
            g.Add(EditNode.ParentNode);
            a = g;
            // The parent goes in as a one-element list under the key MoveNodeCommit also uses.
            eqOH()[fraD.xraI.qESJ(359710)] = a;
            eqOH()[fraD.xraI.qESJ(359768)] = EditNode.IndexInParent;
            // Removal comes last so ParentNode and IndexInParent are read while the node is still
            // in place.
            yqOD().SgJZ(EditNode);
        }

        private void RestoreNestedPackages()
        {
            foreach (var b in jHD.O2EL(nestedPackages))
            {
                EditNode.pFVH().GnOT((xzO)b.Copy(EditNode.pFVH()));
            }
        }

        private void DeleteNodeUndo()
        {
            // The cast throws InvalidCastException if the node's document is not a DesignDocument.
            var doc = (DesignDocument)EditNode.pFVH();
            // Only packages that UnOh no longer finds are recreated, so those still present are
            // not added twice.
            var missing = jHD.c2ed(jHD.G2Em<xzO>(deletedPackages, info => doc.UnOh(info.PackageId) == null));
            if (jHD.F2en(missing))
            {
                // YgJL and TgJh bracket the loop; each recreated package gets a new tree node from
                // pguy, linked to its id by LFif.
                doc.Region.YgJL();
                foreach (xzO rd_pkg in missing)
                {
                    doc.GnOT((xzO)rd_pkg.Copy(rd_pkg.TngZ()));
                    g9f n = doc.Region.Tree.pguy();
                    doc.Region.LFif(n, rd_pkg.PackageId);
                }
                doc.Region.TgJh();
            }

            // Nested packages are restored before the node is reinserted at its saved parent and
            // index.
            RestoreNestedPackages();

            g9f parent = ((List<g9f>)eqOH()[fraD.xraI.qESJ(359710)])[0];
            int index = (int)eqOH()[fraD.xraI.qESJ(359768)];

            yqOD().FgJT(EditNode, parent, index);
        }

        public void Jq2e(EventHandler<L1o> a)
        {
            // Handlers are kept in a WeakEvent, so registering one here does not require a
            // matching removal.
            nodesRemovingHandlers.Add(a, true);
        }

        public void eq21(EventHandler<L1o> a)
        {
            nodesRemovingHandlers.Remove(a);
        }

        public override bool BeforeRollBack()
        {
            if (Type == TreeEditType.AddNode)
            {
                // Handlers receive the added nodes; if any sets Cancel, false is returned and the
                // base check is skipped.
                var a = new L1o(Dq2O());

                nodesRemovingHandlers.Raise(this, a);
                if (a.Cancel)
                {
                    return false;
                }
            }

            return base.BeforeRollBack();
        }

        public override void RollBack()
        {
            switch (Type)
            {
                case TreeEditType.AddNode:
                    AddNodeUndo();
                    break;
                case TreeEditType.DeleteNode:
                    DeleteNodeUndo();
                    break;
                case TreeEditType.MoveNode:
                    MoveNodeUndo();
                    break;
                case TreeEditType.RenameNode:
                    RenameUndo();
                    break;
            }

            base.RollBack();
        }

        public override IEnumerable<sR1> GetObjectsToSelect(bool a = false)
        {
            // When SFsj() is true nothing is offered for selection.
            if (SFsj())
            {
                yield break;
            }

            // An object is yielded only when the document is an h9Q whose Ig1J() result is an sR1.
            var page = yqOD() as h9Q;
            if (page != null && page.Ig1J() is sR1 item)
            {
                yield return item;
            }
        }

        private xzO GetPackage(Guid a)
        {
            return EditNode.pFVH().UnOh(a);
        }

    }
}
