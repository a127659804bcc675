/*
 * Applies named style-sheet styles, rescales gradient fills to a size reference, and manages the
 * interaction map held in R0sA along with the tracked event-type set u0sX. SetIxMap is the central
 * path: it stores the map, calls N04o on it with this object, merges the map's event types into
 * u0sX, calls u0hF, raises IxMapChanged and pushes Data into the map's actions. UpdateIxMap
 * creates a map when none exists, and RemoveTrackedEvent(s) undo tracking. The query members read
 * the map and return false, null or the full common list when the map is absent.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.ObjectPersistanceContext;

namespace YJv
{
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        /// <summary>
        /// Returns at once when the capabilities check fails. When p00y() is empty, the base style
        /// is simply replaced. Otherwise each state style is patched in place, only for properties
        /// that still hold the default sheet's own instance. Example: if a state's Color is the
        /// same object as defaultStyle[Color] and the new style has a different Color, the new
        /// value is set. A Color set locally is a different instance, so it survives. Both branches
        /// end in u0hF(true, true).
        /// </summary>
        private void ApplyStyleSheetStyle(string styleName)
        {
            if (!Quaratia.Platform.Controls.CapabilitiesHelper.StyleName(Capabilities))
            {
                return;
            }
            if (Wgh.zgc.IsEmpty((object)p00y()))
            {
                MyStyle.BaseStyle = StyleSheet.mm1i(styleName, false);
            }
            else
            {
                HxxX.lxxp defaultStyle = StyleSheet.DefaultStyle;
                HxxX.lxxp newStyle = StyleSheet.jm1M(styleName, true);
                foreach (Jm8.Pma state in RFO.SF0.J0xZ(this))
                {
                    Sxxh.ixxc stateStyle = q0Ma(state);
                    foreach (dxd7.PropertyValue property in stateStyle.SelectProps(nxde.UxdK.Ym1E()))
                    {
                        PName name = property.Name;
                        // A property is replaced only if it is the default's instance, the new
                        // style defines it, and its value differs.
                        if (object.ReferenceEquals(property, defaultStyle[name]) && newStyle[name] != null && !property.SameValue(newStyle[name]))
                        {
                            stateStyle.SetProp(name, newStyle[name].LCyV());
                        }
                    }
                }
            }
            u0hF(true, true);
        }

        internal void RefreshFromSource()
        {
            // With no source there is nothing to refresh, so the guard is never created.
            Wzu.ezq source = Lmsk();
            if (source == null)
            {
                return;
            }
            // The guard is disposed when the block ends, even if q0h3 or G0hG throws.
            using (Disposables.DisposableAction.Guard(B0yJ, f0sf))
            {
                q0h3(pBX.ConversionExtensions.x0FT(source), true, false);
                G0hG(pBX.ConversionExtensions.n0Fv(source), true, false);
            }
        }

        /// <summary>
        /// sizeReference is passed by ref, so the style and then each child returned by nm4T in
        /// turn can replace it. A later child then sees the reference left by the last style that
        /// set one.
        /// </summary>
        private static void ApplySizeReferenceToFillsRecursive(object style, ref nxqb.IPointQuad sizeReference)
        {
            ApplySizeReferenceToFills(style, ref sizeReference);
            foreach (HxxX.lxxp child in ((HxxX.lxxp)style).nm4T())
            {
                ApplySizeReferenceToFills(child, ref sizeReference);
            }
        }

        /// <summary>
        /// The size reference is updated first, so this style's own fills use a reference built
        /// from its own Size. That reference starts at Vector2D.Zero. Without rmJ0 the caller's
        /// reference is used unchanged.
        /// </summary>
        private static void ApplySizeReferenceToFills(object style, ref nxqb.IPointQuad sizeReference)
        {
            HxxX.lxxp target = (HxxX.lxxp)style;
            if (Jxxn.nxxf.Fm3h(target.rmJ0()))
            {
                sizeReference = (nxqb.IPointQuad)new gxqi.Qxqy(global::Geometry.Vector2D.Zero, target.Size);
            }
            if (Jxxn.nxxf.Fm3h(target.gmJc()))
            {
                Gx7D.LinearGradient fill = target.gmJc().Value as Gx7D.LinearGradient;
                // The fill is changed and then assigned back through the Fill setter. Fills
                // whose Length is NaN are left untouched.
                if (fill != null && !global::Shared.Numerics.NumberExtensions.IsNaN(fill.Length))
                {
                    fill.ApplyLength(sizeReference);
                    target.Fill = fill;
                }
            }
            if (Jxxn.nxxf.Fm3h(target.hmJS()))
            {
                // Same rule as Fill: a border gradient with NaN Length is skipped, and any other
                // is rescaled and assigned back through BorderFill.
                Gx7D.LinearGradient borderFill = target.hmJS().Value as Gx7D.LinearGradient;
                if (borderFill != null && !global::Shared.Numerics.NumberExtensions.IsNaN(borderFill.Length))
                {
                    borderFill.ApplyLength(sizeReference);
                    target.BorderFill = borderFill;
                }
            }
        }

        public virtual IEnumerable<IxEventType> SupportedIxEventTypes => N0sr;

        protected virtual IEnumerable<IxEventType> PrimaryInteractionEventTypes => G0sp;

        /// <summary>
        /// Empty by default, so GetAvailableCommonInteractions returns nothing unless a subclass
        /// overrides this.
        /// </summary>
        public virtual IEnumerable<(IxEventType eventType, string name)> CommonInteractions => new (IxEventType, string)[0];

        public virtual IEnumerable<IxStyleState> CommonStyleEffects => new IxStyleState[0];

        /// <summary>
        /// Keeps only the effects for which w0yu holds. The default empty CommonStyleEffects yields
        /// an empty result.
        /// </summary>
        public IEnumerable<IxStyleState> GetAvailableCommonStyleEffects()
        {
            return Wgh.zgc.bTuF<IxStyleState>(CommonStyleEffects, (YgM.igb<IxStyleState, bool>)w0yu);
        }

        /// <summary>
        /// An effect is offered only while the object has no style for that state yet, as common
        /// interactions are offered only while their event is not on the map.
        /// </summary>
        private bool w0yu(IxStyleState state) => W00C()[state] == null;

        public IEnumerable<(IxEventType EventType, string Name)> GetAvailableCommonInteractions()
        {
            // akr carries currentTypes into the iiu filter used below.
            akr state = new akr();
            // Without a map, or with an empty tree, every common interaction is offered
            // unfiltered.
            if (IxMap == null || IxMap.Tree.GetChildrenCount() == 0)
            {
                return CommonInteractions;
            }
            state.currentTypes = Wgh.zgc.mTq7<IxEventType>(Wgh.zgc.Select<IxEvent, IxEventType>(IxMap.T0qF(), ajx.ied.ige));
            return Wgh.zgc.aTu2<(IxEventType, string)>(CommonInteractions, state.iiu);
        }

        public void RemoveTrackedEvents()
        {
            // ITqD yields a List, as SingleClickLinkAction shows, so the loop runs over a
            // snapshot. RemoveTrackedEvent can then remove entries from u0sX during the loop.
            IEnumerator<IxEventType> enumerator = Wgh.zgc.ITqD<IxEventType>(u0sX).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IxEventType current = enumerator.Current;
                    RemoveTrackedEvent(current);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        public void RemoveTrackedEvent(IxEventType eventType)
        {
            // Types that are not tracked are ignored, so calling this twice is harmless.
            if (!u0sX.Remove(eventType))
            {
                return;
            }
            // Raised is removed from tracking but is never passed to q0qz on the map.
            if (eventType == IxEventType.Raised)
            {
                return;
            }
            IxMap.q0qz(eventType);
        }

        public virtual void UpdateIxMap()
        {
            // Contained objects get no map of their own from this method.
            if (IsContained)
            {
                return;
            }
            if (IxMap == null)
            {
                // The new map is installed with updateDependents false, so u0hF is not called
                // here. The types are instead merged by the line below.
                SetIxMap(new IFe.lFK(Vmsi(), (uJ0.ILifeCycleItem)this), false, false);
            }
            u0sX.UnionWith(Wgh.zgc.Select<IxEvent, IxEventType>(IxMap.T0qF(), ajx.ied.igf));
        }

        public IFe.lFK IxMap
        {
            get
            {
                return R0sA;
            }
            set
            {
                SetIxMap(value);
            }
        }

        public void SetIxMap(IFe.lFK ixMap, bool updateDependents = true, bool force = false)
        {
            // force lets the same map be applied again, repeating registration, the event-type
            // merge and the change notification.
            if (!force && IxMap == ixMap)
            {
                return;
            }
            R0sA = ixMap;
            if (IxMap != null)
            {
                IxMap.N04o(this);
                if (updateDependents)
                {
                    u0sX.UnionWith(Wgh.zgc.Select<IxEvent, IxEventType>(IxMap.T0qF(), ajx.ied.igg));
                }
            }
            // u0hF runs even when the new map is null, as long as updateDependents is true.
            if (updateDependents)
            {
                u0hF(false, true);
            }
            // OnIxMapChanged and UpdateDataSetActions run on every call that gets past the early
            // return, whatever updateDependents is.
            OnIxMapChanged(updateDependents);
            UpdateDataSetActions();
        }

        protected virtual void OnIxMapChanged(bool updateDependents = true)
        {
            rVz.qVm handlers = l0sj;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, EventArgs.Empty);
        }

        public event EventHandler IxMapChanged
        {
            add
            {
                // The handler list is created on the first subscription. A remove before any add
                // does nothing.
                if (l0sj == null)
                {
                    l0sj = new rVz.qVm();
                }
                l0sj.Add(value, true);
            }
            remove
            {
                rVz.qVm handlers = l0sj;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        public virtual void UpdateDataSetActions()
        {
            if (IxMap == null)
            {
                return;
            }
            // When YmsR() is true, the actions keep their current data set.
            if (IxMap.YmsR())
            {
                return;
            }
            foreach (IxAction action in Wgh.zgc.ATqM<IxEvent, IxAction>(IxMap.T0qF(), ajx.ied.igh, false))
            {
                action.UpdateDataSet(Data);
            }
        }

        public bool HasUnmatchedInteractions()
        {
            // Returns false when there is no map or no tree node matches. It returns true only
            // when at least one node matches and not every event matches.
            if (!AnyIxTreeNodeMatches())
            {
                return false;
            }
            return !AllIxEventsMatch();
        }

        public bool AllIxEventsMatch()
        {
            if (IxMap == null)
            {
                return false;
            }
            return Wgh.zgc.All<IxEvent>(IxMap.T0qF(), ajx.ied.igj);
        }

        public bool AnyIxTreeNodeMatches()
        {
            if (IxMap == null)
            {
                return false;
            }
            if (IxMap.Tree.GetChildrenCount() > 0)
            {
                return Wgh.zgc.WTqi<iFk.TreeMapNode>(IxMap.Tree.Children, (YgM.igb<iFk.TreeMapNode, bool>)X0yq);
            }
            return false;
        }

        public bool HasInputInteractions()
        {
            if (IxMap == null)
            {
                return false;
            }
            // Event types are checked in order OnClick, OnKeyDown, OnKeyUp, OnFocus, OnLostFocus.
            // The first with a true PTqx result ends the search.
            if (Wgh.zgc.PTqx<IxCase>(IxMap.X0qf(IxEventType.OnClick)))
            {
                return true;
            }
            if (Wgh.zgc.PTqx<IxCase>(IxMap.X0qf(IxEventType.OnKeyDown)))
            {
                return true;
            }
            if (Wgh.zgc.PTqx<IxCase>(IxMap.X0qf(IxEventType.OnKeyUp)))
            {
                return true;
            }
            if (Wgh.zgc.PTqx<IxCase>(IxMap.X0qf(IxEventType.OnFocus)))
            {
                return true;
            }
            return Wgh.zgc.PTqx<IxCase>(IxMap.X0qf(IxEventType.OnLostFocus));
        }

        public virtual bool NaturalFocus => false;

        public bool HasOnLoadInteraction()
        {
            if (IxMap == null)
            {
                return false;
            }
            return !Wgh.zgc.IsEmpty((object)IxMap.X0qf(IxEventType.OnLoad));
        }

        public IxLinkAction SingleClickLinkAction
        {
            get
            {
                // The map is read once into a local, and a missing map gives null cases and so a
                // null result.
                IFe.lFK ixMap = IxMap;
                List<IxCase> cases = ixMap != null ? Wgh.zgc.ITqD<IxCase>(ixMap.X0qf(IxEventType.OnClick)) : null;
                // A link is reported only for exactly one unconditional OnClick case holding
                // exactly one action. Example: two OnClick cases, or one case with a condition,
                // give null.
                if (cases == null || Wgh.zgc.Count<IxCase>(cases) != 1)
                {
                    return null;
                }
                IxCase ixCase = Wgh.zgc.First<IxCase>(cases);
                if (ixCase.Condition != null)
                {
                    return null;
                }
                IEnumerable<IxAction> actions = IxMap.u0qn(ixCase);
                if (Wgh.zgc.Count((object)actions) != 1)
                {
                    return null;
                }
                IxAction ixAction = Wgh.zgc.First<IxAction>(actions);
                IxLinkWindowAction ixLinkWindowAction = ixAction as IxLinkWindowAction;
                IxLinkFrameAction ixLinkFrameAction = ixAction as IxLinkFrameAction;
                // A frame link counts only when it does not target a child frame. A window link
                // counts only when hasSingleBasicLinkInOnClick is set.
                if (ixLinkFrameAction != null && !ixLinkFrameAction.IsChildFrame)
                {
                    return (IxLinkAction)ixAction;
                }
                if (ixLinkWindowAction != null && ixLinkWindowAction.hasSingleBasicLinkInOnClick)
                {
                    return (IxLinkAction)ixAction;
                }
                return null;
            }
        }

        public virtual bool HandlesOwnHtmlLink()
        {
            return false;
        }
    }
}
