/*
 * Converts between the interaction model's enums and the text forms used in stored documents, in
 * platform calls and in dialogs. Most conversions rest on two-way BiDictionary tables or switch
 * expressions, and a miss falls back to a default rather than failing: LogicalComparison.Null,
 * MoveBehavior.Delta, an empty string, or whatever TryGetValue leaves in its out value. Localize
 * and Unlocalize share one static dictionary of shown text to stored text. Unlocalize can only
 * recover a value after Localize has produced its shown text, whether directly, through a
 * ToDisplayString, or through a LOCAL_ property.
 */
namespace Quaratia.DocumentModel.Expressions;

using System;
using System.Collections.Generic;
using Quaratia.Collections;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Resources = Quaratia.DocumentModel.Resources.Strings;

public static class IxConstants {

	public static readonly string CurrentLocationProperty = "CurrentLocationProperty";
	public static readonly string CurrentScriptPageProperty = "CurrentScriptPageProperty";
	public static readonly string SetVariableValueProperty = "SetVariableValueProperty";
	public static readonly string OpenProperty = "OpenProperty";
	public static readonly string CloseProperty = "CloseProperty";
	public static readonly string MoveProperty = "MoveProperty";
	public static readonly string ScrollProperty = "ScrollProperty";
	public static readonly string LabelProperty = "LabelProperty";
	public static readonly string ConditionProperty = "ConditionProperty";
	public static readonly string LinkProperty = "LinkProperty";
	public static readonly string FocusProperty = "FocusProperty";
	public static readonly string CallFunctionProperty = "CallFunctionProperty";
	public static readonly string EqualsComparison = "EqualsComparison";
	public static readonly string NotEqualsComparison = "NotEqualsComparison";
	public static readonly string LessThanComparison = "LessThanComparison";
	public static readonly string GreaterThanComparison = "GreaterThanComparison";
	public static readonly string LessThanEqualToComparison = "LessThanEqualToComparison";
	public static readonly string GreaterThanEqualToComparison = "GreaterThanEqualToComparison";
	public static readonly string IsEqualToCompareOperator = "IsEqualToCompareOperator";
	public static readonly string IsNotEqualToCompareOperator = "IsNotEqualToCompareOperator";
	public static readonly string StartsWithCompareOperator = "StartsWithCompareOperator";
	public static readonly string EndsWithCompareOperator = "EndsWithCompareOperator";
	public static readonly string ContainsCompareOperator = "ContainsCompareOperator";
	public static readonly string IsBetweenCompareOperator = "IsBetweenCompareOperator";
	public static readonly string IsBooleanTrueCompareOperator = "IsBooleanTrueCompareOperator";
	public static readonly string HasNoValueCompareOperator = "HasNoValueCompareOperator";
	// The operators' shown texts are not known (A's first-commit TgAX read them as IxConstants.R1YN and the rest, declared nowhere); each member's name stands in.
	public static readonly string EQUAL = "EQUAL";
	public static readonly string NOT_EQUAL = "NOT_EQUAL";
	public static readonly string CONTAINS = "CONTAINS";
	public static readonly string NOT_CONTAINS = "NOT_CONTAINS";
	public static readonly string LESS_THAN = "LESS_THAN";
	public static readonly string GREATER_THAN = "GREATER_THAN";
	public static readonly string LESS_THAN_EQUAL = "LESS_THAN_EQUAL";
	public static readonly string GREATER_THAN_EQUAL = "GREATER_THAN_EQUAL";
	public static readonly string IS = "IS";
	public static readonly string NOT_IS = "NOT_IS";
	public static readonly string ENTERS = "ENTERS";
	public static readonly string LEAVES = "LEAVES";
	public static readonly string OVER = "OVER";
	public static readonly string NOT_OVER = "NOT_OVER";
	// The rotate action's starting angle and X/Y offsets (a guess: no rotation, no offset).
	public static readonly string DefaultDegreesValue = "0";
	public static readonly string DefaultOffsetValue = "0";
	// The rotate action's default anchor: the centre cell of the anchor picker (build C's
	// Editors.Positioning.PositionPicker.PositionNames[4]), which build C's rotate panel lyb.GyR
	// also shows when an action's anchor is empty.
	public static readonly string DefaultAnchorValue = wxDc.FxDB.bJku(180778);

