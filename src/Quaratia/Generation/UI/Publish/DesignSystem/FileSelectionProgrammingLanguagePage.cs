/*
 * Lists the document's adaptive view sets in a two-column list, where the first column is a
 * textual check mark (R.True or R.False) and the second is the view set name. _ViewSetGuids links
 * each row back to its view set Id. Selecting a row flips its mark, and four buttons mark or
 * unmark either the selected rows or all rows. The mark text is the only record of each row's
 * state. Apply turns the rows marked R.True back into Ids and hands them to the wizard.
 */
namespace Quaratia.Generation.UI.Publish.DesignSystem
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Quaratia.Client.Import;
  using Quaratia.Generation.Core.Entities;
  using Quaratia.Generation.Core.Entities.DesignSystem;
  using Quaratia.Generation.UI.Publish.Patterns;
  using Quaratia.Generation.UI.Wizards;
  using Quaratia.Platform;
  using Quaratia.Platform.Wizards;
  using Quaratia.Translations;


  public class FileSelectionProgrammingLanguagePage : WizardComponentBase, IWizardStepPage
  {
    private ComboBoxControl _LstViewSets;
    private readonly IWizard _Wizard;
    /// <summary>
    /// Rows carry only display text, so this map is how Apply recovers the Id behind a marked row.
    /// </summary>
    private readonly Dictionary<RowControl, Guid> _ViewSetGuids;

    public IWizard Wizard => _Wizard;

    public string Title => Translator.Translate(EncryptedStrings.Get(92666));

    public string Description => Translator.Translate(EncryptedStrings.Get(92720));

    private void InitializeComponents()
    {
      // The first column holds the check mark text and the second holds the view set name.
      _LstViewSets = new() { Header = new [] { R.FileSelectionChildPage_Header_Generate, R.FileSelectionChildPage_Header_DesignSystemFile }};
      _LstViewSets.SetBrushes(new(1, 0, 0, 0));
      _LstViewSets.SelectionChanged += CatgorySelectionChanged;

      var checkSelectedButton = new ButtonControl(R.FileSelectionChildPage_Header_Generate);
      checkSelectedButton.Click += CheckSelectedClicked;
      var checkAllButton = new ButtonControl(Translator.Translate(EncryptedStrings.Get(92846)));
      checkAllButton.Click += CheckAllClicked;
      var uncheckAllButton = new ButtonControl(Translator.Translate(EncryptedStrings.Get(92870)));
      uncheckAllButton.Click += UncheckAllClicked;
      var uncheckSelectedButton = new ButtonControl(Translator.Translate(EncryptedStrings.Get(92908)));
      uncheckSelectedButton.Click += UncheckSelectedClicked;

      var buttonRow = new RowControl(true, 0, true, (IEnumerable<UIControl>)null);
      buttonRow.SetWidth(140);
      buttonRow.SetHeight(15);
      buttonRow.SetChildren(new UIControl[] { checkSelectedButton, checkAllButton, uncheckSelectedButton, uncheckAllButton });

      Add(_LstViewSets, true);
      Add(buttonRow, true);

      // Each row starts checked only if its Id is already in the wizard's selection. For example,
      // with selection {A} and view sets A and B, the rows start as True/A and False/B.
      var selectedIds = _Wizard.GetSelectedAdaptiveViewSetIds();
      foreach (var viewSet in _Wizard.GetDocument().GetSettings().AdaptiveViewSets)
      {
        var id = viewSet.Id;
        _LstViewSets.AddRow(new[] { selectedIds.Contains(id) ? R.True : R.False, viewSet.GetName() });
        // The row just added is the last item, so index GetItemCount() - 1 picks it as the key for
        // this Id.
        _ViewSetGuids[_LstViewSets.GetItem(_LstViewSets.GetItemCount() - 1)] = id;
      }

      _Wizard.AddStep(ImportSteps.ImportGeneratorConfig);
    }

    /// <summary>
    /// Each selection change toggles the clicked row's mark. R.False becomes R.True, and any other
    /// text becomes R.False.
    /// </summary>
    private void CatgorySelectionChanged(object sender, ItemEventArgs<UIControl> args)
    {
      var checkMark = (SelectionLabel)args.Item.Children[0];
      checkMark.Text = checkMark.Text == R.False? R.True: R.False;
    }

    /// <summary>
    /// This and the other three button handlers only rewrite mark text; nothing reaches the wizard
    /// until Apply runs.
    /// </summary>
    private void CheckSelectedClicked(object sender, EventArgs args)
    {
      foreach (var viewSet in _LstViewSets.GetSelectedItems())
      {
        ((SelectionLabel)viewSet.Children[0]).Text = R.True;
      }
    }

    private void CheckAllClicked(object sender, EventArgs args)
    {
      foreach (var viewSet in _LstViewSets.Items)
      {
        ((SelectionLabel)viewSet.Children[0]).Text = R.True;
      }
    }

    private void UncheckSelectedClicked(object sender, EventArgs args)
    {
      foreach (var viewSet in _LstViewSets.GetSelectedItems())
      {
        ((SelectionLabel)viewSet.Children[0]).Text = R.False;
      }
    }

    private void UncheckAllClicked(object sender, EventArgs args)
    {
      foreach (var viewSet in _LstViewSets.Items)
      {
        ((SelectionLabel)viewSet.Children[0]).Text = R.False;
      }
    }

    /// <summary>
    /// Rows are picked by comparing their first-column text with R.True. For example, rows True/A,
    /// False/B and True/C yield the Ids of A and C.
    /// </summary>
    public void Apply()
    {
      _Wizard.SetSelectedAdaptiveViewSets(_LstViewSets.Items
        .Where(viewSet => ((SelectionLabel)viewSet.Children[0]).Text == R.True)
        .Select(viewSet => _ViewSetGuids[viewSet]));
    }
  }
}
