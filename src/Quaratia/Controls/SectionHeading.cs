/*
 * A collapsible section header for a UI control tree: a header button draws the title and
 * indicator, and a click or Space on it toggles IsCollapsed. Toggling shows or hides Content and
 * HeaderControl and sets Height to either the header button's Bottom or the bottom of whatever is
 * shown. It also raises CollapsedChanged and, when Y2qf accepts the setting name, saves the state
 * that the constructor reads back. Content width follows the control's width minus ContentIndent,
 * and content size changes feed back into Height except while resizingContent marks a width write
 * made here.
 */
using Quaratia.Platform;

using System;

namespace Quaratia.Controls {
  public class SectionHeading : Qw3.kwG {
    /// <summary>
    /// Created once in the constructor; its Bottom is the Height used whenever nothing below the
    /// header is shown.
    /// </summary>
    private readonly Ywq.Gwu headerButton;
    private Qw3.kwG headerControl;
    private Quaratia.Platform.HeaderControlIndicatorType indicatorType;
    private readonly string settingName;
    private readonly bool fitHeightToText;
    private readonly bool paintHeader;
    private readonly double headerHeight;
    private orKY.DrKi headerFont;
    private PrKP.xrK4 foreground;
    private Qw3.kwG content;
    private bool moveHeaderControlToContent;
    /// <summary>
    /// Holds the header control only while MoveHeaderControlToContent is on, so
    /// UpdateHeaderControlPlacement can move it even after headerControl is cleared.
    /// </summary>
    private Qw3.kwG movableControl;
    private Qw3.kwG headerControlHost;
    /// <summary>
    /// Set around width writes made here so OnContentSizeChanged does not recompute Height in the
    /// middle of them.
    /// </summary>
    private bool resizingContent;
    private bool showSeparator;
    private bool showUnderline;
    private string number;
    private string text;
    private double indent;
    private double contentIndent;
    private bool collapsed;
    /// <summary>
    /// Backing store for CollapsedChanged; handlers are added and removed through the event
    /// accessors.
    /// </summary>
    private readonly EventHelpers.WeakEvent collapsedChangedHandlers;
    private bool alwaysExpanded;

    /// <summary>
    /// A negative headerHeight takes the theme default, and 0 gives a zero-height header that is
    /// never painted.
    /// </summary>
    public SectionHeading(string text, string settingName = null, bool collapsedByDefault = false, bool fitHeightToText = false, double headerHeight = -1.0, bool showCount = false) {
      Lraj.eraw.uYtZJ6();
      this.collapsedChangedHandlers = new EventHelpers.WeakEvent();
      Ywq.Gwu item = new Ywq.Gwu();
      item.yFVP(showCount);
      this.headerButton = item;
      this.text = text;
      this.ShowSeparator = true;
      this.fitHeightToText = fitHeightToText;
      this.settingName = settingName;
      bool isCollapsed;
      // The stored collapsed state is read only when Y2qf accepts the setting name; otherwise
      // collapsedByDefault is used as is.
      if (!hUM.aUs.Y2qf(this.settingName))
        isCollapsed = collapsedByDefault;
      else
        isCollapsed = Gei.deX.IYA(settingName, collapsedByDefault);
      // No content, header control or handlers exist yet. A true value changes only the flag,
      // raises the event with nobody listening, and writes the setting back.
      this.IsCollapsed = isCollapsed;
      double height;
      // Example: -1 gives the theme's xqVD() value, 0 gives 0 with paintHeader false, and 24 gives
      // 24.
      if (headerHeight < 0.0)
        height = hOX.TOf.Current.xqVD();
      else
        height = headerHeight;
      this.headerHeight = height;
      this.paintHeader = headerHeight != 0.0;
      this.headerFont = hOX.TOf.Current.IqHu();
      // Must follow the font and height assignments, because UpdateHeaderSize reads both; Height
      // then starts at the header button's size.
      this.UpdateHeaderSize();
      this.Height = this.headerButton.Bottom;
      this.lYUx(this.headerButton, true);
      this.headerButton.eYmH(new System.EventHandler<P57.H55>(this.OnHeaderClick));
      this.headerButton.DYhv(new System.EventHandler<K7T.C7v>(this.OnHeaderMouseMove));
      this.headerButton.MouseDown += new System.EventHandler<K7T.C7v>(this.OnHeaderMouseDown);
      this.headerButton.HYhM(new System.EventHandler<K7T.C7v>(this.OnHeaderMouseUp));
      this.headerButton.SYhT(new System.EventHandler<N7s.v7P>(this.OnHeaderPaint));
      this.headerButton.jYoy(new System.EventHandler(this.OnHeaderMouseLeave));
      // These run after headerButton exists, because the ContentIndent setter calls WYUT on this
      // control.
      this.ContentIndent = hOX.TOf.Current.fqVo();
      this.Indent = hOX.TOf.Current.YqVf();
      this.IndicatorType = hOX.TOf.Current.dqVZ();
    }

