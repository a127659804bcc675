/*
 * Decides when the toolbox coach mark is shown and turns clicks on it into events. The constructor
 * wires clicks on the panel to the public Clicked event and clicks on its close button to
 * dismissal. It also registers the panel's positioned widget, listens for tag visibility changes,
 * and starts dismissed. Dismissed toggles the tool's active state and refreshes placement. The
 * panel is shown lazily in Enter and Render, and it is hidden when the toolbox is not shown or on
 * Cancel.
 */
using System;
using Quaratia.RP;
using Quaratia.Platform.WindowlessControls;
using Quaratia;
using QuaratiaDrawing;
using Quaratia.Platform;
using Quaratia.RP.Helpers;
using RectangleD = global::Geometry.Rect;

namespace MelsaVan
{
    public class ToolboxCoachMarkToolModel : ToolModel
    {
        private bool dismissed;
        private readonly EventList clicked;
        private readonly ToolboxCoachMark coachMark;

        public event EventHandler Clicked
        {
            add
            {
                clicked.Add(value, true);
            }
            remove
            {
                clicked.Remove(value);
            }
        }

        public ToolboxCoachMarkToolModel(Controller controller)
            : base(controller, interactsWithScreen: true)
        {
            clicked = new EventList();
            coachMark = new ToolboxCoachMark(controller);
            coachMark.AddClickHandler(new EventHandler<MouseEventArgs>(OnCoachMarkClick));
            coachMark.closeButton.AddClickHandler(new EventHandler<MouseEventArgs>(OnCloseButtonClick));
            AddPositionedWidget(coachMark.positionedWidget);
            Editor.AddTagVisibilityChangedHandler(new EventHandler(TagVisibilityChanged));
            // The field starts false, so this assignment passes the change check, deactivates the
            // tool and refreshes visibility.
            Dismissed = true;
            UpdateVisibility();
        }

        private void OnCoachMarkClick(object sender, MouseEventArgs e)
        {
            clicked.Raise(this, EventArgs.Empty);
            // Marking the event handled keeps the click from reaching widgets beneath the panel.
            e.SetHandled(true);
        }

        private void OnCloseButtonClick(object sender, MouseEventArgs e)
        {
            Dismissed = true;
            e.SetHandled(true);
        }

        public bool Dismissed
        {
            get
            {
                return dismissed;
            }
            set
            {
                // Acting only on a real change means repeated assignments of the same value never
                // call SetActive or UpdateVisibility again.
                if (dismissed != value)
                {
                    dismissed = value;
                    SetActive(!dismissed);
                    UpdateVisibility();
                }
            }
        }

        private void TagVisibilityChanged(object sender, EventArgs e)
        {
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            if (IsToolboxShown())
            {
                RectangleD bounds = Editor.ToolboxBounds();
                // This only re-anchors the panel to the toolbox bounds; it does not make it
                // visible, which is left to ShowIfNeeded.
                coachMark.Update(bounds.ToAnchor());
                return;
            }
            coachMark.Visible = false;
        }

        public override void Enter(ToolEnterArgs e)
        {
            ShowIfNeeded();
            base.Enter(e);
        }

        public override bool Render(RenderArgs e, IGraphicContext context)
        {
            ShowIfNeeded();
            return base.Render(e, context);
        }

        private void ShowIfNeeded()
        {
            // The non-short-circuit & evaluates IsToolboxShown even when the mark is dismissed;
            // the panel is shown only when both conditions hold.
            if (!dismissed & IsToolboxShown())
            {
                coachMark.Visible = true;
            }
        }

        public override void Cancel()
        {
            coachMark.Visible = false;
            base.Cancel();
        }
    }
}