	/// <summary>
	/// Throws InvalidCastException if the argument is a non-string object. Every key in the table
	/// equals its value's text, so a mapped name comes back unchanged.
	/// </summary>
	public static string LogicalComparisonOperatorFromPlatformEvalType(object a) {
		return platformEvalTypeToComparisonOperatorsMap[(string)a];
	}

	/// <summary>
	/// Goes the other way, by value. With identical keys and values this also returns its input for
	/// any of the twelve mapped names.
	/// </summary>
	public static string PlatformEvalTypeFromLogicalComparisonOperator(object a) {
		return platformEvalTypeToComparisonOperatorsMap.GetKeyFromValue((string)a);
	}

	/// <summary>
	/// Each entry pairs a name with the constant of the same text, so both directions give the same
	/// string.
	/// </summary>
	private static readonly BiDictionary<string, string> platformEvalTypeToComparisonOperatorsMap = new BiDictionary<string, string> {
		{"CurrentLocationProperty", CurrentLocationProperty},
		{"CurrentScriptPageProperty", CurrentScriptPageProperty},
		{"SetVariableValueProperty", SetVariableValueProperty},
		{"OpenProperty", OpenProperty},
		{"CloseProperty", CloseProperty},
		{"MoveProperty", MoveProperty},
		{"ScrollProperty", ScrollProperty},
		{"LabelProperty", LabelProperty},
		{"ConditionProperty", ConditionProperty},
		{"LinkProperty", LinkProperty},
		{"FocusProperty", FocusProperty},
		{"CallFunctionProperty", CallFunctionProperty},
	};

	/// <summary>
	/// Pairs each comparison with its stored name, for example LessThan with "LessThanComparison".
	/// LogicalComparison.Null has no entry.
	/// </summary>
	private static readonly BiDictionary<LogicalComparison, string> platformToIxComparisonOperatorMap = new BiDictionary<LogicalComparison, string> {
		{LogicalComparison.Equals, EqualsComparison},
		{LogicalComparison.NotEquals, NotEqualsComparison},
		{LogicalComparison.LessThan, LessThanComparison},
		{LogicalComparison.GreaterThan, GreaterThanComparison},
		{LogicalComparison.LessThanEqualTo, LessThanEqualToComparison},
		{LogicalComparison.GreaterThanEqualTo, GreaterThanEqualToComparison},
	};
	
	public static LogicalComparison LogicalComparisonFromPlatformCompareType(object a) {
		// ContainsValue is checked first, so an unknown or null text yields Null instead of
		// reaching GetKeyFromValue with a value that is not in the table.
		if (platformToIxComparisonOperatorMap.ContainsValue((string)a)) return platformToIxComparisonOperatorMap.GetKeyFromValue((string)a);
		return LogicalComparison.Null;
	}
	
	public static string PlatformCompareTypeFromLogicalComparison(this LogicalComparison a) {
		// The found flag from TryGetValue is ignored, so a miss is not reported apart from the out
		// value.
		platformToIxComparisonOperatorMap.TryGetValue(a, out var s);
		return s;
	}

	/// <summary>
	/// Pairs each comparison with its symbolic operator, for example LessThanEqualTo with "&lt;=".
	/// </summary>
	private static readonly BiDictionary<LogicalComparison, string> platformToComparisonOperatorMap = new BiDictionary<LogicalComparison, string> {
		{LogicalComparison.Equals, "=="},
		{LogicalComparison.NotEquals, "!="},
		{LogicalComparison.LessThan, "<"},
		{LogicalComparison.GreaterThan, ">"},
		{LogicalComparison.LessThanEqualTo, "<="},
		{LogicalComparison.GreaterThanEqualTo, ">="},
	};
	
	public static string PlatformCompareOperatorFromLogicalComparison(this LogicalComparison a) {
		// As with the stored names, the result of a miss is whatever TryGetValue leaves in s.
		platformToComparisonOperatorMap.TryGetValue(a, out var s);
		return s;
	}

