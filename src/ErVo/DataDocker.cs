/*
 * Describes one docked tool-box container: where it sits (side, column, row), its sizes and layout
 * state, an ordered list of TabInfo entries and the current selection. The tab-editing methods all
 * find tabs by key through TabIndex. LoadFromSettings reads saved dockers from ClientSettings and
 * checks their tab keys against the fixed KnownTabKeys list. If that check fails or anything
 * throws, it falls back to the three-docker layout built by CreateDefault. The short-named members
 * forward to the readable ones, so both sets of names read and write the same state.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client;
using dLvA;
using DrNV;
using Logging;
using eVaz;
using EVXj;
using grNJ;
using lLQ0;
using pA5n = global::Geometry.Rect;
using Srgv;

namespace ErVo
{
	public class DataDocker
	{
		public pA5n Host;

		private double size;

		private double expandedSize;

		private int column;

		private int row;

		public Quaratia.Platform.ToolBoxLayoutState LayoutState;

		public Quaratia.Platform.DockStyle DockSide;

		private ToolBoxPanel selected;

		private string selectedTabKey;

		public List<DataDocker.TabInfo> Tabs;

		private static readonly List<string> KnownTabKeys;

		public DataDocker()
		{
			DLvO.MTTr();
			// These defaults (Size 1.0, ExpandedSize 260, DockedExpanded, empty tab list) apply
			// first. Object initializers such as those in CreateDefault run afterwards and
			// override only the values they set.
			this.size = 1.0;
			this.expandedSize = 260.0;
			this.LayoutState = Quaratia.Platform.ToolBoxLayoutState.DockedExpanded;
			this.Tabs = new List<DataDocker.TabInfo>();
		}

		public double Size
		{
			get
			{
				return this.size;
			}
			set
			{
				this.size = value;
			}
		}

		public double ExpandedSize
		{
			get
			{
				return this.expandedSize;
			}
			set
			{
				this.expandedSize = value;
			}
		}

		public int Column
		{
			get
			{
				return this.column;
			}
			set
			{
				this.column = value;
			}
		}

		public int Row
		{
			get
			{
				return this.row;
			}
			set
			{
				this.row = value;
			}
		}

		/// <summary>
		/// True only in the FloatingWindow layout state; every docked state gives false.
		/// </summary>
		public bool Ownable
		{
			get
			{
				return this.LayoutState == Quaratia.Platform.ToolBoxLayoutState.FloatingWindow;
			}
		}

		public ToolBoxPanel Selected
		{
			get
			{
				return this.selected;
			}
			set
			{
				this.selected = value;
			}
		}

		/// <summary>
		/// The getter prefers the key of the tab the selected panel reports, via
		/// Nrct().OVgW().Yrga(). It falls back to the stored field only when there is no panel or
		/// that chain yields null.
		/// </summary>
		public string SelectedTabKey
		{
			get
			{
				ToolBoxPanel selected = this.Selected;
				string result = null;
				if (selected != null)
				{
					drgf tab = selected.Nrct().OVgW();
					if (tab != null)
					{
						result = tab.Yrga();
					}
				}
				return result ?? this.selectedTabKey;
			}
			set
			{
				// The setter writes only the fallback field. While a panel is selected, reading
				// back can return a different key than the one just set.
				this.selectedTabKey = value;
			}
		}

		// The names below are the ones the A-build callers use; each forwards to the readable member.
		public pA5n FrIO
		{
			get { return this.Host; }
			set { this.Host = value; }
		}

		public Quaratia.Platform.ToolBoxLayoutState erIF
		{
			get { return this.LayoutState; }
			set { this.LayoutState = value; }
		}

		public Quaratia.Platform.DockStyle grIs
		{
			get { return this.DockSide; }
			set { this.DockSide = value; }
		}

		/// <summary>
		/// Hands out the live Tabs list rather than a copy, so callers that change it change this
		/// docker.
		/// </summary>
		public List<DataDocker.TabInfo> rrIT
		{
			get { return this.Tabs; }
		}

		public IEnumerable<DataDocker.TabInfo> irIc()
		{
			return this.Tabs;
		}

		public void PrVz(ToolBoxPanel value)
		{
			this.Selected = value;
		}

		public double VrVk()
		{
			return this.Size;
		}

		public void IrV7(double value)
		{
			this.Size = value;
		}

		public double hrVC()
		{
			return this.ExpandedSize;
		}

		public void FrVR(double value)
		{
			this.ExpandedSize = value;
		}

		public void yrVv(string tabNameKey)
		{
			this.AddTab(tabNameKey);
		}

		public void urVf(string tabKey, string afterTabKey)
		{
			this.InsertTabAfter(tabKey, afterTabKey);
		}

		public void IrVQ(string fromTabKey, string toTabKey)
		{
			this.MoveTab(fromTabKey, toTabKey);
		}

		public void trVe(string tabKey)
		{
			this.RemoveTab(tabKey);
		}

		public IEnumerable<DataDocker.TabInfo> AllVisibleTabs
		{
			get
			{
				return mVap.CVkx<DataDocker.TabInfo>(this.Tabs, info => info.Visible);
			}
		}

		public bool HasVisibleTab
		{
			get
			{
				return mVap.AV7e<DataDocker.TabInfo>(this.Tabs, info => info.Visible);
			}
		}

		/// <summary>
		/// Both indices are looked up before anything moves. An unknown key yields -1, which is
		/// passed to mVap.uVD0 as is.
		/// </summary>
		public void MoveTab(string fromTabKey, string toTabKey)
		{
			int num = this.TabIndex(fromTabKey);
			int num2 = this.TabIndex(toTabKey);
			mVap.uVD0<DataDocker.TabInfo>(this.Tabs, num, num2);
		}

		/// <summary>
		/// With no afterTabKey the tab goes to index 0. If afterTabKey is not found, TabIndex
		/// returns -1 and -1 + 1 also gives 0, so the tab is inserted at the front. If it is found
		/// at index 2, the new tab lands at 3.
		/// </summary>
		public void InsertTabAfter(string tabKey, string afterTabKey)
		{
			int num = 0;
			if (StringExtensions.IsNotNullOrEmpty(afterTabKey))
			{
				num = this.TabIndex(afterTabKey) + 1;
			}
			// New tabs start visible with an empty display name.
			this.Tabs.Insert(num, new DataDocker.TabInfo(tabKey, true, ""));
		}

		public void AddTab(string tabNameKey)
		{
			this.Tabs.Add(new DataDocker.TabInfo(tabNameKey, true, ""));
		}

		public void Add(DataDocker.TabInfo tab)
		{
			this.Tabs.Add(tab);
		}

		/// <summary>
		/// An unknown key makes TabIndex return -1, and List.RemoveAt(-1) throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void RemoveTab(string tabKey)
		{
			this.Tabs.RemoveAt(this.TabIndex(tabKey));
		}

		/// <summary>
		/// Sets visibility on both the stored TabInfo whose Key matches tabKey.UL00() and the
		/// passed VrNc object, so the two stay in step.
		/// </summary>
		public void SetTabVisibility(VrNc tabKey, bool visibility)
		{
			mVap.First<DataDocker.TabInfo>(this.Tabs, info => info.Key == tabKey.UL00()).Visible = visibility;
			tabKey.Visible = visibility;
		}

		public bool TabVisibility(string tabKey)
		{
			return mVap.First<DataDocker.TabInfo>(this.Tabs, info => info.Key == tabKey).Visible;
		}

		/// <summary>
		/// FindIndex returns the first match only, so with duplicate keys the later entries are
		/// never found by any key-based method here.
		/// </summary>
		public int TabIndex(string tabKey)
		{
			return this.Tabs.FindIndex(info => info.Key == tabKey);
		}

		public bool Contains(string tabKey)
		{
			return this.TabIndex(tabKey) != -1;
		}

		/// <summary>
		/// Projects each tab in Tabs to its Key.
		/// </summary>
		public IEnumerable<string> AllVisibleTabKeys
		{
			get
			{
				return mVap.Select<DataDocker.TabInfo, string>(this.Tabs, tab => tab.Key);
			}
		}

		/// <summary>
		/// Gathers the tab keys of every docker and passes them, together with KnownTabKeys, to
		/// mVap.QVDI. Its result decides whether the saved layout is kept.
		/// </summary>
		private static bool AreTabsValid(List<DataDocker> dataDockers)
		{
			return mVap.QVDI<string>(DataDocker.KnownTabKeys, mVap.mVkR<DataDocker, string>(dataDockers, docker => docker.AllVisibleTabKeys, false), false);
		}

		public static List<DataDocker> LoadFromSettings()
		{
			List<DataDocker> result;
			try
			{
				// The WV67 check on the loaded list picks between the default layout and
				// validating what was saved.
				List<DataDocker> allDataDockersFromSetting = ClientSettings.mAz();
				if (mVap.WV67(allDataDockersFromSetting))
				{
					result = DataDocker.CreateDefault();
				}
				else
				{
					if (!DataDocker.AreTabsValid(allDataDockersFromSetting))
					{
						// This exception is raised inside the try, so the catch below logs it and
						// returns the default layout like any other failure.
						throw new Exception(ELQe.ULf1(35354) + string.Join(ELQe.ULf1(12766), mVap.mVkR<DataDocker, string>(allDataDockersFromSetting, docker => docker.AllVisibleTabKeys, false)));
					}
					result = allDataDockersFromSetting;
				}
			}
			catch (Exception e)
			{
				// Any exception, whether from reading settings or from validation, is logged and
				// not rethrown.
				global::Logging.Logger.cVzH(e);
				result = DataDocker.CreateDefault();
			}
			return result;
		}

		/// <summary>
		/// Builds two left-side dockers in column 0 (rows 0 and 1) and one right-side docker, using
		/// the same seven tab ids as KnownTabKeys. Only the first sets Size (0.5); the other two
		/// keep the constructor's 1.0.
		/// </summary>
		public static List<DataDocker> CreateDefault()
		{
			return new List<DataDocker>
			{
				new DataDocker
				{
					Size = 0.5,
					Column = 0,
					Row = 0,
					DockSide = Quaratia.Platform.DockStyle.Left,
					LayoutState = Quaratia.Platform.ToolBoxLayoutState.DockedExpanded,
					Tabs = new List<DataDocker.TabInfo>
					{
						new DataDocker.TabInfo(ELQe.ULf1(7922), true, ""),
						new DataDocker.TabInfo(ELQe.ULf1(8116), true, "")
					}
				},
				new DataDocker
				{
					Column = 0,
					Row = 1,
					DockSide = Quaratia.Platform.DockStyle.Left,
					LayoutState = Quaratia.Platform.ToolBoxLayoutState.DockedExpanded,
					Tabs = new List<DataDocker.TabInfo>
					{
						new DataDocker.TabInfo(ELQe.ULf1(7872), true, ""),
						new DataDocker.TabInfo(ELQe.ULf1(7952), true, "")
					}
				},
				new DataDocker
				{
					Column = 0,
					Row = 0,
					DockSide = Quaratia.Platform.DockStyle.Right,
					LayoutState = Quaratia.Platform.ToolBoxLayoutState.DockedExpanded,
					Tabs = new List<DataDocker.TabInfo>
					{
						new DataDocker.TabInfo(ELQe.ULf1(8084), true, ""),
						new DataDocker.TabInfo(ELQe.ULf1(8006), true, ""),
						new DataDocker.TabInfo(ELQe.ULf1(8054), true, "")
					}
				}
			};
		}

		static DataDocker()
		{
			DLvO.MTTr();
			// This list is the set saved layouts are checked against in AreTabsValid. It must keep
			// matching the ids used in CreateDefault, or the default layout would fail validation
			// when loaded back.
			DataDocker.KnownTabKeys = new List<string>
			{
				ELQe.ULf1(7922),
				ELQe.ULf1(8116),
				ELQe.ULf1(7872),
				ELQe.ULf1(7952),
				ELQe.ULf1(8084),
				ELQe.ULf1(8006),
				ELQe.ULf1(8054)
			};
		}

		public class TabInfo
		{
			private string key;

			private string name;

			private bool visible;

			public string Key
			{
				get
				{
					return this.key;
				}
				set
				{
					this.key = value;
				}
			}

			public string Name
			{
				get
				{
					return this.name;
				}
				set
				{
					this.name = value;
				}
			}

			public bool Visible
			{
				get
				{
					return this.visible;
				}
				set
				{
					this.visible = value;
				}
			}

			/// <summary>
			/// Name defaults to an empty string; Key and Visible are required.
			/// </summary>
			public TabInfo(string key, bool visible, string name = "")
			{
				DLvO.MTTr();
				this.Key = key;
				this.Visible = visible;
				this.Name = name;
			}
		}
	}
}
