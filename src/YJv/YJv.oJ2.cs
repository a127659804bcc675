/*
 * Keeps an object's styles in step with the adaptive view and its style state. Update re-applies
 * the view's chain and records the view id, and IsUpdatedFor lets a preview pass for the recorded
 * view skip that work. SetStateStyle raises an IX_STYLES change when the state changes. O0MG
 * switches view and state for a while and returns a handle whose disposal (akm.iif) reverses those
 * steps, so the object stays switched until the handle is disposed. The nested classes carry the
 * values that handles, callbacks and a lazy property sequence need, and the PJn extensions test an
 * object's container chain and type name.
 */
using System.Linq;

namespace YJv
{
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        /// <summary>
        /// True for a preview pass for the view this object is already updated for (null standing
        /// for the current adaptive view), so Update has nothing to do (twins: eI6b.FI6j.hIPZ,
        /// FRF.sR1.Yg7O).
        /// </summary>
        public bool IsUpdatedFor(Qwt.awv info)
        {
            // A pass that is not a preview never counts as done, so a normal pass always runs the
            // full Update.
            if (!info.IsPreview)
            {
                return false;
            }
            Jm8.Pma view = info.View ?? CurrentAdaptiveView;
            // The match is against N0sV, which Update sets only at its end, so a preview stays
            // "updated" until another view id is recorded.
            return N0sV == WwO.Gw0.BinId(view);
        }

        /// <summary>
        /// Re-applies the chain of the info's view (the current view for null). An overridden chain
        /// only takes the view's settings on its head. Otherwise a state other than Normal is reset
        /// to Normal and set again over the new chain. The view id is recorded, after the refresh,
        /// only when the info forces it (fsrS) or animates a change of view (twins:
        /// eI6b.FI6j.Update, FRF.sR1.Update).
        /// </summary>
        public virtual void Update(Qwt.awv info)
        {
            // The struct bundles the info, this object and the overridden flag so T0yv can read
            // them by reference.
            akj state = default(akj);
            state.info = info;
            state.ihu = this;
            if (IsUpdatedFor(state.info))
            {
                return;
            }
            Jm8.Pma view = state.info.View ?? CurrentAdaptiveView;
            System.Guid viewId = WwO.Gw0.BinId(view);
            // The overridden flag is read once here and kept in the struct, so T0yv sees the same
            // value that chose the branch.
            state.overridden = e00q().Overridden;
            if (state.overridden)
            {
                // The overridden branch returns without touching the style state or recording the
                // view id.
                r00O().Head.smWr(q0Ma(view).SelectProps(HxxX.lxxp.gm4Q), true, true);
                T0yv(ref state);
                return;
            }
            // The state is read before any reset because the else branch must set it back
            // afterwards.
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState current = n0se.Value;
            if (current == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal)
            {
                W00R(q0Ma(view));
            }
            else
            {
                // SetStateStyle skips a state equal to the current one unless forced, so going
                // through Normal makes both calls count: with current Hover, the Normal call
                // differs from Hover and runs, then Hover differs from Normal and runs again over
                // the new chain.
                SetStateStyle(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, true, false);
                SetStateStyle(current, true, false);
            }
            // Example: with fsrS false, Animates true and N0sV already equal to viewId, the method
            // returns here; with fsrS true it always goes on and records the id.
            if (!state.info.fsrS && (!state.info.Animates() || N0sV == viewId))
            {
                return;
            }
            // The style cache is reset before N0sV changes and before T0yv runs, so nothing after
            // this point sees styles cached for the old view.
            q0sS.ResetStyleCache(true);
            N0sV = viewId;
            T0yv(ref state);
        }

