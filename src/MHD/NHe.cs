/*
 * Builds the diagram editor's main toolbar strip as a one-row, five-column grid and fills it with
 * groups of command buttons made from the host's command set. Setting the host through the
 * constructor builds the button groups and subscribes to command, editor, settings and user
 * events. BuildLayout then places the groups into a left toolbar, a centered zoom toolbar and a
 * right toolbar, with a separator between neighbouring groups. Each width change, visibility
 * change or display-option change runs ArrangeForWidth, which keeps as many left-toolbar controls
 * as fit and moves the rest behind an overflow button whose popup lists them in columns through
 * OverflowPanel. The editor's current tool is mirrored by highlighting the matching mode button,
 * and the signed-in user decides the account button's text, command and drawing.
 */
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using System;
using System.Collections.Generic;

namespace MHD
{
	public class NHe : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		/// <summary>
		/// Holds every left group in leftGroups order with one separator after each group but the
		/// last; UpdateSeparators and ArrangeForWidth both rely on this child order.
		/// </summary>
		private VnM.jni leftToolbar;

		private VnM.jni rightToolbar;

		private VnM.jni zoomToolbar;

		private hdw.Xdn host;

		/// <summary>
		/// Width at the last resize-driven layout; it starts at 0, so the first resize to a nonzero
		/// width always lays out.
		/// </summary>
		private double lastWidth;

		/// <summary>
		/// Hidden by default and on every ArrangeForWidth pass; it is shown again only when that
		/// pass moves at least one toolbar item out.
		/// </summary>
		private Eff.wfO overflowButton;

		/// <summary>
		/// Items from the selection, insert and draw groups; HighlightCommand passes the active
		/// command to each of them.
		/// </summary>
		private readonly List<HAk.ToolbarItem> modeButtons;

		/// <summary>
		/// Filled by BuildGroups in this order: selection, insert, draw, arrange, grouping, align,
		/// horizontal align, vertical align, distribute, distribute buttons, lock, view, zoom.
		/// </summary>
		private readonly List<List<HAk.ToolbarItem>> leftGroups;

		private readonly List<List<HAk.ToolbarItem>> rightGroups;

		public List<HAk.ToolbarItem> RightButtons;

		/// <summary>
		/// Keyed by a combined button's GetName; the value lists the buttons that replace it in the
		/// overflow popup. Dictionary.Add throws on a duplicate key, so BuildGroups must run only
		/// once per instance.
		/// </summary>
		private readonly Dictionary<string, List<HAk.ToolbarItem>> groupsByName;

		/// <summary>
		/// Created on the first overflow click and kept for later clicks; its content is replaced
		/// on every open.
		/// </summary>
		private nfA.afH overflowPopup;

		/// <summary>
		/// The cast throws InvalidCastException when the host's editor is not a PM6.RMZ.
		/// </summary>
		private PM6.RMZ DiagramEditor
		{
			get
			{
				return (PM6.RMZ)host.DiagramEditor;
			}
		}

		/// <summary>
		/// Write-only and set once by the constructor. A null host returns before any subscription
		/// and before BuildGroups, yet the constructor still calls BuildLayout, which reads
		/// ZoomGroup and ClipboardButtons, so a non-null host is a precondition.
		/// </summary>
		private hdw.Xdn Client
		{
			set
			{
				host = value;
				if (host == null)
				{
					return;
				}
				Commands.FWF4().Info.uW9Q(new EventHandler(OnCustomizeToolbar));
				// The stored value is loaded before OnDisplayOptionChanged is attached, so loading
				// it does not run ApplyDisplayOption while the groups that AllGroups reads are
				// still empty.
				uxCs.jxTz.CWFx().Info.Value = pdN.Yd3.iBO;
				uxCs.jxTz.CWFx().Info.uW9Q(new EventHandler(OnDisplayOptionChanged));
				// Runs after host is stored because every group is made from Commands, which reads
				// host.
				BuildGroups();
				Commands.pWFJ().Info.oW9I(new EventHandler(OnAccountSettingChanged));
				DiagramEditor.rMzL(new EventHandler(OnEditorToolChanged));
				ets.AppSettings.rv2p(new svn.ActionEventHandler(OnUserChanged));
				host.Closed += new EventHandler(OnHostClosed);
				DvI.Yv1.Vv1p(new EventHandler<DvI.Yv1.LxCD>(OnUserUpdated));
			}
		}

		/// <summary>
		/// Calls host.DCA6() on each access, so it must not be used before host is set.
		/// </summary>
		private uxCs.jxTz Commands
		{
			get
			{
				return host.DCA6();
			}
		}

		/// <summary>
		/// Reads and writes the shared option that OnDisplayOptionChanged listens to; the getter's
		/// cast throws if the stored value is not a bool.
		/// </summary>
		public bool DisplayOptionEnabled
		{
			get
			{
				return (bool)uxCs.jxTz.CWFx().Info.Value;
			}
			set
			{
				uxCs.jxTz.CWFx().Info.Value = value;
			}
		}

		/// <summary>
		/// Builds a fresh sequence on each call from the left groups, a one-item group holding
		/// ClipboardButtons, and the right groups, so the clipboard buttons are handled like any
		/// other group.
		/// </summary>
		public List<List<HAk.ToolbarItem>> AllGroups
		{
			get
			{
				List<HAk.ToolbarItem>[] clipboardGroup = new List<HAk.ToolbarItem>[1];
				clipboardGroup[0] = new List<HAk.ToolbarItem> { ClipboardButtons };
				return Wgh.zgc.ITqD<List<HAk.ToolbarItem>>(Wgh.zgc.vTqG<List<HAk.ToolbarItem>>(Wgh.zgc.vTql<List<HAk.ToolbarItem>>(leftGroups, clipboardGroup), rightGroups));
			}
		}

		public bAO.nA0 ClipboardButtons { get; private set; }

		public List<HAk.ToolbarItem> SelectionGroup { get; private set; }

		public List<HAk.ToolbarItem> ZoomGroup { get; private set; }

