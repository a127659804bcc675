/*
 * A format panel for choosing where a link target points: a page picked from a searchable sitemap
 * tree, a web URL typed or built in an editor dialog, a page reload, or a back navigation.
 * BuildLayout creates the controls once, and the constructor must run it before setting Target,
 * because the Target setter selects radios and loads the page tree. Radio changes write the chosen
 * type into the shared IxTarget and show only that option's inputs. Page selections and URL edits
 * also write straight into the target. The Changed event, raised through QGLn, fires only when a
 * tree item is chosen or the optional link is clicked.
 */
using System;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using B5z;
using CRD;
using DfF;
using EventHelpers;
using E92;
using eCr;
using fraD;
using Fgc;
using Quaratia.Platform.Controls;
using gR7;
using GSV;
using DWZ = QuaratiaRPHelper.RPComponents.Contexts.FunctionButton;
using GridSizing;
using hUM;
using iej;
using inz;
using K7T;
using KEF;
using kWb;
using lCS;
using Lraj;
using LTH;
using nCs;
using NrVy;
using OR9;
using P57;
using Qw3;
using FormatPanels;
using sO9;
using sWC;
using GridDefinitions;
using wOW;
using GridCells;

namespace CpD
{
	public class SpI : FormatPanel
	{
		protected GridDefinitions.GridDefinition mainLayout;
		private RadioButtonSet targetOptions;
		protected GridDefinitions.GridDefinition optionsLayout;
		private UIBase optionalLinkPanel;
		protected GridDefinitions.GridDefinition linkLayout;
		private HO2 pageRadio;
		private QTU searchBox;
		private ESK pageTree;
		private HO2 urlRadio;
		private GridDefinitions.GridDefinition urlLayout;
		private HCP urlTextBox;
		private DWZ editValueButton;
		private HO2 reloadRadio;
		private HO2 backRadio;
		/// <summary>
		/// Used only to seed the URL editor dialog opened by OnEditValueClick.
		/// </summary>
		private readonly TR5 pageData;
		private readonly eew client;
		private readonly TRR data;
		private readonly WeakEvent changedHandlers;
		private IxTarget target;

		/// <summary>
		/// The option group stays hidden until a non-null target is assigned, and the Target setter
		/// is what reveals it.
		/// </summary>
		public SpI(eew client, IxTarget target, bool showReloadOptions, TRR data, TR5 pageData, bool showOptionalLink = false)
		{
			eraw.uYtZJ6();
			changedHandlers = new WeakEvent();
			this.client = client;
			this.data = data;
			this.pageData = pageData;
			BuildLayout();
			searchBox.u7WK(pageTree);
			targetOptions.VYLW(false);
			ReloadOptionsVisible = showReloadOptions;
			Target = target;
			if (showOptionalLink)
			{
				optionalLinkPanel.Visible = true;
			}
		}

		private void BuildLayout()
		{
			mainLayout = new GridDefinitions.GridDefinition();
			mainLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			// targetOptions goes into row 1, the Star row, so the options fill the remaining
			// height.
			mainLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
			mainLayout.eYjO(5);

			targetOptions = new RadioButtonSet();
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(targetOptions, GridCellArea.Row, 1);
			targetOptions.SelectedButtonChanged += OnTargetOptionChanged;

			optionsLayout = new GridDefinitions.GridDefinition();
			optionsLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			// Ten rows for the nine children added at the end of BuildLayout; the fifth row is
			// Star, the position pageTreeHost takes in that child list, so the tree gets the spare
			// height.
			optionsLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			optionsLayout.eYjO(2);

			optionalLinkPanel = new UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(prKz));
			optionalLinkPanel.Visible = false;
			optionalLinkPanel.HorizontalAlignment = LayoutAlignment.Far;
			optionalLinkPanel.VerticalAlignment = LayoutAlignment.Fit;

			MWO optionalLink = new MWO();
			optionalLink.bYLx(true);
			optionalLink.Link = true;
			optionalLink.Text = nf1.i2JE(xraI.qESJ(180862));
			optionalLink.PYL2(new prKz(0, 5, 0, 5));
			optionalLink.eYmH(OnOptionalLinkClicked);

