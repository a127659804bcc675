/*
 * Drives an import grid whose tree shows either a page sitemap or a package tree of masters,
 * chosen by the overridable HLK7. Assigning a context through JgQ0 reloads the tree from it. ELKk
 * saves the tree's expanded node ids back to the context, so JgQ0 must run first.
 */
using System.Runtime.CompilerServices;

namespace xgQn;

public class LgQv : WUWq.GridDefinition, Igmq.WgmM
{
    private readonly Yrum.trud tree;

    private TgmW.ygm0 context;

    [SpecialName]
    public TgmW.ygm0 wLKK()
    {
        return context;
    }

    [SpecialName]
    public void JgQ0(TgmW.ygm0 a)
    {
        // The context is stored before LoadTree runs because LoadTree reads it back through wLKK.
        context = a;
        LoadTree();
    }

    public string Title
    {
        get
        {
            string format = lLQ0.ELQe.ULf1(95370);
            string kind;
            // Any type other than Masters, including the default Pages, takes this branch.
            if (HLK7() != Quaratia.Client.Import.ImportType.Masters)
            {
                kind = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36764));
            }
            else
            {
                kind = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32758));
            }
            return AIVB.sIVi.CIVm(format, new object[1] { kind });
        }
    }

    [SpecialName]
    protected virtual Quaratia.Client.Import.ImportType HLK7()
    {
        // Pages is the default, so the Masters branches run only where a derived class overrides
        // this.
        return Quaratia.Client.Import.ImportType.Pages;
    }

    public string Description
    {
        get
        {
            if (HLK7() == Quaratia.Client.Import.ImportType.Masters)
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(95496));
            }
            return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(95394));
        }
    }

    public void ELKk()
    {
        if (HLK7() == Quaratia.Client.Import.ImportType.Masters)
        {
            wLKK().agoA(tree.ExpandedNodeIds);
        }
        else
        {
            wLKK().QgoL(tree.ExpandedNodeIds);
        }
    }

    private void LoadTree()
    {
        tree.vrKX(wLKK().mghC().gyor());
        // Document and the expanded ids come from the same source and context members that ELKk
        // later writes to for this import type.
        if (HLK7() != Quaratia.Client.Import.ImportType.Masters)
        {
            tree.Document = wLKK().mghC().gyor().Sitemap;
            tree.ExpandedNodeIds = wLKK().tgoO();
        }
        else
        {
            tree.Document = wLKK().mghC().gyor().GetPackageTree();
            tree.ExpandedNodeIds = wLKK().agoq();
        }
    }

    protected virtual void iLKD()
    {
        wLKK().wgox(Quaratia.Client.Import.ImportSteps.SelectMasters);
    }
}
