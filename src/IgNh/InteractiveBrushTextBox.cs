/*
 * Shows the interactive style states of a set of widgets as a tree and lets the user apply,
 * delete, copy, cut and paste those state styles. SetBrushObject takes the widgets, fills
 * applyStatus from the states their types support, sets the brush button's visibility and groups
 * the widgets by NodeOrderList key. fLXi then builds a group node per key and a BrushGroup child
 * for each state that has a matching widget. Key presses, context menu commands and the brush
 * button's drop-down all run the same selection methods. ApplyState, DeleteSelection and
 * PasteSelection pass their edits to TriggerIxStyleEdit's Apply.
 */
using System;
using System.Collections.Generic;
using AIVB;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.RichTextServices;
using B12G;
using BAW8;
using b14t;
using DgjC;
using DOZ1;
using eVaz;
using f1JK;
using fD0;
using Menus;
using Gg2p;
using TextRendering;
using gUig;
using h1Jz;
using Quaratia.Styling;
using iOII;
using jg2L;
using K1oZ;
using KABK;
using kUe9;
using kyfa;
using l7E;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using lMoT;
using m12L;
using Ngb0;
using xOim = Quaratia.UI.Controls.ControlHost;
using OMvo;
using pU1q;
using pA5n = global::Geometry.Rect;
using QgPL;
using R1w1;
using S18i;
using sVPy;
using tA1v;
using tAU;
using UO8i;
using v1Gq;
using VOPp;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YOL6;
using YUpW;
using zVPW;
using WidgetObject = eI6b.FI6j;
using BrushGroup = RgiN.IxStyleCollectionNode;
using InteractiveBrushGroup = hgii.tgib;

namespace IgNh
{
	public partial class InteractiveBrushTextBox : SZF.TZL, ng9r.Gg9x
	{
		/// <summary>
		/// Widgets currently being edited; the constructor and SetBrushObject both assign a
		/// non-null list, so later code can enumerate it without a null check.
		/// </summary>
		private List<WidgetObject> ObjectList;

		/// <summary>
		/// Widget groups keyed by GetNodeOrder, kept by SetBrushObject and read by fLXi to build
		/// the tree; null until SetBrushObject first runs.
		/// </summary>
		private List<lVPc<int, WidgetObject>> brushGroup;

		private TOLR ixbbrush;

		private BUp0 stateDropDown;

		/// <summary>
		/// Lets OnResize call QLZI on every item once, on the first resize only.
		/// </summary>
		private bool firstchangetext = true;

		/// <summary>
		/// States that the current widgets' types support, taken from BrushStateDict; cleared and
		/// refilled by each SetBrushObject call.
		/// </summary>
		private readonly PVPe<IxStyleState> applyStatus = new PVPe<IxStyleState>();

		private readonly FgjD defaultStyleManager = new FgjD();

		private MMoH menuHandle;

		/// <summary>
		/// Maps a widget type name to the states that can be styled for it; widgets of unlisted
		/// types add no states to applyStatus.
		/// </summary>
		public static readonly Dictionary<string, IEnumerable<IxStyleState>> BrushStateDict = new Dictionary<string, IEnumerable<IxStyleState>>
		{
			{
				RadioButton.Type,
				new IxStyleState[2]
				{
					IxStyleState.Normal,
					IxStyleState.MouseOver
				}
			},
			{
				ToggleButton.Type,
				new IxStyleState[2]
				{
					IxStyleState.Normal,
					IxStyleState.MouseOver
				}
			},
			{
				ComboBox.Type,
				new IxStyleState[2]
				{
					IxStyleState.Normal,
					IxStyleState.MouseOver
				}
			},
			{
				ListBox.Type,
				new IxStyleState[2]
				{
					IxStyleState.Normal,
					IxStyleState.MouseOver
				}
			},
			{
				TreeNodeObject.Type,
				new IxStyleState[2]
				{
					IxStyleState.Normal,
					IxStyleState.Selected
				}
			},
			{
				MenuObject.Type,
				new IxStyleState[5]
				{
					IxStyleState.Normal,
					IxStyleState.Selected,
					IxStyleState.MouseOver,
					IxStyleState.MouseDown,
					IxStyleState.Disabled
				}
			},
			{
				Table.Type,
				new IxStyleState[7]
				{
					IxStyleState.Normal,
					IxStyleState.Selected,
					IxStyleState.MouseOver,
					IxStyleState.MouseDown,
					IxStyleState.Disabled,
					IxStyleState.Error,
					IxStyleState.Warning
				}
			}
		};