			linkLayout = new GridDefinitions.GridDefinition();
			linkLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
			linkLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			linkLayout.eYjO(5);
			linkLayout.PYL2(new prKz(0, 0, 0, 5));

			MCy linkLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			linkLabel.Text = nf1.i2JE(xraI.qESJ(180796));

			pageRadio = new HO2("", ControlSize.Regular, true, false, false, true);
			pageRadio.Text = nf1.i2JE(xraI.qESJ(180898));

			searchBox = new QTU(null, false, false, true, ControlSize.Small, true);
			searchBox.PYL2(new prKz(20, 5, 0, 0));
			searchBox.F7Wa(OnSearch);

			uWV pageTreeHost = new uWV();
			pageTreeHost.YY3C(false);
			pageTreeHost.iYQg(BorderStyle.FixedSingle);
			pageTreeHost.PYL2(new prKz(20, 5, 0, 0));
			pageTreeHost.xFEv(xraI.qESJ(31478));

			pageTree = new ESK();
			pageTree.VYLW(false);
			pageTree.DTb(false);
			pageTree.NZN(OnPageTreeSelectionChanged);
			pageTree.UPn(OnPageTreeItemChosen);

			urlRadio = new HO2("", ControlSize.Regular, true, false, false, true);
			urlRadio.Text = nf1.i2JE(xraI.qESJ(180960));
			urlRadio.PYL2(new prKz(0, 10, 0, 0));

			urlLayout = new GridDefinitions.GridDefinition();
			// The text box stretches and the edit button keeps its natural width.
			urlLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
			urlLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			urlLayout.eYjO(5);
			urlLayout.PYL2(new prKz(20, 5, 0, 0));
			urlLayout.HYhM(OnUrlLayoutClick);

			urlTextBox = new HCP();
			urlTextBox.uq8N(OnUrlTextChanging);
			urlTextBox.SYKr(OnUrlTextChanged);

			editValueButton = new DWZ();
			editValueButton.Compact = true;
			editValueButton.eYmH(OnEditValueClick);

			reloadRadio = new HO2("", ControlSize.Regular, true, false, false, true);
			reloadRadio.Text = nf1.i2JE(xraI.qESJ(181026));
			reloadRadio.PYL2(new prKz(0, 10, 0, 0));

			backRadio = new HO2("", ControlSize.Regular, true, false, false, true);
			backRadio.Text = nf1.i2JE(xraI.qESJ(181130));
			backRadio.PYL2(new prKz(0, 10, 0, 0));

			pageTreeHost.Content = pageTree;
			urlLayout.LYU6(new kwG[] { urlTextBox, editValueButton });
			linkLayout.lYUx(linkLabel, true);
			optionalLinkPanel.lYUx(optionalLink, true);
			optionsLayout.LYU6(new kwG[] { optionalLinkPanel, linkLayout, pageRadio, searchBox, pageTreeHost, urlRadio, urlLayout, reloadRadio, backRadio });
			targetOptions.lYUx(optionsLayout, true);
			mainLayout.lYUx(targetOptions, true);
			Content = mainLayout;
		}

		public eew Client
		{
			get
			{
				return client;
			}
		}
		public TRR Data
		{
			get
			{
				return data;
			}
		}
		private StringLiteral Literal
		{
			get
			{
				return Target.LinkLiteral;
			}
		}
		/// <summary>
		/// Moves focus to the input for the current type. An empty URL box is seeded with the same
		/// string NormalizeUrl treats as a blank entry, and the text is selected so typing replaces
		/// it.
		/// </summary>
		public void pGQt()
		{
			IxTargetType targetType = Target.TargetType;
			if (targetType == IxTargetType.WebUrl)
			{
				if (aUs.D2qK(urlTextBox.Text))
				{
					urlTextBox.Text = xraI.qESJ(74376);
				}
				urlTextBox.Focus();
				urlTextBox.SelectAll();
			}
			else if (targetType == IxTargetType.Page)
			{
				searchBox.Focus();
			}
		}

