/*
 * Edits the scope of a YCq.nC7 action through a group of two options: a default scope, and a named
 * scope whose content is a combo of choices. Assigning EditedAction loads the choices from Chu5,
 * picks an option from ghuN and matches the combo to EhuU. After that, the group's handler writes
 * the default option's state through ChuS, and a pick in the combo writes the chosen entry through
 * WhuY.
 */
namespace Lir
{
  using System;
  using System.Collections.Generic;
  
  public class NamedItemScopeEditor : Tto.JnPProvider
  {
    private x0G.g08 scopeGroup;
    private ctw.ltn defaultScope;
    private ctw.ltn namedScope;
    private Qf6.QfZ nameCombo;
    
    private YCq.nC7 editedAction;
    
    // The controls are built here, as B's twin nmG.Hmq does in its constructor; without it the
    // EditedAction setter would run on unbuilt controls.
    public NamedItemScopeEditor()
    {
      VxDz.txDm.oWct5B();
      InitializeContent();
    }
    
    private void InitializeContent()
    {
      scopeGroup = new x0G.g08();
      // Both options report through this one handler, which is attached to the group with cvXz.
      scopeGroup.cvXz(new EventHandler<tvx.evs>(OnScopeChanged));
      
      VnM.jni scopePanel = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(37894)), null, true);
      
      defaultScope = new ctw.ltn(hVv.VV2.DT1g(wxDc.FxDB.bJku(32510)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      
      Qf6.QfZ combo = new Qf6.QfZ();
      combo.zskA(false);
      combo.ys3i(true);
      combo.bskz(false);
      combo.Cs1s(true);
      nameCombo = combo;
      nameCombo.Bs1I(new EventHandler<tvx.evs>(OnNameSelected));
      
      namedScope = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, false)
      {
        Content = nameCombo
      };
      
      scopePanel.AddControls(new GnV.JnP[]{defaultScope, namedScope});
      scopeGroup.AddControl(scopePanel, true);
      Content = scopeGroup;
    }
    
    private void OnNameSelected(object sender, tvx.evs e)
    {
      // The result of sskJ indexes Choices, which is the same sequence given to the combo through
      // Ms3A.
      EditedAction.WhuY(Wgh.zgc.uT4I<string>(Choices, nameCombo.sskJ()));
    }
    
    private void OnScopeChanged(object sender, tvx.evs e)
    {
      EditedAction.ChuS(defaultScope.Selected);
      // Only defaultScope.Selected is stored on the action; the combo is usable only while the
      // named option is selected.
      nameCombo.SetActive(namedScope.Selected);
    }
    
    private IEnumerable<string> Choices { get; set; }
    
    public YCq.nC7 EditedAction
    {
      get
      {
        return editedAction;
      }
      set
      {
        editedAction = value;
        // The field is set before the check, so after a null assignment the getter returns null
        // and the whole editor is inactive.
        if (EditedAction == null)
        {
          SetActive(false);
          return;
        }
        
        // Choices is kept so that the index lookups in OnNameSelected and SyncSelection use the
        // list the combo shows.
        Choices = EditedAction.Chu5();
        nameCombo.Ms3A(Choices);
        SetActive(true);
        
        if (EditedAction.ghuN())
        {
          defaultScope.Selected = true;
        }
        else
        {
          namedScope.Selected = true;
        }
        
        SyncSelection();
      }
    }
    
    private void SyncSelection()
    {
      nameCombo.qsPC();
      nameCombo.Text = string.Empty;
      
      if (!global::MelsaVan.StringExtensions.IsEmpty(EditedAction.EhuU()))
      {
        // This is an ordinal, case-sensitive search in which the first equal entry wins: with
        // Choices A, B, C and EhuU "B", index 1 is selected.
        for (int index = 0; index < Wgh.zgc.Count(Choices); index++)
        {
          if (Wgh.zgc.uT4I<string>(Choices, index).Equals(EditedAction.EhuU()))
          {
            nameCombo.Fsku(index);
            break;
          }
        }
      }
      
      // A match leaves the action's value unchanged.
      if (nameCombo.sskJ() >= 0)
      {
        return;
      }
      
      // With no match, for example Choices A, B and EhuU "X", index 0 is selected and "A" is
      // written back through WhuY; when PTqx fails, the value becomes empty.
      if (Wgh.zgc.PTqx<string>(Choices))
      {
        nameCombo.Fsku(0);
        EditedAction.WhuY(Wgh.zgc.First<string>(Choices));
      }
      else
      {
        EditedAction.WhuY(string.Empty);
      }
    }
  }
}
