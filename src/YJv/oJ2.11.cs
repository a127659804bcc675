using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;

namespace YJv
{
    /// <summary>
    /// Per-view (adaptive) styles and the style values read from the chain. The shape of these
    /// members follows the twins FRF.sR1 (sR1.3.cs), eI6b.FI6j (eI6b.vL44.cs) and the readable
    /// layout half Quaratia.DiagramObject (SetOv/GetSR there are N0Mu/q0Ma here).
    /// </summary>
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        /// <summary>Id of the view the chain was last built for; set together with MyStyle.</summary>
        private Guid N0sV;

        /// <summary>The chain for the current adaptive view.</summary>
        internal Sxxh.ixxc M00E()
        {
            return q0Ma(CurrentAdaptiveView);
        }

        /// <summary>The chain of this object's styles for the given adaptive view.</summary>
        public Sxxh.ixxc q0Ma(Jm8.Pma view)
        {
            return new Sxxh.ixxc(InternalFullAxChain(view));
        }

        /// <summary>
        /// A contained object resolves through its container; otherwise its own chain for the view
        /// comes first and the default chain last.
        /// </summary>
        internal virtual IEnumerable<HxxX.lxxp> InternalFullAxChain(Jm8.Pma view)
        {
            if (!IsContained)
            {
                return OwnAxChain(view).Concat(InternalDefaultChain());
            }
            return JCa9().InternalFullAxChain(view);
        }

        /// <summary>
        /// The object's own style first, then the style of the given view, then the style of each
        /// view it is based on, nearest first; a null view yields only the object's own style.
        /// </summary>
        private IEnumerable<HxxX.lxxp> OwnAxChain(Jm8.Pma view)
        {
            yield return MyStyle;
            if (view != null)
            {
                yield return AdaptiveStyle(view);
                for (Jm8.Pma parent = view.GetParentView(); parent != null; parent = parent.GetParentView())
                {
                    yield return AdaptiveStyle(parent);
                }
            }
        }

        public HxxX.lxxp AdaptiveStyle(Jm8.Pma view)
        {
            // A null or default view maps to the object's own style, not to an entry in G0sF.
            if (view != null && !view.Default)
            {
                return AdaptiveStyle(view.Id);
            }
            return r0s9;
        }

        /// <summary>
        /// Creates and stores an empty style for an id on first access, so reading a view's style
        /// also adds an entry to G0sF.
        /// </summary>
        public HxxX.lxxp AdaptiveStyle(Guid id)
        {
            if (!G0sF.ContainsKey(id))
            {
                G0sF[id] = new HxxX.lxxp(Vmsi(), "", false) { Capabilities = Capabilities };
            }
            return G0sF[id];
        }

        /// <summary>
        /// Each adaptive view's id with this object's style for it; reading creates the missing
        /// ones (twins: eI6b.FI6j.GetAdaptiveStyles, readable WidgetInstanceController.AdaptiveStyles).
        /// </summary>
        public IEnumerable<KeyValuePair<Guid, HxxX.lxxp>> v00K()
        {
            return Wgh.zgc.Select<Jm8.Pma, KeyValuePair<Guid, HxxX.lxxp>>(RFO.SF0.AdaptiveViews(this), d0y0);
        }

        /// <summary>
        /// A view is affected from the parent when this object holds a non-empty style of its own
        /// for it; a null view or a missing entry never is.
        /// </summary>
        public virtual bool IsViewAffectedFromParent(Jm8.Pma view)
        {
            if (view == null)
            {
                return false;
            }
            HxxX.lxxp style;
            return Xxsz.fxsm.immU(G0sF.TryGetValue(view.Id, out style) ? style : null);
        }

