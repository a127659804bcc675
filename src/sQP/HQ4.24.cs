/*
 * Handles pointer movement, wheel input, paging and edge auto-scrolling for the view. The
 * mouse-move handler DGXz stores the raw and mapped pointer position, refreshes the auto-scroll
 * state through xGB2, offers the event to a chain of handlers, and otherwise updates the cursor
 * and forwards the move to dGCA(). Auto-scroll is a shared set of fields (hO7g, BO7q, RO7Y, LO7c,
 * CO7n, AO7I) that xGB2 fills and hO7O starts or stops. fGBj then turns these fields into scroll
 * steps until StopAutoScrollIfIdle resets them through YGBq. The wheel handler PGBn either zooms
 * through KGBl or scrolls, and the four paging methods move the view by one viewport minus an
 * overlap.
 */
namespace sQP
{
    using System;

    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        private void UpdateCursor()
        {
            // The cursor is left alone whenever FYQh() is false.
            if (!this.FYQh())
            {
                return;
            }
            // While Client.rFYh() holds, only YO77 is set, and the cursor stays as it is.
            if (this.Client.rFYh())
            {
                this.YO77 = true;
                return;
            }
            if (this.Diagram == null)
            {
                this.NGt4(srkn.frkx.Default);
                return;
            }
            // When dGCA().pFjj() is true, its cursor wins over any hit test.
            if (this.dGCA().pFjj())
            {
                this.NGt4(this.dGCA().NFj4());
                return;
            }
            // The hit comes from WG8S() first, then from AGDY at the mapped pointer point; a
            // result that is not a u0C counts as no hit.
            s02.u0C hit = this.WG8S();
            if (hit == null)
            {
                hit = this.AGDY(this.eGtk()) as s02.u0C;
            }
            srkn.frkx cursor = (hit != null) ? hit.RFjd() : null;
            // The hit's own cursor is used only when SGNW() is true or hit.xF80() is false;
            // otherwise RGXn and SGNW decide between the default cursor and dGCA's cursor.
            if ((cursor != null) && (this.SGNW() || !hit.xF80()))
            {
                this.NGt4(hit.RFjd());
                return;
            }
            if ((this.RGXn(this.eGtk()) != null) && this.SGNW())
            {
                this.NGt4(srkn.frkx.Default);
                return;
            }
            this.NGt4(this.dGCA().NFj4());
        }

        private void ForwardMouseMove(K7T.C7v e, lrbk.FrbA context)
        {
            this.dGCA().LFjJ(this, e, context);
        }

        public irxv.srxh eGtk() => 
            this.nO7G;

        private void SGtA(irxv.srxh value)
        {
            this.nO7G = value;
        }

        public irxv.srxh AGts() => 
            this.eGtk().kcrv(0, MidpointRounding.AwayFromZero);

        private void DGXz(object sender, K7T.C7v e)
        {
            if ((this.Diagram == null) || !this.gGNV())
            {
                return;
            }
            using (lrbk.FrbA context = this.SGVC(true))
            {
                this.HOjf = e.Location;
                // HOjf keeps the raw location, and nO7G gets it mapped through MnX6 with the
                // context, so eGtk() then returns the mapped point.
                this.SGtA(lrVk.hrVA.MnX6(this.HOjf, context));
                // This early return leaves the using block and the method, so qGVy() is not called
                // on this path.
                if (this.AGbt() || this.TGNO())
                {
                    return;
                }
                // Runs before the handlers so that auto-scroll levels follow the new pointer
                // position.
                this.xGB2();
                bool flag = false;
                if (!this.dGCA().pFjj())
                {
                    if (this.MG8J())
                    {
                        this.MGXa(e);
                    }
                    else
                    {
                        // The handlers are tried in order, and the first that returns true ends
                        // the chain; the cursor is updated only when none of them did.
                        flag = this.GGXP(e, context);
                        if (!flag)
                        {
                            flag = this.yGXw(e, context);
                        }
                        if (!flag)
                        {
                            flag = this.UGXH(e);
                        }
                        if (!flag)
                        {
                            this.UpdateCursor();
                        }
                        this.nGXM();
                    }
                }
                // The move also reaches dGCA when pFjj() is true or the MG8J branch ran, because
                // flag stays false in both cases.
                if (!flag)
                {
                    this.ForwardMouseMove(e, context);
                }
            }
            this.qGVy();
        }

        private void AGBr(object sender, EventArgs e)
        {
            foreach (E0G.Q0q item in this.TGzz)
            {
                item.pFjZ();
            }
            this.qGVy();
        }

