/*
 * A popup search picker: showing it focuses the search field, each text change reruns a search
 * into the results list, and choosing a result hides the popup and raises an event carrying that
 * result's text to handlers held in a weak event. Enter or Escape also hide the popup, and once
 * hidden the results list is passed null.
 */
using System;

namespace SA4
{
    public class cAE : KOt.GOI<GridDefinitions.GridDefinition>
    {
        public class nZW : EventArgs
        {
            private readonly string _text;

            public string nOTf() => _text;

            public nZW(string text)
            {
                Lraj.eraw.uYtZJ6();
                _text = text;
            }
        }

        private readonly nWe.TWr _popup;

        private readonly QTG.zTq _searchField;

        private readonly HAs.HAP _results;

        private readonly WeakEvents.WeakEvent<nZW> _itemChosenHandlers;

        public event EventHandler<nZW> FjBP
        {
            add
            {
                _itemChosenHandlers.Add(value, true);
            }

            remove
            {
                _itemChosenHandlers.Remove(value);
            }
        }

        private void OnItemChosen(nZW args)
        {
            _itemChosenHandlers.Raise(this, args);
        }

        private void OnPopupStateChanged(object sender, EventArgs e)
        {
            // A visible popup leaves the results alone; only a hidden one passes null to them.
            if (_popup.Visible)
            {
                return;
            }
            _results.jZY(null);
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            RunSearch();
        }

        private void RunSearch()
        {
            _results.Search(_searchField.M7Wx(null), "", false);
        }

        public void CjBf()
        {
            _popup.Show();
            // Focus follows Show, so typing goes straight into the search field.
            _searchField.TakeFocus();
        }

        protected internal override void YFvo(P7V.y7K a)
        {
            Quaratia.Constants.AxKeys key = a.sqFb();
            if (key == Quaratia.Constants.AxKeys.Enter || key == Quaratia.Constants.AxKeys.Escape)
            {
                _popup.Hide();
                // Both keys close the popup and call CqFz(true), yet the base handler still runs
                // afterwards.
                a.CqFz(true);
            }
            base.YFvo(a);
        }

        private void OnResultChosen(object sender, HAs.HAP.SZj e)
        {
            // The popup hides before the event is raised, so subscribers see it already closed.
            _popup.Hide();
            OnItemChosen(new nZW(e.sOTP()));
        }

        public void zjBZ(glq.ylu a, Q98.Q9a b, OR9.TRR c, OR9.TRR d, bool e = false)
        {
            _results.djBp(a, b, c, d, e);
        }
    }
}
