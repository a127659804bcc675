/*
 * Lays out a grid of items grouped under collapsible category headers, and creates only the items
 * that fall inside the viewport. Update builds one RZB per source group. It gives each header a
 * running start index, a height from its row count and a top just below the previous header, then
 * calls Arrange. Arrange reuses or creates one header control per visible header and places each
 * header's items into rows of Columns cells. It then removes every shown item it did not place or
 * that fails the viewport test. Setting a source, source changes, scrolling, resizing and header
 * clicks all go through Update, while toggling compact headers calls Arrange directly.
 */
using System;
using System.Collections.Generic;

namespace aVv
{
    public class eVh : Ywq.Gwu
    {
        /// <summary>
        /// Headers in source group order; that order fixes each header's start index and top.
        /// </summary>
        private readonly List<RZB> headers;
        /// <summary>
        /// Keeps header objects across Update runs by category key, so a header keeps its previous
        /// Top and the move of its shown items can be computed from it.
        /// </summary>
        private readonly Dictionary<Guid, RZB> headersByKey;
        /// <summary>
        /// Reused by position: the n-th visible header gets the n-th control, and Arrange creates
        /// missing controls and trims extras.
        /// </summary>
        private readonly List<DVE.AVT> headerControls;
        private Nnt.PnD source;
        private bool compactHeaders;
        private xrnm.wrnp itemSize;
        /// <summary>
        /// Items that exist on screen, keyed by absolute source index, the same numbering as a
        /// header's start index plus offset.
        /// </summary>
        private readonly Dictionary<int, HVP.qV4> shownItems;

        public bool fwA()
        {
            return compactHeaders;
        }

        public void gw6(bool value)
        {
            compactHeaders = value;
            Arrange();
        }

        public eVh()
        {
            headers = new List<RZB>();
            headersByKey = new Dictionary<Guid, RZB>();
            headerControls = new List<DVE.AVT>();
            shownItems = new Dictionary<int, HVP.qV4>();
            itemSize = new xrnm.wrnp(74d, 74d);
        }

        /// <summary>
        /// Cells per row: host width divided by cell width, floored at 1 and then truncated; width
        /// 300 with 74-wide cells gives 4.05, so 4 columns. With no host it is 1.
        /// </summary>
        private int Columns
        {
            get
            {
                if (Host == null)
                {
                    return 1;
                }
                xrnm.wrnp hostSize = Host.RFxg();
                return (int)global::MathUtilities.MathExtensions.Max(hostSize.Width / itemSize.Width, 1d);
            }
        }

        public Nnt.PnD hw9()
        {
            return source;
        }

        /// <summary>
        /// Moves the change handler from the old source to the new one, then resizes without
        /// rebuilding headers.
        /// </summary>
        public void rwm(Nnt.PnD value)
        {
            if (source != null)
            {
                source.LjUi(new EventHandler(OnSourceChanged));
            }
            source = value;
            if (source != null)
            {
                source.EjUR(new EventHandler(OnSourceChanged));
            }
            Update(false, false);
        }

        private void OnSourceChanged(object sender, EventArgs e)
        {
            // Copies the shown items into a list first because RemoveItem edits shownItems, then
            // rebuilds the headers and recomputes the cell size.
            foreach (HVP.qV4 item in FHt.jHD.c2ed<HVP.qV4>(ShownItems))
            {
                RemoveItem(item);
            }
            Update(true, true);
        }

        private void AddItem(HVP.qV4 item)
        {
            shownItems[item.tMA()] = item;
            lYUx(item, true);
        }

        private void RemoveItem(HVP.qV4 item)
        {
            shownItems.Remove(item.tMA());
            nFrK(item);
        }

        /// <summary>
        /// Without a viewport the rect falls back to DrxM.prxs.Mc7t; a header counts as visible
        /// when GOUw finds it overlapping that rect.
        /// </summary>
        private IEnumerable<RZB> VisibleHeaders()
        {
            iw7.tw5 viewport = uYfu;
            DrxM.prxs rect;
            if (viewport == null)
            {
                rect = DrxM.prxs.Mc7t;
            }
            else
            {
                rect = viewport.hYZf();
            }
            return FHt.jHD.G2Em<RZB>(headers, new kHp.VHP<RZB, bool>(header => header.GOUw(rect)));
        }

