using Quaratia.Model.Interaction;
using System;
using System.Text;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Model.Document.Interfaces;
using Quaratia.Model.Interaction.Enums;
using Quaratia.Model.Page.Class;
using Quaratia.Util.Common.Extension;
using Reinforced.Typings.Attributes;

namespace Quaratia.DocumentModel.Interaction
{
	[TsClass]
	public class FadeWidgetInfo : ActionInfo
	{
		/// <summary>
		/// Shared by all instances; AdjustLightboxColor copies it into LightboxColor for Lightbox
		/// show types.
		/// </summary>
		public static Color DefaultLightboxColor;

		private double _duration;
		private double _durationHide;
		private FadeActionType _fadeActionType = FadeActionType.Show;
		private FadeEasingType _easing;
		private FadeEasingType _easingHide;
		private AnimationEasing _animShow;
		private AnimationEasing _animHide;
		private ShowType _showType;
		private bool _bringToFront;
		private AnimationEasing _compressEasing;
		private double _compressDuration;
		private Color _lightboxColor;
		private CompressDistance _compressDistance;
		private StringLiteral _customCompressValue;

		/// <summary>
		/// Reads through CustomCompressValue, which the Guid constructor does not set.
		/// </summary>
		public string CustomCompressText 
		{
			get
			{
				return CustomCompressValue.LiteralTextValue;
			}
		}

		#region Constructor

		/// <summary>
		/// Only the fade type is set here; other settings keep their field defaults.
		/// </summary>
		public FadeWidgetInfo(RPPage page, Guid guid)
			: base(page, guid)
		{
			_fadeActionType = FadeActionType.Show;
		}

		/// <summary>
		/// Hide timing starts as a copy of show timing, so a new Toggle logs one combined entry
		/// until they differ.
		/// </summary>
		public FadeWidgetInfo(RPPage page, FadeActionType type, double duration, double compressDuration)
			: base(page)
		{
			_fadeActionType = type;

			_easing = FadeEasingType.None;
			_duration = duration;
			_easingHide = FadeEasingType.None;
			_durationHide = duration;

			CompressEasing = AnimationEasing.None;
			CompressDuration = compressDuration;
			// A fresh action gets an empty literal so CustomCompressText has an object to read;
			// the Guid constructor leaves it unset.
			_customCompressValue = new StringLiteral(page, "");
		}

		#endregion

		#region Logger

		public override string GetLogInfo(ActionContext context = null)
		{
			return LogString(true);
		}

		public override string GetLocalLogInfoWithPageInfo(string pageInfo, ActionContext context)
		{
			return GetLogPrefix() + LogParameterText + pageInfo;
		}

		public override string GetCaseInfo()
		{
			return LogString(false);
		}

		#endregion

		#region Log

