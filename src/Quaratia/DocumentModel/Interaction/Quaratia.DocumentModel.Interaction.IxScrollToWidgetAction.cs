/*
 * Describes a scroll-to-widget interaction: it holds the target widget path, scroll orientation,
 * duration and easing, and each setter reports edits through OnActionChanged. Filter extends the
 * base list with the TargetWidgetPath name, and GetPathFromInfoId answers every id with that same
 * target path.
 */
using WidgetPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
	using Quaratia;
	using Quaratia.DocumentModel.Expressions;
	using Quaratia.Platform;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public partial class IxScrollToWidgetAction : IxAction
	{
		private Orientation _direction;
		private double _duration;
		private AnimationEasing _easing;
		private WidgetPath _targetWidgetPath;

		protected override IEnumerable<string> Filter
		{
			get
			{
				// Union drops duplicates, so the name appears once even if the base list already
				// holds it.
				return base.Filter.Union(new string[] { "TargetWidgetPath" });
			}
		}

		public IxScrollToWidgetAction(gzw.qzn model)
			: base(model)
		{
			// Both constructors set the same defaults: vertical direction and a duration of 500.0.
			// Easing and target path keep their type defaults.
			this._direction = Orientation.Vertical;
			this._duration = 500.0;
		}

		public IxScrollToWidgetAction(gzw.qzn model, Guid id)
			: base(model, id)
		{
			this._direction = Orientation.Vertical;
			this._duration = 500.0;
		}

		public WidgetPath TargetWidgetPath
		{
			get
			{
				return this._targetWidgetPath;
			}
			set
			{
				// Assigning the current value again raises no change notification.
				if (this._targetWidgetPath != value)
				{
					this._targetWidgetPath = value;
					this.OnActionChanged();
				}
			}
		}

		public Orientation Direction
		{
			get
			{
				return this._direction;
			}
			set
			{
				if (this.Direction != value)
				{
					this._direction = value;
					this.OnActionChanged();
				}
			}
		}

		public double Duration
		{
			get
			{
				return this._duration;
			}
			set
			{
				// Duration and Easing notify on every set, even when the value is unchanged.
				this._duration = value;
				this.OnActionChanged();
			}
		}

		public AnimationEasing Easing
		{
			get
			{
				return this._easing;
			}
			set
			{
				this._easing = value;
				this.OnActionChanged();
			}
		}

		public override string TypeName
		{
			get
			{
				return "ScrollToWidget";
			}
		}

		// The readable twin's GetTargetReference: the action has one info, so every id gives its target.
		public override WidgetPath GetPathFromInfoId(Guid id)
		{
			return this.TargetWidgetPath;
		}

		public override Containers SpecialSelectable
		{
			get
			{
				return G2e.a2K.oviC(Containers.All, false);
			}
		}
	}
}