		/// <summary>
		/// Display text for each state. ShowStateDropDown looks up the text for a state, and
		/// OnStateSelected maps the chosen text back to its state, so each text must be unique.
		/// </summary>
		public static readonly Dictionary<IxStyleState, string> StateKeyDictionary = new Dictionary<IxStyleState, string>
		{
			{
				IxStyleState.MouseOver,
				RA5z.r15J(11954)
			},
			{
				IxStyleState.Selected,
				RA5z.r15J(11966)
			},
			{
				IxStyleState.Disabled,
				RA5z.r15J(11964)
			},
			{
				IxStyleState.Error,
				RA5z.r15J(47514)
			},
			{
				IxStyleState.Warning,
				RA5z.r15J(53436)
			}
		};

		/// <summary>
		/// Format strings for GetStateDescription; it indexes this dictionary directly, so any
		/// state other than MouseOver or Warning throws KeyNotFoundException there.
		/// </summary>
		private static readonly Dictionary<IxStyleState, string> OtherState = new Dictionary<IxStyleState, string>
		{
			{
				IxStyleState.MouseOver,
				RA5z.r15J(47472)
			},
			{
				IxStyleState.Warning,
				RA5z.r15J(47476)
			}
		};

		/// <summary>
		/// Group key per type. GetGroupStates maps a key back to its type name, so the values must
		/// stay unique; for example, 30 leads back to Table and its seven states.
		/// </summary>
		private static readonly Dictionary<string, int> NodeOrderList = new Dictionary<string, int>
		{
			{
				TreeNodeObject.Type,
				10
			},
			{
				MenuObject.Type,
				20
			},
			{
				Table.Type,
				30
			}
		};

		public override bool HLWZ()
		{
			return true;
		}

		public override bool SLWu()
		{
			return true;
		}

		public TOLR BrushButton
		{
			get
			{
				return ixbbrush;
			}
			private set
			{
				ixbbrush = value;
			}
		}

		/// <summary>
		/// InitializeBrushTextBox hooks the command handlers before BuildMenu puts the same command
		/// objects into the context menu.
		/// </summary>
		public InteractiveBrushTextBox()
		{
			ObjectList = new List<WidgetObject>();
			InitializeBrushTextBox();
			BuildMenu();
			GSJ(true);
			huJ(true);
			UuA(TreeNodeFit.Wrap);
			gug(false);
			ReadOnly = false;
			SS5(0.0);
			BrushButton = new mOIV(HU1M.@add, sIVi.UIVh(ELQe.ULf1(82824)), 5.0);
			// The 10000 limit keeps the measurement to one line; the callout then sits 10 units
			// right of the text and 2 above it, so a text 40 wide gives x = 50.
			Size2D xMN = TextRendererBase.MeasureText(BrushButton.Text, C123.v128().YU3z(), LineHeightOptions.Default, 10000.0, true);
			double num = xMN.Width + 10.0;
			new QUes(BrushButton, QUes.CalloutId.ErrorStyleEffect, new dAPE(num, -2.0), new dAPE((0.0 - QUes.AUev) / 2.0, 10.0), EA1.HAL());
			BrushButton.GOLJ(ShowStateDropDown);
		}

		protected override void OnResize(X12q bounds)
		{
			// Runs once, then clears the flag, so later resizes go straight to the base.
			if (firstchangetext)
			{
				foreach (i7G item in WKf)
				{
					item.QLZI();
				}
				firstchangetext = false;
			}
			base.OnResize(bounds);
		}

		private void RefreshBrushButton(object sender, EventArgs e)
		{
			BrushButton.COF6(false, false);
		}

