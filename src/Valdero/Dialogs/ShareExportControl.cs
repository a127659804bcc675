/*
 * Lets the user pick a team project and exposes the chosen project's id, name, workspace and file
 * type to the export dialog. A header label sits above a bordered grid that holds a name label and
 * a project browser. Selection changes copy the item's data into the properties, and setting
 * ProjectId raises ValidityChanged. Activating a project in the browser is forwarded as
 * ShareDataChanged.
 */
using Quaratia.Platform;
using Quaratia.Resources.Text;
using System;
using RectangleD = global::Geometry.Rect;
using Label = global::V0H.TextLabel;

namespace Valdero.Dialogs {
  public class ShareExportControl : MultiStateControl {
    private readonly Label _projectNameLabel;
    private Label _headerLabel;
    private string _projectId;
    private readonly EventCollection _shareDataChanged;

    public ShareExportControl() {
      _shareDataChanged = new EventCollection();
      Spacing = 5d;

      var headerLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      headerLabel.Text = RM_Valdero.SR_ShareExport_Heading;
      headerLabel.ControlSize = ControlSize.Small;
      _headerLabel = headerLabel;

      var grid = new LayoutGrid();
      grid.Columns = new[] { GridSizing.GridSize.Create(30d, double.MinValue) };
      grid.Rows = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill };
      grid.Paint += OnGridPaint;

      var projectNameLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      projectNameLabel.Text = RM_Valdero.SR_ShareExport_ProjectLabel;
      projectNameLabel.ControlSize = ControlSize.RegularDoubleTall;
      projectNameLabel.Padding = new BoxSpacing(5d, 0d, 0d, 0d);
      _projectNameLabel = projectNameLabel;

      var projectBrowser = new TeamProjectBrowser();
      projectBrowser.Padding = new BoxSpacing(0d, 8d, 10d, 8d);
      projectBrowser.ProjectActivated += OnProjectActivated;

      grid.AddChildren(new Panel[] { _projectNameLabel, projectBrowser });
      AddChildren(new Panel[] { _headerLabel, grid });
    }

    public string ProjectId {
      get => _projectId;
      private set {
        _projectId = value;
        // Valid means a project id is present, so Reset, which assigns null, reports false.
        OnValidityChanged(_projectId != null);
      }
    }

    public string ProjectName { get; private set; }

    public string WorkspaceName { get; private set; }

    public ShortcutFileType DestinationType { get; private set; }

    public event EventHandler ShareDataChanged {
      add => _shareDataChanged.Add(value, true);
      remove => _shareDataChanged.Remove(value);
    }

    protected internal override void OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
      // Selections that are not project items are ignored, leaving the previous project in place.
      var item = e.SelectedItem as TeamProjectBrowser.ProjectItem;
      if (item == null) {
        return;
      }

      // ProjectId is assigned first, so ValidityChanged handlers still see the previous name,
      // workspace and type.
      ProjectId = item.Id;
      WorkspaceName = item.WorkspaceName;
      // Only the label text is shortened to 120; ProjectName keeps the full name.
      _projectNameLabel.Text = _headerLabel.TruncateText(item.Name, 120d, true, false);
      ProjectName = item.Name;
      DestinationType = item.FileType;
    }

    private void OnProjectActivated(object sender, ActivationEventArgs e) {
      // The browser stays the sender, which ExportTeamProject casts to Panel.
      _shareDataChanged.Raise(sender, e);
    }

    public void Reset() {
      _projectNameLabel.Text = RM_Valdero.SR_ShareExport_ProjectLabel;
      // Only the label and the id are reset; the other properties keep their last values.
      ProjectId = null;
    }

    /// <summary>
    /// On every paint, draws a 1-wide rounded border of radius 2 around the grid's bounds in the
    /// primary border color.
    /// </summary>
    private void OnGridPaint(object sender, RenderEventArgs e) {
      var widget = (Panel)sender;
      var border = new BorderPath(1d, BoxModel.BorderBox);
      border.AddRoundedRectangle((RectangleD)widget.GetBounds(), 2d, Position.All);
      var borderColor = global::hOX.TOf.Uqam().PrimaryBorderColor;
      e.Graphics.DrawPath(borderColor.ToPen(1d), border);
    }
  }
}