		public string GetLogPrefix()
		{
			if (FadeActionType == FadeActionType.Show)
				return AxEnv.AxUtil.Translate("Task: Show widget with fading.");
			if (FadeActionType == FadeActionType.Hide)
				return AxEnv.AxUtil.Translate("Task: Hide widget with fading.");
			return AxEnv.AxUtil.Translate("Task: Toggle widget visibility with fading.");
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
							if (sb.HasContent())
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
			if (ShowTypeExtensions.IsInlineLightbox(ShowType))
			{
				string text;
				// Any type that is neither Show nor Hide is logged as ", toggle".
				if (FadeActionType == FadeActionType.Show)
					text = AxEnv.AxUtil.Translate(", show");
				else if (FadeActionType != FadeActionType.Hide)
					text = AxEnv.AxUtil.Translate(", toggle");
				else
					text = AxEnv.AxUtil.Translate(", hide");

				string direction;
				if (!ShowTypeExtensions.Vertical(ShowType))
					direction = AxEnv.AxUtil.Translate(" to the right");
				else
					direction = AxEnv.AxUtil.Translate(" below");

				extLogPrefix = string.Concat(extLogPrefix, text, AxEnv.AxUtil.Translate(" and push/pull widgets"), direction);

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
				return AxEnv.AxUtil.Format("{0} {1}", GetLogPrefix(), log);
			return log;
		}

		private static string FadeLocalLogString(object prefix, FadeEasingType easing, AnimationEasing animation, double duration)
		{
			// The animation name is only logged when the easing supports animation and an
			// animation is chosen; otherwise the plain form is used, e.g. "Fade, in 500 ms".
			if (IxConstants.IsSlideType(easing) && animation != AnimationEasing.None)
				return AxEnv.AxUtil.Format("{0}{1}, use animation {2} in {3} ms", (object)prefix, (object)IxConstants.ToIxString(easing), (object)IxConstants.ToIxString(animation), (object)duration);
			return AxEnv.AxUtil.Format("{0}{1}, in {2} ms", (object)prefix, (object)IxConstants.ToIxString(easing), (object)duration);
		}

		#endregion

		#region Method

		/// <summary>
		/// Resets lightbox colour for Lightbox and push/pull timing for inline lightboxes; both
		/// checks run, so a type matching both gets both resets.
		/// </summary>
		public void AdjustLightboxColor(double compressDuration)
		{
			if (ShowType == ShowType.Lightbox)
			{
				LightboxColor = DefaultLightboxColor;
			}
			if (ShowTypeExtensions.IsInlineLightbox(ShowType)) 
			{
				CompressEasing = AnimationEasing.None;
				CompressDuration = compressDuration;
			}
		}
		#endregion

		#region Properties

		public double Duration
		{
			get { return _duration; }
			set
			{
				// Setters skip OnPropertyChanged when the value is unchanged, so listeners only
				// see real changes.
				if (_duration == value)
					return;

				_duration = value;
				OnPropertyChanged();
			}
		}

		public FadeActionType FadeActionType
		{
			get { return _fadeActionType; }
			set
			{
				if (_fadeActionType == value)
					return;

				_fadeActionType = value;
				OnPropertyChanged();
			}
		}

		public FadeEasingType Easing
		{
			get { return _easing; }
			set
			{
				if (_easing == value)
					return;

				_easing = value;
				OnPropertyChanged();
			}
		}

		public AnimationEasing AnimationShow
		{
			get { return _animShow; }
			set
			{
				if (_animShow == value)
					return;

				_animShow = value;
				OnPropertyChanged();
			}
		}

		public double DurationHide
		{
			get { return _durationHide; }
			set
			{
				if (_durationHide == value)
					return;

				_durationHide = value;
				OnPropertyChanged();
			}
		}

		public FadeEasingType EasingHide
		{
			get { return _easingHide; }
			set
			{
				if (_easingHide == value)
					return;

				_easingHide = value;
				OnPropertyChanged();
			}
		}

		public AnimationEasing AnimationHide
		{
			get { return _animHide; }
			set
			{
				if (_animHide == value)
					return;

				_animHide = value;
				OnPropertyChanged();
			}
		}
		
		public bool BringToFront
		{
			get { return _bringToFront; }
			set
			{
				if (_bringToFront == value)
					return;

				_bringToFront = value;
				OnPropertyChanged();
			}
		}

		public ShowType ShowType
		{
			get { return _showType; }
			set
			{
				if (_showType == value)
					return;

				_showType = value;
				OnPropertyChanged();
			}
		}

		public AnimationEasing CompressEasing
		{
			get { return _compressEasing; }
			set
			{
				if (_compressEasing == value)
					return;

				_compressEasing = value;
				OnPropertyChanged();
			}
		}

		public double CompressDuration
		{
			get { return _compressDuration; }
			set
			{
				if (_compressDuration == value)
					return;

				_compressDuration = value;
				OnPropertyChanged();
			}
		}

		public Color LightboxColor
		{
			get { return _lightboxColor; }
			set
			{
				if (_lightboxColor == value) 
					return;
				_lightboxColor = value;
				OnPropertyChanged();
			}
		}

		public CompressDistance CompressDistanceType
		{
			get { return _compressDistance; }
			set
			{
				if(_compressDistance == value) 
					return;
				_compressDistance = value;
				OnPropertyChanged();
			}
		}

		public StringLiteral CustomCompressValue
		{
			get { return _customCompressValue;}
			set
			{
				// Uses != on StringLiteral, so whether an equal-valued new literal raises a change
				// depends on that type's equality.
				if (_customCompressValue != value)
				{
					_customCompressValue = value;
					OnPropertyChanged();
				}
			}
		}

		#endregion

		#region Overrides

		public override string TypeName
		{
			get { return "FadeWidgetAction"; }
		}

		#endregion
	}
}
