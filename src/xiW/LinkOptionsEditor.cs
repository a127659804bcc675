/*
 * Edits how the item returned by Itpl() chooses a link, using three options in a group plus a
 * panel with a text box and a browse button for the rule case. jC6O refreshes the controls from
 * the item and shows the default option only when Htp8() returns owner. User changes flow back
 * through SelectThis, SelectMarked, or SelectRule with SetRule, and text edits and browse results
 * call SetRule with the stored linkTarget.
 */
namespace xiW
{
  using System;
  using System.Collections.Generic;
  
  public class LinkOptionsEditor : jGp.oGD<BTL.XTj>
  {
    private readonly hdw.Xdn context;
    private readonly UJo.BJY owner;
    
    /// <summary>
    /// This is the target sent with the rule text to SetRule. It is loaded from RuleScope on
    /// refresh or from a browse result; otherwise it keeps its earlier value.
    /// </summary>
    private lFX.aFp linkTarget;
    
    private x0G.g08 optionGroup;
    private ctw.ltn defaultOption;
    private ctw.ltn urlOption;
    private ctw.ltn alternateOption;
    private global::MelsaVan.Models.Grid.GridTrackSizeList urlPanel;
    private P0y.H0b urlTextBox;
    private Kfp.bfW browseButton;
    
    public LinkOptionsEditor(hdw.Xdn context, UJo.BJY owner)
    {
      VxDz.txDm.oWct5B();
      this.context = context;
      this.owner = owner;
      InitializeContent();
    }
    
    private void InitializeContent()
    {
      Content = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(184382)), null, true);
      
      optionGroup = new x0G.g08();
      optionGroup.cvXz(new EventHandler<tvx.evs>(OnOptionChanged));
      
      VnM.jni optionRow = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
      optionRow.Vertical = false;
      optionRow.zsCZ(18d);
      
      // This option starts selected, so the group shows this choice until jC6O runs.
      defaultOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
      {
        Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(80800)),
        Selected = true
      };
      
      urlOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
      {
        Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(178778))
      };
      
      alternateOption = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
      {
        Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(184392))
      };
      
      optionRow.AddControls(new GnV.JnP[]{defaultOption, urlOption, alternateOption});
      optionGroup.AddControl(optionRow, true);
      
      urlPanel = JbL.sbj.wMGE(out urlTextBox, out browseButton);
      urlTextBox.qvzJ(new EventHandler(OnUrlTextChanged));
      browseButton.osDP(new EventHandler<C20.a2t>(OnBrowse));
      
      Content.AddControls(new GnV.JnP[]{optionGroup, urlPanel});
    }
    
    protected override void jC6O()
    {
      if (Itpl() == null)
      {
        return;
      }
      
      if (Itpl().Htp8() == owner)
      {
        defaultOption.Visible = true;
      }
      else
      {
        // The default option is about to be hidden, so a this-selection is moved to a rule first;
        // otherwise the item would be left on a choice with no visible option.
        if (Itpl().IsThisSelection)
        {
          Itpl().SelectRule();
        }
        defaultOption.Visible = false;
      }
      
      // If none of the three flags holds, the option selection is left as it was.
      if (Itpl().IsThisSelection)
      {
        defaultOption.Selected = true;
      }
      else if (Itpl().IsMarkedSelection)
      {
        alternateOption.Selected = true;
      }
      else if (Itpl().IsRuleSelection)
      {
        linkTarget = Itpl().RuleScope;
        urlTextBox.Text = Itpl().RuleText;
        urlOption.Selected = true;
      }
      
      urlPanel.Visible = Itpl().IsRuleSelection;
    }
    
    private void OnOptionChanged(object sender, tvx.evs e)
    {
      // Nothing is written when there is no item or while btpb is set.
      if (Itpl() == null || btpb)
      {
        return;
      }
      
      // The writes happen inside the scope returned by GtpQ(null), which the using block disposes
      // even if a call throws.
      using (GtpQ(default(bool?)))
      {
        urlPanel.Visible = urlOption.Selected;
        
        if (defaultOption.Selected)
        {
          Itpl().SelectThis();
        }
        else if (alternateOption.Selected)
        {
          Itpl().SelectMarked();
        }
        else
        {
          // This branch runs for urlOption or when no option is selected; the current text and
          // linkTarget are sent right after SelectRule.
          Itpl().SelectRule();
          Itpl().SetRule(urlTextBox.Text, linkTarget);
        }
      }
    }
    
    private void OnBrowse(object sender, C20.a2t e)
    {
      // utpE receives the current target and text, with OnLinkChosen as the callback for the
      // result.
      utpE(context, linkTarget, urlTextBox.Text, true, new Action<lFX.aFp, string>(OnLinkChosen));
    }
    
    private void OnUrlTextChanged(object sender, EventArgs e)
    {
      if (Itpl() != null && !btpb)
      {
        Itpl().SetRule(urlTextBox.Text, linkTarget);
      }
    }
    
    private void OnLinkChosen(lFX.aFp target, string text)
    {
      // The chosen pair replaces the stored target and text and is written as a rule; the option
      // selection is not changed here.
      linkTarget = target;
      urlTextBox.Text = text;
      Itpl().SetRule(urlTextBox.Text, linkTarget);
    }
  }
}
