/*
 * Builds a list of dynamic panels with one clickable labelled item per panel, sizes the list from
 * its widest item, and raises a selection event when an item or its label is clicked. scP0 is the
 * entry point: it resets the shared content width, stores the panels and creates items through
 * CreateItem, which shortens each label via GetDisplayText and widens contentWidth as it goes. The
 * click handlers map the clicked item back to a panel by its position in Items, so panels and
 * Items must stay in the same order. Handlers subscribe through CcPk and LcP7 to a weak event that
 * is created on the first subscription.
 */
using System;

using System.Linq;

using System.Collections.Generic;

using Size2D = global::Geometry.Size2D;

namespace kcPn
{
    public class FcPv : yU6B.OU6i
    {
        private static readonly BAW8.BoundingBox ItemMargin;
        private static readonly double TruncateMinWidth;

        static FcPv()
        {
            dLvA.DLvO.MTTr();
            ItemMargin = new BAW8.BoundingBox(10.0, 2.0, 0.0, 2.0);
            // Text narrower than this, indent included, is never shortened; the value is 190 minus
            // 118 minus the margin width.
            TruncateMinWidth = 190.0 - (118.0 + ItemMargin.Width);
        }

        /// <summary>
        /// Width of the widest item so far, indent and margins included; scP0 resets it to zero and
        /// CreateItem raises it.
        /// </summary>
        private double contentWidth;
        private bool isScrollable;
        private lIy9.WeakEvent<V15o.N15m<Quaratia.DocumentModel.Objects.DynamicPanel>> panelSelected;
        private List<Quaratia.DocumentModel.Objects.DynamicPanel> panels;

        public FcPv() : base()
        {
            panels = new List<Quaratia.DocumentModel.Objects.DynamicPanel>();
            this.NUzB(false);
            this.eUzG(false);
            this.EUPa(true);
            this.pUP6(true);
            this.aUP2(false);
            this.TUPF(false);
            this.tU5x(false);
            this.LUPt(ItemMargin);
        }

        public void scP0(IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> dynamicPanels)
        {
            this.gU6a();
            // Reset before the items are built, because CreateItem only ever raises contentWidth
            // through Math.Max.
            this.SetContentWidth(0.0);
            this.panels = eVaz.mVap.lVD1(eVaz.mVap.JVRQ(dynamicPanels));
            // Set before the items are created, because GetDisplayText reads it.
            this.isScrollable = (panels.Count > 10);
            var items = eVaz.mVap.Select<Quaratia.DocumentModel.Objects.DynamicPanel, XOFN.YOFg>(this.panels, this.CreateItem);
            this.GU6p(items);
            double x = Math.Min(Math.Max(this.rcPK(), 190), 270);
            // The visible width is contentWidth clamped to 190..270, and at most 10 rows of 28
            // show; 12 panels give a height of 280, while DU5J below gets 336.
            this.Size = new Size2D(x, Math.Min(this.panels.Count(), 10) * 28);
            this.DU5J.Size = new Size2D(Math.Max(this.rcPK(), 190), this.panels.Count() * 28);
            double x2 = this.rcPK() - 2;
            double y;
            // With 12 panels the scrollable branch gives 336 + 9 = 345; a list of 12 rows that did
            // not scroll would get 334.
            if (!isScrollable)
            {
                y = (double)(this.DU5J.Height - 2);
            }
            else
            {
                y = (double)(this.DU5J.Height + 9);
            }
            this.IUzW(new Size2D(x2, y));
        }

        public double rcPK()
        {
            return this.contentWidth;
        }

        private void SetContentWidth(double width)
        {
            this.contentWidth = width;
        }

        public void CcPk(EventHandler<V15o.N15m<Quaratia.DocumentModel.Objects.DynamicPanel>> oArg)
        {
            // Created on the first subscription; until then LcP7 and OnPanelSelected do nothing.
            if (panelSelected == null) panelSelected = new lIy9.WeakEvent<V15o.N15m<Quaratia.DocumentModel.Objects.DynamicPanel>>();
            panelSelected.Add(oArg, true);
        }
        public void LcP7(EventHandler<V15o.N15m<Quaratia.DocumentModel.Objects.DynamicPanel>> oArg)
        {
            if (panelSelected != null) panelSelected.Remove(oArg);
        }

