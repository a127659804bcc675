/*
 * Paints a grid control and copies its cells. After the base paint, the grid draws a 4-unit
 * gradient strip along each edge where the checks find that the visible area does not line up with
 * the full extent. The edge checks compare GridList rectangles with the control's size.
 * drawScrollingElement also uses them to paint a band at a scroll offset and a highlight measured
 * from column widths or row heights. h7Uh builds a table of cells from a placement mask and hands
 * it on, and L7h6 holds the indices for which w7UU and c7UQ return values.
 */
using System;
using fraD;
using Quaratia.DocumentModel;
using System.Linq;
using Quaratia.Platform;
using XrKJ;
using iCD;
using K57O = DrxM.prxs;
using OR9;
using ShapeGeometry;
using crKZ;
using JRX;
using b5T;
using B7o;
using irxv;
using zrxP;
using N7s;

namespace tTy
{
    public partial class Ovz : NC9.ACY<KCI>
    {
        public override void OnPaint(v7P renderPage)
        {
            lrbk.FrbA path;
            // The base paint runs first so these edge strips are drawn over its output; when
            // p7Lk() is true nothing more is added.
            base.OnPaint(renderPage);
            if(p7Lk())
            {
                return;
            }
            path = renderPage.OqSN();
            if(s7hO())
            {
                drawBorderAndShadow(path, CYQ8(), Quaratia.Platform.Direction.Right);
            }
            if(q7hg())
            {
                // Left strips start 30 units in from the left, using the control's own Size rather
                // than CYQ8().
                drawBorderAndShadow(path, new K57O(30, 0, Size), Quaratia.Platform.Direction.Left);
            }
            if(e7hE())
            {
                drawBorderAndShadow(path, LY2K.xYLk(), Quaratia.Platform.Direction.Up);
            }
            if(u7hc())
            {
                drawBorderAndShadow(path, CYQ8(), Quaratia.Platform.Direction.Down);
            }
        }
        private static void drawBorderAndShadow(lrbk.FrbA a, K57O frame, Quaratia.Platform.Direction dir)
        {
            // The gradient covers only the 4-unit strip, and its colours run between the theme's
            // IxTargetTextColor and IxTreeLineColor at the angle from getDegree.
            K57O area = getFrameOfOneDir(dir, frame);
            #region Draw Border and Shadow
            a.kFQ9(new LinearGradient((Erx4)area, hOX.TOf.Uqam().IxTargetTextColor, hOX.TOf.Uqam().IxTreeLineColor, getDegree(dir)), ShapeGeometry.ShapePath.PlainRectangle(area, 0, Quaratia.Platform.BoxModel.BorderBox));
            #endregion
        }
        private static double getDegree(Quaratia.Platform.Direction dir) 
        {
            double degree;
            // Maps each edge to a gradient angle: Right 180, Down 270, Left 0, Up 90; any other
            // direction throws ArgumentException.
            switch(dir)
            {
                case Quaratia.Platform.Direction.Right:
                    degree = 180;
                    break;
                case Quaratia.Platform.Direction.Down:
                    degree = 270;
                    break;
                case Quaratia.Platform.Direction.Left:
                    degree = 0;
                    break;
                case Quaratia.Platform.Direction.Up:
                    degree = 90;
                    break;
                default:
                    throw new ArgumentException();
            }
            return degree;
        }
        private static K57O getFrameOfOneDir(Quaratia.Platform.Direction dir, K57O frame)
        {
            K57O res;
            switch(dir)
            {
                // Right and Down strips are moved back 4 units from the point given by lFWF or
                // GFWh, so they end at that point instead of starting there.
                case Quaratia.Platform.Direction.Right:
                    var point = frame.lFWF();
                    res = new K57O(point.ocrV(-4, 0), (xrnm.wrnp)(4d, frame.Height));
                    break;
                case Quaratia.Platform.Direction.Down:
                    var point1 = frame.GFWh();
                    res = new K57O(point1.ocrV(0, -4), (xrnm.wrnp)(frame.Width, 4d));
                    break;
                case Quaratia.Platform.Direction.Left:
                    // Left and Up strips both start at OFWM(), one 4 wide and full height, the
                    // other full width and 4 tall.
                    res = new K57O(frame.OFWM(), (xrnm.wrnp)(4d, frame.Height));
                    break;
                case Quaratia.Platform.Direction.Up:
                    res = new K57O(frame.OFWM(), (xrnm.wrnp)(frame.Width, 4d));
                    break;
                default:
                    throw new ArgumentException();
            }
            return res;

        }

        private void drawBorderAndShadowAboutScrollBar(lrbk.FrbA path, K57O areaOfElement)
        {
            if(s7hO())
            {
                drawBorderAndShadow(path, areaOfElement, Quaratia.Platform.Direction.Right);
            }
            if(q7hg())
            {
                drawBorderAndShadow(path, areaOfElement, Quaratia.Platform.Direction.Left);
            }
            if(e7hE())
            {
                drawBorderAndShadow(path, areaOfElement, Quaratia.Platform.Direction.Up);
            }
            if(u7hc())
            {
                drawBorderAndShadow(path, areaOfElement, Quaratia.Platform.Direction.Down);
            }
        }
        public bool d7h1()
        {
            return d7h8;
        }

