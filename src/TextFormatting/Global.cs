/*
 * Holds two unrelated pieces: a text-format class with alignment and trimming presets, and a
 * solver that finds parameter pairs (x, y) at which xMap and yMap, each turning a scalar into a 2D
 * point through FmSL, give the same point. FindMatches drives the solver. It either takes a direct
 * answer from the maps or calls FindNearest, then splits the bounds into up to four sub-rectangles
 * around each hit and searches them recursively. FindNearest samples a 3×3 grid of parameters,
 * keeps the sample with the smallest residual and refines it with ProjectByGradient, a damped
 * Newton iteration. FindNearest stores xSpan and ySpan, which ProjectByGradient reads, so
 * refinement depends on FindNearest having run first on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
namespace TextFormatting
{
    /// <summary>
    /// Represents string format information, including alignment and trimming.
    /// </summary>
    public class TextFormat
    {
        AxStringAlignment horizontalAlignment;
        /// <summary>
        /// Gets or sets horizontal alignment.
        /// </summary>
        public AxStringAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set
            {
                horizontalAlignment = value;

            }
        }

        AxStringAlignment verticalAlignment;

        /// <summary>
        /// Gets or sets vertical alignment.
        /// </summary>
        public AxStringAlignment VerticalAlignment
        {
            get { return verticalAlignment; }
            set
            {
                verticalAlignment = value;

            }
        }

        AxStringTrimming trimming;

        /// <summary>
        /// Gets or sets trimming.
        /// </summary>
        public AxStringTrimming Trimming
        {
            get { return trimming; }
            set
            {
                trimming = value;

            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="horizon"></param>
        /// <param name="vertical"></param>
        /// <param name="trimming"></param>
        /// <param name="flag"></param>
        public TextFormat(AxStringAlignment horizon = AxStringAlignment.Near, AxStringAlignment vertical = AxStringAlignment.Near, AxStringTrimming trimming = AxStringTrimming.None, AxStringFormatFlags flag = AxStringFormatFlags.None)
        {
            HorizontalAlignment = horizon;
            VerticalAlignment = vertical;
            Trimming = trimming;
        }

        /// <summary>
        /// Default string format. It is equal to StringFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.Word).
        /// </summary>
        public static TextFormat Default
        {
            get
            {
                // Each preset getter builds a fresh instance, so a caller that changes the
                // returned object does not affect later calls. Default differs from
                // TypographicGenericDefault only in using Word trimming.
                TextFormat sf = new TextFormat();
                sf.HorizontalAlignment = AxStringAlignment.Near;
                sf.VerticalAlignment = AxStringAlignment.Near;
                sf.Trimming = AxStringTrimming.Word;
                return sf;
            }
        }

        /// <summary>
        /// String format for horizonal center aligned text.
        /// </summary>
        public static TextFormat CenterHori
        {
            get
            {
                
                TextFormat sf = new TextFormat();
                sf.HorizontalAlignment = AxStringAlignment.Center;
                sf.VerticalAlignment = AxStringAlignment.Near;
                sf.Trimming = AxStringTrimming.Word;
                return sf;
            }
        }

        /// <summary>
        /// String format for vertical center aligned text.
        /// </summary>
        public static TextFormat CenterVert
        {
            get
            {
                TextFormat sf = new TextFormat();
                sf.HorizontalAlignment = AxStringAlignment.Near;
                sf.VerticalAlignment = AxStringAlignment.Center;
                sf.Trimming = AxStringTrimming.Word;
                return sf;
            }
        }

        /// <summary>
        /// String format for centered text.
        /// </summary>
        public static TextFormat Center
        {
            get
            {
                // Unlike the single-axis centre presets, Center turns trimming off.
                TextFormat sf = new TextFormat();
                sf.HorizontalAlignment = AxStringAlignment.Center;
                sf.VerticalAlignment = AxStringAlignment.Center;
                sf.Trimming = AxStringTrimming.None;
                return sf;
            }
        }

        /// <summary>
        /// Gets a string format that does not include additional formatting information.
        /// </summary>
        public static TextFormat TypographicGenericDefault
        {
            get
            {
                TextFormat sf = new TextFormat();
                sf.HorizontalAlignment = AxStringAlignment.Near;
                sf.VerticalAlignment = AxStringAlignment.Near;
                sf.Trimming = AxStringTrimming.None;
                return sf;
            }
        }
    }
}

namespace MapProjection
{
    using Bxqr;
    using gxqi;
    using Numerics;
    using LxAn;
    using NxqP;
    using oP8;
    using pUt = global::Geometry.AffineTransform;
    using vxqL = global::Geometry.Vector2D;
    using Wgh;
    using Shared.Numerics;
    internal class ProjectionOptimizer
    {
        /// <summary>
        /// The solver seeks x within xBounds and y within yBounds where xMap.FmSL at x equals
        /// yMap.FmSL at y.
        /// </summary>
        internal LxAn.xxAf xMap;
        internal LxAn.xxAf yMap;
        /// <summary>
        /// These hold the mapped points at the ends of xBounds and yBounds, and each FindNearest
        /// call overwrites them.
        /// </summary>
        vxqL xStart;
        vxqL xEnd;
        vxqL yStart;
        vxqL yEnd;

        /// <summary>
        /// x轴范围
        /// </summary>
        Polynomial xSpan;

        /// <summary>
        /// y轴范围
        /// </summary>
        Polynomial ySpan;

        /// <summary>
        /// This value is passed as the second argument with every xMap call; yOrigin plays the same
        /// role for yMap.
        /// </summary>
        internal double xOrigin;

        internal double yOrigin;

        /// <summary>
        /// 地图x轴坐标范围
        /// </summary>
        internal ValueTypes.ValuePair<double, double> xBounds;

        /// <summary>
        /// 地图y轴坐标范围
        /// </summary>
        internal ValueTypes.ValuePair<double, double> yBounds;

        /// <summary>
        /// The residual is zero when both mappings land on the same point. FindNearest and
        /// ProjectByGradient drive its Manhattan length towards zero.
        /// </summary>
        internal vxqL Residual(vxqL vertex)
        {
            return xMap.FmSL(vertex.X, xOrigin) - yMap.FmSL(vertex.Y, yOrigin);
        }

        /// <summary>
        /// Copies the maps and origins but not the bounds, spans or endpoints. The caller must set
        /// xBounds and yBounds before searching, and the child's spans are filled by its own
        /// FindNearest.
        /// </summary>
        ProjectionOptimizer CreateChild()
        {
            ProjectionOptimizer optimizer = new ProjectionOptimizer();
            optimizer.xMap = xMap;
            optimizer.yMap = yMap;
            optimizer.xOrigin = xOrigin;
            optimizer.yOrigin = yOrigin;
            return optimizer;
        }

        /// <summary>
        /// 　获取可以配对的坐标列表
        /// </summary>
        /// <param name="singleThreshold"></param>
        /// <param name="checkSubSpace"></param>
        /// <returns>可以配对的坐标列表</returns>
        internal List<vxqL> FindMatches(double singleThreshold, bool checkSubSpace)
        {
            List<vxqL> matched = new List<vxqL>();
            // When both maps report kWTn, the answer comes from txql.zChR on the mapped bound
            // endpoints instead of the numeric search. Only the first pair is converted back
            // through smnq, so this path returns at most one match.
            if (xMap.kWTn && yMap.kWTn)
            {
                //可以直接获得
                txql l1 = new txql(xMap.FmSL(xBounds.First, xOrigin), xMap.FmSL(xBounds.Second, xOrigin));
                txql l2 = new txql(yMap.FmSL(yBounds.First, yOrigin), yMap.FmSL(yBounds.Second, yOrigin));
                List<AxqI[]> pairs = l1.zChR(l2, false, false, false);
                // If zgc.PTqx rejects the pairs, the empty list is returned.
                if (!zgc.PTqx(pairs))
                    return matched;
                double matched_x = xMap.smnq(pairs[0][0].cW0v, pairs[0][0].BW00, 0.01);
                double matched_y = yMap.smnq(pairs[0][1].cW0v, pairs[0][1].BW00, 0.01);
                List<vxqL> logs = new List<vxqL>();
                logs.Add(new vxqL(matched_x, matched_y));
                return logs;
            }
            // Otherwise one numeric solution is sought. A NaN result means none was found in these
            // bounds, and the empty list is returned.
            vxqL rt = FindNearest(singleThreshold);
            if (!rt.HasNaN())
            {
                matched.Add(rt);
                if (checkSubSpace)
                {
                    // A quadrant is searched only if the hit lies more than 0.05 inside its edges.
                    // For example, with xBounds (0, 1) and rt.X = 0.5 both sides qualify, giving
                    // children on x from 0 to 0.49 and from 0.51 to 1. The 0.01 gap keeps a child
                    // from finding the same point again.
                    bool leftInSide = rt.X > xBounds.First + 0.05;
                    bool rightInside = rt.X < xBounds.Second - 0.05;
                    bool topInside = rt.Y > yBounds.First + 0.05;
                    bool bottomInside = rt.Y < yBounds.Second - 0.05;
                    if (leftInSide && topInside)
                    {
                        // 完整的划分一个左上空间
                        ProjectionOptimizer newOpt = CreateChild();
                        newOpt.xBounds = new ValueTypes.ValuePair<double, double>(xBounds.First, rt.X - 0.01);
                        newOpt.yBounds = new ValueTypes.ValuePair<double, double>(yBounds.First, rt.Y - 0.01);
                        matched.AddRange(newOpt.FindMatches(singleThreshold, true));
                    }
                    if (leftInSide && bottomInside)
                    {
                        // 完整的划分一个左下空间
                        ProjectionOptimizer newOpt = CreateChild();
                        newOpt.xBounds = new ValueTypes.ValuePair<double, double>(xBounds.First, rt.X - 0.01);
                        newOpt.yBounds = new ValueTypes.ValuePair<double, double>(rt.Y + 0.01, yBounds.Second);
                        matched.AddRange(newOpt.FindMatches(singleThreshold, true));
                    }
                    if (rightInside && topInside)
                    {
                        //完整的划分一个右上空间
                        ProjectionOptimizer newOpt = CreateChild();
                        newOpt.xBounds = new ValueTypes.ValuePair<double, double>(rt.X + 0.01, xBounds.Second);
                        newOpt.yBounds = new ValueTypes.ValuePair<double, double>(yBounds.First, rt.Y - 0.01);
                        matched.AddRange(newOpt.FindMatches(singleThreshold, true));
                    }
                    if (rightInside && bottomInside)
                    {
                        //完整的划分一个右下空间
                        ProjectionOptimizer newOpt = CreateChild();
                        newOpt.xBounds = new ValueTypes.ValuePair<double, double>(rt.X + 0.01, xBounds.Second);
                        newOpt.yBounds = new ValueTypes.ValuePair<double, double>(rt.Y + 0.01, yBounds.Second);
                        matched.AddRange(newOpt.FindMatches(singleThreshold, true));
                    }
                }
            }
            return matched;
        }

        /// <summary>
        /// 获取最近值
        /// 
        /// </summary>
        /// <param name="singleThreshold">单次迭代精度</param>
        /// <returns></returns>
        internal vxqL FindNearest(double singleThreshold)
        {
            // The endpoints are recomputed here so each call, including calls on child optimizers,
            // works on its own bounds.
            xStart = xMap.FmSL(xBounds.First, xOrigin);
            xEnd = xMap.FmSL(xBounds.Second, xOrigin);
            yStart = yMap.FmSL(yBounds.First, yOrigin);
            yEnd = yMap.FmSL(yBounds.Second, yOrigin);

            //x轴跨度
            NumberExtensions.Order(xStart.X, xEnd.X, out double x_min_x, out double x_max_x);
            NumberExtensions.Order(xStart.Y, xEnd.Y, out double x_min_y, out double x_max_y);

            NumberExtensions.Order(yStart.X, yEnd.X, out double y_min_x, out double y_max_x);
            NumberExtensions.Order(yStart.Y, yEnd.Y, out double y_min_y, out double y_max_y);

            // The extents are ordered into max and min per axis first. If Qxqy.zWM6 rejects the X
            // extents of the two endpoint pairs, or then the Y extents, the search stops with NaN
            // before any sampling.
            if (!Qxqy.zWM6(x_max_x, x_min_x, y_max_x, y_min_x))
            {
                return vxqL.NaN;
            }
            if (!Qxqy.zWM6(x_max_y, x_min_y, y_max_y, y_min_y))
            {
                return vxqL.NaN;
            }

            // An exact endpoint coincidence returns the matching bound pair directly. For example,
            // if xMap at xBounds.Second equals yMap at yBounds.First, the result is
            // (xBounds.Second, yBounds.First).
            if (xStart == yStart)
            {
                return new vxqL(xBounds.First, yBounds.First);
            }
            if (xStart == yEnd)
            {
                return new vxqL(xBounds.First, yBounds.Second);
            }
            if (xEnd == yStart)
            {
                return new vxqL(xBounds.Second, yBounds.First);
            }
            if (xEnd == yEnd)
            {
                return new vxqL(xBounds.Second, yBounds.Second);
            }

            // The spans are stored for ProjectByGradient, which passes them to NmSj.
            xSpan = xMap.Tmnu();
            ySpan = yMap.Tmnu();

            // assume at first we want to check three samples for each axis
            double[] current_x = new double[] { xBounds.First * 0.95 + xBounds.Second * 0.05, (xBounds.First + xBounds.Second) * 0.5, xBounds.First * 0.05 + xBounds.Second * 0.95 };
            // The samples sit at 5%, 50% and 95% of each range, so bounds (0, 1) give 0.05, 0.5
            // and 0.95, keeping the start points off the edges.
            double[] current_y = new double[] { yBounds.First * 0.95 + yBounds.Second * 0.05, (yBounds.First + yBounds.Second) * 0.5, yBounds.First * 0.05 + yBounds.Second * 0.95 };

            // Starting at 1000000 means the first residual below it is taken. c_max and d_max
            // index the best sample, and ret holds its residual for the first refinement.
            double vals_diff = 1000000;
            vxqL ret = vxqL.NaN;
            int c_max = -1;
            int d_max = -1;
            vxqL[,] allStates = new vxqL[3, 3];

            // 以初始值作为基点开始
            int cr = 0;
            int dr;
            while (cr < 3)
            {
                dr = 0;
                while (dr < 3)
                {
                    // All nine residuals are kept so the fallback loop can restart from any other
                    // sample without recomputing.
                    allStates[cr, dr] = Residual(new vxqL(current_x[cr], current_y[dr]));
                    double new_vals_diff = allStates[cr, dr].ManhattanLength();
                    if (new_vals_diff < vals_diff)
                    {
                        vals_diff = new_vals_diff;
                        c_max = cr;
                        d_max = dr;
                        ret = allStates[cr, dr];
                    }
                    dr++;
                }
                cr++;
            }

            vxqL current = new vxqL(current_x[c_max], current_y[d_max]);
            // An early return needs a residual under 0.01 with both coordinates within 1e-5 of 0
            // or 1, or else a residual within 1e-5 of zero.
            if (vals_diff < 0.01
                && (NumberExtensions.IsZero(current.X, 1e-5) || NumberExtensions.IsOne(current.X, 1e-5))
                && (NumberExtensions.IsZero(current.Y, 1e-5) || NumberExtensions.IsOne(current.Y, 1e-5)))
            {
                return current;
            }
            if (NumberExtensions.IsZero(vals_diff, 1e-5))
            {
                return current;
            }

            // Refinement starts from the best sample. The result is accepted only if it is a
            // number and lies inside the bounds.
            vxqL projectpiont = ProjectByGradient(current, ret, singleThreshold);
            if (IsInBounds(projectpiont) && !projectpiont.IsNaN())
            {
                return projectpiont;
            }

            // Failing that, each remaining sample is tried in row order, skipping the one already
            // tried, and the first in-bounds result wins. If none succeeds the method returns NaN.
            bool found = false;
            int e = 0;
            while (e < 3)
            {
                int f = 0;
                while (f < 3)
                {
                    if (e != c_max || f != d_max)
                    {
                        projectpiont = ProjectByGradient(new vxqL(current_x[e], current_y[f]), allStates[e, f], singleThreshold);
                        if (IsInBounds(projectpiont) && !projectpiont.IsNaN())
                        {
                            found = true;
                            break;
                        }
                    }
                    f++;
                }
                if (found)
                {
                    break;
                }
                e++;
            }
            if (!found)
            {
                return vxqL.NaN;
            }
            return projectpiont;

        }

        /// <summary>
        /// The check is inclusive on both axes, with a 1e-5 tolerance so a point that passes an
        /// edge by rounding still counts as inside.
        /// </summary>
        bool IsInBounds(vxqL vert)
        {
            bool xInside = (vert.X >= xBounds.First && vert.X <= xBounds.Second)
                || NumberExtensions.IsNear(vert.X, xBounds.First, 1e-5)
                || NumberExtensions.IsNear(vert.X, xBounds.Second, 1e-5);
            if (!xInside)
            {
                return false;
            }
            return (vert.Y >= yBounds.First && vert.Y <= yBounds.Second)
                || NumberExtensions.IsNear(vert.Y, yBounds.First, 1e-5)
                || NumberExtensions.IsNear(vert.Y, yBounds.Second, 1e-5);
        }

        /// <summary>
        /// 梯度法迭代计算投影坐标
        /// 目标：计算处当前坐标对应与map上最接近的坐标
        /// </summary>
        /// <param name="vertex">待投影坐标</param>
        /// <param name="last">vertex处的差值</param>
        /// <param name="threshold">单次迭代精度</param> 
        /// <returns></returns>
        vxqL ProjectByGradient(vxqL vertex, vxqL last, double threshold)
        { // 梯度法

            // The counter is checked after each move, so the method gives up with NaN on the 102nd
            // step.
            int count = 0;

            vxqL current = vertex;

            vxqL current_errors = last;
            // The bound widths cap the step length below.
            double map_lat_range = xBounds.Second - xBounds.First;
            double map_lon_range = yBounds.Second - yBounds.First;

            while (true)
            {
                vxqL lo_lat_diff = xMap.NmSj(current.X, xOrigin, xSpan);
                vxqL l_lon_diff = yMap.NmSj(current.Y, yOrigin, ySpan);

                // Each column holds the NmSj result for one map, with the yMap column negated to
                // match the minus sign in Residual. Delta therefore solves jacobian * delta =
                // current_errors, as in a Newton step.
                pUt jacobian = default(pUt);
                jacobian.SetM11(lo_lat_diff.X);
                jacobian.SetM12(-l_lon_diff.X);
                jacobian.SetM21(lo_lat_diff.Y);
                jacobian.SetM22(-l_lon_diff.Y);

                vxqL delta = jacobian.Invert() * current_errors;

                // The step factor is at most 1, and small enough that neither component moves more
                // than 10% of its bound width. For example, width 2 and delta.X 40 give 2 / 40 *
                // 0.1 = 0.005, so the x jump is 0.2.
                double delta_lat_mr = System.Math.Abs(map_lat_range / delta.X) * 0.1;
                double delta_lon_mr = System.Math.Abs(map_lon_range / delta.Y) * 0.1;

                double step = 1;
                step = System.Math.Min(step, delta_lat_mr);
                step = System.Math.Min(step, delta_lon_mr);

                vxqL jump = delta * step;

                current = current - jump;

                // A NaN point is returned as it is, and callers reject it through IsNaN.
                if (current.IsNaN())
                {
                    return current;
                }
                if (count > 100)
                {
                    return vxqL.NaN;
                }
                // Convergence needs a jump shorter than threshold and a residual, measured before
                // this jump, with a Manhattan length under 1.
                if (jump.ManhattanLength() < threshold && current_errors.ManhattanLength() < 1)
                {// 精度足够
                    return current;
                }

                // The new residual feeds the next Newton step.
                current_errors = Residual(current);
                count++;
            }

        }


        /// <summary>
        /// Returns the bound within 1e-5 of v, checking First before Second, or returns false with
        /// NaN.
        /// </summary>
        bool TrySnapToBounds(double v, ValueTypes.ValuePair<double, double> range, out double val)
        {
            if (NumberExtensions.IsNear(v, range.First, 1e-5))
            {
                val = range.First;
                return true;
            }
            if (NumberExtensions.IsNear(v, range.Second, 1e-5))
            {
                val = range.Second;
                return true;
            }
            val = double.NaN;
            return false;
        }
    }
}
