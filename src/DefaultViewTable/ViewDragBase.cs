/*
 * Draws and handles one of four thin strips framing a table view, placed on the side named by its
 * Position. Each time the view updates, RenderUpdate sets Bounds from the frame's Rect, and Render
 * fills those bounds with a translucent accent colour. IsVisible decides whether the strip appears
 * at all, from the current single selection. The Cursor, HandleDoubleClick and HandleMouseDown
 * members act only while the framed object is unlocked and editable, or branch on whether it is a
 * parent cell.
 */
using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Editor.Interface;
using LinkView.OldLineSystem;
using SharpDX;
using RectD = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using PointD = global::Quaratia.Geometry.Vector2D;
using AxCursor = global::srkn.frkx;

namespace DefaultViewTable
{
    partial class ViewDragBase : EditorObjectView
    {
        private readonly Position _position;
        private readonly EditorObjectViewTable _viewObject;

        /// <summary>
        /// Shows the strip only when exactly one TreeNodeObject is selected and its parent is this
        /// view's Object, meaning a child of the framed object is selected.
        /// </summary>
        public override bool IsVisible
        {
            get
            {
                var selected = Editor.Selection.GetSingle<TreeNodeObject>();
                TreeNodeObject parent = selected == null ? null : selected.Parent;
                return parent == Object;
            }
        }

        protected override void RenderUpdate()
        {
            // Each strip is 6 units thick and lies just outside Rect. The Left and Right strips
            // are 12 longer than the height, so they also cover the corners. For example, with
            // Rect at (10, 20) sized 100×50, Left becomes (4, 14, 6, 62), Top (4, 14, 112, 6),
            // Right (110, 14, 6, 62) and Bottom (4, 70, 112, 6).
            var recPosition = Rect;
            switch (_position)
            {
                case Position.Left:
                    Bounds = new RectD(
                        recPosition.X - 6,
                        recPosition.Y - 6,
                        6,
                        recPosition.Height + 12);
                    break;
                case Position.Top:
                    Bounds = new RectD(
                        recPosition.X - 6,
                        recPosition.Y - 6,
                        recPosition.Width + 12,
                        6);
                    break;
                case Position.Right:
                    Bounds = new RectD(
                        recPosition.X + recPosition.Width,
                        recPosition.Y - 6,
                        6,
                        recPosition.Height + 12);
                    break;
                case Position.Bottom:
                    Bounds = new RectD(
                        recPosition.X - 6,
                        recPosition.Y + recPosition.Height,
                        recPosition.Width + 12,
                        6);
                    break;
            }
        }

        public override AxCursor Cursor
        {
            get
            {
                // Locked or non-editable objects fall back to the default cursor, so the strip
                // does not advertise an action it will refuse.
                if (Object.IsLocked)
                {
                    return AxCursor.Default;
                }
                if (!Object.IsEditable)
                {
                    return AxCursor.Default;
                }
                return AxCursor.Sc9S();
            }
            set { base.Cursor = value; }
        }

        public override void HandleDoubleClick(double x, double y, PointD point)
        {
            // Opens the object for editing only under the same lock and editable checks the cursor
            // uses; the base handler runs in every case.
            if (!Object.IsLocked && Object.IsEditable)
            {
                Editor.EditObject(Object);
            }
            base.HandleDoubleClick(x, y, point);
        }

        public override bool HandleMouseDown(AxMouseButtons mouseButtons = AxMouseButtons.Left)
        {
            // Any non-right button uncollapses with false and reports the event handled without
            // reaching the base handler.
            if (!mouseButtons.Right())
            {
                Editor.UncollapseMasterAdorner(Object, false);
                return true;
            }
            // On a right click, the adorner is uncollapsed with true first. A parent cell then
            // collapses it again and stops; other objects pass the click to the base handler.
            Editor.UncollapseMasterAdorner(Object, true);
            if (!Object.isParentCell)
            {
                return base.HandleMouseDown(mouseButtons);
            }
            Editor.CollapseMasterAdorner(Object);
            return true;
        }

        public override void Render(IRenderer renderer)
        {
            // Fills the bounds computed in RenderUpdate with the accent colour at alpha 48.
            renderer.FillRectangle(new SolidBrush(AxColor.FromAlpha(48, AxColor.Accent)), Bounds.ToRenderRect());
        }

        public override Graphics Graphics
        {
            get
            {
                // Only parent cells get the base graphics; every other object gets the shared
                // EmptyGraphics instance.
                if (Object.isParentCell)
                {
                    return base.Graphics;
                }
                return EmptyGraphics.Instance;
            }
            set { base.Graphics = value; }
        }

        public override int Layer
        {
            get { return 0; }
        }
    }
}