		private void PaintBrushButton(object sender, i1Ju e)
		{
			PAk1 graphics = e.a1Jl();
			pA5n iconBounds = new pA5n(17.0, 7.0, 11.0, 11.0);
			// The icon and text use the disabled colour when CO95() is false; when YOs7() and
			// CO95() are both true, both use the link mouse-over colour.
			fABu iconColor = (BrushButton.CO95() ? yUir.zUBD().BUgJ() : yUir.zUBD().DisabledTextColor);
			fABu textColor = (BrushButton.CO95() ? yUir.zUBD().PrimaryTextColor : yUir.zUBD().DisabledTextColor);
			if (BrushButton.YOs7() && BrushButton.CO95())
			{
				textColor = (iconColor = yUir.zUBD().LinkMouseoverColor);
			}
			// When ySD() is positive, the label uses the same resource as the button's own text.
			string text = ((ySD() <= 0) ? sIVi.UIVh(ELQe.ULf1(82860)) : sIVi.UIVh(ELQe.ULf1(82824)));
			graphics.PFgp(text, C123.v128().TUYB().iAoC(), textColor.pABp(), iconBounds + new pA5n(17.0, -3.0, 200.0, 10.0));
			yUir.xUiZ(graphics, iconBounds, iconColor.VABz(1.0), BoundingBox.Zero);
		}

		public IEnumerable<WidgetObject> GetObjectList()
		{
			// Layers, tables, menus and tree roots are left out; the other widgets in ObjectList
			// take part.
			return mVap.gVkc<WidgetObject>(ObjectList, (WidgetObject w) => w is Layer || w is Table || w is MenuObject || (w is TreeNodeObject treeNode && treeNode.IsTreeRoot));
		}

		/// <summary>
		/// Builds the drop-down the first time the button is clicked and reuses it afterwards; a
		/// click while it is visible or still settling does nothing.
		/// </summary>
		private void ShowStateDropDown(object sender, c14w e)
		{
			if (!CO95())
			{
				return;
			}
			if (stateDropDown == null)
			{
				List<string> initialItems = new List<string>();
				stateDropDown = new BUp0(BrushButton, initialItems, null);
				stateDropDown.FUpR(OnStateSelected);
			}
			if (stateDropDown.Visible || !stateDropDown.IsSettled)
			{
				return;
			}
			// A state is listed only if filter.eaj holds for every widget from GetObjectList; when
			// applyStatus is empty, NUpZ is not called and the items from the last opening stay.
			if (mVap.yV7Q<IxStyleState>(applyStatus))
			{
				List<string> items = new List<string>();
				foreach (IxStyleState item in applyStatus)
				{
					MenuStateFilter filter = new MenuStateFilter
					{
						ixstyle = item
					};
					string text = StateKeyDictionary[filter.ixstyle];
					if (mVap.All<WidgetObject>(GetObjectList(), filter.eaj))
					{
						items.Add(text);
					}
				}
				stateDropDown.NUpZ(items);
			}
			// Matches the drop-down width to this control and shifts it 16 units to the left.
			stateDropDown.nUpl(Width);
			stateDropDown.XUJh(new dAPE(-16.0, 0.0));
			stateDropDown.Show();
		}

		private void OnStateSelected(object sender, I1Jp e)
		{
			string text = e.Text;
			// Turns the chosen text back into its state through StateKeyDictionary.
			IxStyleState ixstyle = mVap.GV6d<IxStyleState, string>(StateKeyDictionary, text);
			ApplyState(ixstyle);
		}

		/// <summary>
		/// Sets one state's style on every widget that passes filter.eak, then puts the tree
		/// selection on that state's node.
		/// </summary>
		private void ApplyState(IxStyleState state)
		{
			ApplyStateFilter filter = new ApplyStateFilter
			{
				state = state
			};
			List<WidgetObject> targets = mVap.lVD1<WidgetObject>(mVap.CVkx<WidgetObject>(GetObjectList(), filter.eak));
			// If no widget qualifies, nothing is edited and the selection stays as it is.
			if (!mVap.yV7Q<WidgetObject>(targets))
			{
				return;
			}
			WidgetObject firstWidget = null;
			// The change is built over the targets before the loop sets any style, and it is
			// applied once after the loop.
			c1oX change = new c1oX(targets, false);
			foreach (WidgetObject widget in targets)
			{
				// The first target that is not a Layer decides which group's state node gets
				// selected.
				if (firstWidget == null && !(widget is Layer))
				{
					firstWidget = widget;
				}
				zO8b edit = new zO8b(widget.FORD(), filter.state.ToString(), false);
				wgPq.GgPi(widget, filter.state, edit);
			}
			((SMvh)Client.qLnu().TriggerIxStyleEdit.Info).Apply(change, true);
			// When no node is found, Cu9 gets null and NLKH is skipped.
			BrushGroup node = FindStateNode(firstWidget, filter.state);
			Cu9(node);
			if (node != null)
			{
				node.NLKH(true, true);
			}
			USr();
		}

