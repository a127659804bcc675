/*
 * Builds a settings view made of a header, four option sections and a footer option. In each
 * section a checkbox's Selected value is written through xN3S and also passed to nO94 on the
 * controls that depend on it. The constructor creates every control, attaches a handler to each
 * checkbox and text box, and stacks them all in one content panel. Each handler reads the
 * control's current value rather than the event arguments. The Configuration setter works the
 * other way: after the base setter runs, it reads every value back from xN3S into the controls and
 * reapplies the same dependencies, parent before child.
 */
using System;

using ConfigurationData = Q1iz.O1ip;
using OptionPanel = hOM0.wOMe;

using TextLabel = vUmW.UppercaseButton;
using ContentHost = vUEa.oUEl;
using OptionCheckBox = HUwh.IUwm;
using InputTextBox = KUQl.PUQK;
using ItemListControl = hlJ.Xl8;
using CaptionLabel = nUd5.yUdP;
using Thickness = BAW8.BoundingBox;
using UiElement = XOFN.YOFg;
namespace MNBi
{
  /// <summary>
  /// Settings page derived from gN3Z.rN3X. The fields hold only the controls that the handlers or
  /// the Configuration setter must reach after construction; labels and hosts stay local to the
  /// constructor.
  /// </summary>
  public class VNBb : gN3Z.rN3X
  {
    /// <summary>
    /// Checkboxes, text boxes and the item list for each section. Each section's master checkbox
    /// governs the OptionPanel of the same prefix, and each name checkbox governs the text box of
    /// the same prefix.
    /// </summary>
    OptionCheckBox firstOptionCheckBox;
    OptionCheckBox firstSubOptionCheckBox;
    OptionCheckBox firstNestedOptionCheckBox;
    ItemListControl firstOptionItemList;
    OptionCheckBox secondOptionCheckBox;
    InputTextBox secondCustomNameTextBox;
    OptionCheckBox secondCustomNameCheckBox;
    OptionCheckBox secondSubOptionCheckBox;
    OptionCheckBox thirdOptionCheckBox;
    OptionCheckBox thirdCustomNameCheckBox;
    InputTextBox thirdCustomNameTextBox;
    OptionCheckBox fourthOptionCheckBox;
    OptionCheckBox fourthFirstNameCheckBox;
    InputTextBox fourthFirstNameTextBox;
    OptionCheckBox fourthSecondNameCheckBox;
    InputTextBox fourthSecondNameTextBox;
    OptionCheckBox fourthThirdNameCheckBox;
    InputTextBox fourthThirdNameTextBox;
    OptionCheckBox footerOptionCheckBox;
    /// <summary>
    /// Containers for each section's dependent controls, so a master checkbox passes its state to
    /// one panel rather than to each child separately.
    /// </summary>
    OptionPanel firstOptionPanel;
    OptionPanel secondOptionPanel;
    OptionPanel thirdOptionPanel;
    OptionPanel fourthOptionPanel;
    
