/*
 * Lets the user pick one item from a checkable list filled from a diagram, with a search box above
 * it that refilters the list as its text changes. InitializeComponents stacks a caption label, the
 * search box and a panel holding the list, and wires both handlers, so the constructor calls it
 * before touching the list. While VMgq is set, OnItemChecked keeps at most one item selected.
 * SubmitButton reads the first item the list reports and writes by checking the item matching a
 * value.
 */
using System;
using System.Linq;

namespace eRg
{
	public class eRU : H4h.k4c
    {
        protected global::MelsaVan.Models.Grid.GridTrackSizeList TMgW;
        protected V0H.TextLabel vMgB;
        private KLX.nLp searchBox;
        public Wej.keC OMgu;
        /// <summary>
        /// Set to true in the constructor, the only place a readonly field can be assigned;
        /// OnItemChecked applies its single-selection rule only while this is true.
        /// </summary>
        protected readonly bool VMgq;

        /// <summary>
        /// The five names that sMgT passes to rJw.PJn.x0my together with the object it is given.
        /// </summary>
        public static readonly string[] HMg4 = new string[] { "Accessibility.helpDescription", "Accessibility.ariaHideDecorator", "Accessibility.excludeFromAccessibility", "Accessibility.itemDecorator", "Accessibility.itemTabStop" };

        private void InitializeComponents()
        {
            TMgW = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            TMgW.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            TMgW.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            V0H.TextLabel temp6Label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            temp6Label.Text = hVv.VV2.DT1g("Page Note");
            temp6Label.Qs8T(true);
            vMgB = temp6Label;
            searchBox = new KLX.nLp(null, true, false, true, Quaratia.Platform.ControlSize.Small, true);
            searchBox.NameProvider = Wej.keC.uyZt;
            searchBox.Margin = new global::Quaratia.RectD(0.0, 10.0, 0.0, 0.0);
            searchBox.FilterTextChanged += OnSearchTextChanged;
            wfu.Ofq temptReferPanel = new wfu.Ofq();
            temptReferPanel.psgq(false);
            temptReferPanel.Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 0.0);
            OMgu = new Wej.keC();
            // Registers OnItemChecked on the list, so each check change goes through the
            // single-selection rule.
            OMgu.iVu(OnItemChecked);
            temptReferPanel.Content = OMgu;
            TMgW.AddControls(new GnV.JnP[] { vMgB, searchBox, temptReferPanel });
            Content = TMgW;
        }

        /// <summary>
        /// The submit button picker of gM2.bM9: the list offers the page's widgets, filled the way
        /// Fyd.hyx.iMZY fills its own list, and only one item stays checked, since SubmitButton
        /// reads a single value.
        /// </summary>
        public eRU(pJE.tJh diagram)
        {
            VMgq = true;
            InitializeComponents();
            // OMgu exists only after InitializeComponents has run; the list is given Vmsi() and
            // the objects from L0wy() before QCRL runs.
            OMgu.tyZ3(diagram.Vmsi());
            OMgu.DiagramObjects = diagram.L0wy();
            OMgu.QCRL();
        }

        private void OnFocusRequested(object a, System.EventArgs b)
        {
            searchBox.Focus();
        }

        protected static bool sMgT(object a)
        {
            return rJw.PJn.x0my(a, HMg4);
        }

        public CF6.oFZ SubmitButton
        {
            // Casts each item from hFD to oeu.Ceq, maps it through VylF and takes the first,
            // giving the default value when hFD yields nothing.
            get { return OMgu.hFD().Select(checkedNode => ((oeu.Ceq)checkedNode).VylF()).FirstOrDefault(); }
            set 
            {
                // A null value returns at once and leaves the current check as it was.
                if (value == null)
                {
                    return;
                }
                var select = OMgu.lyZx(value);
                if (select != null)
                {
                    select.SetButtonState(Quaratia.Platform.ButtonState.Selected);
                }
                // These two calls run whether or not lyZx found a matching item.
                OMgu.SelectFirstEligibleChild();
                OMgu.zHT();
            }
        }

        private void OnItemChecked(object a, fQd.wQx.Pee b)
        {
            var node = (oeu.Ceq)b.ayD2();
            if (G2e.a2K.Selected(node.GetButtonState()) && VMgq)
            {
                // With A checked, checking B leaves B selected and sets A to Unselected;
                // unchecking an item fails the condition above and skips this loop.
                foreach (var n in OMgu.hFD().Where(n => n != node))
                {
                    n.SetButtonState(Quaratia.Platform.ButtonState.Unselected);
                }
            }
        }

        private void OnSearchTextChanged(object a, System.EventArgs b)
        {
            // An empty text gives whatever filter CreateSearchFilter(null) returns, so the list is
            // refiltered on each keystroke.
            OMgu.Search(searchBox.CreateSearchFilter(null), "", false);
        }
    }
}