		public FgjD vLKy()
		{
			return defaultStyleManager;
		}

		/// <summary>
		/// Shows the brush button when at least one state in applyStatus passes filter.eal for
		/// every widget from GetObjectList; with an empty applyStatus it stays hidden.
		/// </summary>
		public void ReloadApply()
		{
			bool visible = false;
			if (mVap.yV7Q<IxStyleState>(applyStatus))
			{
				foreach (IxStyleState item in applyStatus)
				{
					VisibleStateFilter filter = new VisibleStateFilter
					{
						ixstyle = item
					};
					_ = StateKeyDictionary[filter.ixstyle];
					if (mVap.All<WidgetObject>(GetObjectList(), filter.eal))
					{
						visible = true;
					}
				}
			}
			BrushButton.Visible = visible;
		}

		public void SetBrushObject(IEnumerable<WidgetObject> list)
		{
			// A null list becomes an empty one.
			ObjectList = ((list != null) ? mVap.lVD1<WidgetObject>(list) : null) ?? new List<WidgetObject>();
			applyStatus.Clear();
			foreach (string item in mVap.Select<WidgetObject, string>(ObjectList, (WidgetObject w) => w.ActualTypeName))
			{
				if (BrushStateDict.TryGetValue(item, out IEnumerable<IxStyleState> value))
				{
					applyStatus.Add(value);
				}
			}
			// ReloadApply needs the freshly filled applyStatus, so it must stay after the loop
			// above.
			ReloadApply();
			vLKy().Igjp();
			IEnumerable<lVPc<int, WidgetObject>> groups = mVap.RV7y<WidgetObject, int>(ObjectList, (WidgetObject w) => GetNodeOrder(w.ActualTypeName));
			// Groups keyed -1, meaning types missing from NodeOrderList, are left out of the tree.
			brushGroup = mVap.lVD1<lVPc<int, WidgetObject>>(mVap.CVkx<lVPc<int, WidgetObject>>(groups, (lVPc<int, WidgetObject> g) => g.Key >= 0 && mVap.Count((object)g.Group) >= 0));
			aLXb();
		}

		/// <summary>
		/// Rebuilds the tree from brushGroup after TS1 runs.
		/// </summary>
		protected override void fLXi()
		{
			TS1();
			if (mVap.WV67(brushGroup))
			{
				return;
			}
			foreach (lVPc<int, WidgetObject> current in brushGroup)
			{
				InteractiveBrushGroup groupNode = new InteractiveBrushGroup(current.Group, false);
				bool flag = false;
				foreach (IxStyleState item in GetGroupStates(current.Key))
				{
					GroupStateFilter filter = new GroupStateFilter
					{
						state = item
					};
					WidgetObject widgetObject = mVap.vV7G<WidgetObject>(groupNode.Widgets, filter.eam);
					if (widgetObject == null)
					{
						continue;
					}
					// A group node is added only when its first state with a matching widget is
					// found, so groups with no matching state never show.
					if (!flag)
					{
						JSA(groupNode);
						flag = true;
					}
					// The action id comes from the matching widget's bORZ value and the state's
					// position in Gg2q.Mg24.Keys as given by eVRb.
					Guid actionId = IxAction.y1xX(widgetObject.bORZ(), mVap.eVRb<IxStyleState>(Gg2q.Mg24.Keys, filter.state));
					BrushGroup stateNode = new BrushGroup(filter.state, current.Group, actionId);
					stateNode.YLZd(groupNode);
					JSA(stateNode);
				}
			}
			// A snapshot of the default style ids is taken first, so ids with no matching node can
			// be passed to OgjP while the loop runs.
			foreach (Guid item in mVap.lVD1<Guid>(vLKy().Lgbr()))
			{
				if (vZ9(item) == null)
				{
					vLKy().OgjP(item, false, false);
				}
			}
		}

