/*
 * Binds a sizing panel to the panel's Options object: a choice between fixed and percentage mode,
 * a percent entry and a preview. The percent is shown as a whole number but stored as a fraction,
 * so input is divided by 100 and display multiplies by 100 and rounds. Changing the mode or
 * assigning Configuration stores or reads the mode, sets the percent row's state and redraws the
 * preview from Options; editing the percent only stores it.
 */
using System;
using Quaratia.Localization;
using Thickness = global::Quaratia.RectD;
using Element = global::GnV.JnP;

namespace Quaratia.Options.Sizing {
public class SizingOptionsPanel:
  Panels.ConfigurationPanel {
  /// <summary>
  /// Holds both radio buttons and the percent row; its selection event drives the mode handler.
  /// </summary>
  private Controls.RadioGroup modeGroup;
  private Controls.RadioButton fixedOption;
  private Controls.RadioButton percentOption;
  /// <summary>
  /// Limited to 0 to 100, so the stored fraction runs from 0 to 1.
  /// </summary>
  private Controls.NumberBox percentBox;
  private Controls.SizingPreview preview;
  private Layout.StackPanel percentRow;
  private Layout.StackPanel rootStack;
  public SizingOptionsPanel() {
    Layout.StackPanel root=new Layout.StackPanel(true,0d,true,null);
    root.SetSpacing(Theming.Metrics.SectionSpacing);
    rootStack=root;
    Controls.HeaderLabel header=new Controls.HeaderLabel("");
    header.Text=Localizer.Translate(StringTable.Get(150742));
    modeGroup=new Controls.RadioGroup();
    modeGroup.AddSelectionChanged(new EventHandler<Controls.SelectionChangedArgs>(OnModeChanged));
    Layout.StackPanel optionsRow=new Layout.StackPanel(false,10d,true,null);
    Controls.RadioButton fixedButton=new Controls.RadioButton("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    fixedButton.Text=Localizer.Translate(StringTable.Get(150760));
    fixedOption=fixedButton;
    Controls.RadioButton percentButton=new Controls.RadioButton("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    percentButton.Text=Localizer.Translate(StringTable.Get(150790));
    percentOption=percentButton;
    percentRow=new Layout.StackPanel(false,4d,true,null);
    Controls.Label percentLabel=new Controls.Label("",null,Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true);
    percentLabel.Text=Localizer.Translate(StringTable.Get(150814));
    Controls.NumberBox numberBox=new Controls.NumberBox(true);
    numberBox.SetMinimum(0d);
    numberBox.SetMaximum(100d);
    numberBox.Width=30d;
    percentBox=numberBox;
    percentBox.AddValueChanged(new EventHandler(OnPercentChanged));
    percentRow.AddChildren(new Element[]{percentLabel,percentBox});
    optionsRow.AddChildren(new Element[]{fixedOption,percentOption,percentRow});
    modeGroup.SetContent(optionsRow,true);
    Controls.Label previewLabel=new Controls.Label("",null,Quaratia.Platform.AxStringAlignment.Near,Quaratia.Platform.AxStringAlignment.Center,Quaratia.Platform.ControlSize.Regular,true);
    previewLabel.Text=Localizer.Translate(StringTable.Get(150856));
    Controls.SizingPreview sizingPreview=new Controls.SizingPreview();
    sizingPreview.SetWidth(250d);
    sizingPreview.SetHeight(100d);
    sizingPreview.SetShowBorder(true);
    preview=sizingPreview;
    Layout.AlignmentBox previewHolder=new Layout.AlignmentBox(Quaratia.Platform.LayoutAlignment.Stretch,Quaratia.Platform.LayoutAlignment.Stretch,default(Thickness));
    previewHolder.VerticalAlignment=Quaratia.Platform.LayoutAlignment.Fit;
    previewHolder.HorizontalAlignment=Quaratia.Platform.LayoutAlignment.Fit;
    previewHolder.Content=preview;
    rootStack.AddChildren(new Element[]{header,modeGroup,previewLabel,previewHolder});
    Layout.AlignmentBox outer=new Layout.AlignmentBox(Quaratia.Platform.LayoutAlignment.Stretch,Quaratia.Platform.LayoutAlignment.Stretch,default(Thickness));
    outer.VerticalAlignment=Quaratia.Platform.LayoutAlignment.FitCenter;
    outer.HorizontalAlignment=Quaratia.Platform.LayoutAlignment.Fill;
    outer.Padding=Theming.Metrics.PanelPadding+new Thickness(-5d,0d,0d,0d);
    outer.Content=rootStack;
    Content=outer;
  }
  private void OnPercentChanged(object sender,EventArgs e) {
    // Stored as a fraction: entering 25 stores 0.25. The preview is not redrawn here.
    Options.SetPercent(percentBox.Value/100d);
  }
  private void OnModeChanged(object sender,Controls.SelectionChangedArgs e) {
    // The mode comes from the percentage radio button and is read back from Options to choose the
    // branch.
    Options.SetUsePercent(percentOption.Selected);
    if(Options.GetUsePercent()) {
      percentRow.SetEnabled(true);
      // Rounded to a whole number with midpoints going away from zero: a stored 0.125 gives 12.5,
      // shown as 13.
      percentBox.Value=(int)Numerics.MathHelper.Round(Options.GetPercent()*100d,0,MidpointRounding.AwayFromZero);
    } else {
      percentRow.SetEnabled(false);
    }
    // Redrawn after Options is updated, so the preview reflects the new mode.
    preview.ShowPreview(Options);
  }
  public override Panels.PanelConfiguration Configuration {
    set {
      base.Configuration=value;
      // Only the fixed branch disables the percent row; the percentage branch leaves its enabled
      // state as it is and refreshes the shown value with the same rounding as the mode handler.
      if(Options.GetUsePercent()) {
        percentOption.Selected=true;
        percentBox.Value=(int)Numerics.MathHelper.Round(Options.GetPercent()*100d,0,MidpointRounding.AwayFromZero);
      } else {
        fixedOption.Selected=true;
        percentRow.SetEnabled(false);
      }
      preview.ShowPreview(Options);
    }
  }
}
}
