/*
 * Binds the controls of a page-selection options panel to the panel's Options object. The
 * constructor builds a header, a master checkbox, a nested stack of dependent options, an
 * all-pages checkbox, a bordered checkable page tree and a small group of extra checkboxes. Each
 * handler writes its control's new value to Options, then enables or disables the controls that
 * depend on it, so a sub-option is usable only while its parent box is ticked. Assigning
 * Configuration reloads all controls from Options and fills the tree from the host's document.
 */
using System;
using Quaratia.Localization;
using Thickness = global::Quaratia.RectD;
using Element = global::GnV.JnP;

namespace Quaratia.Options.PageSelection {
public class PageOptionsPanel:
  Panels.ConfigurationPanel {
  /// <summary>
  /// Master switch: when cleared, its handler disables the nested option stack, the all-pages box
  /// and the page tree.
  /// </summary>
  private Controls.CheckBox mainOption;
  private Controls.CheckBox firstTextOption;
  private Controls.TextBox firstTextBox;
  /// <summary>
  /// Gates the second text checkbox, the second text field and the second detail box.
  /// </summary>
  private Controls.CheckBox secondOption;
  private Controls.CheckBox secondTextOption;
  private Controls.TextBox secondTextBox;
  private Controls.CheckBox secondDetailOption;
  private Controls.CheckBox thirdOption;
  private Controls.CheckBox fourthOption;
  /// <summary>
  /// Gates the two extra sub-boxes, which are enabled only while this box is ticked.
  /// </summary>
  private Controls.CheckBox extraOption;
  private Controls.CheckBox extraFirstOption;
  private Controls.CheckBox extraSecondOption;
  /// <summary>
  /// Kept as a field so the master handler and Configuration can enable or disable the whole
  /// dependent group with one call.
  /// </summary>
  private Layout.StackPanel mainOptionsStack;
  /// <summary>
  /// Its checked pages are copied to Options as the selected-pages list after every node check.
  /// </summary>
  private Controls.PageTree pageTree;
  /// <summary>
  /// While ticked, the page tree is disabled.
  /// </summary>
  private Controls.CheckBox allPagesOption;
  public PageOptionsPanel() {
    Layout.StackPanel root=new Layout.StackPanel(true,0d,true,null);
    root.SetSpacing(Theming.Metrics.SectionSpacing);
    Layout.StackPanel options=new Layout.StackPanel(true,0d,true,null);
    options.SetSpacing(Theming.Metrics.SectionSpacing);
    // Stored before its children are added further down, which is why later code refers to the
    // field rather than the local.
    mainOptionsStack=options;
    Layout.StackPanel extras=new Layout.StackPanel(true,0d,true,null);
    extras.SetSpacing(Theming.Metrics.SectionSpacing);
    Controls.HeaderLabel header=new Controls.HeaderLabel("");
    header.Text=Localizer.Translate(StringTable.Get(150970));
    Controls.CheckBox mainBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    mainBox.Text=Localizer.Translate(StringTable.Get(151010));
    mainOption=mainBox;
    mainOption.AddCheckedChanged(new EventHandler(OnMainOptionChanged));
    Controls.CheckBox firstTextBoxOption=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    firstTextBoxOption.Text=Localizer.Translate(StringTable.Get(151066));
    firstTextOption=firstTextBoxOption;
    firstTextOption.AddCheckedChanged(new EventHandler(OnFirstTextOptionChanged));
    Controls.TextBox firstText=new Controls.TextBox();
    firstText.SetPlaceholder(Localizer.Translate(StringTable.Get(151136)));
    // A fixed width of 120; the holder below adds a left margin of 20 so the field sits indented
    // under its checkbox.
    firstText.SetWidth(120d);
    firstTextBox=firstText;
    firstTextBox.AddTextChanged(new EventHandler(OnFirstTextChanged));
    Layout.AlignmentBox firstTextHolder=new Layout.AlignmentBox(Quaratia.Platform.LayoutAlignment.Stretch,Quaratia.Platform.LayoutAlignment.Stretch,default(Thickness));
    firstTextHolder.VerticalAlignment=Quaratia.Platform.LayoutAlignment.Fit;
    firstTextHolder.HorizontalAlignment=Quaratia.Platform.LayoutAlignment.Fit;
    firstTextHolder.SetMargin(new Thickness(20d,0d,0d,0d));
    firstTextHolder.Content=firstTextBox;
    Controls.HeaderLabel secondHeader=new Controls.HeaderLabel("");
    secondHeader.Text=Localizer.Translate(StringTable.Get(151190));
    secondHeader.SetMargin(new Thickness(0d,Theming.Metrics.HeaderTopMargin,0d,0d));
    Controls.CheckBox secondBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    secondBox.Text=Localizer.Translate(StringTable.Get(151222));
    secondOption=secondBox;
    secondOption.AddCheckedChanged(new EventHandler(OnSecondOptionChanged));
    Controls.CheckBox secondTextBoxOption=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    secondTextBoxOption.Text=Localizer.Translate(StringTable.Get(151270));
    secondTextOption=secondTextBoxOption;
    secondTextOption.AddCheckedChanged(new EventHandler(OnSecondTextOptionChanged));
    Controls.TextBox secondText=new Controls.TextBox();
    secondText.SetPlaceholder(Localizer.Translate(StringTable.Get(151332)));
    secondText.SetWidth(120d);
    secondTextBox=secondText;
    secondTextBox.AddTextChanged(new EventHandler(OnSecondTextChanged));
    Layout.AlignmentBox secondTextHolder=new Layout.AlignmentBox(Quaratia.Platform.LayoutAlignment.Stretch,Quaratia.Platform.LayoutAlignment.Stretch,default(Thickness));
    secondTextHolder.VerticalAlignment=Quaratia.Platform.LayoutAlignment.Fit;
    secondTextHolder.HorizontalAlignment=Quaratia.Platform.LayoutAlignment.Fit;
    secondTextHolder.SetMargin(new Thickness(20d,0d,0d,0d));
    secondTextHolder.Content=secondTextBox;
    Controls.CheckBox secondDetailBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    // Drawn at the small control size, like the three extra boxes.
    secondDetailBox.SetControlSize(Quaratia.Platform.ControlSize.Small);
    secondDetailBox.Text=Localizer.Translate(StringTable.Get(151378));
    secondDetailOption=secondDetailBox;
    secondDetailOption.AddCheckedChanged(new EventHandler(OnSecondDetailOptionChanged));
    Controls.HeaderLabel thirdHeader=new Controls.HeaderLabel("");
    thirdHeader.Text=Localizer.Translate(StringTable.Get(151442));
    thirdHeader.SetMargin(new Thickness(0d,Theming.Metrics.HeaderTopMargin,0d,0d));
    Controls.CheckBox thirdBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    thirdBox.Text=Localizer.Translate(StringTable.Get(151490));
    thirdOption=thirdBox;
    thirdOption.AddCheckedChanged(new EventHandler(OnThirdOptionChanged));
    Controls.CheckBox fourthBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    fourthBox.Text=Localizer.Translate(StringTable.Get(151590));
    fourthOption=fourthBox;
    fourthOption.AddCheckedChanged(new EventHandler(OnFourthOptionChanged));
    // Child order is on-screen order. The master checkbox is not in this stack but in root, so
    // disabling the stack leaves the master box itself clickable.
    mainOptionsStack.AddChildren(new Element[]{firstTextOption,firstTextHolder,secondHeader,secondOption,secondTextOption,secondTextHolder,secondDetailOption,thirdHeader,thirdOption,fourthOption});
    Controls.CheckBox allPagesBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    allPagesBox.Text=Localizer.Translate(StringTable.Get(151682));
    allPagesOption=allPagesBox;
    allPagesOption.AddCheckedChanged(new EventHandler(OnAllPagesChanged));
    Controls.PageTree tree=new Controls.PageTree();
    tree.SetShowIcons(false);
    // Only checkboxes are kept; rename, drag, icons and toolbar are turned off, so the tree is
    // used only for picking pages.
    tree.SetShowCheckBoxes(true);
    tree.SetAllowRename(false);
    tree.SetAllowDrag(false);
    tree.SetShowToolbar(false);
    pageTree=tree;
    pageTree.AddNodeChecked(new EventHandler<Controls.PageTreeEvents.NodeCheckedArgs>(OnPageNodeChecked));
    Layout.Border treeBorder=new Layout.Border();
    treeBorder.Content=pageTree;
    treeBorder.SetBorderColor(Theming.Colors.BorderColor);
    Layout.AlignmentBox treeHolder=new Layout.AlignmentBox(Quaratia.Platform.LayoutAlignment.Stretch,Quaratia.Platform.LayoutAlignment.Stretch,default(Thickness));
    treeHolder.VerticalAlignment=Quaratia.Platform.LayoutAlignment.Fit;
    treeHolder.HorizontalAlignment=Quaratia.Platform.LayoutAlignment.Fit;
    // A left padding of 10 indents the bordered tree under the all-pages box.
    treeHolder.Padding=new Thickness(10d,0d,0d,0d);
    treeHolder.Content=treeBorder;
    Controls.CheckBox extraBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    extraBox.SetControlSize(Quaratia.Platform.ControlSize.Small);
    extraBox.Text=Localizer.Translate(StringTable.Get(151732));
    extraOption=extraBox;
    extraOption.AddCheckedChanged(new EventHandler(OnExtraOptionChanged));
    Controls.CheckBox extraFirstBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    extraFirstBox.SetControlSize(Quaratia.Platform.ControlSize.Small);
    extraFirstBox.Text=Localizer.Translate(StringTable.Get(151808));
    extraFirstOption=extraFirstBox;
    extraFirstOption.AddCheckedChanged(new EventHandler(OnExtraFirstOptionChanged));
    Controls.CheckBox extraSecondBox=new Controls.CheckBox("",Quaratia.Platform.ControlSize.Regular,true,false,false,true);
    extraSecondBox.SetControlSize(Quaratia.Platform.ControlSize.Small);
    extraSecondBox.Text=Localizer.Translate(StringTable.Get(151884));
    extraSecondOption=extraSecondBox;
    extraSecondOption.AddCheckedChanged(new EventHandler(OnExtraSecondOptionChanged));
    extras.AddChildren(new Element[]{extraOption,extraFirstOption,extraSecondOption});
    // Root order: header, master box, dependent stack, all-pages box, tree, extras; only the
    // middle part is switched off by the master box.
    root.AddChildren(new Element[]{header,mainOption,mainOptionsStack,allPagesOption,treeHolder,extras});
    Layout.AlignmentBox outer=new Layout.AlignmentBox(Quaratia.Platform.LayoutAlignment.Stretch,Quaratia.Platform.LayoutAlignment.Stretch,default(Thickness));
    outer.VerticalAlignment=Quaratia.Platform.LayoutAlignment.FitCenter;
    outer.HorizontalAlignment=Quaratia.Platform.LayoutAlignment.Fill;
    // Uses the theme padding with its first component lowered by 5.
    outer.Padding=Theming.Metrics.PanelPadding+new Thickness(-5d,0d,0d,0d);
    outer.Content=root;
    Content=outer;
  }
  private void OnMainOptionChanged(object sender,EventArgs e) {
    // The value is stored first, then enablement is recomputed. Each text field is re-evaluated
    // from its own checkbox's enabled and ticked state, so it follows the new master state. The
    // tree is enabled only when the master box is ticked and all-pages is not: e.g. master ticked
    // with all-pages ticked leaves the tree disabled.
    Options.SetMainOption(mainOption.Selected);
    firstTextOption.SetEnabled(mainOption.IsEnabled()&&mainOption.Selected);
    mainOptionsStack.SetEnabled(mainOption.Selected);
    allPagesOption.SetEnabled(mainOption.Selected);
    pageTree.SetEnabled(mainOption.Selected&&!allPagesOption.Selected);
    secondTextBox.SetEnabled(secondTextOption.IsEnabled()&&secondTextOption.Selected);
    firstTextBox.SetEnabled(firstTextOption.IsEnabled()&&firstTextOption.Selected);
  }
  private void OnFirstTextOptionChanged(object sender,EventArgs e) {
    Options.SetFirstTextOption(firstTextOption.Selected);
    // Follows only its checkbox; the master state is not consulted here.
    firstTextBox.SetEnabled(firstTextOption.Selected);
  }
  private void OnFirstTextChanged(object sender,EventArgs e) {
    // Stores the raw text on every change, with no trimming or checks.
    Options.SetFirstText(firstTextBox.Text);
  }
  private void OnSecondOptionChanged(object sender,EventArgs e) {
    Options.SetSecondOption(secondOption.Selected);
    // The second text field needs both this box and its own checkbox ticked to be editable.
    secondTextOption.SetEnabled(secondOption.Selected);
    secondTextBox.SetEnabled(secondOption.Selected&&secondTextOption.Selected);
    secondDetailOption.SetEnabled(secondOption.Selected);
  }
  private void OnSecondTextOptionChanged(object sender,EventArgs e) {
    Options.SetSecondTextOption(secondTextOption.Selected);
    secondTextBox.SetEnabled(secondTextOption.Selected);
  }
  private void OnSecondTextChanged(object sender,EventArgs e) {
    Options.SetSecondText(secondTextBox.Text);
  }
  private void OnSecondDetailOptionChanged(object sender,EventArgs e) {
    Options.SetSecondDetailOption(secondDetailOption.Selected);
  }
  private void OnThirdOptionChanged(object sender,EventArgs e) {
    Options.SetThirdOption(thirdOption.Selected);
  }
  private void OnFourthOptionChanged(object sender,EventArgs e) {
    Options.SetFourthOption(fourthOption.Selected);
  }
  private void OnAllPagesChanged(object sender,EventArgs e) {
    Options.SetAllPages(allPagesOption.Selected);
    // Enables the tree from this box alone, without consulting the master box.
    pageTree.SetEnabled(!allPagesOption.Selected);
  }
  private void OnExtraOptionChanged(object sender,EventArgs e) {
    Options.SetExtraOption(extraOption.Selected);
    extraFirstOption.SetEnabled(extraOption.Selected);
    extraSecondOption.SetEnabled(extraOption.Selected);
  }
  private void OnExtraFirstOptionChanged(object sender,EventArgs e) {
    Options.SetExtraFirstOption(extraFirstOption.Selected);
  }
  private void OnExtraSecondOptionChanged(object sender,EventArgs e) {
    Options.SetExtraSecondOption(extraSecondOption.Selected);
  }
  private void OnPageNodeChecked(object sender,Controls.PageTreeEvents.NodeCheckedArgs e) {
    TreeModel.TreeNode node=e.GetNode();
    // A null node is skipped, but the selection is still saved below.
    if(node!=null) {
      if(node.IsChecked()) {
        // Checking a page also checks its nearest non-folder ancestor; unchecking a page clears
        // the pages beneath it.
        CheckParentPage(node);
      } else {
        pageTree.UncheckChildren(node);
      }
    }
    // The whole checked list is re-read from the tree and stored, not just the changed node.
    SaveSelectedPages();
  }
  /// <summary>
  /// Walks up past folder nodes to the first non-folder ancestor and checks it if it is unchecked;
  /// it stops there and does not climb further. Example: page P in folder F in page Q; checking P
  /// skips F and checks Q. With no parent, nothing happens.
  /// </summary>
  private void CheckParentPage(TreeModel.TreeNode node) {
    TreeModel.TreeNode parent=node.GetParent();
    if(parent is TreeModel.FolderNode) {
      CheckParentPage(parent);
    } else if(parent!=null&&!parent.IsChecked()) {
      parent.SetChecked(true);
    }
  }
  private void SaveSelectedPages() {
    Options.SetSelectedPages(pageTree.GetCheckedPages());
  }
  public override Panels.PanelConfiguration Configuration {
    set {
      // The base setter runs first; every step below reads Options or Host.
      base.Configuration=value;
      bool mainSelected=Options.GetMainOption();
      // Enablement is taken from the stored value before the checkbox itself is set.
      firstTextOption.SetEnabled(mainSelected);
      mainOption.Selected=mainSelected;
      mainOptionsStack.SetEnabled(mainOption.Selected);
      allPagesOption.SetEnabled(mainOption.Selected);
      // Set here from the master box alone; it is set again further down from the panel's enabled
      // state and the all-pages value.
      pageTree.SetEnabled(mainOption.Selected);
      firstTextOption.Selected=Options.GetFirstTextOption();
      firstTextBox.Text=Options.GetFirstText();
      // Requires the checkbox to be both ticked and enabled, so a cleared master box keeps the
      // first text field off.
      firstTextBox.SetEnabled(firstTextOption.Selected&&firstTextOption.IsEnabled());
      bool secondSelected=Options.GetSecondOption();
      secondTextOption.SetEnabled(secondSelected);
      secondOption.Selected=secondSelected;
      secondTextOption.Selected=Options.GetSecondTextOption();
      secondTextBox.Text=Options.GetSecondText();
      // Same rule as the first text field: ticked and enabled, which depends on the stored second
      // option set just above.
      secondTextBox.SetEnabled(secondTextOption.Selected&&secondTextOption.IsEnabled());
      secondDetailOption.Selected=Options.GetSecondDetailOption();
      thirdOption.Selected=Options.GetThirdOption();
      fourthOption.Selected=Options.GetFourthOption();
      // Order: the document, then its pages, then the stored checks.
      pageTree.SetDocument((Documents.Document)Host.GetDocument());
      pageTree.SetPages(((Documents.Document)Host.GetDocument()).GetPages());
      pageTree.SetCheckedPages(Options.GetSelectedPages());
      // The final tree state: enabled only while the panel is enabled and all-pages is off.
      pageTree.SetEnabled(IsEnabled()&&!Options.GetAllPages());
      allPagesOption.Selected=Options.GetAllPages();
      extraOption.Selected=Options.GetExtraOption();
      // Sub-box enablement is set from the restored extra option before their own values are
      // loaded.
      extraFirstOption.SetEnabled(extraOption.Selected);
      extraSecondOption.SetEnabled(extraOption.Selected);
      extraFirstOption.Selected=Options.GetExtraFirstOption();
      extraSecondOption.Selected=Options.GetExtraSecondOption();
    }
  }
}
}