        public virtual void MoveAdaptiveStyle(Guid fromId, Guid toId)
        {
            if (!G0sF.ContainsKey(fromId) || fromId == toId)
            {
                return;
            }
            // When the target view has no style or an empty one, the source style simply moves
            // over; otherwise the source replaces it but each setting the target already held is
            // written back on top, so the target's own values win.
            if (!G0sF.ContainsKey(toId) || G0sF[toId].IsEmpty())
            {
                G0sF[toId] = AdaptiveStyle(fromId);
            }
            else
            {
                List<dxd7.PropertyValue> settings = G0sF[toId].SmBq().ToList();
                G0sF[toId] = AdaptiveStyle(fromId);
                foreach (dxd7.PropertyValue setting in settings)
                {
                    G0sF[toId][setting.Name] = setting;
                }
            }
            // The source entry is always dropped, so after a move only the target id holds it.
            G0sF.Remove(fromId);
        }

        /// <summary>
        /// Makes the view's settings common to all views (twins: FRF.sR1.CopyViewToAll, readable
        /// WidgetInstanceController.CopyViewToAll).
        /// </summary>
        public virtual void CopyViewToAll(Jm8.Pma view, bool markPlaced = true)
        {
            // The view's own chain is flattened into the editable chain before the per-view
            // overrides are cleared, so its values survive the clear.
            i00W().ApplyProps(FlattenChain(OwnAxChain(view)), null, null);
            ClearAdaptiveOverrides();
            u0hF(true, true);
            // With markPlaced, the per-view PLACED values go back to ignore while the object itself
            // is marked as placed.
            if (markPlaced)
            {
                I0MJ(PName.PLACED, BoolOverride.IGNORE, false, true);
                r00O().Placed = BoolOverride.TRUE;
            }
            else
            {
                d0tL(new uv8.Tvu<PName>(), true);
            }
        }

        /// <summary>
        /// The value each setting has in the first of the styles that overrides it (the styles'
        /// own settings only, not their base styles' values, as build A's VOPp.oOP2.FO5D);
        /// settings no style overrides are left out.
        /// </summary>
        private static IEnumerable<dxd7.PropertyValue> FlattenChain(IEnumerable<HxxX.lxxp> styles)
        {
            Dictionary<PName, dxd7.PropertyValue> flat = new Dictionary<PName, dxd7.PropertyValue>();
            foreach (HxxX.lxxp style in styles)
            {
                foreach (dxd7.PropertyValue prop in style.Props)
                {
                    if (prop.Overridden && !flat.ContainsKey(prop.Name))
                    {
                        flat[prop.Name] = prop;
                    }
                }
            }
            return flat.Values;
        }

        /// <summary>Drops the overrides of every per-view style, unless the object is overridden.</summary>
        private void ClearAdaptiveOverrides()
        {
            if (IsContained)
            {
                JCa9().ClearAdaptiveOverrides();
                return;
            }
            if (Overridden)
            {
                return;
            }
            foreach (HxxX.lxxp style in G0sF.Values)
            {
                style.Overrides = false;
            }
        }

        /// <summary>Clears the named settings from every per-view style, unless the object is overridden.</summary>
        public void ClearOverriddenProperty(IEnumerable<PName> names)
        {
            if (IsContained)
            {
                JCa9().ClearOverriddenProperty(names);
                return;
            }
            if (Overridden)
            {
                return;
            }
            List<PName> list = names.ToList();
            foreach (HxxX.lxxp style in G0sF.Values)
            {
                new Sxxh.ixxc(style).ClearProps(list);
            }
        }

        /// <summary>
        /// The settings that would make the object's chain take the style's values (readable twin:
        /// eI6b.ObjectStyleManager.GetEdit). Its base-style branch (a single BASE_STYLE setting
        /// unless the style is the default one) needs a hidden string with no build C id, so it is
        /// left out: a base-style request gives null, no edit.
        /// </summary>
        public virtual List<dxd7.PropertyValue> GetEdit(HxxX.lxxp style, bool baseStyle)
        {
            if (!baseStyle)
                return style.GetEdit(r00O());
            return null;
        }

        /// <summary>
        /// Applies the settings to the object's style (twins: FRF.Element.SetStyle, readable
        /// widget.SetStyle, eI6b.ObjectStyleManager).
        /// </summary>
        public virtual void SetStyle(IEnumerable<dxd7.PropertyValue> edits, bool applyBaseStyle = false)
        {
            SetStyleEdits(edits?.ToList(), applyBaseStyle);
        }