		public void RefreshAllDefaultStyle(bool isLockDefaultStyle = true)
		{
			vLKy().agjJ<InteractiveBrushTextBox>(this, isLockDefaultStyle);
		}

		public override bool qLXm()
		{
			// True if the base already says so, otherwise the result of Client.WTg().
			if (base.qLXm())
			{
				return true;
			}
			return Client.WTg();
		}

		protected internal override void OL0r(p18b g)
		{
			AxKeys axKeys = g.Q18m();
			switch (axKeys)
			{
			case AxKeys.Escape:
				// Escape is marked handled only when a BrushGroup is focused and its zLXd() is
				// true; it then calls YLKb when mgTp() holds, otherwise cgT2.
				if (!qLXm())
				{
					BrushGroup brushGroup = Sus() as BrushGroup;
					if (brushGroup != null && brushGroup.zLXd())
					{
						if (brushGroup.mgTp())
						{
							brushGroup.YLKb();
						}
						else
						{
							brushGroup.cgT2();
						}
						g.J18n(true);
					}
				}
				break;
			case AxKeys.Back:
			case AxKeys.Delete:
				// Back and Delete are marked handled only when qLXm() is false and DeleteSelection
				// succeeds.
				g.J18n(!qLXm() && DeleteSelection());
				break;
			case AxKeys.Enter:
				g.J18n(!qLXm() && ActivateSelection());
				break;
			}
			// The cut, copy and paste shortcuts are checked after the switch for every key. Cut is
			// always marked handled, while copy and paste report their own results.
			if (!qLXm())
			{
				if (g.Q18m() == Client.qLnu().Cut.Shortcut)
				{
					CutSelection();
					g.J18n(true);
				}
				else if (g.Q18m() == Client.qLnu().Copy.Shortcut)
				{
					g.J18n(XgNK());
				}
				else if (g.Q18m() == Client.qLnu().Paste.Shortcut)
				{
					g.J18n(PasteSelection());
				}
			}
			base.OL0r(g);
		}

		private bool ActivateSelection()
		{
			// Returns false with no focused node or when nLad() is false, and true in every other
			// case.
			if (!nLad() || Sus() == null)
			{
				return false;
			}
			// With several nodes selected, the focused node picks the state, and Normal is used if
			// it gives none; that state is applied to all of ObjectList, not only to the selected
			// widgets.
			if (mVap.Count((object)FuT()) > 1)
			{
				IxStyleState state = IxStyleState.Normal;
				BrushGroup selectedNode = Sus() as BrushGroup;
				if (selectedNode != null)
				{
					state = selectedNode.qgi9;
				}
				else
				{
					InteractiveBrushGroup selectedGroup = Sus() as InteractiveBrushGroup;
					if (selectedGroup != null && mVap.yV7Q<IxStyleState>(selectedGroup.Ygit()))
					{
						state = mVap.First<IxStyleState>(selectedGroup.Ygit());
					}
				}
				Eg22.Xg2z(Client.Editor, state, ObjectList);
				return true;
			}
			BrushGroup brushGroup = Sus() as BrushGroup;
			if (brushGroup != null)
			{
				// A single focused state node flips NLKH against the current value of zLXd().
				brushGroup.NLKH(!brushGroup.zLXd(), false);
				return true;
			}
			InteractiveBrushGroup interactiveBrushGroup = Sus() as InteractiveBrushGroup;
			if (interactiveBrushGroup != null)
			{
				IxStyleState firstState = mVap.First<IxStyleState>(interactiveBrushGroup.Ygit());
				Eg22.Xg2z(Client.Editor, firstState, ObjectList);
			}
			return true;
		}

		public void CutSelection()
		{
			// Copies first and then deletes; the results of both are ignored.
			XgNK();
			DeleteSelection();
		}

