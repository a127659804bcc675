/*
 * Holds the interaction evaluator's helpers for scoped item paths and for widget actions such as
 * move, resize, rotate, z-order, selection, enabled state and style. Repeater items are encoded as
 * "[item guid index]" segments of a scope string read through AVSI.pVSV. Most public-facing
 * actions wrap an inner call in q1VU with the target path, and reads go through j1Vy. Methods that
 * change geometry or selection then raise an IxEvent through e1c3, unless broadcast is false.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;
using System;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        /// <summary>
        /// Resets the evaluator's per-run state: R1gD(null) runs first, then the fields and both
        /// collections are emptied.
        /// </summary>
        private void Clear()
        {
            R1gD(null);
            C1VQ = null;
            i1V0 = null;
            O1VW = 0;
            f1Ve = null;
            I1I1.Clear();
            r1IU.Clear();
        }

        static string GetItemString(Guid guid, int item)
        {
            // For example, item 3 of a repeater gives "[item <guid> 3]", which is the marker that
            // GetItem searches for and that SetItem builds.
            return String.Format("[item {0} {1}]", guid, item);
        }

        IDisposable GetItem()
        {
            // Returns a scope cut back to just before the current repeater item's marker. It
            // returns null when there is no item (ItemId -1) or when the marker is not in the
            // current scope string.
            string scope;
            string path;

            if (ItemId == -1)
                return null;
            scope = AVSI.pVSV.MVSA();
            Guid repeaterGuid = i1V0.bORZ();
            path = GetItemString(repeaterGuid, ItemId);
            if (!scope.Contains(path))
                return null;
            if (!EVXj.StringExtensions.IsNotNullOrEmpty(path))
                return null;
            // Only the text before the first occurrence of the marker is kept, so the item and
            // everything nested under it are dropped.
            string pre = scope.Substring(0, scope.IndexOf(path, StringComparison.Ordinal));
            return AVSI.pVSV.hVSU(pre);
        }

        IDisposable SetItem(iygO.AygU path, bool guidOnly = false)
        {
            // Builds a scope string from the guids in Oygw(). The first index where Lygm() is
            // shorter or holds a different guid becomes the item marker for ItemId. For example,
            // with Oygw [A, B] and Lygm [A], B becomes "[item B n]".
            string opath = "";
            bool inItem = false;
            for (int i = 0; i < path.Oygw().Count; i++)
            {
                Guid g = path.Oygw()[i];
                string part = g.ToString();
                if (!inItem && (path.Lygm().Count == i || path.Lygm()[i] != path.Oygw()[i]))
                {
                    part = GetItemString(g, ItemId);
                    inItem = true;
                }
                // Leading parts already present in the current scope are skipped, so they are not
                // nested twice. Once something has been appended, every later part is kept.
                if (eVaz.mVap.IsEmpty(opath) && AVSI.pVSV.MVSA().Contains(part) && !guidOnly)
                    continue;
                opath = String.Concat(opath, part);
            }

            if (guidOnly)
                return AVSI.pVSV.hVSU(opath);
            if (!EVXj.StringExtensions.IsNotNullOrEmpty(opath))
                return null;
            return AVSI.pVSV.rVSO(opath);
        }

        public static IDisposable PushItem(Guid repeaterGuid, int? itemId = null)
        {
            // Without an itemId, only the bare guid is pushed. The returned disposable is meant
            // for a using block, as in SetDisabled.
            string itemStr;
            if(itemId == null)
            {
                itemStr = repeaterGuid.ToString();
            }
            else
            {
                itemStr = GetItemString(repeaterGuid, itemId.Value);
            }

            return AVSI.pVSV.rVSO(itemStr);
        }

        int GetPanelStateIndex(iygO.AygU path, DynamicPanel panel)
        {
            // The panel's state index is read through j1Vy with the path, in the same way as
            // GetSize and IsDisabled.
            return j1Vy(path, () =>
            {
                return panel.CurrentStateIndex;
            });
        }
        SyMy.ByMI GetSize(iygO.AygU path, DynamicPanel panel)
        {
            return j1Vy(path, () =>
            {
                var obj = GetTarget(panel);
                return obj.ExprSize;
            });
        }

        void Move(iygO.AygU path, eI6b.FI6j obj, Func<global::Quaratia.Geometry.Vector2D?> eval, bool to)
        {
            q1VU(() =>
            {
                // A null result from eval leaves the object where it is and raises no OnMove.
                global::Quaratia.Geometry.Vector2D? location = eval();
                if (location.HasValue)
                    Move(path, obj, location.Value, to);
            }, path);
        }

        void Move(iygO.AygU path, eI6b.FI6j obj, global::Quaratia.Geometry.Vector2D location, bool to, bool broadcast = true)
        {
            // With to set, the location is absolute and delta is its distance from the current
            // position. This is computed before BI6D moves the object: at (10,10), moving to
            // (30,15) gives a delta of (20,5). Otherwise the location itself is the offset.
            global::Quaratia.Geometry.Vector2D delta = to ? location - obj.Location : location;
            if (to)
                obj.BI6D(location, false, true);
            else
                obj.BI6D(obj.Location + location, false, true);
            if (!broadcast)
                return;
            // R1Iy exposes the move delta to OnMove handlers. The earlier value is put back
            // through the callback given to the using-scoped object, so nested moves restore their
            // outer delta.
            global::Quaratia.Geometry.Vector2D? oldMove = R1Iy;
            R1Iy = delta;
            using (new YVS5.dVSP(() => { R1Iy = oldMove; }, null))
            {
                e1c3(obj, path, IxEventType.OnMove);
            }
        }

        void BringToFront(iygO.AygU path, eI6b.FI6j obj, bool front)
        {
            q1VU(() => { MoveToFront(obj, front); }, path);
        }

        static void MoveToFront(object obj, bool toFront)
        {
            // The object's index in its owner's DiagramObjects is passed with a target index: the
            // last one when bringing to front, 0 otherwise.
            vyxV.tyxc objs = ((eI6b.FI6j)obj).OI4z().DiagramObjects;
            int i = objs.dyxF((eI6b.FI6j)obj);
            objs.Cyx9(i, toFront ? objs.Count - 1 : 0);
        }

        void SetPanelState(iygO.AygU path, DynamicPanel panel, Func<int> eval, IxSetPanelStateAction info, iygO.AygU key)
        {
            q1VU(() => { SetPanelStateInner(path, panel, eval, info, key); }, path);
        }

        void SetSize(iygO.AygU path, eI6b.FI6j obj, Func<global::Geometry.Size2D?> eval, string anchor)
        {
            q1VU(() => { SetSizeInner(path, obj, eval, anchor); }, path);
        }

        void SetSize(iygO.AygU path, eI6b.FI6j obj, global::Geometry.Size2D size, bool broadcast = true)
        {
            // Text rectangles recompute their rect after the size change, before OnResize is
            // raised.
            obj.jI6P(size, false, true);
            TextRectObject text = obj as TextRectObject;
            if (text != null)
                text.UpdateRect(false);
            if (broadcast)
                e1c3(obj, path, IxEventType.OnResize);
        }

        void SetSize(iygO.AygU path, eI6b.FI6j obj, string anchor, Func<double?> eval, Func<double?> evalX, Func<double?> evalY)
        {
            q1VU(() => { SetSizeInner(path, obj, anchor, eval, evalX, evalY); }, path);
        }

        void Rotate(iygO.AygU path, eI6b.FI6j obj, double r, bool broadcast = true)
        {
            // The offset is added to both the rotation and the text rotation, rounded to a whole
            // number with midpoints away from zero, then normalized. For example, 350 + 15.4
            // becomes 365 before NormalizeAngle.
            double newRotation = global::Utilities.Numerics.NumericExtensions.NormalizeAngle(global::Utilities.Numerics.NumericExtensions.Round(obj.Rotation + r, 0, MidpointRounding.AwayFromZero)), newTextRotation = global::Utilities.Numerics.NumericExtensions.NormalizeAngle(global::Utilities.Numerics.NumericExtensions.Round(obj.TextRotation + r, 0, MidpointRounding.AwayFromZero));
            obj.hI6p(newRotation, newTextRotation);
            if (broadcast)
                e1c3(obj, path, IxEventType.OnRotate);
        }

        double GetRotation(iygO.AygU path, eI6b.FI6j obj)
        {
            // Layers report TempRotation rather than Rotation.
            if (obj is Layer)
            {
                return ((Layer)obj).TempRotation;
            }
            return obj.Rotation;

        }
        void SetShadow(iygO.AygU path, eI6b.FI6j obj, Func<bool> eval, IxFadeWidgetAction info, iygO.AygU key)
        {
            q1VU(() => { SetShadowInner(path, obj, eval, info, key); }, path);
        }
        void SetSelected(iygO.AygU path, eI6b.FI6j obj, bool selected)
        {
            // Unlike Move, SetSize and Rotate, this always raises the select or unselect event.
            obj.DI4F(selected);
            e1c3(obj, path, selected ? IxEventType.OnSelect : IxEventType.OnUnselect);
        }
        bool IsDisabled(iygO.AygU path, eI6b.FI6j obj)
        {
            return j1Vy(path, () =>
            {
                return obj.Disabled;
            });
        }
        void SetEnabled(iygO.AygU path, eI6b.FI6j obj, bool enabled)
        {
            q1VU(() =>
            {
                SetDisabled(path, obj, !enabled);
            }, path);
        }
        void SetDisabled(iygO.AygU path, eI6b.FI6j obj, bool disabled)
        {
            // The flag is set on the object itself, then pushed down to its children: reference
            // diagrams, layers and all states of a dynamic panel. Other objects are only flagged.
            obj.Disabled = disabled;
            Layer layer = obj as Layer;
            DynamicPanel panel = obj as DynamicPanel;
            ReferenceDiagramObject rdiagram = obj as ReferenceDiagramObject;
            if (rdiagram != null)
            {
                // innerPath is copied before the reference's guid is appended to both lists of the
                // caller's path. Each child is recursed with innerPath inside a scope pushed for
                // the reference guid.
                iygO.AygU innerPath = (iygO.AygU)path.Copy();
                path.Lygm().Add(rdiagram.bORZ());
                path.Oygw().Add(rdiagram.bORZ());
                foreach (eI6b.FI6j o in rdiagram.DiagramObjects)
                {
                    innerPath.Wygn(o.bORZ());
                    using (PushItem(rdiagram.bORZ()))
                    {
                        SetDisabled(innerPath, o, disabled);
                    }
                }
            }
            else if (layer != null)
            {
                foreach (eI6b.FI6j o in layer.DiagramObjects)
                {
                    SetDisabled(path, o, disabled);
                }
            }
            else if (panel != null)
            {
                // Children from every panel state are flattened into one sequence, so hidden
                // states are changed too.
                foreach (eI6b.FI6j o in eVaz.mVap.mVkR<cyM2.syMJ, eI6b.FI6j>(panel.PanelStates, ps => ps.AllItems(), false))
                {
                    SetDisabled(path, o, disabled);
                }
            }
        }
        void SetStyle(iygO.AygU path, eI6b.FI6j obj, IxStyleState state, Func<SOWk.CacheableImageSource> eval)
        {
            q1VU(() => { SetStyleInner(obj, state, eval); }, path);
        }
        void SetTreeNodeExpanded(iygO.AygU path, TreeNodeObject node, bool expand)
        {
            q1VU(() => { SetTreeNodeExpandedInner(node, expand); }, path);
        }

    }
}