        /// <summary>
        /// A base style setting goes first; with applyBaseStyle it also clears what the new base
        /// style sets (every name when the sheet lacks it). In edit-all mode, or for an object that
        /// is not adaptive when the settings carry no PLACED of their own, the overridden names are
        /// cleared from every view style and the settings go to the default chain; else to the
        /// chain in force in the current view.
        /// </summary>
        internal void SetStyleEdits(List<dxd7.PropertyValue> edits, bool applyBaseStyle)
        {
            if (edits == null || edits.Count == 0)
            {
                return;
            }
            if (IsContained)
            {
                JCa9().SetStyleEdits(edits, applyBaseStyle);
                return;
            }
            yxda.Cxdq<Guid> baseStyle = Xxsz.fxsm.omWs(edits);
            IEnumerable<PName> clearNames = null;
            if (Jxxn.nxxf.Overridden(baseStyle))
            {
                if (applyBaseStyle)
                {
                    HxxX.lxxp style = StyleSheet.GetStyle(baseStyle.Value, true);
                    clearNames = style != null ? style.QmBB() : HxxX.lxxp.gm4Q;
                }
                edits.Remove(baseStyle);
                edits.Insert(0, baseStyle);
            }
            // Guess: the twins test an "adaptive" setting none of them declares; PLACED is the
            // setting kept per view.
            if (EditAllAdaptive || !AllowAdaptive && !Jxxn.nxxf.Overridden(edits.FirstOrDefault(p => p.Name == PName.PLACED)))
            {
                ClearOverriddenProperty(Xxsz.fxsm.hmmp(Xxsz.fxsm.Pmmz(edits)));
                IEnumerable<PName> changed = i00W().ApplyProps(edits, clearNames, Vmsi());
                u0hF(true, true);
                d0tL(new uv8.Tvu<PName>(changed), true);
                return;
            }
            r00O().ApplyProps(edits, clearNames, Vmsi());
        }

        /// <summary>Sets the placed value stored for the given view.</summary>
        public void C0ha(BoolOverride value, Jm8.Pma view)
        {
            N0Mu(PName.PLACED, value, view);
        }

        /// <summary>The placed value resolved for the given view.</summary>
        public BoolOverride Y0hi(Jm8.Pma view)
        {
            return q0Ma(view).Placed;
        }

        /// <summary>
        /// Sets the placed value for the view from the given styles: ignored when all of them are
        /// placed, false when none of them are, true otherwise (an empty set gives ignored).
        /// </summary>
        public void z0hx(IEnumerable<HxxX.lxxp> styles, Jm8.Pma view)
        {
            BoolOverride value = BoolOverride.TRUE;
            if (styles.All(s => s.Placed.True()))
            {
                value = BoolOverride.IGNORE;
            }
            else if (styles.All(s => !s.Placed.True()))
            {
                value = BoolOverride.FALSE;
            }
            C0ha(value, view);
        }

        /// <summary>Sets the location stored for the given view.</summary>
        public void F0hK(global::Geometry.Vector2D location, Jm8.Pma view)
        {
            N0Mu(PName.LOCATION, location, view);
        }

        /// <summary>The location resolved for the given view.</summary>
        public global::Geometry.Vector2D L0hQ(Jm8.Pma view)
        {
            return q0Ma(view).Location;
        }

        /// <summary>Sets the size stored for the given view.</summary>
        public void t0hI(global::Quaratia.SizeD size, Jm8.Pma view)
        {
            N0Mu(PName.SIZE, size, view);
        }

        /// <summary>The size resolved for the given view.</summary>
        public global::Quaratia.SizeD y0hl(Jm8.Pma view)
        {
            return ((yxda.Cxdq<global::Quaratia.SizeD>)q0Ma(view)[PName.SIZE]).Value;
        }

        /// <summary>Whether the object can have per-view sizes and other per-view values.</summary>
        protected virtual bool AllowAdaptive => true;

        protected virtual bool AllowAdaptiveLocation => true;

