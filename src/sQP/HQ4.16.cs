/*
 * Handles selection changes, keyboard nudging, cycling through objects, default placeholder
 * objects and snap offsets for a grid-based diagram view. Most public selection paths convert
 * their input to a list, build the new set in PGvS and write it into Selection. They then call
 * qGVy and raise SGDy with EventArgs.Empty, in that order, so handlers see the updated Selection.
 * Nudging in sGv5 shares the COje timer and the UOjE flag with PGvy, which clears the flag after a
 * pause. oGvd returns a per-axis correction offset rather than a snapped point.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;

using B7o;
using FRF;
using kHp;
using mRL;
using p9K;
using PQD;
using q9n;
using uc7;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Returns early on an empty selection so uc7.mc5.EqGs is never given an empty set;
        /// otherwise the selection, its diagram and the orientation go to EqGs and the result is
        /// applied through SGpA.
        /// </summary>
        public void RGvc(Orientation orientation)
        {
            if (Selection.Count == 0)
            {
                return;
            }
            SGpA(uc7.mc5.EqGs(Selection, CRj.LogicExtensions.Diagram(Selection), orientation), true);
        }

        /// <summary>
        /// Same pattern as RGvc, but the two alignments are passed to uc7.mc5.gqGA instead of an
        /// orientation.
        /// </summary>
        public void tGvI(Quaratia.Platform.Alignment alignment, Quaratia.Platform.Alignment alignment2)
        {
            if (Selection.Count == 0)
            {
                return;
            }
            SGpA(uc7.mc5.gqGA(Selection, CRj.LogicExtensions.Diagram(Selection), alignment, alignment2), true);
        }

        /// <summary>
        /// Wraps the single object in an i9x set and reduces it with TopLevel before forwarding, so
        /// JGve receives top-level objects.
        /// </summary>
        public void XGvE(sR1 diagramObject, bool replaceSelection = false)
        {
            this.JGve(CRj.LogicExtensions.TopLevel(new i9x(diagramObject)), replaceSelection);
        }

        /// <summary>
        /// With replaceSelection false the objects are taken as given; with it true only those
        /// InLayer of nGt7() (flag false) are kept. c2ed produces a List, which is then handed to
        /// Selection.ugYB.
        /// </summary>
        public void JGve(IEnumerable<sR1> diagramObjects, bool replaceSelection = false)
        {
            List<sR1> enumerable;
            if (!replaceSelection)
            {
                enumerable = FHt.jHD.c2ed<sR1>(diagramObjects);
            }
            else
            {
                enumerable = FHt.jHD.c2ed<sR1>(CRj.LogicExtensions.InLayer(diagramObjects, this.nGt7(), false));
            }
            Selection.ugYB(enumerable);
            this.qGVy();
            this.SGDy(EventArgs.Empty);
        }

        /// <summary>
        /// Selection is always cleared and SGDy is always raised last; qGVy and the diagram refresh
        /// run only when their flags are set.
        /// </summary>
        public void DGv1(bool refresh = false, bool refreshPixelLayout = false)
        {
            Selection.Clear();
            if (refreshPixelLayout)
            {
                this.qGVy();
            }
            if (refresh)
            {
                NRt diagram;
                // When MGta() is true the panel diagram from yGtZ() is refreshed instead of
                // Diagram.
                if (!MGta())
                {
                    diagram = Diagram;
                }
                else
                {
                    diagram = yGtZ().CurrentPanelDiagram;
                }
                this.jGXQ(diagram, null);
            }
            this.SGDy(EventArgs.Empty);
        }

        public void qGvu(sR1 diagramObject)
        {
            this.GGvl(FHt.jHD.B2eT<sR1>(diagramObject));
        }

        /// <summary>
        /// PGvS is called with trigger true, so the new set starts as a copy of the current
        /// Selection and the given objects are added to it. addStatesToSelection is true only when
        /// nothing was selected, which makes PGvS use nGt7() as the layer instead of the set's
        /// common layer.
        /// </summary>
        public void GGvl(IEnumerable<sR1> diagramObjects)
        {
            Selection.VgYb(this.PGvS(diagramObjects, true, Selection.IsEmpty(), true));
            this.qGVy();
            this.SGDy(EventArgs.Empty);
        }

        /// <summary>
        /// Returns early when the only selected object is a VectorShape. Otherwise the rectangle
        /// found among DiagramObjects is reused, or a new one is built, added through fGvm and then
        /// selected without replacing the selection.
        /// </summary>
        public void uGvR()
        {
            if (Selection.Count == 1 && Selection[0] is VectorShape)
            {
                return;
            }
            VectorShape rectangle = FHt.jHD.Q2eO<VectorShape>(FHt.jHD.S2Eh<VectorShape>(this.DiagramObjects));
            if (rectangle == null)
            {
                rectangle = new VectorShape(this.Diagram.TngZ(), Shape.Rectangle, "", VectorLegacyType.None, true)
                {
                    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(189380))
                };
                // Runs after Text is assigned and before the geometry calls.
                rectangle.SyncAttrStringToStyle();
                // Fixed defaults: a 140 by 40 wrnp value and a 200, 200 point, with a corner
                // radius of 5.
                rectangle.fgju(new xrnm.wrnp(140.0, 40.0), true, true);
                rectangle.lgjI(new irxv.srxh(200.0, 200.0), true, true);
                rectangle.CornerRadius = 5.0;
                this.fGvm(rectangle);
            }
            this.PGv3(rectangle, false, true);
        }

        /// <summary>
        /// Returns false without changes when Q2eO finds an ImageBox among DiagramObjects.
        /// Otherwise it adds a new one with the Missing image, empty text, a 140 by 140 wrnp value
        /// and the point 200, 250, and returns true. Unlike uGvR, the new object is not selected.
        /// </summary>
        public bool oGvi()
        {
            ImageBox imageBox = FHt.jHD.Q2eO<ImageBox>(FHt.jHD.S2Eh<ImageBox>(this.DiagramObjects));
            if (imageBox != null)
            {
                return false;
            }
            imageBox = new ImageBox(this.Diagram.TngZ())
            {
                Image = Yl3.ImageAsset.Missing,
                Text = DfF.nf1.i2JE("")
            };
            imageBox.SyncAttrStringToStyle();
            imageBox.fgju(new xrnm.wrnp(140.0, 140.0), true, true);
            imageBox.lgjI(new irxv.srxh(200.0, 250.0), true, true);
            imageBox.MgGK(false);
            this.fGvm(imageBox);
            return true;
        }

        public void PGv3(sR1 diagramObject, bool replaceSelection = false, bool addToHistory = true)
        {
            this.TGvF(FHt.jHD.U2eZ<sR1>(diagramObject), replaceSelection, addToHistory);
        }

        /// <summary>
        /// The input is turned into a list first because it is enumerated several times. When y2e4
        /// on the current Selection and the input returns false, the selection is cleared. PGvS
        /// then builds on whatever Selection still holds.
        /// </summary>
        public void TGvF(IEnumerable<sR1> diagramObjects, bool replaceSelection = false, bool addToHistory = true)
        {
            diagramObjects = FHt.jHD.c2ed<sR1>(diagramObjects);
            if (!FHt.jHD.y2e4<sR1>(Selection, diagramObjects, false))
            {
                Selection.Clear();
            }
            diagramObjects = FHt.jHD.c2ed<sR1>(this.PGvS(diagramObjects, addToHistory, true, true));
            // IGXE runs only when replaceSelection is set and F2en holds for the resulting set,
            // using the combined sizing rectangle of that set.
            if (replaceSelection && FHt.jHD.F2en<sR1>(diagramObjects))
            {
                this.IGXE(CRj.LogicExtensions.CombinedSizingRect(diagramObjects));
            }
            Selection.VgYb(diagramObjects);
            this.qGVy();
            this.SGDy(EventArgs.Empty);
        }

        /// <summary>
        /// Builds the next selection. It starts empty when trigger is false, or as a copy of
        /// Selection when it is true. Input passes the fdj filter and the fdk projection, and the
        /// survivors of uc.fgg are added to the set. The static delegates are created on first use
        /// and cached in sq.
        /// </summary>
        private IEnumerable<sR1> PGvS(IEnumerable<sR1> diagramObjects, bool addToHistory = true, bool addStatesToSelection = true, bool trigger = true)
        {
            HQ4.uc uc = new HQ4.uc();
            uc.newSelection = (!trigger ? new U9N() : new U9N(Selection));
            if (HQ4.sq.fbe == null)
            {
                HQ4.sq.fbe = new VHP<sR1, bool>(HQ4.sq.ezj.fdj);
            }
            IEnumerable<sR1> filtered = FHt.jHD.G2Em<sR1>(diagramObjects, HQ4.sq.fbe);
            if (HQ4.sq.fbf == null)
            {
                HQ4.sq.fbf = new VHP<sR1, sR1>(HQ4.sq.ezj.fdk);
            }
            IEnumerable<sR1> candidates = FHt.jHD.Select<sR1, sR1>(filtered, HQ4.sq.fbf);
            if (uc.fgf == null)
            {
                uc.fgf = new VHP<sR1, bool>(uc.fgg);
            }
            foreach (sR1 sR1 in FHt.jHD.G2Em<sR1>(candidates, uc.fgf))
            {
                uc.newSelection.Add(sR1);
            }
            // Without history, or with nothing selected, the raw set is returned and no layer
            // mapping happens.
            if (!addToHistory || uc.newSelection.IsEmpty())
            {
                return uc.newSelection;
            }
            // uc.layer is stored before the fgh and fgi projections run, because those callbacks
            // are members of uc alongside it.
            uc.layer = (!addStatesToSelection ? CRj.LogicExtensions.CommonLayer(uc.newSelection) : this.nGt7());
            List<sR1> enumerable2 = FHt.jHD.c2ed<sR1>(FHt.jHD.f2eV<sR1>(FHt.jHD.O2EL<sR1>(FHt.jHD.Select<sR1, sR1>((IEnumerable<sR1>)uc.newSelection, new VHP<sR1, sR1>(uc.fgh)))));
            IEnumerable<sR1> result;
            // The fgh projection is preferred; only when F2en is false for it is the fgi
            // projection returned instead.
            if (FHt.jHD.F2en<sR1>(enumerable2))
            {
                IEnumerable<sR1> enumerable3 = enumerable2;
                result = enumerable3;
            }
            else
            {
                result = FHt.jHD.f2eV<sR1>(FHt.jHD.O2EL<sR1>(FHt.jHD.Select<sR1, sR1>((IEnumerable<sR1>)uc.newSelection, new VHP<sR1, sR1>(uc.fgi))));
            }
            return result;
        }

        /// <summary>
        /// Returns false when nGNa() holds; every other path returns true. Holding Shift, or the
        /// key from tqy7().SFA3(), selects the larger step.
        /// </summary>
        private bool sGv5(Direction direction)
        {
            if (this.nGNa())
            {
                return false;
            }
            bool flag = B7o.O78.jq5V().gFR4(AxKeys.Shift);
            if (!flag && B7o.O78.jq5V().gFR4(O78.tqy7().SFA3()))
            {
                flag = true;
            }
            // When Q2eO yields an InlineLink, the selection is replaced with CgOT() of its first
            // object before layers are expanded. The moved set is therefore built from the
            // replaced selection.
            if (FHt.jHD.Q2eO<sR1>(Selection) is InlineLink)
            {
                this.PGv3(FHt.jHD.First<sR1>((IEnumerable<sR1>)Selection).CgOT(), false, true);
            }
            List<sR1> enumerable = FHt.jHD.c2ed<sR1>(CRj.LogicExtensions.ExpandLayers(Selection, false));
            if (HQ4.sq.fbg == null)
            {
                HQ4.sq.fbg = new VHP<sR1, bool>(HQ4.sq.ezj.fdm);
            }
            // If any expanded object satisfies fdm, the call reports handled without moving
            // anything.
            if (FHt.jHD.b2eI<sR1>(enumerable, HQ4.sq.fbg))
            {
                return true;
            }
            // When AllLocked holds, the objects stay put and jGCQ is given cGCU() plus the ycjP
            // entry for the direction times the step. For example, with Shift held the entry is
            // scaled by 100, otherwise by 10.
            if (CRj.LogicExtensions.AllLocked(enumerable, true))
            {
                double num = (double)((!flag) ? 10 : 100);
                irxv.srxh sh = irxv.srxh.ycjP[direction] * num;
                this.jGCQ(this.cGCU() + sh);
                return true;
            }
            // cookLock is released in the finally block even if moving or redrawing throws.
            lrbk.FrbA cookLock = this.SGVC(true);
            try
            {
                // The normal step is the ycjP entry itself; the larger step comes from WGvk over
                // the combined sizing rectangle.
                irxv.srxh value = (!flag) ? irxv.srxh.ycjP[direction] : this.WGvk(CRj.LogicExtensions.CombinedSizingRect(enumerable), direction, cookLock);
                using (B76.u7H.Fqyb())
                {
                    // Only objects that are not locked are passed to MGXp, inside the scope opened
                    // by Fqyb.
                    this.MGXp(FHt.jHD.I2eH<sR1>(CRj.LogicExtensions.WhereNotLocked(enumerable, true)), value, true, true);
                }
                // The timer is created once with 1000.0 and PGvy as handler. Stop then Start
                // restarts it on every nudge, so PGvy fires only after nudging pauses.
                if (this.COje == null)
                {
                    this.COje = O78.pq5x(1000.0, false, new EventHandler(this.PGvy), fraD.xraI.qESJ(189402), false);
                }
                this.UOjE = true;
                this.COje.Stop();
                this.COje.Start();
                this.OGvv(true);
                this.DGv9(CRj.LogicExtensions.CombinedSizingRect(enumerable), Quaratia.Platform.Position.None, cookLock, true, true);
                this.zGB1();
            }
            finally
            {
                if (cookLock != null)
                {
                    ((IDisposable)cookLock).Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Clears UOjE, calls zGB1 and stops the timer so it fires once per burst of nudges.
        /// </summary>
        private void PGvy(object sender, EventArgs args)
        {
            this.UOjE = false;
            this.zGB1();
            this.COje.Stop();
        }

        /// <summary>
        /// Moves the selection by selectionShift through the items of EGNs() with containers
        /// expanded. Returns true in all cases, including no diagram or no items. With
        /// extendSelection the order comes from lgn1(); otherwise it is the set's own order.
        /// </summary>
        public bool nGvJ(int selectionShift, bool extendSelection = false)
        {
            if (this.Diagram == null)
            {
                return true;
            }
            this.xGX5(true);
            i9x orderedItems = CRj.LogicExtensions.AsSet(CRj.LogicExtensions.ExpandContainers(this.EGNs()));
            if (orderedItems.IsEmpty())
            {
                return true;
            }
            List<sR1> orderedList = extendSelection ? orderedItems.lgn1() : FHt.jHD.c2ed<sR1>(orderedItems);
            sR1 diagramObject = FHt.jHD.First<sR1>((IEnumerable<sR1>)orderedList);
            // Starts from the first item in orderedList that Selection contains. The index wraps
            // by one pass: with 5 items, index 4 plus 1 gives 5 and becomes 0, and index 0 minus 1
            // gives -1 and becomes 4.
            if (Selection.Count > 0)
            {
                int index = orderedList.IndexOf(FHt.jHD.j2ei<sR1>(orderedList, new rHg.wHn<sR1>(Selection.HgY8))) + selectionShift;
                if (index > orderedItems.Count - 1)
                {
                    index = 0;
                }
                else if (index < 0)
                {
                    index = orderedItems.Count - 1;
                }
                diagramObject = orderedList[index];
            }
            // The chosen object replaces the selection and keyboard focus moves to the view.
            this.PGv3(diagramObject, true, true);
            this.Focus();
            return true;
        }

        /// <summary>
        /// Returns false while the modifier key from yFAY() is held, which suspends snapping;
        /// otherwise snapping is on if either grid or guide snapping is enabled.
        /// </summary>
        public bool OGv4()
        {
            if (B7o.O78.jq5V().gFR4(B7o.O78.tqy7().yFAY()))
            {
                return false;
            }
            return this.SnapToGrid || this.SnapToGuides;
        }

        /// <summary>
        /// Starts from BcjK and fills in an X and Y correction. Each correction is a target minus
        /// the coordinate, used only when its absolute value is within a threshold, which is gGCF()
        /// converted by lnXd. Per axis, the sources are tried in order: guides, frame segments,
        /// print guides, then grid. The first one within the threshold wins, and its flag blocks
        /// the rest.
        /// </summary>
        public irxv.srxh oGvd(irxv.srxh point, lrbk.FrbA cookLock)
        {
            irxv.srxh result = irxv.srxh.BcjK;
            // A single selected object whose Rotation is not a multiple of 90 gets no snapping;
            // for example, 45 returns BcjK, while 180 passes.
            if (Selection.Count == 1 && FHt.jHD.S21S<sR1>(Selection, 0).Rotation % 90.0 != 0.0)
            {
                return result;
            }
            GQI.s8G frame = WG8S() as GQI.s8G;
            double threshold = lrVk.hrVA.lnXd(new xrnm.wrnp(gGCF(), 0.0), cookLock).Width;
            bool snappedX = false;
            bool snappedY = false;

            if (SnapToGuides)
            {
                double offsetY = this.xGvs(this.IGvY(false), point.Y, "") - point.Y;
                if (Math.Abs(offsetY) <= threshold)
                {
                    snappedY = true;
                    result.Y = offsetY;
                }
            }
            // Frame segments snap Y only when the frame direction is horizontal, and snap X only
            // when it is vertical.
            if (frame != null && l50.i5Q.Horizontal(frame.vOXZ().Direction) && !snappedY)
            {
                List<int> segments = frame.nOXm().GetSegmentValues(frame.vOXZ().Direction);
                double offsetY = this.xGvs(segments, point.Y, "") - point.Y;
                if (Math.Abs(offsetY) <= threshold)
                {
                    snappedY = true;
                    result.Y = offsetY;
                }
            }
            if (ShowPrintGuides && !snappedY)
            {
                // Print guides repeat every sGCp() vertically and every eGCV() horizontally; the
                // coordinate is rounded to the nearest multiple, away from zero at midpoints.
                double offsetY = global::MathUtilities.MathExtensions.Round(point.Y / sGCp(), 0, MidpointRounding.AwayFromZero) * sGCp() - point.Y;
                if (Math.Abs(offsetY) <= threshold)
                {
                    snappedY = true;
                    result.Y = offsetY;
                }
            }
            if (SnapToGrid && !snappedY)
            {
                // Example: with a grid height of 20 and Y 47, 47 / 20 = 2.35 rounds to 2, so the
                // offset is 40 - 47 = -7. It applies only if the threshold is at least 7.
                double offsetY = global::MathUtilities.MathExtensions.Round(point.Y / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height - point.Y;
                if (Math.Abs(offsetY) <= threshold)
                {
                    snappedY = true;
                    result.Y = offsetY;
                }
            }

            if (SnapToGuides)
            {
                double offsetX = this.xGvs(this.IGvY(true), point.X, "") - point.X;
                if (Math.Abs(offsetX) <= threshold)
                {
                    snappedX = true;
                    result.X = offsetX;
                }
            }
            if (frame != null && l50.i5Q.Vertical(frame.vOXZ().Direction) && !snappedX)
            {
                List<int> segments = frame.nOXm().GetSegmentValues(frame.vOXZ().Direction);
                double offsetX = this.xGvs(segments, point.X, "") - point.X;
                if (Math.Abs(offsetX) <= threshold)
                {
                    snappedX = true;
                    result.X = offsetX;
                }
            }
            if (ShowPrintGuides && !snappedX)
            {
                double offsetX = global::MathUtilities.MathExtensions.Round(point.X / eGCV(), 0, MidpointRounding.AwayFromZero) * eGCV() - point.X;
                if (Math.Abs(offsetX) <= threshold)
                {
                    snappedX = true;
                    result.X = offsetX;
                }
            }
            if (SnapToGrid && !snappedX)
            {
                double offsetX = global::MathUtilities.MathExtensions.Round(point.X / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width - point.X;
                if (Math.Abs(offsetX) <= threshold)
                {
                    snappedX = true;
                    result.X = offsetX;
                }
            }
            return result;
        }

        /// <summary>
        /// Passes the rectangle and direction to MGvA and discards its boolean out value; sGv5 uses
        /// the result as the large nudge step.
        /// </summary>
        private irxv.srxh WGvk(DrxM.prxs dirLocks, Direction direction, lrbk.FrbA cookLock)
        {
            bool flag;
            return this.MGvA(dirLocks, direction, out flag);
        }
    }
}