    /// <summary>
    /// Builds the whole control tree but reads nothing from xN3S, so control values come only from
    /// construction until Configuration is assigned.
    /// </summary>
    public VNBb()
    {
      dLvA.DLvO.MTTr();
      // Outer stack that receives every top-level element in the final WOFX call; IOM4 gets the
      // same CNUY.lNUB.pNU6 value that every OptionPanel in this class uses.
      OptionPanel contentPanel = new OptionPanel(true, 0, true);
      contentPanel.IOM4(CNUY.lNUB.pNU6);
      TextLabel headerLabel = new TextLabel("");
      // Every visible string goes through the same two steps: ULf1 turns a numeric key into a
      // string, then UIVh transforms it before it is assigned.
      string headerText = lLQ0.ELQe.ULf1(147444);
      headerLabel.Text = AIVB.sIVi.UIVh(headerText);

      // All checkboxes are built with the same constructor arguments; only the footer checkbox is
      // changed afterwards.
      firstOptionCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string firstOptionText = lLQ0.ELQe.ULf1(133556);
      firstOptionCheckBox.Text = AIVB.sIVi.UIVh(firstOptionText);
      // uUtw attaches the change handler. Each handler belongs to exactly one control, so it reads
      // that control's field directly instead of casting sender.
      firstOptionCheckBox.uUtw(new System.EventHandler(OnFirstOptionChanged));
      // firstOptionPanel holds both sub checkboxes, the list caption and the list host, and all of
      // them follow firstOptionCheckBox through this panel.
      firstOptionPanel = new OptionPanel(true, 0, true);
      firstOptionPanel.IOM4(CNUY.lNUB.pNU6);
      firstSubOptionCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string firstSubOptionText = lLQ0.ELQe.ULf1(150326);
      firstSubOptionCheckBox.Text = AIVB.sIVi.UIVh(firstSubOptionText);
      firstSubOptionCheckBox.uUtw(new System.EventHandler(OnFirstSubOptionChanged));
      // Sits in the same panel as firstSubOptionCheckBox and is also governed by it, so it depends
      // on two levels: the panel driven by firstOptionCheckBox and its own nO94 driven by
      // firstSubOptionCheckBox.
      firstNestedOptionCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string firstNestedOptionText = lLQ0.ELQe.ULf1(150394);
      firstNestedOptionCheckBox.Text = AIVB.sIVi.UIVh(firstNestedOptionText);
      firstNestedOptionCheckBox.uUtw(new System.EventHandler(OnFirstNestedOptionChanged));
      CaptionLabel itemListCaption = new CaptionLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
      string itemListCaptionText = lLQ0.ELQe.ULf1(150444);
      itemListCaption.Text = AIVB.sIVi.UIVh(itemListCaptionText);
      // Built as a local, given EO9n(130), RO9Q(250) and zOsc(true), then kept in
      // firstOptionItemList so the Configuration setter can fill it through Aa9. No handler is
      // attached to it.
      ItemListControl itemList = new ItemListControl();
      itemList.EO9n(130);
      itemList.RO9Q(250);
      itemList.zOsc(true);
      firstOptionItemList = itemList;
      // Each ContentHost wraps a single control so it can take alignment and KO99 spacing inside a
      // panel. Alignment is passed to the constructor and then set again through the properties.
      ContentHost itemListHost = new ContentHost(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit);
      itemListHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      itemListHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      itemListHost.Content = firstOptionItemList;
      firstOptionPanel.WOFX(new UiElement[] { firstSubOptionCheckBox, firstNestedOptionCheckBox, itemListCaption, itemListHost });

      TextLabel secondSectionLabel = new TextLabel("");
      string secondSectionText = lLQ0.ELQe.ULf1(150530);
      secondSectionLabel.Text = AIVB.sIVi.UIVh(secondSectionText);
      // Only the section labels after the header get a KO99 Thickness, with CNUY.lNUB.YNUP as its
      // second component and zeros elsewhere.
      secondSectionLabel.KO99(new Thickness(0, CNUY.lNUB.YNUP, 0, 0));
      secondOptionCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string secondOptionText = lLQ0.ELQe.ULf1(150568);
      secondOptionCheckBox.Text = AIVB.sIVi.UIVh(secondOptionText);
      secondOptionCheckBox.uUtw(new System.EventHandler(OnSecondOptionChanged));
      secondOptionPanel = new OptionPanel(true, 0, true);
      secondOptionPanel.IOM4(CNUY.lNUB.pNU6);
      // In the second section one checkbox governs two controls: the name text box and
      // secondSubOptionCheckBox (see OnSecondCustomNameChanged).
      secondCustomNameCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string secondCustomNameText = lLQ0.ELQe.ULf1(150622);
      secondCustomNameCheckBox.Text = AIVB.sIVi.UIVh(secondCustomNameText);
      secondCustomNameCheckBox.uUtw(new System.EventHandler(OnSecondCustomNameChanged));
      secondCustomNameTextBox = new InputTextBox();
      // xUfe receives a string built by the same key-and-UIVh steps. Key 150674 is also used for
      // the label text of the third section's name checkbox and of the fourth section's first name
      // checkbox.
      secondCustomNameTextBox.xUfe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(150674)));
      secondCustomNameTextBox.RO9Q(120);
      // FUv8 attaches the handler that copies Text into xN3S.
      secondCustomNameTextBox.FUv8(new System.EventHandler(OnSecondCustomNameTextChanged));
      ContentHost secondCustomNameHost = new ContentHost(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit);
      secondCustomNameHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      secondCustomNameHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      // Every name text box host gets this same Thickness, with 20 as its first component and
      // zeros elsewhere.
      secondCustomNameHost.KO99(new Thickness(20, 0, 0, 0));
      secondCustomNameHost.Content = secondCustomNameTextBox;
      secondSubOptionCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string secondSubOptionText = lLQ0.ELQe.ULf1(150706);
      secondSubOptionCheckBox.Text = AIVB.sIVi.UIVh(secondSubOptionText);
      secondSubOptionCheckBox.uUtw(new System.EventHandler(OnSecondSubOptionChanged));
      // Each name checkbox is listed directly before the host of the text box it governs.
      secondOptionPanel.WOFX(new UiElement[] { secondCustomNameCheckBox, secondCustomNameHost, secondSubOptionCheckBox });

