/*
 * Builds a tree of named entries from static tables and reports which entry the user selects. QCRL
 * adds one GroupItem per root name, and AddChildren walks groups recursively, turning each name
 * into a leaf or a nested node. Names with a displayNames entry become mDL items keyed by that
 * name; the rest become GroupItem headers keyed by their text. Collapse state is stored by key
 * through pdN.Yd3, so it outlives rebuilds that create fresh Guid ids. Selecting an mDL raises an
 * mDT carrying its key to handlers added with zhTd, and the alternate mode swaps which of two
 * names is skipped.
 */
using System;
using System.Collections.Generic;
using fQd;
using gxqi;
using Ix7j;
using global::Events;
using sPO;
using tQX;
using VTQ;
using Wgh;
using YgM;

namespace NTq
{
    public class VT7 : wQx
    {
        /// <summary>
        /// Carries the key of the selected mDL to the itemSelected handlers.
        /// </summary>
        public class mDT : EventArgs
        {
            readonly string key;

            public mDT(string key)
            {
                this.key = key;
            }

            public string By2o() => key;
        }
        public abstract class pDC : ElementBase
        {
            /// <summary>
            /// Serves as the stored collapse key; GroupItem keeps this default, so a group's key is
            /// its displayed name.
            /// </summary>
            public virtual string Key => Text;
        }
        private class GroupItem : pDC
        {
            readonly Guid id;

            public override Guid GetId()
            {
                return id;
            }

            public GroupItem()
            {
                SetHighlighted(true);
                SetDropTarget(false);
                SetOutlineVisible(false);
                // A new Guid is made for each instance, so ids change on every rebuild; collapse
                // state relies on Key instead.
                id = Guid.NewGuid();
            }

            /// <summary>
            /// Flips expansion through the controller assigned with SetController when the item was
            /// built.
            /// </summary>
            public override void OnToggle()
            {
                if (IsExpanded())
                {
                    GetController().Collapse(this, true, true);
                }
                else
                {
                    GetController().Expand(this, true, true, true);
                }
            }
        }
        public class mDL : pDC
        {
            readonly Guid id;
            /// <summary>
            /// The name used for lookups in groups and displayNames, kept separate from Text, which
            /// holds the display name.
            /// </summary>
            string key;

            public override Guid GetId()
            {
                return id;
            }

            public string Ey2H() => key;

            public void Fy2F(string value)
            {
                key = value;
            }

            public mDL()
            {
                SetDepth(1);
                SetDropTarget(false);
                SetOutlineVisible(false);
                id = Guid.NewGuid();
            }

            public override void DrawIcon(jx7C graphics, int column, bool selected, int state)
            {
                // Draws an 8 by 8 marker at (0, 3), only in the first column of a selected row;
                // other cells get no icon.
                if (column == 0 && selected)
                {
                    norratra.HtN.Current.NvcD(graphics, new Qxqy(0, 3, 8, 8), true, true);
                }
            }

            /// <summary>
            /// Makes both the collapse key and the mDT key the stored name rather than the display
            /// text.
            /// </summary>
            public override string Key => Ey2H();
        }
        readonly global::Events.WeakEvent<mDT> itemSelectedHandlers;
        bool alternateMode;
        static readonly string text1;
        static readonly string text2;
        static readonly string text3;
        static readonly string text4;
        static readonly string text5;
        static readonly string text6;
        static readonly string text7;
        static readonly string[] excludedGroups;
        static readonly Dictionary<string, string> displayNames;
        /// <summary>
        /// Maps a name to its child names; any name that is a key here becomes a nested node.
        /// </summary>
        static readonly LPv<string, IEnumerable<string>> groups;
        static readonly List<string> rootGroups;

        public VT7()
        {
            itemSelectedHandlers = new global::Events.WeakEvent<mDT>();
        }

        public void zhTd(EventHandler<mDT> handler)
        {
            itemSelectedHandlers.Add(handler, true);
        }

        public void EhT9(EventHandler<mDT> handler)
        {
            itemSelectedHandlers.Remove(handler);
        }

        void RaiseItemSelected(mDT args)
        {
            itemSelectedHandlers.Raise(this, args);
        }

        List<string> GetCollapsedKeys()
        {
            return pdN.Yd3.cmD();
        }