	/// <summary>
	/// Maps each comparison to the operator shown in the condition dialogs. The other operators
	/// (contains, is, enters, over and their negations) become function calls, not comparisons.
	/// </summary>
	private static readonly BiDictionary<LogicalComparison, string> logicalComparisonToDisplayStringMap = new BiDictionary<LogicalComparison, string> {
		{LogicalComparison.Equals, EQUAL},
		{LogicalComparison.NotEquals, NOT_EQUAL},
		{LogicalComparison.LessThan, LESS_THAN},
		{LogicalComparison.GreaterThan, GREATER_THAN},
		{LogicalComparison.LessThanEqualTo, LESS_THAN_EQUAL},
		{LogicalComparison.GreaterThanEqualTo, GREATER_THAN_EQUAL},
	};

	public static string ToDisplayString(this LogicalComparison a) {
		// An unmapped comparison, such as Null, returns null.
		logicalComparisonToDisplayStringMap.TryGetValue(a, out var s);
		return s;
	}

	public static LogicalComparison DisplayStringToLogicalComparison(string a) {
		// Mirrors LogicalComparisonFromPlatformCompareType for the dialog texts. For example,
		// "LESS_THAN" gives LessThan, and an operator such as "CONTAINS" gives Null.
		if (logicalComparisonToDisplayStringMap.ContainsValue(a)) return logicalComparisonToDisplayStringMap.GetKeyFromValue(a);
		return LogicalComparison.Null;
	}

	public static string ToIxString(this FadeEasingType a) {
		// Each case picks a resource text. A value not listed here gives an empty string.
		return a switch {
			FadeEasingType.None => Resources.LinearEase,
			FadeEasingType.Fade => Resources.FadeIn,
			FadeEasingType.SlideRight => Resources.SlideRight,
			FadeEasingType.SlideLeft => Resources.SlideLeft,
			FadeEasingType.SlideUp => Resources.SlideUp,
			FadeEasingType.SlideDown => Resources.SlideDown,
			FadeEasingType.FlipRight => Resources.FlipRight,
			FadeEasingType.FlipLeft => Resources.FlipLeft,
			FadeEasingType.FlipUp => Resources.FlipUp,
			FadeEasingType.FlipDown => Resources.FlipDown,
			_ => ""
		};
	}
	
	public static IEnumerable<string> AllEasings() {
		// Casts the integers 0 to 9 to FadeEasingType, so it always yields ten texts. Any of those
		// numbers that matches none of the cases above yields "".
		for (var i = 0; i < 10; i++) {
			yield return ((FadeEasingType)i).ToIxString();
		}
	}
	
	public static bool IsSlideType(this FadeEasingType a) {
		return a switch {
			FadeEasingType.SlideLeft or FadeEasingType.SlideRight or FadeEasingType.SlideDown or FadeEasingType.SlideUp => true,
			_ => false
		};
	}

	/// <summary>
	/// Several cases use a resource with a different name, for example Swing gives ElasticEase and
	/// EaseInCubic gives BackEaseIn. The shown text therefore comes from this table and not from
	/// the member name.
	/// </summary>
	public static string ToIxString(this AnimationEasing a) {
		return a switch {
			AnimationEasing.None => Resources.LinearEase,
			AnimationEasing.Swing => Resources.ElasticEase,
			AnimationEasing.Linear => Resources.Linear,
			AnimationEasing.EaseInCubic => Resources.BackEaseIn,
			AnimationEasing.EaseOutCubic => Resources.BackEaseOut,
			AnimationEasing.EaseInOutCubic => Resources.BackEaseInOut,
			AnimationEasing.EaseOutBounce => Resources.BounceEaseOut,
			AnimationEasing.EaseOutElastic => Resources.ElasticEaseOut,
			_ => ""
		};
	}

