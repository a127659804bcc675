/*
 * Small holder classes nested in RMZ, each carrying the state that one callback or iterator needs.
 * Snap guides are turned into drawing-space segments or thin rectangles through exQj.dxQC, using a
 * shared gfx value. Predicates filter objects by visible area, gradient support or style type
 * name. Per-view actions capture, rebase or reapply object styles in dictionaries keyed by
 * Jm8.Pma. A hand-written iterator (sv) lists diagram objects and then descends into the first
 * active edit container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        private sealed partial class sr
        {
            /// <summary>
            /// Builds a vertical segment at the guide's Value, running from Start() to End(); each
            /// coordinate is rounded to zero decimals before conversion, so both ends share one
            /// whole-number x.
            /// </summary>
            internal NxqP.txql fff(global::Quaratia.Events.SnapEvaluation.VerticalGuide line)
            {
                // The same rounded Value feeds both points, and each point goes through
                // exQj.dxQC.emru with gfx separately. With MidpointRounding.AwayFromZero a
                // midpoint of 10.5 becomes 11 and -10.5 becomes -11.
                return new NxqP.txql(exQj.dxQC.emru(new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Round(line.Value, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(line.Start(), 0, MidpointRounding.AwayFromZero)), gfx), exQj.dxQC.emru(new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Round(line.Value, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(line.End(), 0, MidpointRounding.AwayFromZero)), gfx));
            }
        }

        private sealed class st
        {
            /// <summary>
            /// Shared by both methods below, so each guide is converted with the same gfx value.
            /// </summary>
            public Ix7j.jx7C gfx;

            internal gxqi.Qxqy ffg(global::Quaratia.Events.SnapEvaluation.HorizontalGuide line)
            {
                // A horizontal guide becomes a rectangle with zero height, built from Start()+0.5,
                // Value, End()-Start() and 0. For Start 10, End 40 and Value 5 the values passed
                // are (10.5, 5, 30, 0).
                return exQj.dxQC.Cmr0(new gxqi.Qxqy(line.Start() + 0.5, line.Value, line.End() - line.Start(), 0d), gfx);
            }

            internal gxqi.Qxqy ffh(global::Quaratia.Events.SnapEvaluation.VerticalGuide line)
            {
                // Mirror of ffg with the axes swapped. For Start 10, End 40 and Value 5 the values
                // passed are (5, 10.5, 0, 30).
                return exQj.dxQC.Cmr0(new gxqi.Qxqy(line.Value, line.Start() + 0.5, 0d, line.End() - line.Start()), gfx);
            }
        }

        private sealed class su
        {
            /// <summary>
            /// The rectangle every call to ffi tests against; it is set before the predicate is
            /// used.
            /// </summary>
            public gxqi.Qxqy visible;

            /// <summary>
            /// True when the object intersects or lies in the captured visible rectangle, as
            /// decided by IntersectsHitRects.
            /// </summary>
            internal bool ffi(YJv.oJ2 obj)
            {
                return obj.IntersectsHitRects(visible);
            }
        }

        /// <summary>
        /// Lazily yields every object from ffm in order. Each edit container that zT4Q matches
        /// against ffn (Layers excepted) is held back instead. After that pass, only the first
        /// held-back container is yielded, followed by whatever XMnh returns for its
        /// DiagramObjects. Any later active containers are never yielded.
        /// </summary>
        private sealed class sv : IEnumerable<YJv.oJ2>, IEnumerable, IEnumerator<YJv.oJ2>, IEnumerator, IDisposable
        {
            /// <summary>
            /// 0 means ready to start and 1 means paused in the first pass. 2 means the first
            /// container was just yielded, and 3 means paused in the nested pass. -3 and -4 mark
            /// running phases that still own an enumerator, and -1 means finished.
            /// </summary>
            private int state;
            private YJv.oJ2 current;
            private int initialThreadId;
            private IEnumerable<YJv.oJ2> diagramObjects;
            /// <summary>
            /// Public source sequence. GetEnumerator copies it into diagramObjects, so each
            /// enumeration works from its own reference.
            /// </summary>
            public IEnumerable<YJv.oJ2> ffm;
            private IEnumerable<Quaratia.DocumentModel.Objects.IEditContainer> activeContainers;
            public IEnumerable<Quaratia.DocumentModel.Objects.IEditContainer> ffn;
            public RMZ ffo;
            /// <summary>
            /// Only the first matching container is kept. Setting it to null at start means a
            /// reused instance does not carry one over.
            /// </summary>
            private Quaratia.DocumentModel.Objects.IEditContainer firstContainer;
            /// <summary>
            /// Holds the first-pass enumerator and later the nested one; the state value tells
            /// Dispose which phase owns it.
            /// </summary>
            private IEnumerator<YJv.oJ2> enumerator;

            [DebuggerHidden]
            public sv(int initialState)
            {
                state = initialState;
                initialThreadId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                // Only states that hold an open enumerator dispose anything. States -3 and 1
                // belong to the first pass, -4 and 3 to the nested pass, and all other states own
                // nothing.
                switch (state)
                {
                    case -3:
                    case 1:
                        DisposeDiagramObjects();
                        break;

                    case -4:
                    case 3:
                        DisposeNestedObjects();
                        break;
                }
            }

            bool IEnumerator.MoveNext()
            {
                try
                {
                    // The nested pass starts only after the held-back container has been yielded
                    // (state 2).
                    if (state == 2 || state == 3)
                    {
                        if (state == 2)
                        {
                            // State is -1 while the nested sequence is created, so a throw there
                            // leaves nothing for Dispose to release.
                            state = -1;
                            enumerator = ffo.XMnh(firstContainer.DiagramObjects, activeContainers).GetEnumerator();
                        }

                        // Set to -4 before the inner MoveNext, so an exception caught below
                        // disposes the nested enumerator.
                        state = -4;
                        if (enumerator.MoveNext())
                        {
                            current = enumerator.Current;
                            state = 3;
                            return true;
                        }

                        DisposeNestedObjects();
                        enumerator = null;
                        return false;
                    }

                    // A first call opens the source enumerator; state 1 resumes it; any other
                    // state means enumeration has ended.
                    if (state == 0)
                    {
                        state = -1;
                        firstContainer = null;
                        enumerator = diagramObjects.GetEnumerator();
                        state = -3;
                    }
                    else if (state == 1)
                    {
                        state = -3;
                    }
                    else
                    {
                        return false;
                    }

                    while (enumerator.MoveNext())
                    {
                        YJv.oJ2 obj = enumerator.Current;
                        Quaratia.DocumentModel.Objects.IEditContainer container = obj as Quaratia.DocumentModel.Objects.IEditContainer;
                        // An object is yielded directly unless it is an edit container that zT4Q
                        // matches in activeContainers and is not a Layer. A Layer is always
                        // yielded in place, even when active.
                        if (container == null || !Wgh.zgc.zT4Q<Quaratia.DocumentModel.Objects.IEditContainer>(activeContainers, container) || obj is Quaratia.DocumentModel.Objects.Layer)
                        {
                            current = obj;
                            state = 1;
                            return true;
                        }

                        // Later active containers are skipped entirely, without being yielded or
                        // descended into.
                        if (firstContainer == null)
                        {
                            firstContainer = container;
                        }
                    }

                    // First pass exhausted: release the source enumerator before deciding whether
                    // a nested pass follows.
                    DisposeDiagramObjects();
                    enumerator = null;
                    if (firstContainer == null)
                    {
                        return false;
                    }

                    current = firstContainer as YJv.oJ2;
                    // The next MoveNext sees state 2 and begins enumerating this container's
                    // contents.
                    state = 2;
                    return true;
                }
                catch
                {
                    ((IDisposable)this).Dispose();
                    throw;
                }
            }

            /// <summary>
            /// Both helpers mark the iterator finished first, so a repeat Dispose call disposes
            /// nothing twice.
            /// </summary>
            private void DisposeDiagramObjects()
            {
                state = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            private void DisposeNestedObjects()
            {
                state = -1;
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }

            YJv.oJ2 IEnumerator<YJv.oJ2>.Current
            {
                [DebuggerHidden]
                get
                {
                    return current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                // The iterator cannot be rewound; call GetEnumerator again to get a fresh
                // enumerator.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return current;
                }
            }

            [DebuggerHidden]
            IEnumerator<YJv.oJ2> IEnumerable<YJv.oJ2>.GetEnumerator()
            {
                RMZ.sv result;
                // The first GetEnumerator call on the creating thread reuses this object while its
                // state is still -2. Any other call gets a fresh copy starting at 0, which shares
                // ffo and the two source sequences.
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    result = this;
                }
                else
                {
                    result = new RMZ.sv(0);
                    result.ffo = ffo;
                }
                result.diagramObjects = ffm;
                result.activeContainers = ffn;
                return result;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<YJv.oJ2>)this).GetEnumerator();
            }
        }

        private sealed class sw
        {
            public Quaratia.Constants.PName propName;

            internal bool ffu(YJv.oJ2 obj)
            {
                // Keeps only objects whose Capabilities support a gradient for the captured
                // propName.
                return Quaratia.Platform.Controls.CapabilitiesHelper.SupportsGradient(obj.Capabilities, propName);
            }
        }

        private sealed class sx
        {
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToStyles;

            internal void ffv(Jm8.Pma view)
            {
                // Indexing with the view throws KeyNotFoundException if no styles were captured
                // for it.
                foreach (KeyValuePair<YJv.oJ2, HxxX.lxxp> pair in viewToStyles[view])
                {
                    HxxX.lxxp style = pair.Value;
                    // Placed, location and size are each checked on their own, so only the parts
                    // marked overridden are written back to the object for this view.
                    if (Jxxn.nxxf.Overridden(style.WmJi())) pair.Key.C0ha(style.Placed, view);
                    if (Jxxn.nxxf.Overridden(style.LmJy())) pair.Key.F0hK(style.Location, view);
                    if (Jxxn.nxxf.Overridden(style.rmJ0())) pair.Key.t0hI(style.Size, view);
                }
            }
        }

        private sealed class sy
        {
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToStyles;

            internal void ffw(Jm8.Pma view)
            {
                foreach (KeyValuePair<YJv.oJ2, HxxX.lxxp> pair in viewToStyles[view])
                {
                    HxxX.lxxp style = pair.Value;
                    // Same restore logic as sx.ffv; only overridden placement, location and size
                    // are reapplied per view.
                    if (Jxxn.nxxf.Overridden(style.WmJi())) pair.Key.C0ha(style.Placed, view);
                    if (Jxxn.nxxf.Overridden(style.LmJy())) pair.Key.F0hK(style.Location, view);
                    if (Jxxn.nxxf.Overridden(style.rmJ0())) pair.Key.t0hI(style.Size, view);
                }
            }
        }

        private sealed class sz
        {
            public RMZ ffy;
            public global::MelsaVanLib.Edits.CommandEditBase edit;
            public bool getFocus;

            internal void ffz()
            {
                // Forwards the captured edit and focus flag to mMUh, so the call can be deferred
                // and run later.
                ffy.mMUh(edit, getFocus);
            }
        }

        private sealed class ta
        {
            public string type;

            internal bool fga(YJv.oJ2 curr)
            {
                // Ordinal string comparison; a null type matches only objects whose StyleTypeName
                // is also null.
                return curr.StyleTypeName == type;
            }
        }

        private sealed class td
        {
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles;
            public IEnumerable<YJv.oJ2> selectionDeep;
            public Quaratia.DocumentModel.Objects.Layer newLayer;

            internal void fgb(Jm8.Pma view)
            {
                // The selector is created once and cached in a static field on si, then reused by
                // every later call.
                YgM.igb<YJv.oJ2, KeyValuePair<YJv.oJ2, HxxX.lxxp>> selector = RMZ.si.fau;
                if (selector == null)
                {
                    selector = new YgM.igb<YJv.oJ2, KeyValuePair<YJv.oJ2, HxxX.lxxp>>(RMZ.si.faa.fde);
                    RMZ.si.fau = selector;
                }

                // Captures a per-object style snapshot of selectionDeep for this view. This must
                // run for a view before fgc reads it.
                viewToObjectsToStyles[view] = Wgh.zgc.mT4H<YJv.oJ2, YJv.oJ2, HxxX.lxxp>(selectionDeep, selector, false);
            }

            internal void fgc(Jm8.Pma view)
            {
                // Hands the captured styles for this view to the new layer. If fgb has not run for
                // this view, the dictionary lookup throws.
                newLayer.z0hx(viewToObjectsToStyles[view].Values, view);
            }
        }

        private sealed class te
        {
            public pJE.tJh parentDiagram;
            public RMZ fgd;

            internal oEk.iEN fge(Quaratia.DocumentModel.Objects.Layer layer)
            {
                return new oEk.iEN(parentDiagram, layer.DiagramObjects, layer, fgd.sMU0(layer, Quaratia.DocumentModel.RetainAnn.Children), true, true);
            }
        }

        private sealed class tg
        {
            public gxqi.Qxqy boundingRect;
            public RMZ fgf;
            public Dictionary<Jm8.Pma, global::Geometry.Vector2D> viewToOffset;
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles;
            public List<YJv.oJ2> selectionDeep;
            public xFg.gFU newMaster;
            public Quaratia.Platform.ObjectPersistanceContext.MasterMode masterMode;
            public Dictionary<YJv.oJ2, YJv.oJ2> oldToNew;

            internal void fgg(Jm8.Pma view)
            {
                // The offset is the bounding box origin plus the value from GetContainerPaddingOffset; each style is
                // rebased by subtracting it, so an object at (120,80) with an offset of (100,50)
                // is stored at (20,30) in the template.
                global::Geometry.Vector2D offset = boundingRect.Location + fgf.GetContainerPaddingOffset();
                // Stored per view so that ApplyMasterInstanceView can later shift instances back
                // by the same amount.
                viewToOffset[view] = offset;
                YgM.igb<YJv.oJ2, KeyValuePair<YJv.oJ2, HxxX.lxxp>> selector = RMZ.si.fax;
                if (selector == null)
                {
                    selector = new YgM.igb<YJv.oJ2, KeyValuePair<YJv.oJ2, HxxX.lxxp>>(RMZ.si.faa.fdh);
                    RMZ.si.fax = selector;
                }

                viewToObjectsToStyles[view] = Wgh.zgc.mT4H<YJv.oJ2, YJv.oJ2, HxxX.lxxp>(selectionDeep, selector, false);
                // A zero offset would leave every location unchanged, so the rebasing loop is
                // skipped.
                if (!offset.IsZero())
                {
                    using (IEnumerator<HxxX.lxxp> styles = viewToObjectsToStyles[view].Values.GetEnumerator())
                    {
                        while (styles.MoveNext())
                        {
                            HxxX.lxxp style = styles.Current;
                            // Updates the captured style objects in place, so the dictionary
                            // stored above holds the rebased locations.
                            style.Location = style.Location - offset;
                        }
                    }
                }
            }
        }

        private sealed class th
        {
            public Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo;
            public RMZ.tg fgh;

            internal void fgi(Jm8.Pma view)
            {
                // Relies on tg.fgg having already filled viewToObjectsToStyles and viewToOffset
                // for this view.
                RMZ.ApplyMasterInstanceView(view, rdo, fgh.newMaster, fgh.masterMode, fgh.viewToObjectsToStyles, fgh.oldToNew, fgh.viewToOffset);
            }
        }

        private sealed class tj
        {
            public xFg.gFU master;
            public Dictionary<YJv.oJ2, YJv.oJ2> oldToNew;

            internal YJv.oJ2 fgj(YJv.oJ2 oldObject)
            {
                // Maps oldObject to its copy through oldToNew, which throws if it is not mapped.
                // dTqq then searches the master diagram's objects using that copy's SameObject as
                // the predicate.
                return Wgh.zgc.dTqq<YJv.oJ2>(master.Diagram.DiagramObjects, new HgT.ag8<YJv.oJ2>(oldToNew[oldObject].SameObject));
            }
        }

        private sealed class tk
        {
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles;
            public List<YJv.oJ2> andSelection;

            internal void fgk(Jm8.Pma view)
            {
                YgM.igb<YJv.oJ2, KeyValuePair<YJv.oJ2, HxxX.lxxp>> selector = RMZ.si.fay;
                if (selector == null)
                {
                    selector = new YgM.igb<YJv.oJ2, KeyValuePair<YJv.oJ2, HxxX.lxxp>>(RMZ.si.faa.fdi);
                    RMZ.si.fay = selector;
                }

                // Snapshots styles of andSelection for this view, using a selector cached in the
                // same lazy way as in td.
                viewToObjectsToStyles[view] = Wgh.zgc.mT4H<YJv.oJ2, YJv.oJ2, HxxX.lxxp>(andSelection, selector, false);
            }
        }

        private sealed partial class tl
        {
            public Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> adaptiveViewState;
            public YJv.oJ2 subDiagramParent;
            public OYs.oFz subDiagram;
            /// <summary>
            /// A callback stored with the sub-diagram state; it maps one object to another.
            /// </summary>
            public Func<YJv.oJ2, YJv.oJ2> fgl;
        }
    }
}
