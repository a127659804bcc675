/*
 * Binds a link target to an editing panel. The panel holds a target-type selector and a URL row,
 * which has a text box and a configure button. Assigning Target copies the target's type and page
 * into the selector. Selector changes and text edits write back into the target, and grouped
 * writes run inside SuspendUpdates. The URL row is shown only while WebUrl is selected. The
 * constructor builds the controls before anything else, because gMoo, the Target setter and every
 * handler use targetSelector, linkTextBox and urlPanel.
 */
namespace AyE
{
	public class Myh : VnM.jni
	{
		protected global::MelsaVan.Models.Grid.GridTrackSizeList kMoF;

		protected global::MelsaVan.Models.Grid.GridTrackSizeList IMoV;

		protected VnM.jni uMo2;

		private P0y.H0b linkTextBox;

		private Kfp.bfW configureButton;

		private readonly hdw.Xdn client;

		private readonly UJo.BJY data;

		private Fy2.cy9 targetSelector;

		private GnV.JnP urlPanel;

		private Quaratia.DocumentModel.Interaction.IxTarget target;

		private uJ0.ILifeCycleItem context;

		public hdw.Xdn Client => client;

		public UJo.BJY Data => data;

		private QaQ.maA GetPageTree()
		{
			return targetSelector.sM8h();
		}

		private Quaratia.DocumentModel.Interaction.IxTargetType GetSelectedTargetType()
		{
			return targetSelector.XM80();
		}

		private void SetSelectedTargetType(Quaratia.DocumentModel.Interaction.IxTargetType targetType)
		{
			targetSelector.lM8v(targetType);
		}

		/// <summary>
		/// The order matters: the controls must exist before gMoo and Target touch them, and Target
		/// comes last so that the selector's final state reflects the target.
		/// </summary>
		public Myh(hdw.Xdn client, Quaratia.DocumentModel.Interaction.IxTarget target, bool allowPageActions, UJo.BJY data, uJ0.ILifeCycleItem context)
			: base(true, 0d, true, null)
		{
			this.client = client;
			this.data = data;
			this.context = context;
			InitializeComponents();
			gMoo(allowPageActions);
			Target = target;
		}

		public bool UMo7()
		{
			return targetSelector.qM8q();
		}

		/// <summary>
		/// Does nothing if the flag already matches. When the flag is turned off, a ReloadPage or
		/// BackUrl selection is reset to Page, and any other type is kept.
		/// </summary>
		public void gMoo(bool value)
		{
			if (targetSelector.qM8q() == value)
			{
				return;
			}
			targetSelector.SM84(value);
			if (value)
			{
				return;
			}
			if (GetSelectedTargetType() == Quaratia.DocumentModel.Interaction.IxTargetType.ReloadPage)
			{
				SetSelectedTargetType(Quaratia.DocumentModel.Interaction.IxTargetType.Page);
			}
			else if (GetSelectedTargetType() == Quaratia.DocumentModel.Interaction.IxTargetType.BackUrl)
			{
				SetSelectedTargetType(Quaratia.DocumentModel.Interaction.IxTargetType.Page);
			}
		}

		private void InitializeComponents()
		{
			zsCZ(4.0);
			// The layout is a label above targetRow, and targetRow holds the selector's button
			// followed by the URL panel.
			VnM.jni targetRow = new VnM.jni(true, 0.0, true, null);
			targetRow.zsCZ(14.0);
			AddControls(new GnV.JnP[2]
			{
				JbL.sbj.GMGm(hVv.VV2.DT1g("Target:"), true),
				targetRow
			});
			targetSelector = new Fy2.cy9(Client, true);
			targetSelector.oM8R(new System.EventHandler(OnTargetTypeChanged));
			linkTextBox = new P0y.H0b();
			linkTextBox.Text = "Target:";
			linkTextBox.qvzJ(new System.EventHandler(OnLinkTextChanged));
			linkTextBox.LostFocus += new System.EventHandler(OnLinkTextCommitted);
			linkTextBox.GotFocus += new System.EventHandler(OnLinkTextEntered);
			Tto.JnPProvider configureButtonView = JbL.sbj.uMGJ(out configureButton);
			configureButton.osDP(new System.EventHandler<C20.a2t>(OnConfigureClicked));
			// This builds one Fit-sized row and two columns: the text box takes the remaining
			// width and the button sizes to fit.
			global::MelsaVan.Models.Grid.GridTrackSizeList urlRow = new global::MelsaVan.Models.Grid.GridTrackSizeList(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.Fit }, new global::MelsaVan.Models.Grid.GridTrackSize[2]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			urlRow.AddControls(new GnV.JnP[2] { linkTextBox, configureButtonView });
			urlPanel = urlRow;
			// The panel starts hidden; UpdateLinkText shows it only for WebUrl.
			urlPanel.Visible = false;
			targetRow.AddControls(new GnV.JnP[2] { targetSelector.BM8i, urlPanel });
		}

		public void pMog()
		{
			targetSelector.BM8i.PerformClick();
		}

