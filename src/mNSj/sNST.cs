/*
 * Builds an options panel with a checkbox that governs a group of icon settings, two image pickers
 * for a collapsed and an expanded image, and a second, independent checkbox. InitializeControls
 * creates the controls, fills them from the four stored values, then attaches the On... handlers
 * and nests everything into Content. Control events write back into the stored values: the pickers
 * through their change handlers into CollapsedImage and ExpandedImage, and the checkboxes through
 * SNSe and YNSX. The stored values must be set before InitializeControls runs, because it reads
 * them only once.
 */
using b14t;
using BAW8;
using BUaS;
using CNUY;
using Quaratia.Client.DiagramEditing.Helpers;
using hOM0;
using HUwh;
using iU02;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using nUd5;
using oOIL;
using pU1q;
using SOWk;
using AIVB;
using VUyP;
using WUWq;
using XOFN;

namespace mNSj
{
  public class sNST: lNUB
  {
    HUwh.IUwm iconsCheckBox;
    WUWq.GridDefinition iconsPanel;
    oOIL.zOIq defaultIconsLink;
    oOIL.zOIq alternateIconsLink;
    hOM0.wOMe imagePickers;
    BUaS.PUaZ collapsedImagePicker;
    oOIL.zOIq importCollapsedButton;
    oOIL.zOIq clearCollapsedButton;
    BUaS.PUaZ expandedImagePicker;
    oOIL.zOIq importExpandedButton;
    oOIL.zOIq clearExpandedButton;
    HUwh.IUwm extraOptionCheckBox;
    /// <summary>
    /// Works in three phases: it creates and configures each control, copies the stored state into
    /// them, and only then subscribes the handlers and assembles the tree from the innermost rows
    /// outward before assigning Content. Because handlers are attached after the starting values
    /// are set, none of the On... methods is attached while those values are pushed in.
    /// </summary>
    void InitializeControls()
    {
      WUWq.GridDefinition layout = default;
      hOM0.wOMe collapsedRow = default, expandedRow = default;
      nUd5.yUdP noteLabel = default;
      WUWq.GridDefinition panel = default;
      hOM0.wOMe presetRow = default;
      layout = new WUWq.GridDefinition();
      // There are three GridSize entries, one for each of the three controls later passed to
      // layout.WOFX: iconsCheckBox, iconsPanel and extraOptionCheckBox.
      layout.bUWD(new iU02.GridSize[]{iU02.GridSize.VUWy,iU02.GridSize.VUWy,iU02.GridSize.VUWy});
      layout.iUWR(new iU02.GridSize[]{iU02.GridSize.PUWI});
      layout.pUWp(10);
      this.iconsCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      this.iconsCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177252));
      panel = new WUWq.GridDefinition();
      // There are two entries, matching the two children presetRow and imagePickers added to the
      // panel at the end.
      panel.bUWD(new iU02.GridSize[]{iU02.GridSize.VUWy,iU02.GridSize.VUWy});
      panel.iUWR(new iU02.GridSize[]{iU02.GridSize.PUWI});
      panel.pUWp(10);
      // Only the first BoundingBox value is non-zero here (20); the import buttons use the same
      // pattern with 5.
      panel.KO99(new BAW8.BoundingBox(20, 0, 0, 0));
      this.iconsPanel = panel;
      presetRow = new hOM0.wOMe(true, 0, true, null);
      presetRow.IOM4(10);
      presetRow.Vertical = false;
      this.defaultIconsLink = new oOIL.zOIq();
      this.defaultIconsLink.Link = true;
      this.defaultIconsLink.UO9S(true);
      this.defaultIconsLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177306));
      this.defaultIconsLink.GOLJ(OnDefaultIconsClick);
      this.alternateIconsLink = new oOIL.zOIq();
      this.alternateIconsLink.Link = true;
      this.alternateIconsLink.UO9S(true);
      this.alternateIconsLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177330));
      this.alternateIconsLink.GOLJ(OnAlternateIconsClick);
      this.imagePickers = new hOM0.wOMe(true, 0, true, null);
      this.imagePickers.IOM4(10);
      collapsedRow = new hOM0.wOMe(true, 0, true, null);
      collapsedRow.Vertical = false;
      collapsedRow.IOM4(10);
      this.collapsedImagePicker = new BUaS.PUaZ();
      // Both pickers are given the same 9 by 9 Size2D.
      this.collapsedImagePicker.MUkO(new global::Geometry.Size2D(9, 9));
      this.collapsedImagePicker.dUaa(true);
      this.importCollapsedButton = new oOIL.zOIq();
      this.importCollapsedButton.UO9S(true);
      this.importCollapsedButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92830));
      this.importCollapsedButton.KO99(new BAW8.BoundingBox(5, 0, 0, 0));
      this.importCollapsedButton.GOLJ(OnImportCollapsedClick);
      this.clearCollapsedButton = new oOIL.zOIq();
      this.clearCollapsedButton.UO9S(true);
      this.clearCollapsedButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(112114));
      this.clearCollapsedButton.GOLJ(OnClearCollapsedClick);
      expandedRow = new hOM0.wOMe(true, 0, true, null);
      expandedRow.Vertical = false;
      expandedRow.IOM4(10);
      this.expandedImagePicker = new BUaS.PUaZ();
      this.expandedImagePicker.MUkO(new global::Geometry.Size2D(9, 9));
      this.expandedImagePicker.dUaa(true);
      this.importExpandedButton = new oOIL.zOIq();
      this.importExpandedButton.UO9S(true);
      // Reuses text key 92830 from the collapsed import button; the two clear buttons likewise
      // share 112114.
      this.importExpandedButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92830));
      this.importExpandedButton.KO99(new BAW8.BoundingBox(5, 0, 0, 0));
      this.importExpandedButton.GOLJ(OnImportExpandedClick);
      this.clearExpandedButton = new oOIL.zOIq();
      this.clearExpandedButton.UO9S(true);
      this.clearExpandedButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(112114));
      this.clearExpandedButton.GOLJ(OnClearExpandedClick);
      noteLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
      noteLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177350));
      this.extraOptionCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      this.extraOptionCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177450));
      // KNSn, CollapsedImage, ExpandedImage and KNSW are read only here, so later writes through
      // the public members are not pushed back into the controls.
      iconsCheckBox.Selected = KNSn();
      iconsPanel.nO94(iconsCheckBox.Selected);
      this.collapsedImagePicker.aUk9(this.CollapsedImage);
      this.expandedImagePicker.aUk9(this.ExpandedImage);
      extraOptionCheckBox.Selected = KNSW();
      // Handlers are subscribed only after the starting values are set above.
      iconsCheckBox.uUtw(OnIconsCheckBoxChanged);
      iconsPanel.MOjI(OnIconsPanelChanged);
      collapsedImagePicker.iUkB(OnCollapsedImageChanged);
      expandedImagePicker.iUkB(OnExpandedImageChanged);
      extraOptionCheckBox.uUtw(OnExtraOptionChanged);
      // Inner rows are filled before the containers that hold them, so every WOFX call receives
      // children that already have their own content.
      expandedRow.WOFX(new YOFg[]{expandedImagePicker,importExpandedButton,clearExpandedButton});
      collapsedRow.WOFX(new YOFg[]{collapsedImagePicker,importCollapsedButton,clearCollapsedButton});
      imagePickers.WOFX(new YOFg[]{collapsedRow,expandedRow,noteLabel});
      presetRow.WOFX(new YOFg[]{defaultIconsLink,alternateIconsLink});
      iconsPanel.WOFX(new YOFg[]{presetRow,imagePickers});
      layout.WOFX(new YOFg[]{iconsCheckBox,iconsPanel,extraOptionCheckBox});
      // Content is assigned last, once the whole tree is built.
      this.Content = layout;
    }
    /// <summary>
    /// Stores the new checkbox state through SNSe and passes the same flag to the panel through
    /// nO94, the same call used during setup.
    /// </summary>
    void OnIconsCheckBoxChanged(object sender, System.EventArgs args)
    {
      SNSe(iconsCheckBox.Selected);
      iconsPanel.nO94(iconsCheckBox.Selected);
    }
    /// <summary>
    /// Runs in the reverse direction of OnIconsCheckBoxChanged, copying CO95 from the panel back
    /// into the checkbox.
    /// </summary>
    void OnIconsPanelChanged(object sender, System.EventArgs args)
    {
      iconsCheckBox.Selected = iconsPanel.CO95();
    }
    /// <summary>
    /// This is the only place CollapsedImage changes from the UI; the import, clear and preset
    /// actions only call aUk9 on the picker and rely on this handler to store the result.
    /// </summary>
    void OnCollapsedImageChanged(object sender, System.EventArgs args)
    {
      CollapsedImage = collapsedImagePicker.jUks();
    }
    void OnExpandedImageChanged(object sender, System.EventArgs args)
    {
      ExpandedImage = expandedImagePicker.jUks();
    }
    void OnExtraOptionChanged(object sender, System.EventArgs args)
    {
      YNSX(extraOptionCheckBox.Selected);
    }
    void OnImportCollapsedClick(object sender, b14t.c14w args)
    {
      // PickImage returns a nullable value, and when it has no value the picker keeps its current
      // image.
      System.Nullable<SOWk.CacheableImageSource> image = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PickImage(false);
      if (image.HasValue)
      {
        collapsedImagePicker.aUk9(image.Value);
      }
    }
    void OnClearCollapsedClick(object sender, b14t.c14w args)
    {
      // CacheableImageSource is a struct (it is wrapped in Nullable above), so clearing assigns
      // Empty instead of null.
      collapsedImagePicker.aUk9(SOWk.CacheableImageSource.Empty);
    }
    void OnImportExpandedClick(object sender, b14t.c14w args)
    {
      System.Nullable<SOWk.CacheableImageSource> image = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PickImage(false);
      if (image.HasValue)
      {
        expandedImagePicker.aUk9(image.Value);
      }
    }
    void OnClearExpandedClick(object sender, b14t.c14w args)
    {
      expandedImagePicker.aUk9(SOWk.CacheableImageSource.Empty);
    }
    /// <summary>
    /// Sets both pickers in one click from the tree0 resources; each YUyp call passes the same
    /// ULf1(147819) key, -1 and true, and the two calls differ only in the resource.
    /// </summary>
    void OnDefaultIconsClick(object sender, b14t.c14w args)
    {
      collapsedImagePicker.aUk9(VUyP.qUy6.YUyp(pU1q.HU1M.tree0_collapsed, lLQ0.ELQe.ULf1(147819), -1, true));
      expandedImagePicker.aUk9(VUyP.qUy6.YUyp(pU1q.HU1M.tree0_expanded, lLQ0.ELQe.ULf1(147819), -1, true));
    }
    /// <summary>
    /// Same as OnDefaultIconsClick, but uses the tree1 resources.
    /// </summary>
    void OnAlternateIconsClick(object sender, b14t.c14w args)
    {
      collapsedImagePicker.aUk9(VUyP.qUy6.YUyp(pU1q.HU1M.tree1_collapsed, lLQ0.ELQe.ULf1(147819), -1, true));
      expandedImagePicker.aUk9(VUyP.qUy6.YUyp(pU1q.HU1M.tree1_expanded, lLQ0.ELQe.ULf1(147819), -1, true));
    }
    /// <summary>
    /// A plain stored value with no change notification; InitializeControls reads it once and
    /// OnCollapsedImageChanged writes it.
    /// </summary>
    public SOWk.CacheableImageSource CollapsedImage
    {
      get
      {
        return this.collapsedImage;
      }
      set
      {
        this.collapsedImage = value;
      }
    }
    SOWk.CacheableImageSource collapsedImage;
    /// <summary>
    /// Mirrors CollapsedImage for the expanded picker; OnExpandedImageChanged is its only writer in
    /// this class.
    /// </summary>
    public SOWk.CacheableImageSource ExpandedImage
    {
      get
      {
        return this.expandedImage;
      }
      set
      {
        this.expandedImage = value;
      }
    }
    SOWk.CacheableImageSource expandedImage;
    /// <summary>
    /// Getter half of a pair with SNSe over iconsEnabled; it is read only once, during setup.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool KNSn()
    {
      return iconsEnabled;
    }
    bool iconsEnabled;
    /// <summary>
    /// Called from OnIconsCheckBoxChanged; it changes only the field, not the checkbox or the
    /// panel.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void SNSe(bool a)
    {
      iconsEnabled = a;
    }
    /// <summary>
    /// Getter half of a pair with YNSX over extraOptionEnabled, read once during setup to set
    /// extraOptionCheckBox.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool KNSW()
    {
      return extraOptionEnabled;
    }
    bool extraOptionEnabled;
    /// <summary>
    /// Written from OnExtraOptionChanged within this class; like SNSe, it leaves the controls
    /// untouched.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void YNSX(bool a)
    {
      extraOptionEnabled = a;
    }
  }
}
