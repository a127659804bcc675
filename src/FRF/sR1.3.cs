/*
 * Keeps an object's style chain in step with adaptive views: a base style, plus one style per
 * adaptive view id held in the vgqs dictionary, combined with a default chain into an ObjectStyle.
 * Contained objects pass style reads and per-view edits to their parent object, so the per-view
 * styles live on the top-level object. Update checks the view id stored in Qgqx to skip repeated
 * work, rebuilds the chain or reapplies state styles, and then records the new id. Other members
 * move, copy or clear per-view properties such as PLACED, and shift bounds when a size changes.
 */
namespace FRF
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.ObjectPersistanceContext;
    using DrxM;
    using Err8;
    using FHt;
    using FjO;
    using frrG;
    using gR7;
    using Gryj;
    using kHp;
    using l50;
    using lj5;
    using Quaratia.Model.Style;
    using MryA;
    using Nrec;
    using qreK;
    using u7n;
    using uRC;
    using Vrr4;
    using xrnm;
    using dln;

    public abstract partial class sR1 : pryg, TR5, iRO, ereL
    {
        #region style

        /// <summary>
        /// Reading returns the parent's style for contained objects. Setting always stores into
        /// hgqA, rebuilds the chain for the current view and records that view's id, so a later
        /// Update for the same view returns early.
        /// </summary>
        public rrra MyStyle
        {
            get
            {
                if (!IsContained)
                    return hgqA;
                else
                    return GetParentObject().MyStyle;
            }
            set
            {
                hgqA = value;
                SetStyleChain(gg2R());
                Qgqx = fj7.dYBF(CurrentAdaptiveView);
            }
        }

        public virtual string StyleTypeName
        {
            get
            {
                return TypeName;
            }
        }

        /// <summary>
        /// Only uncontained objects get a new empty style, with Capabilities copied onto it. A base
        /// style is looked up by name only when the name passes the check, and one particular name
        /// also hands the new style to StyleSheet.Hny4. The MyStyle setter then rebuilds the chain.
        /// </summary>
        protected void bg7G(string baseStyleName = null)
        {
            if (!IsContained)
            {
                rrra style = new rrra(TngZ(), "", false);
                style.Capabilities = Capabilities;
                if (hUM.aUs.Y2qf(baseStyleName))
                {
                    style.BaseStyle = StyleSheet.enyT(baseStyleName, true);
                    if (baseStyleName == fraD.xraI.qESJ(17900))
                    {
                        StyleSheet.Hny4(style);
                    }
                }
                MyStyle = style;
            }
        }
        #endregion

        private bool EditAllAdaptive
        {
            get
            {
                return pFVH().EditAllAdaptive;
            }
        }

        protected ulx ig2c()
        {
            return ugq6;
        }

        protected void Cg2I(ulx view)
        {
            ugq6 = view;
        }

        /// <summary>
        /// A view set through Cg2I takes priority, but a Default view is reported as null, meaning
        /// no adaptive view. Without one, the view comes from pFVH() when there is no containing
        /// design, and otherwise from the design's page fragment.
        /// </summary>
        public ulx CurrentAdaptiveView
        {
            get
            {
                if (ig2c() != null)
                {
                    if (ig2c().Default)
                        return null;
                    else
                        return ig2c();
                }
                else if (GetContainingDesign() == null)
                {
                    return pFVH().CurrentAdaptiveView;
                }
                else
                {
                    return GetContainingDesign().PageFragment.CurrentAdaptiveView;
                }
            }
        }

        public IEnumerable<KeyValuePair<Guid, rrra>> kg21()
        {
            return jHD.Select(N9O.N97.AdaptiveViews(this), new VHP<ulx, KeyValuePair<Guid, rrra>>(Ag7N));
        }

        /// <summary>
        /// Returns true only when info.kYBR is set and the requested view, or the current view when
        /// info gives none, has the id last stored in Qgqx.
        /// </summary>
        public bool Yg7O(pjF info)
        {
            if (!info.kYBR)
                return false;

            ulx view = info.YYBY;
            if ((object)view == null) view = CurrentAdaptiveView;

            return Qgqx == fj7.dYBF(view);
        }

        public virtual void Update(pjF info)
        {
            akm scope = default;
            scope.info = info;
            scope.igw = this;

            // Returns early when this view was already applied.
            if (Yg7O(scope.info))
                return;

            ulx view = scope.info.YYBY;
            if ((object)view == null) view = CurrentAdaptiveView;

            Guid viewId = fj7.dYBF(view);
            scope.overridden = wg2r().Overridden;

            if (scope.overridden)
            {
                // An overridden style skips the chain rebuild: the chain head receives the view
                // chain's Inl6 result and ng70 runs.
                GetStyleChain().Head.Onnu(ag7q(view).Inl6(rrra.VneV), true, true);
                ng70(ref scope);
                return;
            }

            IxStyleState state = rg2J();
            if (state == IxStyleState.Normal)
            {
                SetStyleChain(ag7q(view));
            }
            else
            {
                // Applying Normal before the saved state puts the state style on top of the new
                // view's chain instead of the old one.
                SetStateStyle(IxStyleState.Normal, true, false);
                SetStateStyle(state, true, false);
            }

            // The id is recorded and ng70 runs only when HYBi forces it, or when PYBG holds and
            // the view really changed.
            if (scope.info.HYBi || (scope.info.PYBG() && Qgqx != viewId))
            {
                ggqo.bgc1(true);
                Qgqx = viewId;
                ng70(ref scope);
            }
        }

        /// <summary>
        /// Shifts or resizes bounds by the size change, using the chain's horizontal and then
        /// vertical position. For example, width 100 growing to 140 gives a delta of 40: the first
        /// matching test widens by 40, the second moves X by 20, the third moves X by 40, and any
        /// other position leaves X unchanged.
        /// </summary>
        public void Ng72(wrnp oldSize, wrnp newSize)
        {
            var bounds = new prxs(wg2r().C2nS().Location, wg2r().C2nS().Size);

            Position position = GetStyleChain().YniW();

            if (i5Q.hqRf(position))
            {
                bounds.Width = bounds.Width + (newSize.Width - oldSize.Width);
            }
            else if (i5Q.tqRP(position))
            {
                bounds.X = bounds.X + (newSize.Width - oldSize.Width) / 2d;
            }
            else if (i5Q.YqRL(position))
            {
                bounds.X = bounds.X + (newSize.Width - oldSize.Width);
            }

            position = GetStyleChain().Ania();

            if (i5Q.fqRT(position))
            {
                bounds.Height = bounds.Height + (newSize.Height - oldSize.Height);
            }
            else if (i5Q.pqRW(position))
            {
                bounds.Y = bounds.Y + (newSize.Height - oldSize.Height) / 2d;
            }
            else if (i5Q.JqRo(position))
            {
                bounds.Y = bounds.Y + (newSize.Height - oldSize.Height);
            }

            Bgj3(bounds, false);
        }

        /// <summary>
        /// Refreshes only when Xgj8(null) is true or the cache matches the current chain, then runs
        /// a full Update for the current view. The return value says whether a refresh happened.
        /// </summary>
        public virtual bool UpdateForCache(frrG.Grrq cache)
        {
            if (Xgj8(null) || cache.aF5O(GetStyleChain()))
            {
                RgjJ();
                Update(pjF.pYXz(CurrentAdaptiveView));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns at once unless Capabilities permit a style name. A non-null baseStyle is wrapped
        /// in a new named style and combined with the current view's chain. A null baseStyle keeps
        /// the current chain as it is.
        /// </summary>
        public void eg7g(GroupElement baseStyle)
        {
            if (!Jrkg.lrkS.StyleName(Capabilities))
                return;

            ObjectStyle chain;
            if (baseStyle != null)
            {
                var style = new rrra(TngZ(), fraD.xraI.qESJ(293456), false) { BaseStyle = baseStyle };
                chain = sryw.cnYY<ObjectStyle, rrra>(gg2R(), style, false);
            }
            else
            {
                chain = gg2R();
            }

            SetStyleChain(chain);
            vgra(new R7b<PName>(), true);
            OnResized(EventArgs.Empty);
        }

        /// <summary>
        /// A null view counts as unaffected. Otherwise the view's id is looked up in vgqs, with
        /// null as the default when missing, and the result of sryw.anYc is negated.
        /// </summary>
        public virtual bool IsViewAffectedFromParent(ulx view)
        {
            if (view == null)
                return false;

            return !sryw.anYc(jHD.G21f<Guid, rrra>(vgqs, view.Id, null));
        }

        /// <summary>
        /// Returns null when adaptive editing is off, or when the view's own placed entry is not
        /// ignored. Otherwise parent views are walked in uYNe order, and the first one whose placed
        /// entry is overridden and placed supplies the inherited style. Layers also get Hnnj
        /// applied to that style.
        /// </summary>
        public rrra PlacedStyleToInherit
        {
            get
            {
                if (AllowAdaptive == false)
                    return null;

                ulx view = CurrentAdaptiveView;
                view = ((object)view == null) ? pFVH().DefaultAdaptiveView : view;

                ObjectStyle chain = ag7q(view);
                if (!vrr2.wrrC.Ignore(chain.PlacedEntry()))
                    return null;

                foreach (ulx parent in view.uYNe())
                {
                    chain = ag7q(parent);
                    if (vrr2.wrrC.Overridden(chain.PlacedEntry()) && chain.PlacedEntry().Placed)
                    {
                        rrra ret = ag7q(parent).KnlA(fraD.xraI.qESJ(293486));
                        ret.Yngy(TngZ());
                        Quaratia.DocumentModel.Objects.Layer layer = this as Quaratia.DocumentModel.Objects.Layer;
                        if (layer != null)
                        {
                            ret.Hnnj(sryw.FnYD);
                        }
                        return ret;
                    }
                }
                return null;
            }
        }

        internal ObjectStyle gg2R()
        {
            return ag7q(CurrentAdaptiveView);
        }

        public ObjectStyle ag7q(ulx view)
        {
            return new ObjectStyle(InternalFullAxChain(view));
        }

        /// <summary>
        /// Contained objects use their parent's chain. Otherwise the object's styles come first,
        /// followed by the default chain.
        /// </summary>
        internal virtual IEnumerable<rrra> InternalFullAxChain(ulx view)
        {
            if (IsContained == false)
                return jHD.b2e3<rrra>(Gg7Y(view), InternalDefaultChain());
            else
                return GetParentObject().InternalFullAxChain(view);
        }

        /// <summary>
        /// Yields lazily: MyStyle first, then the view's style and each parent view's style. A null
        /// view yields only MyStyle. Enumerating can add entries to vgqs through AdaptiveStyle.
        /// </summary>
        internal IEnumerable<rrra> Gg7Y(ulx view)
        {
            yield return MyStyle;

            if (view != null)
            {
                yield return AdaptiveStyle(view);

                var parents = view.uYNe();

                foreach (ulx parent in parents)
                {
                    yield return AdaptiveStyle(parent);
                }
            }
        }

        /// <summary>
        /// A null or Default view gets hgqA directly, not the parent-resolved MyStyle.
        /// </summary>
        public rrra AdaptiveStyle(ulx view)
        {
            if (view != null && !view.Default)
                return AdaptiveStyle(view.Id);

            return hgqA;
        }

        /// <summary>
        /// The first read for an id creates and stores an empty style, so lookups add entries to
        /// vgqs.
        /// </summary>
        public rrra AdaptiveStyle(Guid id)
        {
            if (!vgqs.ContainsKey(id))
                vgqs[id] = new rrra(TngZ(), "", false) { Capabilities = Capabilities };
            return vgqs[id];
        }

        /// <summary>
        /// Moves the source style to toId. If the target already holds values, they are copied back
        /// onto the moved style by name, so the target wins where both set the same property. The
        /// source key is then removed. Nothing happens when the source is missing or both ids
        /// match.
        /// </summary>
        public virtual void MoveAdaptiveStyle(Guid fromId, Guid toId)
        {
            if (!vgqs.ContainsKey(fromId))
                return;

            if (fromId == toId)
                return;

            if (!vgqs.ContainsKey(toId) || vgqs[toId].IsEmpty())
            {
                vgqs[toId] = AdaptiveStyle(fromId);
            }
            else
            {
                // The values are captured here because the next line replaces the target entry.
                var list = jHD.c2ed<PropertyValue>(vgqs[toId].YnnL());
                vgqs[toId] = AdaptiveStyle(fromId);
                foreach (PropertyValue item in list)
                {
                    vgqs[toId][item.Name] = item;
                }
            }

            vgqs.Remove(fromId);
        }

        /// <summary>
        /// Passes the flattened view styles to WnlS and clears Overrides on every per-view style.
        /// With markPlaced, PLACED is reset to IGNORE and the chain is then marked placed.
        /// Otherwise vgra runs with an empty property set.
        /// </summary>
        public virtual void CopyViewToAll(ulx view, bool markPlaced = true)
        {
            VgOt().WnlS(sryw.wnYo(Gg7Y(view)), null, null);

            kg7c();
            Pgjs(true, true);

            if (markPlaced)
            {
                eg7r(PName.PLACED, BoolOverride.IGNORE, false, true);
                GetStyleChain().Placed = BoolOverride.TRUE;
            }
            else vgra(new R7b<PName>(), true);
        }

        /// <summary>
        /// Only an uncontained, non-overridden owner changes anything. Views whose id is in viewIds
        /// and for which YYbh(id) is false get PLACED set to FALSE. Every other selected key has
        /// PLACED passed to KnnG.
        /// </summary>
        private void Og7n(Guid id, IEnumerable<Guid> viewIds)
        {
            if (IsContained)
            {
                GetParentObject().Og7n(id, viewIds);
                return;
            }
            else if (wg2r().Overridden == false)
            {
                System.Collections.Generic.List<PName> names = new System.Collections.Generic.List<PName>();
                names.Add(PName.PLACED);

                foreach (Guid key in jHD.n2EQ(vgqs.Keys, delegate (Guid v) { return v == id; }))
                {
                    rrra style = vgqs[key];

                    var viewSet = N9O.N97.hgRl(this).AdaptiveViewSet;
                    ulx keyView = viewSet == null ? null : viewSet.YYbc(key, null);

                    if (keyView != null && !keyView.YYbh(id) && jHD.D21i<Guid>(viewIds, keyView.Id))
                    {
                        style.rnn2(PName.PLACED, BoolOverride.FALSE, false);
                    }
                    else
                    {
                        style.KnnG(names);
                    }
                }

                var current = CurrentAdaptiveView;
                var parentPlacesIt = false;
                // Walks from the current view through gYNn until fj7.iYB3 holds. PLACED becomes
                // TRUE only when a view listed in viewIds has a style holding values.
                while (fj7.iYB3(current) == false)
                {
                    if (viewIds != null && jHD.D21i<Guid>(viewIds, current.Id) && jHD.F2en<PropertyValue>(vgqs[current.Id].YnnL()))
                    {
                        parentPlacesIt = true;
                        break;
                    }
                    current = current.gYNn();
                }

                eg7r(PName.PLACED, parentPlacesIt ? BoolOverride.TRUE : BoolOverride.IGNORE, false, true);
            }
        }

        /// <summary>
        /// Clears Overrides on all per-view styles, and only on an uncontained owner that is not
        /// overridden.
        /// </summary>
        private void kg7c()
        {
            if (IsContained)
            {
                GetParentObject().kg7c();
            }
            else if (wg2r().Overridden == false)
            {
                foreach (rrra style in vgqs.Values)
                {
                    style.Overrides = false;
                }
            }
        }

        public void ng7I(params PName[] props)
        {
            vg7E(props);
        }

        public void vg7E(IEnumerable<PName> properties)
        {
            if (IsContained)
            {
                GetParentObject().vg7E(properties);
            }
            else if (wg2r().Overridden == false)
            {
                // The properties are materialised once so each style receives the same list
                // without enumerating the input again.
                var lst = jHD.c2ed<PName>(properties);
                foreach (rrra style in vgqs.Values)
                {
                    style.KnnG(lst);
                }
            }
        }
    }
}
