/*
 * Builds a popup whose content is stacked in a grid panel: the title in row 0, the description in
 * row 1, an image in row 2, and an options panel in row 3 that holds a checkbox in column 0 and a
 * text box in column 1. Each content setter creates a new control and adds it to the panel. Most
 * behaviour settings are forwarded to the InfoPopup object, and showing goes through it and the
 * PopupManager. OnPaint draws the body and, for arrow shapes, a triangular arrow. Checkbox and
 * text box changes are passed on to this popup's own events, with the popup as sender.
 */
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using System;
using System.IO;
using AxColor = global::XrKJ.WrKo;
using PointD = global::Quaratia.Geometry.Vector2D;
using RectangleD = global::Geometry.Rect;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Theme = global::Quaratia.RP.Core.Theme;

namespace MelsaVan
{
  public partial class ComponentPopup : PopupControl
  {
    /// <summary>
    /// Grid container for the content; each child picks its row through the GridLayout.Row attached
    /// value.
    /// </summary>
    private readonly LayoutPanel PopupPanel;
    protected global::Quaratia.Platform.WindowlessControls.PopupShape PopupShape;
    /// <summary>
    /// Fill colour OnPaint uses for both the body and the arrow in the arrow shapes.
    /// </summary>
    private AxColor mBackground;
    private bool mBoldTitle;
    private Label mTitleLabel;
    /// <summary>
    /// Read-only, so it is fixed once construction ends; Description uses it to choose between
    /// SetRichText and plain Text.
    /// </summary>
    public readonly bool UseRichText;
    private string mDescription;
    private string mImagePath;
    private LayoutPanel mOptionsPanel;
    public bool IsChecked;
    private string mCheckBoxText;
    private string mInputText;
    public readonly IInfoPopup InfoPopup;
    /// <summary>
    /// Backing list for InputTextChanged; OnInputTextChanged raises it.
    /// </summary>
    private readonly HandlerList<TextChangedEventArgs> mInputTextChangedHandlers;
    /// <summary>
    /// Backing list for CheckedChanged; OnCheckedChanged raises it.
    /// </summary>
    private readonly HandlerList<EventArgs> mCheckedChangedHandlers;

    /// <summary>
    /// Only ArrowLeft and ArrowRight give a nonzero value: half the height plus 5, the y of the
    /// lower corner of the 10-unit-tall arrow base, so Height 80 gives 45; every other shape gives
    /// 0.
    /// </summary>
    public double ArrowOffset
    {
      get
      {
        if (this.PopupShape != global::Quaratia.Platform.WindowlessControls.PopupShape.ArrowLeft && this.PopupShape != global::Quaratia.Platform.WindowlessControls.PopupShape.ArrowRight)
          return 0.0;
        return this.Height / 2.0 + 5.0;
      }
    }

    public AxColor Background
    {
      get => this.mBackground;
      set => this.mBackground = value;
    }

    /// <summary>
    /// Write-only; the delay is kept only by InfoPopup.
    /// </summary>
    public int ShowDelay
    {
      set => this.InfoPopup.SetShowDelay(value);
    }

    public bool RoundedCorners
    {
      get => this.InfoPopup.RoundedCorners;
      set => this.InfoPopup.RoundedCorners = value;
    }

    public bool ShowShadow
    {
      // True maps to shadow opacity 0.3 and false to 0, so no other opacity can be set through
      // this property.
      set => this.InfoPopup.ShadowOpacity = value ? 0.3 : 0.0;
    }

    public bool DimBackground
    {
      // True dims the overlay to opacity 0.5; false sets it to 0.
      set => this.InfoPopup.OverlayOpacity = value ? 0.5 : 0.0;
    }

    public bool HideOnClickOutside
    {
      set => this.InfoPopup.HideOnClickOutside = value;
    }

    public bool AutoHide
    {
      set => this.InfoPopup.AutoHide = value;
    }

    public bool Modal
    {
      set => this.InfoPopup.SetModal(value);
    }

    public bool Topmost
    {
      set => this.InfoPopup.SetTopmost(value);
    }

