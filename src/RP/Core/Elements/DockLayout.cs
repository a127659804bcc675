using Quaratia.Platform;

namespace Rp.Core.Elements
{
    /// <summary>
    /// Docks children in sequence order, each taking space from the area left by earlier ones.
    /// </summary>
    public static class DockLayout
    {
        public static void Arrange<TChild>(global::Quaratia.SizeD availableSize, 
            System.Collections.Generic.IEnumerable<TChild> children, 
            YgM.igb<TChild, gxqi.Qxqy> getDesiredBounds, 
            YgM.igb<TChild, DockStyle> getDockStyle, 
            Hg3.agl<TChild, gxqi.Qxqy> arrangeChild)
        {
            // Starts from the whole size; each docked child shrinks this rectangle.
            gxqi.Qxqy freeRect = availableSize.ToRect();

            // Order matters: an earlier Left child spans the full remaining height, so later Top
            // children are narrower.
            foreach (TChild child in children)
            {
                // Only the desired width or height is used; the desired position is ignored.
                gxqi.Qxqy bounds = getDesiredBounds(child);

                DockStyle childDockStyle = getDockStyle(child);
                if (childDockStyle == DockStyle.Left || childDockStyle == DockStyle.Right)
                {
                    // Side-docked children take their own width and the full remaining height.
                    global::Quaratia.SizeD childSize = new global::Quaratia.SizeD(
                            bounds.Width,
                            freeRect.Height);

                    global::Geometry.Vector2D loc;
                    if (childDockStyle == DockStyle.Left)
                    { // Left
                        loc = new global::Geometry.Vector2D(
                                freeRect.X,
                                freeRect.Y);

                        freeRect = new gxqi.Qxqy(
                                    freeRect.X + childSize.Width,
                                    freeRect.Y,
                                    freeRect.Width - childSize.Width,
                                    freeRect.Height);
                    }
                    else
                    { // Right
                        loc = new global::Geometry.Vector2D(
                                freeRect.X + freeRect.Width - childSize.Width,
                                freeRect.Y);

                        // Docking right only narrows the free area; its left edge stays put.
                        freeRect = new gxqi.Qxqy(
                                    freeRect.X,
                                    freeRect.Y,
                                    freeRect.Width - childSize.Width,
                                    freeRect.Height);
                    }

                    gxqi.Qxqy newBounds = new gxqi.Qxqy(
                            loc.X,
                            loc.Y,
                            childSize.Width,
                            childSize.Height);

                    arrangeChild(child, newBounds);
                }
                else if (childDockStyle == DockStyle.Top || childDockStyle == DockStyle.Bottom)
                {
                    // Top or bottom children take the full remaining width and their own height.
                    global::Quaratia.SizeD childSize = new global::Quaratia.SizeD(
                            freeRect.Width,
                            bounds.Height);

                    global::Geometry.Vector2D loc;
                    if (childDockStyle == DockStyle.Top)
                    { // Top
                        loc = new global::Geometry.Vector2D(
                                freeRect.X,
                                freeRect.Y);

                        // Sizes are not clamped, so a child larger than the free area leaves a
                        // negative width or height.
                        freeRect = new gxqi.Qxqy(
                                    freeRect.X,
                                    freeRect.Y + childSize.Height,
                                    freeRect.Width,
                                    freeRect.Height - childSize.Height);
                    }
                    else
                    { // Bottom
                        loc = new global::Geometry.Vector2D(
                                freeRect.X,
                                freeRect.Y + freeRect.Height - childSize.Height);

                        freeRect = new gxqi.Qxqy(
                                    freeRect.X,
                                    freeRect.Y,
                                    freeRect.Width,
                                    freeRect.Height - childSize.Height);
                    }

                    gxqi.Qxqy newBounds = new gxqi.Qxqy(
                            loc.X,
                            loc.Y,
                            childSize.Width,
                            childSize.Height);

                    arrangeChild(child, newBounds);
                }
                else if (childDockStyle == DockStyle.Fill)
                {
                    arrangeChild(child, freeRect);
                }
            }
        }
    }
}