        private IEnumerable<HVP.qV4> ShownItems
        {
            get
            {
                return shownItems.Values;
            }
        }

        private void Arrange()
        {
            List<RZB> visibleHeaders = FHt.jHD.c2ed<RZB>(VisibleHeaders());
            int index = 0;
            BGc.IGt<HVP.qV4> placedItems = new BGc.IGt<HVP.qV4>();

            foreach (RZB header in visibleHeaders)
            {
                // Maps the offset within the header to a grid cell. For header start 10, item 17
                // and 4 columns, the offset is 7, giving row 1 and column 3, so x is 3 cell widths
                // and y is Top + 30 + one cell height. Each placed item is recorded for the
                // cleanup pass.
                void PlaceItem(HVP.qV4 item)
                {
                    item.Size = itemSize;
                    int offset = item.tMA() - header.EOUX();
                    int row = offset / Columns;
                    int column = offset % Columns;
                    item.Location = new irxv.srxh(column * itemSize.Width, header.Top + 30d + row * itemSize.Height);
                    placedItems.Add(item);
                }

                // A new control gets the click handler and is passed to lYUx once; later passes
                // only update it.
                DVE.AVT control = index < headerControls.Count ? headerControls[index] : null;
                if (control == null)
                {
                    control = new DVE.AVT();
                    headerControls.Add(control);
                    control.eYmH(new EventHandler<P57.H55>(OnHeaderClicked));
                    lYUx(control, true);
                }
                // The category key stored through owb lets OnHeaderClicked find this header again.
                control.Text = fwA() ? header.SOUa().HjmZ() : header.SOUa().jjmf();
                control.AwH(fwA());
                control.ToolTip = header.SOUa().ToolTip;
                control.hww(header.uOUD());
                control.owb(header.SOUa().Key);
                control.gwv(header.cOUz());

                xrnm.wrnp hostSize = Host.RFxg();
                // The strip spans the host width and is 30 high at the header's top; it is
                // re-bounded only when its bounds change.
                DrxM.prxs bounds = new DrxM.prxs(0d, header.Top, hostSize.Width, 30d);
                if (bounds != control.xYLk())
                {
                    control.BYLA(bounds);
                    control.WYUT(false, false);
                }

                DrxM.prxs viewport = uYfu.hYZf();
                if (control.dwW())
                {
                    // Skips rows scrolled above the viewport. With viewport top 500, header top
                    // 100, cell height 74 and 4 columns, (500 - 100 - 30) / 74 truncates to 5
                    // rows, so offsets below 20 are skipped. A header below the viewport top gives
                    // a negative value, which is clamped to 0.
                    int firstOffset = global::MathUtilities.MathExtensions.Max((int)((viewport.Top - header.Top - 30d) / itemSize.Height) * Columns, 0);
                    foreach (int itemIndex in header.jOU8())
                    {
                        // PjUg is only called with indices below source.Count.
                        if (itemIndex < header.EOUX() + firstOffset || itemIndex >= source.Count)
                        {
                            continue;
                        }
                        // Items that already exist are only repositioned, since the cell size or
                        // header top may have changed.
                        if (shownItems.ContainsKey(itemIndex))
                        {
                            PlaceItem(shownItems[itemIndex]);
                            continue;
                        }
                        // A new item is placed before the test so its bounds are known. The first
                        // new item failing EFWK against the viewport ends the loop and is not
                        // added.
                        HVP.qV4 item = source.PjUg(itemIndex);
                        item.dM7();
                        PlaceItem(item);
                        DrxM.prxs itemBounds = item.xYLk();
                        if (!itemBounds.EFWK(viewport))
                        {
                            break;
                        }
                        AddItem(item);
                    }
                }
                else
                {
                    // When dwW reports false, any of this header's items still shown are removed.
                    foreach (HVP.qV4 item in FHt.jHD.c2ed<HVP.qV4>(header.Items(shownItems)))
                    {
                        RemoveItem(item);
                    }
                }
                index = index + 1;
            }

            // Cleanup pass: removes items not placed this time, such as those of headers scrolled
            // away, and placed items that fail EFWK against the viewport.
            foreach (HVP.qV4 item in FHt.jHD.c2ed<HVP.qV4>(ShownItems))
            {
                if (placedItems.Contains(item))
                {
                    DrxM.prxs itemBounds = item.xYLk();
                    if (itemBounds.EFWK(uYfu.hYZf()))
                    {
                        continue;
                    }
                }
                RemoveItem(item);
            }

            // Passes surplus controls to nFrK and drops them from the end, leaving one control per
            // visible header.
            while (headerControls.Count > visibleHeaders.Count)
            {
                DVE.AVT last = FHt.jHD.Last<DVE.AVT>((IList<DVE.AVT>)headerControls);
                nFrK(last);
                FHt.jHD.t2eh<DVE.AVT>(headerControls);
            }
            WYUT(false, false);
        }