    public Quaratia.Platform.HeaderControlIndicatorType IndicatorType {
      get {
        return this.indicatorType;
      }
      set {
        this.indicatorType = value;
      }
    }

    public static bool HeaderControlOnLeft {
      get {
        return false;
      }
    }

    private double HeaderHeight {
      get {
        return this.headerHeight;
      }
    }

    public orKY.DrKi HeaderFont {
      get {
        return this.headerFont;
      }
      set {
        this.headerFont = value;
        // The button is re-measured for a new font only when fitHeightToText is set.
        if (this.fitHeightToText) {
          this.UpdateHeaderSize();
          this.JYUA();
        }
      }
    }

    public PrKP.xrK4 Foreground {
      get {
        return this.foreground;
      }
      set {
        this.foreground = value;
      }
    }

    private void OnHeaderPaint(object sender, N7s.v7P e) {
      // paintHeader is false only for a header height of 0, so nothing at all is drawn then, not
      // even the separator or underline.
      if (!this.paintHeader)
        return;
      if (this.ShowSeparator)
        e.OqSN().dF52(hOX.TOf.Uqam().PrimaryBorderColor.cnQc(1.0), this.headerButton.X + hOX.TOf.qqVN(), this.headerButton.Y, this.Right - hOX.TOf.qqVN(), this.headerButton.Y);
      // An always-expanded section cannot toggle, so it is drawn with no indicator.
      Quaratia.Platform.HeaderControlIndicatorType controlIndicatorType = this.AlwaysExpanded ? Quaratia.Platform.HeaderControlIndicatorType.None : this.IndicatorType;
      Quaratia.Platform.ControlState controlState = Quaratia.Platform.Controls.ControlExtensions.GetControlState(this.headerButton);
      hOX.TOf current = hOX.TOf.Current;
      lrbk.FrbA graphics = e.OqSN();
      string text = this.Text ?? "";
      DrxM.prxs bounds = this.headerButton.xYLk();
      // A null Foreground falls back to the theme's SoftContrastUiColor.
      PrKP.xrK4 foreground = this.Foreground ?? hOX.TOf.Uqam().SoftContrastUiColor.mnQn();
      current.qqaY(graphics, text, bounds, this.collapsed, controlIndicatorType, this.Indent, this.headerFont, foreground, this.Number, controlState, null);
      // The underline is a 2-unit-high bar spanning the full width, starting 3 units above the
      // control's bottom.
      if (this.ShowUnderline)
        e.OqSN().FFQD(XrKJ.WrKo.fnfz().mnQn(), this.xYLk().X, this.xYLk().Bottom - 3.0, this.xYLk().Width, 2.0);
    }

    private void OnHeaderMouseLeave(object sender, System.EventArgs e) {
      this.headerButton.WYUT(false, false);
    }

    private void OnHeaderMouseUp(object sender, K7T.C7v e) {
      // The pressed flag is cleared on release and set on press, and each change is followed by
      // WYUT on the button.
      this.headerButton.jYQP(false);
      this.headerButton.WYUT(false, false);
    }

    private void OnHeaderMouseDown(object sender, K7T.C7v e) {
      this.headerButton.jYQP(true);
      this.headerButton.WYUT(false, false);
    }

    private void OnHeaderClick(object sender, P57.H55 e) {
      this.IsCollapsed = !this.IsCollapsed;
    }

    private void UpdateHeaderSize() {
      // Text is measured with a 10000-unit width limit. Example: if gqVv() is 20, TqVB() is 8 and
      // the text is 100 wide, the button is 128 wide and as tall as the text or HeaderHeight.
      xrnm.wrnp textSize = Qw3.kwG.cYUn(this.Text, this.headerFont, 10000.0, true);
      double height = this.fitHeightToText ? textSize.Height : this.HeaderHeight;
      this.headerButton.Size = new xrnm.wrnp(hOX.TOf.Current.gqVv() + hOX.TOf.Current.TqVB() + textSize.Width, height);
    }

    private void OnHeaderMouseMove(object sender, K7T.C7v e) {
    }

    protected internal override void YFvo(P7V.y7K e) {
      // Space toggles only when CYhI() on the header button returns true, and CqFz(true) is called
      // on the event before base handling runs.
      if (this.headerButton.CYhI() && e.sqFb() == Quaratia.Constants.AxKeys.Space) {
        this.IsCollapsed = !this.IsCollapsed;
        e.CqFz(true);
      }
      base.YFvo(e);
    }