        private void fGBj(object sender, EventArgs e)
        {
            if (this.StopAutoScrollIfIdle())
            {
                return;
            }
            // A counter grows on each run only while its axis is near the view edge and has a
            // nonzero level, and falls back to 0 otherwise, so speed-up needs continuous pressure
            // at the edge.
            this.CO7n = (this.RO7Y && (this.hO7g != 0)) ? (this.CO7n + 1) : 0;
            this.AO7I = (this.LO7c && (this.BO7q != 0)) ? (this.AO7I + 1) : 0;
            double num = GetScrollStep(this.hO7g, this.CO7n);
            double num2 = GetScrollStep(this.BO7q, this.AO7I);
            this.jGCQ(this.cGCU() + new irxv.srxh(num, num2));
            this.qGVy();
            // The stored pointer point is moved by the same step as the scroll offset.
            this.SGtA(this.eGtk() + new irxv.srxh(num, num2));
        }

        private static double GetScrollStep(int level, int ticks)
        {
            // The index is |level| plus the repeat offset, so it is 0..8; level -3 after 30 ticks
            // gives MO72[3+2], which is then negated.
            double num = MO72[Math.Abs(level) + GetRepeatOffset(ticks)];
            if (level < 0)
            {
                return -num;
            }
            return num;
        }

        /// <summary>
        /// Returns a signed level for how far value lies outside [min, max]; for min 0 and max 100,
        /// a value of 130 gives 3 and a value of -5 gives -1.
        /// </summary>
        private static int GetEdgeLevel(double min, double max, double value)
        {
            double distance;
            if (value < min)
            {
                distance = min - value;
            }
            else if (value > max)
            {
                distance = value - max;
            }
            else
            {
                distance = 0.0;
            }
            int level;
            if (distance > 50.0)
            {
                level = 4;
            }
            else if (distance > 20.0)
            {
                level = 3;
            }
            else if (distance > 10.0)
            {
                level = 2;
            }
            else if (distance > 0.0)
            {
                level = 1;
            }
            else
            {
                level = 0;
            }
            if (value < min)
            {
                return -level;
            }
            return level;
        }

        /// <summary>
        /// Maps 0 ticks to 0, 1–20 to 1, 21–50 to 2, 51–100 to 3, and anything above 100 to 4.
        /// </summary>
        private static int GetRepeatOffset(int ticks)
        {
            if (ticks > 100)
            {
                return 4;
            }
            if (ticks > 50)
            {
                return 3;
            }
            if (ticks > 20)
            {
                return 2;
            }
            if (ticks > 0)
            {
                return 1;
            }
            return 0;
        }

        public void xGB2()
        {
            DrxM.prxs bounds = this.WGb9().hYZf();
            irxv.srxh point = this.HOjf;
            if (this.MG8J() || this.EGb0())
            {
                // In MG8J or EGb0 mode, leaving the bounds starts scrolling at once; the near-edge
                // test uses the point mapped by aGzN against the screen bounds from YF7N, with a
                // margin of 2.
                if (!bounds.Contains(point))
                {
                    this.hO7g = GetEdgeLevel(bounds.Left, bounds.Right, point.X);
                    this.BO7q = GetEdgeLevel(bounds.Top, bounds.Bottom, point.Y);
                    irxv.srxh viewPoint = this.aGzN.HYUR(point);
                    DrxM.prxs viewBounds = B7o.O78.jq5V().YF7N(viewPoint);
                    this.RO7Y = IsNearEdge(viewBounds.Left, viewBounds.Right, viewPoint.X, 2.0);
                    this.LO7c = IsNearEdge(viewBounds.Top, viewBounds.Bottom, viewPoint.Y, 2.0);
                    this.hO7O.Start();
                    return;
                }
            }
            // Outside the TGNO, AGbt and TOvG states, scrolling stops.
            if (!this.TGNO() && !this.AGbt() && !kQu.YQ6.u8Q.TOvG())
            {
                this.hO7O.Stop();
                return;
            }
            DrxM.prxs inner = bounds - 51.0;
            point = this.FG8Y();
            // While TOvG() holds, the raw pointer position replaces FG8Y().
            if (kQu.YQ6.u8Q.TOvG())
            {
                point = this.HOjf;
            }
            if (inner.Contains(point))
            {
                this.AOjd = false;
                this.hO7O.Stop();
                return;
            }
            this.hO7g = GetEdgeLevel(inner.Left, inner.Right, point.X);
            this.BO7q = GetEdgeLevel(inner.Top, inner.Bottom, point.Y);
            this.RO7Y = IsNearEdge(bounds.Left, bounds.Right, point.X, 5.0);
            this.LO7c = IsNearEdge(bounds.Top, bounds.Bottom, point.Y, 5.0);
            // In AGbt mode, a level of 4 or more (only on the right or bottom) clears AOjd, and a
            // set AOjd keeps hO7O from being started.
            if (this.AGbt() && ((this.hO7g >= 4) || (this.BO7q >= 4)))
            {
                this.AOjd = false;
            }
            if (!this.AOjd)
            {
                this.hO7O.Start();
            }
        }