        /// <summary>
        /// Sets the style state; a contained object hands it to its container, and an unchanged
        /// state is left alone unless forced. The setting-state flag is raised only while the state
        /// is set and its IX_STYLES change raised (refresh goes with it). In build C that change
        /// resets InteractionStyles, which lays the state styles over the chain (the readable
        /// twin FRF.Element does this in AddOnStyleChain).
        /// </summary>
        public virtual void SetStateStyle(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, bool refresh = true, bool force = false)
        {
            // A contained object forwards the call unchanged, so the container's state is the one
            // that changes.
            if (IsContained)
            {
                JCa9().SetStateStyle(state, refresh, force);
                return;
            }
            // With force false an equal state raises no IX_STYLES change; Update's reset through
            // Normal and O0MG's force flag both rely on this.
            if (state == n0se.Value && !force)
            {
                return;
            }
            using (Disposables.DisposableAction.Guard(y0ys, SettingStateStyle))
            {
                n0se.Value = state;
                // The change is raised inside the guard, so any handler it triggers still sees the
                // setting-state flag raised.
                d0tL(new uv8.Tvu<Quaratia.Constants.PName>(Quaratia.Constants.PName.IX_STYLES), refresh);
            }
        }

        /// <summary>
        /// Draws the object for a while in the given state and view (a null view is the default
        /// view); the handle puts back view, state, forced visibility, image and the drawing-chain
        /// flag (akm.iif). Drawing stays blocked until then (twins: eI6b.FI6j.RIPP,
        /// FRF.Element.SuspendRendering).
        /// </summary>
        public System.IDisposable O0MG(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, Jm8.Pma view, bool doUpdate = true, bool updateText = false)
        {
            akm closure = new akm();
            closure.iie = this;
            closure.doUpdate = doUpdate;
            closure.updateText = updateText;
            // Every value the handle puts back is captured before the view or state changes below.
            closure.oldState = n0se.Value;
            closure.oldBlockDrawingChain = q0sS.IsResolvingStyle;
            // IsResolvingStyle stays true until iif puts the old value back, so drawing is held
            // off for the handle's whole life.
            q0sS.IsResolvingStyle = true;
            closure.oldView = C00P();
            // Example: asking for Normal while already Normal would be skipped by SetStateStyle;
            // in a view that is not the default, force makes the IX_STYLES change still go out for
            // that view.
            closure.force = state == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal && !WwO.Gw0.IsDefault(view);
            closure.oldVisible = j0yY();
            closure.hasOverridenImage = r00O()[Quaratia.Constants.PName.IMAGE].Overridden;
            closure.oldImage = r00O().Image;
            // The view is switched before Update so Update reads the new CurrentAdaptiveView.
            B00k(view ?? wxsG.ixs8.DmvG);
            if (doUpdate)
            {
                Update(Qwt.awv.Normal(CurrentAdaptiveView, false, false, updateText, true));
            }
            SetStateStyle(state, true, closure.force);
            // The handle runs iif once it is disposed; until then the object keeps the given view
            // and state.
            return new Disposables.DisposableAction(closure.iif, null);
        }

        /// <summary>
        /// Carries Update's values to T0yv by reference.
        /// </summary>
        private struct akj
        {
            public Qwt.awv info;
            public oJ2 ihu;
            public bool overridden;
        }

        /// <summary>
        /// Holds what O0MG captured so its handle can restore the object.
        /// </summary>
        private sealed class akm
        {
            public oJ2 iie;
            public Jm8.Pma oldView;
            public bool doUpdate;
            public bool updateText;
            public Quaratia.Platform.ObjectPersistanceContext.IxStyleState oldState;
            public bool force;
            public bool oldVisible;
            public bool hasOverridenImage;
            public BmV.ImageAsset oldImage;
            public bool oldBlockDrawingChain;
            internal void iif()
            {
                // Undoes O0MG in the same order: view first, so the following Update and state
                // call work against the restored view.
                iie.B00k(oldView);
                if (doUpdate)
                {
                    iie.Update(Qwt.awv.Normal(iie.CurrentAdaptiveView, false, false, updateText, true));
                }
                // The same force flag as in O0MG is used, so a Normal state is pushed out again
                // even if it already matches.
                iie.SetStateStyle(oldState, true, force);
                // Visibility is only put back when it was false before; a previously visible
                // object is left as the update made it.
                if (doUpdate && !oldVisible) iie.ForceVisible = false;
                if (doUpdate && hasOverridenImage) iie.r00O().Image = oldImage;
                // The resolving flag is restored last so drawing stays held off through all the
                // restore steps above.
                iie.q0sS.IsResolvingStyle = oldBlockDrawingChain;
            }
        }