    public bool BoldTitle
    {
      get => this.mBoldTitle;
      set
      {
        // Leaves early when the value is unchanged, so the style is reapplied only on a real
        // change.
        if (this.mBoldTitle == value)
          return;
        this.mBoldTitle = value;
        // Before a title exists only the flag is stored.
        if (this.mTitleLabel == null)
          return;
        this.mTitleLabel.SetStyle("Wingdings");
      }
    }

    /// <summary>
    /// Places any control in the given grid row; rows 0 to 3 are also used by the title,
    /// description, image and options panel, so those indices share a row with them.
    /// </summary>
    public void AddRow(int row, Control control)
    {
      AttachedProperty.SetValue<int>(control, GridLayout.Row, row);
      this.PopupPanel.AddChild(control, true);
    }

    public string Title
    {
      // Returns an empty string, not null, until a title has been set.
      get => this.mTitleLabel != null ? this.mTitleLabel.Text : "";
      set
      {
        // Null is ignored and any earlier title label stays.
        if (value == null)
          return;
        Label titleLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
        titleLabel.Text = value;
        titleLabel.SetStyle("Wingdings");
        titleLabel.Font = Theme.Current.GetTitleFont();
        // Each set creates a new label; the field tracks only the newest one.
        this.mTitleLabel = titleLabel;
        AttachedProperty.SetValue<int>(this.mTitleLabel, GridLayout.Row, 0);
        this.PopupPanel.AddChild(this.mTitleLabel, true);
      }
    }

    public string Description
    {
      get => this.mDescription;
      set
      {
        if (value == null)
          return;
        this.mDescription = value;
        Label descriptionLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
        // The 10-unit top margin separates the description from the title above it.
        descriptionLabel.SetMargin(new Thickness(0.0, 10.0, 0.0, 0.0));
        descriptionLabel.SetStyle("Wingdings");
        if (this.UseRichText)
          descriptionLabel.SetRichText(this.mDescription, null, null);
        else
          descriptionLabel.Text = this.mDescription;
        AttachedProperty.SetValue<int>(descriptionLabel, GridLayout.Row, 1);
        this.PopupPanel.AddChild(descriptionLabel, true);
      }
    }

    public string ImagePath
    {
      get => this.mImagePath;
      set
      {
        if (value == null)
          return;
        this.mImagePath = value;
        // Reads the whole file into memory at once; a missing or unreadable file throws out of the
        // setter after mImagePath has already been updated.
        MemoryStream stream = new MemoryStream(File.ReadAllBytes(this.mImagePath));
        ImageView imageView = new ImageView();
        // The extension, such as ".png" with its dot, goes to ImageSource along with the stream.
        imageView.SetSource(new ImageSource((Stream) stream, Path.GetExtension(this.mImagePath), (string) null, true));
        AttachedProperty.SetValue<int>(imageView, GridLayout.Row, 2);
        this.PopupPanel.AddChild(imageView, true);
      }
    }

    public LayoutPanel OptionsPanel
    {
      get
      {
        // Created on first access and reused afterwards, so the checkbox and text box end up in
        // the same panel.
        if (this.mOptionsPanel != null)
          return this.mOptionsPanel;
        LayoutPanel optionsPanel = new LayoutPanel();
        // One auto-height row, with a fill column 0 for the checkbox and an auto-width column 1
        // for the text box.
        optionsPanel.SetRowSizes(new SizeMode[] { SizeMode.Auto });
        optionsPanel.SetColumnSizes(new SizeMode[] { SizeMode.Fill, SizeMode.Auto });
        optionsPanel.SetName("VerticalLayout");
        optionsPanel.SetMargin(new Thickness(0.0, 10.0, 0.0, 0.0));
        this.mOptionsPanel = optionsPanel;
        AttachedProperty.SetValue<int>(this.mOptionsPanel, GridLayout.Row, 3);
        this.PopupPanel.AddChild(this.mOptionsPanel, true);
        return this.mOptionsPanel;
      }
    }

