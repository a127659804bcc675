/*
 * Holds the settings of a fade action bound to a page: show and hide durations and easings, how
 * the target is shown, whether it is brought to front, lightbox color, and compress timing,
 * distance and custom value. Every settable property stores its value and calls RaiseInfoChanged
 * only when the new value differs from the stored one. The second constructor gives both durations
 * one value and sets both easings to None, while the Guid constructor sets only the action type.
 * AdjustLightboxColor reads ShowType, so it needs ShowType set first.
 */
using System;
using Quaratia.DocumentModel.Expressions;
using Reinforced.Typings.Attributes;

namespace Quaratia.DocumentModel.Interaction
{
	[TsClass]
	public partial class FadeWidgetInfo : ActionInfo
	{
		/// <summary>
		/// Shared across all instances; AdjustLightboxColor copies it into LightboxColor when the
		/// show type is Lightbox.
		/// </summary>
		public static nxAg.NxAU DefaultLightboxColor;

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
		private nxAg.NxAU _lightboxColor;
		private CompressDistance _compressDistance;
		private StringLiteral _customCompressValue;

		/// <summary>
		/// Needs CustomCompressValue assigned, which the Guid constructor does not do.
		/// </summary>
		public string CustomCompressText 
		{
			get
			{
				return CustomCompressValue.LiteralTextValue;
			}
		}

		#region Constructor

		public FadeWidgetInfo(gzw.qzn page, Guid guid)
			: base(page, guid)
		{
			_fadeActionType = FadeActionType.Show;
		}

		/// <summary>
		/// Goes through the base constructor without a Guid, unlike the constructor above.
		/// </summary>
		public FadeWidgetInfo(gzw.qzn page, FadeActionType type, double duration, double compressDuration)
			: base(page)
		{
			_fadeActionType = type;

			_easing = FadeEasingType.None;
			_duration = duration;
			_easingHide = FadeEasingType.None;
			// Hide timing starts out equal to show timing, so a duration of 0.5 gives both
			// Duration and DurationHide 0.5 until one is changed.
			_durationHide = duration;

			// Assigned through the properties, not the fields, so the unchanged-value check and
			// change notification apply here too.
			CompressEasing = AnimationEasing.None;
			CompressDuration = compressDuration;
			// Starts with an empty literal, so CustomCompressText can be read right after
			// construction.
			_customCompressValue = new StringLiteral(page, "");
		}

		#endregion

		#region Method

		/// <summary>
		/// The two checks are independent; a show type may match both, in which case the color and
		/// the compress timing are all reset.
		/// </summary>
		public void AdjustLightboxColor(double compressDuration)
		{
			if (ShowType == ShowType.Lightbox)
			{
				LightboxColor = DefaultLightboxColor;
			}
			if (ShowTypeExtensions.Compress(ShowType)) 
			{
				// Compress easing goes back to None, and the duration is taken from the argument.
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
				// Setters skip RaiseInfoChanged when the value is unchanged, so listeners only
				// see real changes.
				if (_duration == value)
					return;

				_duration = value;
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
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
				RaiseInfoChanged();
			}
		}

		public nxAg.NxAU LightboxColor
		{
			get { return _lightboxColor; }
			set
			{
				if (_lightboxColor == value) 
					return;
				_lightboxColor = value;
				RaiseInfoChanged();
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
				RaiseInfoChanged();
			}
		}

		public StringLiteral CustomCompressValue
		{
			get { return _customCompressValue;}
			set
			{
				if (_customCompressValue != value)
				{
					_customCompressValue = value;
					RaiseInfoChanged();
				}
			}
		}

		#endregion

		#region Overrides

		public override string TypeName
		{
			// A fixed identifier for this action kind, which differs from the class name.
			get { return "FadeWidgetAction"; }
		}

		#endregion
	}
}