        private void OnHeaderClicked(object sender, P57.H55 e)
        {
            Guid key = ((DVE.AVT)sender).XwB();
            RZB header = FHt.jHD.First<RZB>((IEnumerable<RZB>)headers, new kHp.VHP<RZB, bool>(headerInfo => headerInfo.SOUa().Key == key));
            // Toggles expansion, reports the new state for the category to the source, and
            // rebuilds the layout without changing the cell size.
            header.GOUp(!header.uOUD());
            source.jjUq(header.SOUa(), header.uOUD());
            Update(true, false);
        }

        protected override void OFd9(EventArgs e)
        {
            if (uYfu != null)
            {
                uYfu.QYPj(new EventHandler(OnViewportResized));
                uYfu.Scrolled -= new EventHandler<X7B.M70>(OnScrolled);
            }
            base.OFd9(e);
        }

        /// <summary>
        /// Attaches the viewport handlers that OFd9 detaches, widens the control to at least the
        /// host width, and gives its size to the host.
        /// </summary>
        protected override void MFdD(EventArgs e)
        {
            if (uYfu != null)
            {
                uYfu.qYPr(new EventHandler(OnViewportResized));
                uYfu.Scrolled += new EventHandler<X7B.M70>(OnScrolled);
                xrnm.wrnp hostSize = Host.RFxg();
                if (hostSize.Width > Width)
                {
                    hostSize = Host.RFxg();
                    Width = hostSize.Width;
                }
                Host.SYZP(Size);
            }
            base.MFdD(e);
        }

        private void OnScrolled(object sender, X7B.M70 e)
        {
            Update(true, false);
        }