    public string CheckBoxText
    {
      get => this.mCheckBoxText;
      set
      {
        if (value == null)
          return;
        this.mCheckBoxText = value;
        CheckBox checkBox = new CheckBox(this.mCheckBoxText, ControlSize.Regular, true, false, false, true);
        checkBox.SetStyle("Wingdings");
        checkBox.SetMargin(new Thickness(0.0, 0.0));
        checkBox.SetWrap(true);
        // Wires the checkbox to OnCheckBoxSelectedChanged, which keeps IsChecked in step.
        checkBox.SelectedChanged += new EventHandler(this.OnCheckBoxSelectedChanged);
        AttachedProperty.SetValue<int>(checkBox, GridLayout.Column, 0);
        this.OptionsPanel.AddChild(checkBox, true);
      }
    }

    private void OnCheckBoxSelectedChanged(object sender, EventArgs e)
    {
      // IsChecked is updated before raising, so CheckedChanged handlers read the new state.
      this.IsChecked = ((CheckBox) sender).Selected;
      this.OnCheckedChanged(sender, e);
    }

    public string InputText
    {
      get => this.mInputText;
      set
      {
        if (value == null)
          return;
        this.mInputText = value;
        TextBox textBox = new TextBox(this.mInputText, ControlSize.Regular, true, true, ControlContext.Panel);
        textBox.SetMargin(new Thickness(0.0, 0.0));
        // Text edits are passed on through OnInputTextChanged.
        textBox.TextChanged += new EventHandler<TextChangedEventArgs>(this.OnInputTextChanged);
        AttachedProperty.SetValue<int>(textBox, GridLayout.Column, 1);
        this.OptionsPanel.AddChild(textBox, true);
      }
    }

    public ComponentPopup(
      string title,
      string description,
      double width = 300.0,
      global::Quaratia.Platform.WindowlessControls.PopupShape popupShape = global::Quaratia.Platform.WindowlessControls.PopupShape.Normal)
      : this(popupShape, width, true, false)
    {
      // Checks the UI thread before the setters below create any labels.
      UiThread.Instance.VerifyAccess();
      this.Title = title;
      // Both go through their setters, so a null title or description leaves that row empty.
      this.Description = description;
    }

    private void UpdatePadding()
    {
      // Arrow shapes get a 20-unit margin on the arrow side to clear the 10-unit arrow drawn in
      // OnPaint, and turn on the arrow; Normal clears all margins; other shapes leave the margin
      // unchanged.
      switch (this.PopupShape)
      {
        case global::Quaratia.Platform.WindowlessControls.PopupShape.ArrowLeft:
          this.PopupPanel.SetMargin(new Thickness(20.0, 0.0, 10.0, 10.0));
          this.InfoPopup.SetArrowVisible(true);
          break;
        case global::Quaratia.Platform.WindowlessControls.PopupShape.ArrowRight:
          this.PopupPanel.SetMargin(new Thickness(10.0, 0.0, 20.0, 10.0));
          this.InfoPopup.SetArrowVisible(true);
          break;
        case global::Quaratia.Platform.WindowlessControls.PopupShape.Normal:
          this.PopupPanel.SetMargin(new Thickness(0.0, 0.0, 0.0, 0.0));
          break;
      }
    }

