/*
 * Keeps the toolbox layout of a page as a list of groups, where each group sits on a dock side at
 * a column and row and holds an ordered list of tabs, each with its own visibility. Load reads the
 * saved groups and checks their tab keys against the fixed set in AllKeys. If the read fails or
 * the check fails, Load logs the exception and returns the built-in Default layout instead. zttF
 * and XttV convert a group to and from a dictionary for storage. The instance methods edit a
 * group's tab list by key, and all of them find the tab through GetIndex.
 */
namespace Quaratia.RP.Pages.Common
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Platform;

    public class ToolboxLayoutInfo
    {
        /// <summary>
        /// The seven tab keys that Load checks a saved layout against. They are the same seven keys
        /// that Default spreads over its three groups.
        /// </summary>
        private static readonly List<string> AllKeys = new List<string>
        {
            wxDc.FxDB.bJku(7832),
            wxDc.FxDB.bJku(8026),
            wxDc.FxDB.bJku(7782),
            wxDc.FxDB.bJku(7862),
            wxDc.FxDB.bJku(7994),
            wxDc.FxDB.bJku(7916),
            wxDc.FxDB.bJku(7964)
        };

        public gxqi.Qxqy Bounds;

        /// <summary>
        /// A new group starts docked and expanded. XttV keeps this value when the stored state is
        /// absent or cannot be parsed.
        /// </summary>
        public ToolBoxLayoutState State = ToolBoxLayoutState.DockedExpanded;

        public DockStyle Dock;

        public List<ToolboxTabLayoutInfo> Tabs = new List<ToolboxTabLayoutInfo>();

        private string pageName;

        /// <summary>
        /// Weight defaults to 1. Default sets 0.5 only on its first left group, so the two left
        /// groups get the weights 0.5 and 1.
        /// </summary>
        public double Weight { get; set; } = 1;

        public double Width { get; set; } = 260;

        public int Column { get; set; }

        public int Row { get; set; }

        public bool IsFloating => State == ToolBoxLayoutState.FloatingWindow;

        public v7X.A7p Owner { get; set; }

        public string PageName
        {
            // A name taken through Owner is preferred over the stored field. zttF writes only the
            // field, so a name that comes from Owner is never saved.
            get { return Owner?.ttwb().ayo7()?.ID ?? pageName; }
            set { pageName = value; }
        }

        public IEnumerable<ToolboxTabLayoutInfo> Visibles => Wgh.zgc.bTuF<ToolboxTabLayoutInfo>(Tabs, x => x.Visible);

        public bool Visible => Wgh.zgc.WTqi<ToolboxTabLayoutInfo>(Tabs, x => x.Visible);

        public static List<ToolboxLayoutInfo> Load()
        {
            List<ToolboxLayoutInfo> info2;
            try
            {
                // If the helper check on the loaded list is true, the built-in default is used and
                // the keys are not checked.
                var infos = pdN.Yd3.umt();
                if (Wgh.zgc.qTOt(infos))
                {
                    info2 = Default();
                }
                else
                {
                    if (!CheckKeys(infos))
                    {
                        // The message carries every tab key found in all loaded groups, joined
                        // together. The catch below handles this exception like any read error.
                        throw new Exception(wxDc.FxDB.bJku(36500) + String.Join(wxDc.FxDB.bJku(13712), Wgh.zgc.ATqM<ToolboxLayoutInfo, string>(infos, c => c.ToolboxKeys, false)));
                    }
                    info2 = infos;
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and replaced by the default layout, so a caller of
                // Load always gets a list back.
                UVR.EV6.RTi4(ex);
                info2 = Default();
            }
            return info2;
        }

        /// <summary>
        /// Builds three docked, expanded groups in which all tabs are visible and have empty names.
        /// Two groups go on the left, at rows 0 and 1, and one goes on the right. Both the right
        /// group and the first left group use column 0 and row 0, so a Column and Row pair only
        /// identifies a group together with its Dock.
        /// </summary>
        public static List<ToolboxLayoutInfo> Default()
        {
            var defaultInfos = new List<ToolboxLayoutInfo>();
            var left1 = new ToolboxLayoutInfo
            {
                Weight = 0.5,
                Column = 0,
                Row = 0,
                Dock = DockStyle.Left,
                State = ToolBoxLayoutState.DockedExpanded,
                Tabs = new List<ToolboxTabLayoutInfo>()
                {
                    new ToolboxTabLayoutInfo(wxDc.FxDB.bJku(7832), true, ""),
                    new ToolboxTabLayoutInfo(wxDc.FxDB.bJku(8026), true, ""),
                }
            };
            defaultInfos.Add(left1);

            var left2 = new ToolboxLayoutInfo
            {
                Column = 0,
                Row = 1,
                Dock = DockStyle.Left,
                State = ToolBoxLayoutState.DockedExpanded,
                Tabs = new List<ToolboxTabLayoutInfo>()
                {
                    new ToolboxTabLayoutInfo(wxDc.FxDB.bJku(7782), true, ""),
                    new ToolboxTabLayoutInfo(wxDc.FxDB.bJku(7862), true, ""),
                }
            };
            defaultInfos.Add(left2);

            var right = new ToolboxLayoutInfo
            {
                Column = 0,
                Row = 0,
                Dock = DockStyle.Right,
                State = ToolBoxLayoutState.DockedExpanded,
                Tabs = new List<ToolboxTabLayoutInfo>()
                {
                    new ToolboxTabLayoutInfo(wxDc.FxDB.bJku(7994), true, ""),
                    new ToolboxTabLayoutInfo(wxDc.FxDB.bJku(7916), true, ""),
                    new ToolboxTabLayoutInfo(wxDc.FxDB.bJku(7964), true, ""),
                }
            };
            defaultInfos.Add(right);

            return defaultInfos;
        }

        /// <summary>
        /// The layout as a stored dictionary, for the settings file (pdN.Yd3.nmw keeps one per
        /// group): bounds, state, dock, size, place, page name and the tabs in order, each under
        /// its member's name. The owner is not stored.
        /// </summary>
        public CmB.kmo zttF()
        {
            CmB.kmo data = new CmB.kmo();
            data.Add(nameof(Bounds) + nameof(Bounds.X), Bounds.X);
            data.Add(nameof(Bounds) + nameof(Bounds.Y), Bounds.Y);
            data.Add(nameof(Bounds) + nameof(Bounds.Width), Bounds.Width);
            data.Add(nameof(Bounds) + nameof(Bounds.Height), Bounds.Height);
            data.Add(nameof(State), State.ToString());
            data.Add(nameof(Dock), Dock.ToString());
            data.Add(nameof(Weight), Weight);
            data.Add(nameof(Width), Width);
            data.Add(nameof(Column), Column);
            data.Add(nameof(Row), Row);
            // A null name is left out of the dictionary. XttV then reads the missing value back as
            // the field's value.
            if (pageName != null)
            {
                data.Add(nameof(PageName), pageName);
            }
            yz5.Azg tabs = new yz5.Azg();
            foreach (ToolboxTabLayoutInfo tab in Tabs)
            {
                CmB.kmo tabData = new CmB.kmo();
                tabData.Add(nameof(tab.Key), tab.Key);
                tabData.Add(nameof(tab.Name), tab.Name);
                tabData.Add(nameof(tab.Visible), tab.Visible);
                tabs.Add(tabData);
            }
            data.Add(nameof(Tabs), tabs);
            return data;
        }

        /// <summary>
        /// The layout read back from zttF's dictionary; a value that is missing keeps the
        /// layout's default (a missing tab list gives no tabs).
        /// </summary>
        public static ToolboxLayoutInfo XttV(CmB.kmo data)
        {
            ToolboxLayoutInfo info = new ToolboxLayoutInfo();
            QxsL.kxsj x = data.Vszu(nameof(Bounds) + nameof(Bounds.X));
            QxsL.kxsj y = data.Vszu(nameof(Bounds) + nameof(Bounds.Y));
            QxsL.kxsj width = data.Vszu(nameof(Bounds) + nameof(Bounds.Width));
            QxsL.kxsj height = data.Vszu(nameof(Bounds) + nameof(Bounds.Height));
            // Bounds are set only when all four values are present. If any one is missing, the
            // default Bounds value stays.
            if (x != null && y != null && width != null && height != null)
            {
                info.Bounds = new gxqi.Qxqy((double)x, (double)y, (double)width, (double)height);
            }
            ToolBoxLayoutState state;
            if (Enum.TryParse((string)data.Vszu(nameof(State)), out state))
            {
                info.State = state;
            }
            DockStyle dock;
            if (Enum.TryParse((string)data.Vszu(nameof(Dock)), out dock))
            {
                info.Dock = dock;
            }
            if (data.Vszu(nameof(Weight)) != null)
            {
                info.Weight = (double)data.Vszu(nameof(Weight));
            }
            if (data.Vszu(nameof(Width)) != null)
            {
                info.Width = (double)data.Vszu(nameof(Width));
            }
            if (data.Vszu(nameof(Column)) != null)
            {
                info.Column = (int)data.Vszu(nameof(Column));
            }
            if (data.Vszu(nameof(Row)) != null)
            {
                info.Row = (int)data.Vszu(nameof(Row));
            }
            // PageName is assigned without a presence check, unlike the numeric values above.
            info.pageName = (string)data.Vszu(nameof(PageName));
            yz5.Azg tabs = data.Vszu(nameof(Tabs)) as yz5.Azg;
            if (tabs != null)
            {
                foreach (QxsL.kxsj item in tabs)
                {
                    // Entries in the tab list that are not dictionaries are skipped.
                    CmB.kmo tabData = item as CmB.kmo;
                    if (tabData == null)
                    {
                        continue;
                    }
                    QxsL.kxsj visible = tabData.Vszu(nameof(ToolboxTabLayoutInfo.Visible));
                    // A tab without a stored Visible value comes back visible, and a missing Name
                    // becomes an empty string.
                    info.Tabs.Add(new ToolboxTabLayoutInfo((string)tabData.Vszu(nameof(ToolboxTabLayoutInfo.Key)), visible == null || (bool)visible, (string)tabData.Vszu(nameof(ToolboxTabLayoutInfo.Name)) ?? ""));
                }
            }
            return info;
        }

        /// <summary>
        /// Lists keys in tab order, duplicates included.
        /// </summary>
        public IEnumerable<string> ToolboxKeys => Wgh.zgc.Select<ToolboxTabLayoutInfo, string>(Tabs, tab => tab.Key);

        private static bool CheckKeys(List<ToolboxLayoutInfo> layoutInfos)
        {
            return Wgh.zgc.LTqb<string>(AllKeys, Wgh.zgc.ATqM<ToolboxLayoutInfo, string>(layoutInfos, info => info.ToolboxKeys, false), false);
        }

        /// <summary>
        /// Both positions are looked up by key before the tabs are exchanged in Tabs.
        /// </summary>
        public void Swap(string firstKey, string secondKey)
        {
            int first = GetIndex(firstKey);
            int second = GetIndex(secondKey);
            Wgh.zgc.lTqN<ToolboxTabLayoutInfo>(Tabs, first, second);
        }

        /// <summary>
        /// Inserts a new visible tab right after afterKey, or at the front when afterKey is empty.
        /// For example, with tabs [A, B, C], Insert("D", "B") gets index 1 + 1 = 2 and gives [A, B,
        /// D, C]. An afterKey that is not in the list gives -1 + 1 = 0, so the new tab also goes
        /// first.
        /// </summary>
        public void Insert(string key, string afterKey)
        {
            int index = 0;
            if (global::MelsaVan.StringExtensions.IsNotEmpty(afterKey))
            {
                index = GetIndex(afterKey) + 1;
            }
            Tabs.Insert(index, new ToolboxTabLayoutInfo(key, true, ""));
        }

        /// <summary>
        /// Appends a visible tab with an empty name. The list is not checked for a tab that already
        /// has this key.
        /// </summary>
        public void Add(string key)
        {
            Tabs.Add(new ToolboxTabLayoutInfo(key, true, ""));
        }

        public void Add(ToolboxTabLayoutInfo tab)
        {
            Tabs.Add(tab);
        }

        /// <summary>
        /// A key that is not in Tabs gives index -1, which List.RemoveAt rejects with an
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Remove(string key)
        {
            Tabs.RemoveAt(GetIndex(key));
        }

        /// <summary>
        /// The tab is chosen by the key that toolbox.UCMM() returns. The layout record is updated
        /// first, then the toolbox control itself, so both end up showing the same visibility.
        /// </summary>
        public void SetVisibility(v7S.s7M toolbox, bool visibility)
        {
            Wgh.zgc.First<ToolboxTabLayoutInfo>(Tabs, tab => tab.Key == toolbox.UCMM()).Visible = visibility;
            toolbox.Visible = visibility;
        }

        //标示该tab标签是否在当前Layout里
        public bool Contains(string key)
        {
            return GetIndex(key) != -1;
        }

        /// <summary>
        /// Uses an ordinal string comparison and returns the first match, or -1 when there is none.
        /// If keys are duplicated, only the first tab with a key is ever reached by Swap, Remove,
        /// Contains and Insert.
        /// </summary>
        public int GetIndex(string key)
        {
            return Tabs.FindIndex(info => info.Key == key);
        }

        /// <summary>
        /// Reads the visibility of the first tab whose key matches.
        /// </summary>
        public bool IsVisible(string toolboxKey)
        {
            return Wgh.zgc.First<ToolboxTabLayoutInfo>(Tabs, info => info.Key == toolboxKey).Visible;
        }

        /// <summary>
        /// One tab entry inside a group. Key identifies the tab for every lookup, Visible records
        /// whether it is shown, and Name defaults to an empty string.
        /// </summary>
        public class ToolboxTabLayoutInfo
        {
            public ToolboxTabLayoutInfo(string key, bool visible, string name = "")
            {
                Key = key;
                Visible = visible;
                Name = name;
            }

            public string Key { get; set; }

            public string Name { get; set; }

            public bool Visible { get; set; }
        }
    }
}
