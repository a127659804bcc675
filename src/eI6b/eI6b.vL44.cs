namespace eI6b {
    public abstract partial class FI6j : wORE.RORG, BIpd.yIpt, VIph.eIpm, YAA2.NAAJ {
        /// <summary>
        /// Gets if the given filter matches the adaptive view this component is currently updated for.
        /// </summary>
        /// <param name="info">A filter of adaptive views to match against.</param>
        /// <returns>
        /// <c>true</c> if the provided filter would match the current adaptive view; <c>false</c> otherwise.
        /// </returns>
        public bool hIPZ(cOf5.oOfP info) {
            if (!info.ROvF) {
                return false;
            }
            // Only the stored view id is compared, so a match means Update would skip all work for
            // this filter.
            System.Guid currentViewId = QIpM;
            COnD.eOn7 view = info.xOvI;
            // A filter without a view stands for the current adaptive view.
            if ((object)view == null) {
                view = CurrentAdaptiveView;
            }
            return currentViewId == cOvH.nOv9.jOvj(view);
        }

        /// <inheritdoc />
        public virtual void Update(cOf5.oOfP info) {
            FI6j.ajz state = default;
            state.info = info;
            state.iac = this;
            if (hIPZ(state.info)) {
                return;
            }
            COnD.eOn7 view = state.info.xOvI;
            if ((object)view == null) {
                view = CurrentAdaptiveView;
            }
            System.Guid viewId = cOvH.nOv9.jOvj(view);
            state.overridden = PI8l().Overridden;
            if (state.overridden) {
                wI8D().Head.hO4m(aIPK(view).GetProps(UO8i.zO8b.AOzM), true, true);
                XI5o(ref state);
                return;
            }
            Quaratia.Platform.ObjectPersistanceContext.IxStyleState styleState = VIJ1();
            if (styleState == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal) {
                uI8C(aIPK(view));
            } else {
                // A non-normal style state is first reset to Normal and then reapplied, so the
                // state is rebuilt on top of the freshly refreshed normal styles.
                jLR8(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, true, false);
                jLR8(styleState, true, false);
            }
            // Unless the filter forces an update, the refresh stops early when the filter declines
            // it or the component is already marked as updated for this view.
            if (!state.info.LOvs) {
                if (!state.info.YOvr()) {
                    return;
                }
                if (QIpM == viewId) {
                    return;
                }
            }
            // The stored view id is written only after the refresh has run, so an early return
            // leaves the component still marked for its previous view.
            iIpT.nyrQ(true);
            // Update adaptive view id
            QIpM = viewId;
            XI5o(ref state);
        }

        // Size...
        // We need to adjust the stored sizes so that properties placed in these sizes,
        // ie in this component's Size or ImageSize style, stay where they appear on
        // the design canvas.
        public void eIPS(global::Geometry.Size2D oldSize, global::Geometry.Size2D newSize) {
            global::Geometry.Rect bounds = new global::Geometry.Rect(PI8l().LVSf().Location, PI8l().LVSf().Size);
            Quaratia.Platform.Position horizontal = wI8D().FAcm();
            // Each axis is handled by exactly one branch. A stretched edge grows the size by the
            // delta; a centred one moves by half the delta; a far-anchored one moves by the full
            // delta. For example, a width change from 100 to 140 moves a centred item by 20 and a
            // right-anchored item by 40.
            if (global::Quaratia.Platform.PlatformEnumExtensions.c16o(horizontal)) {
                bounds.Width = bounds.Width + (newSize.Width - oldSize.Width);
            } else if (global::Quaratia.Platform.PlatformEnumExtensions.k16v(horizontal)) {
                bounds.X = bounds.X + (newSize.Width - oldSize.Width) / 2d;
            } else if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(horizontal)) {
                bounds.X = bounds.X + (newSize.Width - oldSize.Width);
            }
            Quaratia.Platform.Position vertical = wI8D().VAcQ();
            if (global::Quaratia.Platform.PlatformEnumExtensions.i16Q(vertical)) {
                bounds.Height = bounds.Height + (newSize.Height - oldSize.Height);
            } else if (global::Quaratia.Platform.PlatformEnumExtensions.h16n(vertical)) {
                bounds.Y = bounds.Y + (newSize.Height - oldSize.Height) / 2d;
            } else if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(vertical)) {
                bounds.Y = bounds.Y + (newSize.Height - oldSize.Height);
            }
            // Any other anchoring leaves the bounds unchanged on that axis; the adjusted bounds
            // are then written back in one call.
            xI6J(bounds, false);
        }

        /// <summary>
        /// Tests if a condition is true.
        /// </summary>
        /// <param name="testcase">The condition to test.</param>
        /// <returns><c>true</c> if the condition is true; <c>false</c> otherwise.</returns>
        public virtual bool TLRC(tArH.eAr9 testcase) {
            // The condition is only evaluated when the first check fails; when that check passes,
            // the test always succeeds.
            if (!UIPf(null) && !testcase.zFgg(wI8D())) {
                return false;
            }
            // A passing test refreshes the component for the current adaptive view before
            // reporting true.
            OIPr();
            Update(cOf5.oOfP.oOf2(CurrentAdaptiveView));
            return true;
        }

        /// <summary>Sets the StyleName property, if supported, to the specified style.</summary>
        /// <param name="styleName">The style to use.</param>
        public void fIPu(CO4U.gO41 styleName) {
            if (!StyleSupport.CapabilityExtensions.StyleName(Capabilities)) {
                return;
            }
            gAg0.QAge chain;
            // A null style name falls back to the current view's chain without an extra base-style
            // layer.
            if (wORE.RORG.op_Equality((object)styleName, (object)null)) {
                chain = pIJr();
            } else {
                UO8i.zO8b baseStyle = new UO8i.zO8b(FORD(), lLQ0.ELQe.ULf1(301538), false) { BaseStyle = styleName };
                // The new base-style layer is combined with the current chain before it is
                // applied; listeners are then told that properties and the style changed.
                chain = VOPp.oOP2.MO5I<gAg0.QAge, UO8i.zO8b>(pIJr(), baseStyle, false);
            }
            uI8C(chain);
            GI6Y(new QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName>(), true);
            GLRL(System.EventArgs.Empty);
        }

        /// <summary>
        /// This function tests whether a given matcher (legacy adaptive view) in the RP
        /// was actually loaded as an adaptive view. This check is necessary because if
        /// the project was opened on a machine with an RP that knows about an adaptive
        /// view, but has no adaptive views loaded in the RP, none of the adaptive style
        /// dictionary entries will ever be removed, resulting in incorrect style data being
        /// attributed to the wrong adaptive view.
        /// </summary>
        /// <param name="matcher">The adaptive view to look up.</param>
        /// <returns>true if the provided matcher does correspond to a known adaptive view.</returns>
        public virtual bool tLRR(COnD.eOn7 matcher) {
            if (wORE.RORG.op_Inequality((object)matcher, (object)null)) {
                // Only a view id whose dictionary entry is not empty counts as known; a null
                // matcher is never known.
                return !VOPp.oOP2.BO5H(eVaz.mVap.bV6M<System.Guid, UO8i.zO8b>(xIpA, matcher.Id, null));
            }
            return false;
        }

        /// <summary>
        /// Gets the <c>UO8i.zO8b</c> found by search the inheritance tree upwards for
        /// entries in the adaptive style dictionaries that override the default adaptive style.
        /// If no entries are found, <c>null</c> is returned.
        /// </summary>
        public UO8i.zO8b PlacedStyleToInherit {
            get {
                if (!AllowAdaptive) {
                    return null;
                }
                COnD.eOn7 view = CurrentAdaptiveView;
                if ((object)view == null) {
                    view = rFrX().DefaultAdaptiveView;
                }
                // Inheritance only applies when the current view's own Placed value is ignored; an
                // explicit value there wins.
                if (!XA19.eA1s.Ignore(aIPK(view).PANy())) {
                    return null;
                }
                // The first overridden and placed ancestor wins; later ancestors are not
                // consulted.
                foreach (COnD.eOn7 ancestor in view.pOet()) {
                    gAg0.QAge chain = aIPK(ancestor);
                    if (!XA19.eA1s.Overridden(chain.PANy())) {
                        continue;
                    }
                    if (!chain.PANy().Placed) {
                        continue;
                    }
                    UO8i.zO8b style = aIPK(ancestor).CreateStyle(lLQ0.ELQe.ULf1(301568));
                    style.hORm(FORD());
                    // Layers get a further adjustment to the returned style.
                    if (this is Quaratia.DocumentModel.Objects.Layer) {
                        style.WO4s(VOPp.oOP2.kO4x);
                    }
                    return style;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the <c>gAg0.QAge</c> corresponding to the current view.
        /// </summary>
        internal gAg0.QAge pIJr() => aIPK(CurrentAdaptiveView);

        /// <summary>
        /// Gets an <c>gAg0.QAge</c>, which wraps the component's traversal chain for the current view, for the provided adaptive view.
        /// </summary>
        /// <param name="view">The adaptive view to retrieve the <c>gAg0.QAge</c> for.</param>
        /// <returns>Returns an <c>gAg0.QAge</c>, which wraps the component's traversal chain for the current view, for the provided adaptive view.</returns>
        public gAg0.QAge aIPK(COnD.eOn7 view) => new gAg0.QAge(cLR6(view));

        /// <summary>
        /// Enumerates the adaptive view style layers, where style usually correspond to the traversal chain <c>cLR6</c> for the current adaptive view, depending on the contained state of the component.
        /// </summary>
        /// <param name="view">The adaptive view to retrieve the traversal chain for.</param>
        /// <returns>The enumerated styles for the component in the appropriate order, following the above logic.</returns>
        internal virtual System.Collections.Generic.IEnumerable<UO8i.zO8b> cLR6(COnD.eOn7 view) {
            // A contained component defers to its container's chain, so its styles follow the
            // container.
            if (!IsContained) {
                return eVaz.mVap.IV74<UO8i.zO8b>(BIPl(view), RLR7());
            }
            return iLRZ().cLR6(view);
        }

        /// <summary>
        /// The element's own style first, then the style of the given view, then the style of each
        /// view it is based on, nearest first; a null view yields only the element's own style.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<UO8i.zO8b> BIPl(COnD.eOn7 view) {
            yield return MyStyle;
            if (view != null) {
                yield return AdaptiveStyle(view);
                for (COnD.eOn7 parent = view.HOe3(); parent != null; parent = parent.HOe3()) {
                    yield return AdaptiveStyle(parent);
                }
            }
        }

        /// <summary>The styles every view inherits from: the style sheet's default style.</summary>
        internal virtual System.Collections.Generic.IEnumerable<UO8i.zO8b> RLR7() {
            yield return DefaultStyle;
        }

        /// <summary>
        /// Gets the ComponentStyle of the current object for the given
        /// adaptive view.
        /// </summary>
        public UO8i.zO8b AdaptiveStyle(COnD.eOn7 view) {
            // Null or default views map to the single default style rather than to a dictionary
            // entry.
            if (wORE.RORG.op_Equality((object)view, (object)null) || view.Default) {
                return AIpU;
            }
            return AdaptiveStyle(view.Id);
        }

        /// <summary>
        /// Gets the current adaptive <c>UO8i.zO8b</c> for the specified adaptive view id.
        /// If the adaptive <c>UO8i.zO8b</c> does not exist it
        /// will be created.
        /// </summary>
        public UO8i.zO8b AdaptiveStyle(System.Guid id) {
            // The entry is created on first access and then reused, so reading a style can grow
            // the dictionary.
            if (!xIpA.ContainsKey(id)) {
                UO8i.zO8b style = new UO8i.zO8b(FORD(), lLQ0.ELQe.ULf1(301612), false) { Capabilities = Capabilities };
                xIpA[id] = style;
            }
            return xIpA[id];
        }

        /// <summary>Rename an existing map entry to own new ID.</summary>
        /// <param name="oldId">The old guid key.</param>
        /// <param name="newId">The new guid key.</param>
        public virtual void RLRP(System.Guid oldId, System.Guid newId) {
            if (!xIpA.ContainsKey(oldId)) {
                return;
            }
            // Renaming to the same id returns before the removal below, which would otherwise
            // delete the only entry.
            if (oldId == newId) {
                return;
            }
            // When the target already holds values, the old style replaces it and the target's
            // previous entries are copied back over it, so the target's values win on conflicts.
            if (!xIpA.ContainsKey(newId) || xIpA[newId].IsEmpty()) {
                xIpA[newId] = AdaptiveStyle(oldId);
            } else {
                System.Collections.Generic.List<tA1v.lA1f> entries = eVaz.mVap.lVD1<tA1v.lA1f>(xIpA[newId].DO46());
                xIpA[newId] = AdaptiveStyle(oldId);
                foreach (tA1v.lA1f entry in entries) {
                    xIpA[newId][entry.Name] = entry;
                }
            }
            xIpA.Remove(oldId);
        }

        /// <summary>
        /// Set the adaptive styles to be the same as the default style.
        /// Also resets all overridden values.
        /// This method has nothing to do with the default adaptive view !
        /// If called on a default adaptive style, it has no function
        /// however.
        /// </summary>
        public virtual void FLR5(COnD.eOn7 view, bool resetPlaced = true) {
            // The view's layer is cleared first; overrides and the Placed state are reset
            // afterwards.
            WI8u().ApplyProps(VOPp.oOP2.FO5D(BIPl(view)), null, null);
            mIPk();
            rIPI(true, true);
            // When Placed is reset, the property is set to Ignore and the component is marked
            // placed again; this branch returns without raising the property-change event that the
            // other path raises.
            if (resetPlaced) {
                SetStyleProperty(Quaratia.Constants.PName.PLACED, (object)Quaratia.Constants.BoolOverride.IGNORE, false, true);
                wI8D().Placed = Quaratia.Constants.BoolOverride.TRUE;
                return;
            }
            GI6Y(new QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName>(), true);
        }

        private void PIPa(System.Guid id, System.Collections.Generic.IEnumerable<System.Guid> viewIds) {
            FI6j.akb closure = new FI6j.akb();
            closure.id = id;
            // Contained components delegate, so Placed is always tracked on the container.
            if (IsContained) {
                iLRZ().PIPa(closure.id, viewIds);
                return;
            }
            if (!PI8l().Overridden) {
                System.Collections.Generic.List<Quaratia.Constants.PName> placedOnly = new System.Collections.Generic.List<Quaratia.Constants.PName>();
                placedOnly.Add(Quaratia.Constants.PName.PLACED);
                if (closure.iai == null) {
                    closure.iai = new LVaf.gVah<System.Guid, bool>(closure.iaj);
                }
                foreach (System.Guid key in eVaz.mVap.gVkc<System.Guid>(xIpA.Keys, closure.iai)) {
                    UO8i.zO8b style = xIpA[key];
                    iOnT.AdaptiveViewSet viewSet = lyUF.QyUL.jyU9(this).AdaptiveViewSet;
                    COnD.eOn7 keyView = viewSet?.FindView(key, null);
                    // Views outside the given set, or unknown to the view set, have only Placed
                    // removed; views in the set that satisfy the id check get Placed set to false.
                    if (wORE.RORG.op_Inequality((object)keyView, (object)null) && !keyView.IOn6(closure.id) && eVaz.mVap.IVRU<System.Guid>(viewIds, keyView.Id)) {
                        style.dO4j(Quaratia.Constants.PName.PLACED, (object)Quaratia.Constants.BoolOverride.FALSE, false);
                    } else {
                        style.NO4H(placedOnly);
                    }
                }
                bool found = false;
                // The walk runs from the current view up through its parents, looking for a listed
                // view whose style still holds entries; finding one leaves Placed as Ignore.
                for (COnD.eOn7 current = CurrentAdaptiveView; !cOvH.nOv9.fOvT(current); current = current.HOe3()) {
                    if ((object)viewIds != null && eVaz.mVap.IVRU<System.Guid>(viewIds, current.Id) && eVaz.mVap.yV7Q<tA1v.lA1f>(xIpA[current.Id].DO46())) {
                        found = true;
                        break;
                    }
                }
                Quaratia.Constants.BoolOverride placed = found ? Quaratia.Constants.BoolOverride.IGNORE : Quaratia.Constants.BoolOverride.FALSE;
                SetStyleProperty(Quaratia.Constants.PName.PLACED, (object)placed, false, true);
            }
        }

        private void mIPk() {
            if (IsContained) {
                iLRZ().mIPk();
                return;
            }
            // An active override leaves every per-view style untouched.
            if (!PI8l().Overridden) {
                foreach (UO8i.zO8b style in xIpA.Values) {
                    style.Overrides = false;
                }
            }
        }

        /// <see cref="M:Quaratia.Project.AdaptiveViewStyles.UnderrideFrom(Quaratia.Project.AdaptiveStyle,System.Collections.Generic.IEnumerable{Quaratia.Constants.PName})"/>
        public void EIP7(params Quaratia.Constants.PName[] props) {
            WIPD(props);
        }

        /// <inheritdoc />
        public void WIPD(System.Collections.Generic.IEnumerable<Quaratia.Constants.PName> props) {
            if (IsContained) {
                iLRZ().WIPD(props);
                return;
            }
            if (!PI8l().Overridden) {
                System.Collections.Generic.List<Quaratia.Constants.PName> propList = eVaz.mVap.lVD1<Quaratia.Constants.PName>(props);
                foreach (UO8i.zO8b style in xIpA.Values) {
                    style.NO4H(propList);
                }
            }
        }

        /// <inheritdoc />
        public void MIPC(System.Collections.Generic.IEnumerable<Quaratia.Constants.PName> props) {
            if (IsContained) {
                iLRZ().MIPC(props);
                return;
            }
            if (!PI8l().Overridden) {
                foreach (Quaratia.Constants.PName prop in props) {
                    // The default style takes the current value of each property, and per-view
                    // values are then removed wherever the base style overrides the same property.
                    MyStyle.dO4j(prop, wI8D()[prop].SFgy(), true);
                    foreach (UO8i.zO8b style in xIpA.Values) {
                        CO4U.gO41 baseStyle = style.BaseStyle;
                        if (wORE.RORG.op_Inequality((object)baseStyle, (object)null) && XA19.eA1s.Overridden(baseStyle[prop])) {
                            style.cO4B(prop);
                        }
                    }
                }
            }
        }

        private void DIPR(object sender, QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> changed) {
            // This flag suppresses the handling, which stops reentrant change notifications.
            if (QIpL) {
                return;
            }
            iIpT.nyrQ(false);
            GI6Y(changed, true);
            // The style-changed event needs both PLACED and SIZE to be in the change set.
            if (changed.Contains(Quaratia.Constants.PName.PLACED) && changed.Contains(Quaratia.Constants.PName.SIZE)) {
                GLRL(System.EventArgs.Empty);
            }
        }

        public System.IDisposable iIP6(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state) {
            return RIPP(state, GetAdaptiveViewOverride(), true, false);
        }

        /// <summary>
        /// This version of DiePlaced is to be called when the object is being updated
        /// at the start of a recursing call to <c>Update</c> so that updating
        /// a child object doesn't block Updating a parent.
        /// </summary>
        public System.IDisposable RIPP(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, COnD.eOn7 view, bool doUpdate = true, bool updateText = false) {
            FI6j.akc closure = new FI6j.akc();
            closure.iak = this;
            closure.doUpdate = doUpdate;
            closure.updateText = updateText;
            closure.oldState = VIJ1();
            // Drawing stays blocked until the returned handle is disposed; the saved values are
            // kept so the previous state can be restored then.
            closure.oldBlockDrawingChain = iIpT.wygc;
            iIpT.wygc = true;
            closure.oldView = GetAdaptiveViewOverride();
            // Forcing applies only to normal states with a real view.
            closure.force = global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Normal(state) ? !cOvH.nOv9.fOvT(view) : false;
            closure.oldVisible = YI49();
            closure.hasOverridenImage = wI8D().fAN5().Overridden;
            closure.oldImage = wI8D().Image;
            COnD.eOn7 target = view;
            // A null view is replaced before the component is switched to a view.
            if (view is null) {
                target = uODH.DOD9.cOC4;
            }
            SetAdaptiveViewOverride(target);
            if (closure.doUpdate) {
                // The refresh runs before the new state is applied, so the state is laid over
                // up-to-date view styles.
                Update(cOf5.oOfP.Normal(CurrentAdaptiveView, false, false, closure.updateText, true));
            }
            jLR8(state, true, closure.force);
            return new YVS5.dVSP(new rVaK.dVau(closure.ial), null);
        }
    }
}
