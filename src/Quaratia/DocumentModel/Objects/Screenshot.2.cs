using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The capabilities and the preview overrides of Screenshot (its drawing is in Screenshot.3.cs).
    /// </summary>
    public partial class Screenshot
    {
        public override Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                Quaratia.Platform.Controls.Capabilities capabilities = IsMaster
                    ? (Quaratia.Platform.Controls.Capabilities)288541538999828736L
                    : (Quaratia.Platform.Controls.Capabilities)288541538999828480L;
                MI6Z(capabilities);
                return capabilities;
            }
        }

        /// <summary>
        /// Evaluates the preview map with overrideId under the selected repeater states, then runs
        /// each repeater's per-item cases. The returned disposables end with one that calls
        /// evaluator.Finish.
        /// </summary>
        private IEnumerable<IDisposable> PushRepeaterOverrides(IxEvaluator evaluator,
            IEnumerable<ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>> onStates)
        {
            // The selection trap is only needed while the map is evaluated, so the finally block
            // releases it before the per-item cases run.
            IDisposable disposable = RepeaterFunctions.WithTemporaryCachePermission(
                eVaz.mVap.Select<ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>, Repeater>(onStates, pair => pair.Second));
            try
            {
                evaluator.E1gX(
                    Diagram,
                    PreviewMap.M0qN(),
                    null,
                    0,
                    overrideId,
                    true,
                    false,
                    true,
                    this,
                    true,
                    true);
            }
            finally
            {
                if (disposable != null)
                    disposable.Dispose();
            }
            return eVaz.mVap.gV7p<IDisposable>(
                PreviewRepeaterOverrides(onStates, evaluator),
                new IDisposable[] { new Disposables.DisposableAction(new Lg5.Ogg(evaluator.Finish), null) });
        }

        /// <summary>
        /// For each repeater, saves its cache flag and state into disposables that the caller owns,
        /// then evaluates two event types per item inside that item's scope, calling Finish after
        /// each.
        /// </summary>
        private IEnumerable<IDisposable> PreviewRepeaterOverrides(IEnumerable<ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>>
            repeaters, IxEvaluator evaluator)
        {
            var disposables = new List<IDisposable>();
            foreach (var pair in repeaters)
            {
                var repeater = pair.Second;
                disposables.Add(repeater.PushShouldCache());
                disposables.Add(RepeaterCacheHelper(repeater));
                IDisposable rdoPathTrap = RepeaterPathHelper(evaluator, pair.First);
                try
                {
                    foreach (var index in evaluator.n1VH(repeater))
                    {
                        IDisposable repeaterItemTrap = evaluator.u1Vw(repeater, index);
                        try
                        {
                            IxEvent firstEvent = repeater.jCaS().s0qV((Constants.IxEventType)291, new System.Guid(), new System.Guid());
                            // A repeater with no case for the event is still evaluated, with null
                            // cases, so the item scope is still passed through.
                            evaluator.E1gX(
                                repeater.BaseDiagram,
                                firstEvent == null ? null : eVaz.mVap.QVDO<IxCase>(firstEvent.GetCaseEvents()),
                                repeater,
                                index,
                                -1,
                                false,
                                true,
                                true,
                                null,
                                true,
                                true);
                            evaluator.Finish();
                            IxEvent secondEvent = repeater.jCaS().s0qV((Constants.IxEventType)289, new System.Guid(), new System.Guid());
                            evaluator.E1gX(
                                repeater.BaseDiagram,
                                secondEvent == null ? null : eVaz.mVap.QVDO<IxCase>(secondEvent.GetCaseEvents()),
                                repeater,
                                index,
                                -1,
                                false,
                                true,
                                true,
                                null,
                                true,
                                true);
                            evaluator.Finish();
                        }
                        finally
                        {
                            if (repeaterItemTrap != null)
                                repeaterItemTrap.Dispose();
                        }
                    }
                }
                finally
                {
                    if (rdoPathTrap != null)
                        rdoPathTrap.Dispose();
                }
                // Caching is turned on only after all items are evaluated. The saved value is
                // restored when the RepeaterCacheHelper disposable is released.
                repeater.ShouldCache = true;
            }
            return disposables;
        }

        /// <summary>
        /// Applies the preview interaction state and the repeater data of the referred page for one
        /// render, and returns a disposable that undoes it all. Returns null when overrides are
        /// already active, so nested renders reuse the outer overrides instead of stacking them.
        /// </summary>
        protected IDisposable GetPreviewOverridesIfPossible(IxEvaluator evaluator)
        {
            if (previewOverridesActive)
                return null;
            previewOverridesActive = true;

            IDisposable renderTrap = EnterPreviewRendering(evaluator);
            if (renderTrap == null)
                return renderTrap;
            if (Diagram == null)
                return renderTrap;

            // Global variables are overridden under this element's own overrideId, so the Disable
            // call in the teardown removes only the values pushed here.
            uCEn().GlobalVariableSet.OnFullReevaluated(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(Quaratia.Utils.OverridableAction.Override, overrideId, false, true));
            var onStates = LoadSelectedStates();
            IDisposable pathTrap = AVSI.pVSV.mVS1("");
            pan.TVSQ(new KVZ4.bVZ5(Quaratia.Utils.OverridableAction.Override, overrideId, false, true), null);
            // Build C's page keeps no overridable style of its own, so the page trap overrides its
            // diagram's objects and disables them again on dispose (build A: the page's TrapOverrides).
            yFn.SFf trappedPage = ReferredPage;
            trappedPage.Diagram.kTz5(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(Quaratia.Utils.OverridableAction.Override, overrideId, true, true));
            IDisposable pageTrap = new Disposables.DisposableAction(() => trappedPage.Diagram.kTz5(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(Quaratia.Utils.OverridableAction.Disable, overrideId, true, true)));
            IEnumerable<IDisposable> repeaterTraps = eVaz.mVap.DVkI<IDisposable>(PushRepeaterOverrides(evaluator, onStates));
            // Evaluates the preview map's load cases against the referred diagram with the
            // overrides in place, so the snapshot shows the page after its load interactions.
            evaluator.E1gX(Diagram, PreviewMap.M0qN(), null, 0, -1, false, false, false, this, true, true);

            // Teardown runs in roughly the reverse order of setup. Repeater traps come before the
            // global variables, and the page and path traps come before pan.
            // previewOverridesActive is cleared before the states are reloaded so they are read
            // without overrides.
            return new Disposables.DisposableAction(new Lg5.Ogg(() =>
            {
                evaluator.Finish();
                eVaz.mVap.VVkz<IDisposable>(repeaterTraps);
                uCEn().GlobalVariableSet.OnFullReevaluated(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(Quaratia.Utils.OverridableAction.Disable, overrideId, true, true));

                pageTrap.Dispose();
                pathTrap.Dispose();
                pan.TVSQ(new KVZ4.bVZ5(Quaratia.Utils.OverridableAction.Disable, overrideId, true, true), null);
                previewOverridesActive = false;
                LoadSelectedStates();
            }), renderTrap);
        }
    }
}
