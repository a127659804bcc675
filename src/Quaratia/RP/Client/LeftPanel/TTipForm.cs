/*
 * Runs a step-by-step getting-started tutorial in a small fixed-width window. The window shows one
 * step at a time: a title, body text, optional extra text and link, a step number, Back/Next
 * buttons and a close button. GenerateItems builds the list of steps once. m_IndexCount is the
 * shared cursor: the Next and Back handlers change it and then call UpdateTip. UpdateTip redraws
 * the text, opens a page when needed, switches editors or annotation mode for the step, and may
 * show a numbered callout beside a panel. GetPullpoint gives each step's callout offset, which
 * PopupHighlight and the main-window resize handler both use to place the callout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaratia;
using Quaratia.Highcharts.Services.Configuration;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Diagram;
using Quaratia.Platform.WindowlessControls;
using Quaratia.RP.Client.Controls;
using SharpDX;
using DialogResult = System.Windows.Forms.DialogResult;
using Quaratia.RP.Client.LeftPanel;
using Quaratia.RP.Core;
using Quaratia.RP.Core.Diagram;
using Quaratia.RP.Enterprise.Core;
using Quaratia.RP.Enterprise.Core.Commands;
using Quaratia.RP.Enterprise.Diagram;
using Quaratia.RP.Enterprise.Diagram.Commands;
using Quaratia.RP.Enterprise.Diagram.Controls;
using Quaratia.RP.Enterprise.Diagram.HitTesting;
using SharpDX.Mathematics.Interop;
using Quaratia.RP.Enterprise.Diagram.UndoRedo;
using Quaratia.RP.Enterprise.Diagram.Widgets;
using Quaratia.RP.Enterprise.Model.PageAndWidgetData;
using Quaratia.RP.Enterprise.Model.PageAndWidgetData.Interfaces;
using Quaratia.RP.Enterprise.UI.Controls.Panels;
using Quaratia.RP.Enterprise.UI.Dialogs;
using Quaratia.RP.Core.App;
using Quaratia.RP.Core.Core;
using AxColor = global::XrKJ.WrKo;
using AxControl = global::Qw3.kwG;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using Grid = global::Quaratia.Platform.GridPanel;

namespace Quaratia.RP.Client.LeftPanel
{
  public class TTipForm : BaseForm
  {
    /// <summary>
    /// The tutorial steps in display order; the list index is the step index used everywhere else.
    /// It is filled by GenerateItems before any control that reads its Count is built.
    /// </summary>
    private List<TutorialItem> m_TutorialItems;
    private readonly Grid m_MainGrid;
    private readonly MTextBlock m_HeaderTextBlock;
    private readonly Button m_BackButton;
    private readonly Button m_NextButton;
    private readonly MTextBlock m_CountTextBlock;
    /// <summary>
    /// Zero-based index of the current step. A value equal to the step count means the tutorial has
    /// run past its end, and UpdateTip hides the form.
    /// </summary>
    private int m_IndexCount = 0;
    /// <summary>
    /// The most recent numbered callout. It stays null until PopupHighlight first runs and is
    /// replaced, not reused, on each later highlight.
    /// </summary>
    private BaseForm m_CallOutForm;
    private readonly MTextBlock m_TitleTextBlock;
    private readonly MTextBlock m_DetailsTextBlock;
    /// <summary>
    /// Font runs used by UpdateTip to build the body, the secondary extra text and the link text.
    /// They must exist before the constructor's final UpdateTip call.
    /// </summary>
    private readonly SelectFontAttribute m_BodyRun;
    private readonly SelectFontAttribute m_SecondaryRun;
    private readonly SelectFontAttribute m_LinkRun;
    private readonly MTextBlock m_ExtraInfoTextBlock;
    private readonly Client m_Client;

    public Client Client
    {
      get { return m_Client; }
    }

    /// <summary>
    /// Escape hides the tutorial and marks the key as handled, but the base handler still runs
    /// afterwards.
    /// </summary>
    protected internal override void OnKeyDown(KeyEventArgs e)
    {
      if (e.Key == AxKeys.Escape)
      {
        Hide();
        e.Handled = true;
      }
      base.OnKeyDown(e);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TTipForm"/> class.
    /// </summary>
    public TTipForm(Client client)
    {
      // GenerateItems must run before the step-count text block and UpdateTip below, since both
      // read m_TutorialItems.
      m_Client = client;

      // On hide, the visibility handler detaches the resize subscription added on the next line
      // and hides any callout.
      Host.AddVisibleChangedHandler(m_OnVisibleChanged);
      ((WPFControlsHost)m_Client.MainWindow).SizeChanged += m_MainWindow_SizeChanged;

      GenerateItems();

      // The main layout has three rows: the top bar, a text area that starts at 200 pixels, and
      // the button row.
      m_MainGrid = new Grid
      {
        RowDefinitions = new[] { GridLengthX.Auto, GridLengthX.Pixels(200, double.MinValue), GridLengthX.Auto },
        ColumnDefinitions = new[] { GridLengthX.Star },
        Margin = new Thickness(0, 0, 0, 0),
      };
      m_HeaderTextBlock = new MTextBlock("gsGettingStartedHeader",
        new HeaderFontAttribute(AppThemeManager.AppTheme.FormHeaderFontFamily, 18),
        AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, useSystemFont: true)
      {
        Margin = new Thickness(25, 4),
      };

      m_TitleTextBlock = new MTextBlock("gsHello", null,
        AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, useSystemFont: true)
      {
        Margin = new Thickness(25, 0, 25, 0),
      };

      m_DetailsTextBlock = new MTextBlock("gstTipsForm_Details", null,
        AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, useSystemFont: true)
      {
        Margin = new Thickness(25, 0, 25, 0),
      };

      m_ExtraInfoTextBlock = new MTextBlock("ClickTheHighlightedObject", AppThemeManager.AppTheme.SecondaryText.ToFontAttribute(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, useSystemFont: true)
      {
        Margin = new Thickness(25, 20, 0, 2),
      };

      // Four auto rows stack the header, the title/body text, the extra-info line and the details
      // text.
      var textGrid = new Grid
      {
        RowDefinitions = new[] { GridLengthX.Auto, GridLengthX.Auto, GridLengthX.Auto, GridLengthX.Auto },
        ColumnDefinitions = new[] { GridLengthX.Star },
      };
      textGrid.Children.AddRange(m_HeaderTextBlock, m_TitleTextBlock, m_ExtraInfoTextBlock, m_DetailsTextBlock);

      var actionDock = new Grid
      {
        RowDefinitions = new[] { GridLengthX.Auto },
        ColumnDefinitions = new[] { GridLengthX.Pixels(80, double.MinValue), GridLengthX.Star, GridLengthX.Auto },
        Margin = new Thickness(25, 20, 25, 20),
      };

      // The button's label comes from the "gsCancel" resource, but its click steps back one step.
      // UpdateTip hides it on the first step.
      m_BackButton = new Button(Quaratia.RP.Resources.Strings.GetString("gsCancel"), ControlSize.Regular, true, true, ControlContext.Panel)
      {
        Cursor = Cursors.Hand,
        Size = new AxSize(80, 30),
        CustomDrawType = CustomDrawType.RoundedRect,
        CanHaveFocus = false,
        IsTabStop = false,
      };
      m_BackButton.Click += m_BackButton_Click;
      m_NextButton = new Button(Quaratia.RP.Resources.Strings.GetString("gsNext"), ControlSize.Regular, true, true, ControlContext.Panel)
      {
        Cursor = Cursors.Hand,
        Size = new AxSize(80, 30),
        CustomDrawType = CustomDrawType.RoundedRectPrime,
        CanHaveFocus = false,
        IsTabStop = false,
      };
      m_NextButton.Click += m_NextButton_Click;
      // The resource key is built from the step count. With the 16 steps made by GenerateItems,
      // the key ends in "16".
      var totalTextBlock = new MTextBlock("gsTipsForm_S15Cr" + m_TutorialItems.Count, AppThemeManager.AppTheme.SecondaryText.ToFontAttribute(), AxStringAlignment.Near, AxStringAlignment.Center,
        ControlSize.Regular, true)
      {
        Margin = new Thickness(5, 11, 0, 0),
      };
      // An empty control sits between the two buttons so the star column pushes Next to the far
      // side.
      actionDock.Children.AddRange(m_BackButton, new AxControl(), m_NextButton);


      var innerGrid = new Grid
      {
        RowDefinitions = new[] { GridLengthX.Auto },
        ColumnDefinitions = new[] { GridLengthX.Auto, GridLengthX.Auto, GridLengthX.Star, GridLengthX.Auto },
        StyleName = "",
        Margin = new Thickness(0, 0, 12, 9)
      };

      var buttonStack = new Grid
      {
        RowDefinitions = new[] { GridLengthX.Auto },
        ColumnDefinitions = new[] { GridLengthX.Auto },
        Margin = new Thickness(0, 8, 0, 0)
      };

      // The theme decides the margin of the step-number block: a compact theme gets a tighter top
      // margin and a larger bottom one.
      var margin = ThemeHelper.UsesCompactMargins(AppThemeManager.Information.Theme)
        ? new Thickness(25, 2, 12, 2)
        : new Thickness(25, 3, 12, 1);

      m_CountTextBlock = new MTextBlock("gsAppClick",
        new HeaderFontAttribute(AppThemeManager.AppTheme.FormHeaderFontFamily, 13),
        AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, useSystemFont: true)
      {
        Margin = margin,
      };
      buttonStack.InsertTop(m_CountTextBlock, true);

      // The text comes from an empty resource key; the button is drawn as a close glyph and only
      // hides the form.
      var closeButton = new Button(Quaratia.RP.Resources.Strings.GetString(""), ControlSize.Regular, true, true, ControlContext.Panel)
      {
        Cursor = Cursors.Hand,
        Size = new AxSize(22, 22),
        CustomDrawType = CustomDrawType.Close,
        CornerRadius = 3,
        Margin = new Thickness(0, 6, 0, 4),
        CanHaveFocus = false,
        IsTabStop = false,
      };
      closeButton.Click += m_CloseButton_Click;

      innerGrid.Children.AddRange(buttonStack, totalTextBlock, new AxControl(), closeButton);

      m_MainGrid.Children.AddRange(innerGrid, textGrid, actionDock);

      // The width is fixed at 400 and resizing is switched off below, so the layout rows above
      // only grow downward.
      Width = 400;

      Content = m_MainGrid;
      
      MakeChild(true);
      ShowInTaskBar = false;
      Host.SetResizable(false);

      m_BodyRun = new SelectFontAttribute("Arial", false) { FontSize = AppThemeManager.AppTheme.FontSizeSmallMedium, LineSpacing = 12 };
      m_SecondaryRun = new SelectFontAttribute("Arial", false) { FontSize = AppThemeManager.AppTheme.FontSizeSmallMedium, LineSpacing = 12, ForeGroundFill = new SolidColorBrush(AxColor.FromRgb(130, 130, 130)) };
      m_LinkRun = new SelectFontAttribute("Arial", false) { FontSize = AppThemeManager.AppTheme.FontSizeSmallMedium, LineSpacing = 12, ForeGroundFill = new SolidColorBrush(HtmlEditor.Instance.LinkMouseoverColor) };
      m_IndexCount = 0;

      // Shows step 0 at once, so the form already holds content before it is first made visible.
      UpdateTip();
    }

    private void m_OnVisibleChanged(object sender, EventArgs e)
    {
      // When hidden, the form stops following main-window resizes and hides the current callout,
      // so no callout stays visible without the form.
      if (!Host.Visible)
      {
        ((WPFControlsHost)m_Client.MainWindow).SizeChanged -= m_MainWindow_SizeChanged;
        m_CallOutForm?.Hide();
        return;
      }
      // Each time the form becomes visible, the reset-view preference is set and the reset layout
      // is applied.
      m_Client.Preferences.ResetView.Info.Value = true;
      LayoutManager.Instance.ApplyResetView();
    }


    /// <summary>
    /// Shows/Hides and updates text
    /// </summary>
    private void UpdateTip()
    {
      // Reached after Next is pressed on the last step (index 15 of 16). The form hides, and
      // m_IndexCount stays at the count.
      if (m_IndexCount >= m_TutorialItems.Count)
      {
        Hide();
        return;
      }

      // The completion flag is set as soon as the last step is shown, not when the user leaves it.
      if (m_IndexCount == m_TutorialItems.Count-1)
      {
        UserPreferences.Instance.CompletedGettingStarted = true;
      }

      // The previous step's callout is hidden before any new one is created further down.
      m_CallOutForm?.Hide();
      // Passes the current index together with the range 0 to Count-1.
      UsageTracker.SetTutorialCount(m_IndexCount, 0, m_TutorialItems.Count - 1);


      // Steps with a callout offset (1–3, 5–9 and 13) reset the view first, so the panel the
      // callout points at is in its reset position.
      if (GetPullpoint(m_IndexCount) != AxPoint.Null)
      {
        m_Client.Preferences.ResetView.Info.Value = true;
        BaseApp.Instance.FormResetView();
      }

      // The visibility, text and row-size changes below are made inside one deferred-layout scope.
      using (DeferLayout(true))
      {
        // Back is hidden on step 0, so the Back button cannot push the index below zero.
        m_BackButton.Visible = m_IndexCount != 0;
        // Steps 9, 10 and 11 get a 230-pixel row; every other step uses 190, replacing the initial
        // 200.
        m_MainGrid.RowDefinitionAt(m_HeaderTextBlock.GridRow).Size = m_IndexCount == 9 || m_IndexCount == 10 || m_IndexCount == 11 ? 230 : 190;

        // The last step relabels Next with the start-editing string. Pressing it then moves past
        // the end and hides the form.
        m_NextButton.Text = m_IndexCount == m_TutorialItems.Count - 1 ? Resources.Strings.GetString("gsLauncherStartEditing") : Resources.Strings.GetString("gsNext");
        
        var currentStep = m_TutorialItems[m_IndexCount];

        // When a step's ExtraInfo is null or empty, both the extra-info line and the details block
        // are hidden. In the built list this holds for steps 6, 8, 12, 14 and 15.
        var hasExtraInfo = !string.IsNullOrEmpty(currentStep.ExtraInfo);
        m_DetailsTextBlock.Visible = hasExtraInfo;
        m_ExtraInfoTextBlock.Visible = hasExtraInfo;

        m_HeaderTextBlock.Text = currentStep.Title;
        // Only the last step mixes the body and link fonts in its text; every other step uses a
        // single body run.
        if (m_IndexCount != m_TutorialItems.Count - 1)
          m_TitleTextBlock.AttributedString = ApplyFontRuns.CreateFromRuns(currentStep.Details, m_BodyRun);
        else
          m_TitleTextBlock.SetTextWithMultipleFonts(currentStep.Details, m_BodyRun, m_LinkRun);

        // The block created with the "ClickTheHighlightedObject" text is overwritten with the
        // step's Link(), and the details block shows the step's ExtraInfo.
        m_ExtraInfoTextBlock.Text = currentStep.Link();
        m_DetailsTextBlock.AttributedString = ApplyFontRuns.CreateFromRuns(currentStep.ExtraInfo, m_SecondaryRun);
        // The displayed number is one-based: index 0 shows "1".
        m_CountTextBlock.Text = (m_IndexCount+1).ToString();
      }

      // A page is needed when none is active, or on step 2 when the active page's type name is not
      // "ReferencePage". In either case the first page id is activated.
      if (m_Client.GetActivePage() == null || (m_IndexCount == 2 && m_Client.GetActivePage().TypeName != "ReferencePage"))
      {
        // When the sitemap has no pages, one is created at the root with a localized name, and an
        // open sitemap manager view is refreshed so it lists the page.
        if (m_Client.Project.Sitemap.Tree.IsEmpty())
        {
          var siteMapNode = m_Client.Project.Sitemap.CreatePage(null, m_Client.Project.Sitemap.Tree, 0, Guid.NewGuid());
          m_Client.Project.Sitemap.SetName(siteMapNode, Quaratia.RP.Resources.Strings.GetString("gsGettingStartedToDo"));
          var spmv = m_Client.OpenForms.OfType<SitemapManagerView>().FirstOrDefault();
          if (spmv != null)
          {
            spmv.UpdateTree();
          }
        }

        var id = m_Client.Project.GetPageIds(false).First();
        m_Client.SetActivePageView(id, default(Guid), false);
      }

      AxControl activeView = null;
      // Cases 1, 2, 3, 9 and 13 choose a panel to point a callout at. Cases 5, 6, 10 and 11 toggle
      // annotation mode, and 7 and 8 make sure the interactions editor is shown. Steps 0, 4, 12,
      // 14 and 15 do nothing here. Each visit to a toggling case flips the mode again, including
      // visits made by going Back.
      switch (m_IndexCount)
      {
        case 1:
          var smv = m_Client.OpenForms.OfType<SitemapManagerView>().FirstOrDefault();
          if (smv != null)
          {
            activeView = smv.DockControls.First();
          }
          break;
        // Clears the diagram focus before the page style editor is shown and highlighted.
        case 2:
          ((Document) m_Client.DiagramEditor).SetFocus(null, false, true);
          m_Client.Preferences.ShowPageStyleEditor.Info.Value = true;
          var pstylev = m_Client.OpenForms.OfType<PageStyleEditorView>().FirstOrDefault();
          if (pstylev != null)
          {
            activeView = pstylev.StyleEditorControl;
          }
          break;
        case 3:
          var wesv = m_Client.OpenForms.OfType<WidgetEditorAndStylerView>().FirstOrDefault();
          if (wesv != null)
          {
            activeView = wesv.DockControls.First();
          }
          break;

        case 5:
          ((Document) m_Client.DiagramEditor).ToggleAnnotationMode();
          m_Client.Preferences.ShowAnnotationsEditor.Info.Value = true;
          break;

        case 6:
          ((Document)m_Client.DiagramEditor).ToggleAnnotationMode();
          m_Client.Preferences.ShowAnnotationsOrganizerView.Info.Value = true;
          break;

        case 7:
          // The preference is only written when it is currently false.
          if (!(bool) m_Client.Preferences.ShowWidgetInteractionsEditor.Info.Value)
            m_Client.Preferences.ShowWidgetInteractionsEditor.Info.Value = true;
          break;

        case 8:
          if (!(bool) m_Client.Preferences.ShowWidgetInteractionsEditor.Info.Value)
            m_Client.Preferences.ShowWidgetInteractionsEditor.Info.Value = true;
          break;

        case 9:
          wesv = m_Client.OpenForms.OfType<WidgetEditorAndStylerView>().FirstOrDefault();
          if (wesv != null)
          {
            activeView = wesv.DockControls.First();
          }
          break;
        // Suppresses applying the page style before annotation mode is toggled.
        case 10:
          ((Document) m_Client.DiagramEditor).SuppressApplyPageStyle();
          ((Document) m_Client.DiagramEditor).ToggleAnnotationMode();
          break;

        case 11:
          ((Document) m_Client.DiagramEditor).ToggleAnnotationMode();
          break;

        case 13:
          var nsw = m_Client.OpenForms.OfType<NotesSocialView>().FirstOrDefault();
          if (nsw != null)
          {
            activeView = nsw.DockControls.First();
          }
          break;
      }
      // A callout appears only when an open view was found for the step. Its text is the one-based
      // step number.
      if (activeView != null)
      {
        PopupHighlight((m_IndexCount+1).ToString(), activeView, PopupShape.ArrowDown);
      }
    }


    /// <summary>
    /// Gets the pullpoint.
    /// </summary>
    /// <param name="stage">The stage.</param>
    /// <returns></returns>
    private AxPoint GetPullpoint(int stage)
    {
      // The offsets are added to the target control's Location before conversion to screen
      // coordinates. For example, step 2 adds (20, 65), so a control at (100, 10) gives (120, 75).
      // Steps 4, 10, 11, 12 and any index not listed return Null, which in UpdateTip also means no
      // view reset.
      switch (stage)
      {
        case 1:
          return new AxPoint(-5, -35);
        case 2:
          return new AxPoint(20, 65);
        case 3:
          return new AxPoint(-50, -30);
        case 4:
          return AxPoint.Null;
        case 5:
          return new AxPoint(100, 0);
        case 6:
          return new AxPoint(30, -40);
        case 7:
          return new AxPoint(-2, -30);
        case 8:
          return new AxPoint(-50, -30);
        case 9:
          return new AxPoint(-50, -30);
        case 10:
          return AxPoint.Null;
        case 11:
          return AxPoint.Null;
        case 12:
          return AxPoint.Null;
        case 13:
          return new AxPoint(-50, -30);
        default:
          return AxPoint.Null;
      }
    }


    /// <summary>
    /// Generates the items.
    /// </summary>
    private void GenerateItems()
    {
      // Builds a new list on every call. The order of the Add calls fixes the step index the
      // switch cases in UpdateTip and GetPullpoint rely on.
      m_TutorialItems = new List<TutorialItem>();

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_ETj5"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_4jkr"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Lbln"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_R1kq")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EvVo"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EwV3"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EwgQ"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EwhE")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step3_Title"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step3_Details"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step3_ExtraInfo"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step3_Link")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step4_Title"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step4_Details"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step4_ExtraInfo"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step4_Link")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step5_Title"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step5_Details"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step5_ExtraInfo"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step5_Link")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step6_Title"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step6_Details"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKNU"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step6_Link")));

      // Step 6 has two empty strings, as do steps 8, 12, 14 and 15.
      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKAc"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKAw"),
         string.Empty,
        string.Empty));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKBz"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKCE"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKC0"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKDG")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step9_Title"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step9_Details"),
        string.Empty,
        string.Empty));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKEQ"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKEd"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKGs"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKG0")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKII"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKIs"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKJ0"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKJ2")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKKG"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKNG"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKNU"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_EKN0")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_pLR0"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_pLRQ"),
        string.Empty,
        string.Empty));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_pLRr"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_pLSA"),
        Resources.Strings.GetString("gsTipsForm_pLSP"),
        Resources.Strings.GetString("gsTipsForm_pLSm")));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_JlgA"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_JlgV"),
        string.Empty,
        string.Empty));

      m_TutorialItems.Add(new TutorialItem(
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_JlhO"),
        Quaratia.RP.Resources.Strings.GetString("gsTipsForm_Step16_Details"),
        string.Empty,
        string.Empty));
    }


    /// <summary>
    /// Handles the Click event of the close button.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Quaratia.RP.Client.Events.Button.ClickEventArgs"/> instance containing the event data.</param>
    private void m_CloseButton_Click(object sender, Quaratia.RP.Client.Events.Button.ClickEventArgs e)
    {
      // Closing only hides the form; m_IndexCount keeps its current step.
      Hide();
    }


    /// <summary>
    /// Handles the Click event of the m_NextButton control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Quaratia.RP.Client.Events.Button.ClickEventArgs"/> instance containing the event data.</param>
    private void m_NextButton_Click(object sender, Quaratia.RP.Client.Events.Button.ClickEventArgs e)
    {
      // UpdateTip handles an index equal to the step count by hiding the form, so no range check
      // is needed here.
      m_IndexCount++;
      UpdateTip();
    }


    /// <summary>
    /// Handles the Click event of the m_BackButton control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Quaratia.RP.Client.Events.Button.ClickEventArgs"/> instance containing the event data.</param>
    private void m_BackButton_Click(object sender, Quaratia.RP.Client.Events.Button.ClickEventArgs e)
    {
      // The button is hidden on step 0, which keeps this decrement at zero or above.
      m_IndexCount--;
      UpdateTip();
    }

    /// <summary>
    /// Puts a little callout pointing to an element.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="control">The control.</param>
    /// <param name="shape">The shape.</param>
    private void PopupHighlight(string text, AxControl control, PopupShape shape = PopupShape.ArrowDown)
    {
      // A new callout window is made for each highlight. It is owned by the main window and
      // anchored to the control, and the resize handler reuses that anchor.
      m_CallOutForm = new Quaratia.RP.Client.Controls.TitledChatWindow(text, shape);
      m_CallOutForm.Host.SetOwner(m_Client.MainWindow);
      m_CallOutForm.Host.Anchor = control;
      // Uses the same offset of the current step that the resize handler uses, so both place the
      // callout at the same relative spot.
      m_CallOutForm.Show(control.PointToScreen(control.Location + GetPullpoint(m_IndexCount)));
    }


    private void m_MainWindow_SizeChanged(object sender, EventArgs e)
    {
      // Does nothing unless a callout exists and is visible.
      if (m_CallOutForm == null || !m_CallOutForm.Visible)
        return;
      var anchor = m_CallOutForm.Host.Anchor;
      // Recomputes the position from the stored anchor and the current step's offset, with the
      // same formula PopupHighlight uses.
      m_CallOutForm.Host.UpdateLocation(anchor.PointToScreen(anchor.Location + GetPullpoint(m_IndexCount)));
    }
  }
}