		/// <summary>
		/// In any mode but page, shows the target's HyperlinkDisplay. In page mode the box is empty
		/// when the tree has no page id; otherwise it shows the same page-derived text that
		/// ApplySelectedPage writes.
		/// </summary>
		private void UpdateUrlText()
		{
			if (!pageRadio.Selected)
			{
				urlTextBox.Text = Target.HyperlinkDisplay;
				return;
			}
			if (pageTree.Xjhw() == Guid.Empty)
			{
				urlTextBox.Text = string.Empty;
				return;
			}
			urlTextBox.Text = ((nnl)pageTree.fZq()).AFIF().jnjj() + xraI.qESJ(71792);
		}
		private void OnTargetOptionChanged(object sender, g5l e)
		{
			// Every type-specific input is hidden and the tree is reset first, so only the newly
			// chosen option's inputs become visible. A null target or an unrecognised button
			// leaves all of them hidden and the target untouched.
			kwG selected = e.GqF3();
			searchBox.VYLW(false);
			pageTree.VYLW(false);
			urlLayout.VYLW(false);
			pageTree.jZY(null);
			if (Target == null)
			{
				return;
			}
			IxTargetType targetType;
			if (selected == pageRadio)
			{
				targetType = IxTargetType.Page;
				searchBox.VYLW(true);
				pageTree.VYLW(true);
				// Restores the tree to the page id already stored on the target.
				pageTree.TjhM(Target.TargetPagePackageId);
				pageTree.wfB();
			}
			else if (selected == urlRadio)
			{
				targetType = IxTargetType.WebUrl;
				urlLayout.VYLW(true);
			}
			else if (selected == reloadRadio)
			{
				targetType = IxTargetType.ReloadPage;
			}
			else if (selected == backRadio)
			{
				targetType = IxTargetType.BackUrl;
			}
			else
			{
				return;
			}
			// The type is written before UpdateUrlText and pGQt run, because both branch on it.
			Target.TargetType = targetType;
			UpdateUrlText();
			pGQt();
		}