      TextLabel thirdSectionLabel = new TextLabel("");
      string thirdSectionText = lLQ0.ELQe.ULf1(150756);
      thirdSectionLabel.Text = AIVB.sIVi.UIVh(thirdSectionText);
      thirdSectionLabel.KO99(new Thickness(0, CNUY.lNUB.YNUP, 0, 0));
      thirdOptionCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string thirdOptionText = lLQ0.ELQe.ULf1(150790);
      thirdOptionCheckBox.Text = AIVB.sIVi.UIVh(thirdOptionText);
      thirdOptionCheckBox.uUtw(new System.EventHandler(OnThirdOptionChanged));
      thirdOptionPanel = new OptionPanel(true, 0, true);
      thirdOptionPanel.IOM4(CNUY.lNUB.pNU6);
      // Third section: a single name checkbox with its text box, all under thirdOptionPanel.
      thirdCustomNameCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string thirdCustomNameText = lLQ0.ELQe.ULf1(150674);
      thirdCustomNameCheckBox.Text = AIVB.sIVi.UIVh(thirdCustomNameText);
      thirdCustomNameCheckBox.uUtw(new System.EventHandler(OnThirdCustomNameChanged));
      thirdCustomNameTextBox = new InputTextBox();
      thirdCustomNameTextBox.xUfe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(150892)));
      thirdCustomNameTextBox.RO9Q(120);
      thirdCustomNameTextBox.FUv8(new System.EventHandler(OnThirdCustomNameTextChanged));
      ContentHost thirdCustomNameHost = new ContentHost(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit);
      thirdCustomNameHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      thirdCustomNameHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      thirdCustomNameHost.KO99(new Thickness(20, 0, 0, 0));
      thirdCustomNameHost.Content = thirdCustomNameTextBox;
      // Unlike the second section, this panel has no extra checkbox tied to the name checkbox.
      thirdOptionPanel.WOFX(new UiElement[] { thirdCustomNameCheckBox, thirdCustomNameHost });

      TextLabel fourthSectionLabel = new TextLabel("");
      string fourthSectionText = lLQ0.ELQe.ULf1(64332);
      fourthSectionLabel.Text = AIVB.sIVi.UIVh(fourthSectionText);
      fourthSectionLabel.KO99(new Thickness(0, CNUY.lNUB.YNUP, 0, 0));
      fourthOptionCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string fourthOptionText = lLQ0.ELQe.ULf1(150940);
      fourthOptionCheckBox.Text = AIVB.sIVi.UIVh(fourthOptionText);
      fourthOptionCheckBox.uUtw(new System.EventHandler(OnFourthOptionChanged));
      fourthOptionPanel = new OptionPanel(true, 0, true);
      fourthOptionPanel.IOM4(CNUY.lNUB.pNU6);
      // The fourth section repeats the checkbox-plus-text-box pair three times. The pairs are
      // independent of each other, and all three sit under fourthOptionPanel.
      fourthFirstNameCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string fourthFirstNameText = lLQ0.ELQe.ULf1(150674);
      fourthFirstNameCheckBox.Text = AIVB.sIVi.UIVh(fourthFirstNameText);
      fourthFirstNameCheckBox.uUtw(new System.EventHandler(OnFourthFirstNameChanged));
      fourthFirstNameTextBox = new InputTextBox();
      fourthFirstNameTextBox.xUfe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(151040)));
      fourthFirstNameTextBox.RO9Q(120);
      fourthFirstNameTextBox.FUv8(new System.EventHandler(OnFourthFirstNameTextChanged));
      ContentHost fourthFirstNameHost = new ContentHost(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit);
      fourthFirstNameHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      fourthFirstNameHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      fourthFirstNameHost.KO99(new Thickness(20, 0, 0, 0));
      fourthFirstNameHost.Content = fourthFirstNameTextBox;
      fourthSecondNameCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string fourthSecondNameText = lLQ0.ELQe.ULf1(151088);
      fourthSecondNameCheckBox.Text = AIVB.sIVi.UIVh(fourthSecondNameText);
      fourthSecondNameCheckBox.uUtw(new System.EventHandler(OnFourthSecondNameChanged));
      fourthSecondNameTextBox = new InputTextBox();
      fourthSecondNameTextBox.xUfe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(151116)));
      fourthSecondNameTextBox.RO9Q(120);
      fourthSecondNameTextBox.FUv8(new System.EventHandler(OnFourthSecondNameTextChanged));
      ContentHost fourthSecondNameHost = new ContentHost(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit);
      fourthSecondNameHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      fourthSecondNameHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      fourthSecondNameHost.KO99(new Thickness(20, 0, 0, 0));
      fourthSecondNameHost.Content = fourthSecondNameTextBox;
      fourthThirdNameCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      string fourthThirdNameText = lLQ0.ELQe.ULf1(151160);
      fourthThirdNameCheckBox.Text = AIVB.sIVi.UIVh(fourthThirdNameText);
      fourthThirdNameCheckBox.uUtw(new System.EventHandler(OnFourthThirdNameChanged));
      fourthThirdNameTextBox = new InputTextBox();
      fourthThirdNameTextBox.xUfe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(151198)));
      fourthThirdNameTextBox.RO9Q(120);
      fourthThirdNameTextBox.FUv8(new System.EventHandler(OnFourthThirdNameTextChanged));
      ContentHost fourthThirdNameHost = new ContentHost(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit);
      fourthThirdNameHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      fourthThirdNameHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      fourthThirdNameHost.KO99(new Thickness(20, 0, 0, 0));
      fourthThirdNameHost.Content = fourthThirdNameTextBox;
      // Same pairing order as the other sections: each checkbox comes before its own text box
      // host.
      fourthOptionPanel.WOFX(new UiElement[] { fourthFirstNameCheckBox, fourthFirstNameHost, fourthSecondNameCheckBox, fourthSecondNameHost, fourthThirdNameCheckBox, fourthThirdNameHost });

      TextLabel footerSectionLabel = new TextLabel("");
      string footerSectionText = lLQ0.ELQe.ULf1(151252);
      footerSectionLabel.Text = AIVB.sIVi.UIVh(footerSectionText);
      footerSectionLabel.KO99(new Thickness(0, CNUY.lNUB.YNUP, 0, 0));
      // Built with ControlSize.Regular like the others; zUtG then switches it to
      // ControlSize.Small. It has no dependent panel.
      footerOptionCheckBox = new OptionCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      footerOptionCheckBox.zUtG(Quaratia.Platform.ControlSize.Small);
      string footerOptionText = lLQ0.ELQe.ULf1(151296);
      footerOptionCheckBox.Text = AIVB.sIVi.UIVh(footerOptionText);
      footerOptionCheckBox.uUtw(new System.EventHandler(OnFooterOptionChanged));
      // Lists every top-level element. Each section's master checkbox comes right before its
      // panel, and each section after the first is led by its label.
      contentPanel.WOFX(new UiElement[] { headerLabel, firstOptionCheckBox, firstOptionPanel, secondSectionLabel, secondOptionCheckBox, secondOptionPanel, thirdSectionLabel, thirdOptionCheckBox, thirdOptionPanel, fourthSectionLabel, fourthOptionCheckBox, fourthOptionPanel, footerSectionLabel, footerOptionCheckBox });
         
      ContentHost root = new ContentHost(
        Quaratia.Platform.LayoutAlignment.Fit,
        Quaratia.Platform.LayoutAlignment.Fit
      );
      // root fills horizontally and uses FitCenter vertically around the content panel.
      root.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
      root.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
      // Combines the shared hNUR value with a Thickness whose only nonzero part is -5 in the first
      // position.
      root.Padding = CNUY.lNUB.hNUR + new Thickness(-5, 0, 0, 0);
      root.Content = contentPanel;
      // Assigning Content last hands the finished tree to the base class in one step.
      this.Content = root;
    }

    /// <summary>
    /// Stores the master value through XyBO, then passes the same Selected value to nO94 on
    /// firstOptionPanel.
    /// </summary>
    private void OnFirstOptionChanged(object sender, System.EventArgs e)
    {
      xN3S.XyBO(firstOptionCheckBox.Selected);
      firstOptionPanel.nO94(firstOptionCheckBox.Selected);
    }
    /// <summary>
    /// Governs only firstNestedOptionCheckBox. The item list and its caption follow
    /// firstOptionPanel alone.
    /// </summary>
    private void OnFirstSubOptionChanged(object sender, System.EventArgs e)
    {
      xN3S.pyBT(firstSubOptionCheckBox.Selected);
      firstNestedOptionCheckBox.nO94(firstSubOptionCheckBox.Selected);
    }
    /// <summary>
    /// Leaf option: stores its value and touches no other control.
    /// </summary>
    private void OnFirstNestedOptionChanged(object sender, System.EventArgs e)
    {
      xN3S.qyBi(firstNestedOptionCheckBox.Selected);
    }
    private void OnSecondOptionChanged(object sender, System.EventArgs e)
    {
      xN3S.iyBm(secondOptionCheckBox.Selected);
      secondOptionPanel.nO94(secondOptionCheckBox.Selected);
    }
    /// <summary>
    /// One value drives two dependents, the text box and secondSubOptionCheckBox. Clearing this
    /// checkbox passes false to both, but this handler writes nothing to xN3S for either of them.
    /// </summary>
    private void OnSecondCustomNameChanged(object sender, System.EventArgs e)
    {
      xN3S.tyB3(secondCustomNameCheckBox.Selected);
      secondCustomNameTextBox.nO94(secondCustomNameCheckBox.Selected);
      secondSubOptionCheckBox.nO94(secondCustomNameCheckBox.Selected);
    }
    /// <summary>
    /// Copies the whole current Text on every change event. No trimming or checking happens here,
    /// so an empty box stores whatever Text holds when empty.
    /// </summary>
    private void OnSecondCustomNameTextChanged(object sender, System.EventArgs e)
    {
      xN3S.XyBQ(secondCustomNameTextBox.Text);
    }
    /// <summary>
    /// Leaf option under secondCustomNameCheckBox; stores its value only.
    /// </summary>
    private void OnSecondSubOptionChanged(object sender, System.EventArgs e)
    {
      xN3S.DyBw(secondSubOptionCheckBox.Selected);
    }
    private void OnThirdOptionChanged(object sender, System.EventArgs e)
    {
      xN3S.syYZ(thirdOptionCheckBox.Selected);
      thirdOptionPanel.nO94(thirdOptionCheckBox.Selected);
    }
    /// <summary>
    /// Same pattern as the second section's name checkbox, but the text box is its only dependent.
    /// </summary>
    private void OnThirdCustomNameChanged(object sender, System.EventArgs e)
    {
      xN3S.zyYk(thirdCustomNameCheckBox.Selected);
      thirdCustomNameTextBox.nO94(thirdCustomNameCheckBox.Selected);
    }
    private void OnThirdCustomNameTextChanged(object sender, System.EventArgs e)
    {
      xN3S.SyYK(thirdCustomNameTextBox.Text);
    }
    /// <summary>
    /// Passes the master value to fourthOptionPanel, which holds all three name pairs.
    /// </summary>
    private void OnFourthOptionChanged(object sender, System.EventArgs e)
    {
      xN3S.HyBq(fourthOptionCheckBox.Selected);
      fourthOptionPanel.nO94(fourthOptionCheckBox.Selected);
    }
    /// <summary>
    /// Governs only its own text box; the other two pairs are unaffected.
    /// </summary>
    private void OnFourthFirstNameChanged(object sender, System.EventArgs e)
    {
      xN3S.gy3y(fourthFirstNameCheckBox.Selected);
      fourthFirstNameTextBox.nO94(fourthFirstNameCheckBox.Selected);
    }
    private void OnFourthFirstNameTextChanged(object sender, System.EventArgs e)
    {
      xN3S.QyYp(fourthFirstNameTextBox.Text);
    }
    /// <summary>
    /// Same pattern as the first pair, with its own xN3S writer.
    /// </summary>
    private void OnFourthSecondNameChanged(object sender, System.EventArgs e)
    {
      xN3S.Iy3O(fourthSecondNameCheckBox.Selected);
      fourthSecondNameTextBox.nO94(fourthSecondNameCheckBox.Selected);
    }
    private void OnFourthSecondNameTextChanged(object sender, System.EventArgs e)
    {
      xN3S.zy3r(fourthSecondNameTextBox.Text);
    }
    /// <summary>
    /// Same pattern for the third pair.
    /// </summary>
    private void OnFourthThirdNameChanged(object sender, System.EventArgs e)
    {
      xN3S.Yy3q(fourthThirdNameCheckBox.Selected);
      fourthThirdNameTextBox.nO94(fourthThirdNameCheckBox.Selected);
    }
    /// <summary>
    /// Copies Text on each change, like the other name text box handlers.
    /// </summary>
    private void OnFourthThirdNameTextChanged(object sender, System.EventArgs e)
    {
      xN3S.Ry3c(fourthThirdNameTextBox.Text);
    }
    /// <summary>
    /// Footer value only; no control depends on it.
    /// </summary>
    private void OnFooterOptionChanged(object sender, System.EventArgs e)
    {
      xN3S.GyY0(footerOptionCheckBox.Selected);
    }
    /// <summary>
    /// Setter-only override that refreshes every control from xN3S. No control value is read from
    /// value directly.
    /// </summary>
    public override ConfigurationData Configuration
    {
      set
      {
        // The base setter runs first, so every xN3S read below happens after it.
        base.Configuration = value;
        firstOptionCheckBox.Selected = xN3S.ByBU();
        // Each dependency is reapplied right after its parent value is loaded, mirroring what the
        // matching handler does, rather than relying on the change handlers to run.
        firstOptionPanel.nO94(firstOptionCheckBox.Selected);
        firstSubOptionCheckBox.Selected = xN3S.LyBH();
        // The nested checkbox gets nO94 from its parent before its own Selected value is loaded.
        firstNestedOptionCheckBox.nO94(firstSubOptionCheckBox.Selected);
        firstNestedOptionCheckBox.Selected = xN3S.LyBb();
        // Aa9 fills the item list from TyBF. In this class, this is the only place the list
        // receives data.
        firstOptionItemList.Aa9(xN3S.TyBF());
        secondOptionCheckBox.Selected = xN3S.wyBd();
        secondOptionPanel.nO94(secondOptionCheckBox.Selected);
        secondCustomNameCheckBox.Selected = xN3S.uyBY();
        // Both dependents of secondCustomNameCheckBox are updated before their own values load,
        // the same pairing that OnSecondCustomNameChanged uses.
        secondCustomNameTextBox.nO94(secondCustomNameCheckBox.Selected);
        secondSubOptionCheckBox.nO94(secondCustomNameCheckBox.Selected);
        // Text values are loaded after their text box's nO94 call, so the text is set whatever the
        // checkbox state is.
        secondCustomNameTextBox.Text = xN3S.myBo();
        secondSubOptionCheckBox.Selected = xN3S.OyBE();
        thirdOptionCheckBox.Selected = xN3S.myYX();
        thirdOptionPanel.nO94(thirdOptionCheckBox.Selected);
        thirdCustomNameCheckBox.Selected = xN3S.PyYa();
        thirdCustomNameTextBox.nO94(thirdCustomNameCheckBox.Selected);
        thirdCustomNameTextBox.Text = xN3S.ByYu();
        // The fourth section follows the same order for each pair: checkbox, then nO94 on its text
        // box, then the text.
        fourthOptionCheckBox.Selected = xN3S.qyBM();
        fourthOptionPanel.nO94(fourthOptionCheckBox.Selected);
        fourthFirstNameCheckBox.Selected = xN3S.by3I();
        fourthFirstNameTextBox.nO94(fourthFirstNameCheckBox.Selected);
        fourthFirstNameTextBox.Text = xN3S.KyY2();
        fourthSecondNameCheckBox.Selected = xN3S.ly3U();
        fourthSecondNameTextBox.nO94(fourthSecondNameCheckBox.Selected);
        fourthSecondNameTextBox.Text = xN3S.oy3x();
        fourthThirdNameCheckBox.Selected = xN3S.xy3M();
        fourthThirdNameTextBox.nO94(fourthThirdNameCheckBox.Selected);
        fourthThirdNameTextBox.Text = xN3S.Fy3N();
        // Footer value is loaded last; it has no dependents to refresh.
        footerOptionCheckBox.Selected = xN3S.YyYe();
      }
    }
  }
}
