/*
 * Keeps size-animation settings (width, height, anchor, easing, duration) for each target path in
 * PathsInfoMap. CreateInfoForPath seeds a new entry from the resolved widget's current size. Each
 * getter reads the path's entry, and each setter replaces one field and then calls
 * OnActionChanged. Width and height are stored as StringLiterals bound to both this action's data
 * set and the target's data set. SetDuration also records the value under TypeName, so entries
 * created later start from it.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Interaction;

public partial class IxSetWidgetSizeAction : IxPathInfoMapAction<SetWidgetSizeInfo>
{
	/// <summary>
	/// Names returned through Filter; filled once by the static constructor.
	/// </summary>
	private static readonly string[] filters;

	private static readonly string defaultInfoText;

	protected override IEnumerable<string> Filter => filters;

	public IxSetWidgetSizeAction(gzw.qzn section, Dictionary<string, double> pathLength)
		: base(section, pathLength)
	{
	}

	public IxSetWidgetSizeAction(gzw.qzn section, Guid actionId)
		: base(section, actionId)
	{
	}

	public override string DefaultInfoText => defaultInfoText;

	protected override IEnumerable<string> SectionNames
	{
		get
		{
			yield return "Size Info";
		}
	}

	/// <summary>
	/// Appends this entry's own text to the base description, separated by one space.
	/// </summary>
	protected override string GetInfoText(KeyValuePair<CF6.oFZ, SetWidgetSizeInfo> pair)
	{
		return base.GetInfoText(pair) + " " + pair.Value.GetText();
	}

	public override string TypeName => "SetWidgetSize";

	protected override SetWidgetSizeInfo CreateInfoForPath(CF6.oFZ repeater)
	{
		// A target that resolves to no widget has nothing to measure, so size and duration start
		// at zero.
		YJv.oJ2 target = ResolveTarget(repeater);
		if (target == null)
		{
			return new SetWidgetSizeInfo(Vmsi(), 0.0, 0.0, 0.0);
		}
		// The target's current size is the starting size. The duration reuses the last one saved
		// for this action type, falling back to 500.
		return new SetWidgetSizeInfo(Vmsi(), target.Width, target.Height, GetDuration(TypeName, 500.0));
	}

	/// <summary>
	/// Like every accessor below, this indexes PathsInfoMap directly, so the path must already have
	/// an entry, normally made through CreateInfoForPath.
	/// </summary>
	public StringLiteral GetWidth(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].Width;
	}

	public string GetWidthValue(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].WidthText;
	}

	/// <summary>
	/// Reads the scope from the stored Width literal, the same scope SetWidth last passed in.
	/// </summary>
	public lFX.aFp GetWidthScope(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].Width.Scope;
	}

	public StringLiteral GetHeight(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].Height;
	}

	public string GetHeightValue(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].HeightText;
	}

	public lFX.aFp GetHeightScope(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].Height.Scope;
	}

	public string GetAnchor(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].Anchor;
	}

	public AnimationEasing GetEasing(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].Easing;
	}

	public double GetDuration(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].Duration;
	}

	/// <summary>
	/// Builds a new StringLiteral on each call, rather than editing the old one, so the text, scope
	/// and both data sets always change together.
	/// </summary>
	public void SetWidth(CF6.oFZ repeater, string valueText, lFX.aFp scope)
	{
		PathsInfoMap[repeater].Width = new StringLiteral(Vmsi(), valueText, scope, base.DataSet, GetTargetDataSet(repeater));
		OnActionChanged();
	}

	public void SetHeight(CF6.oFZ repeater, string valueText, lFX.aFp scope)
	{
		PathsInfoMap[repeater].Height = new StringLiteral(Vmsi(), valueText, scope, base.DataSet, GetTargetDataSet(repeater));
		OnActionChanged();
	}

	public void SetAnchor(CF6.oFZ repeater, string anchor)
	{
		PathsInfoMap[repeater].Anchor = anchor;
		OnActionChanged();
	}

	public void SetEasing(CF6.oFZ repeater, AnimationEasing easing)
	{
		PathsInfoMap[repeater].Easing = easing;
		OnActionChanged();
	}

	/// <summary>
	/// Saves the value under TypeName before storing it on the entry, so GetDuration(TypeName,
	/// 500.0) in CreateInfoForPath returns it for later targets. For example, after setting 1200, a
	/// newly added target starts at 1200 instead of 500.
	/// </summary>
	public void SetDuration(CF6.oFZ repeater, double value)
	{
		SetDuration(TypeName, value);
		PathsInfoMap[repeater].Duration = value;
		OnActionChanged();
	}

	/// <summary>
	/// Offers ThisItem only when ThisObject is set and its v0TC() returns non-null; otherwise no
	/// special widget is listed.
	/// </summary>
	public override SpecialWidgets SpecialWidgets
	{
		get
		{
			if (ThisObject == null || ThisObject.v0TC() == null)
			{
				return SpecialWidgets.None;
			}
			return SpecialWidgets.ThisItem;
		}
	}

	public override Quaratia.Platform.Containers SpecialSelectable => G2e.a2K.Ovi7(Quaratia.Platform.Containers.DynamicPanel, true);

	static IxSetWidgetSizeAction()
	{
		// Runs once per type, before first use, so Filter and DefaultInfoText never see null.
		filters = new string[13]
		{
			"ixDiagramMove", "ixResizeX", "ixResizeY", "ixFlip", "ixRotationDegree", "ixRotationDegree", "ixSize", "ixSetSize", "ixSetSizeElement", "ixWidth",
			"ixHeight", "ixHorizontalScroll", "ixVerticalScroll"
		};
		defaultInfoText = Strings.DefaultInfoText_SetWidgetVariableSize;
	}
}