	public static string ToPlatformString(this AnimationEasing a) {
		// Gives the member's own name. None is not listed, so it gives "" like any unlisted value.
		return a switch {
			AnimationEasing.Swing => nameof(AnimationEasing.Swing),
			AnimationEasing.Linear => nameof(AnimationEasing.Linear),
			AnimationEasing.EaseInCubic => nameof(AnimationEasing.EaseInCubic),
			AnimationEasing.EaseOutCubic => nameof(AnimationEasing.EaseOutCubic),
			AnimationEasing.EaseInOutCubic => nameof(AnimationEasing.EaseInOutCubic),
			AnimationEasing.EaseOutBounce => nameof(AnimationEasing.EaseOutBounce),
			AnimationEasing.EaseOutElastic => nameof(AnimationEasing.EaseOutElastic),
			_ => ""
		};
	}

	public static IEnumerable<string> ValidAnimationEasings() {
		// Casts 0 to 7, so it yields eight texts. A number that matches no case yields "".
		for (var i = 0; i < 8; i++) {
			yield return ((AnimationEasing)i).ToIxString();
		}
	}

	public static MoveBehavior ToMoveBehavior(this object a) {
		// Matches the argument against constant strings. A null, a non-string or an unknown text
		// gives Delta. "Width" and "Height" are extra spellings accepted on read only: ToIxString
		// writes SizeDeltaX back as "onSwipeWidth".
		return a switch {
			"onMove" => MoveBehavior.Location,
			"onMoveDelta" => MoveBehavior.Delta,
			"onDragDrop" => MoveBehavior.Drag,
			"onDragDropX" => MoveBehavior.DragX,
			"onDragDropY" => MoveBehavior.DragY,
			"onDragStart" => MoveBehavior.LocationBeforeDrag,
			"onDragDrop_WithThis" => MoveBehavior.WithThis,
			"onSwipeWidth" => MoveBehavior.SizeDeltaX,
			"Width" => MoveBehavior.SizeDeltaX,
			"onSwipeHeight" => MoveBehavior.SizeDeltaY,
			"Height" => MoveBehavior.SizeDeltaY,
			_ => MoveBehavior.Delta
		};
	}

	public static string ToIxString(this MoveBehavior a) {
		// Inverse of ToMoveBehavior. An unlisted behaviour gives "", and ToMoveBehavior would read
		// that back as Delta.
		return a switch {
			MoveBehavior.Location => "onMove",
			MoveBehavior.Delta => "onMoveDelta",
			MoveBehavior.Drag => "onDragDrop",
			MoveBehavior.DragX => "onDragDropX",
			MoveBehavior.DragY => "onDragDropY",
			MoveBehavior.LocationBeforeDrag => "onDragStart",
			MoveBehavior.WithThis => "onDragDrop_WithThis",
			MoveBehavior.SizeDeltaX => "onSwipeWidth",
			MoveBehavior.SizeDeltaY => "onSwipeHeight",
			_ => ""
		};
	}

	public static bool IsSizeDeltaMove(this MoveBehavior a) {
		return a switch {
			MoveBehavior.SizeDeltaX or MoveBehavior.SizeDeltaY => true,
			_ => false
		};
	}

	/// <summary>
	/// The text shown for a behaviour is the translation of its name.
	/// </summary>
	public static string ToDisplayString(this MoveBehavior a) {
		// Translates the enum member's name. As a side effect this records the shown text, so
		// Unlocalize can turn it back into the name.
		return Localize(a.ToString());
	}

	/// <summary>
	/// The reverse of ToDisplayString. Like ToMoveBehavior, an unmatched text falls back to Delta.
	/// </summary>
	public static MoveBehavior DisplayStringToMoveBehavior(string a) {
		// Translates every member in turn, which also records each shown text. The first member
		// whose text matches wins.
		foreach (MoveBehavior b in Enum.GetValues(typeof(MoveBehavior))) {
			if (b.ToDisplayString() == a) return b;
		}
		return MoveBehavior.Delta;
	}

	/// <summary>
	/// A trajectory not listed here gives "".
	/// </summary>
	public static string ToIxString(this MoveTrajectory a) {
		return a switch {
			MoveTrajectory.Straight => "straight",
			MoveTrajectory.ArcClockwise => "arcClockwise",
			MoveTrajectory.ArcAntiClockwise => "arcAntiClockwise",
			_ => ""
		};
	}

