/*
 * Turns a stroke's dash style into an array of scaled (length, dash-or-space) intervals, and
 * separately stores a line width and dash step width. Each ApplyPattern call replaces Intervals
 * outright.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using System.Collections.Generic;
using oP8;
using zxA9 = global::Strokes.StrokePen;

namespace vxq8
{
    internal class LineDashPattern
    {
        internal ValueTypes.ValuePair<double, IntervalType>[] Intervals;

        internal int LineWidth;

        internal double LineDashStepWidth;

        internal void ApplyPattern(zxA9 stroke, double scale)
        {
            switch (stroke.LmNA())
            {
                case AxDashStyle.Solid:
                    // A solid style is one dash interval of 10 scaled units with no space.
                    Intervals = new[] { new ValueTypes.ValuePair<double, IntervalType>(scale * 10, IntervalType.Dash) };
                    break;
                case AxDashStyle.Dash:
                    // Three units on and one off; with scale 2 that is 6 then 2.
                    Intervals = new[]
                    {
                                new ValueTypes.ValuePair<double, IntervalType>(scale * 3, IntervalType.Dash),
                                new ValueTypes.ValuePair<double, IntervalType>(scale * 1, IntervalType.Space)
                            };
                    break;
                case AxDashStyle.Dot:
                    Intervals = new[]
                    {
                                new ValueTypes.ValuePair<double, IntervalType>(scale * 1, IntervalType.Dash),
                                new ValueTypes.ValuePair<double, IntervalType>(scale * 1, IntervalType.Space)
                            };
                    break;
                default:
                    var intervalTypes = new List<ValueTypes.ValuePair<double, IntervalType>>();
                    // Other styles read the stroke's values as on/off pairs, so an odd-length
                    // array drops its last value and fewer than two values leave Intervals empty.
                    for (int i = 1; i < stroke.VmSh().Length; i += 2)
                    {
                        // Each dash gains one unit and each space loses one before scaling: the
                        // pair (2, 4) at scale 1.5 gives 4.5 and 4.5.
                        intervalTypes.Add(new ValueTypes.ValuePair<double, IntervalType>(scale * (stroke.VmSh()[i - 1] + 1), IntervalType.Dash));
                        intervalTypes.Add(new ValueTypes.ValuePair<double, IntervalType>(scale * (stroke.VmSh()[i] - 1), IntervalType.Space));
                    }
                    Intervals = intervalTypes.ToArray();
                    break;
            }
        }

        /// <summary>
        /// Only the width and step width are stored; Intervals keeps whatever ApplyPattern last
        /// built.
        /// </summary>
        internal void WithLine(int width, bool isDash, double stepWidth)
        {
            LineWidth = width;
            LineDashStepWidth = stepWidth;
        }
    }
}