        /// <summary>
        /// Does nothing without a source. The two flags choose whether cells are resized and
        /// headers rebuilt; the total size is recomputed in every case.
        /// </summary>
        private void Update(bool updateItems = true, bool updateItemSize = false)
        {
            if (source == null)
            {
                return;
            }

            if (updateItemSize)
            {
                xrnm.wrnp hostSize = Host.RFxg();
                // Spreads the spare width over the columns: host width 320 gives 4 columns of 74
                // with 24 left over, so 6 extra each and cells 80 wide.
                int columns = (int)(hostSize.Width / 74d);
                int lastIndex = Math.Max(0, source.Count - 1);
                int extraWidth;
                if (columns != 0)
                {
                    hostSize = Host.RFxg();
                    extraWidth = (int)(hostSize.Width % 74d / columns);
                }
                else
                {
                    extraWidth = 0;
                }
                // With more columns than lastIndex, the extra width comes from dividing by
                // lastIndex, capped at 26: width 320 with 3 items gives 320/2 - 74 = 86, capped to
                // 26, so cells are 100 wide. For one item or none, lastIndex is 0; with a positive
                // width the double division gives infinity and the cap applies.
                if (columns > lastIndex)
                {
                    hostSize = Host.RFxg();
                    extraWidth = (int)Math.Min(hostSize.Width / lastIndex - 74d, 26d);
                }
                itemSize = new xrnm.wrnp(74 + extraWidth, itemSize.Height);
            }

            if (updateItems)
            {
                // Only the list is cleared; header objects survive in headersByKey, and their
                // count, expansion and category are refreshed from the source.
                headers.Clear();
                foreach (YnI.mn9 group in source.ujUO())
                {
                    AnR.MnY category = group.xjmb();
                    RZB header = FHt.jHD.G21f<Guid, RZB>(headersByKey, category.Key, null);
                    if (header != null)
                    {
                        header.sOU0(group.pjmC().Count);
                        header.GOUp(source.XjUY(category));
                        header.HOUH(category);
                    }
                    else
                    {
                        header = new RZB(group.xjmb(), group.pjmC(), source.XjUY(category));
                        headersByKey[category.Key] = header;
                    }
                    header.KOQr(source.tjUn(category));
                    headers.Add(header);

                    // The start index is the previous header's start plus its count. For the first
                    // header the nullable sum is null and becomes 0; previous start 0 with 5 items
                    // gives 5.
                    RZB previous = headers.Count != 1 ? headers[FHt.jHD.R21p(headers) - 1] : null;
                    int? previousIndex = previous != null ? previous.EOUX() : (int?)null;
                    int? previousCount = previous != null ? previous.rOUN() : (int?)null;
                    header.LOUB((previousIndex + previousCount).GetValueOrDefault());

                    // Rows are rounded up: 5 items in 4 columns take 2 rows, which is 148 high
                    // with 74-high cells.
                    int rows = (int)Math.Ceiling((double)header.rOUN() / (double)Columns);
                    header.yOQ2(rows * itemSize.Height);

                    // Each header sits 3 below the previous Bottom, truncated to an integer:
                    // previous top 0 and height 30 + 148 put this header at 181. When the top
                    // moves, this header's shown items shift by the same delta.
                    int top = previous != null ? (int)previous.Bottom + 3 : 0;
                    if (!global::MathUtilities.MathExtensions.IsClose(header.Top, top, 1e-05))
                    {
                        double delta = top - header.Top;
                        header.Top = top;
                        foreach (HVP.qV4 item in header.Items(shownItems))
                        {
                            item.Y = item.Y + delta;
                        }
                    }
                }
                Arrange();
            }

            // Height is the sum of header heights plus the 3-unit gaps between them, and width is
            // whole columns of cells. EcIn then adjusts this size against the host size before it
            // goes to the host.
            double height = FHt.jHD.Q2et<RZB, double>(headers, 0d, new lHZ.KHm<double, RZB, double>((total, header) => total + header.Height)) + (headers.Count - 1) * 3;
            Size = new xrnm.wrnp(Columns * itemSize.Width, height);
            if (Host != null)
            {
                iw7.tw5 host = Host;
                xrnm.wrnp size = Size;
                xrnm.wrnp fitted = size.EcIn(Host.RFxg());
                Size = fitted;
                host.SYZP(fitted);
            }
        }

        /// <summary>
        /// Header controls whose width is already close to the host width get exactly that width;
        /// then the cell size and layout are recomputed.
        /// </summary>
        private void OnViewportResized(object sender, EventArgs e)
        {
            xrnm.wrnp hostSize = Host.RFxg();
            double width = hostSize.Width;
            foreach (DVE.AVT control in headerControls)
            {
                if (global::MathUtilities.MathExtensions.IsClose(control.Width, width, 1e-05))
                {
                    control.Width = width;
                    control.WYUT(false, false);
                }
            }
            Update(true, true);
        }

        public void Bwd()
        {
            if (source.Count > 0 && FHt.jHD.F2en<KeyValuePair<int, HVP.qV4>>(shownItems))
            {
                Host.FYT4(irxv.srxh.BcjK);
            }
        }

        /// <summary>
        /// Up and Down move the host by one cell height through FYT4, relative to yFxh. Only Down
        /// marks the event with CqFz(true), and base handling runs in every case.
        /// </summary>
        protected internal override void YFvo(P7V.y7K e)
        {
            if (source != null)
            {
                Quaratia.Constants.AxKeys key = e.sqFb();
                if (key == Quaratia.Constants.AxKeys.Up)
                {
                    Host.FYT4(Host.yFxh() - new irxv.srxh(0d, itemSize.Height));
                }
                else if (key == Quaratia.Constants.AxKeys.Down)
                {
                    Host.FYT4(Host.yFxh() + new irxv.srxh(0d, itemSize.Height));
                    e.CqFz(true);
                }
            }
            base.YFvo(e);
        }

