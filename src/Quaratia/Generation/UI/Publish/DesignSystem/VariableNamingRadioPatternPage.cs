/*
 * Builds a step holding a "select all" checkbox, a bordered panel with a labelled checklist of the
 * wizard's naming options, and a default-pattern checkbox. The select-all box and the list keep
 * each other in step: toggling the box selects or clears every option, and any list change
 * recomputes the box from AreAllSelected. _InUpdate stops that recompute from feeding back into
 * the list. Apply stores only the default-pattern choice.
 */
namespace Quaratia.Generation.UI.Publish.DesignSystem
{
  using System;
  using Quaratia.Generation.UI.Wizards;
  using Quaratia.Platform;
  using Quaratia.Platform.Wizards;
  using Quaratia.Platform.Wizards.Internal;
  using Quaratia.Translations;

  public class VariableNamingRadioPatternPage : WizardComponentBase, IWizardStepPage
  {
    private CheckboxControl _ChckDefault;
    private CheckboxControl _ChckSelectAll;
    private CheckListControl _LstOptions;
    private readonly IWizard _Wizard;
    /// <summary>
    /// This flag is set only while UpdateSelectAll writes the select-all box, so SelectAllChanged
    /// can ignore the event it raises.
    /// </summary>
    private bool _InUpdate;

    private void InitializeComponents()
    {
      _ChckSelectAll = new("", ControlSize.Regular, true, false, false, true);
      _ChckSelectAll.Text = R.ImportDesignSystemProperties_Variable_Name_Custom_Pattern_Label;
      _ChckSelectAll.CheckedChanged += SelectAllChanged;

      _ChckDefault = new("", ControlSize.Regular, true, false, false, true);
      _ChckDefault.Selected = _Wizard.GetDefaultPatternPreference();
      _ChckDefault.Text = ApplicationStrings.DesignSystemWizzard_Default_Naming_Pattern;

      _LstOptions = new();
      _LstOptions.SetItems(_Wizard.GetNamingOptions());

      var label = new SelectionLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      label.SetControlSize(ControlSize.Small);
      label.Text = ApplicationStrings.DesignSystemWizzard_Variable_Naming_RADIO_Pattern;

      _LstOptions.SelectionChanged += OptionsSelectionChanged;

      // A nested panel groups the caption label with the options list.
      var panel = new WizardComponentBase();
      panel.SetAnchors(new[] { Anchor.Left, Anchor.Right });
      panel.SetStretch(new[] { Anchor.Right });
      panel.SetMargin(10);
      panel.SetPadding(5);
      panel.SetBrushes(new(1, 0, 1, 0));
      panel.Add(label, true);
      panel.Add(_LstOptions, true);

      this.Add(_ChckSelectAll, true);
      this.Add(panel, true);
      this.Add(_ChckDefault, true);
    }

    public IWizard Wizard => _Wizard;

    public string Title => R.ADVATNCED_SETTINGS_FOR_GENERATE;

    public string Description => R.Variable_Nameing_Pattern;

    /// <summary>
    /// The list selection and the select-all box are not written to the wizard here.
    /// </summary>
    public void Apply()
    {
      _Wizard.SetDefaultPatternPreference(_ChckDefault.Selected);
    }

    /// <summary>
    /// When the box is unchecked, every option is cleared; when it is checked, all options are
    /// selected.
    /// </summary>
    private void SelectAllChanged(object sender, EventArgs args)
    {
      if (_InUpdate)
      {
        return;
      }
      if (!_ChckSelectAll.Selected)
      {
        _LstOptions.ClearSelection();
      }
      else
      {
        _LstOptions.SelectAll();
      }
    }

    /// <summary>
    /// The box is checked only when every option is selected; with three options and two selected,
    /// it ends up unchecked. Without the flag, that uncheck would trigger SelectAllChanged and
    /// clear the whole list.
    /// </summary>
    private void UpdateSelectAll()
    {
      _InUpdate = true;
      _ChckSelectAll.Selected = _LstOptions.AreAllSelected();
      _InUpdate = false;
    }

    private void OptionsSelectionChanged(object sender, EventArgs args)
    {
      UpdateSelectAll();
    }
  }
}
