/*
 * Builds property panels for the XgcC editor, for shapes and tree nodes. OVUI adds an alignment
 * control and a repeat dropdown to an icon picker. Each change queues a callback through
 * Editor.dgVE; the callback writes the chosen value onto every selected VectorShape and returns
 * one K1oZ.c1oX built from those shapes. rVUL offers a checkbox that shows or hides
 * expand/collapse icons, and two links that each apply a fixed pair of collapsed and expanded
 * images. Both go through Editor.fgIw to the TreeNodeObject items named by mV1Z(). BVUd lays out a
 * label and a button, and the button opens a popup attached to it.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace YgcR
{
	public partial class XgcC : WUWq.GridDefinition, RAki.OAkb, iVn9.sVns
	{
		public partial class OVUI : XgcC.JV1P
		{
			public OVUI(XgcC owner, ICollection<string> widgetIds, Quaratia.Platform.Controls.WidgetSpecificProps property, global::Geometry.Size2D iconSize, bool alternate = false) : base(owner, widgetIds, property, iconSize, alternate)
			{
				dLvA.DLvO.MTTr();
				// A second JV1P is built from the same arguments as the base and is placed first
				// in this panel's children.
				XgcC.JV1P container = new XgcC.JV1P(owner, widgetIds, property, iconSize, alternate);
				GVUq = new ANVB.ImageRepeatOptions();
				gVUA().WNVd.Ocxv(new EventHandler<EventArgs>(OnAlignmentChanged));
				// alignmentRow only wraps the WNVd alignment control so it can sit in the child
				// list.
				hOM0.wOMe alignmentRow = new hOM0.wOMe(false, 0.0, true, null);
				alignmentRow.vOFS(gVUA().WNVd, true);
				gVUA().aNVw.nON7(new EventHandler<B148.r144>(OnRepeatChanged));
				// Children stack in this order: the extra picker, the alignment row, then the
				// repeat control aNVw.
				WOFX(new XOFN.YOFg[3] { container, alignmentRow, gVUA().aNVw });
			}

			private void OnAlignmentChanged(object sender, EventArgs e)
			{
				// The change is not written here: dgVE receives ApplyAlignment as a callback that
				// produces the edit.
				Editor.dgVE(new VVam.FVat<R1w1.D1wy>(ApplyAlignment));
			}

			private void OnRepeatChanged(object sender, B148.r144 e)
			{
				Editor.dgVE(new VVam.FVat<R1w1.D1wy>(ApplyRepeat));
				e.C14R(true);
			}

			/// <summary>
			/// Reads the (int, int) alignment pair once, then writes that same pair to each
			/// VectorShape among the selected widgets mV1Z().
			/// </summary>
			private R1w1.D1wy ApplyAlignment()
			{
				(int, int) alignment = gVUA().WNVd.Bcxd();
				List<VectorShape> shapes = eVaz.mVap.lVD1<VectorShape>(eIpl.DiagramObjectExtensions.SelectionFilter<VectorShape>(Editor.Widgets, mV1Z()));
				// The edit object is built from the shape list before any property is written, and
				// it is what the method returns.
				K1oZ.c1oX edit = new K1oZ.c1oX(shapes, false);
				List<VectorShape>.Enumerator enumerator = shapes.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						enumerator.Current.wIPe(Quaratia.Constants.PName.IMAGE_ALIGNMENT, alignment, true, true);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
				return edit;
			}

			private R1w1.D1wy ApplyRepeat()
			{
				// The dropdown's selected index hOrQ() picks the ImageRepeat value out of the sNVt
				// list.
				ImageRepeat value = gVUA().sNVt[gVUA().aNVw.hOrQ()];
				List<VectorShape> shapes = eVaz.mVap.lVD1<VectorShape>(eIpl.DiagramObjectExtensions.SelectionFilter<VectorShape>(Editor.Widgets, mV1Z()));
				K1oZ.c1oX edit = new K1oZ.c1oX(shapes, false);
				List<VectorShape>.Enumerator enumerator = shapes.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						enumerator.Current.wIPe(Quaratia.Constants.PName.IMAGE_REPEAT, value, true, true);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
				return edit;
			}
		}

		public class rVUL : XgcC.TV1W
		{
			private readonly XgcC.JV1P alternateExpandCollapsePicker;

			private readonly XgcC.JV1P expandCollapsePicker;

			private readonly hOM0.wOMe iconStylePanel;

			private readonly HUwh.IUwm showExpandCollapseCheck;

			/// <summary>
			/// These read-only properties expose the controls built in the constructor, and the
			/// constructor uses them to lay out the panel.
			/// </summary>
			internal XgcC.JV1P AlternateExpandCollapsePicker => alternateExpandCollapsePicker;

			internal XgcC.JV1P ExpandCollapsePicker => expandCollapsePicker;

			internal hOM0.wOMe IconStylePanel => iconStylePanel;

			internal HUwh.IUwm ShowExpandCollapseCheck => showExpandCollapseCheck;

			public rVUL(XgcC editor, ICollection<string> widgetIds) : base(editor, widgetIds)
			{
				dLvA.DLvO.MTTr();
				IOM4(17.0);
				showExpandCollapseCheck = new HUwh.IUwm(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(208824)), XgcC.mg1U, true, false, false, true);
				ShowExpandCollapseCheck.uUtw(new EventHandler(OnShowExpandCollapseChanged));
				hOM0.wOMe panel = new hOM0.wOMe(true, 0.0, true, null);
				panel.IOM4(17.0);
				// Only the first BoundingBox component is nonzero, so the icon style block is
				// offset by 20 on one edge.
				panel.KO99(new BAW8.BoundingBox(20.0, 0.0, 0.0, 0.0));
				iconStylePanel = panel;
				hOM0.wOMe linkRow = new hOM0.wOMe(true, 0.0, true, null);
				// This row lays its two style links side by side, unlike the vertical panels
				// around it.
				linkRow.Vertical = false;
				linkRow.IOM4(11.0);
				oOIL.zOIq firstStyleLink = new oOIL.zOIq();
				firstStyleLink.UO9S(true);
				firstStyleLink.Link = true;
				firstStyleLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177306));
				firstStyleLink.nOIp(ControlSize.Regular);
				oOIL.zOIq secondStyleLink = new oOIL.zOIq();
				secondStyleLink.UO9S(true);
				secondStyleLink.Link = true;
				secondStyleLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177330));
				secondStyleLink.nOIp(ControlSize.Regular);
				hOM0.wOMe pickerRow = new hOM0.wOMe(true, 0.0, true, null);
				pickerRow.IOM4(17.0);
				// The two pickers differ only in the alternate flag, and both use 9 by 9 icons.
				expandCollapsePicker = new XgcC.JV1P(Editor, mV1Z(), Quaratia.Platform.Controls.WidgetSpecificProps.ExpandCollapse, new global::Geometry.Size2D(9.0, 9.0), false);
				alternateExpandCollapsePicker = new XgcC.JV1P(Editor, mV1Z(), Quaratia.Platform.Controls.WidgetSpecificProps.ExpandCollapse, new global::Geometry.Size2D(9.0, 9.0), true);
				linkRow.WOFX(new XOFN.YOFg[2] { firstStyleLink, secondStyleLink });
				pickerRow.WOFX(new XOFN.YOFg[2] { ExpandCollapsePicker, AlternateExpandCollapsePicker });
				IconStylePanel.WOFX(new XOFN.YOFg[2] { linkRow, pickerRow });
				// The first link applies the tree0 image pair and the second the tree1 pair,
				// through the two handlers below.
				firstStyleLink.GOLJ(new EventHandler<b14t.c14w>(ApplyFirstIconStyle));
				secondStyleLink.GOLJ(new EventHandler<b14t.c14w>(ApplySecondIconStyle));
				WOFX(new XOFN.YOFg[2] { ShowExpandCollapseCheck, IconStylePanel });
			}

			private void ApplyFirstIconStyle(object sender, EventArgs e)
			{
				SOWk.CacheableImageSource collapsedImage = VUyP.qUy6.YUyp(pU1q.HU1M.tree0_collapsed, "", -1.0, true);
				SOWk.CacheableImageSource expandedImage = VUyP.qUy6.YUyp(pU1q.HU1M.tree0_expanded, "", -1.0, true);
				// Passes true for showing expand/collapse, keeps each tree's RootShowIcon, and
				// swaps in the tree0 collapsed/expanded images.
				Editor.fgIw(mV1Z(), new LVaf.gVah<TreeNodeObject, R1w1.D1wy>((TreeNodeObject tree) => RootTreeNodeEdit.GetEdit(tree, true, tree.RootShowIcon, collapsedImage, expandedImage)));
			}

			private void ApplySecondIconStyle(object sender, EventArgs e)
			{
				SOWk.CacheableImageSource collapsedImage = VUyP.qUy6.YUyp(pU1q.HU1M.tree1_collapsed, "", -1.0, true);
				SOWk.CacheableImageSource expandedImage = VUyP.qUy6.YUyp(pU1q.HU1M.tree1_expanded, "", -1.0, true);
				// Same as ApplyFirstIconStyle, but with the tree1 image pair.
				Editor.fgIw(mV1Z(), new LVaf.gVah<TreeNodeObject, R1w1.D1wy>((TreeNodeObject tree) => RootTreeNodeEdit.GetEdit(tree, true, tree.RootShowIcon, collapsedImage, expandedImage)));
			}

			private void OnShowExpandCollapseChanged(object sender, EventArgs e)
			{
				HUwh.IUwm axCheckButton = (HUwh.IUwm)sender;
				// Uses the checkbox state for visibility and keeps each tree's current
				// RootPlusImage and RootMinusImage, so toggling does not reset a chosen icon
				// style.
				Editor.fgIw(mV1Z(), new LVaf.gVah<TreeNodeObject, R1w1.D1wy>((TreeNodeObject tree) => RootTreeNodeEdit.GetEdit(tree, axCheckButton.Selected, tree.RootShowIcon, tree.RootPlusImage, tree.RootMinusImage)));
			}
		}

		public class BVUd : XgcC.TV1W
		{
			private readonly eeX.qeW popupInfo;

			private readonly oOIL.zOIq pickerButton;

			private eeX.qeW Info => popupInfo;

			internal oOIL.zOIq PickerButton => pickerButton;

			public BVUd(XgcC editor, ICollection<string> widgetIds) : base(editor, widgetIds)
			{
				dLvA.DLvO.MTTr();
				// Vertical = false puts the label and the button on one row, 11 apart.
				Vertical = false;
				IOM4(11.0);
				oOIL.zOIq button = new oOIL.zOIq();
				button.nOIp(ControlSize.Regular);
				button.BOyW(true);
				button.YOy8(gUig.yUir.Current.IU3b());
				button.rOym(false);
				pickerButton = button;
				eeX.qeW info = new eeX.qeW(Editor.Client, false, true);
				// The popup is offset by (0, 20) from PickerButton, its host, and closes on a
				// click outside it.
				info.XUJh(new global::Quaratia.Geometry.Vector2D(0.0, 20.0));
				info.Host = PickerButton;
				info.CloseOnClickOutside = true;
				popupInfo = info;
				// Two events of the button, with different argument types, both open the popup.
				PickerButton.GOLJ(new EventHandler<b14t.c14w>(ShowPopup));
				PickerButton.JO1X(new EventHandler<q1JU.P1J1>(ShowPopup));
				WOFX(new XOFN.YOFg[2]
				{
					new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(208878)), XgcC.gg11, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
					PickerButton
				});
			}

			/// <summary>
			/// The handler takes EventArgs so that it can serve both button events.
			/// </summary>
			private void ShowPopup(object sender, EventArgs e)
			{
				// The popup is shown only when IsSettled is true.
				if (Info.IsSettled)
				{
					Host.BeginDrag(Info);
				}
			}
		}
	}
}
