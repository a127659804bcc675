/*
 * Shows two checkboxes, one for publishing design tokens and one for components, and keeps them in
 * step with the wizard's stored preferences. InitializeComponents seeds each box from the wizard's
 * getters. Apply writes the current states back through the matching setters.
 */
namespace Quaratia.Generation.UI.Publish.DesignSystem
{
  using Quaratia.Generation.Core.Entities.DesignSystem;
  using Quaratia.Generation.UI.Wizards;
  using Quaratia.Platform;
  using Quaratia.Platform.Wizards;
  using Quaratia.Translations;

  public class FileSelectionPreferencePage : WizardComponentBase, IWizardStepPage
  {
    private readonly IWizard _Wizard;
    private CheckboxControl _TokenCheckbox;
    private CheckboxControl _ComponentCheckbox;

    private void InitializeComponents()
    {
      _TokenCheckbox = new("", ControlSize.Regular, true, false, false, true);
      _TokenCheckbox.Text = ApplicationStrings.PublishMultiple_PublishMultiple_design_tokens;
      // The starting state is whatever the wizard holds when the page is built, including a value
      // stored by an earlier Apply.
      _TokenCheckbox.Selected = _Wizard.GetTokenPreference();
      Add(_TokenCheckbox, true);
      _ComponentCheckbox = new("", ControlSize.Regular, true, false, false, true);
      _ComponentCheckbox.Selected = _Wizard.GetComponentPreference();
      _ComponentCheckbox.Text = ApplicationStrings.PublishMultiple_PublishMultiple_components;
      Add(_ComponentCheckbox, true);

    }

    public IWizard Wizard => _Wizard;

    public string Title => ApplicationStrings.DesignSystemWizzard_PreferencePageTitle;

    public string Description => ApplicationStrings.DesignSystemWizzard_DesignPreferencePageSubtitle;

    /// <summary>
    /// Toggling the boxes changes no preference by itself; the wizard only sees the choices once
    /// Apply copies both states across.
    /// </summary>
    public void Apply()
    {
      _Wizard.SetTokenPreference(_TokenCheckbox.Selected);
      _Wizard.SetComponentPreference(_ComponentCheckbox.Selected);
    }
  }
}
