/*
 * Wraps adaptive views in selectable item observers and collects them in a list that raises one
 * selection event. Any property change on an item is forwarded through a single notifier with the
 * list as sender, so handlers added with AddSelectionChangedHandler fire. Selected view ids are
 * read from and written to the items' Selected flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.WindowlessControls;
using Quaratia.WindowlessControls.OData;
using System.Windows.Forms;
using Quaratia.Platform;

namespace Quaratia.Adaptive {
	public class AdaptiveViewSelectorItemObserver : ObservableObject {
		private readonly IAdaptiveWord _view;

		public AdaptiveViewSelectorItemObserver(IAdaptiveWord view) {
			_view = view;
		}

		public IAdaptiveWord AdaptiveView { get { return _view; } }
	}

	public class AdaptiveViewSelectorObserver : ObservableList<AdaptiveViewSelectorItemObserver> {
		private readonly ChangeNotifier winStateC;

		public AdaptiveViewSelectorObserver() {
			winStateC = new ChangeNotifier();
			ItemPropertyChanged += OnItemPropertyChanged;
		}

		private void OnItemPropertyChanged(object sender, ItemEventArgs<AdaptiveViewSelectorItemObserver> e) {
			winStateC.Raise(this, EventArgs.Empty);
		}

		public IEnumerable<IAdaptiveWord> AdaptiveViews {
			set {
				// Appends one item per view after any existing items; the list is not cleared
				// first.
				foreach (var item in value) {
					Add(new AdaptiveViewSelectorItemObserver(item));
				}
			}
		}

		public IEnumerable<Guid> GetSelectedAdaptiveViewIds() {
			// The query is deferred, so the ids reflect selection when enumerated, not when this
			// is called.
			return Items.Where((observer) => observer.Selected).Select((observer) => observer.AdaptiveView.Id);
		}

		public void SetSelectedAdaptiveViewIds(IEnumerable<Guid> value) {
			// Only turns selection on: items not in value keep their current Selected state.
			foreach (var item in Items.Where((observer) => value.Contains(observer.AdaptiveView.Id))) {
				item.Selected = true;
			}
		}

		public void AddSelectionChangedHandler(EventHandler value) {
			winStateC.Add(value, true);
		}

		public void RemoveSelectionChangedHandler(EventHandler value) {
			winStateC.Remove(value);
		}
	}
}
