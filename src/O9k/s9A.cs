/*
 * Tracks which IxStyleState an element is in and supplies an override style for any state other
 * than Normal, computing the state lazily and caching the built style. Egcn activates the tracker
 * and returns a disposable whose disposal runs Deactivate, so activations are meant to be paired
 * with that disposal, and Igc3 reads the style in between. bgc1, Lgcu and Wgcl invalidate or force
 * a refresh, and RefreshStyle pushes the outcome back into the element. pgcw records the last
 * state pushed, which lets Egcn and Wgcl skip refreshes that would change nothing.
 */
using System;
using zli;
using IxStyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;

namespace O9k
{
    public class s9A
    {
        private readonly FRF.sR1 element;
        private bool active;
        public bool fgcZ;
        /// <summary>
        /// Null when nothing has been built yet or when the state is Normal; Deactivate and bgc1
        /// reset it.
        /// </summary>
        private OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> cachedStyle;
        private IxStyleState? currentState;
        public IxStyleState? pgcw;
        public bool ngcM;
        private bool deferred;
        
        /// <summary>
        /// Computes the state on first use, then builds a style only while mgck allows it, so the
        /// result is null whenever the tracker is inactive, the state is Normal or a build is
        /// already running. The cached value is reused until bgc1 or Deactivate clears it.
        /// </summary>
        public OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> Igc3()
        {
            if (GetCurrentState() == null)
            {
                SetCurrentState(new IxStyleState?(ComputeState()));
            }
            if (cachedStyle == null && mgck())
            {
                cachedStyle = BuildStyle(GetCurrentState().Value);
            }
            return cachedStyle;
        }
        
        private void SetCachedStyle(OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> a)
        {
            cachedStyle = a;
        }
        
        private IxStyleState? GetCurrentState()
        {
            return currentState;
        }
        
        private void SetCurrentState(IxStyleState? a)
        {
            this.currentState = a;
        }

        private bool HasNonNormalState()
        {
            return GetCurrentState() != null && GetCurrentState() != IxStyleState.Normal;
        }
        
        public bool mgck()
        {
            // All five conditions must hold. fgcZ only matters while deferred is set, so a tracker
            // activated with that flag during a deferral reports false.
            return active && !(fgcZ && Ugch()) && HasNonNormalState() && !ngcM && !element.mg2k();
        }

        public s9A(FRF.sR1 a)
        {
            Lraj.eraw.uYtZJ6();
            this.element = a;
        }
        
        private void Activate(bool a)
        {
            active = true;
            fgcZ = a;
            if (GetCurrentState() == null)
            {
                SetCurrentState(new IxStyleState?(ComputeState()));
            }
            // Gives pgcw a Normal baseline, so the comparisons in Egcn and Wgcl have a value to
            // test against.
            if (fgcZ && pgcw == null)
            {
                pgcw = IxStyleState.Normal;
            }
        }
        
        public IDisposable Egcn(p9P.e94 a)
        {
            Activate(a.UgEW() || a.hgET());
            // Example: when mgck is false the state is Normal, and a null pgcw still differs from
            // it, so a refresh runs and, if UgEW holds, pgcw becomes Normal.
            IxStyleState? state = mgck() ? GetCurrentState() : IxStyleState.Normal;
            if (mgck() || pgcw != state)
            {
                RefreshStyle();
                if (a.UgEW())
                {
                    pgcw = state;
                }
            }
            // Disposing the returned object runs Deactivate.
            return new Disposal.DisposableAction(new gHU.FHJ(Deactivate), null);
        }
        