        private bool s7hO()
        {
            // The right strip appears only when E7h7() holds and the right side of KYFI() differs
            // from the width of EYFe().
            return E7h7() && (GridList.KYFI().Right) != (GridList.EYFe().Width);
        }
        private bool q7hg()
        {
            // The left strip needs E7h7() and a nonzero X from uYFg().
            return E7h7() && (0) != (GridList.uYFg().X);
        }
        private bool x7hY()
        {
            // Vertical strips depend on rYOt() differing from Height, in the same way that
            // horizontal ones depend on E7h7().
            return (rYOt()) != Height;
        }
        private bool u7hc()
        {
            return x7hY() && (GridList.KYFI().Bottom) != (GridList.EYFe().Height);
        }
        private bool e7hE()
        {
            return x7hY() && 0 != GridList.uYFg().Y;
        }
        private void drawScrollingElement(object o, v7P renderPage)
        {
            lrbk.FrbA path = renderPage.OqSN();
            if(!p7Lk())
            {
                // Here the strips frame GridList.KYFI(), not CYQ8() as in OnPaint.
                drawBorderAndShadowAboutScrollBar(path, GridList.KYFI());
            }
            if(R7LN())
            {
                double height = GridList.EYFe().Height;
                // A negative U7ha only keeps the offset at 0 or more. A non-negative one caps the
                // band so it stays inside the width: W7hH=100, U7ha=50, width 120, j7hw=10 gives
                // min(150, 110) = 110.
                double xOffset = Math.Max(W7hH + U7ha, 0);
                if(U7ha >= 0)
                {
                    xOffset = Math.Min(W7hH + U7ha, GridList.EYFe().Width - j7hw);
                }
                path.FFQD(hOX.TOf.Uqam().Lq6A().mnQn(), xOffset, 0, j7hw, height);
                if(C7hW != A7hP)
                {
                    // When C7hW is above A7hP, one more column is counted. The width adds the
                    // first count entries of CYGL() plus MFw4() for each gap: C7hW=2, A7hP=0,
                    // widths 10/20/30 and MFw4()=1 give 60 + 2 = 62.
                    int count = C7hW + (C7hW <= A7hP ? 0 : 1);
                    double width = Enumerable.Sum(CYGL().Take(count)) + Math.Max(0, count - 1) * MFw4();
                    hOX.TOf.NqM2(path, new irxv.srxh(width, t7h0), height, true);
                }
            }
            else if(e7LC())
            {
                double width = GridList.EYFe().Width;
                // Same clamping as the vertical case, along Y with g7hB and B7hv.
                double yOffset = Math.Max(e7hb + g7hB, 0);
                if(g7hB >= 0)
                {
                    yOffset = Math.Min(e7hb + g7hB, GridList.EYFe().Height - B7hv);
                }
                path.FFQD(hOX.TOf.Uqam().Lq6A().mnQn(), 0, yOffset, width, B7hv);
                if(T7hp != r7hD)
                {
                    // Rows are taken to be B7hv high, so T7hp=3 above r7hD with B7hv=20 gives 20 ×
                    // 4 = 80.
                    double height = B7hv * (T7hp + (T7hp <= r7hD ? 0 : 1));
                    hOX.TOf.vqMO(path, new irxv.srxh(k7hC, height), width, true);
                }
            }
        }

        public void A7Um(int frameType)
        {
            L7h6.Add(frameType);
        }
        public void h7Uh()
        {
            var mask = new b5T.p5v(false);
            // pY7m returns the placement flags together with the row and column offsets of the
            // area, and those offsets are added when cells are read.
            bool[,] place = pY7m(out int rowOffset, out int columnOffset, out int rowCount, out int columnCount);
            var pics = new CellData[rowCount][];
            for (int row = 0; row < rowCount; row++)
            {
                pics[row] = new CellData[columnCount];
                for (int column = 0; column < columnCount; column++)
                {
                    if (!place[row, column])
                    {
                        // Cells outside the placement mask still take up their slot, holding
                        // TRR.f28x, so every row keeps columnCount entries.
                        pics[row][column] = OR9.TRR.f28x;
                        continue;
                    }
                    CellData pic = s7LZ().h2C0(row + rowOffset, column + columnOffset);
                    if (pic.Type == DataType.Image)
                    {
                        // Image cells are rebuilt from their image and t20a() before they are
                        // stored.
                        pic = OR9.TRR.O2Cp(pic.GetImage(), pic.t20a());
                    }
                    pics[row][column] = pic;
                }
            }
            mask.mqu0(fraD.xraI.qESJ(116572), pics);
            B7o.O78.jq5V().LFRS().fFRo(mask);
        }

        private OR9.TRR w7UU(int index)
        {
            // Returns P7LK() only for indices that were added through A7Um, and null otherwise.
            if(L7h6.Contains(index))
            {
                return P7LK();
            }
            return null;
        }

        private OR9.TRR c7UQ(int index)
        {
            return L7h6.Contains(index) ? v7LL() : null;
        }

        private bool O7UL(string name)
        {
            // The name is checked through TRR.ColumnName only when EYO7() is -1; in every other
            // case it is accepted.
            if(-1 == EYO7())
            {
                return OR9.TRR.ColumnName(ref name, Array.Empty<string>(), out string inner);
            }
            return true;
        }

        public void g7Uo()
        {
            // g7Uo does nothing itself and simply runs h7Uh.
            h7Uh();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void K7hu(bool VALUE)
        {
            // Sets the flag that d7h1 returns.
            d7h8 = VALUE;
        }
    }
}
