/*
 * Builds a form with a title, a fixed four-entry drop-down, three groups of paired options and two
 * text labels, then turns the user's choices into a query string and a boolean. BuildLayout
 * creates every control and keeps the drop-down and all six options in fields, so it must run
 * before OnConfirm, which reads them. OnConfirm joins the drop-down's current value, one piece for
 * the type group, one for the order group and a fixed suffix, stores the result in queryValue, and
 * copies the flag-on option's state into flagValue. Both results are read and written only through
 * the accessor methods.
 */
using AUwd;
using Quaratia;
using BAW8;
using CNUY;
using hOM0;
using hUl8;
using nUd5;
using vUEa;
using XOFN;

namespace pNWv
{
    public class fNWf : lNUB
    {
        /// <summary>
        /// Kept in a field so OnConfirm can read the chosen entry; the other widgets built in
        /// BuildLayout are locals.
        /// </summary>
        private Quaratia.Components.ComboBox searchBox;
        private kUwt typeFirstOption;
        private kUwt typeSecondOption;
        private kUwt orderFirstOption;
        private kUwt orderSecondOption;
        private kUwt flagOffOption;
        private kUwt flagOnOption;
        
        /// <summary>
        /// Set by OnConfirm from flagOnOption.Selected; stays false until then.
        /// </summary>
        private bool flagValue;
        
        /// <summary>
        /// Holds the string OnConfirm builds; null until OnConfirm or iNWS assigns it.
        /// </summary>
        private string queryValue;
        