        public override void HCRp(IEnumerable<ElementBase> items)
        {
            // Restores saved state by collapsing each item whose Key is in the stored list; every
            // item must be a pDC, or the foreach cast throws.
            List<string> list = GetCollapsedKeys();
            foreach (pDC item in items)
            {
                if (list.Contains(item.Key))
                {
                    Collapse(item, false, false);
                }
            }
        }

        public override void xCRC(ElementBase item)
        {
            // Passes the item's Key to pdN.Yd3.KsH; the cast requires a pDC.
            pdN.Yd3.KsH(((pDC)item).Key);
        }

        public override void TCRV(ElementBase item)
        {
            // Passes the item's Key to pdN.Yd3.TsF; the cast requires a pDC.
            pdN.Yd3.TsF(((pDC)item).Key);
        }

        public bool XhTb() => alternateMode;

        public void lhTD(bool value)
        {
            // Rebuilds right away so that the swapped name filter in AddChildren takes effect.
            alternateMode = value;
            QCRL();
        }

        public override void NC2n(WTA args)
        {
            bool flag;
            // Only mDL selections are reported, and only when ChTK() is false; base handling runs
            // in every case.
            if (args.GhT3() is mDL obj)
            {
                flag = !args.ChTK();
                if (flag)
                {
                    RaiseItemSelected(new mDT(obj.Ey2H()));
                }
            }
            base.NC2n(args);
        }

        static public List<string> HhTo()
        {
            // Keeps each groups key for which zT4Q(excludedGroups, key) is false.
            return zgc.ITqD(zgc.bTuF(groups.Keys, new igb<string, bool>(key => !zgc.zT4Q(excludedGroups, key))));
        }

        protected override void BC23(EventArgs args)
        {
            // No rebuild happens while Host is null, but base.BC23 still runs.
            bool flag = Host == null;
            if (!flag)
            {
                QCRL();
            }
            base.BC23(args);
        }

        public override void QCRL()
        {
            YHJ();
            foreach (string item in rootGroups)
            {
                // Root groups get no Indent; their children start at Indent 1 because AddChildren
                // is called with level 0.
                GroupItem group = new GroupItem();
                group.Text = item;
                group.SetController(this);
                GroupItem o = group;
                TH4(o);
                // Each root name must have an entry in groups: a missing one reads as null.
                AddChildren(groups[item], 0, o);
            }
            base.QCRL();
        }

        void AddChildren(IEnumerable<string> names, int level, ElementBase parent)
        {
            foreach (string item in names)
            {
                // With alternate mode off, the first of these two names is skipped; with it on,
                // the second one is, so exactly one of them is hidden.
                if (XhTb() || !(item == wxDc.FxDB.bJku(62036)))
                {
                    if (!XhTb() || !(item == wxDc.FxDB.bJku(60138)))
                    {
                        // A name with no entry in groups becomes a leaf; displayNames must hold
                        // it, or the Dictionary indexer throws KeyNotFoundException.
                        if (!groups.ContainsKey(item))
                        {
                            mDL leaf = new mDL();
                            leaf.Text = displayNames[item];
                            leaf.Fy2F(item);
                            leaf.SetController(this);
                            // At level 0 a child gets Indent 1, and a nested node's own children
                            // are added with level 1, so they get Indent 2.
                            leaf.Indent = (level + 1);
                            mDL o = leaf;
                            TH4(o);
                        }
                        else if (displayNames.ContainsKey(item))
                        {
                            // A group name that has a display name becomes an mDL that carries a
                            // key and also holds children one level deeper.
                            mDL node = new mDL();
                            node.Text = displayNames[item];
                            node.Fy2F(item);
                            node.SetController(this);
                            node.Indent = (level + 1);
                            mDL o = node;
                            TH4(o);
                            AddChildren(groups[item], level + 1, o);
                        }
                        else
                        {
                            // A group with no display name becomes a GroupItem titled by its raw
                            // name, which is also its key.
                            GroupItem group = new GroupItem();
                            group.Text = item;
                            group.SetController(this);
                            group.Indent = (level + 1);
                            GroupItem o2 = group;
                            TH4(o2);
                            AddChildren(groups[item], level + 1, o2);
                        }
                    }
                }
            }
        }
    }
}
