/*
 * Nested helper classes of IxEvaluator that each keep the state a deferred action needs (the
 * evaluator, a path, a target object, a value delegate and action info) and apply it in one
 * internal method. Callers fill in the public fields first, because the constructors set none of
 * them. Each apply method evaluates its delegate, returns at once on a null or out-of-range
 * result, and otherwise moves, resizes, rotates or switches the panel state of the target through
 * the evaluator. ayg and ayh hold a previous R1Iy value and write it back when their method runs.
 */
using System;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        private sealed partial class ayf
        {
            /// <summary>
            /// Evaluates the move and applies it to the target; a null result does nothing, and
            /// o1NV runs afterwards whichever branch is taken.
            /// </summary>
            internal void kpz()
            {
                var newMove = eval();
                if (!newMove.HasValue)
                    return;
                var move = newMove.Value;
                var layer = obj as Layer;
                if (layer != null)
                {
                    var restore = new ayg();
                    restore.kqa = this;
                    // When to is set, the value is an absolute location, so it is made relative to
                    // the layer: a target of (100,50) for a layer at (30,20) gives a move of
                    // (70,30).
                    if (to)
                        move = move - layer.Location;
                    // Every direct nested object gets the same relative move, so the fourth
                    // argument is false here, while the non-layer branch passes to through
                    // unchanged.
                    foreach (var child in layer.GetNestedObjects(false))
                        kpy.h1c0(path, child, move, false, true);
                    // The current R1Iy is saved before it is overwritten, so that kqb can put it
                    // back.
                    restore.oldMove = kpy.R1Iy;
                    kpy.R1Iy = move;
                    // OnMove is raised inside this scope, so R1Iy holds the move while the event
                    // runs; restore.kqb is handed to the scope object.
                    using (new YVS5.dVSP(new rVaK.dVau(restore.kqb), null))
                    {
                        kpy.e1c3(obj, path, Quaratia.Constants.IxEventType.OnMove);
                    }
                }
                else
                {
                    kpy.h1c0(path, obj, move, to, true);
                }
                kpy.o1NV(path, obj);
            }
        }

        /// <summary>
        /// Holds an R1Iy value and writes it back through kqa.kpy when kqb runs; kqa must be set
        /// before that.
        /// </summary>
        private sealed class ayg
        {
            public global::Quaratia.Geometry.Vector2D? oldMove;
            public ayf kqa;

            public ayg()
            {
                dLvA.DLvO.MTTr();
            }

            internal void kqb()
            {
                kqa.kpy.R1Iy = oldMove;
            }
        }

        /// <summary>
        /// Works like ayg, but writes the saved value straight to the IxEvaluator in kqc.
        /// </summary>
        private sealed class ayh
        {
            public IxEvaluator kqc;
            public global::Quaratia.Geometry.Vector2D? oldMove;

            public ayh()
            {
                dLvA.DLvO.MTTr();
            }

            internal void kqd()
            {
                kqc.R1Iy = oldMove;
            }
        }

        private sealed class ayi
        {
            public eI6b.FI6j obj;
            public bool front;

            public ayi()
            {
                dLvA.DLvO.MTTr();
            }

            /// <summary>
            /// Passes the stored object and the front flag to the static i1cX.
            /// </summary>
            internal void kqe()
            {
                IxEvaluator.i1cX(obj, front);
            }
        }

        private sealed class ayj
        {
            public Func<int> eval;
            public DynamicPanel panel;
            public IxEvaluator kqg;
            public iygO.AygU path;
            public IxSetPanelStateAction info;
            public iygO.AygU key;

            public ayj()
            {
                dLvA.DLvO.MTTr();
            }

            internal void kqh()
            {
                // Indexes outside 0 to NumberOfPanelStates minus 1 are ignored; with 3 states, a
                // result of 3 or of -1 returns at once.
                var newIndex = eval();
                if (newIndex < 0 || newIndex >= panel.NumberOfPanelStates)
                    return;
                var oldIndex = panel.CurrentPanelIndex;
                var changed = newIndex != oldIndex;
                // OnPanelStateChange is raised only for a real change; an unchanged index still
                // goes through the show step below.
                if (changed)
                {
                    panel.CurrentPanelIndex = newIndex;
                    kqg.RaiseEvent(panel, path, Quaratia.Constants.IxEventType.OnPanelStateChange);
                }
                var panelFlag = panel.pI4L();
                // applied is true only when ShowWhenSet(key) holds and pI4L() returned false; it
                // then calls v1c7 with true.
                var applied = info.ShowWhenSet(key) ? !panelFlag : false;
                if (applied)
                    kqg.v1c7(path, panel, true);
                var needsUpdate = applied;
                // The resize happens only when the state changed and the sizes of the old and new
                // states differ. It sets needsUpdate only when panelFlag was true, so with
                // panelFlag false and applied false the panel is resized but the method returns
                // before o1NV.
                if (changed && panel.FitToContent)
                {
                    var newSize = panel.GetPanelSize(newIndex, true, false);
                    if (newSize != panel.GetPanelSize(oldIndex, true, false))
                    {
                        kqg.t1cu(path, panel, newSize, true);
                        needsUpdate = needsUpdate | panelFlag;
                    }
                }
                if (!needsUpdate)
                    return;
                kqg.o1NV(path, panel);
                // Push or pull runs only after an update and only if Compress(key) holds; it gets
                // both indexes, applied and the Vertical(key) flag.
                if (info.Compress(key))
                    kqg.PushPullWidgets(panel, oldIndex, newIndex, applied, info.Vertical(key), path);
            }
        }

        private sealed class ayl
        {
            public Func<global::Geometry.Size2D?> eval;
            public eI6b.FI6j obj;
            public string anchor;
            public IxEvaluator kqi;
            public iygO.AygU path;

            public ayl()
            {
                dLvA.DLvO.MTTr();
            }

            internal void kqj()
            {
                var newSize = eval();
                if (!newSize.HasValue)
                    return;
                var size = newSize.Value;
                // A null size or an unchanged size makes this a no-op.
                if (obj.Size == size)
                    return;
                var layer = obj as Layer;
                if (layer != null)
                {
                    // For a layer, CalculateSpacing gives each child a rectangle; each child is
                    // placed and sized from it, and then OnResize is raised on the layer itself.
                    var bounds = IxEvaluator.CalculateSpacing(layer, size, anchor);
                    foreach (var child in bounds.Keys)
                    {
                        var rect = bounds[child];
                        kqi.h1c0(path, child, rect.Location, true, true);
                        kqi.t1cu(path, child, rect.Size, false);
                    }
                    kqi.RaiseEvent(layer, path, Quaratia.Constants.IxEventType.OnResize);
                }
                else
                {
                    // The offset makes up for growth according to the anchor. With the width going
                    // from 100 to 140, the delta is 40: anchors in the first set shift X by -20,
                    // those in the second by -40, and any other anchor leaves X unchanged. Some
                    // anchor values appear in both the X and the Y sets.
                    var delta = size - obj.Size;
                    var offset = global::Quaratia.Geometry.Vector2D.Zero;
                    var horizontal = anchor;
                    if (horizontal == lLQ0.ELQe.ULf1(80002) || horizontal == lLQ0.ELQe.ULf1(184886) || horizontal == lLQ0.ELQe.ULf1(80038))
                        offset.X = offset.X - delta.Width / 2d;
                    else if (horizontal == lLQ0.ELQe.ULf1(186938) || horizontal == lLQ0.ELQe.ULf1(80024) || horizontal == lLQ0.ELQe.ULf1(186986))
                        offset.X = offset.X - delta.Width;
                    var vertical = anchor;
                    if (vertical == lLQ0.ELQe.ULf1(80012) || vertical == lLQ0.ELQe.ULf1(184886) || vertical == lLQ0.ELQe.ULf1(80024))
                        offset.Y = offset.Y - delta.Height / 2d;
                    else if (vertical == lLQ0.ELQe.ULf1(186960) || vertical == lLQ0.ELQe.ULf1(80038) || vertical == lLQ0.ELQe.ULf1(186986))
                        offset.Y = offset.Y - delta.Height;
                    // The compensating offset is applied as a relative move, with false as the
                    // fourth argument, before the new size is set.
                    kqi.h1c0(path, obj, offset, false, true);
                    var panel = obj as DynamicPanel;
                    // A DynamicPanel has FitToContent cleared before the explicit size is set.
                    if (panel != null)
                        panel.FitToContent = false;
                    kqi.t1cu(path, obj, size, true);
                }
                kqi.o1NV(path, obj);
            }
        }

        private sealed class aym
        {
            public Func<double?> eval;
            public Func<double?> evalX;
            public Func<double?> evalY;
            public eI6b.FI6j obj;
            public string anchor;
            public IxEvaluator kqk;
            public iygO.AygU path;

            public aym()
            {
                dLvA.DLvO.MTTr();
            }

            internal void kql()
            {
                // A null angle does nothing, while either offset may be null.
                var newAngle = eval();
                if (!newAngle.HasValue)
                    return;
                var offsetX = evalX();
                var offsetY = evalY();
                var angle = newAngle.Value;
                var layer = obj as Layer;
                if (layer != null)
                {
                    // The pivot starts at the centre of the bounding rectangle. Anchors containing
                    // the given substrings move it to an edge, and any offsets are then added.
                    // Contains is used, so one anchor can set both X and Y.
                    var pivot = layer.BoundingRect.Center;
                    if (anchor.Contains(lLQ0.ELQe.ULf1(80012)))
                        pivot.X = layer.BoundingRect.Left;
                    else if (anchor.Contains(lLQ0.ELQe.ULf1(80024)))
                        pivot.X = layer.BoundingRect.Right;
                    if (anchor.Contains(lLQ0.ELQe.ULf1(80002)))
                        pivot.Y = layer.BoundingRect.Top;
                    else if (anchor.Contains(lLQ0.ELQe.ULf1(80038)))
                        pivot.Y = layer.BoundingRect.Bottom;
                    if (offsetX.HasValue)
                        pivot.X = pivot.X + offsetX.Value;
                    if (offsetY.HasValue)
                        pivot.Y = pivot.Y + offsetY.Value;
                    foreach (var child in layer.GetNestedObjects(false))
                    {
                        var center = child.Rect.Center;
                        // The child's location shifts by the difference between its centre and the
                        // point FASn returns for that centre, the pivot and the angle; the child's
                        // own angle is then set with false.
                        var location = child.Location + (eAZd.PAZt.FASn(center, pivot, angle) - center);
                        kqk.h1c0(path, child, location, true, true);
                        kqk.U1cl(path, child, angle, false);
                    }
                    kqk.RaiseEvent(layer, path, Quaratia.Constants.IxEventType.OnRotate);
                }
                else
                {
                    // Null offsets count as 0. Each anchor match moves the pivot by half the
                    // object's size: a width of 80 with the X substring found gives pivot.X = -40.
                    var pivot = new global::Quaratia.Geometry.Vector2D(offsetX.GetValueOrDefault(), offsetY.GetValueOrDefault());
                    if (anchor.Contains(lLQ0.ELQe.ULf1(80012)))
                        pivot.X = pivot.X - obj.Width / 2d;
                    else if (anchor.Contains(lLQ0.ELQe.ULf1(80024)))
                        pivot.X = pivot.X + obj.Width / 2d;
                    if (anchor.Contains(lLQ0.ELQe.ULf1(80002)))
                        pivot.Y = pivot.Y - obj.Height / 2d;
                    else if (anchor.Contains(lLQ0.ELQe.ULf1(80038)))
                        pivot.Y = pivot.Y + obj.Height / 2d;
                    // The location is what FASn returns for Zero, the pivot and the angle, plus
                    // the object's current location; both the location and the angle are then set
                    // with true.
                    var location = eAZd.PAZt.FASn(global::Quaratia.Geometry.Vector2D.Zero, pivot, angle) + obj.Location;
                    kqk.h1c0(path, obj, location, true, true);
                    kqk.U1cl(path, obj, angle, true);
                }
                kqk.o1NV(path, obj);
            }
        }

        private sealed partial class ayn
        {
            /// <summary>
            /// Holds the delegate, target, evaluator, path, fade info and key for a fade action.
            /// </summary>
            public Func<bool> eval;
            public eI6b.FI6j obj;
            public IxEvaluator kqm;
            public iygO.AygU path;
            public IxFadeWidgetAction info;
            public iygO.AygU key;
            /// <summary>
            /// This static field is one slot shared by the whole type, not one per instance.
            /// </summary>
            internal static ayn z9t0;

            public ayn()
            {
                dLvA.DLvO.MTTr();
            }
        }
    }
}