        /// <summary>
        /// Creates the controls top-down, then nests them bottom-up: option rows into containers,
        /// containers into groups, and everything into rootLayout, which becomes Content.
        /// </summary>
        private void BuildLayout()
        {
            wOMe rootLayout = new wOMe(true, 0d, true, null);
            rootLayout.IOM4(10d);
            nUd5.yUdP titleLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175692));
            nUd5.yUdP searchLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            searchLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175786));
            // The negative last box value pulls the search label closer to the drop-down beneath
            // it.
            searchLabel.KO99(new BoundingBox(0d, 0d, 0d, -5d));
            oUEl searchLayout = new oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, new BoundingBox());
            searchLayout.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            searchLayout.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            Quaratia.Components.ComboBox searchWidget = new Quaratia.Components.ComboBox();
            searchWidget.RO9Q(200d);
            // Four fixed entries whose display text comes from looked-up strings passed through
            // UIVh; the entry returned by gOra is what starts the query in OnConfirm.
            searchWidget.PONF(new string[] {
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175812)),
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175828)),
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175842)),
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175850))});
            // Not editable, so the value OnConfirm reads is one of the four entries rather than
            // free text.
            searchWidget.IsEditable = false;
            searchWidget.OpenOnClick = true;
            // Index 0 preselects the first entry, so the query has a defined start even if the
            // user never opens the list.
            searchWidget.MOrh(0);
            this.searchBox = searchWidget;
            hUl8.cUl4 typeGroup = new hUl8.cUl4();
            typeGroup.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175866));
            FUoH.WUo9 typeContainer = new FUoH.WUo9();
            wOMe typeRow = new wOMe(true, 0d, true, null);
            typeRow.IOM4(5d);
            typeRow.Vertical = false;
            kUwt typeFirst = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            typeFirst.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156990));
            // The first option of each pair starts selected, so with no user action OnConfirm
            // takes the first branch of both the type and order checks and flagValue becomes
            // false.
            typeFirst.Selected = true;
            this.typeFirstOption = typeFirst;
            kUwt typeSecond = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            typeSecond.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157010));
            this.typeSecondOption = typeSecond;
            hUl8.cUl4 orderGroup = new hUl8.cUl4();
            orderGroup.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175892));
            FUoH.WUo9 orderContainer = new FUoH.WUo9();
            wOMe orderRow = new wOMe(true, 0d, true, null);
            orderRow.IOM4(5d);
            orderRow.Vertical = false;
            kUwt orderFirst = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            orderFirst.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175930));
            orderFirst.Selected = true;
            this.orderFirstOption = orderFirst;
            kUwt orderSecond = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            orderSecond.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175950));
            this.orderSecondOption = orderSecond;
            hUl8.cUl4 flagGroup = new hUl8.cUl4();
            flagGroup.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117360));
            FUoH.WUo9 flagContainer = new FUoH.WUo9();
            wOMe flagColumn = new wOMe(true, 0d, true, null);
            flagColumn.IOM4(5d);
            wOMe flagRow = new wOMe(true, 0d, true, null);
            flagRow.IOM4(5d);
            flagRow.Vertical = false;
            kUwt flagOff = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            flagOff.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175978));
            flagOff.Selected = true;
            this.flagOffOption = flagOff;
            kUwt flagOn = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            flagOn.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176008));
            this.flagOnOption = flagOn;
            nUd5.yUdP flagNote = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            flagNote.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176032));
            nUd5.yUdP footerLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            footerLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176132));
            flagRow.WOFX(new YOFg[] { this.flagOffOption, this.flagOnOption });
            // The flag column stacks the option row above flagNote, unlike the type and order
            // groups, which hold only their option row.
            flagColumn.WOFX(new YOFg[] { flagRow, flagNote });
            flagContainer.vOFS(flagColumn, true);
            flagGroup.vOFS(flagContainer, true);
            orderRow.WOFX(new YOFg[] { this.orderFirstOption, this.orderSecondOption });
            orderContainer.vOFS(orderRow, true);
            orderGroup.vOFS(orderContainer, true);
            typeRow.WOFX(new YOFg[] { this.typeFirstOption, this.typeSecondOption });
            typeContainer.vOFS(typeRow, true);
            typeGroup.vOFS(typeContainer, true);
            searchLayout.vOFS(this.searchBox, true);
            // Adds the children in display order from title to footer.
            rootLayout.WOFX(new YOFg[] { titleLabel, searchLabel, searchLayout, typeGroup, orderGroup, flagGroup, footerLabel });
            this.Content = rootLayout;
        }
        
        /// <summary>
        /// The four methods below are plain get/set pairs over flagValue and queryValue, with no
        /// checks.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public bool iNW0()
        {
            return this.flagValue;
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void PNWW(bool value)
        {
            this.flagValue = value;
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public string HNWZ()
        {
            return this.queryValue;
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void iNWS(string value)
        {
            this.queryValue = value;
        }
        
        /// <summary>
        /// Builds the query by plain concatenation in a fixed order: drop-down value, type piece,
        /// order piece, suffix. It does not read orderSecondOption or typeSecondOption directly;
        /// their state counts only through the first option of each pair being unselected.
        /// </summary>
        private void OnConfirm(object sender, O155.J15P e)
        {
            string sortStrBuilder = this.searchBox.gOra();
            // Appends the raw looked-up string for the same key the type option labels use,
            // without the UIVh pass applied to the label text.
            if (this.typeFirstOption.Selected)
            {
                sortStrBuilder = sortStrBuilder + lLQ0.ELQe.ULf1(156990);
            }
            else
            {
                sortStrBuilder = sortStrBuilder + lLQ0.ELQe.ULf1(157010);
            }
            // The else branch covers any state where orderFirstOption is not selected.
            if (this.orderFirstOption.Selected)
            {
                sortStrBuilder = sortStrBuilder + lLQ0.ELQe.ULf1(175930);
            }
            else
            {
                sortStrBuilder = sortStrBuilder + lLQ0.ELQe.ULf1(176484);
            }
            // The suffix is appended on every call, whatever was chosen.
            sortStrBuilder = sortStrBuilder + lLQ0.ELQe.ULf1(152876);
            this.iNWS(sortStrBuilder);
            // Only flagOnOption is read; if neither flag option is selected, the result is false,
            // the same as choosing flagOffOption.
            this.PNWW(this.flagOnOption.Selected);
        }
    }
}
