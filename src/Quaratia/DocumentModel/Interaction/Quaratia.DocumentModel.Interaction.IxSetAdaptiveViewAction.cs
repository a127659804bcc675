/*
 * Chooses which adaptive view the action switches to, stored as a view id plus a matching-size
 * flag that SetAdaptiveView changes together before calling OnActionChanged. GetAdaptiveViewName
 * and GetAdaptiveViewKey resolve that choice in the same order: matching-size flag, then empty id,
 * then base id, then a search by id through a list of views. EditorText and GetDisplayInfo wrap
 * the resolved name in display text.
 */
using WidgetPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
	using Quaratia;
	using Quaratia.DocumentModel;
	using Quaratia.DocumentModel.Expressions;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using RFO;

	public partial class IxSetAdaptiveViewAction : IxAction
	{
		public readonly string MatchingSizeViewText;

		/// <summary>
		/// Public field: writing it directly, rather than through SetAdaptiveView, raises no change
		/// notification.
		/// </summary>
		public bool UsingMatchingSizeView;

		private Guid _adaptiveViewId;

		public IxSetAdaptiveViewAction(gzw.qzn model)
			: base(model)
		{
			this.MatchingSizeViewText = Strings.IxSetAdaptiveViewText_DefaultAdaptiveView;
		}

		public IxSetAdaptiveViewAction(gzw.qzn model, Guid id)
			: base(model, id)
		{
			this.MatchingSizeViewText = Strings.IxSetAdaptiveViewText_DefaultAdaptiveView;
		}

		public override string EditorText
		{
			get
			{
				string text = this.GetAdaptiveViewName();
				string viewText;
				if (!string.IsNullOrEmpty(text))
				{
					// Formatting with "{0}" yields the name itself.
					viewText = string.Format("{0}", text);
				}
				else
				{
					// An empty name, from an empty id or an id that is not found, shows the
					// no-view text.
					viewText = Strings.IxSetAdaptiveViewText_NoView;
				}
				return string.Format(Strings.IxSetAdaptiveViewText_EditorText, viewText);
			}
		}

		public override string TypeName
		{
			get
			{
				return "SetAdaptiveView";
			}
		}

		public string GetAdaptiveViewName()
		{
			if (this.UsingMatchingSizeView)
			{
				return this.MatchingSizeViewText;
			}
			if (this.AdaptiveViewId == Guid.Empty)
			{
				return "";
			}
			if (this.AdaptiveViewId == Jm8.Pma.BaseId)
			{
				// This branch reads the document's view set before the null check below runs.
				return this.AdaptiveViewSet().DefaultAdaptiveView.DisplayName();
			}
			if (this.X0xG() == null || this.AdaptiveViewSet() == null)
			{
				return "";
			}
			// When a diagram is current, its views are searched instead of this action's own
			// list.
			pJE.tJh currentPath = WidgetPath.CurrentDiagram();
			List<Jm8.Pma> source;
			if (currentPath != null)
			{
				source = currentPath.AdaptiveViews().ToList();
			}
			else
			{
				source = this.AdaptiveViews().ToList();
			}
			// Picks the first view whose Id equals AdaptiveViewId. With no match the name is
			// empty.
			Jm8.Pma adaptiveViewModel = source.FirstOrDefault(this.IsCurrentView);
			if (adaptiveViewModel != null)
			{
				return adaptiveViewModel.Name;
			}
			return "";
		}

		public override ValueTuple<string, string, string> GetDisplayInfo(Guid id)
		{
			string text = this.GetAdaptiveViewName();
			if (!string.IsNullOrEmpty(text))
			{
				// For example "Phone" becomes "[[ Phone]]". An empty name stays empty, and the id
				// argument is not used.
				text = "[[ " + text + "]]";
			}
			return new ValueTuple<string, string, string>(text, "", "");
		}

		public Guid AdaptiveViewId
		{
			get
			{
				return this._adaptiveViewId;
			}
			private set
			{
				this._adaptiveViewId = value;
			}
		}

		public void SetAdaptiveView(Guid adaptiveViewId, bool usingMatchingSizeView)
		{
			this.AdaptiveViewId = adaptiveViewId;
			this.UsingMatchingSizeView = usingMatchingSizeView;
			this.OnActionChanged();
		}

		public string GetAdaptiveViewKey()
		{
			if (this.UsingMatchingSizeView)
			{
				return "AV_";
			}
			if (this.AdaptiveViewId == Guid.Empty)
			{
				return null;
			}
			if (this.AdaptiveViewId == Jm8.Pma.BaseId)
			{
				return "default";
			}
			if (this.X0xG() == null || this.AdaptiveViewSet() == null)
			{
				return null;
			}
			// Unlike GetAdaptiveViewName, the key always searches this action's own view list,
			// never the current diagram's.
			List<Jm8.Pma> source = this.AdaptiveViews().ToList();
			for (int index = 0; index < source.Count; index++)
			{
				if (source[index].Id == this.AdaptiveViewId)
				{
					// The key encodes the view's zero-based list position in radix 26, so moving a
					// view in the list changes its key.
					return Shared.Radix.RadixEncoder.Encode(index, 26u, Shared.Radix.RadixEncoder.Ordering.LowerUpperNumbers);
				}
			}
			// An id missing from the list yields no key.
			return null;
		}

		private bool IsCurrentView(Jm8.Pma viewModel)
		{
			return viewModel.Id == this.AdaptiveViewId;
		}
	}
}