		private bool DeleteSelection()
		{
			if (!nLad() || !mVap.jV7v<rDe>(FuT()))
			{
				return false;
			}
			BrushGroup brushGroup = Sus() as BrushGroup;
			// When a state node is focused, one edit removes every selected state node, using the
			// focused node's widgets.
			if (brushGroup != null)
			{
				D1wy change = lgNu(brushGroup.Widgets, mVap.eVCO<BrushGroup>(mVap.qVk1<BrushGroup>(FuT())));
				((SMvh)Client.qLnu().TriggerIxStyleEdit.Info).Apply(change, true);
				return true;
			}
			if (!(Sus() is InteractiveBrushGroup))
			{
				return false;
			}
			// When a group node is focused, each selected group adds one edit over its own child
			// state nodes; if EL59() is false afterwards, nothing is applied and false is
			// returned.
			CompositeEdit changes = new CompositeEdit(Array.Empty<D1wy>());
			foreach (InteractiveBrushGroup group in mVap.qVk1<InteractiveBrushGroup>(FuT()))
			{
				changes.Add(lgNu(group.Widgets, mVap.eVCO<BrushGroup>(mVap.qVk1<BrushGroup>(xSe(group)))));
			}
			if (!changes.EL59())
			{
				return false;
			}
			((SMvh)Client.qLnu().TriggerIxStyleEdit.Info).Apply(changes, true);
			return true;
		}

		public bool PasteSelection()
		{
			// Returns true without pasting when nLad() is false, but false when there is no
			// selection.
			if (!nLad())
			{
				return true;
			}
			if (!mVap.jV7v<rDe>(FuT()))
			{
				return false;
			}
			// Reads the clipboard using the first widget's FORD() value; a null result means there
			// is nothing to paste.
			zO8b sOZy = (zO8b)Hyfl.lyfC(Client.QLna(), ELQe.ULf1(82964), mVap.First<WidgetObject>(ObjectList).FORD());
			if (sOZy == null)
			{
				return false;
			}
			agNa(sOZy);
			SOZy value = sOZy.OO2A().Value;
			// Entries for which oOP2.LO5T or oOP2.bO5r holds are skipped, and the rest decide
			// which branch runs.
			IEnumerable<zO8b> source = mVap.CVkx<zO8b>(value, (zO8b s) => !oOP2.LO5T(s) && !oOP2.bO5r(s));
			int num = mVap.Count((object)source);
			CompositeEdit v1GM = new CompositeEdit(Array.Empty<D1wy>());
			// With exactly one entry and only state nodes selected, that style is set on every
			// widget of each node under the node's own state.
			if (num == 1 && mVap.All<rDe>(FuT(), (rDe node) => node is BrushGroup))
			{
				zO8b val = mVap.First<zO8b>(source);
				foreach (rDe node in FuT())
				{
					BrushGroup item = (BrushGroup)node;
					c1oX c1oX = new c1oX(item.Widgets, false);
					foreach (WidgetObject widget in item.Widgets)
					{
						wgPq.GgPi(widget, item.qgi9, val);
					}
					v1GM.Add(c1oX);
				}
			}
			else if (num > 1)
			{
				// With several entries, a selected state node stands for its parent group through
				// wgiy(), and only non-empty edits against each widget's style stack are kept.
				foreach (rDe item2 in FuT())
				{
					BrushGroup brushGroup = item2 as BrushGroup;
					InteractiveBrushGroup obj = ((brushGroup != null) ? brushGroup.wgiy() : ((InteractiveBrushGroup)item2));
					foreach (WidgetObject widget2 in obj.Widgets)
					{
						List<lA1f> edit = sOZy.GetEdit<zO8b>((StyleStack<zO8b>)widget2.wI8D());
						if (mVap.yV7Q<lA1f>(edit))
						{
							v1GM.Add(c1oX.T1oS(widget2, edit));
						}
					}
				}
			}
			// With no entries, or one entry while a group is selected, no edit is added, yet the
			// method still returns true.
			if (v1GM.EL59())
			{
				((SMvh)Client.qLnu().TriggerIxStyleEdit.Info).Apply(v1GM, true);
			}
			return true;
		}

