/*
 * Edits the scope of a dCa.oCu action with two options in a group: a default scope, and a labeled
 * scope holding a combo of labels. Assigning EditedAction fills the combo from Thur, picks an
 * option from BhuA and matches the combo to the action's Label. After that, scope changes are
 * stored through Dhuj, and a pick in the combo sets Label directly.
 */
namespace xi3
{
  using System;
  using System.Collections.Generic;
  
  public class LabeledItemScopeEditor : Tto.JnPProvider
  {
    private x0G.g08 scopeGroup;
    private ctw.ltn defaultScope;
    private ctw.ltn labelScope;
    private Qf6.QfZ labelCombo;
    
    private dCa.oCu editedAction;
    
    // The controls are built here, as B's twin XmX.Qmf does in its constructor; without it the
    // EditedAction setter would run on unbuilt controls.
    public LabeledItemScopeEditor()
    {
      VxDz.txDm.oWct5B();
      InitializeContent();
    }
    
    private void InitializeContent()
    {
      scopeGroup = new x0G.g08();
      scopeGroup.cvXz(new EventHandler<tvx.evs>(OnScopeChanged));
      
      VnM.jni scopePanel = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(184634)), null, true);
      
      defaultScope = new ctw.ltn(hVv.VV2.DT1g(wxDc.FxDB.bJku(32510)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      
      Qf6.QfZ combo = new Qf6.QfZ();
      combo.zskA(false);
      combo.ys3i(true);
      combo.bskz(false);
      combo.Cs1s(true);
      labelCombo = combo;
      labelCombo.Bs1I(new EventHandler<tvx.evs>(OnLabelSelected));
      
      labelScope = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, false)
      {
        Content = labelCombo
      };
      
      scopePanel.AddControls(new GnV.JnP[]{defaultScope, labelScope});
      scopeGroup.AddControl(scopePanel, true);
      Content = scopeGroup;
    }
    
    private void OnLabelSelected(object sender, tvx.evs e)
    {
      // The index from sskJ is applied to Labels, which is the sequence given to the combo by
      // Ms3A.
      EditedAction.Label = Wgh.zgc.uT4I<string>(Labels, labelCombo.sskJ());
    }
    
    private void OnScopeChanged(object sender, tvx.evs e)
    {
      // Only the default option's state is stored; the combo is enabled only while labelScope is
      // selected.
      EditedAction.Dhuj(defaultScope.Selected);
      labelCombo.SetActive(labelScope.Selected);
    }
    
    private IEnumerable<string> Labels { get; set; }
    
    public dCa.oCu EditedAction
    {
      get
      {
        return editedAction;
      }
      set
      {
        editedAction = value;
        // The field is assigned first, so a null value is still returned by the getter while the
        // editor turns inactive.
        if (EditedAction == null)
        {
          SetActive(false);
          return;
        }
        
        // Labels is cached so that OnLabelSelected and SyncSelection index the same list the combo
        // displays.
        Labels = EditedAction.Thur();
        labelCombo.Ms3A(Labels);
        SetActive(true);
        
        if (EditedAction.BhuA())
        {
          defaultScope.Selected = true;
        }
        else
        {
          labelScope.Selected = true;
        }
        
        SyncSelection();
      }
    }
    
    private void SyncSelection()
    {
      labelCombo.qsPC();
      labelCombo.Text = string.Empty;
      
      if (!global::MelsaVan.StringExtensions.IsEmpty(EditedAction.Label))
      {
        // This is an ordinal, case-sensitive match on Label in which duplicates resolve to the
        // first: Labels X, Y, Y with Label "Y" selects index 1.
        for (int index = 0; index < Wgh.zgc.Count(Labels); index++)
        {
          if (Wgh.zgc.uT4I<string>(Labels, index).Equals(EditedAction.Label))
          {
            labelCombo.Fsku(index);
            break;
          }
        }
      }
      
      // A match keeps the action's Label as it was.
      if (labelCombo.sskJ() >= 0)
      {
        return;
      }
      
      // When nothing matched, for example Labels P, Q with Label "Z", index 0 is selected and
      // Label is set to "P"; when PTqx fails, Label becomes empty.
      if (Wgh.zgc.PTqx<string>(Labels))
      {
        labelCombo.Fsku(0);
        EditedAction.Label = Wgh.zgc.First<string>(Labels);
      }
      else
      {
        EditedAction.Label = string.Empty;
      }
    }
  }
}