		public List<HAk.ToolbarItem> DrawGroup { get; private set; }

		public List<HAk.ToolbarItem> ArrangeGroup { get; private set; }

		public List<HAk.ToolbarItem> AlignGroup { get; private set; }

		public List<HAk.ToolbarItem> HorizontalAlignGroup { get; private set; }

		public List<HAk.ToolbarItem> VerticalAlignGroup { get; private set; }

		public List<HAk.ToolbarItem> DistributeGroup { get; private set; }

		public List<HAk.ToolbarItem> DistributeButtonsGroup { get; private set; }

		public List<HAk.ToolbarItem> LockGroup { get; private set; }

		public List<HAk.ToolbarItem> ViewGroup { get; private set; }

		public List<HAk.ToolbarItem> GroupingGroup { get; private set; }

		public CAo.hAY InsertGroup { get; private set; }

		public uAE.NAh PreviewButton { get; private set; }

		public qAc.kAB ShareButton { get; private set; }

		public wAt.XAv AccountButton { get; private set; }

		/// <summary>
		/// Client must be set before BuildLayout, which reads the groups BuildGroups fills and
		/// subscribes on the host (build B: lNa.sNZ). One column per child of BuildLayout:
		/// clipboard, left toolbar, overflow button, zoom and right toolbar.
		/// </summary>
		public NHe(hdw.Xdn a)
		{
			VxDz.txDm.oWct5B();
			modeButtons = new List<HAk.ToolbarItem>();
			leftGroups = new List<List<HAk.ToolbarItem>>();
			rightGroups = new List<List<HAk.ToolbarItem>>();
			groupsByName = new Dictionary<string, List<HAk.ToolbarItem>>();
			Client = a;
			Anchor = Position.All;
			// One row, sized by GridTrackSize.Fixed with 60.
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(60d, double.MinValue) });
			// Columns follow BuildLayout's child order; only the fourth, the zoom container, is
			// proportional, so it takes the spare width while the other four fit their content.
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Proportional(1d, 14d, double.MaxValue), global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			BuildLayout();
			// The handler is attached before the stored value is assigned, so the assignment can
			// reach OnVisibilitySettingChanged.
			Commands.oWFm().Info.uW9Q(new EventHandler(OnVisibilitySettingChanged));
			Commands.oWFm().Info.Value = pdN.Yd3.BBB;
			// Layout is attached last, after BuildLayout has created the toolbars that
			// ArrangeForWidth measures.
			Resize += new EventHandler<Uvp.DvW>(HandleSizeChanged);
			KeyStroke += new EventHandler<Cvq.gv7>(OnPreviewKey);
		}

		/// <summary>
		/// Escape hides the overflow popup only while it is open and then marks the key through
		/// RvPa; any other key, or Escape with the popup closed, is left untouched.
		/// </summary>
		private void OnPreviewKey(object a, Cvq.gv7 b)
		{
			if (b.ivPu() == Quaratia.Constants.AxKeys.Escape && overflowPopup != null && overflowPopup.Visible)
			{
				overflowPopup.Hide();
				b.RvPa(true);
			}
		}

		/// <summary>
		/// A resize that changes only the height skips layout: 800×60 to 800×80 does nothing, 800
		/// to 700 wide relays out.
		/// </summary>
		private void HandleSizeChanged(object a, EventArgs b)
		{
			if (lastWidth != Size.Width)
			{
				UpdateLayout();
				lastWidth = Size.Width;
			}
		}

		/// <summary>
		/// The sender is the option itself, and the new value is written back to the stored setting
		/// so it persists.
		/// </summary>
		private void OnVisibilitySettingChanged(object a, EventArgs b)
		{
			bool visible = (bool)((ixT2.vxT9)a).Value;
			Visible = visible;
			pdN.Yd3.BBB = visible;
			// Layout runs only when shown, since widths may have changed while the strip was
			// hidden.
			if (Visible)
			{
				UpdateLayout();
			}
		}

		/// <summary>
		/// Reacts only to updates for the signed-in user and only when that user passes HvQv; the
		/// refresh is handed to the app services via AClZ as RefreshAccountLocked instead of being
		/// run directly here.
		/// </summary>
		private void OnUserUpdated(object a, DvI.Yv1.LxCD b)
		{
			Hvl.kvr user = ets.AppSettings.Tv2m();
			if (user != null && b.FWA7 == user.UserId && user.HvQv())
			{
				AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(RefreshAccountLocked), true);
			}
		}

		/// <summary>
		/// Detaches the handlers registered on static sources (ets.AppSettings, DvI.Yv1 and the CWFx
		/// option), which outlive the host.
		/// </summary>
		private void OnHostClosed(object a, EventArgs b)
		{
			ets.AppSettings.Av2X(new svn.ActionEventHandler(OnUserChanged));
			DvI.Yv1.fv1X(new EventHandler<DvI.Yv1.LxCD>(OnUserUpdated));
			uxCs.jxTz.CWFx().Info.yW9G(new EventHandler(OnDisplayOptionChanged));
		}

		/// <summary>
		/// Only repaints; layout is not recomputed.
		/// </summary>
		private void OnAccountSettingChanged(object a, EventArgs b)
		{
			Invalidate(false, false);
		}

		/// <summary>
		/// A hidden toolbar is first shown by assigning the visibility option, which runs
		/// OnVisibilitySettingChanged, so the dialog opens against a visible strip.
		/// </summary>
		private void OnCustomizeToolbar(object a, EventArgs b)
		{
			if (!pdN.Yd3.BBB)
			{
				Commands.oWFm().Info.Value = true;
			}
			tjO.dj0 dialog = new tjO.dj0(this);
			// The dialog's left edge sits 400 left of the strip's center, at its bottom: at
			// Location (0,0) with size 1200×60 the point is (200,60) before PointToScreen.
			dialog.Show(PointToScreen(new global::Geometry.Vector2D(Location.X + Width / 2d - 400d, Location.Y + Height)));
		}

		private void OnDisplayOptionChanged(object a, EventArgs b)
		{
			bool enabled = (bool)((ixT2.vxT9)a).Value;
			ApplyDisplayOption(enabled);
		}

		/// <summary>
		/// Saves the setting first, then refreshes each visible item across AllGroups, clipboard
		/// group included.
		/// </summary>
		public void ApplyDisplayOption(bool enabled)
		{
			pdN.Yd3.iBO = enabled;
			// The update scope covers all UpdateAppearance calls so they are applied together.
			using (BeginUpdateScope(true))
			{
				IEnumerable<HAk.ToolbarItem> buttons = Wgh.zgc.VTqh<HAk.ToolbarItem>(AllGroups);
				foreach (HAk.ToolbarItem button in Wgh.zgc.bTuF<HAk.ToolbarItem>(buttons, item => item.Visible))
				{
					button.UpdateAppearance();
				}
			}
			// Runs after the appearance refresh because button widths it measures may have
			// changed.
			UpdateLayout();
		}

		/// <summary>
		/// Child order matches the five grid columns. With left groups of 2, 1 and 3 buttons the
		/// left toolbar holds b b S b S b b b: eight children with separators at indices 2 and 4,
		/// the positions UpdateSeparators recomputes.
		/// </summary>
		private void BuildLayout()
		{
			overflowButton = new Eff.wfO(uvO.Hv0.more, global::Quaratia.SizeD.Zero, false, false, (Func<yxAb.GxAR, yxAb.GxAR>)null);
			overflowButton.Margin = new global::Quaratia.RectD(14d, 6d, 0d, 6d);
			overflowButton.Visible = false;
			overflowButton.Size = new global::Quaratia.SizeD(25d, 35d);
			overflowButton.esGr(false);
			overflowButton.osDP(new EventHandler<C20.a2t>(OnOverflowClicked));

			rightToolbar = new VnM.jni(false, 14d, true, (IEnumerable<GnV.JnP>)null);
			rightToolbar.Margin = new global::Quaratia.RectD(0d, 0d, 14d, 0d);
			// A separator follows every group except the last, so a single group gets none.
			for (int groupIndex = 0; groupIndex < rightGroups.Count; groupIndex++)
			{
				foreach (HAk.ToolbarItem button in rightGroups[groupIndex])
				{
					rightToolbar.AddControl(button, true);
				}
				if (groupIndex != rightGroups.Count - 1)
				{
					rightToolbar.AddControl(CreateSeparator(), true);
				}
			}

			leftToolbar = new VnM.jni(false, 14d, true, (IEnumerable<GnV.JnP>)null);
			leftToolbar.Margin = new global::Quaratia.RectD(14d, 0d, 0d, 0d);
			for (int groupIndex = 0; groupIndex < leftGroups.Count; groupIndex++)
			{
				foreach (HAk.ToolbarItem button in leftGroups[groupIndex])
				{
					leftToolbar.AddControl(button, true);
				}
				if (groupIndex != leftGroups.Count - 1)
				{
					leftToolbar.AddControl(CreateSeparator(), true);
				}
			}

			zoomToolbar = new VnM.jni(false, 14d, true, (IEnumerable<GnV.JnP>)null);
			zoomToolbar.Margin = new global::Quaratia.RectD(44d, 0d);
			// Items in ZoomGroup are also added to zoomToolbar, whose visibility ArrangeForWidth
			// sets from their VisibleFlag.
			ZoomGroup.ForEach(new Action<HAk.ToolbarItem>(AddToZoomToolbar));

			// Centers the zoom toolbar horizontally within the proportional column and stretches
			// it vertically.
			Tto.JnPProvider zoomContainer = new Tto.JnPProvider(LayoutAlignment.Center, LayoutAlignment.Stretch, default(global::Quaratia.RectD));
			zoomContainer.Content = zoomToolbar;

			AddControls(new GnV.JnP[] { ClipboardButtons, leftToolbar, overflowButton, zoomContainer, rightToolbar });
			host.dCAI(new EventHandler<L2v.n22>(OnThemeChanged));
		}

		private void OnThemeChanged(object a, L2v.n22 b)
		{
			Blur();
		}

		/// <summary>
		/// Width and minimum width are both 16 so layout cannot shrink the separator; its width is
		/// part of what ArrangeForWidth subtracts per control.
		/// </summary>
		private static GnV.JnP CreateSeparator()
		{
			GnV.JnP separator = new GnV.JnP();
			separator.tCsB(wxDc.FxDB.bJku(31036));
			separator.Width = 16d;
			separator.MinimumWidth = 16d;
			return separator;
		}

		/// <summary>
		/// Must run once, after host is set and before BuildLayout, which places these groups and
		/// reads ZoomGroup.
		/// </summary>
		private void BuildGroups()
		{
			// Creates a button whose label is its command's EWdR text, used for the separate align
			// and distribute buttons.
			uAE.NAh CreateHintedButton(jxTc.fxTB command)
			{
				uAE.NAh button = new uAE.NAh(command, false, true, true, null, 4d);
				button.SetLabelText(command.EWdR());
				return button;
			}

			bAO.nA0 clipboardButtons = new bAO.nA0("", false, new jxTc.fxTB[] { Commands.Cut, Commands.Copy, Commands.Paste });
			// The label joins the Cut, Copy and Paste names with the same separator string between
			// each pair.
			clipboardButtons.SetLabelText(string.Concat(new string[] { Commands.Cut.Name, wxDc.FxDB.bJku(29808), Commands.Copy.Name, wxDc.FxDB.bJku(29808), Commands.Paste.Name }));
			ClipboardButtons = clipboardButtons;

			SelectionGroup = CreateSelectionGroup();
			leftGroups.Add(SelectionGroup);

			InsertGroup = CreateInsertGroup();
			leftGroups.Add(new List<HAk.ToolbarItem> { InsertGroup });

			DrawGroup = CreateDrawGroup();
			leftGroups.Add(DrawGroup);

			ArrangeGroup = new List<HAk.ToolbarItem>
			{
				new uAE.NAh(Commands.BringToFront, true, true, true, null, 4d),
				new uAE.NAh(Commands.BringForward, false, true, true, null, 4d),
				new uAE.NAh(Commands.SendToBack, true, true, true, null, 4d),
				new uAE.NAh(Commands.SendBackward, false, true, true, null, 4d)
			};
			leftGroups.Add(ArrangeGroup);

			GroupingGroup = new List<HAk.ToolbarItem>
			{
				new uAE.NAh(Commands.Group, true, true, true, null, 4d),
				new uAE.NAh(Commands.Ungroup, true, true, true, null, 4d)
			};
			leftGroups.Add(GroupingGroup);

			tAn.VAf alignButton = new tAn.VAf(host, new jxTc.fxTB[]
			{
				Commands.AlignWidgetsLeft,
				Commands.AlignWidgetsCenter,
				Commands.AlignWidgetsRight,
				Commands.AlignWidgetsTop,
				Commands.AlignWidgetsVertMiddle,
				Commands.AlignWidgetsBottom
			}, Commands.AlignWidgetsOption.Name, Commands.AlignWidgetsOption.qWdg(), true, true, true, "");
			AlignGroup = new List<HAk.ToolbarItem> { alignButton };
			leftGroups.Add(AlignGroup);

			HorizontalAlignGroup = new List<HAk.ToolbarItem>
			{
				CreateHintedButton(Commands.AlignWidgetsLeft),
				CreateHintedButton(Commands.AlignWidgetsCenter),
				CreateHintedButton(Commands.AlignWidgetsRight)
			};
			leftGroups.Add(HorizontalAlignGroup);

			VerticalAlignGroup = new List<HAk.ToolbarItem>
			{
				CreateHintedButton(Commands.AlignWidgetsTop),
				CreateHintedButton(Commands.AlignWidgetsVertMiddle),
				CreateHintedButton(Commands.AlignWidgetsBottom)
			};
			leftGroups.Add(VerticalAlignGroup);

			// Maps the combined align button's name to the separate horizontal and vertical align
			// buttons, so the overflow menu lists those instead.
			groupsByName.Add(alignButton.GetName(), Wgh.zgc.ITqD<HAk.ToolbarItem>(Wgh.zgc.vTqG<HAk.ToolbarItem>(HorizontalAlignGroup, VerticalAlignGroup)));

			tAn.VAf distributeButton = new tAn.VAf(host, new jxTc.fxTB[]
			{
				Commands.DistributeWidgetsHorizontally,
				Commands.DistributeWidgetsVertically
			}, Commands.DistributeWidgetsOption.Name, Commands.DistributeWidgetsOption.qWdg(), true, true, true, "");
			DistributeGroup = new List<HAk.ToolbarItem> { distributeButton };
			leftGroups.Add(DistributeGroup);

			DistributeButtonsGroup = new List<HAk.ToolbarItem>
			{
				CreateHintedButton(Commands.DistributeWidgetsHorizontally),
				CreateHintedButton(Commands.DistributeWidgetsVertically)
			};
			leftGroups.Add(DistributeButtonsGroup);

			groupsByName.Add(distributeButton.GetName(), Wgh.zgc.ITqD<HAk.ToolbarItem>(Wgh.zgc.fTqz<HAk.ToolbarItem>(DistributeButtonsGroup, 1)));

			LockGroup = new List<HAk.ToolbarItem>
			{
				new uAE.NAh(Commands.LockObjects, false, true, true, null, 4d),
				new uAE.NAh(Commands.UnlockObjects, false, true, true, null, 4d)
			};
			leftGroups.Add(LockGroup);

			tAn.VAf viewButton = new tAn.VAf(host, new jxTc.fxTB[]
			{
				Commands.ToggleLeftToolboxes,
				Commands.ToggleRightToolboxes
			}, Commands.ViewOptions.Name, Commands.ViewOptions.qWdg(), true, false, true, "");
			ViewGroup = new List<HAk.ToolbarItem>
			{
				viewButton,
				new uAE.NAh(Commands.ToggleLeftToolboxes, false, true, true, null, 4d),
				new uAE.NAh(Commands.ToggleRightToolboxes, false, true, true, null, 4d)
			};
			leftGroups.Add(ViewGroup);

			// The mapped list leaves out its first element, the combined view button itself, so
			// the overflow popup offers the two toolbox toggles instead.
			groupsByName.Add(viewButton.GetName(), Wgh.zgc.ITqD<HAk.ToolbarItem>(Wgh.zgc.fTqz<HAk.ToolbarItem>(ViewGroup, 1)));

			// Holds a single zoom list item; OnOverflowClicked skips items of this type, so zoom
			// never appears in the overflow popup.
			ZoomGroup = new List<HAk.ToolbarItem>
			{
				new RAm.gAw(host, Commands.ZoomList, wxDc.FxDB.bJku(31074), true)
			};
			leftGroups.Add(ZoomGroup);

			// Larger than the other buttons: size 42×32 and 9 where the others pass 4.
			uAE.NAh previewButton = new uAE.NAh(Commands.PreviewPrototype, true, true, true, (global::Quaratia.SizeD)(42d, 32d), 9d);
			previewButton.g8p(wxDc.FxDB.bJku(31086));
			PreviewButton = previewButton;
			PreviewButton.NdM.KsQe(brush => brush);

			ShareButton = new qAc.kAB(Commands.ValdeRo);
			// Must run before RightButtons is built; otherwise AccountButton would still be null
			// when added to the list.
			UpdateAccountButton();

			uAE.NAh specificationButton = new uAE.NAh(Commands.Specification, false, true, true, null, 4d);
			specificationButton.SetLabelText(hVv.VV2.DT1g(wxDc.FxDB.bJku(31156)));
			RightButtons = new List<HAk.ToolbarItem>
			{
				PreviewButton,
				ShareButton,
				new uAE.NAh(Commands.Prototype, false, true, true, null, 4d),
				specificationButton,
				AccountButton
			};
			rightGroups.Add(RightButtons);
		}

		/// <summary>
		/// Each accepted click rebuilds the popup's content from the current overflow state and
		/// shows it under the overflow button.
		/// </summary>
		private void OnOverflowClicked(object a, C20.a2t b)
		{
			// First click creates and wires the popup; later clicks are ignored while the existing
			// popup's Isx0 reports false.
			if (overflowPopup == null)
			{
				nfA.afH popup = new nfA.afH(false);
				popup.dsRp(true);
				overflowPopup = popup;
				overflowPopup.QsaZ(new EventHandler(OnPopupVisibilityChanged));
			}
			else if (!overflowPopup.Isx0())
			{
				return;
			}
			// Passes the overflow button to the popup through qsxc before the content is rebuilt.
			overflowPopup.qsxc(overflowButton);

			// Flattens the left groups in toolbar order, so the popup lists items in the same
			// order they were hidden in.
			IEnumerable<HAk.ToolbarItem> allButtons = Wgh.zgc.ATqM<List<HAk.ToolbarItem>, HAk.ToolbarItem>(leftGroups, group => group, false);
			// Keeps the items that report GetIsShown, the state ArrangeForWidth gives to items it
			// moves to overflow.
			IEnumerable<HAk.ToolbarItem> hiddenButtons = Wgh.zgc.bTuF<HAk.ToolbarItem>(allButtons, button => button.GetIsShown());
			List<uAE.NAh> menuButtons = new List<uAE.NAh>();
			foreach (HAk.ToolbarItem button in hiddenButtons)
			{
				// A hidden button that has an entry in groupsByName is replaced by the effectively shown members
				// of its mapped list rather than shown itself.
				if (groupsByName.ContainsKey(button.GetName()))
				{
					foreach (HAk.ToolbarItem member in Wgh.zgc.aTu2<HAk.ToolbarItem>(groupsByName[button.GetName()], item => item.GetIsEffectivelyShown()))
					{
						menuButtons.AddRange(member.GetExtraControls());
					}
					continue;
				}
				// Zoom list items are never added to the popup.
				if (!(button is RAm.gAw))
				{
					menuButtons.AddRange(button.GetExtraControls());
				}
			}
			// A new OverflowPanel replaces the previous content on every open.
			overflowPopup.fsxn(new OverflowPanel(overflowPopup, menuButtons));

			PtI.Ft1 desktop = AppRuntime.AppHost.Services;
			// Aligns the popup's right edge with the button's right edge less its right margin: a
			// 25-wide button with a 300-wide popup and zero right margin gives x = -275, so the
			// popup extends to the left.
			double x = overflowButton.Width - overflowPopup.gsxS().Width - overflowButton.Margin.Right;
			double y = overflowButton.Height + Margin.Bottom - overflowButton.Margin.Bottom;
			desktop.xCti(overflowPopup, PointToScreen(overflowButton.Location + new global::Geometry.Vector2D(x, y)), null);
		}

		/// <summary>
		/// Passes the popup's Visible state to overflowButton.KsEv on each visibility change.
		/// </summary>
		private void OnPopupVisibilityChanged(object a, EventArgs b)
		{
			overflowButton.KsEv(((nfA.afH)a).Visible);
		}

		/// <summary>
		/// Logs the change with the current time and user number, then refreshes the account button
		/// under the same lock as RefreshAccountLocked.
		/// </summary>
		private void OnUserChanged(object a, Qvm.Rvw b)
		{
			int? userNumber = b.GetValue();
			// A null user number logs a fixed fallback text instead.
			string userText = userNumber.HasValue ? userNumber.GetValueOrDefault().ToString() : null;
			if (userText == null)
			{
				userText = wxDc.FxDB.bJku(31236);
			}
			UVR.EV6.KTia(string.Format(wxDc.FxDB.bJku(31168), DateTime.Now, userText));
			lock (this)
			{
				RefreshAccount();
			}
		}

		/// <summary>
		/// The button is updated before layout because its new text can change its width.
		/// </summary>
		private void RefreshAccount()
		{
			UpdateAccountButton();
			UpdateLayout();
		}

		/// <summary>
		/// With no signed-in user, or when global::MelsaVan.StringExtensions.IsEmpty reports the user's email, and more than one
		/// entry in the list, the entry at index 1 becomes the current user. The button shows the
		/// account option when the user passes HvQv or the list does not hold exactly one entry;
		/// otherwise it shows sign-in.
		/// </summary>
		public void UpdateAccountButton()
		{
			Hvl.kvr user = ets.AppSettings.Tv2m();
			if (user == null || global::MelsaVan.StringExtensions.IsEmpty(user.Email))
			{
				if (Wgh.zgc.Count((object)ets.AppSettings.Jv2h()) > 1)
				{
					ets.AppSettings.ov2W(Wgh.zgc.uT4I<Hvl.kvr>(ets.AppSettings.Jv2h(), 1));
					user = ets.AppSettings.Tv2m();
				}
			}

			string text = hVv.VV2.DT1g(wxDc.FxDB.bJku(31248));
			jxTc.fxTB command = host.DCA6().SignInValdeRo;
			CustomDrawType drawType = CustomDrawType.Login;
			TtF.CommunityLoginForQuaratia userInfo = null;
			// With exactly one entry in the list, a user who does not pass HvQv still gets
			// sign-in; with two entries the account option is shown even if HvQv fails.
			if (user != null && (user.HvQv() || Wgh.zgc.Count((object)ets.AppSettings.Jv2h()) != 1))
			{
				text = hVv.VV2.DT1g(wxDc.FxDB.bJku(31266));
				command = host.DCA6().SignInQuaratiaOptions;
				drawType = CustomDrawType.AccountOption;
				userInfo = DvI.Yv1.Xv14(user.UserId);
			}

			// After the first call the same button is updated in place, so the reference already
			// stored in RightButtons stays valid.
			if (AccountButton != null)
			{
				AccountButton.hdB(text, command, drawType, ControlContext.MainToolbar, true, userInfo);
				return;
			}
			AccountButton = new wAt.XAv(text, command, drawType, ControlContext.MainToolbar, true, userInfo);
		}

		/// <summary>
		/// All three draw buttons join modeButtons so they are highlighted when their tool is
		/// active.
		/// </summary>
		private List<HAk.ToolbarItem> CreateDrawGroup()
		{
			List<HAk.ToolbarItem> buttons = new List<HAk.ToolbarItem>
			{
				new uAE.NAh(Commands.mWNI(), false, true, true, null, 4d),
				new uAE.NAh(Commands.vWNC(), false, true, true, null, 4d),
				new uAE.NAh(Commands.VectorEditMode, true, true, true, null, 4d)
			};
			modeButtons.AddRange(buttons);
			return buttons;
		}

		/// <summary>
		/// Builds the selection/mode drop button and the connector button, registers both for
		/// highlighting and highlights the drop button's current command.
		/// </summary>
		private List<HAk.ToolbarItem> CreateSelectionGroup()
		{
			string key = wxDc.FxDB.bJku(31284);
			string title = hVv.VV2.DT1g(key);
			// Index 0 when yBC holds, else 1; it picks which Modes() entry's name the drop button
			// starts with.
			int selectedIndex = pdN.Yd3.yBC ? 0 : 1;
			tAn.VAf selectionButton = new tAn.VAf(host, Commands.Modes(), key, title, true, true, false, Wgh.zgc.uT4I<jxTc.fxTB>(Commands.Modes(), selectedIndex).Name);
			uAE.NAh connectorButton = new uAE.NAh(Commands.ConnectorMode, true, true, true, null, 4d);
			connectorButton.SetLabelText(hVv.VV2.DT1g(wxDc.FxDB.bJku(31306)));
			modeButtons.Add(selectionButton);
			modeButtons.Add(connectorButton);
			// Runs after both buttons join modeButtons so they receive this first highlight.
			HighlightCommand(selectionButton.OdH());
			return new List<HAk.ToolbarItem> { selectionButton, connectorButton };
		}

		/// <summary>
		/// Its five items join modeButtons, but leftGroups holds only the CAo.hAY container that
		/// wraps them.
		/// </summary>
		private CAo.hAY CreateInsertGroup()
		{
			string shapesKey = wxDc.FxDB.bJku(31328);
			string shapesTitle = hVv.VV2.DT1g(shapesKey);
			tAn.VAf shapesButton = new tAn.VAf(host, new jxTc.fxTB[]
			{
				Commands.RectangleMode,
				Commands.OvalMode,
				Commands.LineMode,
				Commands.dWf0(),
				Commands.InsertImage
			}, shapesKey, shapesTitle, true, true, true, "");
			uAE.NAh textButton = new uAE.NAh(Commands.BWfM(), true, true, true, null, 4d);

			string formsKey = wxDc.FxDB.bJku(31356);
			string formsTitle = hVv.VV2.DT1g(formsKey);
			tAn.VAf formsButton = new tAn.VAf(host, new jxTc.fxTB[]
			{
				Commands.TextFieldMode,
				Commands.TextAreaMode,
				Commands.DroplistMode,
				Commands.ListBoxMode,
				Commands.CheckboxMode,
				Commands.RadioButtonMode
			}, formsKey, formsTitle, true, true, true, "");

			string containersKey = wxDc.FxDB.bJku(31384);
			string containersTitle = hVv.VV2.DT1g(containersKey);
			tAn.VAf containersButton = new tAn.VAf(host, new jxTc.fxTB[]
			{
				Commands.DynamicPanelMode,
				Commands.RepeaterMode,
				Commands.InlineFrameMode,
				Commands.ImageMapMode,
				Commands.ScreenshotMode
			}, containersKey, containersTitle, true, true, true, "");
			uAE.NAh vectorButton = new uAE.NAh(Commands.VectorMode, true, true, true, null, 4d);

			List<HAk.ToolbarItem> content = new List<HAk.ToolbarItem> { shapesButton, textButton, formsButton, containersButton, vectorButton };
			modeButtons.AddRange(content);
			// The container is titled with a localized string and holds the content list.
			return new CAo.hAY(hVv.VV2.DT1g(wxDc.FxDB.bJku(31418)), content);
		}

		/// <summary>
		/// Maps the editor's current interaction state to its toolbar command through the chain of
		/// tests below.
		/// </summary>
		private void OnEditorToolChanged(object a, EventArgs b)
		{
			// Tests run in order and the first match wins; Shape is tested last, so a tool matched
			// by any earlier test never maps to dWf0.
			uSF.InteractionState tool = DiagramEditor.cMjt();
			jxTc.fxTB command = null;
			if (jSk.DiagramModeExtMethods.Select(tool))
			{
				command = ((iSc.ySB)tool).Intersect ? Commands.PointerIntersectMode : Commands.PointerContainsMode;
			}
			else if (jSk.DiagramModeExtMethods.Connector(tool))
			{
				command = Commands.ConnectorMode;
			}
			else if (jSk.DiagramModeExtMethods.Pen(tool))
			{
				command = ((OSi.xSy)tool).Eyxa() ? Commands.VectorEditMode : Commands.VectorMode;
			}
			else if (jSk.DiagramModeExtMethods.Rectangle(tool))
			{
				command = Commands.RectangleMode;
			}
			else if (jSk.DiagramModeExtMethods.Oval(tool))
			{
				command = Commands.OvalMode;
			}
			else if (jSk.DiagramModeExtMethods.Paragraph(tool))
			{
				command = Commands.BWfM();
			}
			else if (jSk.DiagramModeExtMethods.Line(tool))
			{
				command = Commands.LineMode;
			}
			else if (jSk.DiagramModeExtMethods.pygw(tool))
			{
				command = ((BRISANEX.ESp)tool).Cyag() ? Commands.vWNC() : Commands.mWNI();
			}
			else if (jSk.DiagramModeExtMethods.EditConnectorPoints(tool))
			{
				command = Commands.FWN3();
			}
			else if (jSk.DiagramModeExtMethods.Repeater(tool))
			{
				command = Commands.RepeaterMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16166)))
			{
				command = Commands.TextFieldMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16798)))
			{
				command = Commands.TextAreaMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16612)))
			{
				command = Commands.DroplistMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16554)))
			{
				command = Commands.ListBoxMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16672)))
			{
				command = Commands.RadioButtonMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16738)))
			{
				command = Commands.CheckboxMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16486)))
			{
				command = Commands.DynamicPanelMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16360)))
			{
				command = Commands.InlineFrameMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16288)))
			{
				command = Commands.ImageMapMode;
			}
			else if (jSk.DiagramModeExtMethods.IsOwnedBy(tool, wxDc.FxDB.bJku(16224)))
			{
				command = Commands.ScreenshotMode;
			}
			else if (jSk.DiagramModeExtMethods.Shape(tool))
			{
				command = Commands.dWf0();
			}
			// With no match command stays null, and null is passed to every mode button.
			HighlightCommand(command);
			// Any tool change, including one picked from a popup button, closes an open overflow
			// popup.
			if (overflowPopup != null && overflowPopup.Visible)
			{
				overflowPopup.Hide();
			}
		}

		/// <summary>
		/// Gives every mode button the active command through OnCommandAttached; the buttons decide
		/// their own highlight.
		/// </summary>
		private void HighlightCommand(jxTc.fxTB activeCommand)
		{
			modeButtons.ForEach(button => button.OnCommandAttached(activeCommand));
		}

		/// <summary>
		/// After the base paint, a line in BorderFillColor is drawn between two points of Bounds
		/// shifted up by 1 on every platform, plus one more line on Windows.
		/// </summary>
		public override void OnPaint(rvy.pvb context)
		{
			base.OnPaint(context);
			if (AppRuntime.AppHost.IsWindows)
			{
				context.uvkq().oCyy(BorderFillColor.lm7n(1d), Bounds.wChI(), Bounds.dCh9());
			}
			context.uvkq().oCyy(BorderFillColor.lm7n(1d), Bounds.LChf() - new global::Geometry.Vector2D(0d, 1d), Bounds.QChL() - new global::Geometry.Vector2D(0d, 1d));
		}

		/// <summary>
		/// Lays out for the strip's current width.
		/// </summary>
		public void UpdateLayout()
		{
			ArrangeForWidth(Size.Width);
		}

		/// <summary>
		/// Keeps left-toolbar controls in order until the space left runs out, then moves every
		/// later item to overflow and hides every later separator.
		/// </summary>
		public void ArrangeForWidth(double width)
		{
			// Returns early without changing anything when the width cannot even hold the right
			// toolbar, leaving the previous arrangement in place.
			if (width <= rightToolbar.Width)
			{
				return;
			}
			UpdateSeparators(Wgh.zgc.ITqD<GnV.JnP>(leftToolbar.rs7e()), leftGroups);
			UpdateSeparators(Wgh.zgc.ITqD<GnV.JnP>(rightToolbar.rs7e()), rightGroups);
			// Candidates are the visible controls plus buttons that were earlier moved to overflow
			// (GetIsShown). Those are restored first so every pass starts from the full set; separators
			// hidden by an earlier pass are not candidates.
			List<GnV.JnP> controls = Wgh.zgc.ITqD<GnV.JnP>(Wgh.zgc.bTuF<GnV.JnP>(leftToolbar.rs7e(), control =>
			{
				if (control.Visible)
				{
					return true;
				}
				HAk.ToolbarItem hiddenButton = control as HAk.ToolbarItem;
				if (hiddenButton != null && hiddenButton.GetIsShown())
				{
					hiddenButton.UpdateVisibility(true, false);
					return true;
				}
				return false;
			}));
			// The zoom toolbar is shown when any zoom item has VisibleFlag set.
			zoomToolbar.Visible = Wgh.zgc.WTqi<HAk.ToolbarItem>(ZoomGroup, button => button.VisibleFlag);
			overflowButton.Visible = false;
			// With zero or one candidate no overflow is used, even if that control does not fit.
			if (controls.Count == 0 || controls.Count == 1)
			{
				return;
			}

			// Space left for the left toolbar after the strip's margin, the left margin, the right
			// toolbar, the overflow button and their margins are taken out; the clipboard buttons
			// and zoom toolbar follow only when visible.
			double remaining = width - Margin.Width - leftToolbar.Margin.Width - rightToolbar.Width - rightToolbar.Margin.Width - overflowButton.Width - overflowButton.Margin.Width;
			remaining -= ClipboardButtons.Visible ? ClipboardButtons.Width : 0d;
			remaining -= zoomToolbar.Visible ? zoomToolbar.Width + zoomToolbar.Margin.Width : 0d;
			if (!(remaining < leftToolbar.Width))
			{
				return;
			}

			// Each control costs its width plus 14, the toolbar's spacing, plus its margin. With
			// 100 left and three 30-wide controls with no margin: 56, 12, then -32, so the third
			// and later are moved out.
			int index = 0;
			while (index < controls.Count)
			{
				GnV.JnP control = controls[index];
				remaining -= control.Width + 14d + control.Margin.Width;
				if (remaining < 0d)
				{
					break;
				}
				index++;
			}
			// Items are moved to overflow through UpdateVisibility(false, true) and turn on the
			// overflow button; separators are simply hidden.
			for (; index < controls.Count; index++)
			{
				GnV.JnP control = controls[index];
				HAk.ToolbarItem button = control as HAk.ToolbarItem;
				if (button != null)
				{
					button.UpdateVisibility(false, true);
					overflowButton.Visible = true;
				}
				else
				{
					control.Visible = false;
				}
			}
		}

		/// <summary>
		/// Recomputes each separator's visibility from the group before it; controls must follow
		/// BuildLayout's order, and with zero or one group there are no separators.
		/// </summary>
		private static void UpdateSeparators(IList<GnV.JnP> controls, IList<List<HAk.ToolbarItem>> groups)
		{
			int count = groups.Count;
			if (count == 0 || count == 1)
			{
				return;
			}
			// Starts at -1 so adding a group's size plus one lands on its separator: groups of 2
			// and 1 give positions 2 and 4.
			int position = -1;
			int lastVisibleSeparator = -1;
			for (int index = 0; index < count - 1; index++)
			{
				List<HAk.ToolbarItem> group = groups[index];
				// A separator is shown only when the group before it has at least one effectively shown button.
				bool visible = Wgh.zgc.WTqi<HAk.ToolbarItem>(group, button => button.GetIsEffectivelyShown());
				position += group.Count + 1;
				controls[position].Visible = visible;
				if (visible)
				{
					lastVisibleSeparator = position;
				}
			}
			// When the last group has no effectively shown button, the last visible separator would trail with
			// nothing after it, so it is hidden too.
			if (lastVisibleSeparator > 0)
			{
				List<HAk.ToolbarItem> lastGroup = Wgh.zgc.Last<List<HAk.ToolbarItem>>(groups);
				if (Wgh.zgc.All<HAk.ToolbarItem>(lastGroup, button => !button.GetIsEffectivelyShown()))
				{
					controls[lastVisibleSeparator].Visible = false;
				}
			}
		}

		/// <summary>
		/// Shares the lock on this instance with OnUserChanged, so two account refreshes never run
		/// at once.
		/// </summary>
		private void RefreshAccountLocked()
		{
			lock (this)
			{
				RefreshAccount();
			}
		}

		private void AddToZoomToolbar(HAk.ToolbarItem button)
		{
			zoomToolbar.AddControl(button, true);
		}

		/// <summary>
		/// Lays the overflow buttons out side by side in columns of at most eight, separated by
		/// thin vertical dividers.
		/// </summary>
		public class OverflowPanel : VnM.jni
		{
			private readonly nfA.afH popup;

			private readonly bool hasToggles;

			private readonly IEnumerable<uAE.NAh> buttons;

			private uAE.NAh activeButton;

			public OverflowPanel(nfA.afH popup, IEnumerable<uAE.NAh> buttons)
				: base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
			{
				Vertical = false;
				zsCZ(14d);
				this.popup = popup;
				// The field keeps the full list; the constructor's parameter named buttons shadows
				// it and is consumed column by column below.
				this.buttons = Wgh.zgc.ITqD<uAE.NAh>(buttons);
				if (Wgh.zgc.qTOt(this.buttons))
				{
					return;
				}
				// Columns = ceiling of count / 8: 19 buttons give 3 columns.
				int columns = (int)Math.Ceiling(Wgh.zgc.Count((object)buttons) / 8d);
				int remainder;
				// 19 buttons over 3 columns give 6 per column with remainder 1; each of the first
				// remainder columns takes one extra, giving 7, 6 and 6.
				int perColumn = Math.DivRem(Wgh.zgc.Count((object)buttons), columns, out remainder);
				while (true)
				{
					VnM.jni column = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
					int take = perColumn;
					if (remainder > 0)
					{
						take++;
						remainder--;
					}
					int index = 0;
					double columnWidth = 0d;
					foreach (uAE.NAh button in Wgh.zgc.YT4w<uAE.NAh>(buttons, take))
					{
						bool first = index == 0;
						bool last = index++ == take - 1;
						// Horizontal padding is 14; vertical padding is 14 at the column's top and
						// bottom and 7 between buttons.
						button.Padding = new global::Quaratia.RectD(14d, first ? 14 : 7, 14d, last ? 14 : 7);
						// The column's minimum width becomes its widest button's total of margin,
						// content minimum width, content margin and padding.
						double buttonWidth = button.Margin.Width + button.Content.MinimumWidth + button.Content.Margin.Width + button.Padding.Width;
						columnWidth = global::Shared.Numerics.NumberExtensions.Max(columnWidth, buttonWidth);
						column.AddControl(button, true);
						// Buttons for which NC2r holds do not close the popup on click; they are
						// handled by hover in QCMc instead.
						if (button.NC2r())
						{
							hasToggles = true;
						}
						else
						{
							button.NdM.osDP(new EventHandler<C20.a2t>(OnButtonClicked));
						}
					}
					column.MinimumWidth = columnWidth;
					// Steps the parameter past the buttons just placed, leaving the field
					// untouched.
					buttons = Wgh.zgc.fTqz<uAE.NAh>(buttons, take);
					columns--;
					// The panel grows to the tallest column plus its margin.
					if (Height < column.Height + column.Margin.Height)
					{
						Height = column.Height + column.Margin.Height;
					}
					AddControl(column, true);
					// A divider is added only between columns, never after the last.
					if (columns <= 0)
					{
						break;
					}
					g0M.r0i divider = new g0M.r0i(false);
					divider.Width = 2d;
					divider.Vertical = true;
					divider.Xsw0(wxDc.FxDB.bJku(32304));
					divider.Margin = new global::Quaratia.RectD(0d, 28d, 0d, 28d);
					AddControl(divider, true);
				}
			}

			private void OnButtonClicked(object a, C20.a2t b)
			{
				if (popup != null)
				{
					popup.Hide();
				}
			}

			/// <summary>
			/// Does nothing beyond the base call unless the panel holds buttons for which NC2r held
			/// at construction.
			/// </summary>
			public override void QCMc(QvZ.Sv4 a)
			{
				base.QCMc(a);
				if (!hasToggles)
				{
					return;
				}
				// The first button reporting RsoB is taken; when it is already the active one
				// nothing changes.
				uAE.NAh hovered = Wgh.zgc.dTqq<uAE.NAh>(buttons, button => button.RsoB());
				if (hovered == null || hovered == activeButton)
				{
					return;
				}
				if (activeButton != null)
				{
					activeButton.lC2v();
				}
				activeButton = null;
				// The previous active button gets lC2v; the new button becomes active and gets
				// GC2A only if NC2r holds for it, otherwise none stays active.
				if (hovered.NC2r())
				{
					activeButton = hovered;
					activeButton.GC2A();
				}
			}
		}
	}
}
