using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel;

namespace MelsaVan.Drawing.Editor.Connectors
{
    public abstract class ConnectorCodeBehindManager : E1tX.m1tW
    {
        private zVPW.PVPe<Connector> _connectors = null;

        /// <summary>
        /// Connectors whose state has been recorded by this manager.
        /// </summary>
        private readonly zVPW.PVPe<Connector> _trackedConnectors = new zVPW.PVPe<Connector>();

        /// <summary>
        /// Connectors whose auto reflow is re-enabled by <see cref="RestoreAutoReflow"/>.
        /// </summary>
        private readonly zVPW.PVPe<Connector> _reflowConnectors = new zVPW.PVPe<Connector>();

        protected zVPW.PVPe<Connector> Connectors
        {
            get => _connectors;
            set => _connectors = value;
        }

        /// <summary>
        /// A null object list leaves Connectors null, and TrackConnectors then records nothing.
        /// </summary>
        protected ConnectorCodeBehindManager(IEnumerable<eI6b.FI6j> objs, bool isEditor = false) : base(objs, isEditor)
        {
            Connectors = objs == null ? null : eIpl.DiagramObjectExtensions.Connectors(objs);
        }

        protected ConnectorCodeBehindManager(bool isEditor, zVPW.PVPe<Connector> connectors) : base(null, isEditor)
        {
            Connectors = connectors;
        }

        /// <summary>
        /// Records the connectors of <paramref name="obj"/> and returns a state that records them again when applied.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="resetSegments">If true, auto reflow will be re-enabled. Use <see cref="StifleSegmentReflow"/> to suppress auto reflow.</param>
        /// <returns></returns>
        public YVS5.dVSP TrackObject(eI6b.FI6j obj, bool resetSegments = true)
        {
            TrackConnectors(obj);
            // Tracks once now and again when the returned state is applied, picking up connectors
            // attached since.
            return new YVS5.dVSP(new rVaK.dVau(() =>
            {
                TrackConnectors(obj);
                if (resetSegments)
                {
                    RestoreAutoReflow();
                }
            }), null);
        }

        /// <summary>
        /// Disables auto reflow for the connectors of the considered objects.
        /// </summary>
        /// <param name="internalConnectors">The recorded connectors whose both ends are considered objects.</param>
        /// <returns>A state that re-enables the auto reflow when applied.</returns>
        public YVS5.dVSP StifleSegmentReflow(out List<Connector> internalConnectors)
        {
            // With no connectors to consider, nothing is disabled and no restoring state is
            // returned.
            if (eVaz.mVap.WV67(Connectors)) { internalConnectors = InternalConnectors; return null; }
            foreach (var obj in x1t7)
            {
                TrackConnectors(obj);
            }
            internalConnectors = InternalConnectors;
            // Only connectors that currently have auto reflow on are disabled, so the returned
            // state re-enables just those and leaves ones already off unchanged.
            var stifledConnectors = eVaz.mVap.lVD1<Connector>(
                eVaz.mVap.CVkx<Connector>(internalConnectors.Concat(ExternalConnectors()), conn => conn.AutoReflowInEditor));
            foreach (var conn in stifledConnectors)
            {
                conn.AutoReflowInEditor = false;
                // Removed so a later RestoreAutoReflow does not turn reflow back on while it is
                // meant to stay off.
                _reflowConnectors.Remove(conn);
            }
            return new YVS5.dVSP(new rVaK.dVau(() =>
            {
                // Runs before the loop, so the stifled connectors end with reflow on whatever was
                // recorded since.
                RestoreAutoReflow();
                foreach (var conn in stifledConnectors)
                {
                    conn.AutoReflowInEditor = true;
                }
            }), null);
        }

        private IEnumerable<Connector> ExternalConnectors()
        {
            return
                eVaz.mVap.CVkx<Connector>(eVaz.mVap.qVk1<Connector>(x1t7), IsExternal);
        }

        private List<Connector> InternalConnectors => eVaz.mVap.lVD1<Connector>(
                eVaz.mVap.CVkx<Connector>(_trackedConnectors, IsInternal));

        /// <summary>
        /// A connector with either end unattached counts as external.
        /// </summary>
        private bool IsInternal(Connector conn) => conn.StartObj != null && conn.EndObj != null && x1t7.Contains(conn.StartObj) && x1t7.Contains(conn.EndObj);

        /// <summary>
        /// Re-enables auto reflow for the internal and external connectors.
        /// </summary>
        public void EnableAutoReflow()
        {
            Connector.JyaT(InternalConnectors.Concat(ExternalConnectors()), true);
        }

        public void TrackConnectors(eI6b.FI6j obj)
        {
            if (!eVaz.mVap.jV7v<Connector>(Connectors))
            {
                return;
            }
            var conns = eVaz.mVap.lVD1<Connector>(global::Quaratia.DocumentModel.Objects.ConnEdit.yylB(Connectors, obj));
            // Every connector found is queued for RestoreAutoReflow, even ones already tracked.
            _reflowConnectors.Add(conns);
            AddConnectorStates(conns);
        }

        public void AddConnectorStates(IEnumerable<Connector> conns)
        {
            // Skips connectors already tracked and, via x1t7, filters against the considered
            // objects, so each connector's state is recorded at most once.
            foreach (var conn in eIpl.DiagramObjectExtensions.ExceptIn<Connector>(eIpl.DiagramObjectExtensions.ExceptObjects<Connector>(conns, _trackedConnectors), x1t7))
            {
                _trackedConnectors.Add(conn);
                L1tu(conn, new global::Quaratia.DocumentModel.Objects.ConnEdit.ConnState(conn));
            }
        }

        public void RestoreAutoReflow()
        {
            Connector.JyaT(_reflowConnectors, true);
            // Cleared so each queued connector is re-enabled by one restore only.
            _reflowConnectors.Clear();
        }

        public void EnableTrackedAutoReflow()
        {
            Connector.JyaT(_trackedConnectors, true);
        }

        private bool IsExternal(Connector conn) => !IsInternal(conn);
    }
}
