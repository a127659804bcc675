/*
 * Edits how one style state is filled, either with a solid colour or with an image asset, under a
 * title that names the state. The grid's second column switches between the colour picker and the
 * image text box with browse button, following the drop-down (index 0 is colour, 1 is image).
 * RefreshControls loads the model's fill into the controls. The handlers write edits back to the
 * model for the current State and skip writing while IsRefreshing is set. State should be assigned
 * after construction, because its setter writes to the title label that InitializeComponent
 * creates.
 */
using System;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Localization;
using V0H;
using AxColor = global::XrKJ.WrKo;
using ClickEventArgs = global::C20.a2t;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;
using AxSize = global::Geometry.Size2D;
using AxThickness = global::NrVy.prKz;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Controls
{
    public class StateFillEditor : StatePropertyEditor<WidgetStyle>
    {
        private TextLabel _titleLabel;
        private DropDownList _fillTypeComboBox;
        private StackPanel _colorPanel;
        private ColorButton _colorButton;
        private GridPanel _imagePanel;
        private TextBoxElement _imageTextBox;
        private ActionButton _browseButton;
        private GridPanel _fillGrid;
        private readonly EditorContext _context;
        private AssetReference _asset;
        private ObjectPersistanceContext.IxStyleState _state;

        public ObjectPersistanceContext.IxStyleState State
        {
            get { return _state; }
            set
            {
                // The field is stored before the title is formatted, because the title reads the
                // State property.
                _state = value;
                _titleLabel.Text = Localizer.Format(ResourceStrings.Get(181072),
                                                       new object[] { StyleStates.GetName(State) }).ToUpper();
            }
        }

        public StateFillEditor(EditorContext context)
        {
            _context = context;
            InitializeComponent();
            SetHeight(45d);
        }

        private void InitializeComponent()
        {
            Content = new StackPanel(true, 4d, true, null);

            var title = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.SetWordWrap(true);
            title.VerticalAlignment = AxStringAlignment.Center;
            title.Font = InspectorSection.HeaderFont;
            title.SetStyleName(ResourceStrings.Get(32816));
            _titleLabel = title;

            var grid = new GridPanel();
            grid.SetRows(new[] { GridSizing.GridSize.Auto });
            grid.SetColumns(new[] { GridSizing.GridSize.Weighted(1d, 60d, 200d), GridSizing.GridSize.Fill });
            grid.SetColumnSpacing(18d);
            _fillGrid = grid;

            var comboBox = new DropDownList();
            comboBox.SetEditable(false);
            comboBox.SetDropDownOnly(true);
            comboBox.SetItems(new[]
                                  {
                                      Localizer.Translate(ResourceStrings.Get(85148)),
                                      Localizer.Translate(ResourceStrings.Get(90226))
                                  });
            _fillTypeComboBox = comboBox;
            _fillTypeComboBox.AddSelectionChanged(new EventHandler<SelectionChangedEventArgs>(FillTypeSelectionChanged));

            var colorPicker = new ColorPickerPanel(false);
            _colorButton = colorPicker.ColorButton;
            _colorButton.Text = "";
            _colorButton.SetButtonSize(new AxSize(28d, 28d));
            _colorButton.SetSwatchSize(new AxSize(28d, 28d));
            _colorPanel = ColorPickerLayout.Wrap(colorPicker);
            _colorButton.AddColorChanged(new EventHandler(ColorButtonColorChanged));
            _colorButton.AddColorCleared(new EventHandler(ColorButtonColorCleared));
            colorPicker.EyedropperButton.AddClick(new EventHandler<ClickEventArgs>(EyedropperClick));

            _imagePanel = InspectorSection.CreateTextBoxWithButton("", out _imageTextBox, out _browseButton, double.MaxValue);
            _imageTextBox.AddTextCommitted(new EventHandler(ImageTextCommitted));
            _browseButton.AddClick(new EventHandler<ClickEventArgs>(BrowseClick));
            _imagePanel.AddRange(new ViewElement[] { _imageTextBox, _browseButton });

            var comboHolder = new AlignedPanel(LayoutAlignment.Fill, LayoutAlignment.Center, default(AxThickness))
                                  {
                                      Content = _fillTypeComboBox
                                  };
            _fillGrid.AddRange(new ViewElement[] { comboHolder, _colorPanel });
            Content.AddRange(new ViewElement[] { _titleLabel, _fillGrid });
        }

        protected override void RefreshControls()
        {
            var model = GetModel();
            if (model == null)
                return;

            // A state that has a colour shows the colour choice. Any other state is treated as an
            // image fill, even when it has no asset.
            if (model.HasColor(State))
            {
                var color = model.GetColor(State);
                _fillTypeComboBox.SelectIndex(0);
                _colorButton.SetColor(color);
            }
            else
            {
                // The asset is kept so later text commits and browsing pass it back to the model
                // together with the name.
                _asset = model.GetAsset(State);
                var name = model.GetAssetName(State);
                _fillTypeComboBox.SelectIndex(1);
                _imageTextBox.Text = name;
            }
        }

        private void FillTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GetModel() == null)
                return;

            if (_fillTypeComboBox.GetSelectedIndex() == 0)
            {
                _colorButton.SetColor(AxColor.Empty);
                // The grid's last child is the panel now in the second column. It is removed
                // before the other panel is added, so only one panel is ever shown there.
                _fillGrid.Remove(_fillGrid.Last());
                _fillGrid.Add(_colorPanel, true);
            }
            else
            {
                // Switching to image clears the name and commits it at once, so the model's fill
                // for this state is set from an empty name and the current asset.
                _imageTextBox.Text = "";
                ImageTextCommitted(this, EventArgs.Empty);
                _fillGrid.Remove(_fillGrid.Last());
                _fillGrid.Add(_imagePanel, true);
            }
        }

        private void EyedropperClick(object sender, ClickEventArgs e)
        {
            // A null result means no colour was picked, so the button keeps its colour.
            AxColor? color = ScreenColorPicker.PickColor(true);
            if (color.HasValue)
                _colorButton.SetColor(color.Value);
        }

        private void ColorButtonColorCleared(object sender, EventArgs e)
        {
            _colorButton.SetColor(AxColor.Empty);
        }

        private void ColorButtonColorChanged(object sender, EventArgs e)
        {
            // Skipping the write while refreshing stops values loaded from the model from being
            // written straight back to it.
            if (IsRefreshing)
                return;
            GetModel().SetColor(_colorButton.GetColor(), State);
        }

        private void ImageTextCommitted(object sender, EventArgs e)
        {
            if (!IsRefreshing)
                GetModel().SetAsset(_imageTextBox.Text, _asset, State);
        }

        private void BrowseClick(object sender, ClickEventArgs e)
        {
            // Opens a browser starting from the current asset and name. The choice comes back
            // through AssetChosen.
            BrowseForAsset(_context, _asset, _imageTextBox.Text, false, new Action<AssetReference, string>(AssetChosen));
        }

        private void AssetChosen(AssetReference asset, string name)
        {
            // The asset is updated before the model call, so SetAsset receives the new reference
            // together with its name.
            _asset = asset;
            _imageTextBox.Text = name;
            GetModel().SetAsset(_imageTextBox.Text, _asset, State);
        }
    }
}
