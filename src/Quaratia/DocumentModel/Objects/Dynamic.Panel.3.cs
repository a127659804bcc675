using System;
using System.Collections.Generic;
using Quaratia.Utils;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using PanelDiagram = global::yYd.cYx;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The package-entry loading of DynamicPanel (PackageReference/IPackageEntry entries, a
    /// PanelStateRegistry lookup, the Project settings). Build C has no twin of this path: it
    /// creates panel states through its object factory (PanelState(id, referenceId)), and nothing
    /// in the tree calls these members; out of build until that loading exists.
    /// </summary>
    public partial class DynamicPanel
    {
        /// <summary>
        /// Lookup used to resolve panel states while loading.
        /// </summary>
        public PanelStateRegistry StateRegistry;

        List<Pair<PackageReference, PanelState>> m_pendingReferences = new List<Pair<PackageReference, PanelState>>();

        void ResolveReferences(PackageReference reference, PanelState state)
        {
            foreach (var node in GetReferenceIndex().FindReferencingNodes(reference))
            {
                node.ResolveTo(state);
            }
        }

        /// <summary>
        /// Creates or looks up the panel states for the specified package entries.
        /// </summary>
        public IEnumerable<PanelState> LoadPanelStates(IEnumerable<IPackageEntry> entries)
        {
            // This is a lazy iterator. States are created and pending references are queued only
            // as the caller enumerates it, so ResolvePendingReferences must run after a full
            // enumeration.
            foreach (var entry in entries)
            {
                var reference = entry as PackageReference;
                if (reference != null)
                {
                    // A reference entry creates a new reference state around the target diagram
                    // and takes that diagram's id as its package id. It is resolved later, once
                    // all states exist.
                    var referencedDiagram = (PanelDiagram)reference.GetTarget();
                    var referenceState = new PanelState((Project)GetProject(), referencedDiagram);
                    referenceState.DynamicPanel = this;
                    referenceState.SetIsReference(true);
                    referenceState.Settings = ((Project)GetProject()).Settings;
                    referenceState.OwnerPackage = qCEh();
                    referenceState.hmMk(referencedDiagram.EmsJ());
                    m_pendingReferences.Add(new Pair<PackageReference, PanelState>(reference, referenceState));
                    yield return referenceState;
                    continue;
                }

                Guid packageId = ((PackageEntry)entry).Value;
                var state = (PanelState)RegistryHelper.Find(StateRegistry, GetProject().GetProjectId(), packageId, qCEh());
                // A package id with no entry in the registry gets a new named state. Both its
                // diagram id and its package id are set to the loaded id, so that later lookups by
                // that id find it.
                if (state == null)
                {
                    var newState = new PanelState(Guid.NewGuid(), WCEd());
                    newState.Name = GetNewStateName(null, null);
                    newState.DynamicPanel = this;
                    state = newState;
                    state.StateDiagram.SetId(packageId);
                    state.hmMk(packageId);
                }
                state.DynamicPanel = this;
                yield return state;
            }
        }

        /// <summary>
        /// Resolves the references collected while loading the panel states.
        /// </summary>
        public void ResolvePendingReferences()
        {
            foreach (var pending in m_pendingReferences)
            {
                var reference = pending.First;
                var state = pending.Second;
                ResolveReferences(reference, state);

                if (StateRegistry != null)
                {
                    // The resolved state is registered under its sub-package id, so other lookups
                    // through the registry find this reference state.
                    StateRegistry[GetProject().GetProjectId(), state.SubPackageId] = state;
                }
            }
            // The pending list is set to null after resolving. A second call, or a later reference
            // entry in LoadPanelStates, would then throw, so loading and resolving run exactly
            // once.
            m_pendingReferences = null;
        }
    }
}
