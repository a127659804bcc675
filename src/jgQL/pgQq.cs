/*
 * Masters variant of the tree selection step: it reports Masters as its import type and moves to
 * ReviewPackagesToImport rather than SelectMasters.
 */
using System.Runtime.CompilerServices;

namespace jgQL;

public class pgQq : xgQn.LgQv
{
    public pgQq(TgmW.ygm0 a)
        : base(a)
    {
        dLvA.DLvO.MTTr();
    }

    [SpecialName]
    protected override Quaratia.Client.Import.ImportType HLK7()
    {
        return Quaratia.Client.Import.ImportType.Masters;
    }

    protected override void iLKD()
    {
        wLKK().wgox(Quaratia.Client.Import.ImportSteps.ReviewPackagesToImport);
    }
}
