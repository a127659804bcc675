/*
 * Builds an import page whose content grid stacks a header (title and description labels), a
 * middle row for the current step control, and a bottom body grid holding a back button, a text
 * box and a right-aligned strip of cancel, skip and next buttons. Navigation buttons hand control
 * to the generator, and its change handlers call back into ShowStep and UpdateButtons. ShowStep
 * swaps the step control in row 1 and refreshes the header from it. BuildLayout must run before
 * ShowStep, because ShowStep adds to contentGrid and sets the labels, back button and text box
 * that BuildLayout creates.
 */
using Ahc;
using AWp;
using cwp;
using eCr;
using fraD;
using Quaratia.Platform.Controls;
using P57;
using P7V;
using qWs;
using System;
using mEc;
using Qw3;
using sO9;
using sWC;
using GridDefinitions;
using NrVy;
using LOj;
using Quaratia.Client.Import;
using QuaratiaRPHelper.RPComponents.Views;
using System.Collections.Generic;
using GridCells;

namespace uhi
{
  /// <summary>
  /// Page that hosts the steps of an import, with title, description and navigation buttons
  /// </summary>
  public class dhX : hEL
  {
    private readonly string initialText;

    private readonly ihC.rhO generator;

    private kwG currentStep;

    private GridDefinitions.GridDefinition contentGrid;

    private MCy titleLabel;

    private MCy descriptionLabel;

    private MWO backButton;

    private XOw textBox;

    private CancelButton skipButton;

    private OkButton nextButton;

    private void BuildLayout()
    {
      // Row sizes Fit, Star, Fit: the header sits in row 0, the step control in the stretching row
      // 1 (set in ShowStep), and bodyGrid in row 2 (set below).
      GridDefinitions.GridDefinition tCU = contentGrid = new GridDefinitions.GridDefinition();
      tCU.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
      tCU.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
      tCU.eYjO(15.0);
      AwM headerPanel = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
      headerPanel.NYxC(hEL.L7Nx);
      titleLabel = new MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
      MCy mCy2 = descriptionLabel = new MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
      mCy2.fqBU(Quaratia.Platform.ControlSize.Small);
      GridDefinitions.GridDefinition bodyGrid = new GridDefinitions.GridDefinition();
      bodyGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
      bodyGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
      // Without this row index, bodyGrid would share row 0 with the header panel.
      Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(bodyGrid, GridCellArea.Row, 2);
      backButton = new WWM(DfF.nf1.i2JE(xraI.qESJ(93624)));
      backButton.eYmH(OnBackClick);
      XOw xOw = textBox = new XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      xOw.Text = initialText;
      xOw.eqvX(OnTextChanged);
      CancelButton mWG = skipButton = new CancelButton();
      mWG.Text = DfF.nf1.i2JE(xraI.qESJ(93650));
      mWG.AutoWidth = true;
      mWG.eYmH(OnSkipClick);
      OkButton oWu = nextButton = new OkButton();
      oWu.Text = DfF.nf1.i2JE(xraI.qESJ(93670));
      oWu.AutoWidth = true;
      oWu.eYmH(OnNextClick);
      DWP dWP = new DWP(DfF.nf1.i2JE(xraI.qESJ(68598)));
      dWP.eYmH(OnCancelClick);
      sO9.UIBase sOR = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(prKz));
      sOR.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      sOR.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
      // If the page's right padding is nonzero, the button host gets prKz.Enpm(); otherwise it
      // gets M7Nm.
      NrVy.prKz padding = Padding;
      NrVy.prKz padding2;
      if (padding.Right != 0.0)
      {
        padding2 = NrVy.prKz.Enpm();
      }
      else
      {
        padding2 = M7Nm;
      }
      sOR.PYL2(padding2);
      GridDefinitions.GridDefinition buttonGrid = new GridDefinitions.GridDefinition();
      buttonGrid.eYjO(10.0);
      buttonGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
      buttonGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
      buttonGrid.LYU6(new kwG[] { dWP, skipButton, nextButton });
      sOR.lYUx(buttonGrid, true);
      // bodyGrid columns are Fit, Fit, Star, so the button host takes the remaining width, and its
      // Far alignment pushes the three buttons to the right edge.
      bodyGrid.LYU6(new kwG[] { backButton, textBox, sOR });
      headerPanel.LYU6(new kwG[] { titleLabel, descriptionLabel });
      contentGrid.LYU6(new kwG[] { headerPanel, bodyGrid });
      Content = contentGrid;
    }

    private void OnStepChanged(object sender, EventArgs e)
    {
      ShowStep();
    }

    private void OnStateChanged(object sender, EventArgs e)
    {
      UpdateButtons();
    }

    private void OnCloseRequested(object sender, EventArgs e)
    {
      D7NI().Ok();
    }

    private void UpdateButtons()
    {
      QuaratiaRPHelper.RPComponents.Views.OkButton button = nextButton;
      string text;
      // The next button shows one label on intermediate steps and a different one once the
      // generator reports ImportSteps.Finish.
      if (generator.B7Fk() != ImportSteps.Finish)
      {
        text = DfF.nf1.i2JE(xraI.qESJ(93670));
      }
      else
      {
        text = DfF.nf1.i2JE(xraI.qESJ(93682));
      }
      button.Text = text;
      nextButton.VYLW(generator.X7F9());
      skipButton.Visible = generator.x7FU();
    }

    private void ShowStep()
    {
      // The old step is disposed and removed before the new one is fetched, so row 1 holds at most
      // one step control between calls.
      if (currentStep != null)
      {
        currentStep.Dispose();
        contentGrid.nFrK(currentStep);
      }
      currentStep = generator.j73e();
      Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(currentStep, GridCellArea.Row, 1);
      contentGrid.lYUx(currentStep, true);
      // The text box is hidden again on every step change, whatever its state before.
      backButton.Visible = generator.t7SG();
      textBox.Visible = false;
      // The step control must implement IhL, or this cast throws InvalidCastException.
      titleLabel.Text = ((IhL)currentStep).Title.ToUpper();
      descriptionLabel.Text = ((IhL)currentStep).Description;
    }

    private void OnKeyDown(object sender, y7K e)
    {
      // Enter reuses the next-button path with null event args, then CqFz(true) is called on the
      // key event.
      if (e.sqFb() == Quaratia.Constants.AxKeys.Enter)
      {
        OnNextClick(sender, null);
        e.CqFz(true);
      }
    }

    /// <summary>
    /// Edits to the text box trigger nothing here.
    /// </summary>
    private void OnTextChanged(object sender, EventArgs e)
    {
    }

    private void OnBackClick(object sender, H55 e)
    {
      ((IhL)currentStep).CFwU();
      // Each navigation handler calls CFwU on the current step before asking the generator to
      // move, so the step acts before it is replaced.
      generator.G73c();
    }

    private void OnSkipClick(object sender, H55 e)
    {
      ((IhL)currentStep).CFwU();
      generator.Y73E();
    }

    private void OnNextClick(object sender, H55 e)
    {
      ((IhL)currentStep).CFwU();
      generator.I73I();
    }

    private void OnCancelClick(object sender, H55 e)
    {
      // Cancel ends the page through D7NI().Cancel, while OnCloseRequested ends it through
      // D7NI().Ok.
      D7NI().Cancel();
    }
  }
}
