/*
 * Shows a fixed-width, topmost popup that walks the user through a list of localized
 * getting-started steps, one at a time. The constructor builds the step list first, then the
 * header, body and button grids, then the text styles, and finally shows step zero. Back and
 * Continue move CurrentStep by one and call ShowCurrentStep. ShowCurrentStep refreshes the labels,
 * may create or open a page, changes panels and selection in the main window, and for some steps
 * anchors a numbered tooltip to a pane control. The same per-step offset is applied again when the
 * host window resizes, so the tooltip stays beside its anchor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.GUI.Controls;
using Quaratia.GUI.Controls.Basic;
using Quaratia.Helpers;
using Quaratia.MainWindow;
using Quaratia.Messaging;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Localization;
using AxColor = global::XrKJ.WrKo;
using Size = global::Geometry.Size2D;
using AxFont = global::orKY.DrKi;
using TextHelper = global::MelsaVan.StringExtensions;
using Label = global::Quaratia.Platform.UI.Controls.Label;


namespace Quaratia.GettingStarted
{
   
   public class GettingStartedPopup : WindowMaster
   {
      private readonly LabelAttributes LabelFont;
      private readonly LabelAttributes LabelFontSmall;
      private readonly LabelAttributes LabelFontLink;
      private readonly HGrid LayoutGrid;
      private readonly Label EntryTitle;
      private readonly Label EntryText;
      private readonly Label TaskTitleLabel;
      private readonly Label TaskTextLabel;
      private readonly Button BackButton;
      private readonly Button ContinueButton;
      private readonly Label StepNumberLabel;
      /// <summary>
      /// Built once by CreateSteps with sixteen entries; CurrentStep indexes it from zero, and both
      /// the step-count label and the last-step checks read its Count.
      /// </summary>
      private List<GettingStartedStep> Steps;
      /// <summary>
      /// Zero-based; shown to the user as CurrentStep + 1 in StepNumberLabel and in the tooltip
      /// text. ShowCurrentStep hides the popup once it reaches Steps.Count.
      /// </summary>
      private int CurrentStep;
      /// <summary>
      /// Tooltip for the current step, or null until a step has anchored one; ShowTooltip replaces
      /// it with a new window each time it runs.
      /// </summary>
      private WindowMaster Tooltip;
      private readonly GuiMainMaster MasterClient;

      public GuiMainMaster Client
      {
         get { return MasterClient; }
      }

      public GettingStartedPopup(GuiMainMaster client)
      {
         this.MasterClient = client;
         // Both handlers are attached before any step is shown; the size handler is detached in
         // OnVisibleChanged when the popup is hidden. The cast below expects the client's window
         // to be a MainForm.
         NativeWindow.AddVisibleChangedHandler(OnVisibleChanged);
         ((MainForm)Client.GetWindow()).SizeChanged += OnHostWindowSizeChanged;
         
         CreateSteps();      // fills out Steps, the list of entries in popup sequence
         
         // create popup
         EntryTitle = new Label(StringTable.Get(119010), new AxFont(AppPlatform.Fonts().DefaultFamily(), 18), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
         {
            Margin = new Thickness(25, 4)
         };

         EntryText = new Label(StringTable.Get(119024), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
         {
            Margin = new Thickness(25, 0, 25, 0)
         };

         TaskTextLabel = new Label(StringTable.Get(119046), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
         {
            Margin = new Thickness(25, 0, 25, 0)
         };

         TaskTitleLabel = new Label(StringTable.Get(119070), AppPlatform.Fonts().Small().Bold(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
         {
            Margin = new Thickness(25, 20, 0, 2)
         };

         var content = new HGrid
         {
            RowDefinitions = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto },
            ColumnDefinitions = new[] { GridSizing.GridSize.Star },
            Children = { EntryTitle, EntryText, TaskTitleLabel, TaskTextLabel }
         };

         BackButton = new Button(Localizer.Translate(StringTable.Get(119084)), ControlSize.Regular, true, true, ControlContext.Panel)
         {
            IsDefault = false,
            IsEscape = false,
            CustomDraw = CustomDrawType.RoundedRect,
            MinSize = new Size(80, 30),
            Cursor = AxCursors.Hand()
         };
         BackButton.Click += OnBackClick;

         ContinueButton = new Button(Localizer.Translate(StringTable.Get(119096)), ControlSize.Regular, true, true, ControlContext.Panel)
         {
            IsDefault = false,
            IsEscape = false,
            CustomDraw = CustomDrawType.RoundedRectPrime,
            MinSize = new Size(80, 30),
            Cursor = AxCursors.Hand()
         };
         ContinueButton.Click += OnContinueClick;

         // Reads Steps.Count, so CreateSteps must already have run; the total shown here is fixed
         // at construction and never updated.
         var stepCountLabel = new Label(StringTable.Get(119108) + Steps.Count.ToString(), AppPlatform.Fonts().Small().Bold(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
         {
            Margin = new Thickness(5, 11, 0, 0)
         };

         // Back sits in a fixed 80-unit column, a new Qw3.kwG fills the star column, and Continue
         // is sized to its content, so Continue keeps its place while Back is hidden.
         var buttons = new HGrid
         {
            RowDefinitions = new[] { GridSizing.GridSize.Auto },
            ColumnDefinitions = new[] { GridSizing.GridSize.Absolute(80, double.MinValue), GridSizing.GridSize.Star, GridSizing.GridSize.Auto },
            Margin = new Thickness(25, 20, 25, 20),
            Children = { BackButton, new Qw3.kwG(), ContinueButton }
         };

         var stepNumberGrid = new HGrid
         {
            RowDefinitions = new[] { GridSizing.GridSize.Auto },
            ColumnDefinitions = new[] { GridSizing.GridSize.Auto },
            Margin = new Thickness(0, 8, 0, 0)
         };

         // Mac gets one unit less top padding and one unit more bottom padding; the total vertical
         // margin is 4 on both platforms.
         Thickness stepNumberMargin = PlatformHelper.IsMac(AppPlatform.Information.OperatingSystem())
            ? new Thickness(25, 2, 12, 2)
            : new Thickness(25, 3, 12, 1);

         StepNumberLabel = new Label(StringTable.Get(119118), new AxFont(AppPlatform.Fonts().DefaultFamily(), 13), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
         {
            Margin = stepNumberMargin
         };
         stepNumberGrid.AddChild(StepNumberLabel, true);

         var closeButton = new Button(Localizer.Translate(StringTable.Get(57200)), ControlSize.Regular, true, true, ControlContext.Panel)
         {
            IsDefault = false,
            IsEscape = false,
            CustomDraw = CustomDrawType.Close,
            IconInset = 3,
            MinSize = new Size(22, 22),
            Margin = new Thickness(0, 6, 0, 4),
            Cursor = AxCursors.Hand()
         };
         closeButton.Click += OnCloseClick;

         // Header row: step number, total step count, a new Qw3.kwG in the star column, then the
         // close button at the right.
         var header = new HGrid
         {
            RowDefinitions = new[] { GridSizing.GridSize.Auto },
            ColumnDefinitions = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Auto },
            StyleName = StringTable.Get(31036),
            Margin = new Thickness(0, 0, 12, 9),
            Children = { stepNumberGrid, stepCountLabel, new Qw3.kwG(), closeButton }
         };

         // Stacks the header, body and buttons. The body row starts at an absolute 200, and
         // ShowCurrentStep later resizes the row found through EntryTitle's row index.
         LayoutGrid = new HGrid
         {
            RowDefinitions = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Absolute(200, double.MinValue), GridSizing.GridSize.Auto },
            ColumnDefinitions = new[] { GridSizing.GridSize.Star },
            Margin = new Thickness(0, 0, 0, 0),
            Children = { header, content, buttons }
         };

         Width = 400;
         Content = LayoutGrid;
         SetTopmost(true);
         SetResizable(false);
         // The popup window itself is set not to be activatable, while it stays topmost and fixed
         // in size.
         NativeWindow.SetActivatable(false);

         // The three text styles are created after the layout, but they must exist before the
         // ShowCurrentStep call below, which formats the step text and task text with them.
         LabelFont = new LabelAttributes(StringTable.Get(119124), false)
         {
            FontSize = AppPlatform.Fonts().DefaultSize(),
            LineSpacing = 12
         };

         LabelFontSmall = new LabelAttributes(StringTable.Get(119152), false)
         {
            FontSize = AppPlatform.Fonts().DefaultSize(),
            LineSpacing = 12,
            ForeGroundFill = new SolidColorFill(AxColor.FromRgb(130, 130, 130))
         };

         LabelFontLink = new LabelAttributes(StringTable.Get(119186), false)
         {
            FontSize = AppPlatform.Fonts().DefaultSize(),
            LineSpacing = 12,
            ForeGroundFill = new SolidColorFill(LookAndFeelKit.GetTheme().LinkMouseoverColor)
         };

         // Starts at the first step; because CurrentStep is 0, ShowCurrentStep hides the Back
         // button.
         CurrentStep = 0;
         ShowCurrentStep();
     }
      
      protected internal override void OnKeyDown(KeyEventArgs e)
      {
       // Escape hides the popup and marks the key handled, but the event is still passed to the
       // base handler afterwards.
       if (e.Key == AxKeys.Escape)
       {
        Hide();
        e.Handled = true;
       }
       base.OnKeyDown(e);
      }

   private void OnVisibleChanged(object sender, EventArgs e)
   {
      // On show, the code requests a view reset and invalidates the render loop so the main view
      // redraws; the hide branch below is skipped.
      if (NativeWindow.Visible)
      {
         Client.GetViewSettings().ResetView.Info.Value = true;
         RenderLoop.Current().Invalidate();
         return;
      }

      ((MainForm)Client.GetWindow()).SizeChanged -= OnHostWindowSizeChanged;
      // The host resize handler has just been detached, so the tooltip is no longer repositioned
      // after this point, and the tooltip window is hidden as well.
      if (Tooltip != null) Tooltip.Hide();
   }
      
   /// <summary>
   /// Maps a zero-based step index to an offset added to the tooltip target's Location. Steps 4,
   /// 10, 11 and 12, and any index outside 1 to 13 (including 0), return AxVector.Empty, and
   /// ShowCurrentStep then skips the view reset. For example, step 2 adds (20, 65) to the style
   /// control's Location.
   /// </summary>
   private AxVector GetTooltipOffset(int step)
   {
      switch (step)
      {
        case 1:
        {
            return new AxVector(-5, -35);
        }
        case 2:
        {
            return new AxVector(20, 65);
        }
        case 3:
        {
            return new AxVector(-50, -30);
        }
        case 4:
        {
            return AxVector.Empty;
        }
        case 5:
        {
            return new AxVector(100, 0);
        }
        case 6:
        {
            return new AxVector(30, -40);
        }
        case 7:
        {
            return new AxVector(-2, -30);
        }
        case 8:
        {
            return new AxVector(-50, -30);
        }
        case 9:
        {
            return new AxVector(-50, -30);
        }
        case 10:
        {
            return AxVector.Empty;
        }
        case 11:
        {
            return AxVector.Empty;
        }
        case 12:
        {
            return AxVector.Empty;
        }
        case 13:
        {
            return new AxVector(-50, -30);
        }
        default:
        {
            return AxVector.Empty;
        }
      }
   }

   // The function that fills out the details for the getting started process. Called at the start only, before user input. 
   private void CreateSteps()
   {
    // Sixteen steps are added. Steps 6, 8, 12, 14 and 15 pass empty strings as their last two
    // arguments, and ShowCurrentStep hides the task labels when a step's task text is empty. Steps
    // 5 and 11 reuse the same string table entry for their third argument.
    Steps = new List<GettingStartedStep>();

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(119248)),
                                      Localizer.Translate(StringTable.Get(119288)),
                                      Localizer.Translate(StringTable.Get(119608)),
                                      Localizer.Translate(StringTable.Get(119622))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(119718)),
                                      Localizer.Translate(StringTable.Get(119760)),
                                      Localizer.Translate(StringTable.Get(120040)),
                                      Localizer.Translate(StringTable.Get(120062))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(120478)),
                                      Localizer.Translate(StringTable.Get(120510)),
                                      Localizer.Translate(StringTable.Get(120760)),
                                      Localizer.Translate(StringTable.Get(120784))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(121096)),
                                      Localizer.Translate(StringTable.Get(121124)),
                                      Localizer.Translate(StringTable.Get(121284)),
                                      Localizer.Translate(StringTable.Get(121308))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(121586)),
                                      Localizer.Translate(StringTable.Get(121622)),
                                      Localizer.Translate(StringTable.Get(121784)),
                                      Localizer.Translate(StringTable.Get(121814))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(122004)),
                                      Localizer.Translate(StringTable.Get(122028)),
                                      Localizer.Translate(StringTable.Get(122354)),
                                      Localizer.Translate(StringTable.Get(122366))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(122508)),
                                      Localizer.Translate(StringTable.Get(122538)), "", ""));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(123042)),
                                      Localizer.Translate(StringTable.Get(123060)),
                                      Localizer.Translate(StringTable.Get(123390)),
                                      Localizer.Translate(StringTable.Get(123418))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(123634)),
                                      Localizer.Translate(StringTable.Get(123674)), "", ""));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(124260)),
                                      Localizer.Translate(StringTable.Get(124308)),
                                      Localizer.Translate(StringTable.Get(125010)),
                                      Localizer.Translate(StringTable.Get(125048))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(125356)),
                                      Localizer.Translate(StringTable.Get(125402)),
                                      Localizer.Translate(StringTable.Get(126114)),
                                      Localizer.Translate(StringTable.Get(126138))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(126346)),
                                      Localizer.Translate(StringTable.Get(126392)),
                                      Localizer.Translate(StringTable.Get(122354)),
                                      Localizer.Translate(StringTable.Get(126912))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(127138)),
                                      Localizer.Translate(StringTable.Get(127174)), "", ""));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(127882)),
                                      Localizer.Translate(StringTable.Get(127934)),
                                      Localizer.Translate(StringTable.Get(128328)),
                                      Localizer.Translate(StringTable.Get(128370))));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(128682)),
                                      Localizer.Translate(StringTable.Get(128706)), "", ""));

     Steps.Add(new GettingStartedStep(Localizer.Translate(StringTable.Get(129296)),
                                      Localizer.Translate(StringTable.Get(129322)), "", ""));
   }

      private void OnCloseClick(object sender, ButtonEventArgs e)
      {
       Hide();
      }

      private void ShowCurrentStep()
      {
       // Pressing Continue on the last step lands here: the popup hides and CurrentStep stays at
       // Steps.Count.
       if (CurrentStep >= Steps.Count) 
       { 
        Hide();
        return; 
       }

       // Simply reaching the last step marks the tour as completed in user settings, before the
       // final button is pressed.
       if (CurrentStep == Steps.Count - 1)
       { 
        UserSettings.CompletedGettingStarted = true; 
       }

      // The previous step's tooltip is hidden first, so it does not stay on screen next to the new
      // one.
      if (Tooltip != null) Tooltip.Hide();

      // Guards the index before Steps is read below; values at or above Count were already handled
      // above.
      RangeGuard.Check(CurrentStep, 0, Steps.Count - 1);

      // Steps with a non-empty tooltip offset request a view reset and process pending events, so
      // the reset is handled before the page, panes and selection are changed below.
      if (GetTooltipOffset(CurrentStep) != AxVector.Empty)
      {
       Client.GetViewSettings().ResetView.Info.Value = true;
       AppPlatform.ProcessPendingEvents();
      }
      
      using (DeferUpdates(true))
      {
        BackButton.Visible = CurrentStep != 0;

        var textRow = LayoutGrid.GetRow(EntryTitle.GetRowIndex());
        // Zero-based steps 9, 10 and 11 get a 230-unit row and all other steps get 190. For
        // example, CurrentStep 10 gives 230 and CurrentStep 8 gives 190.
        textRow.Size = CurrentStep != 9 && CurrentStep != 10 && CurrentStep != 11 ? 190 : 230;

        ContinueButton.Text = CurrentStep == Steps.Count - 1
           ? Localizer.Translate(StringTable.Get(119222))
           : Localizer.Translate(StringTable.Get(119096));

        var cl = Steps[CurrentStep];
        // Both task labels follow the task text: the steps built with empty strings hide the task
        // title together with the task text.
        bool taskVisible = !TextHelper.IsNullOrEmpty(cl.GetTaskText());
        TaskTextLabel.Visible = taskVisible;
        TaskTitleLabel.Visible = taskVisible;

        EntryTitle.Text = cl.Title;
        // Only the last step's text goes through SetLinkedText with the link style; every other
        // step is parsed as markup with LabelFont.
        if (CurrentStep != Steps.Count - 1)
         EntryText.AttributedString = AttributedText.FromMarkup(cl.GetText(), LabelFont);
        else
         EntryText.SetLinkedText(cl.GetText(), LabelFont, LabelFontLink);

        TaskTitleLabel.Text = cl.GetTaskTitle();
        TaskTextLabel.AttributedString = AttributedText.FromMarkup(cl.GetTaskText(), LabelFontSmall);

        StepNumberLabel.Text = (CurrentStep + 1).ToString();
      }

      // Because && binds tighter than ||, this block runs when there is no current page, or on
      // step 2 when the current page's TypeName differs from that string table entry.
      if (Client.GetCurrentPage() == null ||
          CurrentStep == 2 && Client.GetCurrentPage().TypeName != StringTable.Get(13500))
      {
       // An empty sitemap gets one new page at position 0 with a fresh Guid, which is then renamed
       // from the string table; the pages pane is refreshed if one is found.
       if (Client.GetDocument().Sitemap.Tree.IsEmpty())
       {
        var pageNode = Client.GetDocument().Sitemap.AddPage(null, Client.GetDocument().Sitemap.Tree, 0, Guid.NewGuid());
        Client.GetDocument().Sitemap.RenamePage(pageNode, Localizer.Translate(StringTable.Get(119236)));
        PagesPane nodeMenus = Client.GetPanes().OfType<PagesPane>().FirstOrDefault();
        if (nodeMenus != null)
        {
         nodeMenus.Refresh();
        }
       }
       // Opens the first page returned by GetPageGuids(false); LINQ First() throws if that
       // sequence is empty.
       Guid guid1 = Client.GetDocument().GetPageGuids(false).First();
       Client.OpenPage(guid1, default(Guid), false);
      }

      // Each case either picks a control to anchor the tooltip to or changes selection and panels.
      // iControl stays null for steps 0, 4 to 8, 10 to 12, 14 and 15, and also whenever the pane
      // being looked up is missing.
      Qw3.kwG iControl = null;
      switch (CurrentStep)
      {
       case 1:
        PagesPane pagesPane = Client.GetPanes().OfType<PagesPane>().FirstOrDefault();
        if (pagesPane != null) iControl = pagesPane.Controls.First();
        break;

       // Step 2 clears the diagram selection, turns on the page style editor and anchors the
       // tooltip to that pane's style control.
       case 2:
        ((DiagramEditorView)Client.DiagramEditor).SetSelection(null, false, true);
        Client.GetViewSettings().ShowPageStyleEditor.Info.Value = true;
        var pageStyleEditor = Client.GetPanes().OfType<StylePane>().FirstOrDefault();
        if (pageStyleEditor == null)
         break;
        iControl = pageStyleEditor.StyleControl;
        break;

       case 3:
        var w4 = Client.GetPanes().OfType<WidgetLibraryPane>().FirstOrDefault();
        if (w4 != null)
        {
         iControl = w4.Controls.First();
        }
        break;

       case 4:
        break;

       case 5:
        ((DiagramEditorView)Client.DiagramEditor).SelectFirstWidget();
        Client.GetViewSettings().ShowAnnotationsEditor.Info.Value = true;
        break;

       case 6:
        ((DiagramEditorView)Client.DiagramEditor).SelectFirstWidget();
        Client.GetViewSettings().ShowLeftPanel().Info.Value = true;
        break;

       case 7:
        // The right panel is switched on only when it is currently off; the cast expects the
        // setting's Value to hold a bool.
        if (!(bool)Client.GetViewSettings().ShowRightPanel().Info.Value)
         Client.GetViewSettings().ShowRightPanel().Info.Value = true;
        break;

       case 8:
        if (!(bool)Client.GetViewSettings().ShowRightPanel().Info.Value)
         Client.GetViewSettings().ShowRightPanel().Info.Value = true;
        break;

       case 9:
        w4 = Client.GetPanes().OfType<WidgetLibraryPane>().FirstOrDefault();
        if (w4 != null)
        {
         iControl = w4.Controls.First();
        }
        break;
        
       // The selection is cleared before the first widget is selected again.
       case 10:
        ((DiagramEditorView)Client.DiagramEditor).ClearSelection();
        ((DiagramEditorView)Client.DiagramEditor).SelectFirstWidget();
        break;

       case 11:
        ((DiagramEditorView)Client.DiagramEditor).SelectFirstWidget();
        break;

       case 12:
        break;

       case 13:
        ToolbarPane viewWidgetControl = Client.GetPanes().OfType<ToolbarPane>().FirstOrDefault();
        if (viewWidgetControl != null) iControl = viewWidgetControl.Controls.First();
        break;
      }
      
      // Without an anchor control, no tooltip is shown for this step.
      if (iControl == null)
       return;
      // The tooltip shows the same 1-based number as StepNumberLabel.
      ShowTooltip((CurrentStep + 1).ToString(), iControl, PopupShape.ArrowDown);
      }

      private void OnBackClick(object sender, ButtonEventArgs e)
      {
      // Back is hidden on step 0 by ShowCurrentStep, so this click does not normally take the
      // index below zero.
      CurrentStep--;
      ShowCurrentStep();
      }

      private void OnContinueClick(object sender, ButtonEventArgs e)
      {
      // Continue on the last step moves the index to Steps.Count, which makes ShowCurrentStep hide
      // the popup.
      CurrentStep++;
      ShowCurrentStep();
      }

   private void ShowTooltip(string text, Qw3.kwG target, PopupShape shape = PopupShape.ArrowDown)
   {
      // A new TooltipWindow is created on every call and replaces the Tooltip reference. It is
      // owned by the main window, anchored to the target, and placed at target.HYUR of the
      // target's Location plus the current step's offset.
      Tooltip = new TooltipWindow(text, shape);
      Tooltip.NativeWindow.SetOwner(Client.GetWindow());
      Tooltip.NativeWindow.SetAnchor(target);
      Tooltip.Show(target.HYUR(target.Location + GetTooltipOffset(CurrentStep)));
   }

   // Keeps the tooltip next to its target when the app window is resized
   private void OnHostWindowSizeChanged(object sender, EventArgs e) 
   {     
      // Skips when no tooltip exists or when it is hidden.
      if (Tooltip == null || !Tooltip.Visible) return;

      var anchor = Tooltip.NativeWindow.GetAnchor();
      // Recomputes the position from the stored anchor, using the same per-step offset as
      // ShowTooltip, converted through ToScreen.
      Tooltip.NativeWindow.SetLocation(anchor.ToScreen(anchor.Location + GetTooltipOffset(CurrentStep)));
   }   
}
}