        void OnPanelSelected(V15o.N15m<Quaratia.DocumentModel.Objects.DynamicPanel> args)
        {
            if (panelSelected != null) panelSelected.Raise(this, args);
        }

        XOFN.YOFg CreateItem(Quaratia.DocumentModel.Objects.DynamicPanel panel, int index)
        {
            oOIL.zOIq label = new oOIL.zOIq(pU1q.HU1M.dynamic_panel_icon,
                                                                            this.GetDisplayText(panel, Math.Min(index, 10)),
                                               Quaratia.Platform.Position.Left,
                                               5,
                                               Quaratia.Platform.ControlSize.Regular);
            label.jLZp("Selected25");
            label.JOyk(false);
            label.rOyC(false);
            label.dOIW(current => gUig.yUir.zUBD().PanelUIColor.pABp());
            label.EO9n(24);
            label.GOLJ(OnLabelClick);
            vUEa.oUEl tuple = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            // Each item is indented 10 more than the one before it, so index 3 starts 30 in.
            tuple.Padding = new BAW8.BoundingBox((double)(index * 10), 0, 0, 0);
            tuple.Content = label;
            // Keeps the widest item: a label of width 150 at index 3 gives 150 + 30 + 18 plus the
            // margin width.
            SetContentWidth(Math.Max(this.rcPK(), label.Width + (double)(index * 10) + 13 + 5 + ItemMargin.Width));
            tuple.GOLJ(OnItemClick);
            return tuple;
        }

        string GetDisplayText(Quaratia.DocumentModel.Objects.DynamicPanel panel, int depth)
        {
            string ellipsis = lLQ0.ELQe.ULf1(30980);
            if (this.isScrollable && depth >= 10)
            {
                depth = 10;
            }
            // Depth 2 gives 20 + 13 + 5 plus the margin width.
            double indent = depth * 10 + 13 + 5 + ItemMargin.Width;
            string name = panel.DisplayName;
            string stateName = panel.CurrentPanelState.Name;
            bool nameTruncated = false;
            bool stateTruncated = false;

            Size2D size = XOFN.YOFg.bOFb(name + " - " + stateName, oOIL.zOIq.CO1z, 10000d, true);
            double width = size.Width + indent;

            // Shortens only while the text is at least TruncateMinWidth wide and wider than the
            // 270 left after the indent; the state name loses characters first, then the name, and
            // neither is cut to 10 characters or fewer.
            while (TruncateMinWidth <= width && width > 270 - indent)
            {
                if (stateName.Length > 10)
                {
                    // Trim can remove more than one character when it exposes trailing whitespace.
                    stateName = stateName.Remove(stateName.Length - 1).Trim();
                    stateTruncated = true;
                }
                else if (name.Length > 10)
                {
                    name = name.Remove(name.Length - 1).Trim();
                    nameTruncated = true;
                }
                else
                {
                    break;
                }
                // Remeasures with the suffixes in place, so the loop tests the width of the text
                // as it will be shown.
                size = XOFN.YOFg.bOFb(name + (nameTruncated ? ellipsis : "") + " - " + stateName + (stateTruncated ? ellipsis : "") + ellipsis, base.Font, 10000d, true);
                width = size.Width + indent;
            }

            if (nameTruncated)
            {
                name = name + ellipsis;
            }
            if (stateTruncated)
            {
                stateName = stateName + ellipsis;
            }
            return name + " - " + stateName;
        }

        void OnItemClick(object sender, b14t.c14w e)
        {
            // The item's position in Items is the panel's index, because the items were created
            // from panels in the same order.
            Quaratia.DocumentModel.Objects.DynamicPanel id = this.panels[eVaz.mVap.eVRb<XOFN.YOFg>(this.Items, (XOFN.YOFg)sender)];
            this.OnPanelSelected(new V15o.N15m<Quaratia.DocumentModel.Objects.DynamicPanel>(id));
        }
        void OnLabelClick(object sender, b14t.c14w e)
        {
            // The sender here is the label, so vO9I() gives the value that is looked up in Items.
            Quaratia.DocumentModel.Objects.DynamicPanel id = this.panels[eVaz.mVap.eVRb<XOFN.YOFg>(this.Items, ((XOFN.YOFg)sender).vO9I())];
            this.OnPanelSelected(new V15o.N15m<Quaratia.DocumentModel.Objects.DynamicPanel>(id));
        }
    }
}