        /// <summary>
        /// Lazily yields the owner's current values for the style's properties that differ from the
        /// style. State 0 is a fresh enumerator, -3 is inside the loop, 1 is paused after a yield,
        /// and -1 is finished.
        /// </summary>
        private sealed class akn : System.Collections.Generic.IEnumerable<dxd7.PropertyValue>,
            System.Collections.IEnumerable,
            System.Collections.Generic.IEnumerator<dxd7.PropertyValue>,
            System.Collections.IEnumerator,
            System.IDisposable
        {
            private int state;

            private dxd7.PropertyValue current;

            private int initialThreadId;

            public YJv.oJ2 iij;

            private HxxX.lxxp style;

            public HxxX.lxxp iik;

            private System.Collections.Generic.IEnumerator<dxd7.PropertyValue> propertyEnumerator;

            [System.Diagnostics.DebuggerHiddenAttribute]
            public akn(int initialState)
            {
                state = initialState;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.IDisposable.Dispose()
            {
                int currentState = state;
                // Only in the running or paused states does a property enumerator exist to
                // release.
                if (currentState == -3 || currentState == 1)
                {
                    DisposeEnumerator();
                }
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                bool finished = false;
                try
                {
                    YJv.oJ2 owner = iij;
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            // The property sequence is built on the first MoveNext, not when the
                            // enumerable is made, so it reflects the stylesheet at that moment.
                            propertyEnumerator = Xxsz.fxsm.kmWw(
                                owner.StyleSheet.dm1t(style).SelectProps(nxde.UxdK.Ym1E()),
                                owner.Capabilities).GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            state = -3;
                            break;
                        default:
                            finished = true;
                            return false;
                    }

                    while (((System.Collections.IEnumerator) propertyEnumerator).MoveNext())
                    {
                        dxd7.PropertyValue property = propertyEnumerator.Current;
                        // The owner's own value is looked up by name and yielded when it does not
                        // match the style's value.
                        dxd7.PropertyValue value = owner.r00O()[property.Name];
                        if (!value.Matches(property))
                        {
                            current = value;
                            // State 1 lets the next MoveNext resume the loop where it stopped.
                            state = 1;
                            finished = true;
                            return true;
                        }
                    }

                    DisposeEnumerator();
                    propertyEnumerator = null;
                    finished = true;
                    return false;
                }
                finally
                {
                    // If anything in the loop throws, finished is still false and Dispose releases
                    // the property enumerator.
                    if (!finished)
                    {
                        ((System.IDisposable) this).Dispose();
                    }
                }
            }

            private void DisposeEnumerator()
            {
                state = -1;
                if ((object) propertyEnumerator != null)
                {
                    propertyEnumerator.Dispose();
                }
            }

            dxd7.PropertyValue System.Collections.Generic.IEnumerator<dxd7.PropertyValue>.Current
            {
                [System.Diagnostics.DebuggerHiddenAttribute]
                get { return current; }
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            void System.Collections.IEnumerator.Reset()
            {
                throw new System.NotSupportedException();
            }

            object System.Collections.IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHiddenAttribute]
                get { return current; }
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.Generic.IEnumerator<dxd7.PropertyValue> System.Collections.Generic.IEnumerable<dxd7.PropertyValue>.GetEnumerator()
            {
                YJv.oJ2.akn enumerator;
                // An instance made with state -2 hands out itself on the first request from its
                // creating thread; any other request gets a fresh instance starting at 0 with the
                // same owner.
                if ((state == -2) && (initialThreadId == System.Environment.CurrentManagedThreadId))
                {
                    state = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = new YJv.oJ2.akn(0);
                    enumerator.iij = iij;
                }

                // The style is copied from iik to each enumerator, so each enumeration reads iik
                // as it was when GetEnumerator ran.
                enumerator.style = iik;
                return enumerator;
            }

            [System.Diagnostics.DebuggerHiddenAttribute]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((System.Collections.Generic.IEnumerable<dxd7.PropertyValue>) this).GetEnumerator();
            }
        }

        private sealed class ako
        {
            public int repeaterLimit;
            internal System.IDisposable iio(Quaratia.DocumentModel.Objects.Repeater repeater)
            {
                // The repeater's disposable is returned as it is, so disposing it undoes the
                // pushed limit.
                return repeater.PushRenderLimit(repeaterLimit);
            }
        }

        private sealed class akp
        {
            public YJv.oJ2 iiq;

            public int rootKey;

            internal void iir()
            {
                // rootKey is captured when the helper is built, so a later call targets that key.
                iiq.UpdateOverrides(
                    new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(Quaratia.Utils.OverridableAction.Disable, rootKey, true, true));
            }
        }

        private sealed class akq
        {
            public YJv.oJ2 iis;

            public int rootKey;

            internal void iit()
            {
                // Same key as the Disable request but with both flags false.
                iis.UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(Quaratia.Utils.OverridableAction.Enable, rootKey, false, false));
            }
        }

        private sealed class akr
        {
            /// <summary>
            /// Contains walks the list, so each check costs time in proportion to its length.
            /// </summary>
            public System.Collections.Generic.List<Quaratia.Constants.IxEventType> currentTypes;

            /// <summary>
            /// Whether the interaction's event type is on the map already; aTu2 leaves those out, so
            /// only interactions not on the map yet are offered.
            /// </summary>
            internal bool iiu((Quaratia.Constants.IxEventType type, string name) ix)
            {
                return (currentTypes.Contains(ix.type));
            }
        }
    }
}

