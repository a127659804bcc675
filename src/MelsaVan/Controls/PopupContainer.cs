/*
 * A popup panel that stacks a title, a description, an image and an options row into a grid,
 * paints a bubble background whose arrow depends on the shape, and is shown and hidden through its
 * Transition object. Each content setter builds a new child control and adds it at a fixed grid
 * row: title 0, description 1, image 2, options 3. The options grid is created on first use by
 * CheckBoxText or LinkText, with the checkbox in column 0 and the link in column 1. Checkbox and
 * link events are raised again through invoker fields, with the popup as sender.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.Operations;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using MelsaVan.DataModel;
using MelsaVan.Model;
using MelsaVan.View;
using QuaratiaRPInterfaces;
using Rect = global::Geometry.Rect;
using Grid = global::Quaratia.Platform.GridPanel;

namespace MelsaVan.Controls
{
    public partial class PopupContainer : ShapeControl
    {
        /// <summary>
        /// Grid holding the content rows; every setter and AddRow sets the Row attached property on
        /// a child before adding it here.
        /// </summary>
        private readonly Grid _container;
        /// <summary>
        /// Shape chosen at construction; it drives the margins in ApplyShapeMargins, the drawing in
        /// OnPaint and the offset in ArrowMov.
        /// </summary>
        protected PopupShape _shape;
        private Color _fillColor;
        private bool _minimized;
        private TextBlock _titleControl;
        /// <summary>
        /// Read by the Description setter to choose between markdown rendering and plain text.
        /// </summary>
        public readonly bool IsMarkdown;
        private string _description;

        private string _imagePath;

        private Grid _optionsPanel;
        /// <summary>
        /// Mirrors the checkbox's Selected state and is updated in CheckBox_SelectedChanged;
        /// writing this field does not change the checkbox.
        /// </summary>
        public bool IsCheckBoxSelected;
        private string _checkBoxText;
        private string _linkText;

        public readonly TransitionParams Transition;
        private readonly IEventInvoker<LinkClickedEventArgs> _linkClicked;
        private readonly IEventInvoker<EventArgs> _checkBoxChanged;

        /// <summary>
        /// For left and right arrows, returns the y coordinate of the lower corner of the arrow
        /// triangle drawn in OnPaint; for example, Height 100 gives 100 / 2.0 + 5 = 55. Other
        /// shapes return 0.
        /// </summary>
        public double ArrowMov
        {
            get
            {
                switch (_shape)
                {
                    case PopupShape.ArrowLeft:
                    case PopupShape.ArrowRight:
                        return Height / 2.0+5;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Used for every brush in the arrow cases of OnPaint; the Normal shape paints through the
        /// base class and does not read it here.
        /// </summary>
        public Color FillColor
        {
            get => _fillColor;
            set => _fillColor = value;
        }

        public int BorderSize
        {
            // Write-only settings from here on are passed straight to Transition and keep no local
            // state.
            set => Transition.SetBorderSize(value);
        }

        public bool RoundedCorners
        {
            get => Transition.RoundedCorners;
            set => Transition.RoundedCorners = value;
        }

        public bool ShowShadow
        {
            // Maps the flag to a shadow opacity of 0.3, or 0 for no shadow.
            set => Transition.ShadowOpacity = value ? 0.3 : 0;
        }

        public bool Animated
        {
            // Maps the flag to an animation duration of 0.5, or 0 to show without animation.
            set => Transition.AnimationDuration = value ? 0.5 : 0;
        }

        public bool IsTransitioningIn
        {
            set => Transition.IsTransitioningIn = value;
        }

        public bool AllowScrollBars
        {
            set => Transition.AllowScrollBars = value;
        }

        public bool DisableBackgroundImage
        {
            set => Transition.SetDisableImageCache(value);
        }

        public bool UseOffset
        {
            set => Transition.SetUseOffset(value);
        }

        public bool Minimized
        {
            get => _minimized;
            set
            {
                // Reapplies the title style only when the flag actually changes and a title
                // exists; otherwise only the field is stored.
                if (_minimized != value && _titleControl != null)
                    _titleControl.SetStyle(ResourceStrings.Get(392912));
                _minimized = value;
            }
        }

        /// <summary>
        /// Rows 0 to 3 are also used by the content setters, so a caller's row may share a cell
        /// with them.
        /// </summary>
        public void AddRow(int row, Control control)
        {
            AttachedProperty.SetValue<int>(control, GridProperties.Row, row);
            _container.AddChild(control, true);
        }

        public string Title
        {
            get
            {
                // Reads from the most recently created title block, or returns an empty string if
                // no title was ever set.
                if (_titleControl != null)
                    return _titleControl.Text;
                return "";
            }
            set
            {
                // A null title is ignored, leaving any earlier title in place.
                if (value == null)
                    return;
                var styleName = ResourceStrings.Get(392912);
                // Every assignment adds another TextBlock at row 0; earlier blocks are not removed
                // here, and the getter follows the newest one.
                var title = new TextBlock("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                title.Text = value;
                title.SetStyle(styleName);
                title.Font = FontLibrary.Current.TitleFont;
                _titleControl = title;
                AttachedProperty.SetValue<int>(_titleControl, GridProperties.Row, 0);
                _container.AddChild(_titleControl, true);
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (value == null)
                    return;
                _description = value;
                var label = new TextBlock("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                // A top margin of 10 separates the description from the title row above it.
                label.Margin = new MarginSpec(0, 10, 0, 0);
                label.SetStyle(ResourceStrings.Get(392912));
                if (IsMarkdown)
                    label.SetMarkdown(_description, null, null);
                else
                    label.Text = _description;
                AttachedProperty.SetValue<int>(label, GridProperties.Row, 1);
                _container.AddChild(label, true);
            }
        }

        public string ImagePath
        {
            get => _imagePath;
            set
            {
                if (value == null)
                    return;
                _imagePath = value;
                // Reads the whole file into memory at once, so a missing or unreadable path throws
                // here. The extension (for example ".png") is passed along with the stream to
                // ImageData.
                var stream = new MemoryStream(File.ReadAllBytes(_imagePath));
                var image = new ImageBox();
                image.SetSource(new ImageData(stream, Path.GetExtension(_imagePath), null, true));
                AttachedProperty.SetValue<int>(image, GridProperties.Row, 2);
                _container.AddChild(image, true);
            }
        }

        public Grid OptionsPanel
        {
            get
            {
                // The panel is built once, on first access, and then reused, so the checkbox and
                // the link share the same row 3 grid.
                if (_optionsPanel == null)
                {
                    var panel = new Grid();
                    panel.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
                    // A star column for the checkbox and an auto column for the link, so the link
                    // keeps its natural width and the checkbox takes the remaining space.
                    panel.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Auto });
                    panel.SetName(ResourceStrings.Get(31036));
                    panel.Margin = new MarginSpec(0, 10, 0, 0);
                    _optionsPanel = panel;
                    AttachedProperty.SetValue<int>(_optionsPanel, GridProperties.Row, 3);
                    _container.AddChild(_optionsPanel, true);
                }
                return _optionsPanel;
            }
        }

        public string CheckBoxText
        {
            get => _checkBoxText;
            set
            {
                if (value == null)
                    return;
                _checkBoxText = value;
                // Each assignment adds a new checkbox in column 0, and each one is wired to the
                // same handler.
                var checkBox = new CheckBox(_checkBoxText, ControlSize.Regular, true, false, false, true);
                checkBox.SetStyle(ResourceStrings.Get(392912));
                checkBox.Margin = new MarginSpec(0, 0);
                checkBox.SetAutoSize(true);
                checkBox.SelectedChanged += CheckBox_SelectedChanged;
                AttachedProperty.SetValue<int>(checkBox, GridProperties.Column, 0);
                OptionsPanel.AddChild(checkBox, true);
            }
        }

        private void CheckBox_SelectedChanged(object sender, EventArgs e)
        {
            // The field is updated before the event is raised, so CheckBoxChanged handlers already
            // see the new state.
            IsCheckBoxSelected = ((CheckBox)sender).Selected;
            OnCheckBoxChanged(sender, e);
        }

        public string LinkText
        {
            get => _linkText;
            set
            {
                if (value == null)
                    return;
                _linkText = value;
                var link = new LinkLabel(_linkText, ControlSize.Regular, true, true, ControlContext.Panel);
                link.Margin = new MarginSpec(0, 0);
                // Link clicks are forwarded to OnLinkClicked, which raises this popup's
                // LinkClicked event.
                link.Clicked += OnLinkClicked;
                AttachedProperty.SetValue<int>(link, GridProperties.Column, 1);
                OptionsPanel.AddChild(link, true);
            }
        }

        public PopupContainer(string title, string description, double width=300d, PopupShape shape= PopupShape.Normal)
            :this(shape, width, true, false)
        {
            ExceptionHandling.AssertNoExceptions();
            // A null title or description is skipped by its setter, so either row can be left
            // empty.
            Title = title;
            Description = description;
        }

        private void ApplyShapeMargins()
        {
            // Side arrows get a margin of 20 on the arrow side and 10 on the other, which leaves
            // room for the 10-pixel arrow strip painted in OnPaint. ArrowUp and ArrowDown have no
            // case and keep their current margin.
            switch (_shape)
            {
                case PopupShape.ArrowLeft:
                    _container.Margin = new MarginSpec(20, 0, 10, 10);
                    Transition.SetUseArrowOffset(true);
                    break;
                case PopupShape.ArrowRight:
                    _container.Margin = new MarginSpec(10, 0, 20, 10);
                    Transition.SetUseArrowOffset(true);
                    break;
                case PopupShape.Normal:
                    _container.Margin = new MarginSpec(0, 0, 0, 0);
                    break;
            }
        }

        public override void OnPaint(PaintArgument e)
        {
            var g = e.Graphics;

            switch (_shape)
            {
                case PopupShape.ArrowLeft:
                    // For Width 300 and Height 100, the body spans x 10 to 290. The triangle
                    // (0,50), (10,45), (10,55) points out of the left edge, giving a 10-pixel base
                    // centred vertically.
                    g.FillGeometry(new SolidBrush(FillColor), Geometry.CreateRectangle(new Rect(10, 0, Width - 10 - 10, Height),
                        RoundedCorners ? FontLibrary.Current.LargeRadius : 0, new MarginSpec(0), BoxModel.BorderBox, Position.All));
                    g.FillGeometry(new SolidBrush(FillColor), new Geometry(new Point[]
                        {new Point(0, Height / 2.0), new Point(10, Height / 2.0 - 5), new Point(10, Height / 2.0 + 5)}));
                    break;
                case PopupShape.ArrowRight:
                    g.FillGeometry(new SolidBrush(FillColor), Geometry.CreateRectangle(new Rect(0, 0, Width - 10, Height),
                        RoundedCorners ? FontLibrary.Current.LargeRadius : 0, new MarginSpec(0), BoxModel.BorderBox, Position.All));
                    g.FillGeometry(new SolidBrush(FillColor), new Geometry(new Point[]
                        {new Point(Width, Height / 2.0), new Point(Width - 10, Height / 2.0 - 5), new Point(Width - 10, Height / 2.0 + 5)}));
                    break;
                case PopupShape.ArrowUp:
                    g.FillGeometry(new SolidBrush(FillColor), Geometry.CreateRectangle(new Rect(0, 0, Width - 10, Height),
                        RoundedCorners ? FontLibrary.Current.LargeRadius : 0, new MarginSpec(0), BoxModel.BorderBox, Position.All));
                    g.FillGeometry(new SolidBrush(FillColor), new Geometry(new Point[]
                        {new Point(Width, Height / 2.0), new Point(Width - 10, Height / 2.0 - 5), new Point(Width - 10, Height / 2.0 + 5)}));
                    break;
                case PopupShape.ArrowDown:
                    // For Width 300 and Height 100, the body spans y 0 to 90. The triangle
                    // (150,100), (145,90), (155,90) points down from the bottom centre.
                    g.FillGeometry(new SolidBrush(FillColor), Geometry.CreateRectangle(new Rect(0, 0, Width, Height - 10),
                        RoundedCorners ? FontLibrary.Current.LargeRadius : 0, new MarginSpec(0), BoxModel.BorderBox, Position.All));
                    g.FillGeometry(new SolidBrush(FillColor), new Geometry(new Point[]
                        {new Point(Width / 2.0, Height), new Point(Width / 2.0 - 5, Height - 10), new Point(Width / 2.0 + 5, Height - 10)}));
                    break;
                case PopupShape.Normal:
                    // A popup without an arrow uses the base shape painting, including its corner
                    // radius.
                    base.OnPaint(e);
                    break;
            }
        }

        public virtual void Show(Point location)
        {
            // Nothing happens when the transition reports it cannot show. Otherwise the Transition
            // object, not the control itself, is handed to the popup manager.
            if (Transition.CanShow())
            {
                PopupManager.Instance.Show(Transition, location, null);
            }
        }

        /// <summary>
        /// Convenience helper for a one-off popup. A non-string argument throws on the cast, while
        /// null passes the cast and is then skipped by the setter.
        /// </summary>
        public static void Show(object title, object message, Point location, bool scrollText = true)
        {
            var p = new PopupContainer((string)title, (string)message, 300d, PopupShape.Normal);
            // Set after the title exists, so this first change restyles the title block.
            p.Minimized = true;
            p.AllowScrollBars = scrollText;
            p.CornerRadius = FontLibrary.Current.LargeRadius;
            p.Show(location);
        }

        public virtual void Hide()
        {
            // The transition is hidden first, then the control itself is made invisible.
            Transition.Hide();
            Visible = false;
        }

        public event EventHandler LinkClicked
        {
            // Handlers are stored in the invoker, not in a compiler-generated field; OnLinkClicked
            // calls them.
            add { _linkClicked.Add(value, true); }
            remove { _linkClicked.Remove(value); }
        }

        public void OnLinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Raises the event with the popup as sender in place of the inner LinkLabel, and
            // passes the original arguments on.
            _linkClicked.Invoke(this, e);
        }

        public event EventHandler CheckBoxChanged
        {
            add { _checkBoxChanged.Add(value, true); }
            remove { _checkBoxChanged.Remove(value); }
        }

        public void OnCheckBoxChanged(object sender, EventArgs e)
        {
            // Raises the event with the popup as sender; handlers can read IsCheckBoxSelected for
            // the new state.
            _checkBoxChanged.Invoke(this, e);
        }
    }
}
