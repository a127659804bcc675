/*
 * Shows a floating strip above or below the dynamic panel being edited, holding a button for the
 * enclosing open panels, the panel's state tabs and an "all states" button. ShowFor picks the
 * panel, fills the parent list and places the strip through UpdatePosition, which runs again when
 * the panel changes or the chooser becomes visible. OnPaint decides on every repaint whether the
 * strip should show, from the mouse position, the grip hover and the area kept in ActiveArea.
 * Editor scrolling closes any open popups, and choosing a parent panel opens that panel's current
 * diagram in the editor file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;
using Quaratia.Localization;
using PointD = global::Quaratia.Geometry.Vector2D;
using IconButton = global::sWC.MWO;
using S2p;
using Theme = global::Quaratia.RP.Core.Theme;
using ThemeColor = global::XrKJ.WrKo;

namespace Quaratia
{
    using Rect = global::Geometry.Rect;
    public class DynamicPanelsChooser : FloatingPanel
    {
        /// <summary>
        /// Adorner whose bounds UpdatePosition sets each time the strip moves, and whose visibility
        /// OnPaint switches together with the three child controls.
        /// </summary>
        internal readonly DiagramAdorner grip;
        private Lib.EditorFile.StateTabs stateTabs;
        private ParentPanelsButton parentPanelsButton;
        private readonly Lib.EditorFile editorFile;
        private readonly IEditor editor;

        public DynamicPanelsChooser(Lib.EditorFile editorFile, IEditor editor)
        {
            this.editorFile = editorFile;
            this.editor = editor;
            // Popups are anchored to the old view position, so a scroll closes both the parent
            // list and the state tab popups.
            editor.Viewport.Scrolled += OnEditorScrolled;
            grip = new DynamicPanelsChooserGrip(editor, this);
            InitializeControls();
        }

        public IconButton AllStatesButton { get; set; }

        public DynamicPanel Panel
        {
            get
            {
                return stateTabs.Panel;
            }
            // Unsubscribing from the old panel first means only the current panel's changes can
            // reposition the strip; a null value leaves nothing subscribed.
            set
            {
                if (stateTabs.Panel != null)
                {
                    stateTabs.Panel.Changed -= OnPanelChanged;
                }
                stateTabs.Panel = value;
                if (stateTabs.Panel != null)
                {
                    stateTabs.Panel.Changed += OnPanelChanged;
                }
            }
        }

        /// <summary>
        /// Result of the last panel hit test, kept between repaints so the strip stays shown while
        /// the mouse moves from the panel into the grip area.
        /// </summary>
        private bool MouseWasOverPanel { get; set; }

        /// <summary>
        /// Reading this property also overwrites MouseWasOverPanel, and it returns false when there
        /// is no panel.
        /// </summary>
        private bool IsMouseOverPanel
        {
            get
            {
                bool isOver = Panel?.HitTest(editor.MouseLocation, false) ?? false;
                MouseWasOverPanel = isOver;
                return isOver;
            }
        }

        /// <summary>
        /// Grip bounds grown by a thin strip, so a mouse on the edge between grip and panel still
        /// counts as inside.
        /// </summary>
        private ScreenArea ActiveArea { get; set; }

        private void OnEditorScrolled(object sender, ViewportScrollArgs args)
        {
            parentPanelsButton.HidePopup();
            stateTabs.ClosePopups();
        }

        private void OnPanelChanged(object sender, ValueEventArgs<object> args)
        {
            if (Visible)
            {
                UpdatePosition();
            }
        }

        private void InitializeControls()
        {
            SetRows(new[] { SizeMode.Fill });
            SetColumns(new[] { SizeMode.Auto, SizeMode.Fill, SizeMode.Auto });
            SetTitle(StringTable.Get(205456));
            CornerRadius = 2d;

            parentPanelsButton = new ParentPanelsButton(editor)
            {
                Margin = new Thickness(4d, 0d, 7d, 0d)
            };
            parentPanelsButton.PanelChosen += OnParentPanelChosen;

            stateTabs = new Lib.EditorFile.StateTabs(editor, editor.Client.GetStateTabsOptions(), editorFile)
            {
                Margin = new Thickness(4d, 0d, 0d, 0d)
            };

            IconButton button = new IconButton(Images.all_states, new SizeD(0d, 1d), false, false, null);
            button.SetControlSize(ControlSize.Small);
            button.SetShowBorder(false);
            button.SetShowBackground(false);
            button.SetIconColorTransform(GetButtonIconColor);
            button.ToolTip = Localizer.Translate(StringTable.Get(205494));
            AllStatesButton = button;
            AllStatesButton.Click += OnAllStatesClick;

            SetChildren(new Element[] { parentPanelsButton, stateTabs, AllStatesButton });
        }

        /// <summary>
        /// With the mouse in the chooser or ActiveArea, the short-circuit keeps the strip shown
        /// without a new hit test once the mouse has been over the panel; anywhere else the panel
        /// must be hit now, which also resets the remembered flag.
        /// </summary>
        public override void OnPaint(PaintArgs args)
        {
            bool show;
            if (editor.HoveredAdorner == grip)
            {
                show = true;
            }
            else if (!editor.IsMouseOver())
            {
                show = false;
            }
            else if (IsMouseOver() || ActiveArea.Contains(editor.MouseLocation))
            {
                show = MouseWasOverPanel || IsMouseOverPanel;
            }
            else
            {
                show = IsMouseOverPanel;
            }

            if (show)
            {
                // Visibility is written only when it differs from the current state, and the
                // children are painted only while the strip is shown.
                if (!grip.Visible || !AllStatesButton.Visible)
                {
                    grip.Visible = AllStatesButton.Visible = stateTabs.Visible = parentPanelsButton.Visible = true;
                }
                base.OnPaint(args);
            }
            else if (grip.Visible || AllStatesButton.Visible)
            {
                grip.Visible = AllStatesButton.Visible = stateTabs.Visible = parentPanelsButton.Visible = false;
            }
        }

        private void OnAllStatesClick(object sender, ClickArgs args)
        {
            editor.ShowAllStates(Panel);
        }

        private void OnParentPanelChosen(object sender, ValueEventArgs<DynamicPanel> args)
        {
            editorFile.OpenDiagram(args.Value.CurrentPanelDiagram);
        }

        private Rect ToViewBounds(Widget widget)
        {
            Rect bounds = widget.GetBounds();
            // Subtracts the scroll offset, then scales by zoom, to turn document bounds into view
            // coordinates.
            return new Rect(bounds.Location - editor.ScrollLocation, bounds.Size) * editor.Zoom;
        }

        public void ShowFor(DynamicPanel panel)
        {
            // The compact preference is read on every call, so a change to it shows up the next
            // time a panel is chosen.
            SetCompactStates(editor.Client.Preferences.CompactStateTabs);
            Panel = panel;
            if (Panel == null)
            {
                return;
            }
            // The open panels in reverse order without the current one; if none are left, the
            // parent button is taken out of the layout, otherwise it goes back into the first
            // column.
            IEnumerable<DynamicPanel> parentPanels = editor.GetOpenDynamicPanels().Reverse().Except(new DynamicPanel[] { Panel });
            parentPanelsButton.SetPanels(parentPanels);
            if (!parentPanels.Any())
            {
                RemoveChild(parentPanelsButton);
            }
            else
            {
                InsertChild(0, parentPanelsButton, true);
            }
            UpdatePosition();
            PerformLayout(false, false);
        }

        internal void SetCompactStates(bool compact)
        {
            stateTabs.SetCompact(compact);
        }

        /// <summary>
        /// Example: a panel 150 wide at zoom 1 gets a 200 wide grip, one 600 wide gets 400. A panel
        /// top at y 10 with rulers hidden puts the grip on its bottom edge; at y 40 the grip sits
        /// at y 13, 26 high plus a 1 gap above the panel.
        /// </summary>
        internal void UpdatePosition()
        {
            if (Panel == null)
            {
                return;
            }
            Rect bounds = Panel.GetBounds() * editor.Zoom;
            double width = MathUtil.Clamp(bounds.Width, 200d, 400d);
            PointD location = bounds.Location;
            bool below = location.Y < 26d && !editor.RulersVisible;
            PointD gripLocation = below ? bounds.BottomLeft : bounds.Location - new PointD(0d, 27d);
            grip.SetBounds(new Rect(gripLocation, width, 26d));
            stateTabs.UpdateLayout();
            // The strip height is max(1/zoom, 1): 2 at zoom 0.5, 1 at zoom 2; it goes below or
            // above to match the grip side.
            ActiveArea = grip.GetBounds().Expand(new SizeD(0d, MathUtil.Max(1d / editor.Zoom, 1d)), below ? Position.Bottom : Position.Top, default(SizeD));
        }

        protected override void OnVisibleChanged(EventArgs args)
        {
            base.OnVisibleChanged(args);
            if (Visible)
            {
                UpdatePosition();
            }
        }

        internal void RefreshStates()
        {
            stateTabs.RefreshStates();
        }

        /// <summary>
        /// Icon color callback: while the button is hovered, any input color is replaced by the
        /// theme accent converted with 1; otherwise the color passes through unchanged.
        /// </summary>
        private ColorValue GetButtonIconColor(ColorValue color)
        {
            if (AllStatesButton.IsMouseOver())
            {
                ThemeColor accent = Theme.Current.AccentColor;
                return accent.ToColor(1d);
            }
            return color;
        }
    }
}
