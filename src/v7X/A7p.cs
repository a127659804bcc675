/*
 * Implements a toolbox panel that hosts a strip of tab buttons separated by divider controls and
 * shows the tool content of whichever tab is selected. The nested strip class keeps the selection
 * and shrinks or restores tab captions to fit its width; the panel keeps a ToolboxLayoutInfo
 * (Ptwn) in step with the order and visibility of the tabs. Mouse handlers on the strip reorder
 * tabs, tear a tab off into a new toolbox, or drag the whole toolbox and its floating window.
 * Dropping another toolbox here merges its tabs at the divider found by FCM4. Two disposable
 * guards coordinate the work: Xtwu sets the panel's updating flag, and FyoO suspends the strip's
 * layout and defers its fitting pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.ToolBoxes;
using Quaratia.RP.Pages.Common;

namespace v7X
{
	public class A7p : global::MelsaVan.Models.Grid.GridTrackSizeList, fHp.KHW
	{
		/// <summary>
		/// A separator placed between tab buttons in the strip; it supplies its own grid track
		/// size, its painting and a small screen rectangle for a drop indicator.
		/// </summary>
		public class Tel : FAK.GridDividerBase
		{
			public override void OnPaint(rvy.pvb a)
			{
				base.OnPaint(a);
				if (IC2u())
				{
					return;
				}
				if (IsUpdating())
				{
					return;
				}
				// A divider is drawn only for a zero-width separator that is neither IC2u() nor
				// IsUpdating(). It is a 1-pixel vertical stroke from y 16 down to 10 above the bottom.
				if (!(Width <= 0.0))
				{
					return;
				}
				Ix7j.jx7C graphics = a.uvkq();
				global::Strokes.StrokePen stroke = norratra.HtN.avcn().ToolboxBorderColor.lm7n(1.0);
				// The x coordinate is ClientRectangle.fWyR() floored, so the 1-pixel stroke starts
				// on a whole pixel.
				global::Geometry.Vector2D start = new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Floor(ClientRectangle.fWyR()), 16.0);
				graphics.oCyy(stroke, start, new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Floor(ClientRectangle.fWyR()), Height - 10.0));
			}

			/// <summary>
			/// Passes the flag to wC2I before returning the divider. The strip's aC2f and KC2L
			/// overrides pass true, while the divider inserted with each new tab in qyoQ gets
			/// false.
			/// </summary>
			public static Tel vyo6(bool a)
			{
				Tel tel = new Tel();
				tel.wC2I(a);
				return tel;
			}

			/// <summary>
			/// When IC2u() is false the divider is proportional with weight 1, a minimum of 15 and
			/// no upper bound, so such dividers take up spare width; otherwise it is fixed at 16.
			/// </summary>
			public override global::MelsaVan.Models.Grid.GridTrackSize GridSize
			{
				get
				{
					if (!IC2u())
					{
						return global::MelsaVan.Models.Grid.GridTrackSize.Proportional(1.0, 15.0, double.MaxValue);
					}
					return global::MelsaVan.Models.Grid.GridTrackSize.Fixed(16.0, double.MinValue);
				}
			}

			/// <summary>
			/// Returns a 4×14 rectangle that starts 14 below the divider's top and 2 left of
			/// Bounds.fWyR(), converted to screen space through the parent. For example, with
			/// fWyR() = 100 and Y = 0 it covers x 98 to 102 and y 14 to 28 in parent coordinates.
			/// </summary>
			public override (gxqi.Qxqy, Quaratia.Platform.DockStyle) OC2Z()
			{
				GnV.JnP parent = Parent;
				double x = Bounds.fWyR() - 2.0;
				global::Geometry.Vector2D location = parent.PointToScreen(new global::Geometry.Vector2D(x, Bounds.Y + 14.0));
				return (new gxqi.Qxqy(location, new global::Quaratia.SizeD(4.0, 14.0)), Quaratia.Platform.DockStyle.None);
			}
		}

		/// <summary>
		/// Tab strip: rs7e() yields every child, and hyoF() keeps only the ToolButton tabs,
		/// skipping the Tel dividers placed between them.
		/// </summary>
		public class uer : fAW.TAe<Tel>
		{
			/// <summary>
			/// Weak event; handlers subscribe through qyo5 and receive the previous and the new
			/// tab.
			/// </summary>
			private readonly global::Events.WeakEvent<S2p.ValueEventArgs<(i7i.ToolButton previous, i7i.ToolButton current)>> selectionChanged;

			private i7i.ToolButton selected;

			/// <summary>
			/// Caption level shared by the tabs other than the selected one; the selected tab
			/// carries its own level.
			/// </summary>
			private TruncateLevels truncateLevel;

			private bool layoutSuspended;

			/// <summary>
			/// Null means no deferred layout. It becomes true when xyoR is called while layout is
			/// suspended, and Hyo9 consumes it when the suspension ends.
			/// </summary>
			private bool? pendingLayout;

			/// <summary>
			/// Set when Lyol could not apply its track size because the width was not positive;
			/// OnResize retries it.
			/// </summary>
			private bool needsRelayout;

			/// <summary>
			/// Width at the last fitting pass; OnResize runs xyoR again only after the width moves
			/// by more than 2.
			/// </summary>
			private double lastWidth;

			public event EventHandler<S2p.ValueEventArgs<(i7i.ToolButton previous, i7i.ToolButton current)>> qyo5
			{
				add
				{
					selectionChanged.Add(value, true);
				}
				remove
				{
					selectionChanged.Remove(value);
				}
			}

			public uer()
				: base(false)
			{
				selectionChanged = new global::Events.WeakEvent<S2p.ValueEventArgs<(i7i.ToolButton, i7i.ToolButton)>>();
			}

			/// <summary>
			/// Falls back to the first tab when no tab has the ID; First() throws if the strip has
			/// no tabs.
			/// </summary>
			public void hyo4(string a)
			{
				i7i.ToolButton obj = byog(a);
				Byoo(obj ?? hyoF().First());
			}

			private double GetTabsWidth()
			{
				return hyoF().Sum((i7i.ToolButton t) => t.Width);
			}

			public i7i.ToolButton ayo7()
			{
				return selected;
			}

			/// <summary>
			/// Under a suspended layout, the outgoing tab hands its own level to the incoming tab
			/// and takes the shared truncateLevel, so any extra shortening follows the selection.
			/// The event is raised only after the scope is disposed.
			/// </summary>
			public void Byoo(i7i.ToolButton a)
			{
				if (selected != a)
				{
					S2p.ValueEventArgs<(i7i.ToolButton previous, i7i.ToolButton current)> args = new S2p.ValueEventArgs<(i7i.ToolButton, i7i.ToolButton)>((selected, a));
					using (FyoO(true))
					{
						TruncateLevels level = TruncateLevels.None;
						if (ayo7() != null)
						{
							selected.IsCursor = false;
							level = selected.Level;
							selected.Level = truncateLevel;
						}
						selected = a;
						if (selected == null)
						{
							// When the selection is cleared, the method returns here, so no
							// selectionChanged event is raised for a null selection.
							return;
						}
						selected.IsCursor = true;
						selected.Level = level;
					}
					selectionChanged.Raise(this, args);
				}
			}

			public bool Tyod()
			{
				return layoutSuspended;
			}

			/// <summary>
			/// A deferred xyoR runs only when suspension ends, pendingLayout is true and Ls7z() is
			/// false; pendingLayout is then reset to null.
			/// </summary>
			public void Hyo9(bool a)
			{
				if (layoutSuspended == a)
				{
					return;
				}
				layoutSuspended = a;
				if (!layoutSuspended && pendingLayout == true && !Ls7z())
				{
					xyoR();
					pendingLayout = null;
				}
			}

			/// <summary>
			/// The callback first calls Hyo9. It then records a as pendingLayout while still
			/// suspended, or null otherwise, so FyoO(true) marks a layout as pending for when the
			/// suspension ends.
			/// </summary>
			public IDisposable FyoO(bool? a = null)
			{
				return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(delegate(bool value)
				{
					Hyo9(value);
					pendingLayout = Tyod() ? a : null;
				}), Tyod());
			}

			/// <summary>
			/// Fits the tab captions to the width. The reserve is 32 plus 15 per gap between tabs:
			/// with 4 tabs, Width 400 and tabs totalling 300, the reserve is 77 and available is
			/// 23, which takes the widening branch.
			/// </summary>
			public void xyoR()
			{
				if (Tyod())
				{
					if (!pendingLayout.HasValue)
					{
						pendingLayout = true;
					}
					return;
				}
				// A zero width means the strip has not been laid out yet, so there is nothing to
				// fit against.
				if (Width == 0.0)
				{
					return;
				}
				int count = hyoF().Count();
				// With fewer than two tabs no truncation is applied.
				if (count == 0 || count == 1)
				{
					return;
				}
				int reserved = 32 + (count - 1) * 15;
				double available = Width - reserved - GetTabsWidth();
				// Widening phase. The selected tab is restored first, while its extra width fits;
				// after that the shared level is lowered one step at a time, while restoring every
				// unselected tab fits. The phase stops once 5 or fewer pixels remain.
				if (available > 5.0)
				{
					do
					{
						if (selected.Level != TruncateLevels.None)
						{
							double needed = selected.RequiredWidthDiff();
							if (!(needed <= available))
							{
								return;
							}
							selected.DecreaseLevel();
							available -= needed;
						}
						else
						{
							if (truncateLevel == TruncateLevels.None)
							{
								return;
							}
							double restoreWidth = hyoF().Sum(GetRestoreWidth);
							// A restore width of 0 would gain nothing and keep the loop spinning,
							// so the phase stops.
							if (!(restoreWidth > 0.0) || !(restoreWidth <= available))
							{
								return;
							}
							truncateLevel = truncateLevel - 1;
							SetTruncateLevel(truncateLevel);
							available -= restoreWidth;
						}
					}
					while (available > 5.0);
					return;
				}
				// Shrinking phase: the shared level rises until OneLetter, after which the
				// selected tab is shortened, until everything fits or IncreaseLevel() reports it
				// cannot go further.
				while (available < 0.0)
				{
					if (truncateLevel != TruncateLevels.OneLetter)
					{
						truncateLevel = truncateLevel + 1;
						SetTruncateLevel(truncateLevel);
					}
					else if (!selected.IncreaseLevel())
					{
						return;
					}
					// Recomputed from the real tab widths, because each level change alters them.
					available = Width - reserved - GetTabsWidth();
				}
			}

			/// <summary>
			/// Appends at the index Wgh.zgc.Count(this) - 1 and optionally selects the new tab.
			/// </summary>
			public i7i.ToolButton Byox(v7S.s7M a, bool b = false)
			{
				return Jyoa(a, Wgh.zgc.Count(this) - 1, b);
			}

			public i7i.ToolButton Jyoa(v7S.s7M a, int b, bool c = false)
			{
				i7i.ToolButton result = new i7i.ToolButton(a);
				// The insertion and the optional selection happen inside one update scope.
				using (BeginUpdateScope(false))
				{
					ByoK(b, result);
					if (c)
					{
						Byoo(result);
					}
				}
				return result;
			}

			/// <summary>
			/// Sets the level on each tab that Wgh.zgc.aTu2 yields for the IsSelected predicate.
			/// </summary>
			private void SetTruncateLevel(TruncateLevels a)
			{
				truncateLevel = a;
				foreach (i7i.ToolButton tab in Wgh.zgc.aTu2(hyoF(), new YgM.igb<i7i.ToolButton, bool>(IsSelected)))
				{
					tab.Level = truncateLevel;
				}
			}

			public i7i.ToolButton byog(string a)
			{
				return hyoF().FirstOrDefault((i7i.ToolButton t) => t.ID == a);
			}

			public i7i.ToolButton YyoP(v7S.s7M a)
			{
				return byog(a.UCMM());
			}

			/// <summary>
			/// The first tab whose RsoB() is true; the panel uses it as the pressed tab on mouse
			/// down.
			/// </summary>
			public i7i.ToolButton Tyok()
			{
				return hyoF().FirstOrDefault((i7i.ToolButton t) => t.RsoB());
			}

			public i7i.ToolButton ryo3(global::Geometry.Vector2D a)
			{
				return hyoF().FirstOrDefault((i7i.ToolButton t) => t.Bounds.Contains(a));
			}

			public override UAM.sAi aC2f()
			{
				return Tel.vyo6(true);
			}

			public override UAM.sAi KC2L()
			{
				return Tel.vyo6(true);
			}

			public IEnumerable<i7i.ToolButton> hyoF()
			{
				return rs7e().OfType<i7i.ToolButton>();
			}

			/// <summary>
			/// Removes a tab. At 1 or 2 tabs the last child's track is first reset to fixed 16;
			/// afterwards 2 tabs get a 0.75 proportional last track and 1 tab gets a proportional
			/// track with a minimum of 16.
			/// </summary>
			public void Vyo1(i7i.ToolButton a)
			{
				if (hyoF().Count() == 2 || hyoF().Count() == 1)
				{
					fyoG();
				}
				cC2p(a);
				if (hyoF().Count() == 2)
				{
					zyoI();
				}
				else if (hyoF().Count() == 1)
				{
					pyoE();
				}
			}

			/// <summary>
			/// Inserts a tab, adjusting the last track the same way as Vyo1 before and after the
			/// change.
			/// </summary>
			public void ByoK(int a, i7i.ToolButton b)
			{
				if (hyoF().Count() == 2 || hyoF().Count() == 1)
				{
					fyoG();
				}
				qyoQ(global::MelsaVan.Models.Grid.GridTrackSize.Fit, b, a);
				if (hyoF().Count() == 2)
				{
					zyoI();
				}
				else if (hyoF().Count() == 1)
				{
					pyoE();
				}
			}

			/// <summary>
			/// Each tab goes in at index c together with a fresh divider created with flag false.
			/// </summary>
			protected void qyoQ(global::MelsaVan.Models.Grid.GridTrackSize a, i7i.ToolButton b, int c)
			{
				eov(c, a, b, Tel.vyo6(false), true);
			}

			public void fyoG()
			{
				Goy(rs7e().Last(), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(16.0, double.MinValue), false);
				// The fixed size replaces any pending proportional retry, so the flag is cleared.
				needsRelayout = false;
			}

			public void pyoE()
			{
				Goy(rs7e().Last(), global::MelsaVan.Models.Grid.GridTrackSize.Proportional(1.0, 16.0, double.MaxValue), false);
			}

			public void zyoI()
			{
				needsRelayout = !Lyol();
			}

			/// <summary>
			/// Applies the 0.75 proportional track only when the width is positive and reports
			/// whether it did.
			/// </summary>
			public bool Lyol()
			{
				if (!(Width <= 0.0))
				{
					Goy(rs7e().Last(), global::MelsaVan.Models.Grid.GridTrackSize.Proportional(0.75, 0.0, double.MaxValue), false);
					return true;
				}
				return false;
			}

			protected override void OnResize(Uvp.DvW a)
			{
				base.OnResize(a);
				// Hysteresis of 2 pixels: from lastWidth 200, a width of 201.5 triggers nothing,
				// while 203 runs xyoR and stores 203.
				if (lastWidth - Width > 2.0)
				{
					lastWidth = Width;
					xyoR();
				}
				else if (Width - lastWidth > 2.0)
				{
					lastWidth = Width;
					xyoR();
				}
				else if (lastWidth == 0.0)
				{
					lastWidth = Width;
				}
				if (needsRelayout && !IsUpdating())
				{
					needsRelayout = !Lyol();
				}
			}

			/// <summary>
			/// The selected tab is excluded because its level is handled separately from the shared
			/// level.
			/// </summary>
			private double GetRestoreWidth(i7i.ToolButton a)
			{
				if (a == selected)
				{
					return 0.0;
				}
				return a.RequiredWidthDiff();
			}

			private bool IsSelected(i7i.ToolButton a)
			{
				return a == ayo7();
			}
		}

		private uer tabs;

		public readonly cd9.ydE Rtwz;

		private readonly Tto.JnPProvider closeButtonHost;

		/// <summary>
		/// Set through the Xtwu guard; while it is true, the tab mouse-move handler and the width
		/// saving in OnResize do nothing.
		/// </summary>
		private bool updating;

		/// <summary>
		/// Tab under the mouse press; it is highlighted while held and cleared by EndTabDrag.
		/// </summary>
		private i7i.ToolButton pressedTab;

		private i7i.ToolButton draggedTab;

		/// <summary>
		/// Divider chosen by FCM4 as the place where a dropped toolbox's tabs are inserted.
		/// </summary>
		private FAK.GridDividerBase dropTarget;

		private bool dragMoved;

		/// <summary>
		/// Null when no press is active; the mouse-move logic measures its 8-pixel drag threshold
		/// from here.
		/// </summary>
		private global::Geometry.Vector2D? mouseDownLocation;

		/// <summary>
		/// Press position relative to the pressed tab's left edge, used to place a torn-off toolbox
		/// under the pointer.
		/// </summary>
		private global::Geometry.Vector2D dragOffset;

		/// <summary>
		/// One-shot 1000 ms timer created on the first press and restarted on each press; when it
		/// fires, dragging is turned on.
		/// </summary>
		private LO1.jO5 holdTimer;

		private bool dragging;

		/// <summary>
		/// Floating host window; when it is set, the toolbox counts as floating (ctw5) and
		/// window-drag handlers are attached.
		/// </summary>
		private Prototyping.Windows.IToolWindow window;

		private ToolboxLayoutInfo layout;

		public uer ttwb()
		{
			return tabs;
		}

		public void gtwD(uer a)
		{
			tabs = a;
		}

		public int Jtwo()
		{
			return ttwb().hyoF().Count();
		}

		public hdw.Xdn Client => (hdw.Xdn)(object)Rtwz.Client;

		/// <summary>
		/// The layout is assigned first, because JtwT and hyo4 read Ptwn(); the tab strip and its
		/// handlers exist before JtwT fills it.
		/// </summary>
		public A7p(cd9.ydE a, ToolboxLayoutInfo b)
		{
			Rtwz = a;
			OtwU(b);
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(15.0, double.MinValue),
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(norratra.HtN.Current.Avnq(), double.MinValue),
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(1.0, double.MinValue),
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			Eff.wfO closeButton = new Eff.wfO();
			closeButton.Margin = new global::Quaratia.RectD(10.0, 0.0, 7.0, 1.0);
			closeButton.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.Close);
			closeButton.Size = new global::Quaratia.SizeD(12.0, 12.0);
			closeButton.MinimumSize = new global::Quaratia.SizeD(12.0, 12.0);
			closeButton.esGr(false);
			closeButton.osDP(OnCloseClicked);
			// The close button is aligned Near on every operating system except PC, where it is
			// aligned Far.
			Quaratia.Platform.LayoutAlignment alignment = (AppRuntime.AppHost.OperatingSystem != Quaratia.Platform.OS.PC) ? Quaratia.Platform.LayoutAlignment.Near : Quaratia.Platform.LayoutAlignment.Far;
			closeButtonHost = new Tto.JnPProvider(alignment, Quaratia.Platform.LayoutAlignment.Center, new global::Quaratia.RectD(0.0, 0.0))
			{
				Content = closeButton
			};
			closeButtonHost.tCsB(wxDc.FxDB.bJku(36132));
			closeButtonHost.MouseDown += OnCloseHostMouseDown;
			closeButtonHost.MouseUp += OnWindowDragMouseUp;
			closeButtonHost.MouseMove += OnWindowDragMouseMove;
			gtwD(new uer());
			ttwb().qyo5 += OnSelectedTabChanged;
			ttwb().MouseDown += OnTabsMouseDown;
			ttwb().MouseUp += OnTabsMouseUp;
			ttwb().MouseMove += OnTabsMouseMove;
			ttwb().MouseClick += OnTabsDoubleClick;
			g0M.r0i divider = new g0M.r0i(false);
			divider.Vertical = false;
			divider.Height = 1.0;
			AddControls(new GnV.JnP[] { closeButtonHost, ttwb(), divider });
			// Creates the tabs from the layout, then selects the saved page, falling back to the
			// first tab.
			JtwT();
			ttwb().hyo4(Ptwn().PageName);
			Ltwy(false);
			tCsB(wxDc.FxDB.bJku(31478));
		}

		/// <summary>
		/// Swaps the displayed content. The previous tool is removed, after first clearing the
		/// client's current item through bCAM(null, null) when nCAP() is that tool; the new tab's
		/// tool is then added.
		/// </summary>
		private void OnSelectedTabChanged(object a, S2p.ValueEventArgs<(i7i.ToolButton previous, i7i.ToolButton current)> e)
		{
			i7i.ToolButton previous = e.Value.previous;
			v7S.s7M content = previous?.Tool;
			if (content != null)
			{
				if ((object)content.Client.nCAP() == content)
				{
					content.Client.bCAM(null, null);
				}
				cC2p(content);
			}
			if (e.Value.current != null)
			{
				AddControl(e.Value.current.Tool, true);
			}
		}

		/// <summary>
		/// The close button hides the toolbox: Close(true) keeps the layout entries, marked
		/// invisible.
		/// </summary>
		private void OnCloseClicked(object a, C20.a2t b)
		{
			using (Rtwz.A4W())
			{
				Close(true);
			}
		}

		public void Ltwy(bool visible)
		{
			Cstc(0, visible);
		}

		/// <summary>
		/// Tabs are appended in layout order without saving positions, since the order already
		/// comes from the layout.
		/// </summary>
		public void JtwT()
		{
			using (Xtwu())
			{
				foreach (ToolboxLayoutInfo.ToolboxTabLayoutInfo entry in Ptwn().Visibles)
				{
					v7S.s7M content = Rtwz.V4g(entry.Key);
					content.Visible = entry.Visible;
					Htws(content, false, false);
				}
			}
		}

		/// <summary>
		/// An existing tab is only selected. Otherwise the insertion column comes from the layout
		/// order: with tabs in columns 1 and 3 at layout indexes 0 and 2, a tool at index 1 gets 2
		/// after the first tab, then 3 when the second tab's index is larger.
		/// </summary>
		public void wtw0(v7S.s7M a, bool select)
		{
			i7i.ToolButton existing = ttwb().YyoP(a);
			if (existing != null)
			{
				if (select)
				{
					ttwb().Byoo(existing);
				}
				return;
			}
			int order = Ptwn().GetIndex(a.UCMM());
			int insertIndex = 1;
			foreach (i7i.ToolButton tab in ttwb().hyoF())
			{
				int tabIndex = fnN.xn3.AsF1<int>(tab, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty);
				if (order < Ptwn().GetIndex(tab.ID))
				{
					insertIndex = tabIndex;
					break;
				}
				insertIndex = tabIndex + 1;
			}
			Ptwn().SetVisibility(a, true);
			using (ttwb().FyoO(true))
			{
				// The new tab is also selected when it is the layout's saved page.
				ttwb().Jyoa(a, insertIndex, select || Ptwn().PageName == a.UCMM());
			}
		}

		/// <summary>
		/// Records the tab in the layout after its left neighbour's ID, or with null when it is
		/// first.
		/// </summary>
		private void SaveTabPosition(i7i.ToolButton a)
		{
			int index = Wgh.zgc.GT4Z(ttwb().hyoF(), a);
			Ptwn().Insert(a.ID, (index <= 0) ? null : Wgh.zgc.uT4I(ttwb().hyoF(), index - 1).ID);
		}

		public void Htws(v7S.s7M a, bool select = false, bool savePosition = true)
		{
			i7i.ToolButton tab = ttwb().Byox(a, select);
			if (savePosition)
			{
				SaveTabPosition(tab);
			}
		}

		/// <summary>
		/// Merges another layout's visible tabs. With b = -1 they are appended; otherwise b
		/// advances by 2 per tab, matching the tab-and-divider pair that qyoQ inserts, so b = 3
		/// places tabs at 3, 5 and 7.
		/// </summary>
		public void Mtwm(ToolboxLayoutInfo a, int b = -1)
		{
			using (Xtwu())
			{
				using (ttwb().FyoO(true))
				{
					using (Rtwz.A4W())
					{
						foreach (ToolboxLayoutInfo.ToolboxTabLayoutInfo entry in a.Tabs)
						{
							if (!entry.Visible)
							{
								continue;
							}
							v7S.s7M content = Rtwz.V4g(entry.Key);
							if (b == -1)
							{
								Htws(content, false, true);
								continue;
							}
							i7i.ToolButton tab = ttwb().Jyoa(content, b, false);
							SaveTabPosition(tab);
							b += 2;
						}
						Ptwn().Bounds = a.Bounds;
						ttwb().Byoo(ttwb().byog(a.PageName));
					}
				}
			}
		}

		/// <summary>
		/// Hiding keeps the layout entry but marks it invisible; otherwise the entry is removed
		/// from the layout.
		/// </summary>
		public void VtwW(v7S.s7M a, bool hiding, i7i.ToolButton b = null)
		{
			if (b == null)
			{
				b = ttwb().YyoP(a);
			}
			// Read before removal, because the removed tab's state decides whether selection must
			// move.
			bool wasSelected = b.IsCursor;
			using (ttwb().FyoO(true))
			{
				using (ttwb().BeginUpdateScope(false))
				{
					ttwb().Vyo1(b);
					if (hiding)
					{
						Ptwn().SetVisibility(a, false);
					}
					else
					{
						Ptwn().Remove(a.UCMM());
					}
					// When Wgh.zgc.qTOt holds for the remaining tabs, the whole toolbox closes,
					// passing hiding on; otherwise a removed selected tab hands the selection to
					// the first remaining tab.
					if (Wgh.zgc.qTOt(ttwb().hyoF()))
					{
						Close(hiding);
					}
					else if (wasSelected)
					{
						ttwb().Byoo(ttwb().hyoF().First());
					}
				}
			}
		}

		/// <summary>
		/// Subscribed to MouseClick. It acts only while docked, calls etwJ and cancels the pending
		/// press and hold timer.
		/// </summary>
		private void OnTabsDoubleClick(object a, QvZ.Sv4 b)
		{
			if (ctw5())
			{
				return;
			}
			etwJ();
			mouseDownLocation = null;
			holdTimer?.Stop();
		}

		public void etwJ()
		{
			using (Xtwu())
			{
				Rtwz.j4b(this);
			}
		}

		/// <summary>
		/// Accepts a dropped toolbox: over a Tel divider its tabs go in at that divider's column,
		/// otherwise they are appended. The source is then closed without hiding, which clears its
		/// layout.
		/// </summary>
		public bool MCM6(GnV.JnP a)
		{
			if (uCMs() != null && a is A7p other)
			{
				using (Rtwz.A4W())
				{
					if (uCMs() is Tel)
					{
						Mtwm(other.Ptwn(), fnN.xn3.AsF1<int>(uCMs(), global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty));
					}
					else
					{
						Mtwm(other.Ptwn(), -1);
					}
					other.Close(false);
					if (Ptwn().State == Quaratia.Platform.ToolBoxLayoutState.DockedCollapsed)
					{
						Rtwz.j4b(this);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Guards SetUpdating, passing the current value of updating.
		/// </summary>
		public IDisposable Xtwu()
		{
			return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), updating);
		}

		private i7i.ToolButton GetPressedTab()
		{
			return pressedTab;
		}

		private void SetPressedTab(i7i.ToolButton a)
		{
			if (pressedTab != null)
			{
				pressedTab.IsHighlighted = false;
				pressedTab.Invalidate(false, false);
			}
			pressedTab = a;
			if (pressedTab != null)
			{
				pressedTab.IsHighlighted = true;
				pressedTab.Invalidate(false, false);
			}
		}

		public FAK.GridDividerBase uCMs()
		{
			return dropTarget;
		}

		public void GCMU(FAK.GridDividerBase a)
		{
			dropTarget = a;
		}

		/// <summary>
		/// Drop hit test. Outside the strip bounds adjusted by (0, 13, 0, -15) it clears the target
		/// and returns null. Otherwise the target is the divider just before the first tab whose
		/// fWyR() exceeds the point's X, or the strip's last child.
		/// </summary>
		public fHp.KHW FCM4(global::Geometry.Vector2D a)
		{
			gxqi.Qxqy bounds = ttwb().Bounds + new gxqi.Qxqy(0.0, 13.0, 0.0, -15.0);
			if (!bounds.Contains(a))
			{
				GCMU(null);
				return null;
			}
			GCMU(null);
			foreach (i7i.ToolButton tab in ttwb().hyoF())
			{
				if (a.X < tab.Bounds.fWyR())
				{
					GCMU((Tel)(object)ttwb().GetControl(ttwb().IndexOfControl(tab) - 1));
					break;
				}
			}
			if (uCMs() == null)
			{
				GCMU((Tel)(object)((IEnumerable<GnV.JnP>)ttwb()).Last());
			}
			return this;
		}

		private void OnTabsMouseMove(object a, QvZ.Sv4 b)
		{
			global::Geometry.Vector2D location = b.Location;
			if (updating)
			{
				return;
			}
			if (!mouseDownLocation.HasValue)
			{
				return;
			}
			// A press must move more than 8 pixels before anything is dragged.
			if (exQj.dxQC.xmrq(location, mouseDownLocation.Value) <= 8.0)
			{
				return;
			}
			dragMoved = true;
			// Tab drag needs a pressed tab and more than one tab, so the source always keeps at
			// least one tab.
			if (pressedTab != null && Jtwo() != 1)
			{
				SetDragging(true);
				draggedTab = pressedTab;
				i7i.ToolButton target = ttwb().ryo3(location);
				if (target == draggedTab)
				{
					return;
				}
				// Over the strip but between tabs, nothing happens; only leaving the strip tears
				// the tab off.
				if (target == null && ttwb().Bounds.Contains(location))
				{
					return;
				}
				using (Xtwu())
				{
					using (ttwb().FyoO(true))
					{
						using (Rtwz.A4W())
						{
							if (target == null)
							{
								TearOffTab(location);
							}
							else
							{
								MoveTab(target, draggedTab);
							}
						}
					}
				}
				ttwb().ys7h();
				return;
			}
			// Window dragging from the strip is started here only while docked and with the left
			// button held.
			if (ctw5())
			{
				return;
			}
			if (!G2e.a2K.Left(b.HvP5()))
			{
				return;
			}
			using (Xtwu())
			{
				using (ttwb().FyoO(true))
				{
					using (Rtwz.A4W())
					{
						StartWindowDrag(location);
					}
				}
			}
		}

		private void StartWindowDrag(global::Geometry.Vector2D a)
		{
			// Converted to screen space first, while the toolbox is still in its parent.
			global::Geometry.Vector2D screenLocation = ttwb().PointToScreen(a);
			EndTabDrag();
			w7g.t7U container = Parent as w7g.t7U;
			if (container != null)
			{
				container.nttu(this);
			}
			else
			{
				Parent.cC2p(this);
			}
			Rtwz.G4Q(this, screenLocation, mouseDownLocation.Value, TtwP());
		}

		/// <summary>
		/// Swaps the two tabs' grid columns and mirrors the swap in the layout; a column of -1
		/// stops the move.
		/// </summary>
		private void MoveTab(i7i.ToolButton a, i7i.ToolButton b)
		{
			int targetIndex = fnN.xn3.AsF1<int>(a, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty);
			int movedIndex = fnN.xn3.AsF1<int>(b, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty);
			if (targetIndex == -1 || movedIndex == -1)
			{
				return;
			}
			ttwb().XoT(targetIndex, movedIndex, false);
			Ptwn().Swap(a.ID, b.ID);
		}

		/// <summary>
		/// Removes the tab from this toolbox and builds a one-tab layout with the same width and
		/// weight. It then starts dragging a new toolbox, offset 16 pixels right of the press point
		/// within the tab.
		/// </summary>
		private void TearOffTab(global::Geometry.Vector2D a)
		{
			v7S.s7M content = draggedTab.Tool;
			VtwW(content, false, draggedTab);
			EndTabDrag();
			ToolboxLayoutInfo newLayout = new ToolboxLayoutInfo();
			newLayout.Width = Ptwn().Width;
			newLayout.Weight = Ptwn().Weight;
			newLayout.Add(content.UCMM());
			Rtwz.w4u(newLayout);
			A7p newToolbox = new A7p(Rtwz, newLayout);
			global::Geometry.Vector2D offset = dragOffset + new global::Geometry.Vector2D(16.0, 0.0);
			using (newToolbox.Xtwu())
			{
				Rtwz.G4Q(newToolbox, ttwb().PointToScreen(a), offset, TtwP());
			}
		}

		private void OnTabsMouseUp(object a, QvZ.Sv4 b)
		{
			// A press released without drag movement just selects the pressed tab.
			if (!dragMoved && GetPressedTab()?.Tool != null)
			{
				ttwb().Byoo(GetPressedTab());
			}
			EndTabDrag();
			mouseDownLocation = null;
			dragMoved = false;
		}

		private bool IsDragging()
		{
			return dragging;
		}

		/// <summary>
		/// Notifies Host only on an actual change: LsFN when dragging starts, BsFS when it ends.
		/// </summary>
		private void SetDragging(bool a)
		{
			if (dragging == a)
			{
				return;
			}
			dragging = a;
			if (dragging)
			{
				Host.LsFN(bxT8.rxTa.aWbx(), false);
			}
			else
			{
				Host.BsFS();
			}
		}

		private void OnTabsMouseDown(object a, QvZ.Sv4 b)
		{
			Client.XCAQ(null);
			dragMoved = false;
			SetPressedTab(ttwb().Tyok());
			mouseDownLocation = b.Location;
			if (GetPressedTab() != null)
			{
				ttwb().SetFocused(true);
				dragOffset = mouseDownLocation.Value - new global::Geometry.Vector2D(GetPressedTab().Location.X, 0.0);
			}
			if (holdTimer == null)
			{
				holdTimer = AppRuntime.AppHost.TimeoutInvoke(1000.0, false, OnHoldTimerTick, wxDc.FxDB.bJku(36188), false);
			}
			holdTimer.Start();
		}

		private void OnHoldTimerTick(object a, EventArgs b)
		{
			SetDragging(true);
		}

		private void EndTabDrag()
		{
			holdTimer?.Stop();
			if (GetPressedTab() != null)
			{
				ttwb().SetFocused(false);
				SetPressedTab(null);
				draggedTab = null;
			}
			SetDragging(false);
		}

		/// <summary>
		/// Size for a floating window: the saved bounds, or 300×600 while collapsed with no saved
		/// size, or else the current size.
		/// </summary>
		public global::Quaratia.SizeD TtwP()
		{
			if (Ptwn().Bounds.Size != global::Quaratia.SizeD.Zero)
			{
				return Ptwn().Bounds.Size;
			}
			if (otw6())
			{
				return new global::Quaratia.SizeD(300.0, 600.0);
			}
			return Size;
		}

		public bool ctw5()
		{
			return Utwc() != null;
		}

		public Prototyping.Windows.IToolWindow Utwc()
		{
			return window;
		}

		/// <summary>
		/// Moves the window-drag handlers from the old window to the new one.
		/// </summary>
		public void PtwN(Prototyping.Windows.IToolWindow a)
		{
			if (window == a)
			{
				return;
			}
			if (window != null)
			{
				DetachWindowHandlers();
			}
			window = a;
			if (window != null)
			{
				AttachWindowHandlers();
			}
		}

		public void Close(bool hiding = false)
		{
			// Hiding marks each visible entry and its tool invisible; otherwise the layout's tabs
			// are cleared and the layout is passed to J4J.
			if (hiding)
			{
				foreach (ToolboxLayoutInfo.ToolboxTabLayoutInfo entry in Ptwn().Visibles)
				{
					Rtwz.V4g(entry.Key).Visible = false;
					entry.Visible = false;
				}
			}
			else
			{
				Ptwn().Tabs.Clear();
				Rtwz.J4J(Ptwn());
			}
			// The toolbox then releases its content and layout, closes any host window, leaves its
			// parent and disposes itself.
			Blur();
			RemoveSelectedContent();
			Ptwn().Owner = null;
			OtwU(null);
			Prototyping.Windows.IToolWindow hostWindow = Utwc();
			if (hostWindow != null)
			{
				hostWindow.CloseWindow();
			}
			GnV.JnP parent = Parent;
			if (parent != null)
			{
				parent.cC2p(this);
			}
			Dispose();
		}

		public override void Dispose()
		{
			base.Dispose();
			if (holdTimer != null)
			{
				holdTimer.Dispose();
				holdTimer = null;
			}
		}

		private void RemoveSelectedContent()
		{
			v7S.s7M content = ttwb().ayo7()?.Tool;
			if (content == null)
			{
				return;
			}
			cC2p(content);
		}

		private void AttachWindowHandlers()
		{
			ttwb().MouseDown += OnTabsWindowMouseDown;
			ttwb().MouseUp += OnWindowDragMouseUp;
			ttwb().MouseMove += OnWindowDragMouseMove;
		}

		private void DetachWindowHandlers()
		{
			ttwb().MouseDown -= OnTabsWindowMouseDown;
			ttwb().MouseUp -= OnWindowDragMouseUp;
			ttwb().MouseMove -= OnWindowDragMouseMove;
			ttwb().SetFocused(false);
		}

		private void OnWindowDragMouseMove(object a, QvZ.Sv4 b)
		{
			// Moves only after AtwZ has marked the window as moving; the location is converted
			// from the sender's coordinates.
			if (!Utwc().IsMoving)
			{
				return;
			}
			global::Geometry.Vector2D screenLocation = ((GnV.JnP)a).PointToScreen(b.Location);
			ktwQ(screenLocation);
		}

		public void ktwQ(global::Geometry.Vector2D location)
		{
			global::Geometry.Vector2D delta = location - Utwc().HeaderMouseDownScreenLoc;
			// The window moves only once the pointer is farther than MovingThreshold from the
			// press point.
			if (exQj.dxQC.xmrq(delta, global::Geometry.Vector2D.Zero) > Utwc().MovingThreshold)
			{
				Utwc().WindowManager.eI7(Utwc(), location, Utwc().MouseDownWindowRect.Location, delta, Utwc().MouseDownAttachedWindowsForMove);
				Rtwz.G41(this, location);
				Host.LsFN(bxT8.rxTa.aWbx(), true);
				SetDragging(true);
			}
		}

		private void OnWindowDragMouseUp(object a, QvZ.Sv4 b)
		{
			rtwE();
		}

		public void rtwE()
		{
			ttwb().SetFocused(false);
			SetDragging(false);
			// When Rtwz.L43 accepts the toolbox, the window state is left as it is; otherwise the
			// move state is reset.
			if (Utwc().IsMoving && Rtwz.L43(this))
			{
				return;
			}
			Utwc().SetOpacity(1.0);
			Utwc().HeaderMouseDownScreenLoc = global::Geometry.Vector2D.Zero;
			Utwc().MouseDownWindowRect = gxqi.Qxqy.rWyH;
			Utwc().MouseDownAttachedWindowsForMove = null;
			Utwc().IsMoving = false;
			// When the close button host is hidden, the header is shown again and LIc is called
			// with 15.
			if (closeButtonHost.Visible)
			{
				return;
			}
			using (BeginUpdateScope(true))
			{
				Ltwy(true);
				Utwc().WindowManager.LIc(Utwc(), 15, false);
			}
		}

		private void OnCloseHostMouseDown(object a, QvZ.Sv4 b)
		{
			gxqi.Qxqy buttonBounds = ((Tto.JnPProvider)a).Content.Bounds;
			// A press on the host outside the close button itself starts a window move.
			if (!buttonBounds.Contains(b.Location))
			{
				AtwZ(((GnV.JnP)a).PointToScreen(b.Location));
			}
		}

		private void OnTabsWindowMouseDown(object a, QvZ.Sv4 b)
		{
			// With several tabs and a tab under the pointer, the press is left to tab dragging.
			if (Jtwo() > 1 && ttwb().Tyok() != null)
			{
				return;
			}
			AtwZ(((GnV.JnP)a).PointToScreen(b.Location));
		}

		/// <summary>
		/// Records the press point, the window rectangle and the attached windows that move with
		/// it, then marks the window as moving.
		/// </summary>
		public void AtwZ(global::Geometry.Vector2D a)
		{
			ttwb().SetFocused(true);
			Utwc().HeaderMouseDownScreenLoc = a;
			Utwc().MouseDownAttachedWindowsForMove = Utwc().WindowManager.LIf(Utwc());
			Utwc().MouseDownWindowRect = Utwc().Rect;
			Utwc().IsMoving = true;
			Utwc().BeforeDrag();
			SetDragging(true);
		}

		public ToolboxLayoutInfo Ptwn()
		{
			return layout;
		}

		/// <summary>
		/// Keeps the Owner back-reference: the previous layout is released and the new one points
		/// to this toolbox.
		/// </summary>
		public void OtwU(ToolboxLayoutInfo a)
		{
			if (layout != null)
			{
				layout.Owner = null;
			}
			layout = a;
			if (layout != null)
			{
				layout.Owner = this;
			}
		}

		public bool otw6()
		{
			return Ptwn().State == Quaratia.Platform.ToolBoxLayoutState.DockedCollapsed;
		}

		/// <summary>
		/// Collapsed toolboxes get a fixed Avnq() track; otherwise the track is proportional to the
		/// layout's Weight, with Avnq() as its minimum.
		/// </summary>
		public global::MelsaVan.Models.Grid.GridTrackSize atwp()
		{
			if (!otw6())
			{
				return global::MelsaVan.Models.Grid.GridTrackSize.Proportional(Ptwn().Weight, norratra.HtN.Current.Avnq(), double.MaxValue);
			}
			return global::MelsaVan.Models.Grid.GridTrackSize.Fixed(norratra.HtN.Current.Avnq(), double.MinValue);
		}

		public global::MelsaVan.Models.Grid.GridTrackSize mtwA()
		{
			return global::MelsaVan.Models.Grid.GridTrackSize.Fixed(Ptwn().Width, double.MinValue);
		}

		/// <summary>
		/// The width is saved into the layout only while docked, not updating, and positive.
		/// </summary>
		protected override void OnResize(Uvp.DvW a)
		{
			base.OnResize(a);
			if (ctw5())
			{
				return;
			}
			if (updating)
			{
				return;
			}
			if (!(Width > 0.0))
			{
				return;
			}
			Ptwn().Width = Width;
		}

		private void SetUpdating(bool value)
		{
			updating = value;
		}
	}
}
