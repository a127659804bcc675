/*
 * Shows a vertical list of DynamicPanel tabs, each indented 10 units further than the one before
 * and labelled "name: state". SetDynamicPanels clears the strip and rebuilds the tabs. While the
 * tabs are built, RequiredWidth grows, and it is then used to size the strip to between 190 and
 * 270 wide and at most 10 rows of 28. Labels that are too wide are shortened, with a "*" marking
 * each part that was cut. Clicks on a tab or on its content map back to a panel by position, so
 * dynamicPanels must stay in the same order as Items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaratia.Platform;
using DynamicPanel = Quaratia.DocumentModel.Objects.DynamicPanel;
namespace EditorControls.TabStrips
{
    public class DynamicPanelTabStrip : QOo.LOY
    {
        private static readonly global::Quaratia.RectD TabPadding;
        /// <summary>
        /// Created on the first subscription, so it stays null until someone subscribes.
        /// </summary>
        private global::Events.WeakEvent<S2p.ValueEventArgs<DynamicPanel>> clickedDynamicPanelHandlers;
        private List<DynamicPanel> dynamicPanels;
        /// <summary>
        /// Set in SetDynamicPanels before any tab is built, because GetTabText reads it.
        /// </summary>
        private bool hasOverflow;
        private static readonly double MinimumTruncationWidth;

        static DynamicPanelTabStrip()
        {
            VxDz.txDm.oWct5B();
            TabPadding = new global::Quaratia.RectD(10d, 2d, 0d, 2d);
            // Depends on TabPadding, so TabPadding must be assigned first.
            MinimumTruncationWidth = 190d - (118d + TabPadding.Width);
        }

        public DynamicPanelTabStrip()
        {
            VxDz.txDm.oWct5B();
            dynamicPanels = new List<DynamicPanel>();
            psgq(false);
            MsgR(false);
            HotTracking = true;
            ScrollEnabled = true;
            ShowBorder = false;
            EnableMenu = false;
            AllowDrag = false;
            ListPadding = TabPadding;
        }

        /// <summary>
        /// Holds the widest tab's content width plus indentation and fixed margins. It is reset to
        /// 0 on each rebuild and raised by CreateTab.
        /// </summary>
        public double RequiredWidth { get; private set; }

        private void RaiseClickedDynamicPanel(S2p.ValueEventArgs<DynamicPanel> args)
        {
            // Returns quietly when nobody has subscribed.
            global::Events.WeakEvent<S2p.ValueEventArgs<DynamicPanel>> clickedDynamicPanel = clickedDynamicPanelHandlers;
            if (clickedDynamicPanel == null)
            {
                return;
            }
            clickedDynamicPanel.Raise(this, args);
        }

        public event EventHandler<S2p.ValueEventArgs<DynamicPanel>> ClickedDynamicPanel
        {
            add
            {
                if (clickedDynamicPanelHandlers == null)
                {
                    clickedDynamicPanelHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<DynamicPanel>>();
                }
                clickedDynamicPanelHandlers.Add(value, true);
            }
            remove
            {
                global::Events.WeakEvent<S2p.ValueEventArgs<DynamicPanel>> clickedDynamicPanel = clickedDynamicPanelHandlers;
                if (clickedDynamicPanel != null)
                {
                    clickedDynamicPanel.Remove(value);
                }
            }
        }

        public void SetDynamicPanels(IEnumerable<DynamicPanel> panels)
        {
            Clear();
            RequiredWidth = 0d;
            // The rebuilt list must keep the tab order, because click handlers use a tab's
            // position as the index into it.
            dynamicPanels = Wgh.zgc.ITqD<DynamicPanel>(Wgh.zgc.JT4o<DynamicPanel>(panels));
            hasOverflow = dynamicPanels.Count > 10;
            // Select is lazy, so CreateTab runs, and RequiredWidth grows, only while AddItems
            // enumerates. The width read on the next lines depends on that.
            IEnumerable<GnV.JnP> tabs = Enumerable.Select<DynamicPanel, GnV.JnP>(dynamicPanels, new Func<DynamicPanel, int, GnV.JnP>(CreateTab));
            AddItems(tabs);
            // Clamps the width to the 190 to 270 range. For example, a RequiredWidth of 150 gives
            // 190, and 320 gives 270.
            double width = Math.Min(Math.Max(RequiredWidth, 190d), 270d);
            // At most 10 rows are visible. For example, 3 panels give a height of 84, while 15
            // panels give 280.
            Size = new global::Quaratia.SizeD(width, Math.Min(Wgh.zgc.Count<DynamicPanel>(dynamicPanels), 10) * 28);
            // The inner list holds every row, so 15 panels give a height of 420. This is taller
            // than the strip, which then scrolls.
            InternalListBox.Size = new global::Quaratia.SizeD(Math.Max(RequiredWidth, 190d), Wgh.zgc.Count<DynamicPanel>(dynamicPanels) * 28);
            double tabsWidth = RequiredWidth - 2d;
            double tabsHeight = hasOverflow ? InternalListBox.Height + 9d : InternalListBox.Height - 2d;
            jsgZ(new global::Quaratia.SizeD(tabsWidth, tabsHeight));
        }

        private string GetDisplayText(YJv.oJ2 item)
        {
            DynamicPanel dynamicPanel = item as DynamicPanel;
            if (dynamicPanel != null)
            {
                return dynamicPanel.DisplayName + ": " + dynamicPanel.CurrentPanelState.Name;
            }
            Quaratia.DocumentModel.Objects.Repeater repeater = item as Quaratia.DocumentModel.Objects.Repeater;
            if (repeater != null)
            {
                return repeater.DisplayName;
            }
            return "";
        }

        private GnV.JnP CreateTab(DynamicPanel panel, int index)
        {
            Eff.wfO content = new Eff.wfO(uvO.Hv0.dynamic_panel_icon, GetTabText(panel, Math.Min(index, 10)), Quaratia.Platform.Position.Left, 5, Quaratia.Platform.ControlSize.Regular);
            content.SetStyleName("1");
            content.esGr(false);
            content.vsGA(false);
            // Tints the panel icon with the PanelUIColor theme colour.
            content.KsQe(new Func<yxAb.GxAR, yxAb.GxAR>(_ => norratra.HtN.avcn().PanelUIColor.Pm7S()));
            content.MinimumHeight = 24d;
            content.osDP(new EventHandler<C20.a2t>(OnContentClick));

            // Uses the same indentation formula as GetTabText. For example, content 120 wide at
            // index 2 needs 120 + 20 + 18 + TabPadding.Width.
            RequiredWidth = Math.Max(RequiredWidth, content.Width + index * 10 + 13d + 5d + TabPadding.Width);

            Tto.JnPProvider tab = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Left, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            // The left padding grows by 10 per index, which produces the stepped indentation.
            tab.Padding = new global::Quaratia.RectD(index * 10, 0d, 0d, 0d);
            tab.Content = content;
            tab.osDP(new EventHandler<C20.a2t>(OnTabClick));
            return tab;
        }

        private string GetTabText(DynamicPanel panel, int index)
        {
            if (hasOverflow)
            {
                index = Math.Min(index, 10);
            }
            // Indentation plus margins; the text must fit in 270 minus this amount.
            double indent = index * 10 + 13 + 5 + TabPadding.Width;
            string name = panel.DisplayName;
            string state = panel.CurrentPanelState.Name;
            bool nameTruncated = false;
            bool stateTruncated = false;

            global::Quaratia.SizeD measured = GnV.JnP.AsDf(name + ": " + state, Eff.wfO.dsI0, 10000d, true);
            double width = measured.Width + indent;

            // The loop trims only when the text is at least MinimumTruncationWidth wide and wider
            // than 270 minus the indent. The state is shortened first, down to 10 characters, then
            // the name, and the loop stops once both are 10 characters or fewer.
            while (MinimumTruncationWidth <= width && width > 270d - indent)
            {
                if (state.Length > 10)
                {
                    // Each pass drops the last character and trims whitespace, so one pass can
                    // remove more than one character.
                    state = state.Remove(state.Length - 1).Trim();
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
                string text = name + (nameTruncated ? "*" : "") + ": " + state + (stateTruncated ? "*" : "");
                // Measures with an extra "*" so the width includes room for the markers.
                measured = GnV.JnP.AsDf(text + "*", Font, 10000d, true);
                width = measured.Width + indent;
            }

            // Markers are added only after the loop, so the returned text shows which parts were
            // cut.
            if (nameTruncated)
            {
                name = name + "*";
            }
            if (stateTruncated)
            {
                state = state + "*";
            }
            return name + ": " + state;
        }

        private void OnContentClick(object sender, C20.a2t e)
        {
            // The content's Parent is its tab. The value GT4Z returns for that tab within Items is
            // used as the index into dynamicPanels.
            int index = Wgh.zgc.GT4Z<GnV.JnP>(Items, ((GnV.JnP)sender).Parent);
            DynamicPanel panel = dynamicPanels[index];
            RaiseClickedDynamicPanel(new S2p.ValueEventArgs<DynamicPanel>(panel));
        }

        private void OnTabClick(object sender, C20.a2t e)
        {
            int index = Wgh.zgc.GT4Z<GnV.JnP>(Items, (GnV.JnP)sender);
            DynamicPanel panel = dynamicPanels[index];
            RaiseClickedDynamicPanel(new S2p.ValueEventArgs<DynamicPanel>(panel));
        }
    }
}