    public Qw3.kwG HeaderControl {
      get {
        return this.headerControl;
      }
      set {
        // Reference equality prevents re-adding the same control.
        if ((object) this.headerControl == (object) value)
          return;
        if (this.headerControl != null)
          this.nFrK(this.headerControl);
        this.headerControl = value;
        if (this.headerControl == null)
          return;
        // Without moving, the control stays in this control after JYUA. With moving, placement is
        // delegated to UpdateHeaderControlPlacement.
        if (!this.MoveHeaderControlToContent) {
          this.movableControl = null;
          this.JYUA();
          this.lYUx(this.headerControl, true);
        } else {
          this.movableControl = this.headerControl;
          this.UpdateHeaderControlPlacement();
        }
        if (this.collapsed) {
          this.headerControl.Visible = false;
          return;
        }
        // With no content, Height grows to fit the header control. Example: button Bottom 30,
        // control Bottom 28 plus a bottom margin of 4 gives 32.
        if (this.content == null)
          this.Height = Math.Max(this.headerButton.Bottom, this.headerControl.Bottom + this.headerControl.dYLO().Bottom);
      }
    }

    private void UpdateHeaderControlPlacement() {
      if (!this.MoveHeaderControlToContent)
        return;
      if (this.movableControl == null)
        return;
      // The old size is captured so OnResize receives both the before and the after size.
      xrnm.wrnp oldSize = this.Size;
      // When collapsed, the movable control is taken from HeaderControlHost and passed to lYUx
      // here; when expanded, it is passed to lYUx on HeaderControlHost.
      if (this.IsCollapsed) {
        this.HeaderControlHost.nFrK(this.movableControl);
        this.headerControl = this.movableControl;
        this.lYUx(this.headerControl, true);
      } else {
        this.headerControl = null;
        this.nFrK(this.headerControl);
        this.HeaderControlHost.lYUx(this.movableControl, true);
      }
      this.OnResize(new e7a.X7Z(oldSize, this.Size));
    }

    public Qw3.kwG Content {
      get {
        return this.content;
      }
      set {
        if ((object) this.content == (object) value)
          return;
        // The outgoing content gives up its size handler, and Height shrinks back to the header
        // first.
        if (this.content != null) {
          this.Height = this.headerButton.Bottom;
          this.content.GYhS(new System.EventHandler<e7a.X7Z>(this.OnContentSizeChanged));
          this.nFrK(this.content);
        }
        this.content = value;
        if (this.content == null)
          return;
        // Example: Width 300, ContentIndent 20 and a right margin of 10 give content width 270,
        // placed just below the header plus its top margin.
        this.content.Width = this.Width - this.ContentIndent - this.content.dYLO().Right;
        this.content.Location = new irxv.srxh(this.ContentIndent, this.headerButton.Bottom + this.content.dYLO().Top);
        if (!this.collapsed)
          this.Height = this.content.Bottom + this.content.dYLO().Bottom;
        this.content.Visible = !this.collapsed;
        this.content.iYhF(new System.EventHandler<e7a.X7Z>(this.OnContentSizeChanged));
        this.lYUx(this.content, true);
      }
    }

    public bool MoveHeaderControlToContent {
      private get {
        return this.moveHeaderControlToContent;
      }
      set {
        if (this.moveHeaderControlToContent != value) {
          this.moveHeaderControlToContent = value;
          // Enabling this captures the current header control; disabling it releases the
          // reference.
          this.movableControl = this.moveHeaderControlToContent ? this.headerControl : null;
        }
      }
    }

    public Qw3.kwG HeaderControlHost {
      private get {
        // When no host is set, Content receives the moved header control.
        return this.headerControlHost ?? this.Content;
      }
      set {
        this.headerControlHost = value;
      }
    }

    private void OnContentSizeChanged(object sender, System.EventArgs e) {
      if (this.resizingContent)
        return;
      if (this.collapsed)
        return;
      // Height follows content resizes only when expanded and not during our own width writes.
      this.Height = this.content.Bottom + this.content.dYLO().Bottom;
    }

    public bool ShowSeparator {
      get {
        return this.showSeparator;
      }
      set {
        this.showSeparator = value;
      }
    }

    public bool ShowUnderline {
      get {
        return this.showUnderline;
      }
      set {
        this.showUnderline = value;
      }
    }

    public bool AlwaysExpanded {
      get {
        return this.alwaysExpanded;
      }
      set {
        this.alwaysExpanded = value;
        // Any assignment, true or false, resets IsCollapsed to false.
        this.IsCollapsed = false;
      }
    }

