using System;
using System.Collections.Generic;
using System.Linq;
using Eff;
using GnV;
using MelsaVan.Models.Grid;
using Quaratia.Platform;
using Quaratia.RP.Native.Grid;

namespace SnU
{
    /// <summary>
    /// Tab view: a strip with the tab button group above one page at a time; the page shown is the
    /// one at the selected tab's index. Build A holds it as zOqj.GOqH, the readable files as
    /// MelsaVan.CustomControls.AxModernTabHandleMulti.
    /// </summary>
    public class wnp<T> : GridTrackSizeList where T : fnH.qnx<wfO>
    {
        private readonly nth.VtB<T> tabStrip;
        private T tabControl;
        private List<JnP> pages;
        private readonly rVz.qVm selectedTabChanged;
        private int index;

        public wnp(bool autoWidth = false, LayoutAlignment alignment = LayoutAlignment.Center)
        {
            pages = new List<JnP>();
            selectedTabChanged = new rVz.qVm();
            // The strip row fits the tabs and the page row takes the rest.
            nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion });
            Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
            tabStrip = new nth.VtB<T>(autoWidth ? LayoutAlignment.Fill : alignment, LayoutAlignment.Top, default(global::Quaratia.RectD));
            AddControl(tabStrip, true);
        }

        public override void Dispose()
        {
            // The page shown is a child and goes with the base disposal; only the hidden pages are
            // disposed here.
            base.Dispose();
            foreach (JnP page in Pages.Where(IsNotSelectedPage))
            {
                page.Dispose();
            }
            pages.Clear();
        }

        /// <summary>
        /// Sets the tab button group; its selection drives the selected index.
        /// </summary>
        protected void Csbs(T value)
        {
            tabControl = value;
            tabControl.Rslt(ControlContext.Tab);
            tabControl.Dsla(Tabs_SelectionChanged);
        }

        public void AsbW(ControlSize value)
        {
            tabControl.bsIL(value);
        }

        /// <summary>
        /// Readable twin: TabWidthsLocked. Guess: of the two flag setters this is the first.
        /// </summary>
        public void Nsbn(bool value)
        {
            tabControl.SetWidthsLocked(value);
        }

        /// <summary>
        /// Readable twin: ActiveTabHighlight.
        /// </summary>
        public void csbY(bool value)
        {
            tabControl.SetActiveHighlight(value);
        }

        /// <summary>
        /// Replaces the tabs with one text tab for each string.
        /// </summary>
        public void asbR(IEnumerable<string> value)
        {
            Esbk(value.Select(CreateTextTab));
        }

        public void Esbk(IEnumerable<wfO> value)
        {
            using (tabControl.BeginUpdateScope(true))
            {
                tabControl.UsI7(value.ToArray());
                // Reapplies the current selection to the new tabs, so index must be a valid
                // position in the new list.
                tabControl.JsI6(index);
                tabStrip.Content = tabControl;
            }
        }

        private void Tabs_SelectionChanged(object sender, EventArgs e)
        {
            esb9(tabControl.msIY());
        }

        /// <summary>
        /// The size of the tab strip.
        /// </summary>
        public global::Quaratia.SizeD esbZ()
        {
            return tabStrip.Size;
        }

        /// <summary>
        /// Hides or shows the tab of a page; pages and tabs are matched by position.
        /// </summary>
        public void qsCz(JnP page, bool visible)
        {
            tabControl.GetControl(pages.IndexOf(page)).Visible = visible;
        }

        public IEnumerable<JnP> Pages
        {
            get
            {
                return pages;
            }
            set
            {
                pages = new List<JnP>();
                foreach (JnP page in value)
                {
                    // Every page takes the page cell, so adding one replaces the page shown.
                    fnN.xn3.TsF3<int>(page, GridLayout.RowProperty, 1);
                    fnN.xn3.TsF3<int>(page, GridLayout.ColumnProperty, 0);
                    pages.Add(page);
                }
                // The selected index must already exist in the new list; pages other than the
                // selected one are stored but not added as children.
                AddControl(pages[osbd()], true);
            }
        }

        /// <summary>
        /// Adds a SelectedTabChanged handler.
        /// </summary>
        public void ksbr(EventHandler handler)
        {
            selectedTabChanged.Add(handler, true);
        }

        public int osbd()
        {
            return index;
        }

        public void esb9(int value)
        {
            // Returning early keeps the event from firing when the selection does not change.
            if (index == value)
            {
                return;
            }
            index = value;
            // The group unchecks the previous tab itself.
            tabControl.JsI6(index);
            // Pages must line up with the tabs, since the same value indexes both lists.
            AddControl(pages[value], true);
            selectedTabChanged.Raise(this, EventArgs.Empty);
        }

        public JnP jsbF()
        {
            return pages[osbd()];
        }

        public void EsbV(JnP value)
        {
            // IndexOf gives -1 for a page not in the list, which then fails in the tab lookup.
            esb9(pages.IndexOf(value));
        }

        public string lsbf()
        {
            wfO tab = (wfO)tabControl.GetControl(osbd());
            // Tabs with only an image may have no text, so the tooltip stands in as the name.
            if (!string.IsNullOrEmpty(tab.Text))
            {
                return tab.Text;
            }
            return tab.ToolTip;
        }

        public void dsb5(string value)
        {
            foreach (wfO tab in tabControl)
            {
                // The first tab whose text or tooltip matches is used; when none matches, the
                // selection stays as it is.
                if (tab.Text == value || tab.ToolTip == value)
                {
                    esb9(tabControl.IndexOfControl(tab));
                    return;
                }
            }
        }

        /// <summary>
        /// Adds to the list only; the page is not added as a child until it is selected.
        /// </summary>
        public void LsbM(JnP page)
        {
            pages.Add(page);
        }

        public void nsCL(string name, bool enabled)
        {
            foreach (wfO tab in tabControl)
            {
                if (tab.Text == name || tab.ToolTip == name)
                {
                    tab.SetActive(enabled);
                    return;
                }
            }
        }

        private bool IsNotSelectedPage(JnP page)
        {
            return page != jsbF();
        }

        private wfO CreateTextTab(string text)
        {
            return new wfO(text, ControlSize.Regular, false, true, ControlContext.Tab);
        }
    }
}
