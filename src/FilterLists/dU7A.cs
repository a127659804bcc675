/*
 * Builds a list box with a text filter: a grid stacks a filter text box, a label and a
 * ListScrollPanel whose ItemList holds the items. Each edit in the filter box runs
 * OnFilterTextChanged, which stores the text, filters the ItemList with it and raises the weak
 * filterChanged event carrying the text length. An isUpdating flag, changed only through
 * SetUpdating, keeps a change from re-entering that handler. Painting adds a fill behind the
 * filter box and an optional outline around the list panel, and key handling is enabled through
 * KeyboardNavigation. ListBoxItem updates its state only when Selected actually changes.
 */
using AAfl;
using BAW8;
using bVak;
using dLvA;
using dUED;
using f1JK;
using fUQ0;
using gUig;
using iU02;
using KABK;
using AxShape;
using lIy9;
using lLQ0;
using AppUI;
using MUnC;
using NU76;
using pA5n = global::Geometry.Rect;
using S18i;
using V15o;
using WUWq;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YUp2;
using YVS5;
using Quaratia.Constants;
using Quaratia.Platform;
using ListPanels;
using System;
using System.Collections.Generic;

namespace FilterLists
{
    public class FilterableListBox<TItem> : GridDefinition where TItem : YOFg
    {
        private readonly ListScrollPanel<TItem> listPanel;

        public readonly DUQe FilterBox;

        /// <summary>
        /// Created on the first AddFilterChanged call, so it stays null until a handler is added.
        /// </summary>
        private WeakEvent<N15m<int>> filterChanged;

        /// <summary>
        /// Holds the last text taken from FilterBox, or whatever SetFilterText was given, and is
        /// passed to ItemList.Filter.
        /// </summary>
        private string filterText;

        private bool isUpdating;

        private bool showBorder;

        public bool KeyboardNavigation;

        public ItemList<TItem> GetList() {
            return listPanel.ItemList;
        }

        public IEnumerable<TItem> Items {
            get {
                return listPanel.ItemList.Items;
            }
        }

        public override string qLW9() {
            return ELQe.ULf1(30244);
        }