		/// <summary>
		/// A plain selection updates the target silently. OnPageTreeItemChosen does the same but
		/// also raises Changed.
		/// </summary>
		private void OnPageTreeSelectionChanged(object sender, EventArgs e)
		{
			if (pageTree.fZq() == null)
			{
				return;
			}
			ApplySelectedPage(false);
		}
		private void OnPageTreeItemChosen(object sender, g5l e)
		{
			if (pageTree.fZq() == null)
			{
				return;
			}
			ApplySelectedPage(true);
		}
		private void ApplySelectedPage(bool notify)
		{
			// A selected item that is not an nnl clears both the box and the target's page id, so
			// no stale page stays stored.
			nnl page = pageTree.fZq() as nnl;
			if (page == null)
			{
				urlTextBox.Text = string.Empty;
				Target.TargetPagePackageId = Guid.Empty;
				return;
			}
			urlTextBox.Text = page.AFIF().jnjj() + xraI.qESJ(71792);
			Target.TargetPagePackageId = pageTree.Xjhw();
			if (notify)
			{
				QGLn(EventArgs.Empty);
			}
		}
		private void OnUrlTextChanging(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Hyperlink is written only in URL mode, so text derived from a page in page mode never
		/// overwrites it.
		/// </summary>
		private void OnUrlTextChanged(object sender, EventArgs e)
		{
			if (urlRadio.Selected)
			{
				NormalizeUrl();
				Target.Hyperlink = urlTextBox.Text;
			}
		}
		/// <summary>
		/// A box whose trimmed text equals the seed prefix alone is cleared, so no bare prefix is
		/// stored. Text that starts with the other fixed string gets the prefix added only when its
		/// last '.' is past index 4. If that last '.' sits at index 3, the text is left as it is.
		/// </summary>
		private void NormalizeUrl()
		{
			string text = urlTextBox.Text;
			if (text.Trim() == xraI.qESJ(74376))
			{
				urlTextBox.Text = string.Empty;
				return;
			}
			if (text.StartsWith(xraI.qESJ(181246)) && text.LastIndexOf('.') > 4)
			{
				urlTextBox.Text = xraI.qESJ(74376) + text;
			}
		}
		private void OnSearch(object sender, EventArgs e)
		{
			pageTree.Search(searchBox.M7Wx(null), string.Empty, false);
		}

		private void OnOptionalLinkClicked(object sender, H55 e)
		{
			QGLn(EventArgs.Empty);
		}

		/// <summary>
		/// Handlers are held in a WeakEvent rather than a plain delegate field.
		/// </summary>
		public event EventHandler Changed
		{
			add
			{
				changedHandlers.Add(value, true);
			}
			remove
			{
				changedHandlers.Remove(value);
			}
		}

		public void QGLn(EventArgs e)
		{
			changedHandlers.Raise(this, e);
		}

		private void OnEditValueClick(object sender, H55 e)
		{
			// The editor is seeded with the client, the owner's diagram, the literal's current
			// scope, the current URL text and pageData.
			BlazorUCDialog dialog = new BlazorUCDialog();
			dialog.Title = nf1.i2JE(xraI.qESJ(84676));
			f9C owner = (f9C)Target.FFVG();
			cgL editor = new cgL(dialog, Client, owner.Diagram, Literal.Scope, urlTextBox.Text, pageData, null);
			editor.hjpF((DesignDocument)owner.pFVH());
			dialog.RestoreFocusOnClose = false;
			// Only an OK result copies the scopes back into Target.LinkLiteral and the normalized
			// text into Hyperlink. Any other result changes nothing.
			if (dialog.mFEN() == AxDialogResult.OK)
			{
				Literal.Scope = editor.Ajp4();
				Literal.RepeaterScope = editor.Data;
				Literal.TargetRepeaterScope = editor.Fjp1();
				urlTextBox.Text = editor.ijp5();
				NormalizeUrl();
				Target.Hyperlink = urlTextBox.Text;
			}
			// Runs whether or not the dialog was confirmed.
			editor.O7Nc();
		}

		protected IxTarget Target
		{
			get
			{
				return target;
			}
			set
			{
				target = value;
				// A null target hides the options and clears the selected button, leaving the
				// other controls as they were.
				if (Target == null)
				{
					targetOptions.VYLW(false);
					targetOptions.SelectedButton = null;
					return;
				}
				pageTree.jZY(null);
				targetOptions.VYLW(true);
				// The document and sitemap are loaded into the tree only the first time, when Wjhp
				// still returns null.
				if (pageTree.Wjhp() == null)
				{
					pageTree.Jjhv((DesignDocument)Target.pFVH());
					pageTree.dFIp(((DesignDocument)Target.pFVH()).Sitemap);
				}
				switch (Target.TargetType)
				{
					case IxTargetType.WebUrl:
						// A WebUrl target with an empty hyperlink opens in page mode instead of
						// showing an empty URL field.
						if (Target.Hyperlink.Length > 0)
						{
							urlRadio.Selected = true;
						}
						else
						{
							pageRadio.Selected = true;
						}
						break;
					case IxTargetType.Page:
						pageRadio.Selected = true;
						// Points the tree at the stored page id after page mode is selected.
						pageTree.TjhM(Target.TargetPagePackageId);
						break;
					case IxTargetType.ReloadPage:
						reloadRadio.Selected = true;
						break;
					case IxTargetType.BackUrl:
						backRadio.Selected = true;
						break;
				}
				UpdateUrlText();
			}
		}

		protected bool ReloadOptionsVisible
		{
			get
			{
				// True only when both reload and back radios are visible.
				return reloadRadio.Visible && backRadio.Visible;
			}
			set
			{
				if (value == ReloadOptionsVisible)
				{
					return;
				}
				// Hiding the options while reload or back is selected first moves the selection to
				// the page radio, so a hidden option never stays selected.
				if (!value && (reloadRadio.Selected || backRadio.Selected))
				{
					pageRadio.Selected = true;
				}
				reloadRadio.Visible = value;
				backRadio.Visible = value;
			}
		}

		private void OnUrlLayoutClick(object sender, C7v e)
		{
			// Clicking the URL area selects the URL option only when yYLP on the radio's content
			// returns true.
			if (urlRadio.Content.yYLP())
			{
				urlRadio.Selected = true;
			}
		}
	}
}
