using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using cOam;
using iygO;

namespace Quaratia.DocumentModel.Interaction;

public class IxModifyDataSetEditItemsAction : DataSetActionWithRowSelection<ModifyEditItemsInfo>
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
            // Add chooses the "add row" label; otherwise "edit row" is used. The id constructor
            // never sets Add, so it stays false.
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
            // Exactly one section, named after the display name.
            yield return DisplayName;
        }
    }

    protected override string ULPJ(KeyValuePair<AygU, ModifyEditItemsInfo> entry)
    {
        return FormatEntry(entry.Key.pygT(), entry.Value);
    }

    public override string TypeName => "管理行";

    protected override ModifyEditItemsInfo YLPp(AygU item)
    {
        // Each item gets a fresh info object; its constructor defaults SelectionType to This.
        return new ModifyEditItemsInfo(Vmsi());
    }

    public override string QLP2(AygU item, string text)
    {
        // The add or set suffix is appended only when mLPX accepts the item; otherwise the text is
        // returned as is.
        return text + (mLPX(item) ? (Add ? AIVB.sIVi.UIVh("添加") : AIVB.sIVi.UIVh(("设置"))) : "");
    }

    private string FormatEntry(string name, ActionInfo info)
    {
        return FormatTarget(name, info.GetText(null));
    }

    private static string FormatTarget(object name, object info)
    {
        // Arguments are passed as info, then name, so the format's {0} receives info and {1}
        // receives name.
        return AIVB.sIVi.CIVm(("在 “{0}” 首先{1}"), info, name);
    }

    protected override string DLPz(tV0a.TV0l version)
    {
        // Versions at or above aIsF get the quoted, question-marked label.
        if (version >= xIFu.xIFS.aIsF)
        {
            return ("“行项目写权限？”");
        }
        return ("行项目写权限");
    }

    protected override string pL5x(tV0a.TV0l version)
    {
        if (version >= xIFu.xIFS.aIsF)
        {
            return "行写后构建？";
        }
        return ("行写后构建");
    }
}