    public string Number {
      get {
        return this.number;
      }
      set {
        this.number = value;
      }
    }

    public override string Text {
      get {
        return this.text;
      }
      set {
        this.text = value;
        this.UpdateHeaderSize();
        // The header is re-measured first, and WYUT is called on the button only when it is not
        // null.
        Ywq.Gwu button = this.headerButton;
        if (button != null)
          button.WYUT(false, false);
      }
    }

    public double Indent {
      get {
        return this.indent;
      }
      set {
        this.indent = value;
      }
    }

    public double ContentIndent {
      get {
        return this.contentIndent;
      }
      set {
        this.contentIndent = value;
        if (this.content != null) {
          // The flag is raised around the width write so the resulting size event leaves Height
          // alone.
          this.resizingContent = true;
          this.content.Width = this.Width - this.ContentIndent - this.content.dYLO().Right;
          this.resizingContent = false;
        }
        this.WYUT(false, false);
      }
    }

    public bool IsCollapsed {
      get {
        return this.collapsed;
      }
      set {
        // AlwaysExpanded overrides any request to collapse.
        if (this.AlwaysExpanded)
          value = false;
        if (this.collapsed != value) {
          this.collapsed = value;
          if (this.Content != null) {
            this.content.Visible = !value;
            // Example: expanded content Bottom 200 plus a bottom margin of 8 gives Height 208;
            // collapsed gives the header button's Bottom.
            this.Height = !this.collapsed ? this.content.Bottom + this.content.dYLO().Bottom : this.headerButton.Bottom;
          }
          if (this.HeaderControl != null) {
            this.headerControl.Visible = !value;
            // The header control decides Height only when there is no content.
            if (this.Content == null)
              this.Height = this.collapsed ? this.headerButton.Bottom : Math.Max(this.headerButton.Bottom, this.headerControl.Bottom + this.headerControl.dYLO().Bottom);
          }
          this.collapsedChangedHandlers.Raise(this, System.EventArgs.Empty);
          if (hUM.aUs.Y2qf(this.settingName))
            Gei.deX.fY6(this.settingName, this.collapsed);
        }
        // This runs even when the value did not change, so placement is rechecked on every
        // assignment.
        this.UpdateHeaderControlPlacement();
      }
    }

    public event System.EventHandler CollapsedChanged {
      add {
        this.collapsedChangedHandlers.Add(value, true);
      }
      remove {
        this.collapsedChangedHandlers.Remove(value);
      }
    }

    protected override void OnResize(e7a.X7Z e) {
      // JYUA runs before content is re-widthed. An AwM panel gets NY9q(true) and NY9q(false)
      // around the width change, under the resizingContent guard.
      this.JYUA();
      if (this.content != null) {
        this.resizingContent = true;
        cwp.AwM panel = (object) this.content as cwp.AwM;
        if (panel != null)
          panel.NY9q(true);
        this.content.Width = this.Width - this.ContentIndent - this.content.dYLO().Right;
        if (panel != null)
          panel.NY9q(false);
        this.resizingContent = false;
      }
      base.OnResize(e);
      this.WYUT(false, false);
    }

    protected override void OnLayoutUpdated() {
      if (this.headerControl == null)
        return;
      if (SectionHeading.HeaderControlOnLeft) {
        this.headerControl.Location = new irxv.srxh(34.0, this.headerButton.Top + (this.Height - this.headerControl.Height / 2.0) / 2.0);
        return;
      }
      // The control is right-aligned inside HeaderControlRightMargin. It is centred in the header
      // when expanded with content, and in the full Height otherwise, clamped at 0. Example:
      // height 40 and a control 20 tall give Top + 10.
      double x = this.Right - this.headerControl.Width - this.HeaderControlRightMargin;
      double height = !this.IsCollapsed && this.content != null ? this.headerButton.Height : this.Height;
      this.headerControl.Location = new irxv.srxh(x, Math.Max(0.0, this.headerButton.Top + (height - this.headerControl.Height) / 2.0));
    }

    protected virtual double HeaderControlRightMargin {
      // The default right margin is 16; derived classes may override it.
      get {
        return 16.0;
      }
    }

    public void SetModified(bool value) {
      // Trailing asterisks and surrounding spaces are removed before the marker is added, so
      // "Notes*" becomes "Notes" or stays "Notes*", and repeated calls never stack markers.
      this.Text = this.Text.TrimEnd('*').Trim() + (value ? "*" : "");
    }

    public override string ToString() {
      return string.Format("SectionHeading {0}: IsExpanded {1}", (object) base.ToString(), (object) this.Text, (object) this.IsCollapsed);
    }
  }
}
