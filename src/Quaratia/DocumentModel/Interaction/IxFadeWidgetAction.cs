using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Quaratia.Serialization;
using Quaratia.UIFramework;
using System;
using Quaratia.Localization;
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Interaction;

/// <summary>
/// Action that shows, hides or toggles widgets; keeps one FadeWidgetInfo per element path with
/// show/hide durations, easings, lightbox colour, bring-to-front and compress settings.
/// </summary>
public class IxFadeWidgetAction : IxPathInfoMapAction<FadeWidgetInfo>
{
	private FadeActionType _defaultFadeAction;
	private static readonly string DefaultText;
	private static readonly string HideOption;
	private static readonly string ShowOption;
	private static readonly string ToggleOption;

	public FadeActionType DefaultFadeAction
	{
		get
		{
			return _defaultFadeAction;
		}
		set
		{
			_defaultFadeAction = value;
		}
	}

	protected override IEnumerable<string> Filter
	{
		get
		{
			return IxAction.Filters;
		}
	}

	public IxFadeWidgetAction(XidedObject owner, FadeActionType fAction, Dictionary<string, double> elementMoveDurations)
		: base(owner, elementMoveDurations)
	{
		_defaultFadeAction = FadeActionType.Show;
		DefaultFadeAction = fAction;
	}

	public IxFadeWidgetAction(XidedObject owner, Guid id)
		: base(owner, id)
	{
		_defaultFadeAction = FadeActionType.Show;
	}

	public override string DefaultInfoText
	{
		get
		{
			return DefaultText;
		}
	}

	protected override IEnumerable<string> SectionNames
	{
		get
		{
			return new string[3]
			{
				ShowOption,
				HideOption,
				ToggleOption
			};
		}
	}

	/// <summary>
	/// A section is in use when it matches this info's action; an unknown action matches no
	/// section.
	/// </summary>
	protected override bool IsSectionNameInUse(string sectionName, FadeWidgetInfo info)
	{
		switch (info.FadeActionType)
		{
		case FadeActionType.Hide:
			return sectionName == HideOption;
		case FadeActionType.Show:
			return sectionName == ShowOption;
		case FadeActionType.Toggle:
			return sectionName == ToggleOption;
		default:
			return false;
		}
	}

	protected override string InfoToString(KeyValuePair<ElementPath, FadeWidgetInfo> kvp)
	{
		// Passes false so an info without a fade action still gives readable text instead of
		// throwing.
		return kvp.Key.ToStringForActionInfo() + kvp.Value.ToReadableString(throwOnMissingFadeAction: false);
	}

	public override string TypeName
	{
		get
		{
			return StringTable.Get(4638);
		}
	}

	protected override FadeWidgetInfo GetDefaultInfo(ElementPath id)
	{
		// Show duration and compress duration are shared defaults kept under separate names, each
		// starting at 500 ms when first created.
		return new FadeWidgetInfo(GetOwner(), DefaultFadeAction, GetOrCreateAnimationDuration(TypeName, 500.0), GetOrCreateAnimationDuration(StringTable.Get(4552), 500.0));
	}

	public static string GetShowAnimationType(ShowType showType, FadeActionType action = FadeActionType.Show)
	{
		string direction;
		switch (showType)
		{
		case ShowType.None:
			return Localizer.Translate(StringTable.Get(31276));
		case ShowType.Lightbox:
			return Localizer.Translate(StringTable.Get(350516));
		case ShowType.Flyout:
			return Localizer.Translate(StringTable.Get(350554));
		case ShowType.CompressVertical:
		case ShowType.CompressRight:
			direction = showType.Vertical() ? StringTable.Get(350616) : StringTable.Get(350588);
			break;
		default:
			// Show types without a text return an empty string rather than failing.
			return "";
		}
		if (action == FadeActionType.Show)
		{
			return Localizer.Translate(StringTable.Get(350630) + direction);
		}
		// Show gets one prefix; the enum's zero value gets a second; any other action, such as
		// toggle, falls to the third.
		if (action == default(FadeActionType))
		{
			return Localizer.Translate(StringTable.Get(350660) + direction);
		}
		return Localizer.Translate(StringTable.Get(350690) + direction);
	}

	/// <summary>
	/// All getters and setters index ActionInfos directly and throw for a path that has no info.
	/// </summary>
	public double GetDuration(ElementPath checkSum)
	{
		return ActionInfos[checkSum].Duration;
	}

	public FadeEasingType GetFadeEasingType(ElementPath checkSum)
	{
		return ActionInfos[checkSum].Easing;
	}

	public AnimationEasing GetAnimationShow(ElementPath checkSum)
	{
		return ActionInfos[checkSum].AnimationShow;
	}

	public double GetDurationHide(ElementPath id)
	{
		return ActionInfos[id].DurationHide;
	}

	public FadeEasingType GetEasingHide(ElementPath id)
	{
		return ActionInfos[id].EasingHide;
	}

	public AnimationEasing GetAnimationHide(ElementPath id)
	{
		return ActionInfos[id].AnimationHide;
	}

	public bool IsBringToFront(ElementPath id)
	{
		return ActionInfos[id].BringToFront;
	}

	public FadeActionType GetFadeActionType(ElementPath id)
	{
		return ActionInfos[id].FadeActionType;
	}

	public ShowType GetShowType(ElementPath id)
	{
		return ActionInfos[id].ShowType;
	}