		public override void OnPaint(i1Ju e)
		{
			// Nodes whose fgbK().yLKm() holds are drawn before the base paint, and only when
			// YOs7() is true. Nodes whose MLKh() holds are drawn after it, so they cover the base
			// output, and only when zuB() yields any id.
			PAk1 tEkJ = e.a1Jl();
			List<igbn<InteractiveBrushTextBox>> list = new List<igbn<InteractiveBrushTextBox>>();
			foreach (igbn<InteractiveBrushTextBox> item2 in mVap.qVk1<igbn<InteractiveBrushTextBox>>(WKf))
			{
				if (YOs7() && item2.fgbK().yLKm())
				{
					list.Add(item2);
				}
			}
			foreach (igbn<InteractiveBrushTextBox> item3 in list)
			{
				item3.wgbX(tEkJ, true);
			}
			base.OnPaint(e);
			bool flag = mVap.jV7v<Guid>(zuB());
			foreach (igbn<InteractiveBrushTextBox> item4 in mVap.qVk1<igbn<InteractiveBrushTextBox>>(WKf))
			{
				if (flag && item4.fgbK().MLKh())
				{
					item4.wgbX(tEkJ, false);
				}
			}
		}

		/// <summary>
		/// Calls VSV with -1 on every selected node and all of its descendants.
		/// </summary>
		protected override void yLWR()
		{
			foreach (rDe item in FuT())
			{
				UpdateAll(item);
			}
		}

		/// <summary>
		/// Recursion goes as deep as the node tree.
		/// </summary>
		private void UpdateAll(rDe node)
		{
			VSV(node, -1);
			foreach (rDe item in node.cC0())
			{
				UpdateAll(item);
			}
		}

		public override void cLSa(EventArgs rrcT)
		{
			// When bup() is false, the selection is cleared unless the host's focused control is
			// the focused node's control or focused.COFm() holds for it; with no host, it is
			// always cleared.
			if (!bup())
			{
				xOim host = Host;
				YOFg focused = ((host != null) ? host.FocusedControl : null);
				i7G current = LZs(Sus());
				if (focused == null || (!ReferenceEquals(focused, current) && !focused.COFm(current)))
				{
					Cu9(null);
				}
			}
			base.cLSa(rrcT);
		}

		/// <summary>
		/// Left empty on purpose, so nothing is drawn in this step.
		/// </summary>
		protected override void iLXq(PAk1 i)
		{
		}

		private void BuildMenu()
		{
			// Holds activate, delete, a separator, cut, copy and paste, bound to the same command
			// objects that InitializeBrushTextBox hooked up.
			MMoH menu = new MMoH(null);
			menu.AddItems(new global::Menus.MenuItem[6]
			{
				new global::Menus.MenuItem(yKE.KMDa(), sIVi.UIVh(ELQe.ULf1(83036)), null),
				new global::Menus.MenuItem(yKE.vMCN(), sIVi.UIVh(ELQe.ULf1(36654)), HU1M.lUFp()),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(yKE.lMC3(), sIVi.UIVh(ELQe.ULf1(20026)), HU1M.cut_16),
				new global::Menus.MenuItem(yKE.mMCB(), sIVi.UIVh(ELQe.ULf1(20036)), HU1M.copy_16),
				new global::Menus.MenuItem(yKE.KMCE(), sIVi.UIVh(ELQe.ULf1(20048)), HU1M.paste_16)
			});
			menuHandle = menu;
		}

		private void InitializeBrushTextBox()
		{
			yKE.mMCB().dMf6(OnCopyCommand);
			yKE.lMC3().dMf6(OnCutCommand);
			yKE.KMCE().dMf6(OnPasteCommand);
			yKE.KMDa().dMf6(OnActivateCommand);
			yKE.vMCN().dMf6(OnDeleteCommand);
		}

		private void OnDeleteCommand(object sender, EventArgs e)
		{
			DeleteSelection();
		}

		private void OnActivateCommand(object sender, EventArgs e)
		{
			ActivateSelection();
		}

		private void OnPasteCommand(object sender, EventArgs e)
		{
			PasteSelection();
		}

		private void OnCutCommand(object sender, EventArgs e)
		{
			CutSelection();
		}