        private void RefreshStyle()
        {
            var textRect = element as Quaratia.DocumentModel.Objects.TextRectObject;
            if (textRect != null)
            {
                // cggV is set through SetSyncFlag only for the duration of the attribute-string
                // sync.
                using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetSyncFlag), element.cggV))
                {
                    textRect.SyncAttrStringToStyle();
                }
                return;
            }
            element.Pgjs(false, true);
        }
        
        private void Deactivate()
        {
            // Read before the flags are cleared, because mgck depends on active. Only a tracker
            // that was applying a style invalidates and redraws.
            bool wasActive = mgck();
            active = false;
            fgcZ = false;
            cachedStyle = null;
            if (!wasActive)
            {
                return;
            }
            // The rect is taken before the refresh, so ogj4 receives the area as it was before the
            // style changed.
            DrxM.prxs rect = element.InvalidRect(true);
            RefreshStyle();
            element.ogj4(rect);
        }
        
        /// <summary>
        /// Disabled outranks Selected, which outranks Error. Example: an element that is disabled
        /// and shows a hint yields HintDisabled. An element in error ignores the hint and yields
        /// Error.
        /// </summary>
        private IxStyleState ComputeState()
        {
            if (!element.aggG())
            {
                return IxStyleState.Normal;
            }
            bool hint = ShowsHint();
            if (IsDisabledState())
            {
                return hint ? IxStyleState.HintDisabled : IxStyleState.Disabled;
            }
            if (IsSelectedState())
            {
                return hint ? IxStyleState.HintSelected : IxStyleState.Selected;
            }
            if (IsErrorState())
            {
                return IxStyleState.Error;
            }
            return hint ? IxStyleState.Hint : IxStyleState.Normal;
        }
        
        private OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> BuildStyle(IxStyleState a)
        {
            if (a == IxStyleState.Normal)
            {
                return null;
            }
            // While ngcM is true mgck reports false, so Igc3 cannot start a second build during
            // this one.
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetComputing), ngcM))
            {
                errR.jrri<Err8.rrra> a0 = element.Eg75(a);
                Quaratia.Model.Style.ObjectStyle a1 = new Quaratia.Model.Style.ObjectStyle(FHt.jHD.b2e3<Err8.rrra>(a0, element.GetStyleChain()));
                // The count is the base count from GetStyleChain() plus the number of entries in the
                // override list.
                a1.CnlU(element.GetStyleChain().jnlm() + a0.Count);
                return new OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle>(a1, true);
            }
        }
        
        private bool IsDisabledState()
        {
            return element.Pg73(IxStyleState.Disabled, null) && (element.Disabled || element.fgG3());
        }
        
        private bool IsSelectedState()
        {
            return element.Pg73(IxStyleState.Selected, null) && (element.Selected || element.ogGy());
        }
        
        private bool IsErrorState()
        {
            return element.Pg73(IxStyleState.Error, null) && (element.Error || element.agGk());
        }
        
        private bool ShowsHint()
        {
            var plainText = element as Quaratia.DocumentModel.Objects.PlainTextObject;
            if (plainText == null || !plainText.Pg73(IxStyleState.Hint, null))
            {
                return false;
            }
            return string.IsNullOrEmpty(plainText.Text) || plainText.PlaceholderPreviewOverride;
        }
        
        /// <summary>
        /// Always drops the cached style. With the default argument it also drops the state,
        /// forcing ComputeState on the next Igc3.
        /// </summary>
        public void bgc1(bool a = true)
        {
            SetCachedStyle(null);
            if (a)
            {
                SetCurrentState(null);
            }
        }
        
        public bool Ugch()
        {
            return deferred;
        }
        
        private void SetDeferred(bool a)
        {
            this.deferred = a;
        }

        /// <summary>
        /// Forces a refresh through Wgcl(true) when the state is unknown or not Normal. When
        /// nothing changed it still returns true for a PlainTextObject.
        /// </summary>
        public bool Lgcu(bool a)
        {
            SetDeferred(a);
            bool changed;
            if (!element.aggG())
            {
                changed = false;
            }
            else
            {
                IxStyleState? state = GetCurrentState();
                changed = state == null || !StyleStateExtensions.Normal(state.Value);
            }
            if (changed)
            {
                Wgcl(true);
            }
            if (!changed)
            {
                return element is Quaratia.DocumentModel.Objects.PlainTextObject;
            }
            return true;
        }
        
        public void Wgcl(bool a = false)
        {
            // Skips the work only when not forced and the last pushed state already equals the
            // current one.
            if (!a && pgcw == GetCurrentState())
            {
                return;
            }
            element.RgjJ();
            Activate(true);
            RefreshStyle();
        }
        
        private void SetSyncFlag(bool a)
        {
            element.cggV = a;
        }

        private void SetComputing(bool a)
        {
            ngcM = a;
        }
    }
}