        protected override void JFvA(P57.H55 e)
        {
            Focus();
            base.JFvA(e);
        }

        protected override bool hFdA()
        {
            return false;
        }

        /// <summary>
        /// Layout state for one category group: its category, expansion, the absolute item index
        /// range [start, start + count), a flag, its top and the height of its item rows.
        /// </summary>
        [System.Diagnostics.DebuggerDisplayAttribute("ItemIndex = {ItemIndex}, ItemCount = {ItemCount}, IsExpanded = {IsExpanded}, Cat = {Category.ShortName}")]
        public class RZB
        {
            private AnR.MnY category;
            private bool expanded;
            private int itemIndex;
            private int itemCount;
            private bool flagged;
            private double top;
            private double itemsHeight;

            /// <summary>
            /// Only the list's count is kept.
            /// </summary>
            public RZB(AnR.MnY category, List<GAx.QAb> items, bool expanded)
            {
                HOUH(category);
                sOU0(items.Count);
                GOUp(expanded);
            }

            public AnR.MnY SOUa()
            {
                return category;
            }

            public void HOUH(AnR.MnY value)
            {
                category = value;
            }

            public bool uOUD()
            {
                return expanded;
            }

            public void GOUp(bool value)
            {
                expanded = value;
            }

            public int EOUX()
            {
                return itemIndex;
            }

            public void LOUB(int value)
            {
                itemIndex = value;
            }

            public int rOUN()
            {
                return itemCount;
            }

            public void sOU0(int value)
            {
                itemCount = value;
            }

            /// <summary>
            /// Yields the indices from start through start + count - 1; a count of 0 yields
            /// nothing.
            /// </summary>
            public IEnumerable<int> jOU8()
            {
                for (int i = EOUX(); i < EOUX() + rOUN(); i++)
                {
                    yield return i;
                }
            }

            /// <summary>
            /// Filters any item map by key against this header's index range, so it is used on
            /// shownItems to find this header's items.
            /// </summary>
            public IEnumerable<HVP.qV4> Items(Dictionary<int, HVP.qV4> items)
            {
                IEnumerable<KeyValuePair<int, HVP.qV4>> inRange = FHt.jHD.G2Em<KeyValuePair<int, HVP.qV4>>(items, new kHp.VHP<KeyValuePair<int, HVP.qV4>, bool>(IsInRange));
                kHp.VHP<KeyValuePair<int, HVP.qV4>, HVP.qV4> selector = new kHp.VHP<KeyValuePair<int, HVP.qV4>, HVP.qV4>(item => item.Value);
                return FHt.jHD.Select<KeyValuePair<int, HVP.qV4>, HVP.qV4>(inRange, selector);
            }

            public bool cOUz()
            {
                return flagged;
            }

            public void KOQr(bool value)
            {
                flagged = value;
            }

            public double Top
            {
                get
                {
                    return top;
                }
                set
                {
                    top = value;
                }
            }

            public double lOQO()
            {
                return itemsHeight;
            }

            public void yOQ2(double value)
            {
                itemsHeight = value;
            }

            /// <summary>
            /// A collapsed header is just its 30-high strip; an expanded one adds the row height
            /// set by Update.
            /// </summary>
            public double Height
            {
                get
                {
                    double headerHeight = 30.0;
                    double contentHeight;
                    if (!uOUD())
                    {
                        contentHeight = 0.0;
                    }
                    else
                    {
                        contentHeight = lOQO();
                    }
                    return headerHeight + contentHeight;
                }
            }

            public double Bottom
            {
                get
                {
                    return Top + Height;
                }
            }

            /// <summary>
            /// Uses strict comparisons, so a header that only touches the rect's edge does not
            /// count as overlapping.
            /// </summary>
            public bool GOUw(DrxM.prxs rect)
            {
                if (!(Top < rect.Bottom))
                {
                    return false;
                }
                return Bottom > rect.Top;
            }

            private bool IsInRange(KeyValuePair<int, HVP.qV4> item)
            {
                if (item.Key >= EOUX())
                {
                    return item.Key < EOUX() + rOUN();
                }
                return false;
            }
        }
    }
}
