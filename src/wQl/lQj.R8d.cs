/*
 * Shows the current state name of a DynamicPanel in a one-row grid, as a clickable label with a
 * panel button and previous/next arrow buttons. Setting the panel through sOBZ moves the
 * subscriptions to that panel's state events, and each of those events leads back to zOBE. zOBE
 * rewrites the label, resizes it and enables or disables the arrows from the current index.
 * Clicking the label runs ShowStatesPopup, which builds the FSM tree on first use, sizes the popup
 * and shows it. The popup's visibility handler binds the tree to the host client and filters it on
 * show, and unbinds it and unhooks keys on hide.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.WindowlessControls;
using B5z;
using bV0;
using BrbP;
using cwp;
using DfF;
using EventHelpers;
using DrxM;
using FHt;
using FRF;
using Quaratia.Platform.Controls;
using GridSizing;
using HV8;
using iej;
using irxv;
using jVJ;
using KOt;
using KSQ;
using kWb;
using lrbk;
using N7s;
using NrVy;
using nWe;
using orKY;
using OUX;
using P57;
using P7V;
using PrKP;
using qSS;
using Qw3;
using QwD;
using sO9;
using sQP;
using sWC;
using t7O;
using tSp;
using ShapeGeometry;
using vSs;
using GridDefinitions;
using Wrkl;
using xrnm;
using Ywq;

namespace wQl
{
	public partial class lQj
	{
		/// <summary>
		/// The four sizes given to CYrC line up with the four children added at the end of the
		/// constructor: label, panelButton, previous arrow and next arrow.
		/// </summary>
		public class R8d : GridDefinitions.GridDefinition
		{
			/// <summary>
			/// This button is taken out of the add-state action row so that SOBL can pass the
			/// editable flag to it through VYLW.
			/// </summary>
			private readonly MWO addStateButton;

			private readonly AwM actionsLayout;

			private readonly xoT stateLabel;

			private readonly TWr statesPopup;

			private MWO previousButton;

			private MWO nextButton;

			private Gwu panelButton;

			private string toolTipText;

			/// <summary>
			/// Stays null until ShowStatesPopup first runs. OnAddStateClick, SearchTree and the
			/// hide branch of OnPopupVisibleChanged use it without a null check, so they depend on
			/// the popup having been shown once.
			/// </summary>
			private FSM statesTree;

			private readonly uWV treeHost;

			private readonly GOI<GridDefinitions.GridDefinition> popupView;

			private DynamicPanel panel;

			private readonly irkj commands;

			/// <summary>
			/// The constructor stores this R8d on the state label under this key through
			/// ControlExtensions.SetProperty.
			/// </summary>
			private static readonly Pair<R8d> InstanceKey;

			private HQ4 host;

			private lQj owner;

			private bool isEditable;

			/// <summary>
			/// Set to 53 in the static constructor. It is the fixed second row of the popup grid,
			/// and it is added into both the popup height and its lower bound.
			/// </summary>
			private static readonly int ActionsHeight;

			/// <summary>
			/// Only changed through SetRefreshing, by the scope opened while the tree loads.
			/// </summary>
			private bool isRefreshing;

			private readonly WeakEvent visibilityChangedHandlers;

			private readonly WeakEvent secondaryHandlers;

			public xoT fOBR()
			{
				return stateLabel;
			}

			private TWr GetPopup()
			{
				return statesPopup;
			}

			public MWO lOBS()
			{
				return previousButton;
			}

			private void SetPreviousButton(MWO button)
			{
				previousButton = button;
			}

			public MWO iOBJ()
			{
				return nextButton;
			}

			private void SetNextButton(MWO button)
			{
				nextButton = button;
			}

			private string GetToolTipText()
			{
				return toolTipText;
			}

			/// <summary>
			/// The null check lets the tooltip be stored before the label exists. Once the label
			/// exists, the label's tooltip is kept equal to the stored text.
			/// </summary>
			private void SetToolTipText(string text)
			{
				toolTipText = text;
				if (fOBR() != null)
				{
					fOBR().ToolTip = toolTipText;
				}
			}

			private FSM GetStatesTree()
			{
				return statesTree;
			}

			private void SetStatesTree(FSM tree)
			{
				statesTree = tree;
			}

			private eew GetClient()
			{
				return host.Client;
			}

			public R8d(HQ4 host, irkj commands, lQj owner)
			{
				toolTipText = nf1.i2JE("");
				visibilityChangedHandlers = new WeakEvent();
				secondaryHandlers = new WeakEvent();
				this.host = host;
				this.owner = owner;
				this.commands = commands;
				// The same 26 is used per state row in GetPopupHeight.
				Height = 26.0;
				qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(Height, double.MinValue) });
				CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
				stateLabel = new xoT("", true)
				{
					ToolTip = ""
				};
				Quaratia.Platform.Controls.ControlExtensions.SetProperty(fOBR(), InstanceKey, this);
				fOBR().ToolTip = GetToolTipText();
				fOBR().eYmH(OnStateLabelClick);
				MWO next = new MWO();
				next.OYdK(CustomDrawType.NextArrow);
				next.fYdw(ControlSize.Small);
				next.uYkm(false);
				next.vYdR(ControlContext.PanelExt);
				next.eYL5(22.0);
				next.ToolTip = nf1.i2JE("Next Panel State");
				SetNextButton(next);
				iOBJ().eYmH(OnNextClick);
				MWO previous = new MWO();
				previous.OYdK(CustomDrawType.PreviousArrow);
				previous.fYdw(ControlSize.Small);
				previous.uYkm(false);
				previous.vYdR(ControlContext.PanelExt);
				previous.eYL5(22.0);
				previous.ToolTip = nf1.i2JE("Previous Panel State");
				SetPreviousButton(previous);
				lOBS().eYmH(OnPreviousClick);
				popupView = new GOI<GridDefinitions.GridDefinition>(LayoutAlignment.Fit, LayoutAlignment.Fit, default)
				{
					HorizontalAlignment = LayoutAlignment.Fit,
					VerticalAlignment = LayoutAlignment.Fit
				};
				popupView.SYhT(OnPopupViewPaint);
				UIBase addRow = CreateActionRow(c77.add_state_alt, "Add new state", OnAddStateClick);
				// The row's content is the MWO built by CreateActionButton, so this cast holds.
				addStateButton = (MWO)addRow.Content;
				UIBase allStatesRow = CreateActionRow(c77.all_states, "Visit ", OnAllStatesClick);
				actionsLayout = new AwM(true, 0.0, true, null);
				kwG separator = new kwG();
				separator.uYL4(1.0);
				separator.Height = 1.0;
				separator.xFEv("LineGeometryColor");
				actionsLayout.LYU6(new kwG[] { separator, addRow, allStatesRow });
				GridDefinitions.GridDefinition container = new GridDefinitions.GridDefinition();
				container.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
				// The tree host takes the remaining height (Star), and the action rows keep the
				// fixed ActionsHeight.
				container.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(ActionsHeight, double.MinValue) });
				container.xFEv("PopupPanel");
				uWV treeContainer = new uWV();
				treeContainer.YY3C(false);
				treeContainer.iYQg(BorderStyle.None);
				treeHost = treeContainer;
				container.LYU6(new kwG[] { treeHost, actionsLayout });
				popupView.Content = container;
				// The popup is given the label and popupView here. ShowStatesPopup later sizes the
				// popup and places it at offset (0, label height) before each Show.
				TWr popup = new TWr(true);
				popup.WYRZ(true);
				popup.cYRs(fOBR());
				popup.LYRm(popupView);
				popup.LYir(true);
				popup.aYiG(true);
				statesPopup = popup;
				GetPopup().bYi1(OnPopupVisibleChanged);
				panelButton = new Gwu();
				panelButton.eYmH(OnPanelButtonClick);
				LYU6(new kwG[] { fOBR(), panelButton, lOBS(), iOBJ() });
			}

			/// <summary>
			/// Passes the displayed panel to host.PGv3 with the flags false and true.
			/// </summary>
			private void OnPanelButtonClick(object sender, H55 e)
			{
				host.PGv3(POBT(), false, true);
			}

			/// <summary>
			/// Wraps the button in a row with 18 left padding. The handler is attached to both the
			/// button and the row, so the padded row area reaches the same handler as the button.
			/// </summary>
			private UIBase CreateActionRow(Jrb4 image, string text, EventHandler<H55> handler)
			{
				MWO button = CreateActionButton(image, text);
				button.eYmH(handler);
				UIBase row = new UIBase(LayoutAlignment.Near, LayoutAlignment.Stretch, default);
				row.Padding = new prKz(18.0, 0.0, 0.0, 0.0);
				row.Content = button;
				row.SYhT(OnActionRowPaint);
				row.jYoy(OnActionRowReset);
				row.eYmH(handler);
				return row;
			}

			private void OnActionRowReset(object sender, EventArgs e)
			{
				((kwG)sender).WYUT(false, false);
			}

			/// <summary>
			/// Fills the row bounds with HighlightColor only while FYQh() is true, the same check
			/// that xoT.GetRenderState maps to MouseOver.
			/// </summary>
			private void OnActionRowPaint(object sender, v7P e)
			{
				if (((kwG)sender).FYQh())
				{
					FrbA graphics = e.OqSN();
					XrKJ.WrKo color = hOX.TOf.Uqam().HighlightColor;
					graphics.FFQD(color.mnQn(), ((kwG)sender).CYQ8());
				}
			}

			private MWO CreateActionButton(Jrb4 image, string text)
			{
				MWO button = new MWO(image, nf1.i2JE(text), Position.Left, 5, ControlSize.Regular);
				button.FF7y("Popup Button Text");
				button.uYkm(false);
				button.NYkL(false);
				return button;
			}

			/// <summary>
			/// If the displayed panel is host.dG8D(), the step goes through owner.WOeH(1).
			/// Otherwise it acts only when host.Selection yields a DynamicPanel through jHD.o2eY:
			/// that panel is stepped with StepState and the display refreshed with zOBE.
			/// </summary>
			private void OnNextClick(object sender, H55 e)
			{
				if (POBT() == host.dG8D())
				{
					owner.WOeH(1);
				}
				else if (jHD.o2eY<DynamicPanel>(host.Selection, out DynamicPanel selected))
				{
					owner.StepState(selected, 1);
					zOBE();
				}
			}

			/// <summary>
			/// Mirrors OnNextClick with a step of -1.
			/// </summary>
			private void OnPreviousClick(object sender, H55 e)
			{
				if (POBT() == host.dG8D())
				{
					owner.WOeH(-1);
				}
				else if (jHD.o2eY<DynamicPanel>(host.Selection, out DynamicPanel selected))
				{
					owner.StepState(selected, -1);
					zOBE();
				}
			}

			public bool rOBQ()
			{
				return isEditable;
			}

			/// <summary>
			/// Stores the flag and applies it to the add button. The tree is updated only if it has
			/// already been created.
			/// </summary>
			public void SOBL(bool editable)
			{
				isEditable = editable;
				addStateButton.VYLW(editable);
				if (GetStatesTree() != null)
				{
					GetStatesTree().iYUB(editable);
					GetStatesTree().ReadOnly = !editable;
				}
			}

			/// <summary>
			/// The tree exists here, because this button lives inside the popup that
			/// ShowStatesPopup fills.
			/// </summary>
			private void OnAddStateClick(object sender, H55 e)
			{
				GetStatesTree().jjKz(POBT());
			}

			/// <summary>
			/// Hides the popup before passing the current panel to host.fGBT.
			/// </summary>
			private void OnAllStatesClick(object sender, H55 e)
			{
				GetPopup().Hide();
				host.fGBT(POBT());
			}

			private void OnPopupViewPaint(object sender, v7P e)
			{
				FrbA graphics = e.OqSN();
				XrKJ.WrKo color = hOX.TOf.Uqam().PopupBorderColor;
				// Draws a border along popupView's bounds in PopupBorderColor, adjusted through
				// cnQc with the current theme value.
				graphics.yF5q(color.cnQc(hOX.TOf.Current.uqHi()), ShapeGeometry.ShapePath.Rectangle(popupView.xYLk(), null, BoxModel.BorderBox, 0.0));
			}

			/// <summary>
			/// If any UVa item in IPd reports qaC(), the tree is left as is. Otherwise the tree
			/// takes focus.
			/// </summary>
			private void OnStatesTreeLoaded(object sender, g5l e)
			{
				foreach (OwnedItem item in GetStatesTree().IPd)
				{
					UVa node = item as UVa;
					if (node != null && node.qaC())
					{
						return;
					}
				}
				GetStatesTree().Focus();
			}

			private void OnStatesTreeClosed(object sender, g5l e)
			{
				GetPopup().Hide();
			}

			private void OnStateLabelClick(object sender, H55 e)
			{
				ShowStatesPopup();
			}

			/// <summary>
			/// Returns early when jYlD() is false. The tree is built once and reused on later
			/// calls. Size and position are set before Show, and OnPopupKeyDown is hooked on every
			/// show; the hide branch of OnPopupVisibleChanged removes it again.
			/// </summary>
			private void ShowStatesPopup()
			{
				if (!GetPopup().jYlD())
				{
					return;
				}
				if (GetStatesTree() == null)
				{
					FSM tree = new FSM(null);
					tree.iYUB(true);
					tree.ReadOnly = false;
					tree.QTV(false);
					tree.gZ7(TreeNodeFit.Trim);
					SetStatesTree(tree);
					GetStatesTree().QPG(OnStatesTreeLoaded);
					GetStatesTree().UPn(OnStatesTreeClosed);
					treeHost.Content = GetStatesTree();
				}
				popupView.Content.Size = new wrnp(GetPopupWidth(), GetPopupHeight());
				GetPopup().RYRn(new srxh(0.0, fOBR().Height));
				GetPopup().Show();
				HookPopupKeys();
			}

			public void BOXz()
			{
				GetPopup().Hide();
			}

			/// <summary>
			/// The row count is clamped to 2..15. For example, 1 state gives 2 rows: 2*26+53+12 =
			/// 117. 20 states give 15 rows: 390+53+12 = 455. LimitHeight may then lower the result.
			/// </summary>
			private double GetPopupHeight()
			{
				int rows = Math.Min(Math.Max(POBT().NumberOfPanelStates, 2), 15);
				return LimitHeight(rows * 26 + ActionsHeight + 12);
			}

			/// <summary>
			/// The longest name is chosen by character count and then measured; the width is the
			/// measurement plus 75, clamped to 125..270. A measured 30 gives 125, 150 gives 225,
			/// and 250 gives 270.
			/// </summary>
			private double GetPopupWidth()
			{
				IEnumerable<string> panelStateNames = POBT().PanelStateNames;
				string longestName = jHD.Q2eO<string>(jHD.D2Ez<string, int>(panelStateNames, name => name.Length));
				wrnp size = Qw3.kwG.cYUn(longestName, hOX.TOf.Current.uqHr(), 10000.0, true);
				return Math.Min(Math.Max(size.Width + 75.0, 125.0), 270.0);
			}

			/// <summary>
			/// The available height is IF7I at the label's mapped location minus 10, but never
			/// below 52+53 = 105. Requests above it are cut down to it, and smaller requests pass
			/// unchanged. For example, with 300 available, 455 becomes 300.
			/// </summary>
			protected double LimitHeight(double height)
			{
				srxh location = fOBR().HYUR(GetPopup().oYRY());
				int minimum = 52 + ActionsHeight;
				double available = Math.Max(B7o.O78.jq5V().IF7I(location, location.Y, fOBR().Host) - 10.0, minimum);
				if (height > available)
				{
					height = available;
				}
				return height;
			}

			private void HookPopupKeys()
			{
				GetPopup().cYR9().kYKG(OnPopupKeyDown);
			}

			private void UnhookPopupKeys()
			{
				GetPopup().cYR9().WYKO(OnPopupKeyDown);
			}

			/// <summary>
			/// Undo is checked first, then Redo only if Undo did not match. A command matches when
			/// echZ() is true and any of its xcoA() shortcuts has ocot() equal to the converted
			/// key. A match sets Info.Value to true and calls CqFz(true) on the event.
			/// </summary>
			private void OnPopupKeyDown(object sender, y7K e)
			{
				AxKeys key = nf1.N2Je(e.sqFb());
				if (commands.Undo.echZ() && jHD.b2eI<Quaratia.Commands.Shortcuts.CommandShortcut>(commands.Undo.Info.xcoA(), shortcut => shortcut.ocot() == key))
				{
					commands.Undo.Info.Value = true;
					e.CqFz(true);
				}
				else if (commands.Redo.echZ() && jHD.b2eI<Quaratia.Commands.Shortcuts.CommandShortcut>(commands.Redo.Info.xcoA(), shortcut => shortcut.ocot() == key))
				{
					commands.Redo.Info.Value = true;
					e.CqFz(true);
				}
			}

			/// <summary>
			/// Roots the tree with qjfc on the current panel, searches with Filter and empty text,
			/// then passes the current state's PackageId to IZl. This needs a panel with a non-null
			/// CurrentPanelState.
			/// </summary>
			public void SearchTree()
			{
				GetStatesTree().qjfc(POBT());
				GetStatesTree().Search(Filter, "", false);
				GetStatesTree().IZl(POBT().CurrentPanelState.PackageId);
			}

			/// <summary>
			/// PSP nodes always pass. The owner comes from LSn.xFIJ() or from eSm.HjTL().PgFn(). A
			/// node passes when its owner is the current panel, or when it is an eSm whose ujTV()
			/// is that same panel.
			/// </summary>
			private bool Filter(OVo node)
			{
				if (node is PSP)
				{
					return true;
				}
				LSn stateNode = node as LSn;
				eSm widgetNode = node as eSm;
				sR1 nodeOwner;
				if (stateNode != null)
				{
					nodeOwner = stateNode.xFIJ();
				}
				else if (widgetNode != null)
				{
					nodeOwner = widgetNode.HjTL().PgFn();
				}
				else
				{
					nodeOwner = null;
				}
				// eSm nodes skip this rejection and go straight to the owner and ujTV checks.
				// Other nodes are dropped when they have no owner or when dRW.BR2.IgqX accepts the
				// owner.
				if (!(node is eSm))
				{
					if (nodeOwner == null || dRW.BR2.IgqX(nodeOwner, ""))
					{
						return false;
					}
				}
				DynamicPanel current = POBT();
				if (nodeOwner == current)
				{
					return true;
				}
				eSm widget = node as eSm;
				return widget != null && ReferenceEquals(widget.ujTV(), current);
			}

			public bool jOBo()
			{
				return isRefreshing;
			}

			public void vOBK(bool refreshing)
			{
				isRefreshing = refreshing;
			}

			/// <summary>
			/// The hide branch calls gTE and tfz and then clears Client, so the tree holds no
			/// client while hidden. OnPanelStateMoved relies on that null Client. Listeners are
			/// raised after either branch has finished.
			/// </summary>
			private void OnPopupVisibleChanged(object sender, EventArgs e)
			{
				if (GetPopup().Visible)
				{
					GetPopup().cYR9().Focus();
					// The scope passes SetRefreshing and the current isRefreshing value to
					// DisposableAction.Set while the tree loads.
					using (Disposal.DisposableAction.Set(SetRefreshing, jOBo()))
					{
						LoadStatesTree();
					}
				}
				else
				{
					UnhookPopupKeys();
					GetStatesTree().gTE();
					GetStatesTree().tfz();
					GetStatesTree().Client = null;
				}
				visibilityChangedHandlers.Raise(sender, e);
			}

			/// <summary>
			/// Client has to be set before SearchTree runs, and dFdO runs last.
			/// </summary>
			private void LoadStatesTree()
			{
				GetStatesTree().Client = GetClient();
				SearchTree();
				GetStatesTree().dFdO();
			}

			public void DOBW(EventHandler handler)
			{
				visibilityChangedHandlers.Add(handler, true);
			}

			public void UOBw(EventHandler handler)
			{
				visibilityChangedHandlers.Remove(handler);
			}

			public void bOBa(EventHandler handler)
			{
				secondaryHandlers.Add(handler, true);
			}

			public void SOBH(EventHandler handler)
			{
				secondaryHandlers.Remove(handler);
			}

			public DynamicPanel POBT()
			{
				return panel;
			}

			/// <summary>
			/// Returning on the same panel avoids adding the handlers twice. The old panel is
			/// unsubscribed before the swap, and zOBE also runs for null, which hides the label.
			/// </summary>
			public void sOBZ(DynamicPanel value)
			{
				if (panel == value)
				{
					return;
				}
				if (panel != null)
				{
					panel.PanelStateMoved -= OnPanelStateMoved;
					panel.PanelStatesEdit -= OnPanelStatesEdit;
					panel.CurrentPanelIndexChanged -= OnCurrentPanelIndexChanged;
				}
				panel = value;
				zOBE();
				if (panel != null)
				{
					panel.PanelStateMoved += OnPanelStateMoved;
					panel.PanelStatesEdit += OnPanelStatesEdit;
					panel.CurrentPanelIndexChanged += OnCurrentPanelIndexChanged;
				}
			}

			private void OnCurrentPanelIndexChanged(object sender, EventArgs e)
			{
				zOBE();
			}

			/// <summary>
			/// Previous is enabled when index &gt; 0, and next when index &lt; count-1. For
			/// example, with 3 states at index 2, only previous is enabled. With 1 state, or with
			/// no panel, both are disabled.
			/// </summary>
			public void YOBn()
			{
				lOBS().VYLW(POBT() != null && POBT().CurrentPanelIndex > 0);
				iOBJ().VYLW(POBT() != null && POBT().CurrentPanelIndex < POBT().NumberOfPanelStates - 1);
			}

			/// <summary>
			/// Only the popup height is recomputed on edits; the width keeps its value from the
			/// last ShowStatesPopup.
			/// </summary>
			private void OnPanelStatesEdit(object sender, EventArgs e)
			{
				zOBE();
				if (GetPopup().Visible)
				{
					popupView.Content.Height = GetPopupHeight();
				}
			}

			/// <summary>
			/// The tree is reloaded only while it holds a Client, which is only while the popup is
			/// shown.
			/// </summary>
			private void OnPanelStateMoved(object sender, EventArgs e)
			{
				if (GetStatesTree()?.Client != null)
				{
					GetStatesTree().dFdO();
				}
				YOBn();
			}

			public void zOBE()
			{
				ShowState(POBT()?.CurrentPanelState);
				YOBn();
			}

			/// <summary>
			/// The text is set before gOB1, because dOt7 measures the label's current Text.
			/// </summary>
			private void ShowState(global::Quaratia.Diagram.Interface.PanelState state)
			{
				if (state != null)
				{
					fOBR().Text = state.Name;
				}
				else
				{
					fOBR().Text = "";
				}
				gOB1();
				fOBR().Visible = state != null;
			}

			public void gOB1()
			{
				// The room left for the label is its own width minus both arrows minus 10. For
				// example, 200-22-22-10 = 146.
				double Width = this.Width - lOBS().Width - iOBJ().Width - 10.0;
				fOBR().dOt7(Width);
			}

			/// <summary>
			/// Makes the same gTE call the hide branch makes, and skips it when the tree was never
			/// built.
			/// </summary>
			public void mOBu()
			{
				if (GetStatesTree() != null)
				{
					GetStatesTree().gTE();
				}
			}

			static R8d()
			{
				InstanceKey = new Pair<R8d>("SitemapWidget_Instance", null);
				ActionsHeight = 53;
			}

			private void SetRefreshing(bool refreshing)
			{
				vOBK(refreshing);
			}

			/// <summary>
			/// Paints its own text with trimming and an ellipsis, and can add a small downward
			/// triangle after the text.
			/// </summary>
			public class xoT : Gwu
			{
				private bool showArrow;

				public xoT(string text, bool showArrow = false)
				{
					Text = text;
					Font = hOX.TOf.Current.qqVW();
					this.showArrow = showArrow;
				}

				public override void OnPaint(v7P args)
				{
					FrbA graphics = args.OqSN();
					TextFormatting.TextFormat format = new TextFormatting.TextFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None)
					{
						VerticalAlignment = AxStringAlignment.Center,
						Trimming = AxStringTrimming.EllipsisCharacter
					};
					string text = GetDisplayText();
					DrKi font = Font;
					ButtonRenderState state = GetRenderState();
					// FYQh() picks bqAT; otherwise vqAP is used.
					XrKJ.WrKo color = ((!FYQh())
						? hOX.TOf.Uqam().vqAP()
						: hOX.TOf.Uqam().bqAT());
					xrK4 brush = l50.i5Q.rq3G(state, color, color, hOX.TOf.Uqam().DisabledTextColor);
					wrnp size = Qw3.kwG.cYUn(text, font, 10000.0, true);
					double textWidth = size.Width;
					// The text rectangle is as wide as the full measured text, not the label
					// width; the visible trimming comes from GetDisplayText.
					prxs textBounds = new prxs(CYQ8().Location, textWidth, CYQ8().Height);
					graphics.FFQe(text, font, brush, textBounds, format);
					if (showArrow)
					{
						int arrowSize = 7;
						prxs arrowArea = new prxs(textBounds.lFWF() + new srxh(4.0, 0.0), new wrnp(arrowSize, CYQ8().Height));
						ShapeGeometry.ShapePath arrow = new ShapeGeometry.ShapePath(0.0, BoxModel.BorderBox);
						// arrowSize / 2 is integer division (7/2 = 3), so the 4-high triangle's
						// top sits 3 above arrowArea.Cc7L().
						prxs arrowBounds = new prxs(new srxh(arrowArea.Left, arrowArea.Cc7L() - arrowSize / 2), new wrnp(arrowArea.Width, 4.0));
						arrow.Triangle(arrowBounds, 180.0, TurnDirection.None);
						graphics.kFQ9(brush, arrow);
					}
				}

				/// <summary>
				/// Sets the width to the measured text plus 15, capped at maximum. For example,
				/// text 80 wide with maximum 146 gives 95, and text 200 wide gives 146.
				/// </summary>
				public void dOt7(double maximum)
				{
					wrnp size = Qw3.kwG.cYUn(Text, Font, 10000.0, true);
					double width = global::MathUtilities.MathExtensions.Min(size.Width + 15.0, maximum);
					eYL5(width);
					Width = width;
				}

				/// <summary>
				/// Returns empty text at widths of 15 or less. Otherwise it drops the last
				/// character, trims, and remeasures with "…" until the text fits in Width-15 or
				/// hUM.aUs.D2qK(text) is true. The ellipsis is appended only if trimming happened.
				/// </summary>
				private string GetDisplayText()
				{
					if (Width <= 15.0)
					{
						return "";
					}
					string text = Text;
					bool trimmed = false;
					wrnp size = Qw3.kwG.cYUn(Text, Font, 10000.0, true);
					double required = size.Width + 15.0;
					while (required > Width)
					{
						trimmed = true;
						text = text.Remove(text.Length - 1).Trim();
						size = Qw3.kwG.cYUn(string.Concat(text, "…"), Font, 10000.0, true);
						required = size.Width + 15.0;
						if (hUM.aUs.D2qK(text))
						{
							break;
						}
					}
					if (trimmed)
					{
						text = string.Concat(text, "…");
					}
					return text;
				}

				/// <summary>
				/// Starts from Normal and ORs in MouseOver (FYQh), Capture (CYQZ), Disabled (yYLP
				/// false) and Focused (CYhI). The flags are independent, so several can be set
				/// together.
				/// </summary>
				protected ButtonRenderState GetRenderState()
				{
					ButtonRenderState buttonRenderState = ButtonRenderState.Normal;
					if (FYQh())
					{
						buttonRenderState |= ButtonRenderState.MouseOver;
					}
					if (CYQZ())
					{
						buttonRenderState |= ButtonRenderState.Capture;
					}
					if (!yYLP())
					{
						buttonRenderState |= ButtonRenderState.Disabled;
					}
					if (CYhI())
					{
						buttonRenderState |= ButtonRenderState.Focused;
					}
					return buttonRenderState;
				}
			}
		}
	}
}
