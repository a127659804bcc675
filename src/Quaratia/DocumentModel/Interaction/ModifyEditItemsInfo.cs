using System;
namespace Quaratia.DocumentModel.Interaction;

public class ModifyEditItemsInfo : DataSetInfoWithRowSelection
{
    public ModifyEditItemsInfo(gzw.qzn page)
        : base(page)
    {
        // Both constructors default SelectionType to This.
        SelectionType = ItemSelectionType.This;
    }

    public ModifyEditItemsInfo(gzw.qzn page, Guid id)
        : base(page, id)
    {
        SelectionType = ItemSelectionType.This;
    }

    public override string TypeName => ("主数据集行写入");

    /// <summary>
    /// Versions below 7.0.2 (lN7.xTbo) use the legacy key; all others use the query key.
    /// </summary>
    private string RuleKey => LmsG() < iNq.lN7.xTbo ? ("LegacyRuleKey") : ("TryEvalQuery");
}
