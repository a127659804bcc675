/*
 * Represents a data-set row action that either adds or edits rows, chosen by the Add flag given at
 * construction. That flag selects the localized display name, which also serves as the info text
 * and the only section name, and it selects the suffix appended to an item's display text. Each
 * item path gets its own new ModifyEditItemsInfo.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction;

public partial class IxModifyDataSetEditItemsAction : DataSetActionWithRowSelection<ModifyEditItemsInfo>
{
    private bool add;

    public bool Add
    {
        get { return add; }
        private set
        {
            add = value;
        }
    }

    public IxModifyDataSetEditItemsAction(gzw.qzn page, bool add)
        : base(page)
    {
        Add = add;
    }

    /// <summary>
    /// Add is not set by this constructor.
    /// </summary>
    public IxModifyDataSetEditItemsAction(gzw.qzn page, Guid id)
        : base(page, id)
    {
    }

    public override string DisplayName
    {
        get
        {
            string name;
            if (Add)
            {
                name = "添加行";
            }
            else
            {
                name = "编辑行";
            }
            return IxConstants.Localize(name);
        }
    }

    public override string DefaultInfoText
    {
        get
        {
            return DisplayName;
        }
    }

    protected override IEnumerable<string> SectionNames
    {
        get
        {
            // Exactly one section, named the same as DisplayName.
            yield return DisplayName;
        }
    }

    public override string TypeName => "管理行";

    protected override ModifyEditItemsInfo CreateInfoForPath(CF6.oFZ item)
    {
        // The item is ignored; every path gets a new info built from Vmsi().
        return new ModifyEditItemsInfo(Vmsi());
    }

    public override string ModifyDisplayText(CF6.oFZ item, string text)
    {
        // The add or set suffix is appended only when the action holds the item; otherwise the
        // text is returned as is.
        return text + (ContainsPath(item) ? (Add ? Localizer.Translate("添加") : Localizer.Translate(("设置"))) : "");
    }
}