        public FilterableListBox(ListScrollPanel<TItem> panel, bool framed = true) : base()
        {
            DLvO.MTTr();
            // Three row sizes and one column; the three children added below are given in the same
            // order as these rows.
            bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.Fixed(1d, double.MinValue), iU02.GridSize.PUWI });
            iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            listPanel = panel;
            listPanel.ItemList.SUCu(true);
            DUQe d = new DUQe(true, false);
            d.eOsH(BorderStyle.None);
            d.VUvY(ControlSize.RegularTall);
            FilterBox = d;
            if (framed) {
                // Applied only when framed is true; the fourth side gets 0 while the other three
                // get 1.
                FilterBox.KO99(new BoundingBox(1d, 1d, 1d, 0d));
            }
            gUnD label = new gUnD(false);
            label.VUn6(ELQe.ULf1(87578));
            WOFX(new YOFg[] {
                FilterBox,
                label,
                listPanel
            });
            FilterBox.FUv8(new EventHandler(OnFilterTextChanged));
            // Runs whether or not framed is set, so the list outline is on by default.
            SetShowBorder(true);
        }

        public BoundingBox GetListPadding() {
            return GetList().GetItemPadding();
        }

        public void SetListPadding(BoundingBox a) {
            GetList().SetItemPadding(a);
        }

        public void AddFilterChanged(EventHandler<N15m<int>> a) {
            if (filterChanged == null) {
                filterChanged = new WeakEvent<N15m<int>>();
            }
            filterChanged.Add(a, true);
        }

        public void RemoveFilterChanged(EventHandler<N15m<int>> a) {
            // When no handler was ever added, filterChanged is null and the call does nothing.
            filterChanged?.Remove(a);
        }

        public string GetFilterText() {
            return filterText;
        }

        public void SetFilterText(string a) {
            filterText = a;
        }

        private void OnFilterTextChanged(object a, EventArgs b) {
            // Returns early while FilterBox.kUnV is null, before any state changes.
            if (FilterBox.kUnV == null) {
                return;
            }
            // A text change that arrives while an update is in progress is dropped here.
            if (isUpdating) {
                return;
            }
            // SetUpdating and the current flag, which is false at this point, are handed to
            // dVSP.QVS4, and disposing the result ends the update scope.
            using (dVSP.QVS4(new tVal<bool>(SetUpdating), isUpdating)) {
                // The length is read before filtering and becomes the event argument, so typing
                // "ab" raises the event with 2.
                int c = FilterBox.Text.Length;
                SetFilterText(FilterBox.Text);
                GetList().Filter(GetFilterText(), true);
                filterChanged?.Raise(this, new N15m<int>(c));
            }
        }

        public bool GetShowBorder() {
            return showBorder;
        }

        public void SetShowBorder(bool a) {
            showBorder = a;
        }

        public override void OnPaint(i1Ju e) {
            base.OnPaint(e);
            PAk1 g = e.a1Jl();
            // The fill behind the filter box is drawn only when FilterBox.tOHB() returns true.
            if (FilterBox.tOHB()) {
                fABu fill = yUir.zUBD().LL4R();
                g.tFgK(fill.VABz(1d), FilterBox.GO90());
            }
            if (GetShowBorder()) {
                // The outline around the list panel uses the PopupBorderColor of the current
                // style.
                AxLinePen A = new AxLinePen(yUir.zUBD().PopupBorderColor, yUir.Current.gUYf());
                pA5n B = listPanel.GO90();
                // Four points taken from the list panel's rectangle form the path that is drawn as
                // the outline.
                ShapePath k = new ShapePath(new dAPE[] {
                    B.rFN8(),
                    B.SFN2(),
                    B.WFNp(),
                    B.lFNJ()
                });
                g.nFgu(A, k);
            }
        }

        public ControlSize GetFilterControlSize() {
            return FilterBox.kUvB();
        }

        public void SetFilterControlSize(ControlSize a) {
            FilterBox.VUvY(a);
        }

        protected internal override void OL0r(p18b a) {
            if (KeyboardNavigation) {
                // gURk is true only while the key is handled here and is reset to false after the
                // switch.
                GetList().gURk = true;
                AxKeys v = a.Q18m();
                if (v == AxKeys.Enter) {
                    // Enter passes the result of ActivateSelectedItem to J18n instead of a
                    // constant true.
                    a.J18n(GetList().ActivateSelectedItem());
                } else if (v == AxKeys.Escape) {
                    // Escape clears the filter only when FilterBox.tOHB() is true; otherwise J18n
                    // is not called for it.
                    if (FilterBox.tOHB()) {
                        FilterBox.Text = "";
                        FilterBox.COF5();
                        GetList().SU7P();
                        a.J18n(true);
                    }
                } else {
                    switch (v) {
                        case AxKeys.Up:
                            GetList().PageUp();
                            a.J18n(true);
                            break;
                        case AxKeys.PageUp:
                            GetList().PageDown();
                            a.J18n(true);
                            break;
                        case AxKeys.Down:
                            GetList().SelectToLast();
                            a.J18n(true);
                            break;
                        case AxKeys.Left:
                            GetList().SelectToFirst();
                            a.J18n(true);
                            break;
                        case AxKeys.Right:
                            GetList().SelectPrevious();
                            a.J18n(true);
                            break;
                        case AxKeys.PageDown:
                            GetList().SelectNext();
                            a.J18n(true);
                            break;
                        default:
                            break;
                    }
                }
                GetList().gURk = false;
            }
            // The base handler runs for every key, whether or not KeyboardNavigation is set or the
            // key was handled above.
            base.OL0r(a);
        }

        private void SetUpdating(bool a) {
            isUpdating = a;
        }
    }
}

namespace ListPanels
{
    public class ListScrollPanel<TItem> : JUpJ where TItem : YOFg
    {
        public readonly ItemList<TItem> ItemList;

        public ListScrollPanel(string a) : base(a, false, false, default(IAppWindow))
        {
            DLvO.MTTr();
            // The ItemList is configured, then set as the scroll panel's Content, so the panel
            // scrolls the list.
            ItemList<TItem> b = new ItemList<TItem>(true);
            b.TUCs(true);
            b.wUCT(false);
            b.RURK = false;
            b.sUCy(true);
            ItemList = b;
            Content = ItemList;
            eUzG(true);
            eOsH(Quaratia.Platform.BorderStyle.None);
            // A zero BoundingBox and BorderStyle.None leave no frame or inset around the list.
            SUzs(new BoundingBox(0.0));
            RO9Q(Width);
            Width = Width;
        }
    }
}

namespace ListItems
{
    public class ListBoxItem<TItem> : iUEk<TItem> where TItem : YOFg
    {
        private bool selected;

        public bool Selected {
            private get {
                return selected;
            }
            set {
                // Assigning the current value returns early, so DLlo and COF6 run only on a real
                // change.
                if (selected == value) {
                    return;
                }
                selected = value;
                DLlo(value ? ELQe.ULf1(31606) : ELQe.ULf1(29872));
                COF6(true, false);
            }
        }

        public double MeasureWidth() {
            BoundingBox a = Padding;
            // The width is the horizontal padding plus the AO9o measure of child 0.
            return a.Width + mOFa(0).AO9o();
        }
    }
}