	public ArgbColor GetLightboxColor(ElementPath id)
	{
		return ActionInfos[id].LightboxColor;
	}

	public AnimationEasing GetCompressEasing(ElementPath id)
	{
		return ActionInfos[id].CompressEasing;
	}

	public double GetCompressDuration(ElementPath id)
	{
		return ActionInfos[id].CompressDuration;
	}

	public CompressDistance GetCompressDistanceType(ElementPath id)
	{
		return ActionInfos[id].CompressDistanceType;
	}

	public ResolutionScope GetCompressCustomScope(ElementPath id)
	{
		return ActionInfos[id].CustomCompressValue.Scope;
	}

	public string GetCompressCustomText(ElementPath id)
	{
		return ActionInfos[id].CustomCompressText;
	}

	public void SetDuration(ElementPath checkSum, double value)
	{
		// The shared duration is updated first so new infos created later start from the value
		// last chosen.
		SetOrCreateAnimationDuration(TypeName, value);
		ActionInfos[checkSum].Duration = value;
	}

	public void SetFadeEasingType(ElementPath id, FadeEasingType value)
	{
		ActionInfos[id].Easing = value;
	}

	public void SetAnimationShow(ElementPath id, AnimationEasing value)
	{
		ActionInfos[id].AnimationShow = value;
	}

	public void SetDurationHide(ElementPath id, double value)
	{
		ActionInfos[id].DurationHide = value;
	}

	public void SetEasingHide(ElementPath id, FadeEasingType value)
	{
		ActionInfos[id].EasingHide = value;
	}

	public void SetAnimationHide(ElementPath id, AnimationEasing value)
	{
		ActionInfos[id].AnimationHide = value;
	}

	public void SetBringToFront(ElementPath id, bool value)
	{
		ActionInfos[id].BringToFront = value;
	}

	public void SetFadeActionType(ElementPath id, FadeActionType type)
	{
		if (GetFadeActionType(id) != type)
		{
			ActionInfos[id].FadeActionType = type;
			// The chosen action becomes the default for widgets added afterwards; nothing is
			// changed when the type is the same.
			DefaultFadeAction = type;
		}
	}

	public void SetShowType(ElementPath id, ShowType value)
	{
		if (ActionInfos[id].ShowType != value)
		{
			ActionInfos[id].ShowType = value;
			// Changing the show type resets the compress duration to the shared compress default,
			// so a value set for the previous type is not carried over.
			ActionInfos[id].ResetCompressDuration(GetOrCreateAnimationDuration(StringTable.Get(4552), 500.0));
		}
	}

	public void SetLightboxColor(ElementPath id, ArgbColor color)
	{
		ActionInfos[id].LightboxColor = color;
	}

	public void SetCompressEasing(ElementPath id, AnimationEasing value)
	{
		ActionInfos[id].CompressEasing = value;
	}

	public void SetCompressDuration(ElementPath id, double value)
	{
		SetOrCreateAnimationDuration(StringTable.Get(4552), value);
		ActionInfos[id].CompressDuration = value;
	}

	public void SetCompressDistanceType(ElementPath id, CompressDistance type)
	{
		ActionInfos[id].CompressDistanceType = type;
	}

	public void SetCompressCustomValue(ElementPath id, string text, ResolutionScope scope)
	{
		ActionInfos[id].CustomCompressValue = new StringLiteral(GetOwner(), text, scope, DataSet, GetSourceConstraint(id));
		// A new custom compress value can change what is shown, so visibility is refreshed after
		// it is stored.
		UpdateVisibility();
	}

	public bool CompressIsVertical(ElementPath id)
	{
		// Vertical when the show easing is the mirror of the hide easing, e.g. show SlideUp with
		// hide SlideDown.
		return GetFadeEasingType(id) == ToCompressEasingType(GetEasingHide(id));
	}

	/// <summary>
	/// Integer form of ToCompressEasingType for callers holding raw enum values.
	/// </summary>
	public static int ToCompressEasing(int value)
	{
		return (int)ToCompressEasingType((FadeEasingType)value);
	}

	/// <summary>
	/// Swaps each direction for its opposite; None and Fade map to themselves and any other value
	/// gives Invalid.
	/// </summary>
	public static FadeEasingType ToCompressEasingType(FadeEasingType value)
	{
		switch (value)
		{
		case FadeEasingType.None:
			return FadeEasingType.None;
		case FadeEasingType.Fade:
			return FadeEasingType.Fade;
		case FadeEasingType.SlideRight:
			return FadeEasingType.SlideLeft;
		case FadeEasingType.SlideLeft:
			return FadeEasingType.SlideRight;
		case FadeEasingType.SlideUp:
			return FadeEasingType.SlideDown;
		case FadeEasingType.SlideDown:
			return FadeEasingType.SlideUp;
		case FadeEasingType.FlipRight:
			return FadeEasingType.FlipLeft;
		case FadeEasingType.FlipLeft:
			return FadeEasingType.FlipRight;
		case FadeEasingType.FlipUp:
			return FadeEasingType.FlipDown;
		case FadeEasingType.FlipDown:
			return FadeEasingType.FlipUp;
		}
		return FadeEasingType.Invalid;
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

	public override Quaratia.Platform.Containers SpecialSelectable
	{
		get
		{
			return Quaratia.Platform.Containers.NotMaster;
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