        public event EventHandler LocationChanged
        {
            add
            {
                // The handler list is created on the first subscription; OnLocationChanged does
                // nothing while it is null.
                if (locationChangedHandlers == null)
                {
                    locationChangedHandlers = new rVz.qVm();
                }
                locationChangedHandlers.Add(value, true);
            }
            remove
            {
                rVz.qVm handlers = locationChangedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        private rVz.qVm locationChangedHandlers;

        protected virtual void OnLocationChanged(EventArgs e)
        {
            rVz.qVm handlers = locationChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        /// <summary>
        /// Sets the location. All views are written only outside an override and when
        /// editAllAdaptive is set or adaptive locations are not allowed; otherwise only the
        /// current view changes. The old area is invalidated first when updateInvalidate is set.
        /// </summary>
        public void q0h3(global::Geometry.Vector2D location, bool editAllAdaptive = false, bool updateInvalidate = true)
        {
            // The unrounded location is compared, so a value that rounds to the same Location
            // still counts as a change.
            if (LocalLocation == location)
            {
                return;
            }
            if (updateInvalidate)
            {
                InvalidateArea();
            }
            if (IsContained)
            {
                cachedPoint.Value = location;
            }
            else if (!Overridden && (editAllAdaptive || !AllowAdaptiveLocation))
            {
                I0MJ(PName.LOCATION, location, true, true);
            }
            else
            {
                r00O().SetProp(PName.LOCATION, location);
            }
            u0hF(false, true);
            // LocationChanged is not raised while the current value is overridden.
            if (!Overridden)
            {
                OnLocationChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the size, raised to at least the minimum size; the same rule as q0h3 decides
        /// between all views and the current one. A size equal to the current one changes nothing.
        /// </summary>
        public void G0hG(global::Quaratia.SizeD size, bool editAllAdaptive = false, bool updateInvalidate = true)
        {
            size = size.Max(c0Tl());
            if (LocalSize == size)
            {
                return;
            }
            if (updateInvalidate)
            {
                InvalidateArea();
            }
            if (IsContained)
            {
                cachedGeometry.Value = size;
            }
            else if (!Overridden && (editAllAdaptive || !AllowAdaptive))
            {
                I0MJ(PName.SIZE, size, true, true);
            }
            else
            {
                r00O().SetProp(PName.SIZE, size);
            }
            u0hF(false, true);
            // An overridden change raises no Resized, so Resized listeners see only changes to the
            // base value.
            if (!Overridden)
            {
                OnResized(EventArgs.Empty);
            }
        }

        private global::Quaratia.SizeD LocalSize
        {
            get { return !IsContained ? StyleValue<global::Quaratia.SizeD>(PName.SIZE) : cachedGeometry.Value; }
        }

        /// <summary>Size is set before location, so the size is settled before the move.</summary>
        public void j0hZ(gxqi.Qxqy rect, bool editAllAdaptive = false)
        {
            G0hG(rect.Size, editAllAdaptive, true);
            q0h3(rect.Location, editAllAdaptive, true);
        }

        /// <summary>The base version ignores the list and the reflow flag and only shifts this object.</summary>
        public virtual void Move(global::Geometry.Vector2D offset, IEnumerable<oJ2> coll, bool editAllAdaptive = false, bool blockReflow = false, bool updateInvalidate = true)
        {
            q0h3(Location + offset, editAllAdaptive, updateInvalidate);
        }

        /// <summary>
        /// Index of this object in its diagram's object tree, layers walked in place; -1 when the
        /// object is not in it.
        /// </summary>
        public int U0TJ()
        {
            return LJz.DiagramObjectExtensions.FlattenLayers(M0TD().DiagramObjects, true).ToList().IndexOf(this);
        }

        public Quaratia.Platform.Position BorderVisibility
        {
            get { return r00O().BorderVisibility; }
        }

        public Quaratia.Platform.Position CornerVisibility
        {
            get { return r00O().CornerVisibility; }
        }

        public double CornerRadius
        {
            get { return r00O().CornerRadius; }
            set { r00O().SetProp(PName.CORNER_RADIUS, value); }
        }

        public Quaratia.Platform.AxStringAlignment VerticalAlignment
        {
            get { return r00O().VerticalAlignment; }
        }

        public Uxqk.uxqN TextShadow
        {
            get { return StyleValue<Uxqk.uxqN>(PName.TEXT_SHADOW); }
        }

        /// <summary>
        /// Opacity within 1E-05 of zero is transparent whatever the fill or outline; otherwise both
        /// the fill and the outline must be transparent.
        /// </summary>
        public virtual bool IsTransparent
        {
            get
            {
                if (Math.Abs(Opacity) < 1E-05)
                {
                    return true;
                }
                if (!Fill.IsTransparent)
                {
                    return false;
                }
                return r00O().gmx7(false);
            }
        }

        public virtual bool AllowCornerRadius
        {
            get { return Quaratia.Platform.Controls.CapabilitiesHelper.CornerRadius(Capabilities) && !IsTransparent; }
        }

        /// <summary>
        /// Whether the chain of the view (the object's chain for null) holds a non-empty style for
        /// the state (A's VIP8, B's Pg73, only called).
        /// </summary>
        public bool V0Ml(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, Jm8.Pma view)
        {
            return Xxsz.fxsm.immU((view == null ? r00O() : q0Ma(view)).GetStyleData().Value[state]);
        }

        /// <summary>The single states, strongest first, that a combined state is made of.</summary>
        private static readonly Quaratia.Platform.ObjectPersistanceContext.IxStyleState[] StateOrder =
        {
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled,
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Hint,
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Error,
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected,
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Focused,
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown,
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver
        };

        /// <summary>
        /// The styles laid over the chain for a state, strongest first: the preview styles of
        /// SetState, then the object's style of each single state the state is made of (readable
        /// twins: widget.GetStateStyleChain, FRF.Element.AdaptiveStates; A's lIPp; no build holds
        /// the body). Guess: the single states rank by flag value, Disabled first.
        /// </summary>
        public nxxY.StyleStack<HxxX.lxxp> h0Mb(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
        {
            nxxY.StyleStack<HxxX.lxxp> styles = new nxxY.StyleStack<HxxX.lxxp>();
            if (renderingB != null)
                styles.Add(renderingB);
            if (renderingC != null)
                styles.Add(renderingC);
            wmY.fmF stateStyles = W00C();
            foreach (Quaratia.Platform.ObjectPersistanceContext.IxStyleState single in StateOrder)
            {
                HxxX.lxxp style = (state & single) == single ? stateStyles[single] : null;
                if (style != null)
                    styles.Add(style);
            }
            return styles;
        }

        /// <summary>
        /// True while a style state is set on the object itself (SetStateStyle, O0MG); that state
        /// then stands instead of the selected/disabled/error/hint look InteractionStyles works
        /// out (A's yIJA, only called). Guess: no build holds the body.
        /// </summary>
        public bool y00d()
        {
            return n0se.Value != Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal;
        }

        /// <summary>
        /// Whether the object has a style for the focused state, so the output must make it
        /// focusable even without input interactions. Guess: no build holds the body.
        /// </summary>
        public bool w0yM()
        {
            return V0Ml(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Focused, null);
        }

        /// <summary>
        /// Shows the object in the state with the preview style (and the one behind it) laid over
        /// its state styles; nulls drop the preview (readable twins: ObjectStyleManager.SetState,
        /// widget.SetOverrideStateStyle, FRF.Element.SetAdaptiveStyle; A's hIP2, B's dg7S).
        /// </summary>
        public void SetState(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, HxxX.lxxp style, HxxX.lxxp fallbackStyle = null)
        {
            renderingB = style;
            renderingC = fallbackStyle;
            SetStateStyle(state, true, false);
        }

        /// <summary>
        /// True when the object's page has adaptive views, so deleting it must also drop its
        /// per-view styles (A's twin tests item.Diagram.IsAdaptive).
        /// </summary>
        public bool Adaptive => Wgh.zgc.PTqx<Jm8.Pma>(RFO.SF0.AdaptiveViews(this));
    }
}
