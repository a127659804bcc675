/*
 * Turns one routed connector segment into a list of Oxq5.Axqg pieces, adding hops where other
 * segments cross it and, for RoundedTurn connectors, a curved join at the segment's start.
 * BuildSegmentPath is called once per segment in index order and shares two ref values between
 * calls: the pen position current and the index into Intersections. Each call therefore carries on
 * from where the previous one stopped, both in the drawing and in the crossing list. Within a
 * segment, crossings are consumed in list order, and overlapping ones merge into one wider hop.
 * The small helpers map a direction to an orientation, set or clear flags, and wrap a two-point
 * NxqP.txql in a fresh list.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    public partial class Connector : RichTextObject
    {
        /// <summary>
        /// Appends the pieces for segment segmentIndex to segments, moving current along the
        /// segment and intersectionIndex past each crossing it consumes. current must hold where
        /// the previous call left the pen. For RoundedTurn connectors the straight run to ToPoint
        /// is left undrawn, so the next segment's turn starts from current and draws that
        /// remainder. Every direction block whose test holds on segment.Direction runs, each with
        /// its own pending hop window jumpStart..jumpEnd; when the two are equal, no hop is
        /// pending.
        /// </summary>
        private void BuildSegmentPath(int segmentIndex, List<Oxq5.Axqg> segments, ref global::Geometry.Vector2D current, ref int intersectionIndex)
        {
            // offset is 0.5 when BorderWidth is odd and 0 otherwise. It is added to the X of
            // vertical runs and the Y of horizontal runs, so BorderWidth 3 puts a vertical run at
            // X + 0.5.
            var offset = 0.0;
            if (global::Utilities.Numerics.NumericExtensions.IsOdd(BorderWidth))
            {
                offset = 0.5;
            }

            // These shift a whole point by offset along one axis, for pieces that start at
            // current.
            var xOffset = new global::Geometry.Vector2D(offset, 0);
            var yOffset = new global::Geometry.Vector2D(0, offset);
            var segment = this.segments[segmentIndex];

            // The last segment is copied before its end is moved to EndPoint, so the stored
            // segment in segments is left untouched.
            if (segmentIndex == SegmentCount - 1)
            {
                segment = (ConnectorSegment)segment.Copy(segment.Vmsi());
                segment.ToPoint = EndPoint;
            }

            // Up block: travel goes toward increasing Y, with current.Y growing. A crossing's hop
            // window runs from intersection.Y - 3 (entry) to intersection.Y + 3 (exit).
            if (G2e.a2K.Up(segment.Direction))
            {
                double jumpStart = 0, jumpEnd = 0;

                // Takes crossings from intersectionIndex while their vertical side is this segment
                // of this connector. It stops, without moving the index, at the first crossing
                // that belongs elsewhere or whose horizontal is a later segment of this same
                // connector, so that entry is left for a later call. The merge steps below compare
                // each entry with the previous exit, so they expect this segment's crossings
                // together and in travel order.
                while (intersectionIndex != Intersections.Count)
                {
                    var intersection = Intersections[intersectionIndex];
                    var vertical = intersection.Vertical;
                    if (vertical.Owner != this || vertical.Index != segmentIndex || intersection.Horizontal.Owner == this && intersection.Horizontal.Index > vertical.Index)
                        break;

                    // Only crossings where this vertical is on top get a hop here; the others are
                    // still consumed by the increment at the end of the loop.
                    if (intersection.VertOnTop)
                    {
                        var entry = intersection.Y - 3.0;
                        var exit = intersection.Y + 3.0;
                        // The 6-unit window must lie strictly inside the segment, so a crossing
                        // within 3 units of either end gets no hop. For example, with Top 0 a
                        // crossing at Y 3 gives entry 0 and is skipped.
                        if (!(entry <= vertical.Top) && !(exit >= vertical.Bottom))
                        {
                            // With no hop pending, a new one opens at this crossing, after drawing
                            // any rounded turn and the straight run up to entry.
                            if (global::Utilities.Numerics.NumericExtensions.IsNear(jumpStart, jumpEnd, 1E-05))
                            {
                                // Segment 0 gets no turn; later segments turn from the horizontal
                                // position that current holds.
                                if (ConnType == ConnectorType.RoundedTurn && segmentIndex != 0)
                                {
                                    var dx = vertical.X - current.X;
                                    var toRight = dx > 0.0;

                                    if (!toRight)
                                    {
                                        dx = -dx;
                                    }

                                    var available = entry - vertical.Top;
                                    // The radius is capped at 5, at the horizontal distance to the
                                    // vertical, and at the room before entry. For example, current
                                    // (0, 20), vertical.X 30, Top 20 and entry 40 give radius
                                    // min(5, 30, 20) = 5 and cornerX 25.
                                    var radius = Math.Min(5.0, Math.Min(dx, available));
                                    var cornerX = !toRight ? vertical.X + radius : vertical.X - radius;
                                    // The horizontal run is skipped when the turn begins right at
                                    // current.X.
                                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(cornerX, current.X, 1E-05))
                                    {
                                        segments.Add(new NxqP.txql(current + yOffset, new global::Geometry.Vector2D(cornerX, current.Y + offset)));
                                    }

                                    // With zero radius no curved piece is added, and current only
                                    // moves onto vertical.X.
                                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1E-05))
                                    {
                                        // The piece runs from (cornerX, Y) to (vertical.X, Y +
                                        // radius) about the centre (cornerX, Y + radius). Its flag
                                        // is !toRight, which the Down block mirrors.
                                        segments.Add(new Kxq3.kxqV(new global::Geometry.Vector2D(cornerX + offset, current.Y), new global::Geometry.Vector2D(vertical.X + offset, current.Y + radius), new global::Geometry.Vector2D(cornerX + offset, current.Y + radius), radius, !toRight));
                                    }

                                    // current ends on the vertical past the turn, at (30, 25) in
                                    // the example above.
                                    current.X = vertical.X;
                                    current.Y += radius;
                                }

                                jumpStart = entry;
                                jumpEnd = exit;

                                // Straight run from current.Y to entry. current then sits at
                                // jumpStart, which the hop drawing later assumes.
                                if (!global::Utilities.Numerics.NumericExtensions.IsNear(jumpStart, current.Y, 1E-05))
                                {
                                    segments.Add(new NxqP.txql(new global::Geometry.Vector2D(vertical.X + offset, current.Y), new global::Geometry.Vector2D(vertical.X + offset, jumpStart)));
                                    current.Y = jumpStart;
                                }
                            }
                            else if (entry <= jumpEnd)
                            {
                                // This window overlaps the pending one, so the hop is widened
                                // instead of a new one starting. Crossings at Y 10 and 14 give
                                // windows 7..13 and 11..17, which merge into one hop from 7 to 17
                                // with radius 5.
                                jumpEnd = exit;
                            }
                            else
                            {
                                // The windows are separate. The pending hop is drawn from
                                // current.Y (equal to jumpStart), then a straight run goes from
                                // jumpEnd to the new entry, and a new hop opens.
                                var height = jumpEnd - jumpStart;
                                var radius = height / 2.0;
                                var x = current.X + offset;
                                var start = new global::Geometry.Vector2D(x, current.Y);
                                // start, top and end all lie radius away from center, so the two
                                // pieces make a half turn bulging toward +X. Height 6 from Y 7
                                // gives radius 3, top (x + 3, 10) and end (x, 13).
                                var top = new global::Geometry.Vector2D(x + radius, current.Y + radius);
                                var end = new global::Geometry.Vector2D(x, current.Y + height);
                                var center = new global::Geometry.Vector2D(x, current.Y + radius);

                                segments.Add(new Kxq3.kxqV(start, top, center, radius, false));
                                segments.Add(new Kxq3.kxqV(top, end, center, radius, false));
                                // Straight run from the end of the hop to the next window; current
                                // then moves to that entry.
                                segments.Add(new NxqP.txql(new global::Geometry.Vector2D(x, jumpEnd), new global::Geometry.Vector2D(x, entry)));

                                current.Y = entry;
                                jumpStart = entry;
                                jumpEnd = exit;
                            }
                        }
                    }

                    // Moves past each examined crossing, whether it was hopped or not.
                    intersectionIndex++;
                }

                // A hop still pending when this segment's crossings run out is drawn here, and
                // current moves to its exit.
                if (!global::Utilities.Numerics.NumericExtensions.IsNear(jumpStart, jumpEnd, 1E-05))
                {
                    var height = jumpEnd - jumpStart;
                    var radius = height / 2.0;
                    var x = current.X + offset;
                    var start = new global::Geometry.Vector2D(x, current.Y);
                    var top = new global::Geometry.Vector2D(x + radius, current.Y + radius);
                    var end = new global::Geometry.Vector2D(x, current.Y + height);
                    var center = new global::Geometry.Vector2D(x, current.Y + radius);
                    segments.Add(new Kxq3.kxqV(start, top, center, radius, false));
                    segments.Add(new Kxq3.kxqV(top, end, center, radius, false));
                    current.Y = jumpEnd;
                }
                else if (ConnType == ConnectorType.RoundedTurn && segmentIndex != 0)
                {
                    // No crossing was hopped, so the rounded turn is drawn against the segment
                    // itself, turning onto FromPoint.X.
                    var dx = segment.FromPoint.X - current.X;
                    var toRight = dx > 0.0;
                    if (!toRight)
                    {
                        dx = -dx;
                    }

                    // Only half the segment length is available, so a turn at the other end still
                    // fits. FromPoint.Y 0 and ToPoint.Y 8 allow at most radius 4.
                    var available = (segment.ToPoint.Y - segment.FromPoint.Y) / 2.0;
                    var radius = Math.Min(5.0, Math.Min(dx, available));
                    var cornerX = !toRight ? segment.ToPoint.X + radius : segment.ToPoint.X - radius;
                    // cornerY carries offset, so the horizontal run and the turn sit on the
                    // shifted row.
                    var cornerY = current.Y + offset;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(cornerX, current.X, 1E-05))
                    {
                        segments.Add(new NxqP.txql(current + yOffset, new global::Geometry.Vector2D(cornerX, cornerY)));
                    }

                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1E-05))
                    {
                        segments.Add(new Kxq3.kxqV(new global::Geometry.Vector2D(cornerX + offset, cornerY), new global::Geometry.Vector2D(segment.FromPoint.X + offset, cornerY + radius), new global::Geometry.Vector2D(cornerX + offset, cornerY + radius), radius, !toRight));
                    }

                    current.X = segment.FromPoint.X;
                    current.Y += radius;
                }

                // Rounded connectors stop here, and the next segment's turn draws the rest from
                // current. Other types finish with a straight run to ToPoint.Y.
                if (ConnType != ConnectorType.RoundedTurn)
                {
                    var targetY = segment.ToPoint.Y;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(jumpStart, targetY, 1E-05))
                    {
                        // The last segment ends 1 past ToPoint.Y; other segments end offset past
                        // it.
                        segments.Add(new NxqP.txql(current + xOffset, new global::Geometry.Vector2D(current.X + offset, targetY + ((segmentIndex == SegmentCount - 1) ? 1.0 : offset))));
                        current.Y = targetY;
                    }
                }
            }

            // Down block: travel goes toward decreasing Y, so entry is intersection.Y + 3 and exit
            // is intersection.Y - 3. Each comparison and sign in the Up block is reversed.
            if (global::Quaratia.Platform.PlatformEnumExtensions.Down(segment.Direction))
            {
                double jumpStart = 0, jumpEnd = 0;

                while (intersectionIndex != Intersections.Count)
                {
                    var intersection = Intersections[intersectionIndex];
                    var vertical = intersection.Vertical;
                    // Same stopping rule as the Up block; the index is left on the first crossing
                    // that belongs elsewhere.
                    if (vertical.Owner != this || vertical.Index != segmentIndex || intersection.Horizontal.Owner == this && intersection.Horizontal.Index > vertical.Index)
                        break;

                    if (intersection.VertOnTop)
                    {
                        var entry = intersection.Y + 3.0;
                        var exit = intersection.Y - 3.0;
                        // Same strict-inside test, with Bottom now on the entry side.
                        if (!(entry >= vertical.Bottom) && !(exit <= vertical.Top))
                        {
                            if (global::Utilities.Numerics.NumericExtensions.IsNear(jumpEnd, jumpStart, 1E-05))
                            {
                                if (ConnType == ConnectorType.RoundedTurn && segmentIndex != 0)
                                {
                                    var dx = vertical.X - current.X;
                                    var toRight = dx > 0.0;
                                    if (!toRight)
                                    {
                                        dx = -dx;
                                    }

                                    // Room for the turn is measured from the segment's Bottom to
                                    // entry.
                                    var available = vertical.Bottom - entry;
                                    var radius = Math.Min(5.0, Math.Min(dx, available));
                                    var cornerX = !toRight ? vertical.X + radius : vertical.X - radius;
                                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(cornerX, current.X, 1E-05))
                                    {
                                        segments.Add(new NxqP.txql(current + yOffset, new global::Geometry.Vector2D(cornerX, current.Y + offset)));
                                    }

                                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1E-05))
                                    {
                                        // The flag is toRight here, the mirror of the Up block's
                                        // !toRight, since this turn ends radius below current.Y.
                                        segments.Add(new Kxq3.kxqV(new global::Geometry.Vector2D(cornerX + offset, current.Y), new global::Geometry.Vector2D(vertical.X + offset, current.Y - radius), new global::Geometry.Vector2D(cornerX + offset, current.Y - radius), radius, toRight));
                                    }

                                    current.X = vertical.X;
                                    current.Y -= radius;
                                }

                                jumpStart = entry;
                                jumpEnd = exit;
                                // Unlike Up, this compares the segment's Bottom end with jumpStart
                                // rather than the current Y, so the lead-in line is judged from
                                // the segment end.
                                if (!global::Utilities.Numerics.NumericExtensions.IsNear(vertical.Bottom, jumpStart, 1E-05))
                                {
                                    segments.Add(new NxqP.txql(new global::Geometry.Vector2D(vertical.X + offset, current.Y), new global::Geometry.Vector2D(vertical.X + offset, jumpStart)));
                                    current.Y = jumpStart;
                                }
                            }
                            else if (entry >= jumpEnd)
                            {
                                // Overlapping windows show as entry >= jumpEnd, because both
                                // values fall as travel goes on. Crossings at 20 and 16 give
                                // 23..17 and 19..13, which merge into 23..13.
                                jumpEnd = exit;
                            }
                            else
                            {
                                // The height is jumpStart - jumpEnd, which is positive because
                                // jumpStart is the larger Y. The half turn bulges toward +X as in
                                // Up but runs toward smaller Y, with flag true.
                                var height = jumpStart - jumpEnd;
                                var radius = height / 2.0;
                                var x = current.X + offset;

                                var start = new global::Geometry.Vector2D(x, current.Y);
                                var top = new global::Geometry.Vector2D(x + radius, current.Y - radius);
                                var end = new global::Geometry.Vector2D(x, current.Y - height);
                                var center = new global::Geometry.Vector2D(x, current.Y - radius);

                                segments.Add(new Kxq3.kxqV(start, top, center, radius, true));
                                segments.Add(new Kxq3.kxqV(top, end, center, radius, true));
                                segments.Add(new NxqP.txql(new global::Geometry.Vector2D(x, jumpEnd), new global::Geometry.Vector2D(x, entry)));
                                current.Y = entry;

                                jumpStart = entry;
                                jumpEnd = exit;
                            }
                        }
                    }

                    intersectionIndex++;
                }

                // A pending hop is drawn after the last crossing, and current.Y drops to its exit.
                if (!global::Utilities.Numerics.NumericExtensions.IsNear(jumpEnd, jumpStart, 1E-05))
                {
                    var height = jumpStart - jumpEnd;
                    var radius = height / 2.0;
                    var x = current.X + offset;

                    var start = new global::Geometry.Vector2D(x, current.Y);
                    var top = new global::Geometry.Vector2D(x + radius, current.Y - radius);
                    var end = new global::Geometry.Vector2D(x, current.Y - height);
                    var center = new global::Geometry.Vector2D(x, current.Y - radius);

                    segments.Add(new Kxq3.kxqV(start, top, center, radius, true));
                    segments.Add(new Kxq3.kxqV(top, end, center, radius, true));
                    current.Y = jumpEnd;
                }
                else if (ConnType == ConnectorType.RoundedTurn && segmentIndex != 0)
                {
                    // With no hop, the rounded turn is built against the segment, turning onto
                    // FromPoint.X as in the Up block.
                    var dx = segment.FromPoint.X - current.X;
                    var toRight = dx > 0.0;

                    if (!toRight)
                    {
                        dx = -dx;
                    }

                    // Half the segment length is available, here From minus To because Y falls
                    // along the segment.
                    var available = (segment.FromPoint.Y - segment.ToPoint.Y) / 2.0;
                    var radius = Math.Min(5.0, Math.Min(dx, available));
                    var cornerX = !toRight ? segment.FromPoint.X + radius : segment.FromPoint.X - radius;
                    var cornerY = current.Y + offset;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(cornerX, current.X, 1E-05))
                    {
                        segments.Add(new NxqP.txql(current + yOffset, new global::Geometry.Vector2D(cornerX, cornerY)));
                    }

                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1E-05))
                    {
                        segments.Add(new Kxq3.kxqV(new global::Geometry.Vector2D(cornerX + offset, cornerY), new global::Geometry.Vector2D(segment.FromPoint.X + offset, cornerY - radius), new global::Geometry.Vector2D(cornerX + offset, cornerY - radius), radius, toRight));
                    }

                    current.X = segment.FromPoint.X;
                    current.Y -= radius;
                }

                if (ConnType != ConnectorType.RoundedTurn)
                {
                    var targetY = segment.ToPoint.Y;

                    // Unlike the Up block, this compares current.Y with the target. The first
                    // segment starts 1 past current.Y, the last ends exactly at ToPoint.Y, and
                    // middle segments end offset past it.
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(current.Y, targetY, 1E-05))
                    {
                        if (segmentIndex == 0)
                        {
                            segments.Add(new NxqP.txql(new global::Geometry.Vector2D(current.X + offset, current.Y + 1.0), new global::Geometry.Vector2D(current.X + offset, targetY + offset)));
                        }
                        else if (segmentIndex == SegmentCount - 1)
                        {
                            segments.Add(new NxqP.txql(current + xOffset, new global::Geometry.Vector2D(current.X + offset, targetY)));
                        }
                        else
                        {
                            segments.Add(new NxqP.txql(current + xOffset, new global::Geometry.Vector2D(current.X + offset, targetY + offset)));
                        }

                        current.Y = targetY;
                    }
                }
            }

            // Left block: travel goes toward increasing X, with current.X growing, and the roles
            // of X and Y swap. A crossing is hopped only when the horizontal is on top (VertOnTop
            // false), and the window runs from intersection.X - 3 to intersection.X + 3.
            if (global::Quaratia.Platform.PlatformEnumExtensions.Left(segment.Direction))
            {
                double jumpStart = 0, jumpEnd = 0;

                while (intersectionIndex != Intersections.Count)
                {
                    var intersection = Intersections[intersectionIndex];
                    var horizontal = intersection.Horizontal;
                    // The stopping rule is mirrored: the horizontal side must be this segment, and
                    // a crossing whose vertical is a later segment of this connector stops the
                    // loop.
                    if (horizontal.Owner != this || horizontal.Index != segmentIndex || intersection.Vertical.Owner == this && intersection.Vertical.Index > horizontal.Index)
                        break;

                    if (!intersection.VertOnTop)
                    {
                        var entry = intersection.X - 3.0;
                        var exit = intersection.X + 3.0;

                        if (!(entry <= horizontal.Left) && !(exit >= horizontal.Right))
                        {
                            if (global::Utilities.Numerics.NumericExtensions.IsNear(jumpEnd, jumpStart, 1E-05))
                            {
                                if (ConnType == ConnectorType.RoundedTurn && segmentIndex != 0)
                                {
                                    // Room before the window is entry - current.X. The radius is
                                    // also capped by the vertical gap dy to the segment's row and
                                    // by 5.
                                    var available = entry - current.X;
                                    var dy = horizontal.Y - current.Y;
                                    var downward = dy > 0.0;
                                    if (!downward)
                                    {
                                        dy = -dy;
                                    }

                                    var radius = Math.Min(5.0, Math.Min(available, dy));
                                    // cornerY sits radius short of horizontal.Y on the side
                                    // current comes from, so the turn ends on the row.
                                    var cornerY = !downward ? horizontal.Y + radius : horizontal.Y - radius;
                                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(cornerY, current.Y, 1E-05))
                                    {
                                        segments.Add(new NxqP.txql(current + xOffset, new global::Geometry.Vector2D(current.X + offset, cornerY)));
                                    }

                                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1E-05))
                                    {
                                        // The turn runs from (current.X, cornerY) to (current.X +
                                        // radius, horizontal.Y) about (current.X + radius,
                                        // cornerY), with the flag downward.
                                        segments.Add(new Kxq3.kxqV(new global::Geometry.Vector2D(current.X, cornerY + offset), new global::Geometry.Vector2D(current.X + radius, horizontal.Y), new global::Geometry.Vector2D(current.X + radius, cornerY + offset), radius, downward));
                                    }

                                    current.X += radius;
                                    current.Y = horizontal.Y;
                                }

                                jumpStart = entry;
                                jumpEnd = exit;
                                // Straight run along the row to entry, after which current.X
                                // equals jumpStart.
                                if (!global::Utilities.Numerics.NumericExtensions.IsNear(jumpStart, current.X, 1E-05))
                                {
                                    segments.Add(new NxqP.txql(new global::Geometry.Vector2D(current.X, horizontal.Y + offset), new global::Geometry.Vector2D(jumpStart, horizontal.Y + offset)));
                                    current.X = jumpStart;
                                }
                            }
                            else if (entry <= jumpEnd)
                            {
                                // This window overlaps the pending one, so jumpEnd moves out to
                                // the new exit, as in the Up block.
                                jumpEnd = exit;
                            }
                            else
                            {
                                // The half turn spans current.X to current.X + width and bulges
                                // toward -Y, with top at y - radius. A window of 7..13 gives
                                // radius 3 and ends 6 units on.
                                var width = jumpEnd - jumpStart;
                                var radius = width / 2.0;
                                var y = current.Y + offset;
                                var start = new global::Geometry.Vector2D(current.X, y);
                                var top = new global::Geometry.Vector2D(current.X + radius, y - radius);
                                var end = new global::Geometry.Vector2D(current.X + width, y);
                                var center = new global::Geometry.Vector2D(current.X + radius, y);

                                segments.Add(new Kxq3.kxqV(start, top, center, radius, false));
                                segments.Add(new Kxq3.kxqV(top, end, center, radius, false));
                                // Straight run from the end of the hop to the next entry.
                                segments.Add(new NxqP.txql(new global::Geometry.Vector2D(jumpEnd, y), new global::Geometry.Vector2D(entry, y)));

                                current.X = entry;
                                jumpStart = entry;
                                jumpEnd = exit;
                            }
                        }
                    }

                    intersectionIndex++;
                }

                // A pending hop is drawn after the last crossing, and current.X moves to its exit.
                if (!global::Utilities.Numerics.NumericExtensions.IsNear(jumpEnd, jumpStart, 1E-05))
                {
                    var width = jumpEnd - jumpStart;
                    var radius = width / 2.0;
                    var y = current.Y + offset;

                    var start = new global::Geometry.Vector2D(current.X, y);
                    var top = new global::Geometry.Vector2D(current.X + radius, y - radius);
                    var end = new global::Geometry.Vector2D(current.X + width, y);
                    var center = new global::Geometry.Vector2D(current.X + radius, y);

                    segments.Add(new Kxq3.kxqV(start, top, center, radius, false));
                    segments.Add(new Kxq3.kxqV(top, end, center, radius, false));
                    current.X = jumpEnd;
                }
                else if (ConnType == ConnectorType.RoundedTurn && segmentIndex != 0)
                {
                    // Half of the remaining X distance to ToPoint is available, as in the vertical
                    // blocks.
                    var available = (segment.ToPoint.X - current.X) / 2.0;
                    var dy = segment.FromPoint.Y - current.Y;
                    var downward = dy > 0.0;

                    if (!downward)
                    {
                        dy = -dy;
                    }

                    var radius = Math.Min(5.0, Math.Min(available, dy));
                    var cornerY = !downward ? segment.FromPoint.Y + radius : segment.FromPoint.Y - radius;
                    var cornerX = current.X + offset;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(cornerY, current.Y, 1E-05))
                    {
                        segments.Add(new NxqP.txql(new global::Geometry.Vector2D(cornerX, current.Y), new global::Geometry.Vector2D(cornerX, cornerY)));
                    }

                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1E-05))
                    {
                        segments.Add(new Kxq3.kxqV(new global::Geometry.Vector2D(cornerX, cornerY + offset), new global::Geometry.Vector2D(cornerX + radius, segment.FromPoint.Y + offset), new global::Geometry.Vector2D(cornerX + radius, cornerY + offset), radius, downward));
                    }

                    current.X += radius;
                    current.Y = segment.FromPoint.Y;
                }

                // Non-rounded connectors finish with a straight run to ToPoint.X on the shifted
                // row.
                if (ConnType != ConnectorType.RoundedTurn)
                {
                    var targetX = segment.ToPoint.X;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(targetX, current.X, 1E-05))
                    {
                        segments.Add(new NxqP.txql(current + yOffset, new global::Geometry.Vector2D(targetX + offset, current.Y + offset)));
                        current.X = targetX;
                    }
                }
            }

            // Right block: travel goes toward decreasing X, the mirror of Left, with entry at
            // intersection.X + 3 and exit at intersection.X - 3.
            if (G2e.a2K.Right(segment.Direction))
            {
                double jumpStart = 0, jumpEnd = 0;

                while (intersectionIndex != Intersections.Count)
                {
                    var intersection = Intersections[intersectionIndex];
                    var horizontal = intersection.Horizontal;
                    if (horizontal.Owner != this || horizontal.Index != segmentIndex || intersection.Vertical.Owner == this && intersection.Vertical.Index > horizontal.Index)
                        break;

                    if (!intersection.VertOnTop)
                    {
                        var entry = intersection.X + 3.0;
                        var exit = intersection.X - 3.0;
                        if (!(entry >= horizontal.Right) && !(exit <= horizontal.Left))
                        {
                            if (global::Utilities.Numerics.NumericExtensions.IsNear(jumpStart, jumpEnd, 1E-05))
                            {
                                if (ConnType == ConnectorType.RoundedTurn && segmentIndex != 0)
                                {
                                    // Room before the window is current.X - entry, since X falls
                                    // along this segment.
                                    var available = current.X - entry;
                                    var dy = horizontal.Y - current.Y;
                                    var downward = dy > 0.0;
                                    if (!downward)
                                    {
                                        dy = -dy;
                                    }

                                    var radius = Math.Min(5.0, Math.Min(available, dy));
                                    var cornerY = !downward ? horizontal.Y + radius : horizontal.Y - radius;
                                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(cornerY, current.Y, 1E-05))
                                    {
                                        segments.Add(new NxqP.txql(current + xOffset, new global::Geometry.Vector2D(current.X + offset, cornerY)));
                                    }

                                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1E-05))
                                    {
                                        // The flag is !downward, the mirror of the Left block's
                                        // downward.
                                        segments.Add(new Kxq3.kxqV(new global::Geometry.Vector2D(current.X, cornerY + offset), new global::Geometry.Vector2D(current.X - radius, horizontal.Y + offset), new global::Geometry.Vector2D(current.X - radius, cornerY + offset), radius, !downward));
                                    }

                                    current.X -= radius;
                                    current.Y = horizontal.Y;
                                }

                                jumpStart = entry;
                                jumpEnd = exit;
                                // The lead-in starts from the segment's Right end rather than from
                                // current.X.
                                if (!global::Utilities.Numerics.NumericExtensions.IsNear(horizontal.Right, jumpStart, 1E-05))
                                {
                                    segments.Add(new NxqP.txql(new global::Geometry.Vector2D(horizontal.Right, horizontal.Y + offset), new global::Geometry.Vector2D(jumpStart, horizontal.Y + offset)));
                                    current.X = jumpStart;
                                }
                            }
                            else if (entry >= jumpEnd)
                            {
                                // Overlap shows as entry >= jumpEnd here, because both values fall
                                // as travel goes on; the hop widens to the new exit.
                                jumpEnd = exit;
                            }
                            else
                            {
                                // The width is jumpStart - jumpEnd, positive here. The half turn
                                // spans toward -X from current.X and bulges toward -Y, with flag
                                // true.
                                var width = jumpStart - jumpEnd;
                                var radius = width / 2.0;
                                var y = current.Y + offset;
                                var start = new global::Geometry.Vector2D(current.X, y);
                                var top = new global::Geometry.Vector2D(current.X - radius, y - radius);
                                var end = new global::Geometry.Vector2D(current.X - width, y);
                                var center = new global::Geometry.Vector2D(current.X - radius, y);

                                segments.Add(new Kxq3.kxqV(start, top, center, radius, true));
                                segments.Add(new Kxq3.kxqV(top, end, center, radius, true));
                                segments.Add(new NxqP.txql(new global::Geometry.Vector2D(jumpEnd, y), new global::Geometry.Vector2D(entry, y)));
                                current.X = entry;

                                jumpStart = entry;
                                jumpEnd = exit;
                            }
                        }
                    }

                    intersectionIndex++;
                }

                if (!global::Utilities.Numerics.NumericExtensions.IsNear(jumpStart, jumpEnd, 1E-05))
                {
                    var width = jumpStart - jumpEnd;
                    var radius = width / 2.0;
                    var y = current.Y + offset;
                    var start = new global::Geometry.Vector2D(current.X, y);
                    var top = new global::Geometry.Vector2D(current.X - radius, y - radius);
                    var end = new global::Geometry.Vector2D(current.X - width, y);
                    var center = new global::Geometry.Vector2D(current.X - radius, y);

                    segments.Add(new Kxq3.kxqV(start, top, center, radius, true));
                    segments.Add(new Kxq3.kxqV(top, end, center, radius, true));
                    current.X = jumpEnd;
                }
                else if (ConnType == ConnectorType.RoundedTurn && segmentIndex != 0)
                {
                    // Half of the remaining X distance, current.X - ToPoint.X, is available for
                    // the turn.
                    var available = (current.X - segment.ToPoint.X) / 2.0;
                    var dy = segment.FromPoint.Y - current.Y;
                    var downward = dy > 0.0;
                    if (!downward)
                    {
                        dy = -dy;
                    }

                    var radius = Math.Min(5.0, Math.Min(available, dy));
                    var cornerY = !downward ? segment.FromPoint.Y + radius : segment.FromPoint.Y - radius;
                    var cornerX = current.X + offset;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(cornerY, current.Y, 1E-05))
                    {
                        segments.Add(new NxqP.txql(current + xOffset, new global::Geometry.Vector2D(cornerX, cornerY)));
                    }

                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(radius, 1E-05))
                    {
                        segments.Add(new Kxq3.kxqV(new global::Geometry.Vector2D(cornerX, cornerY + offset), new global::Geometry.Vector2D(cornerX - radius, segment.FromPoint.Y + offset), new global::Geometry.Vector2D(cornerX - radius, cornerY + offset), radius, !downward));
                    }

                    current.X -= radius;
                    current.Y = segment.FromPoint.Y;
                }

                if (ConnType != ConnectorType.RoundedTurn)
                {
                    var targetX = segment.ToPoint.X;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(targetX, current.X, 1E-05))
                    {
                        // The first segment starts 1 past current.X; other segments start at
                        // current shifted by offset in Y.
                        var line = (segmentIndex == 0)
                                        ? new NxqP.txql(new global::Geometry.Vector2D(current.X + 1.0, current.Y + offset), new global::Geometry.Vector2D(targetX + offset, current.Y + offset))
                                        : new NxqP.txql(current + yOffset, new global::Geometry.Vector2D(targetX + offset, current.Y + offset));

                        segments.Add(line);
                        current.X = targetX;
                    }
                }
            }
        }

        /// <summary>
        /// Only when direction is None is segment read, and then it must be a ConnectorSegment
        /// whose endpoints' X values decide the result. Otherwise segment is unused, and the result
        /// depends only on G2e.a2K.Vertical(direction).
        /// </summary>
        private static Orientation GetOrientation(Direction direction, object segment)
        {
            if (global::Quaratia.Platform.PlatformEnumExtensions.None(direction))
            {
                var connectorSegment = (ConnectorSegment)segment;
                return connectorSegment.FromPoint.X == connectorSegment.ToPoint.X
                    ? Orientation.Horizontal
                    : Orientation.Vertical;
            }

            return G2e.a2K.Vertical(direction) ? Orientation.Horizontal : Orientation.Vertical;
        }

        private void SetFlag(bool value)
        {
            DyaS = value;
        }

        private void ResetFlag()
        {
            jyaC = false;
        }

        /// <summary>
        /// Appends a new inner list holding one NxqP.txql from (x1, y1) to (x2, y2). Each call adds
        /// its own list, so a piece added this way is never grouped with others.
        /// </summary>
        internal static void AddLine(List<List<Oxq5.Axqg>> lists, double x1, double y1, double x2, double y2)
        {
            lists.Add(new List<Oxq5.Axqg>
    {
        new NxqP.txql(new global::Geometry.Vector2D(x1, y1), new global::Geometry.Vector2D(x2, y2))
    });
        }
    }
}
