using System.Collections.Generic;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction;

/// <summary>
/// The half that needs what the tree lacks: the base's out half (GetInfoText of an entry, the
/// path/info element names) and the version constant xIFS.aIsF (build C's lN7.xTbo, 7.0.2).
/// </summary>
public partial class IxModifyDataSetEditItemsAction
{
    protected override string GetInfoText(KeyValuePair<CF6.oFZ, ModifyEditItemsInfo> entry)
    {
        return FormatEntry(entry.Key.C0Jv(), entry.Value);
    }

    private string FormatEntry(string name, ActionInfo info)
    {
        return FormatTarget(name, info.GetText(null));
    }

    private static string FormatTarget(object name, object info)
    {
        // Arguments are passed as info, then name, so the format's {0} receives info and {1}
        // receives name.
        return Localizer.Format(("在 “{0}” 首先{1}"), info, name);
    }

    protected override string GetPathsElementName(fXY.SXF version)
    {
        // Versions at or above aIsF get the quoted, question-marked label.
        if (version >= iNq.lN7.xTbo)
        {
            return ("“行项目写权限？”");
        }
        return ("行项目写权限");
    }

    protected override string GetInfosElementName(fXY.SXF version)
    {
        if (version >= iNq.lN7.xTbo)
        {
            return "行写后构建？";
        }
        return ("行写后构建");
    }
}
