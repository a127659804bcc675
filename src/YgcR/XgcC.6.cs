/*
 * Part of a property grid that builds widget-specific rows and turns the user's input on them into
 * edits. Each input control is registered in Jg1O with the selection keys it edits, and in lg1A
 * with the property it stands for. The handlers look the sending control up in these maps to find
 * what to change, then submit the change through the editor, XgVG or the Ocmk.Hcma setters. A
 * summary built from several items falls back to the Wgyl text whenever the items disagree.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using AIVB;
using b14t;
using eI6b;
using eIpl;
using FNaU;
using hOM0;
using I14L;
using IgNh;
using iU02;
using iVn9;
using iygO;
using JVaR;
using KUQl;
using Lc1K;
using lLQ0;
using mUmu;
using nUd5;
using oOIL;
using R1w1;
using RAki;
using v1Gq;
using vyxV;
using wNRh;
using WUWq;
using XOFN;
using YAA2;
using Yg1H;
using zNl9;
using System;
using System.Collections.Generic;

namespace YgcR
{
	public partial class XgcC : GridDefinition, OAkb, sVns
	{
		private static bool CanIndent(IList<TreeNodeObject> nodes)
		{
			// Because && short-circuits, nodes[0] is read only after yV7Q passes. The result also
			// needs a non-null SiblingBefore on the node that NVCd returns when seeded with the
			// first node.
			return eVaz.mVap.yV7Q<TreeNodeObject>(nodes) && eVaz.mVap.NVCd<TreeNodeObject, TreeNodeObject>(nodes, nodes[0], (TreeNodeObject g, TreeNodeObject i) => i.SiblingBefore).SiblingBefore != null;
		}

		private void OnOutdentClicked(object sender, EventArgs e)
		{
			// The sender's parent, from vO9I, is the key registered in Jg1O, so the keys are found
			// through the container and not through the clicked link.
			IEnumerable<TreeNodeObject> nodes = sgIh(Jg1O[((zOIq)sender).vO9I()]);
			EgID(DiagramEditor, nodes);
		}

		public static void EgID(object editor, IEnumerable<TreeNodeObject> nodes)
		{
			// The nodes are copied into a list so that CanOutdent can index them; if the check
			// fails, no edit is submitted.
			List<TreeNodeObject> list = eVaz.mVap.lVD1<TreeNodeObject>(nodes);
			if (CanOutdent(list))
			{
				IgI6(editor, list, TreeNodeObjectEditType.Outdent);
			}
		}

		private static bool CanOutdent(IList<TreeNodeObject> nodes)
		{
			// Outdent is refused when the first node's parent is the tree root.
			return eVaz.mVap.yV7Q<TreeNodeObject>(nodes) && !nodes[0].ParentNode.IsTreeRoot;
		}

		public static void DgIR(object editor, object node, TreeNodeObjectEditType editType)
		{
			// Wraps one node in a one-element array; the cast throws if the node is not an FI6j.
			IgI6(editor, new FI6j[1] { (FI6j)node }, editType);
		}

		/// <summary>
		/// Shared by outdent and single-node edits: one TreeNodeObjectEdit over every given node is
		/// submitted to the editor, which is cast to Mc1u.
		/// </summary>
		public static void IgI6(object editor, IEnumerable<FI6j> nodes, TreeNodeObjectEditType editType)
		{
			((Mc1u)editor).ycM1(new TreeNodeObjectEdit(new tyxc(nodes), editType), true);
		}

		private YOFg CreateHeaderRow(ICollection<string> keys, WidgetSpecificProps property)
		{
			// The keys and property are not used; the row is a single label inside a wOMe.
			return new wOMe(true, 2.0, true, new YOFg[1]
			{
				new yUdP(sIVi.UIVh(ELQe.ULf1(86744)), gg11, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			});
		}

		private YOFg CreatePinToBrowserRow(ICollection<string> keys, WidgetSpecificProps property, string linkText)
		{
			yUdP summary;
			zOIq link;
			GridDefinition fUWM = new GridDefinition();
			fUWM.bUWD(iU02.GridSize.VUWy);
			fUWM.iUWR(iU02.GridSize.VUWy, iU02.GridSize.PUWI);
			fUWM.pUWp(5.0);
			GridDefinition layout = fUWM;
			// The link is added before the summary, so the summary is child 1 of the layout, which
			// is what OnPinToBrowserClicked reads.
			summary = new yUdP("", gg11, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			link = new zOIq(linkText, ControlSize.Regular, false, true, ControlContext.Panel)
			{
				Link = true
			};
			link.UO9S(true);
			link.Font = gg11;
			layout.vOFS(link, true);
			layout.vOFS(summary, true);
			link.GOLJ(new EventHandler<c14w>(OnPinToBrowserClicked));
			// Only the summary label is registered, so the click handler must reach the label
			// through the link's parent.
			Jg1O[(YOFg)summary] = keys;
			lg1A[(YOFg)summary] = property;
			return layout;
		}

		private void OnPinToBrowserClicked(object sender, EventArgs e)
		{
			YOFg label = ((zOIq)sender).vO9I().mOFa(1);
			// The same handler is ignored unless the label was registered for PinToBrowser.
			if (lg1A[label] != WidgetSpecificProps.PinToBrowser)
			{
				return;
			}
			IEnumerable<DynamicPanel> panels = eIpl.DiagramObjectExtensions.SelectionFilter<DynamicPanel>(Widgets, Jg1O[label]);
			xNls dialog = new xNls(panels);
			// On OK, one CompositeEdit pins all the panels together; the label is refreshed even
			// when the dialog is cancelled.
			if (dialog.cNUw() == AxDialogResult.OK)
			{
				CompositeEdit edits = new CompositeEdit(Array.Empty<D1wy>());
				foreach (DynamicPanel panel in panels)
				{
					edits.Add((D1wy)new DynamicPanelPinEdit(panel, dialog.PinToBrowser, dialog.LNlm(), dialog.MNln(), dialog.xNlQ(), dialog.WNlW(), dialog.fNlS()));
				}
				XgVG(edits, true);
			}
			UpdatePinToBrowserLabel((yUdP)label, panels);
		}

		/// <summary>
		/// Each panel is compared with the first one. Margins count only when the first panel's
		/// alignment on that axis is not the default. For example, two panels that both have the
		/// default vertical alignment and vertical margins of 5 and 10 still match.
		/// </summary>
		private static void UpdatePinToBrowserLabel(object label, IEnumerable<DynamicPanel> panels)
		{
			DynamicPanel dynamicPanel = null;
			foreach (DynamicPanel current in panels)
			{
				if (dynamicPanel == null)
				{
					dynamicPanel = current;
				}
				else if (dynamicPanel.IsFixed != current.IsFixed || dynamicPanel.KeepPinnedInFront != current.KeepPinnedInFront || dynamicPanel.HorizontalPinAlignment != current.HorizontalPinAlignment || dynamicPanel.VerticalPinAlignment != current.VerticalPinAlignment || ((dynamicPanel.HorizontalPinAlignment != default(PinAlignment) && dynamicPanel.HorizontalPinMargin != current.HorizontalPinMargin) || (dynamicPanel.VerticalPinAlignment != default(PinAlignment) && dynamicPanel.VerticalPinMargin != current.VerticalPinMargin)))
				{
					((YOFg)label).Text = Wgyl;
					return;
				}
			}
			// With no panels the text is empty.
			if (dynamicPanel == null)
			{
				((YOFg)label).Text = "";
				return;
			}
			if (!dynamicPanel.IsFixed)
			{
				((YOFg)label).Text = sIVi.UIVh("");
				return;
			}
			string text;
			// The text is built in order: an optional prefix for KeepPinnedInFront, a vertical
			// part (default, Center or other), a horizontal part, then the margins.
			if (!dynamicPanel.KeepPinnedInFront)
			{
				text = "";
			}
			else
			{
				text = sIVi.UIVh(ELQe.ULf1(86774));
			}
			if (dynamicPanel.VerticalPinAlignment != default(PinAlignment))
			{
				if (dynamicPanel.VerticalPinAlignment != PinAlignment.Center)
				{
					text += sIVi.UIVh(ELQe.ULf1(62018));
				}
				else
				{
					text += sIVi.UIVh(ELQe.ULf1(62038));
				}
			}
			else
			{
				text += sIVi.UIVh(ELQe.ULf1(62058));
			}
			if (dynamicPanel.HorizontalPinAlignment != default(PinAlignment))
			{
				if (dynamicPanel.HorizontalPinAlignment != PinAlignment.Center)
				{
					text += sIVi.UIVh(ELQe.ULf1(62072));
				}
				else
				{
					text += sIVi.UIVh(ELQe.ULf1(62086));
				}
			}
			else
			{
				text += sIVi.UIVh(ELQe.ULf1(62102));
			}
			// A margin is appended only for an axis with a non-default alignment, using the same
			// format string for both axes.
			if (dynamicPanel.VerticalPinAlignment != default(PinAlignment))
			{
				text += sIVi.CIVm(ELQe.ULf1(86808), dynamicPanel.VerticalPinMargin);
			}
			if (dynamicPanel.HorizontalPinAlignment != default(PinAlignment))
			{
				text += sIVi.CIVm(ELQe.ULf1(86808), dynamicPanel.HorizontalPinMargin);
			}
			((YOFg)label).Text = text;
		}

		public static string mgIJ(IEnumerable<InlineFrame> frames)
		{
			IxTarget ixTarget = null;
			// Two links match only if both are Url with the same literal text or both are Page
			// with the same package id; any other pair, including mixed types, returns Wgyl.
			foreach (IxTarget item in eVaz.mVap.Select<InlineFrame, IxTarget>(frames, (InlineFrame g) => g.Link))
			{
				if (ixTarget == null)
				{
					ixTarget = item;
					continue;
				}
				if (ixTarget.TargetType == IxTargetType.Url && item.TargetType == IxTargetType.Url && ixTarget.LinkLiteral.LiteralTextValue == item.LinkLiteral.LiteralTextValue)
				{
					continue;
				}
				if (ixTarget.TargetType == IxTargetType.Page && item.TargetType == IxTargetType.Page && ixTarget.TargetPagePackageId == item.TargetPagePackageId)
				{
					continue;
				}
				return Wgyl;
			}
			if (ixTarget == null)
			{
				return "";
			}
			// The first link's J1qK text is used; when it is null or empty, UIVh("") is used
			// instead.
			string result = ixTarget.J1qK();
			if (!string.IsNullOrEmpty(result))
			{
				return result;
			}
			return sIVi.UIVh("");
		}

		private YOFg CreateSubmitButtonPicker(ICollection<string> keys, string caption)
		{
			VNRm picker = new VNRm(sIVi.UIVh(ELQe.ULf1(86822)), ControlSize.Regular);
			picker.gNR6(ELQe.ULf1(86858));
			picker.NNRD(true);
			picker.xN6U(new EventHandler(OnSubmitButtonPicked));
			// The predicate admits only candidates that are strings.
			picker.UNRZ(SpecialWidgets.None, Quaratia.Platform.Containers.DynamicPanel, Quaratia.Platform.Containers.AllButPage, (Predicate<NAAJ>)((NAAJ g) => g is string));
			// The inner control from LNa8() is the registered key, which OnSubmitButtonPicked
			// looks up again.
			Jg1O[(YOFg)picker.LNa8()] = keys;
			lg1A[(YOFg)picker.LNa8()] = WidgetSpecificProps.AssignSubmit;
			return aNa1.zNaO(caption, picker.LNa8(), false);
		}

		private void OnClearSubmitButtonClicked(object sender, c14w e)
		{
			zOIq link = (zOIq)sender;
			YOFg parent = link.vO9I();
			// The control two positions before the clear link in the same parent is taken as the
			// key control, and its keys are set to null.
			PUQK key = (PUQK)(object)parent.mOFa(parent.vOFK(link) - 2);
			this.vgV9((kVa7<ICollection<string>, AygU>)Ocmk.Hcma.wcQb, Jg1O[(YOFg)(object)key], null);
		}

		private void OnSubmitButtonPicked(object sender, EventArgs e)
		{
			VNRm picker = (VNRm)sender;
			this.vgV9((kVa7<ICollection<string>, AygU>)Ocmk.Hcma.wcQb, Jg1O[(YOFg)(object)picker.LNa8()], picker.hN6r());
		}

		private YOFg CreateHintRow(ICollection<string> keys, string caption)
		{
			GridDefinition grid = new GridDefinition();
			grid.bUWD(iU02.GridSize.VUWy, iU02.GridSize.VUWy);
			// Two rows and two proportional columns, the first twice as wide as the second; the
			// four children fill the cells in order, labels first.
			grid.iUWR(iU02.GridSize.Proportional(2.0, double.MinValue, double.MaxValue), iU02.GridSize.Proportional(1.0, double.MinValue, double.MaxValue));
			grid.EUW5(4.0);
			grid.PUWJ(18.0);
			GridDefinition layout = grid;
			yUdP hintLabel = FNaU.aNa1.GNaM(sIVi.UIVh(ELQe.ULf1(86906)), false);
			yUdP valueLabel = FNaU.aNa1.GNaM(sIVi.UIVh(ELQe.ULf1(86928)), false);
			YOFg hintBox = CreateTextProperty(keys, WidgetSpecificProps.Hint, null, false, sIVi.UIVh(ELQe.ULf1(85808)));
			layout.WOFX(new YOFg[] { hintLabel, valueLabel, hintBox, new IV1o(this, keys) });
			return layout;
		}

		private YOFg CreateTextProperty(ICollection<string> keys, WidgetSpecificProps property, string caption = null, bool numeric = false, string placeholder = null)
		{
			// A NumericTextBox is used only when numeric is set. Both maps are filled before the
			// change handler is hooked up.
			PUQK pUQK = ((!numeric) ? new PUQK() : ((PUQK)new NumericTextBox(true)));
			pUQK.VUvY(ControlSize.Regular);
			if (placeholder != null)
			{
				pUQK.xUfe(placeholder);
			}
			Jg1O[(YOFg)(object)pUQK] = keys;
			lg1A[(YOFg)(object)pUQK] = property;
			pUQK.OOjM(new EventHandler(OnTextPropertyChanged));
			if (EVXj.StringExtensions.IsNullOrEmpty(caption))
			{
				// With no caption, the bare text box is returned without a caption wrapper.
				return pUQK;
			}
			return FNaU.aNa1.zNaO(caption, pUQK, false);
		}

		private void OnTextPropertyChanged(object sender, EventArgs e)
		{
			// Changes are dropped while kgyd() is false.
			if (!kgyd())
			{
				return;
			}
			PUQK textBox = (PUQK)sender;
			ICollection<string> keys = Jg1O[(YOFg)(object)textBox];
			WidgetSpecificProps property = lg1A[(YOFg)(object)textBox];
			if (property == WidgetSpecificProps.Tooltip)
			{
				Ocmk.Hcma.ccQT(keys, textBox.Text, egVO(keys));
			}
			else if (property == WidgetSpecificProps.MaxLength)
			{
				// An empty MaxLength box is stored as int.MaxValue; any other entry is the box's
				// numeric Value cast to int.
				Ocmk.Hcma.bchW(keys, EVXj.StringExtensions.IsNullOrEmpty(textBox.Text) ? int.MaxValue : (int)((NumericTextBox)(object)textBox).Value);
			}
			else if (property == WidgetSpecificProps.Hint)
			{
				Ocmk.Hcma.WchX(keys, textBox.Text);
			}
		}

		private void ApplySelection(List<FI6j> items)
		{
		}

		private Repeater GetSingleRepeater(IEnumerable<FI6j> items)
		{
			// Returns the repeater only when exactly one is found; with none or with two or more,
			// the result is null.
			Repeater repeater = null;
			foreach (Repeater current in eVaz.mVap.qVk1<Repeater>(items))
			{
				if (repeater != null)
				{
					return null;
				}
				repeater = current;
			}
			return repeater;
		}

		private void RebuildSections()
		{
			YOFg focusTarget = null;
			// The sections are rebuilt inside the VOFf(true) scope.
			using (Lgy4.VOFf(true))
			{
				Lgy4.jLpp();
				jgyP.Qg1D(Cgy2);
				kgy5.Qg1D(rgyp);
				foreach (tg19 section in vgyB())
				{
					// Section numbers are shown only when Cgy2 holds more than one entry.
					section.Header.Number = ((Cgy2.Count > 1) ? eVaz.mVap.Count((object)section.xg17()).ToString() : "");
					wOMe sectionLayout = section.vg10();
					sectionLayout.jLpp();
					if (!section.Header.tt6())
					{
						focusTarget = zgyy(section, ref sectionLayout);
					}
					Lgy4.vOFS(section.Header, true);
					if (focusTarget != null)
					{
						Hg1M = null;
					}
				}
				// When the layout is empty, the method returns inside the scope, so Hg1M is not
				// reset and no focus is set.
				if (eVaz.mVap.IsEmpty((object)Lgy4))
				{
					return;
				}
				Lgy4.nO94(jgyP.Bg1u());
			}
			Hg1M = null;
			if (focusTarget != null)
			{
				focusTarget.Focus();
			}
		}

		private void OnEditorStateChanged(object sender, g14q e)
		{
			cgyH().Xr0V();
			if (e.P14b())
			{
				ggys().Nrfw().Cu9(null);
			}
			// When Wcun is true, the brush text boxes keep their state.
			if (Bcum.mcud.Wcun(Client.Editor.McTM()))
			{
				return;
			}
			foreach (InteractiveBrushTextBox editor in Igc5())
			{
				// Unless i143() is true, the editor held in qgyk is skipped; every other editor
				// has Cu9(null) called on it.
				if (e.i143() || (object)editor != qgyk)
				{
					editor.Cu9(null);
				}
			}
		}
	}
}
