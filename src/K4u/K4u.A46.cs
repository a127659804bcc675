/*
 * A46 edits one mI3 note: a mode selector swaps a name box and an alternate panel inside one host,
 * sets the note's FontFace flag to match, and sends text from the active editor into the note's
 * Text. M4q keeps a panel of A46 items in step with the note list from its settings' MgXM,
 * switching between a scrolling item list and a placeholder as notes are added and removed. Each
 * item reports a remove request through a WeakEvent raised with itself as sender, and M4q casts
 * the sender back to reach the note. E43 loads radio options and two checkboxes from an eLb when
 * its settings are set, and writes each user change straight back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AId;
using Quaratia.DocumentModel.Generators;
using Quaratia.Platform;
using B5z;
using cwp;
using DfF;
using EventHelpers;
using eCr;
using HCN;
using kWb;
using lCS;
using LOj;
using mCA;
using nCs;
using NrVy;
using oWl;
using P57;
using Qw3;
using sO9;
using sWC;
using GridDefinitions;
using wOW;
using XLx;

namespace K4u
{
	/// <summary>
	/// A single item of the note legend.
	/// </summary>
	internal partial class A46 : UIBase
	{
		/// <summary>
		/// The pageNote this legend item is for.
		/// </summary>
		public readonly mI3 pG7b;

		/// <summary>
		/// Holds whichever of the name box and the alternate panel is shown.
		/// </summary>
		private readonly AwM editorHost;

		/// <summary>
		/// Shown instead of the name box when the mode selector is not at index 0; FontFace is true
		/// only while it is shown.
		/// </summary>
		private readonly AwM alternatePanel;

		private readonly HCP nameBox;

		/// <summary>
		/// Writes into the note's Text only while FontFace is true, mirroring the name box, which
		/// writes only while it is false.
		/// </summary>
		private readonly jCg textBox;

		/// <summary>
		/// Index 0 selects the name box; any other index selects the alternate panel.
		/// </summary>
		private readonly uWj modeSelector;

		/// <summary>
		/// The checkbox that disables this legend item.
		/// </summary>
		private XOw disabledCheckBox;

		/// <summary>
		/// Hidden for the last item in the list, so no separator trails the final entry.
		/// </summary>
		private kwG separator;

		/// <summary>
		/// Fires when the user asks for this legend item to be removed.
		/// </summary>
		private readonly WeakEvent removeRequestedHandlers;

		/// <summary>
		/// Adjust the visibility of the separator.
		/// </summary>
		/// <param name="visible"></param>
		public void kG7w(bool visible)
		{
			separator.Visible = visible;
		}

		private void OnDisabledChanged(object sender, EventArgs e)
		{
			pG7b.Disabled = disabledCheckBox.Selected;
		}

		/// <summary>
		/// Reads the sender's text rather than the nameBox field, and updates Name in either mode.
		/// </summary>
		private void OnNameBoxChanged(object sender, EventArgs e)
		{
			pG7b.Name = ((HCP)sender).Text;
		}

		/// <summary>
		/// Skipped while FontFace is true, so that in that mode the text box alone writes the
		/// note's Text; the two text handlers split on the same flag, so only one editor writes
		/// Text at a time.
		/// </summary>
		private void OnNameBoxTextChanged(object sender, EventArgs e)
		{
			if (pG7b.FontFace)
			{
				return;
			}
			pG7b.Text = nameBox.Text;
		}

		private void OnTextBoxChanged(object sender, EventArgs e)
		{
			if (!pG7b.FontFace)
			{
				return;
			}
			pG7b.Text = textBox.Text;
		}

		/// <summary>
		/// Stores the handler in the WeakEvent with a true flag; M4q removes its own handler
		/// through eG7X when the item is removed.
		/// </summary>
		[SpecialName]
		public void hG7v(EventHandler handler)
		{
			removeRequestedHandlers.Add(handler, true);
		}

		[SpecialName]
		public void eG7X(EventHandler handler)
		{
			removeRequestedHandlers.Remove(handler);
		}

		/// <summary>
		/// Passes this item as the sender, because M4q casts the sender back to A46 to find the
		/// note.
		/// </summary>
		private void OnRemoveClicked(object sender, H55 e)
		{
			removeRequestedHandlers.Raise(this, e);
		}

		/// <summary>
		/// Picks the shown editor from the selector index, makes the other editor the hidden one,
		/// swaps them in the host, and then sets FontFace to whether the alternate panel is shown.
		/// Example: index 0 shows nameBox and sets FontFace false; index 2 shows alternatePanel and
		/// sets FontFace true.
		/// </summary>
		private void OnModeChanged(object sender, EventArgs e)
		{
			kwG shown = modeSelector.KY6R() == 0 ? (kwG)nameBox : alternatePanel;
			kwG hidden = (object)shown == nameBox ? (kwG)alternatePanel : nameBox;
			editorHost.VYUh(hidden, shown);
			pG7b.FontFace = (object)shown == alternatePanel;
		}
	}
}
namespace y4G
{
	/// <summary>
	/// Lists the legend items of the notes and lets the user add and remove them.
	/// </summary>
	public class M4q : UIBase
	{
		/// <summary>
		/// Scrolls the legend items.
		/// </summary>
		private readonly uWV itemsScroller;

		/// <summary>
		/// All the defined legend items.
		/// </summary>
		private AwM itemsPanel;

		/// <summary>
		/// Shown instead of the items when there are none.
		/// </summary>
		private UIBase emptyPlaceholder;

		private MWO addButton;

		private MWO settingsButton;

		private MCy titleLabel;

		/// <summary>
		/// Shows either the item list or the placeholder.
		/// </summary>
		private GridDefinitions.GridDefinition contentHost;

		/// <summary>
		/// The backing settings for the editor.
		/// </summary>
		private eLb settings;

		/// <summary>
		/// Builds the empty view once into emptyPlaceholder. It stacks a caption, a row of three
		/// bars 130, 35 and 35 wide, and one 200-wide bar inside a 205 by 70 box, centered
		/// horizontally, kept near the top with a 40 offset, and wrapped in a container that fills.
		/// </summary>
		private void BuildPlaceholder()
		{
			AwM placeholderStack = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
			MCy caption = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			caption.Text = nf1.i2JE(fraD.xraI.qESJ(148162));
			caption.HorizontalAlignment = AxStringAlignment.Center;
			caption.FF7y(fraD.xraI.qESJ(32452));
			caption.PYL2(new prKz(0.0, 0.0, 0.0, 10.0));
			AwM barRow = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
			barRow.Vertical = false;
			barRow.PYL2(new prKz(0.0, 0.0, 0.0, 7.0));
			kwG firstBar = CreatePlaceholderBar(130.0);
			firstBar.PYL2(new prKz(0.0, 0.0, 8.0, 0.0));
			kwG secondBar = CreatePlaceholderBar(35.0);
			secondBar.PYL2(new prKz(0.0, 0.0, 4.0, 0.0));
			barRow.LYU6(new kwG[] { firstBar, secondBar, CreatePlaceholderBar(35.0) });
			kwG lastBar = CreatePlaceholderBar(200.0);
			placeholderStack.LYU6(new kwG[] { caption, barRow, lastBar });
			UIBase centered = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(prKz));
			centered.HorizontalAlignment = LayoutAlignment.Center;
			centered.VerticalAlignment = LayoutAlignment.Near;
			centered.PYL2(new prKz(0.0, 40.0, 0.0, 0.0));
			centered.Content = placeholderStack;
			centered.LYL7(new xrnm.wrnp(205.0, 70.0));
			UIBase placeholder = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(prKz));
			placeholder.HorizontalAlignment = LayoutAlignment.Fill;
			placeholder.VerticalAlignment = LayoutAlignment.Fill;
			placeholder.Content = centered;
			emptyPlaceholder = placeholder;
		}

		/// <summary>
		/// Every bar is 7 high; only the width changes between calls.
		/// </summary>
		private static kwG CreatePlaceholderBar(double width)
		{
			kwG bar = new kwG();
			bar.LYL7(new xrnm.wrnp(width, 7.0));
			bar.xFEv(fraD.xraI.qESJ(145478));
			return bar;
		}

		[SpecialName]
		public eLb dGGc()
		{
			return settings;
		}

		/// <summary>
		/// Clears the panel first so that no items from the previous settings remain. When F2en is
		/// false for the notes, only the placeholder is shown. Otherwise one item is added per note
		/// in list order, and the separators are recomputed once all items are in.
		/// </summary>
		[SpecialName]
		public void UGGI(eLb value)
		{
			settings = value;
			itemsPanel.oFSc();
			if (!FHt.jHD.F2en<mI3>(settings.MgXM()))
			{
				ShowPlaceholder();
				return;
			}
			ShowItems();
			foreach (mI3 note in settings.MgXM())
			{
				AddLegendItem(note);
			}
			UpdateSeparators();
			itemsPanel.WYUT(false, false);
		}

		/// <summary>
		/// Subscribes to the item's remove request before inserting it; OnLegendItemRemoveRequested
		/// undoes this subscription.
		/// </summary>
		private void AddLegendItem(mI3 note)
		{
			K4u.A46 item = new K4u.A46(note);
			item.hG7v(OnLegendItemRemoveRequested);
			itemsPanel.lYUx(item, true);
		}

		/// <summary>
		/// Every item except the last shows its separator. Example: with three items lastIndex is
		/// 2, so items 0 and 1 show a separator and item 2 hides it; with no items lastIndex is -1
		/// and the loop does not run. Each child is cast to A46, so itemsPanel must hold only
		/// legend items.
		/// </summary>
		private void UpdateSeparators()
		{
			int lastIndex = FHt.jHD.Count((object)itemsPanel.FYQI()) - 1;
			for (int i = 0; i < FHt.jHD.Count((object)itemsPanel.FYQI()); i++)
			{
				((K4u.A46)(object)itemsPanel.YYUQ(i)).kG7w(i != lastIndex);
			}
		}

		/// <summary>
		/// Removes the note from settings, then unsubscribes from and removes the control, then
		/// recomputes the separators so the new last item hides its separator. The placeholder
		/// comes back once F2en is false for the remaining notes.
		/// </summary>
		private void OnLegendItemRemoveRequested(object sender, EventArgs e)
		{
			K4u.A46 item = (K4u.A46)sender;
			mI3 note = item.pG7b;
			settings.MgXM().Remove(note);
			item.eG7X(OnLegendItemRemoveRequested);
			FHt.jHD.O21y<kwG>(itemsPanel, item);
			itemsPanel.nFrK(item);
			UpdateSeparators();
			if (FHt.jHD.F2en<mI3>(settings.MgXM()))
			{
				return;
			}
			ShowPlaceholder();
		}

		/// <summary>
		/// ShowItems runs first so that the scroller is back in the host before the last item is
		/// scrolled into view. The new note is appended to both the settings list and the panel,
		/// which keeps their orders matched.
		/// </summary>
		private void OnAddClicked(object sender, H55 e)
		{
			ShowItems();
			mI3 note = new mI3(settings.TngZ(), "");
			settings.MgXM().Add(note);
			AddLegendItem(note);
			UpdateSeparators();
			itemsScroller.DY3M(FHt.jHD.Last<kwG>(itemsPanel.FYQI()).YYQa());
		}

		private void OnSettingsClicked(object sender, H55 e)
		{
			new B4k.n4A(settings).J7Nn();
		}

		/// <summary>
		/// Swaps the scroller out for the placeholder; both callers call it only when F2en is false
		/// for the notes.
		/// </summary>
		private void ShowPlaceholder()
		{
			contentHost.nFrK(itemsScroller);
			contentHost.lYUx(emptyPlaceholder, true);
		}

		/// <summary>
		/// Swaps only while the placeholder is a child, so repeated calls, such as one on every add
		/// click, never insert the scroller twice.
		/// </summary>
		private void ShowItems()
		{
			if (FHt.jHD.D21i<kwG>(contentHost.FYQI(), emptyPlaceholder))
			{
				contentHost.nFrK(emptyPlaceholder);
				contentHost.lYUx(itemsScroller, true);
			}
		}
	}
}
namespace r4d
{
	/// <summary>
	/// A control that holds the options for how link targets are displayed.
	/// </summary>
	public class E43 : AwM
	{
		private RadioButtonSet linkStyleGroup;

		/// <summary>
		/// The 'Always Display Targets' option.
		/// </summary>
		private HO2 alwaysDisplayTargetsOption;

		/// <summary>
		/// The 'Display Multiple Targets Only' option.
		/// </summary>
		private HO2 multipleTargetsOnlyOption;

		/// <summary>
		/// The 'Never Display Targets' option.
		/// </summary>
		private HO2 neverDisplayTargetsOption;

		private XOw firstOptionCheckBox;

		private XOw secondOptionCheckBox;

		/// <summary>
		/// The settings being edited.
		/// </summary>
		private eLb settings;

		/// <summary>
		/// Settings stays null until PGGd is called.
		/// </summary>
		public E43()
			: base(true, 0.0, true, (IEnumerable<kwG>)null)
		{
			Lraj.eraw.uYtZJ6();
			PYL2(mEc.hEL.s7Ns);
			NYxC(mEc.hEL.L7Nx);
			BuildLayout();
		}

		/// <summary>
		/// Builds a labeled radio set whose single child panel holds the three display options,
		/// then a second label, offset by 18, above the two checkboxes. Handlers are wired only to
		/// the radio set's selection change and to the checkboxes, not to the options themselves.
		/// </summary>
		private void BuildLayout()
		{
			UppercaseTextControl linkStyleLabel = new UppercaseTextControl("");
			linkStyleLabel.Text = nf1.i2JE(fraD.xraI.qESJ(148292));
			linkStyleGroup = new RadioButtonSet();
			linkStyleGroup.SelectedButtonChanged += OnLinkStyleChanged;
			alwaysDisplayTargetsOption = new HO2("", ControlSize.Regular, true, false, false, true);
			alwaysDisplayTargetsOption.Text = nf1.i2JE(fraD.xraI.qESJ(148322));
			multipleTargetsOnlyOption = new HO2("", ControlSize.Regular, true, false, false, true);
			multipleTargetsOnlyOption.Text = nf1.i2JE(fraD.xraI.qESJ(148370));
			neverDisplayTargetsOption = new HO2("", ControlSize.Regular, true, false, false, true);
			neverDisplayTargetsOption.Text = nf1.i2JE(fraD.xraI.qESJ(148454));
			AwM optionsPanel = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
			optionsPanel.NYxC(mEc.hEL.L7Nx);
			optionsPanel.LYU6(new kwG[] { alwaysDisplayTargetsOption, multipleTargetsOnlyOption, neverDisplayTargetsOption });
			linkStyleGroup.lYUx(optionsPanel, true);
			LYU6(new kwG[] { linkStyleLabel, linkStyleGroup });
			UppercaseTextControl optionsLabel = new UppercaseTextControl("");
			optionsLabel.Text = nf1.i2JE(fraD.xraI.qESJ(148500));
			optionsLabel.PYL2(new prKz(0.0, 18.0, 0.0, 0.0));
			AwM checkBoxPanel = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
			checkBoxPanel.NYxC(mEc.hEL.L7Nx);
			firstOptionCheckBox = new XOw("", ControlSize.Regular, true, false, false, true);
			firstOptionCheckBox.Text = nf1.i2JE(fraD.xraI.qESJ(148560));
			firstOptionCheckBox.eqvX(OnFirstOptionChanged);
			secondOptionCheckBox = new XOw("", ControlSize.Regular, true, false, false, true);
			secondOptionCheckBox.Text = nf1.i2JE(fraD.xraI.qESJ(148652));
			secondOptionCheckBox.eqvX(OnSecondOptionChanged);
			checkBoxPanel.LYU6(new kwG[] { firstOptionCheckBox, secondOptionCheckBox });
			LYU6(new kwG[] { optionsLabel, checkBoxPanel });
		}

		/// <summary>
		/// Matches the selected button to a link style by reference; if no option matches, the
		/// settings are left unchanged.
		/// </summary>
		private void OnLinkStyleChanged(object sender, g5l e)
		{
			if ((object)linkStyleGroup.SelectedButton == alwaysDisplayTargetsOption)
			{
				settings.tgvX(PrototypeLinkStyle.AlwaysDisplayTargets);
			}
			else if ((object)linkStyleGroup.SelectedButton == multipleTargetsOnlyOption)
			{
				settings.tgvX(PrototypeLinkStyle.DisplayMultipleTargetsOnly);
			}
			else if ((object)linkStyleGroup.SelectedButton == neverDisplayTargetsOption)
			{
				settings.tgvX(PrototypeLinkStyle.NeverDisplayTargets);
			}
		}

		private void OnFirstOptionChanged(object sender, EventArgs e)
		{
			settings.cgvN(firstOptionCheckBox.Selected);
		}

		private void OnSecondOptionChanged(object sender, EventArgs e)
		{
			settings.cgv8(secondOptionCheckBox.Selected);
		}

		[SpecialName]
		public eLb iGG4()
		{
			return settings;
		}

		/// <summary>
		/// Stores the settings before setting the controls, so any change handler raised by these
		/// assignments writes to the new settings. A link style outside the three cases leaves the
		/// radio selection as it was.
		/// </summary>
		[SpecialName]
		public void PGGd(eLb value)
		{
			settings = value;
			firstOptionCheckBox.Selected = settings.igvb();
			secondOptionCheckBox.Selected = settings.xgvC();
			PrototypeLinkStyle prototypeLinkStyle = iGG4().qgvv();
			switch (prototypeLinkStyle)
			{
			case PrototypeLinkStyle.AlwaysDisplayTargets:
				alwaysDisplayTargetsOption.Selected = true;
				break;
			case PrototypeLinkStyle.DisplayMultipleTargetsOnly:
				multipleTargetsOnlyOption.Selected = true;
				break;
			case PrototypeLinkStyle.NeverDisplayTargets:
				neverDisplayTargetsOption.Selected = true;
				break;
			}
		}
	}
}
