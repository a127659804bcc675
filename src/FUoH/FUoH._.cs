/*
 * Keeps a single selected kUwt among a group of buttons and raises a weakly held selection-changed
 * event. Buttons join through uUoi, either directly, through gUoj or GUob, or by being gathered
 * from the content passed to SLpZ. Each joined button's own selection change is routed to bUow,
 * which clears the previous button's Selected flag, records the new one and notifies handlers.
 * WUon keeps the joined buttons in join order for index lookups.
 */
using AUwd;
using B148;
using lIy9;
using System;
using XOFN;
using eVaz;
using System.Collections;
using System.Collections.Generic;
namespace FUoH
{
	public class WUo9 : vUEa.oUEl, IEnumerable<kUwt>, IEnumerable
	{
		private readonly WeakEvent<r144> selectionChangedHandlers;

		private kUwt selectedButton;

		public readonly List<kUwt> WUon;

		public void IUoh(EventHandler<r144> handler)
		{
			selectionChangedHandlers.Add(handler, true);
		}

		public void pUoo(EventHandler<r144> handler)
		{
			selectionChangedHandlers.Remove(handler);
		}

		private void OnSelectionChanged(r144 e)
		{
			selectionChangedHandlers.Raise(this, e);
		}

		public kUwt JUoE()
		{
			return selectedButton;
		}

		/// <summary>
		/// Passing the current button returns with no event. Otherwise, selecting A then B sets
		/// A.Selected to false, stores B and raises the event with B. The new button's Selected
		/// flag is not set here, and passing null clears the selection.
		/// </summary>
		public void bUow(kUwt button)
		{
			if (selectedButton == button)
			{
				return;
			}
			if (selectedButton != null)
			{
				selectedButton.Selected = false;
			}
			selectedButton = button;
			OnSelectionChanged(new r144(button));
		}

		/// <summary>
		/// Gives -1 when nothing is selected or when the selected button never joined WUon.
		/// </summary>
		public int MUod()
		{
			return WUon.IndexOf(JUoE());
		}

		public void gUoj(params kUwt[] radioButtons)
		{
			GUob(radioButtons);
		}

		public void GUob(IEnumerable<kUwt> buttons)
		{
			if (buttons != null)
			{
				using (VOFf(true))
				{
					using IEnumerator<kUwt> enumerator = buttons.GetEnumerator();
					while (enumerator.MoveNext())
					{
						kUwt current = enumerator.Current;
						uUoi(current);
					}
				}
			}
		}

		/// <summary>
		/// A button already marked Selected takes over the selection as it joins, and WUon gets it
		/// only once however often it joins.
		/// </summary>
		public void uUoi(kUwt button)
		{
			button.uUtw(OnButtonSelectedChanged);
			if (button.Selected)
			{
				bUow(button);
			}
			if (!WUon.Contains(button))
			{
				WUon.Add(button);
			}
		}

		private void OnButtonSelectedChanged(object sender, EventArgs e)
		{
			kUwt button = (kUwt)sender;
			if (button.Selected)
			{
				bUow(button);
			}
		}

		protected override void SLpZ(r144 e)
		{
			YOFg content = e.o147();
			IEnumerable<kUwt> buttons = FindRadioButtons(content);
			mVap.IsEmpty(buttons);
			foreach (kUwt item in buttons)
			{
				uUoi(item);
			}
			BO9L(content.PO9q());
			content.rOHf(OnContentChanged);
			base.SLpZ(e);
		}

		/// <summary>
		/// Detaches the content handler that SLpZ attached.
		/// </summary>
		protected override void rLpS(r144 e)
		{
			e.o147().zOHv(OnContentChanged);
			base.rLpS(e);
		}

		private void OnContentChanged(object sender, EventArgs e)
		{
			BO9L(Content.PO9q());
		}

		private IEnumerable<kUwt> FindRadioButtons(YOFg root)
		{
			List<kUwt> list = new List<kUwt>();
			CollectRadioButtons(root, list);
			return list;
		}

		/// <summary>
		/// Descent stops at each kUwt found, so buttons nested inside another button are not
		/// collected.
		/// </summary>
		private void CollectRadioButtons(YOFg element, List<kUwt> result)
		{
			kUwt button = element as kUwt;
			if (button != null)
			{
				result.Add(button);
				return;
			}
			foreach (YOFg item in element.mOsB())
			{
				CollectRadioButtons(item, result);
			}
		}

		public IEnumerator<kUwt> GetEnumerator()
		{
			foreach (kUwt button in mOsB())
			{
				yield return button;
			}
		}

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Together with the IEnumerable implementation, this lets the group be filled with
		/// collection-initializer syntax.
		/// </summary>
		public void Add(kUwt button)
		{
			vOFS(button, true);
		}
	}
}