    public override void OnPaint(PaintContext context)
    {
      DrawingSurface surface = context.GetSurface();
      switch (this.PopupShape)
      {
        case global::Quaratia.Platform.WindowlessControls.PopupShape.ArrowLeft:
          // The body is inset 10 at the left for the arrow; with Width 300 and Height 80 it spans
          // x 10 to 290, and the triangle is (0,40), (10,35), (10,45).
          surface.FillGeometry(new ColorBrush(this.Background), Geometry.CreateRoundedRectangle(new RectangleD(10.0, 0.0, this.Width - 10.0 - 10.0, this.Height), this.RoundedCorners ? this.CornerRadius : 0.0, new Thickness?(new Thickness(0.0)), BoxModel.BorderBox, Position.All));
          surface.FillGeometry(new ColorBrush(this.Background), new Geometry(new PointD[]
          {
            new PointD(0.0, this.Height / 2.0),
            new PointD(10.0, this.Height / 2.0 - 5.0),
            new PointD(10.0, this.Height / 2.0 + 5.0)
          }));
          break;
        case global::Quaratia.Platform.WindowlessControls.PopupShape.ArrowRight:
        // ArrowUp shares the ArrowRight drawing: the body is shortened by 10 on the right and the
        // tip sits on the right edge at mid-height.
        case global::Quaratia.Platform.WindowlessControls.PopupShape.ArrowUp:
          surface.FillGeometry(new ColorBrush(this.Background), Geometry.CreateRoundedRectangle(new RectangleD(0.0, 0.0, this.Width - 10.0, this.Height), this.RoundedCorners ? this.CornerRadius : 0.0, new Thickness?(new Thickness(0.0)), BoxModel.BorderBox, Position.All));
          surface.FillGeometry(new ColorBrush(this.Background), new Geometry(new PointD[]
          {
            new PointD(this.Width, this.Height / 2.0),
            new PointD(this.Width - 10.0, this.Height / 2.0 - 5.0),
            new PointD(this.Width - 10.0, this.Height / 2.0 + 5.0)
          }));
          break;
        case global::Quaratia.Platform.WindowlessControls.PopupShape.ArrowDown:
          // The body loses 10 units of height, and the arrow tip sits at the bottom centre.
          surface.FillGeometry(new ColorBrush(this.Background), Geometry.CreateRoundedRectangle(new RectangleD(0.0, 0.0, this.Width, this.Height - 10.0), this.RoundedCorners ? this.CornerRadius : 0.0, new Thickness?(new Thickness(0.0)), BoxModel.BorderBox, Position.All));
          surface.FillGeometry(new ColorBrush(this.Background), new Geometry(new PointD[]
          {
            new PointD(this.Width / 2.0, this.Height),
            new PointD(this.Width / 2.0 - 5.0, this.Height - 10.0),
            new PointD(this.Width / 2.0 + 5.0, this.Height - 10.0)
          }));
          break;
        case global::Quaratia.Platform.WindowlessControls.PopupShape.Normal:
          // Only Normal falls back to base painting, and it ignores Background and RoundedCorners
          // here.
          base.OnPaint(context);
          break;
      }
    }

    public virtual void Show(PointD location)
    {
      // When InfoPopup refuses, the call returns silently with nothing shown.
      if (!this.InfoPopup.CanShow())
        return;
      PopupManager.GetInstance().Show(this.InfoPopup, location, null);
    }

    public static void ShowInfo(
      object title,
      object description,
      PointD location,
      bool autoHide = true)
    {
      // The arguments are cast, so a non-null value that is not a string throws
      // InvalidCastException; width and shape are fixed at 300 and Normal.
      ComponentPopup componentPopup = new ComponentPopup((string) title, (string) description, 300.0, global::Quaratia.Platform.WindowlessControls.PopupShape.Normal);
      componentPopup.BoldTitle = true;
      componentPopup.AutoHide = autoHide;
      componentPopup.CornerRadius = 3.0;
      // The instance is not returned; after this point it is reachable only through the
      // PopupManager.
      componentPopup.Show(location);
    }

    public virtual void Hide()
    {
      // The InfoPopup is hidden first, then this control is marked invisible.
      this.InfoPopup.Hide();
      this.Visible = false;
    }

    public event EventHandler InputTextChanged
    {
      add => this.mInputTextChangedHandlers.Add(value, true);
      remove => this.mInputTextChangedHandlers.Remove(value);
    }

    /// <summary>
    /// Also used as the text box's TextChanged handler; it raises again with this popup as sender,
    /// so subscribers never see the text box.
    /// </summary>
    public void OnInputTextChanged(object sender, TextChangedEventArgs e)
    {
      this.mInputTextChangedHandlers.Raise(this, e);
    }

    public event EventHandler CheckedChanged
    {
      add => this.mCheckedChangedHandlers.Add(value, true);
      remove => this.mCheckedChangedHandlers.Remove(value);
    }

    public void OnCheckedChanged(object sender, EventArgs e)
    {
      // Raises with this popup as sender, so subscribers read IsChecked from the popup rather than
      // from the checkbox.
      this.mCheckedChangedHandlers.Raise(this, e);
    }
  }
}