		private void OnCopyCommand(object sender, EventArgs e)
		{
			XgNK();
		}

		/// <summary>
		/// Before the menu opens, cut, paste, activate and delete are enabled or disabled by
		/// nLad(); copy is left as it was.
		/// </summary>
		public override MMoH rLXT(rDe node)
		{
			yKE.lMC3().oMvq(nLad());
			yKE.KMCE().oMvq(nLad());
			yKE.KMDa().oMvq(nLad());
			yKE.vMCN().oMvq(nLad());
			return menuHandle;
		}

		/// <summary>
		/// Finds the first group node in SSl() that holds obj, then its child state node for the
		/// given state; returns null when either is missing.
		/// </summary>
		public BrushGroup FindStateNode(WidgetObject obj, IxStyleState state)
		{
			InteractiveBrushGroup group = mVap.vV7G<InteractiveBrushGroup>(mVap.qVk1<InteractiveBrushGroup>(SSl()), (InteractiveBrushGroup n) => n.Widgets.Contains(obj));
			if (group == null)
			{
				return null;
			}
			return mVap.vV7G<BrushGroup>(mVap.qVk1<BrushGroup>(group.cC0()), (BrushGroup child) => child.qgi9 == state);
		}

		private static int GetNodeOrder(object typeName)
		{
			// typeName must be a string, or the cast throws InvalidCastException; types not in the
			// list get -1.
			if (NodeOrderList.TryGetValue((string)typeName, out int value))
			{
				return value;
			}
			return -1;
		}

		private static IEnumerable<IxStyleState> GetGroupStates(int groupKey)
		{
			// Reverse lookup of the key; for example, 20 finds MenuObject and returns its five
			// states.
			KeyValuePair<string, int> keyValuePair = mVap.First<KeyValuePair<string, int>>(NodeOrderList, (KeyValuePair<string, int> order) => order.Value == groupKey);
			return BrushStateDict[keyValuePair.Key];
		}

		/// <summary>
		/// Yields the states in a fixed order, one for each matching flag, and is evaluated lazily.
		/// Normal and Warning are never yielded.
		/// </summary>
		public static IEnumerable<IxStyleState> GetSupportedStates(WidgetSpecificProps props)
		{
			if ((props & WidgetSpecificProps.RolloverStyle) == WidgetSpecificProps.RolloverStyle)
			{
				yield return IxStyleState.MouseOver;
			}
			if ((props & WidgetSpecificProps.MouseDownStyle) == WidgetSpecificProps.MouseDownStyle)
			{
				yield return IxStyleState.MouseDown;
			}
			if ((props & WidgetSpecificProps.SelectedStyle) == WidgetSpecificProps.SelectedStyle)
			{
				yield return IxStyleState.Selected;
			}
			if ((props & WidgetSpecificProps.DisabledStyle) == WidgetSpecificProps.DisabledStyle)
			{
				yield return IxStyleState.Disabled;
			}
			if ((props & WidgetSpecificProps.ErrorStyle) == WidgetSpecificProps.ErrorStyle)
			{
				yield return IxStyleState.Error;
			}
		}

		public static string GetStateDescription(IxStyleState state, object target)
		{
			// The lower-cased text from IxEvent.P1Ii is the only format argument.
			string text = IxEvent.P1Ii(target).ToLower();
			return sIVi.CIVm(OtherState[state], new object[1] { text });
		}

		private sealed partial class MenuStateFilter
		{
			/// <summary>
			/// The state that ShowStateDropDown tests against every widget through eaj.
			/// </summary>
			public IxStyleState ixstyle;
		}

		private sealed partial class ApplyStateFilter
		{
			/// <summary>
			/// The state that ApplyState uses to pick targets through eak and then sets on them.
			/// </summary>
			public IxStyleState state;
		}

		private sealed partial class VisibleStateFilter
		{
			/// <summary>
			/// The state that ReloadApply tests against every widget through eal.
			/// </summary>
			public IxStyleState ixstyle;
		}

		private sealed partial class GroupStateFilter
		{
			/// <summary>
			/// The state that fLXi uses to find a matching widget in a group through eam.
			/// </summary>
			public IxStyleState state;
		}
	}
}