	public static IEnumerable<string> ValidMoveTrajectories() {
		// Casts 0 to 2, so it yields three texts.
		for (var i = 0; i < 3; i++) {
			yield return ((MoveTrajectory)i).ToIxString();
		}
	}

	/// <summary>
	/// Maps key names to stored key codes. Most codes are lower case, but PageUp, PageDown, Home,
	/// End and Insert keep their capitals, and Backslash is stored as "backSlash".
	/// </summary>
	private static readonly BiDictionary<string, string> keyToStringStringBiMap = new BiDictionary<string, string> {
		{"Key", "key"},
		{"Generic", "generic"},
		{"Shift", "shift"},
		{"Alt", "alt"},
		{"Escape", "esc"},
		{"Squigglybrace", "squigglybrace"},
		{"Space", "space"},
		{"Backspace", "bksp"},
		{"Tab", "tab"},
		{"Enter", "enter"},
		{"Up", "up"},
		{"Down", "down"},
		{"Left", "left"},
		{"Right", "right"},
		{"PageUp", "PageUp"},
		{"PageDown", "PageDown"},
		{"Home", "Home"},
		{"End", "End"},
		{"Insert", "Insert"},
		{"Delete", "delete"},
		{"F1", "f1"},
		{"F2", "f2"},
		{"F3", "f3"},
		{"F4", "f4"},
		{"F5", "f5"},
		{"F6", "f6"},
		{"F7", "f7"},
		{"F8", "f8"},
		{"F9", "f9"},
		{"F10", "f10"},
		{"F11", "f11"},
		{"F12", "f12"},
		{"Comma", "comma"},
		{"Period", "period"},
		{"Semicolon", "semicolon"},
		{"Equals", "equals"},
		{"Backslash", "backSlash"},
	};

	/// <summary>
	/// Converts a key code into a string.
	/// </summary>
	public static string KeyFromString(this object a) {
		// "~" is not a key name in the table. It is handled before the lookup and gives
		// "squigglybrace".
		if ((string)a == "~") {
			return keyToStringStringBiMap["Squigglybrace"];
		}

		// The ?? turns a null lookup result into an empty string. For example, "Backspace" gives
		// "bksp".
		return keyToStringStringBiMap[(string)a] ?? "";
	}

	public static string KeyAsString(object a) {
		// Reverse lookup by stored code, for example "esc" gives "Escape". "squigglybrace" gives
		// "Squigglybrace", not "~".
		return keyToStringStringBiMap.GetKeyFromValue((string)a);
	}

	/// <summary>
	/// Stored values (anchors, directions, true/false, interaction type names) are kept
	/// unlocalized; this gives the text shown for one: its entry in the translation table, or the
	/// value itself where there is none. Each shown text is remembered so Unlocalize can give the
	/// stored value back.
	/// </summary>
	public static string Localize(string text) {
		// The shown text is the translation table's entry, or the input itself where there is
		// none.
		var shown = Quaratia.Localization.Localizer.Translate(text);
		// Each call overwrites the entry for its shown text. If two stored values translate to the
		// same text, Unlocalize returns the one localized most recently.
		localizedToStored[shown] = text;
		return shown;
	}

	/// <summary>
	/// The reverse of Localize. A text that Localize never gave comes back unchanged.
	/// </summary>
	public static string Unlocalize(string text) {
		// For example, if Localize("Delta") returned a translated word, Unlocalize of that word
		// gives "Delta". Any other text is returned as is.
		return localizedToStored.TryGetValue(text, out var s) ? s : text;
	}

	/// <summary>
	/// Filled only by Localize, one entry per distinct shown text, and never cleared in this class.
	/// </summary>
	private static readonly Dictionary<string, string> localizedToStored = new Dictionary<string, string>();

	// The stored boolean values, as the value pickers' radio buttons store them.
	public static string LOCAL_TRUE_VALUE => Localize(StringTable.Get(1678));
	/// <summary>
	/// Each read looks the text up again and calls Localize, which records the mapping anew.
	/// </summary>
	public static string LOCAL_FALSE_VALUE => Localize(StringTable.Get(61196));
	public static string LOCAL_TOGGLE_VALUE => Localize(StringTable.Get(1690));
}
