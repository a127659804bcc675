using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Quaratia.Serialization;
using Quaratia.UIFramework;
using System;
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Interaction;

// The members of IxFadeWidgetAction that wait on lost pieces: IxAction.Filters, the path and info
// texts (ToStringForActionInfo, FadeWidgetInfo.ToReadableString), and the FileVersion /
// DocumentVersions / ConfigList load of older files (build C reads fade actions in its own reader).
public partial class IxFadeWidgetAction
{
	protected override IEnumerable<string> Filter
	{
		get
		{
			return IxAction.Filters;
		}
	}


	protected override string InfoToString(KeyValuePair<ElementPath, FadeWidgetInfo> kvp)
	{
		// Passes false so an info without a fade action still gives readable text instead of
		// throwing.
		return kvp.Key.ToStringForActionInfo() + kvp.Value.ToReadableString(throwOnMissingFadeAction: false);
	}


	/// <summary>
	/// Files from FadeWidgetHeaders on use the newer header; older files keep the old one so they
	/// still load.
	/// </summary>
	protected override string GetHeader(FileVersion version)
	{
		if (version >= DocumentVersions.FadeWidgetHeaders)
		{
			return StringTable.Get(341834);
		}
		return StringTable.Get(341806);
	}

	protected override string GetInfoHeader(FileVersion version)
	{
		if (version >= DocumentVersions.FadeWidgetHeaders)
		{
			return StringTable.Get(350758);
		}
		return StringTable.Get(350734);
	}

	protected override FileVersion LoadVersion
	{
		get
		{
			return DocumentVersions.FadeWidgetAction;
		}
	}


	protected override void ParseExtraConfig()
	{
		if (GetConfig().GetAttribute(StringTable.Get(350780)) != null)
		{
			ConfigList list = (ConfigList)GetConfig().GetAttribute(StringTable.Get(350780));
			// The old attribute is a flat list of four entries per widget: path, fade action,
			// easing, duration. Three widgets give twelve entries; a count that is not a multiple
			// of four makes the last group read past the end.
			for (int num = 0; num < list.Count; num += 4)
			{
				ElementPath path = list[num].ParseAs<ElementPath>();
				EnsureInfo(path);
				FadeWidgetInfo fadeWidgetInfo = ActionInfos[path];
				// Action and easing are stored as integers and cast straight back to the enum, so
				// enum values must not be renumbered or old files load different settings.
				fadeWidgetInfo.FadeActionType = (FadeActionType)(int)list[num + 1];
				fadeWidgetInfo.Easing = (FadeEasingType)(int)list[num + 2];
				fadeWidgetInfo.Duration = ConfigConvert.ToDouble(list[num + 3]);
			}
		}
		// The newer attribute lists only paths; EnsureInfo gives each one a default entry, so a
		// path is never added twice if both attributes name it.
		if (GetConfig().GetAttribute(StringTable.Get(341682)) != null)
		{
			foreach (ConfigReference item in (ConfigList)GetConfig().GetAttribute(StringTable.Get(341682)))
			{
				EnsureInfo(item.ParseAs<ElementPath>());
			}
		}
	}
}