		/// <summary>
		/// Opens a fixed-size editor on the literal's current scope and the box text. Only an OK
		/// result writes back the scope, both repeater scopes and the box text, all as one
		/// suspended update. editor.Whpf runs whatever the result.
		/// </summary>
		private void OnConfigureClicked(object sender, C20.a2t e)
		{
			h49.O4E dialog = new h49.O4E();
			dialog.Title = hVv.VV2.DT1g("Link Configuration");
			dialog.DialogSize = new global::Quaratia.SizeD(700.0, 350.0);
			dialog.MinSize = new global::Quaratia.SizeD(700.0, 300.0);
			// This is an explicit cast, so it throws InvalidCastException if the target's owner is
			// not a yFn.SFf.
			yFn.SFf owner = (yFn.SFf)Target.qCEh();
			w8h.B8c editor = new w8h.B8c(dialog, Client, owner.Diagram, Literal.Scope, linkTextBox.Text, context, null);
			editor.KtnH((VJc.ProjectDocument)owner.uCEn());
			dialog.OwnsContent = false;
			if (dialog.ShowDialog() == Quaratia.Platform.AxDialogResult.OK)
			{
				using (Target.SuspendUpdates())
				{
					Literal.Scope = editor.wtn5();
					Literal.RepeaterScope = editor.Data;
					Literal.TargetRepeaterScope = editor.ctnD();
					linkTextBox.Text = editor.TtnV();
				}
			}
			editor.Whpf();
		}

		private Quaratia.DocumentModel.Expressions.StringLiteral Literal => Target.LinkLiteral;

		private void OnLinkTextChanged(object sender, System.EventArgs e)
		{
			// Every call copies the box text into Target.Hyperlink, including text set by
			// UpdateLinkText or the configure dialog.
			Target.Hyperlink = linkTextBox.Text;
		}

		private void OnLinkTextEntered(object sender, System.EventArgs e)
		{
			// On focus, the caret moves to the end of the text and nothing is selected.
			linkTextBox.Select(linkTextBox.Text.Length, 0L);
		}

		private void OnLinkTextCommitted(object sender, System.EventArgs e)
		{
			// Only WebUrl targets are adjusted when the box loses focus.
			if (GetSelectedTargetType() != Quaratia.DocumentModel.Interaction.IxTargetType.WebUrl)
			{
				return;
			}
			string text = linkTextBox.Text;
			// The placeholder text, even with surrounding spaces, is cleared to an empty string.
			if (text.Trim() == "Target:")
			{
				linkTextBox.Text = "";
			}
			else if (text.StartsWith("http"))
			{
				if (text.LastIndexOf('.') > 4)
				{
					linkTextBox.Text = "Target:" + text;
				}
			}
		}

		public Quaratia.DocumentModel.Interaction.IxTarget Target
		{
			get
			{
				return target;
			}
			set
			{
				target = value;
				// A null target disables the panel, clears the page tree's binding and resets the
				// selector to Page.
				if (Target == null)
				{
					SetActive(false);
					GetPageTree().NFg(null);
					SetSelectedTargetType(Quaratia.DocumentModel.Interaction.IxTargetType.Page);
					return;
				}
				SetActive(true);
				// The page tree is bound to the project document and its sitemap only while it has
				// no document yet, so later targets reuse that binding.
				if (GetPageTree().yt8W() == null)
				{
					GetPageTree().Rt8B((VJc.ProjectDocument)Target.uCEn());
					GetPageTree().QCDk(((VJc.ProjectDocument)Target.uCEn()).Sitemap);
				}
				SetSelectedTargetType(Target.TargetType);
				if (Target.TargetType == Quaratia.DocumentModel.Interaction.IxTargetType.Page)
				{
					GetPageTree().kt8T(Target.TargetPagePackageId);
				}
				targetSelector.kMoY();
				using (Target.SuspendUpdates())
				{
					UpdateLinkText();
				}
			}
		}

		/// <summary>
		/// For Page, the page id is taken from the selected item if it is an xuz.Rum, or Guid.Empty
		/// otherwise. The id is stored before TargetType is changed.
		/// </summary>
		private void OnTargetTypeChanged(object sender, System.EventArgs e)
		{
			if (Target == null)
			{
				return;
			}
			using (Target.SuspendUpdates())
			{
				if (GetSelectedTargetType() == Quaratia.DocumentModel.Interaction.IxTargetType.Page)
				{
					if (targetSelector.RM8m() is xuz.Rum)
					{
						Target.TargetPagePackageId = targetSelector.fM8J();
					}
					else
					{
						Target.TargetPagePackageId = System.Guid.Empty;
					}
				}
				Target.TargetType = GetSelectedTargetType();
				UpdateLinkText();
			}
			// This runs after the using block, so focus moves only once updates have resumed.
			FocusAfterTargetChange();
		}

		private void FocusAfterTargetChange()
		{
			if (Target.TargetType == Quaratia.DocumentModel.Interaction.IxTargetType.WebUrl)
			{
				// An empty WebUrl box gets the placeholder text, and SelectAll lets typing replace
				// it.
				if (global::MelsaVan.StringExtensions.IsEmpty(linkTextBox.Text))
				{
					linkTextBox.Text = "Target:";
				}
				linkTextBox.Focus();
				linkTextBox.SelectAll();
			}
			else
			{
				targetSelector.BM8i.Focus();
			}
		}

		private void UpdateLinkText()
		{
			urlPanel.Visible = GetSelectedTargetType() == Quaratia.DocumentModel.Interaction.IxTargetType.WebUrl;
			// With a selected page, the box shows the name from the page item plus ".htm", so a
			// page whose name is "Home" shows "Home.htm". Guid.Empty means no page is selected and
			// shows an empty string. Other types show HyperlinkDisplay.
			if (GetSelectedTargetType() == Quaratia.DocumentModel.Interaction.IxTargetType.Page)
			{
				if (GetPageTree().Ut8y() != System.Guid.Empty)
				{
					linkTextBox.Text = ((xuz.Rum)GetPageTree().GetSelectedItem()).AC6u().rmhH()+".htm";
				}
				else
				{
					linkTextBox.Text = "";
				}
			}
			else
			{
				linkTextBox.Text = Target.HyperlinkDisplay;
			}
		}
	}
}
