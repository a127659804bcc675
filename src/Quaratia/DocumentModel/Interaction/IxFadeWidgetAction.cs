/*
 * Holds a fade widget action's settings per path in PathsInfoMap, one FadeWidgetInfo per path,
 * sorted into Show, Hide and Toggle sections by each info's fade action. CreateInfoForPath seeds a
 * new info from DefaultFadeAction and two durations read from the base class by key. SetDuration
 * and SetCompressDuration write their value to those same keys as well as to the path's info.
 * SetFadeAction also updates DefaultFadeAction, so the last action chosen carries over to paths
 * created later. The static helpers build localized show-type labels and mirror easing directions.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using System;
using Quaratia.Localization;
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Interaction;

public partial class IxFadeWidgetAction : IxPathInfoMapAction<FadeWidgetInfo>
{
	/// <summary>
	/// Both constructors start this at Show, and SetFadeAction overwrites it whenever a path's
	/// action changes.
	/// </summary>
	private FadeActionType _defaultFadeAction;
	private static readonly string DefaultText;
	/// <summary>
	/// These strings serve both as the section names and as the values IsValidToAdd compares
	/// against.
	/// </summary>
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

	public IxFadeWidgetAction(gzw.qzn owner, FadeActionType fAction, Dictionary<string, double> elementMoveDurations)
		: base(owner, elementMoveDurations)
	{
		// The value from fAction is then stored through the property.
		_defaultFadeAction = FadeActionType.Show;
		DefaultFadeAction = fAction;
	}

	/// <summary>
	/// Loading by id keeps Show as the default until SetFadeAction changes it.
	/// </summary>
	public IxFadeWidgetAction(gzw.qzn owner, Guid id)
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
			// A new array is built on each read, in the order Show, Hide, Toggle.
			return new string[3]
			{
				ShowOption,
				HideOption,
				ToggleOption
			};
		}
	}

	protected override bool IsValidToAdd(string sectionName, FadeWidgetInfo info)
	{
		// An info fits only the one section that matches its action, so FadeActionType.Toggle with
		// sectionName equal to ShowOption returns false; any other enum value fits no section.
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

	public override string TypeName
	{
		get
		{
			return StringTable.Get(4638);
		}
	}

	protected override FadeWidgetInfo CreateInfoForPath(CF6.oFZ id)
	{
		// Because DefaultFadeAction is read here, a path added after SetFadeAction(x, Hide) starts
		// as Hide. The two durations come from the keys that SetDuration and SetCompressDuration
		// write.
		return new FadeWidgetInfo(Vmsi(), DefaultFadeAction, GetDuration(TypeName, 500.0), GetDuration(StringTable.Get(4552), 500.0));
	}

	/// <summary>
	/// None, Lightbox and Flyout return fixed labels and ignore action. Both compress types join a
	/// prefix chosen by action to a direction, and the combined string is translated as one piece.
	/// Any other show type yields an empty string.
	/// </summary>
	public static string GetShowTypeText(ShowType showType, FadeActionType action = FadeActionType.Show)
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
			// The direction comes from showType.Vertical(), not from which case label matched.
			direction = showType.Vertical() ? StringTable.Get(350616) : StringTable.Get(350588);
			break;
		default:
			return "";
		}
		if (action == FadeActionType.Show)
		{
			return Localizer.Translate(StringTable.Get(350630) + direction);
		}
		// Show gets one prefix, the enum's zero value another, and every other action a third.
		if (action == default(FadeActionType))
		{
			return Localizer.Translate(StringTable.Get(350660) + direction);
		}
		return Localizer.Translate(StringTable.Get(350690) + direction);
	}

	/// <summary>
	/// All getters and setters index PathsInfoMap directly and throw for a path that has no info.
	/// </summary>
	public double GetDuration(CF6.oFZ checkSum)
	{
		return PathsInfoMap[checkSum].Duration;
	}

	public FadeEasingType GetEasing(CF6.oFZ checkSum)
	{
		return PathsInfoMap[checkSum].Easing;
	}

	public AnimationEasing GetAnimationShow(CF6.oFZ checkSum)
	{
		return PathsInfoMap[checkSum].AnimationShow;
	}

	public double GetDurationHide(CF6.oFZ id)
	{
		return PathsInfoMap[id].DurationHide;
	}

	public FadeEasingType GetEasingHide(CF6.oFZ id)
	{
		return PathsInfoMap[id].EasingHide;
	}

	public AnimationEasing GetAnimationHide(CF6.oFZ id)
	{
		return PathsInfoMap[id].AnimationHide;
	}

	public bool GetBringToFront(CF6.oFZ id)
	{
		return PathsInfoMap[id].BringToFront;
	}

	public FadeActionType GetFadeAction(CF6.oFZ id)
	{
		return PathsInfoMap[id].FadeActionType;
	}

	public ShowType GetShowType(CF6.oFZ id)
	{
		return PathsInfoMap[id].ShowType;
	}

	public nxAg.NxAU GetLightbox(CF6.oFZ id)
	{
		return PathsInfoMap[id].LightboxColor;
	}

	public AnimationEasing GetCompressEasing(CF6.oFZ id)
	{
		return PathsInfoMap[id].CompressEasing;
	}

	public double GetCompressDuration(CF6.oFZ id)
	{
		return PathsInfoMap[id].CompressDuration;
	}

	public CompressDistance GetCompressDistanceType(CF6.oFZ id)
	{
		return PathsInfoMap[id].CompressDistanceType;
	}

	public lFX.aFp GetCustomCompressScope(CF6.oFZ id)
	{
		return PathsInfoMap[id].CustomCompressValue.Scope;
	}

	public string GetCustomCompressText(CF6.oFZ id)
	{
		return PathsInfoMap[id].CustomCompressText;
	}

	public void SetDuration(CF6.oFZ checkSum, double value)
	{
		// The value is also recorded under TypeName, the key CreateInfoForPath reads for a new
		// path's duration.
		SetDuration(TypeName, value);
		PathsInfoMap[checkSum].Duration = value;
	}

	public void SetEasing(CF6.oFZ id, FadeEasingType value)
	{
		PathsInfoMap[id].Easing = value;
	}

	public void SetAnimationShow(CF6.oFZ id, AnimationEasing value)
	{
		PathsInfoMap[id].AnimationShow = value;
	}

	public void SetDurationHide(CF6.oFZ id, double value)
	{
		PathsInfoMap[id].DurationHide = value;
	}

	public void SetEasingHide(CF6.oFZ id, FadeEasingType value)
	{
		PathsInfoMap[id].EasingHide = value;
	}

	public void SetAnimationHide(CF6.oFZ id, AnimationEasing value)
	{
		PathsInfoMap[id].AnimationHide = value;
	}

	public void SetBringToFront(CF6.oFZ id, bool value)
	{
		PathsInfoMap[id].BringToFront = value;
	}

	public void SetFadeAction(CF6.oFZ id, FadeActionType type)
	{
		// Assigning the current action again changes neither the info nor DefaultFadeAction.
		if (GetFadeAction(id) != type)
		{
			PathsInfoMap[id].FadeActionType = type;
			DefaultFadeAction = type;
		}
	}

	public void SetShowType(CF6.oFZ id, ShowType value)
	{
		// An unchanged show type returns early, so the lightbox colour and compress timing already
		// set are kept.
		if (PathsInfoMap[id].ShowType != value)
		{
			PathsInfoMap[id].ShowType = value;
			// Changing the show type resets the lightbox colour and the compress timing (to the shared
			// compress default), so values set for the previous type are not carried over.
			PathsInfoMap[id].AdjustLightboxColor(GetDuration(StringTable.Get(4552), 500.0));
		}
	}

	public void SetLightbox(CF6.oFZ id, nxAg.NxAU color)
	{
		PathsInfoMap[id].LightboxColor = color;
	}

	public void SetCompressEasing(CF6.oFZ id, AnimationEasing value)
	{
		PathsInfoMap[id].CompressEasing = value;
	}

	public void SetCompressDuration(CF6.oFZ id, double value)
	{
		// This writes the same key that CreateInfoForPath and SetShowType read for compress
		// timing.
		SetDuration(StringTable.Get(4552), value);
		PathsInfoMap[id].CompressDuration = value;
	}

	public void SetCompressDistanceType(CF6.oFZ id, CompressDistance type)
	{
		PathsInfoMap[id].CompressDistanceType = type;
	}

	/// <summary>
	/// The custom compress value is rebuilt from text and scope on every call, even when both are
	/// unchanged.
	/// </summary>
	public void SetCustomCompressValue(CF6.oFZ id, string text, lFX.aFp scope)
	{
		// The target's data set scopes the text's references to the target repeater.
		PathsInfoMap[id].CustomCompressValue = new StringLiteral(Vmsi(), text, scope, DataSet, GetTargetDataSet(id));
		// A new custom compress value is announced as a change of the action once it is stored.
		OnActionChanged();
	}

	public bool EasingReversed(CF6.oFZ id)
	{
		// Reversed when the show easing is the mirror of the hide easing, e.g. show SlideUp with
		// hide SlideDown.
		return GetEasing(id) == ToCompressEasingType(GetEasingHide(id));
	}

	/// <summary>
	/// Works on raw ints by casting to FadeEasingType and back, so an int that matches no listed
	/// member returns the int of Invalid.
	/// </summary>
	public static int GetEasingReverse(int value)
	{
		return (int)ToCompressEasingType((FadeEasingType)value);
	}

	/// <summary>
	/// Only directional easings are swapped; None and Fade map to themselves.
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
		// Any value not listed, including Invalid, maps here.
		return FadeEasingType.Invalid;
	}

	public override Quaratia.Platform.Containers SpecialSelectable
	{
		get
		{
			// The same value is returned for every instance.
			return Quaratia.Platform.Containers.NotMaster;
		}
	}

}