namespace rJw
{
    using YJv;

    public static partial class PJn
    {
        public static bool R0sz(this object item, object ancestor)
        {
            // A null item ends the walk with false, which is also the result when the chain runs
            // out without meeting the ancestor.
            if ((((pxsC.gxsT) item) == null))
            {
                return (false);
            }

            // An item counts as its own ancestor.
            if ((((pxsC.gxsT) item) == ((pxsC.gxsT) ancestor)))
            {
                return (true);
            }

            // Example: item C in container B in container A with ancestor A goes C, B, A and
            // returns true; each step recurses once, so the depth equals the chain's length.
            return (R0sz(((YJv.oJ2) item).JCa9(), ancestor));
        }

        public static bool n0mw(this object item, object descendant)
        {
            // Swaps the arguments, so an object is also its own descendant.
            return (R0sz(descendant, item));
        }

        public static string Q0mt(this object item)
        {
            // Widgets report ActualTypeName; any other item is cast to MxdE and reports TypeName.
            YJv.oJ2 widget = item as YJv.oJ2;
            if ((((pxsC.gxsT) widget) != null))
            {
                return (widget.ActualTypeName);
            }

            return (((Gxd9.MxdE) item).TypeName);
        }

        public static bool I0mh(this object item, object typeName)
        {
            // String equality here is ordinal and case-sensitive.
            return ((string) Q0mt(item) == (string) typeName);
        }

        public static bool a0mM(this object item, object typeName)
        {
            return ((string) Q0mt(item) != (string) typeName);
        }

        public static bool x0my(this object item, params string[] typeNames)
        {
            // Uses the LINQ Contains, which compares with default string equality: ordinal and
            // case-sensitive.
            return typeNames.Contains(Q0mt(item));
        }
    }
}