        private bool StopAutoScrollIfIdle()
        {
            // Returns false while any scrolling mode is active; otherwise it resets the state and
            // reports true, so the caller skips the step.
            if (this.MG8J() || this.EGb0() || this.TGNO() || this.AGbt() || kQu.YQ6.u8Q.TOvG())
            {
                return false;
            }
            this.YGBq();
            return true;
        }

        /// <summary>
        /// Clearing the counters makes the next start begin at repeat offset 0.
        /// </summary>
        private void YGBq()
        {
            this.hO7O.Stop();
            this.hO7g = 0;
            this.BO7q = 0;
            this.RO7Y = false;
            this.CO7n = 0;
            this.LO7c = false;
            this.AO7I = 0;
        }

        /// <summary>
        /// Also true beyond the range; for min 0, max 100 and margin 2, a value of 99 or 150 is
        /// near.
        /// </summary>
        private static bool IsNearEdge(double min, double max, double value, double margin = 2.0)
        {
            return (((value - min) <= margin) || ((max - value) <= margin));
        }

        private void PGBn(object sender, K7T.C7v e)
        {
            if (this.eOrr != null)
            {
                e.fqSw(this.eOrr.TF8r(e));
            }
            if (e.BqSW())
            {
                return;
            }
            // Zooms only when the modifier keys are held or lGt9() is set, and more than 200 has
            // passed since XO7E; XO7E is updated only on the scroll path.
            if ((Dix.KeyExtensions.HasKeys(B7o.O78.jq5V().TFR2(), B7o.O78.tqy7().FFAv()) || this.lGt9()) && ((e.CqSo() - this.XO7E) > 200.0))
            {
                // Whole notches of 120 are tripled and other deltas multiplied by 5; a delta of
                // 120 gives 360, and 360/120*0.05 = 0.15.
                int delta = global::MathUtilities.MathExtensions.IsClose(e.VqS9() % 120.0, 0.0, 1E-05) ? (e.VqS9() * 3) : (e.VqS9() * 5);
                bool flag = !Dix.KeyExtensions.HasKeys(B7o.O78.jq5V().TFR2(), B7o.O78.tqy7().FFAv());
                this.KGBl(delta / 120.0 * 0.05, e.Location, flag, true);
                e.fqSw(true);
                return;
            }
            this.XO7E = e.CqSo();
            double dx = e.WqSU();
            double dy = e.VqS9();
            // With Shift held, the two axes are swapped.
            if (Dix.KeyExtensions.HasShift(B7o.O78.jq5V().TFR2()))
            {
                dx = e.VqS9();
                dy = e.WqSU();
            }
            // The wheel delta is divided by xGCy() before it is subtracted from the scroll offset.
            this.jGCQ(this.cGCU() - (new irxv.srxh(dx, dy) / this.xGCy()));
            e.fqSw(true);
        }

        public bool BGBc()
        {
            xrnm.wrnp size = this.WGb9().RFxg();
            double height = size.Height;
            // The overlap is height/10 clamped to 20..150: a height of 600 scrolls 540, 2000
            // scrolls 1850, and 100 scrolls 80.
            this.jGCQ(this.cGCU() - new irxv.srxh(0.0, height - global::MathUtilities.MathExtensions.Clamp(height / 10.0, 20.0, 150.0)));
            return true;
        }

        public bool NGBI()
        {
            xrnm.wrnp size = this.WGb9().RFxg();
            double height = size.Height;
            // Same overlap as BGBc, but the page moves the other way.
            this.jGCQ(this.cGCU() + new irxv.srxh(0.0, height - global::MathUtilities.MathExtensions.Clamp(height / 10.0, 20.0, 150.0)));
            return true;
        }

        public bool TGBE()
        {
            xrnm.wrnp size = this.WGb9().RFxg();
            double width = size.Width;
            // Horizontal paging uses the same clamped overlap on the width.
            this.jGCQ(this.cGCU() - new irxv.srxh(width - global::MathUtilities.MathExtensions.Clamp(width / 10.0, 20.0, 150.0), 0.0));
            return true;
        }

        public bool iGBe()
        {
            xrnm.wrnp size = this.WGb9().RFxg();
            double width = size.Width;
            this.jGCQ(this.cGCU() + new irxv.srxh(width - global::MathUtilities.MathExtensions.Clamp(width / 10.0, 20.0, 150.0), 0.0));
            return true;
        }

        public void zGB1()
        {
            this.qGVy();
        }

        private void AGBu(object sender, K7T.C7v e)
        {
            // Unlike the wheel path, this call passes false as the last argument to KGBl.
            this.KGBl(e.QqSf(), e.Location, e.pqSZ(), false);
            e.fqSw(true);
        }

        /// <summary>
        /// Lets PGBn zoom without the modifier keys being held.
        /// </summary>
        public bool lGt9() => 
            this.aO7i;

        private void gGtm(bool value)
        {
            this.aO7i = value;
        }
    }
}
