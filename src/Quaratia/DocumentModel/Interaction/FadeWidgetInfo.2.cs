using System;
using System.Text;
using Quaratia.DocumentModel.Expressions;
using Localizer = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Interaction
{
	// The run-log texts of FadeWidgetInfo. The logger base they overrode (with its ActionContext
	// argument) is lost, so they are plain members; texts go through the program's translation lookup.
	public partial class FadeWidgetInfo
	{
		// Separator between the parts of a log line (a guess: the lost base held it).
		private const string LogParameterText = ", ";

		#region Logger

		public string GetLogInfo()
		{
			return LogString(true);
		}

		public string GetLocalLogInfoWithPageInfo(string pageInfo)
		{
			return GetLogPrefix() + LogParameterText + pageInfo;
		}

		public string GetCaseInfo()
		{
			return LogString(false);
		}

		#endregion

		#region Log

		public string GetLogPrefix()
		{
			if (FadeActionType == FadeActionType.Show)
				return Localizer.Translate("Task: Show widget with fading.");
			if (FadeActionType == FadeActionType.Hide)
				return Localizer.Translate("Task: Hide widget with fading.");
			return Localizer.Translate("Task: Toggle widget visibility with fading.");
		}

		public string LogString(bool hasExtInfo)
		{
			StringBuilder sb = new StringBuilder();
			switch (FadeActionType)
			{
				case FadeActionType.Show:
					if (Easing != FadeEasingType.None)
						sb.Append(FadeLocalLogString("", Easing, AnimationShow, Duration));
					break;
				case FadeActionType.Hide:
					if (EasingHide != FadeEasingType.None)
						sb.Append(FadeLocalLogString("", EasingHide, AnimationHide, DurationHide));
					break;
				case FadeActionType.Toggle:
					// With both easings None, Toggle logs no timing text at all, though
					// bring-to-front and show-type text may still follow.
					if (Easing == FadeEasingType.None && EasingHide == FadeEasingType.None)
						break;
					// Toggle with identical show and hide settings logs one unlabelled entry; any
					// difference logs "Show: " and "Hide: " parts, each only when its easing is
					// set.
					if (Easing != EasingHide || AnimationShow != AnimationHide || Duration != DurationHide)
					{
						if (Easing != FadeEasingType.None)
							sb.Append(FadeLocalLogString("Show: ", Easing, AnimationShow, Duration));
						if (EasingHide != FadeEasingType.None)
						{
							if (sb.Length > 0)
								sb.Append(", ");
							sb.Append(FadeLocalLogString("Hide: ", EasingHide, AnimationHide, DurationHide));
						}
					}
					else
						sb.Append(FadeLocalLogString("", EasingHide, AnimationHide, DurationHide));
					break;
			}

			// Bring-to-front is left out of Hide logs; Show and Toggle both report it.
			if (BringToFront && FadeActionType != FadeActionType.Hide)
				sb.Append(" (Bring to front)");

			string extLogPrefix = "";
			if (ShowTypeExtensions.Compress(ShowType))
			{
				string text;
				// Any type that is neither Show nor Hide is logged as ", toggle".
				if (FadeActionType == FadeActionType.Show)
					text = Localizer.Translate(", show");
				else if (FadeActionType != FadeActionType.Hide)
					text = Localizer.Translate(", toggle");
				else
					text = Localizer.Translate(", hide");

				string direction;
				if (!ShowTypeExtensions.Vertical(ShowType))
					direction = Localizer.Translate(" to the right");
				else
					direction = Localizer.Translate(" below");

				extLogPrefix = string.Concat(extLogPrefix, text, Localizer.Translate(" and push/pull widgets"), direction);

				// The push/pull transition is only described when a compress easing is set;
				// otherwise the duration is left out even if nonzero.
				if (CompressEasing != AnimationEasing.None)
				{
					extLogPrefix += LogParameterText + IxConstants.ToIxString(CompressEasing) + LogParameterText + CompressDuration.ToString() + "ms transition duration";
				}
			}
			else if (ShowType != ShowType.None)
			{
				// The show-type text is always requested for Show, whatever FadeActionType this
				// action has.
				extLogPrefix = string.Concat(extLogPrefix, LogParameterText, IxFadeWidgetAction.GetShowTypeText(ShowType, FadeActionType.Show));
			}
			sb.Append(extLogPrefix);

			string log = sb.ToString();
			// The case text omits the "Task:" prefix, which only the full log carries.
			if (hasExtInfo)
				return Localizer.Format("{0} {1}", GetLogPrefix(), log);
			return log;
		}

		private static string FadeLocalLogString(object prefix, FadeEasingType easing, AnimationEasing animation, double duration)
		{
			// The animation name is only logged when the easing supports animation and an
			// animation is chosen; otherwise the plain form is used, e.g. "Fade, in 500 ms".
			if (IxConstants.IsSlideType(easing) && animation != AnimationEasing.None)
				return Localizer.Format("{0}{1}, use animation {2} in {3} ms", (object)prefix, (object)IxConstants.ToIxString(easing), (object)IxConstants.ToIxString(animation), (object)duration);
			return Localizer.Format("{0}{1}, in {2} ms", (object)prefix, (object)IxConstants.ToIxString(easing), (object)duration);
		}

		#endregion

	}
}
