/*
 * Handles selection and keyboard movement of diagram objects: adding a default image box,
 * replacing the selection with a filtered set, nudging objects with the arrow keys, stepping
 * through sibling objects, and computing snap corrections. Selection changes go from HcM2 to ncMp,
 * which filters items through qcMz, stores the result in Selection and then raises an event.
 * Arrow-key moves shift the unlocked objects, or scroll the view when every object is locked. Each
 * move restarts a one-second timer, and GcYI stays set until that timer fires. ocqc works out a
 * snap correction for each axis separately, taking the first source whose offset is within a
 * distance that depends on the zoom.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using eI6b;
using eVaz;

namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        public bool bcMJ()
        {
            // When WV7Y finds an ImageBox among the diagram objects, nothing is added and the
            // method returns false.
            var selectedObject = DiagramObjects.qVk1<ImageBox>().WV7Y();

            if (selectedObject != null)
                return false;

            selectedObject = new ImageBox(Diagram.FORD())
            {
                Image = SOWk.CacheableImageSource.Missing,
                Text = AIVB.sIVi.UIVh("")
            };

            selectedObject.tyJS();

            // The new box is sized to 140 by 140 and placed at 200,250 before it is selected.
            selectedObject.jI6P(new global::Geometry.Size2D(140, 140), true, true);
            selectedObject.BI6D(new global::Quaratia.Geometry.Vector2D(200, 250), true, true);

            selectedObject.DI4F(false);

            mcqA(selectedObject, deselectOthers: true);

            return true;
        }

        public void HcM2(FI6j element, bool focusProperties = false, bool trackHistory = true)
        {
            // Wraps the single element in a sequence so that single and multiple selection follow
            // the same path.
            ncMp(element.HVDl(), focusProperties, trackHistory);
        }

        public void ncMp(IEnumerable<FI6j> elements, bool focusProperties = false, bool trackHistory = true)
        {
            var existing = elements.lVD1();
            // When the check against the current Selection returns false, Selection is cleared
            // first; this matters because qcMz seeds its result from Selection by default.
            if (!Selection.QVDI(existing, false))
                Selection.Clear();

            var newSelection = qcMz(existing, trackHistory, layerSelect: true).lVD1();

            // dcq4 receives the outline bounds of the new selection only when focusProperties is
            // set and the new selection passes yV7Q.
            if (focusProperties && newSelection.yV7Q())
                dcq4(eIpl.DiagramObjectExtensions.OutlineBounds(newSelection));

            Selection.dyxU(newSelection);

            // WcU2 and the event run only after Selection holds the final set.
            WcU2();
            TcOp(EventArgs.Empty);
        }

        private IEnumerable<FI6j> qcMz(IEnumerable<FI6j> list, bool trackHistory = true, bool layerSelect = true, bool makeExistingSelectionGroupSafe = true)
        {
            // With makeExistingSelectionGroupSafe set, the incoming items are added to the current
            // selection rather than replacing it.
            var newSelection = makeExistingSelectionGroupSafe ? new HIz6.TopLevelObjectList(Selection) : new HIz6.TopLevelObjectList();
            // Incoming items are filtered by fal, mapped by fam, then filtered again by ffv before
            // being added.
            foreach (var item in
                list
                .CVkx(fal)
                .Select(fam)
                .CVkx(ffv)
                )
            {
                newSelection.Add(item);
            }

            // The list comes back as built when history is off, when it is empty, or when it holds
            // a DynamicPanel in all-states mode.
            if (!trackHistory || newSelection.IsEmpty() ||
                (newSelection.EV7h<DynamicPanel>(out var panel) && panel.InAllStatesMode)) return newSelection;

            var layer = layerSelect ? Jcj6() : 
                eIpl.DiagramObjectExtensions.CommonLayer(newSelection);

            var href = newSelection.Select(ffx).DVkI().VVCV().lVD1();

            // The list mapped by ffx is preferred when it passes yV7Q; otherwise the same chain
            // runs with ffz.
            return href.yV7Q() ? href : newSelection.Select(ffz).DVkI().VVCV();

        }

        #region Moving Objects

        /// <summary>
        /// This method is used for moving objects using the arrow keys
        /// </summary>
        private bool ucqx(Direction direction)
        {
            // Returning false here leaves the key unhandled.
            if (wc9o()) return false;

            // Fast mode applies while Shift, or the other key that D1pg supplies, is held.
            bool fastMove = B12G.C123.O127().bL27(AxKeys.Shift) || B12G.C123.O127().bL27(B12G.C123.D1pg().pLJL());

            // An InlineLink selection is first replaced by the object that iI83 returns for it, so
            // that object is the one that moves.
            if (Selection.WV7Y() is InlineLink) HcM2(Selection.First().iI83(), false, true);

            var toMove = eIpl.DiagramObjectExtensions.FlattenLayers(Selection, false).lVD1();

            // When any object sits in a DynamicPanel in all-states mode, the key is consumed and
            // nothing moves.
            if (toMove.AV7e(e => e.iI8j<DynamicPanel>()?.InAllStatesMode == true))
                return true;

            if (eIpl.DiagramObjectExtensions.AllLocked(toMove, true))
            {
                // With every object locked, the view scrolls instead, for example by 100 units to
                // the left for Shift+Left and by 10 units without Shift.
                double moveDistance = fastMove ? 100.0 : 10.0;
                var offset = global::Quaratia.Geometry.Vector2D.DirectionVectors[direction] * moveDistance;

                ScrollLocation += offset;
                return true;
            }

            // The snapshot from JcOo is disposed when the method returns, and it is passed to both
            // ucqV and ycqO.
            using var original = JcOo(true);

            // A normal step is the plain direction vector, while a fast step is computed by ucqV
            // from the outline bounds.
            var unit = fastMove ?
                ucqV(eIpl.DiagramObjectExtensions.OutlineBounds(toMove), direction, original) :
                global::Quaratia.Geometry.Vector2D.DirectionVectors[direction];
            using (Y1pD.T1p7.k1p2())
            {
                // Only the unlocked objects are moved, inside the scope that k1p2 opens.
                jcLQ(eIpl.DiagramObjectExtensions.Unlocked(toMove, true).hVCN(), unit, true, true);
            }

            // we use this timer to track if more moves happen, so that
            // we can wait to fire move completed events for a certain time period
            if (VcYy == null)
                VcYy = B12G.C123.h12m(1000, false, Wcqr, "32080090320", false);

            // Restarting the timer on each key press means Wcqr fires 1000 ms after the last move
            // of a burst.
            GcYI = true;
            VcYy.Stop();
            VcYy.Start();

            // The undo step is skipped here, and ycqO then receives the new outline bounds
            // together with the original snapshot.
            gcqo(skipUndo: true);
            ycqO(eIpl.DiagramObjectExtensions.OutlineBounds(toMove), Position.None, original, true, true);
            kcL2();

            return true;
        }

        private void Wcqr(object sender, EventArgs e)
        {
            // Clears the moving flag, calls kcL2 again and stops the timer, so it fires once for
            // each burst of moves.
            GcYI = false;
            kcL2();
            VcYy.Stop();
        }
        #endregion


        public bool tcqg(int direction, bool goToContainer = false)
        {
            // Returns true without acting when there is no diagram or no container holding
            // siblings.
            if (Diagram == null) return true;

            WcLV(true);
            var parentContainer = eIpl.DiagramObjectExtensions.ToObjectSet(eIpl.DiagramObjectExtensions.FlattenContainers(Ic9s()));

            if (parentContainer.IsEmpty())
                return true;

            List<FI6j> siblings;

            if (goToContainer)
            {
                siblings = parentContainer.nyxd();
            } else 
            {
                siblings = parentContainer.lVD1();
            }

            var selectedObject = siblings.First();

            if (Selection.Count > 0)
            {
                // The current item's index is moved by direction and wraps around: with 4
                // siblings, +1 from index 3 gives 4, which becomes 0, and -1 from 0 gives -1,
                // which becomes 3.
                int newIndex = siblings.IndexOf(siblings.nV7P(Selection.Yyxq)) + direction;

                // wrap around at either end
                if (newIndex > parentContainer.Count - 1)
                {
                    newIndex = 0;
                }
                else if (newIndex < 0)
                {
                    newIndex = parentContainer.Count - 1;
                }

                selectedObject = siblings[newIndex];
            }

            // The chosen sibling becomes the only selection with properties focused, and the
            // control takes focus.
            HcM2(selectedObject, true, true);
            Focus();
            return true;
        }

        public bool OcqN()
        {
            // Holding the key from CLJF turns snapping off; otherwise snapping is on only when
            // grid or guide snapping is enabled.
            if (B12G.C123.O127().bL27(B12G.C123.D1pg().CLJF()))
                return false;

            if (SnapToGrid || SnapToGuides)
                return true;

            return false;
        }

        public global::Quaratia.Geometry.Vector2D ocqc(global::Quaratia.Geometry.Vector2D delta, xAkU.PAk1 size)
        {
            var result = global::Quaratia.Geometry.Vector2D.Zero;

            // A single selected object whose rotation is not a multiple of 90 is not snapped at
            // all, and the result is zero.
            if (Selection.Count == 1 && Selection.yVRs(0).Rotation % 90 != 0)
                return result;

            var activeReference = dcjU() as mcdv.hcdf.UViU;

            // Don't do snapping unless the delta is small for the current zoom
            double distance = eAZd.PAZt.EASg(new global::Geometry.Size2D(LcTc(), 0), size).Width;

            bool seenSnapX = false;
            bool seenSnapY = false;

            // Snap to guides
            if (SnapToGuides)
            {
                // For each axis the sources are tried in order: guides, the active reference,
                // print guides, then the grid. The first offset within distance sets the seen
                // flag, which stops the later sources.
                var deltay = Rcq1(ccMD(false), delta.Y, "") - delta.Y;

                if (Math.Abs(deltay) <= distance)
                {
                    seenSnapY = true;
                    result.Y = deltay;
                }
            }

            if (activeReference != null && global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(activeReference.nViO().Direction) && !seenSnapY)
            {
                var targets = activeReference.RVbz().pya1(activeReference.nViO().Direction);
                var deltay = Rcq1(targets, delta.Y, "") - delta.Y;

                if (Math.Abs(deltay) <= distance)
                {
                    seenSnapY = true;
                    result.Y = deltay;
                }
            }

            // Horizontal print guides
            if (ShowPrintGuides && !seenSnapY)
            {
                // Rounds the offset to the nearest print-guide multiple: with a spacing of 20 and
                // delta.Y of 47, round(2.35) gives 2, so 40 - 47 = -7, which is used if 7 is
                // within distance.
                var deltay = Math.Round(delta.Y / VcTv(), MidpointRounding.AwayFromZero) * VcTv() - delta.Y;

                if (Math.Abs(deltay) <= distance)
                {
                    seenSnapY = true;
                    result.Y = deltay;
                }
            }

            // Grid snapping
            if (SnapToGrid && !seenSnapY)
            {
                var deltay = Math.Round(delta.Y / GridSize.Height, MidpointRounding.AwayFromZero) * GridSize.Height - delta.Y;

                if (Math.Abs(deltay) <= distance)
                {
                    seenSnapY = true;
                    result.Y = deltay;
                }
            }

            // Snap to guides
            if (SnapToGuides)
            {
                var deltax = Rcq1(ccMD(true), delta.X, "") - delta.X;

                if (Math.Abs(deltax) <= distance)
                {
                    seenSnapX = true;
                    result.X = deltax;
                }
            }

            if (activeReference != null && global::Quaratia.Platform.PlatformEnumExtensions.Vertical(activeReference.nViO().Direction) && !seenSnapX)
            {
                var targets = activeReference.RVbz().pya1(activeReference.nViO().Direction);
                var deltax = Rcq1(targets, delta.X, "") - delta.X;

                if (Math.Abs(deltax) <= distance)
                {
                    seenSnapX = true;
                    result.X = deltax;
                }
            }

            // Vertical print guides
            if (ShowPrintGuides && !seenSnapX)
            {
                var deltax = Math.Round(delta.X / pcTQ(), MidpointRounding.AwayFromZero) * pcTQ() - delta.X;

                if (Math.Abs(deltax) <= distance)
                {
                    seenSnapX = true;
                    result.X = deltax;
                }
            }

            // Grid snapping
            if (SnapToGrid && !seenSnapX)
            {
                // Grid snap on X: with a width of 10 and delta.X of 34, the offset is 30 - 34 =
                // -4.
                var deltax = Math.Round(delta.X / GridSize.Width, MidpointRounding.AwayFromZero) * GridSize.Width - delta.X;

                if (Math.Abs(deltax) <= distance)
                {
                    seenSnapX = true;
                    result.X = deltax;
                }
            }

            // The result holds only corrections, and it stays zero on any axis where nothing
            // snapped.
            return result;
        }

        private global::Quaratia.Geometry.Vector2D ucqV(global::Geometry.Rect targetCopies, Direction primaryDirection, xAkU.PAk1 distanceMode)
        {
            // Delegates to ocqI and discards its out value.
            return ocqI(targetCopies, primaryDirection, out var _);
        }
    }
}
