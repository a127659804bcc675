using WidgetPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
	using Quaratia;
	using Quaratia.DocumentModel;
	using Quaratia.DocumentModel.Document;
	using Quaratia.DocumentModel.Expressions;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Action that switches the prototype to an adaptive view, either a specific view by id or the
	/// one matching the current size.
	/// </summary>
	public class IxSetAdaptiveViewAction : IxAction
	{
		public readonly string MatchingSizeViewText;

		public bool UsingMatchingSizeView;

		private Guid _adaptiveViewId;

		public IxSetAdaptiveViewAction(gzw.qzn model)
			: base(model)
		{
			this.MatchingSizeViewText = LocalizedStrings.Instance.IxSetAdaptiveViewText_DefaultAdaptiveView;
		}

		public IxSetAdaptiveViewAction(gzw.qzn model, Guid id)
			: base(model, id)
		{
			this.MatchingSizeViewText = LocalizedStrings.Instance.IxSetAdaptiveViewText_DefaultAdaptiveView;
		}

		public override string EditorText
		{
			get
			{
				string text = this.GetAdaptiveViewName();
				string viewText;
				if (EStringUtils.HasChars(text))
				{
					viewText = "{0}".Format(new string[] { text });
				}
				else
				{
					viewText = LocalizedStrings.Instance.IxSetAdaptiveViewText_NoView;
				}
				return string.Format(LocalizedStrings.Instance.IxSetAdaptiveViewText_EditorText, viewText);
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
			// The matching-size flag takes precedence over any stored view id.
			if (this.UsingMatchingSizeView)
			{
				return this.MatchingSizeViewText;
			}
			if (this.AdaptiveViewId == Guid.Empty)
			{
				return "";
			}
			if (this.AdaptiveViewId == AdaptiveViewModel.DefaultViewId)
			{
				// This branch calls GetDocument().GetProject() before the null check below runs.
				return this.GetDocument().GetProject().DefaultAdaptiveView.GetDisplayName();
			}
			if (this.GetDocument() == null || this.GetDocument().GetProject() == null)
			{
				return "";
			}
			// When a widget path is current, its views are searched instead of this action's own
			// list.
			WidgetPath currentPath = WidgetPath.GetCurrent();
			List<AdaptiveViewModel> source;
			if (currentPath != null)
			{
				source = currentPath.AdaptiveViews().ToList();
			}
			else
			{
				source = this.AdaptiveViews().ToList();
			}
			AdaptiveViewModel adaptiveViewModel = source.FirstOrDefault(this.IsCurrentView);
			if (adaptiveViewModel != null)
			{
				return adaptiveViewModel.Name;
			}
			return "";
		}

		public override ValueTuple<string, string, string> GetDisplayInfo(Guid id)
		{
			string text = this.GetAdaptiveViewName();
			if (EStringUtils.HasChars(text))
			{
				// Only non-empty names are bracketed; an empty name stays empty.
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
			// Id and flag are set together so that a single change notification covers both.
			this.AdaptiveViewId = adaptiveViewId;
			this.UsingMatchingSizeView = usingMatchingSizeView;
			this.NotifyChanged();
		}

		public string GetAdaptiveViewKey()
		{
			if (this.UsingMatchingSizeView)
			{
				// Matching-size, default and indexed keys each use a distinct form, so they stay
				// apart from one another.
				return "AV_";
			}
			if (this.AdaptiveViewId == Guid.Empty)
			{
				return null;
			}
			if (this.AdaptiveViewId == AdaptiveViewModel.DefaultViewId)
			{
				return "default";
			}
			if (this.GetDocument() == null || this.GetProject() == null)
			{
				return null;
			}
			List<AdaptiveViewModel> source = this.AdaptiveViews().ToList();
			for (int index = 0; index < source.Count; index++)
			{
				if (source[index].Id == this.AdaptiveViewId)
				{
					// The key derives from the view's position in the list, so reordering views
					// changes the key; null means no view or it is not found.
					return IndexCode.Encode(index, 26u, IndexCode.Ordering.LowerUpperNumbers);
				}
			}
			return null;
		}

		protected override void InvalidateEnabledState()
		{
			base.InvalidateEnabledState();
			// The map is refreshed only while an adaptive view editor is the function editor.
			if (this.GetFunctionEditor() is AdaptiveViewEditor)
			{
				IxMap.Refresh(IxMap.Find(this));
			}
		}

		private bool IsCurrentView(AdaptiveViewModel viewModel)
		{
			return viewModel.Id == this.AdaptiveViewId;
		}
	}
}
