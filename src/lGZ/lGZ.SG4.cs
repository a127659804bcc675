/*
 * A searchable link popup: text changes rerun the search over the link list, and choosing an entry
 * hides the popup and raises OpenLinkEvent with the entry's InsertText. Enter or Escape also hide
 * it, and the list gets NFg(null) once the popup is not visible.
 */
using System;

namespace lGZ
{
	public class SG4 : nth.VtB<global::MelsaVan.Models.Grid.GridTrackSizeList>
	{
		/// <summary>
		/// Event payload holding the chosen entry's text, read back through xyF5.
		/// </summary>
		public class Yew : EventArgs
		{
			private readonly string link;

			public Yew(string link)
			{
				VxDz.txDm.oWct5B();
				this.link = link;
			}

			public string xyF5()
			{
				return link;
			}
		}

		private readonly nfA.afH popup;

		private readonly QuaratiaRP.SearchTreeView searchBox;

		private readonly Quaratia.DocumentPanel.FunctionListTree linkList;

		private readonly global::Events.WeakEvent<Yew> openLinkHandlers;

		public event EventHandler<Yew> OpenLinkEvent
		{
			add
			{
				openLinkHandlers.Add(value, true);
			}
			remove
			{
				openLinkHandlers.Remove(value);
			}
		}

		private void RaiseOpenLink(Yew args)
		{
			openLinkHandlers.Raise(this, args);
		}

		private void OnPopupChanged(object sender, EventArgs e)
		{
			if (!popup.Visible)
			{
				linkList.NFg(null);
			}
		}

		private void OnSearchTextChanged(object sender, EventArgs e)
		{
			RunSearch();
		}

		private void RunSearch()
		{
			// A fresh filter is built from the search box on every call, so results always follow
			// its current text.
			linkList.Search(searchBox.CreateSearchFilter(null), "", false);
		}

		public void Nt6z()
		{
			popup.Show();
			searchBox.mCDS();
		}

		protected internal override void OnKeyStroke(Cvq.gv7 a)
		{
			Quaratia.Constants.AxKeys aXKeys = a.ivPu();
			if (aXKeys == Quaratia.Constants.AxKeys.Enter || aXKeys == Quaratia.Constants.AxKeys.Escape)
			{
				popup.Hide();
				// Base handling still runs after RvPa(true).
				a.RvPa(true);
			}
			base.OnKeyStroke(a);
		}

		private void OnLinkChosen(object sender, Quaratia.DocumentPanel.FunctionListTree.FunctionSelectedEventArgs e)
		{
			popup.Hide();
			// The popup is hidden before subscribers are notified.
			RaiseOpenLink(new Yew(e.InsertText));
		}

		public void jtrt(dml.smr source, lFX.aFp page, UJo.BJY first, UJo.BJY second, bool flag = false)
		{
			linkList.UpdateDynamicCategories(source, page, first, second, flag);
		}
	}
}
