/*
 * Tracks connectors linked to the objects in cqrx, passing each new one's ConnState to Nqrd once,
 * and re-initializes their segments when an operation ends. UqGR looks up an object's connectors
 * in NqGJ, queues them in _resetConns and hands them to tqGi, which adds unseen ones to
 * _trackedConns. QqGE and BqGe record connectors before an operation and return a DisposableAction
 * that records again and resets segments. BqGe also turns off AutoReflowInEditor on affected
 * connectors until disposal.
 */
namespace bcF
{
    public abstract class Fc1 : Quaratia8.ObjectStateEdit
    {
        /// <summary>
        /// Connector pool that UqGR searches. It is never assigned in this class.
        /// </summary>
        protected BGc.IGt<Quaratia.DocumentModel.Objects.Connector> NqGJ;

        /// <summary>
        /// Connectors whose state has already gone to Nqrd. Membership keeps a connector from being
        /// recorded twice.
        /// </summary>
        private readonly BGc.IGt<Quaratia.DocumentModel.Objects.Connector> _trackedConns;
        /// <summary>
        /// Connectors queued for the segment reset in FqG3. UqGR adds to it and FqG3 empties it.
        /// </summary>
        private readonly BGc.IGt<Quaratia.DocumentModel.Objects.Connector> _resetConns;

        protected Fc1(System.Collections.Generic.IEnumerable<FRF.sR1> objs, bool noMarkerAdorner = false)
            : base(objs, noMarkerAdorner)

        {
            _trackedConns = new BGc.IGt<Quaratia.DocumentModel.Objects.Connector>();
            _resetConns = new BGc.IGt<Quaratia.DocumentModel.Objects.Connector>();
        }

        /// <summary>
        /// Records now and again on disposal, so connectors linked during the operation are also
        /// caught. With resetSegments false, the queued reset waits for a later FqG3.
        /// </summary>
        public Disposal.DisposableAction QqGE(FRF.sR1 obj, bool resetSegments = true)
        {
            UqGR(obj);
            return new Disposal.DisposableAction(() =>
            {
                UqGR(obj);
                if (resetSegments)
                {
                    FqG3();
                }
            }, null);
        }

        public Disposal.DisposableAction BqGe(out System.Collections.Generic.List<Quaratia.DocumentModel.Objects.Connector> oldAuto)
        {
            // When g21B accepts NqGJ, nothing is recorded and null is returned, so callers must
            // allow a null result. oldAuto is still filled.
            if (FHt.jHD.g21B(NqGJ))
            {
                oldAuto = GetAttachedConns();
                return null;
            }

            foreach (var obj in cqrx)
            {
                UqGR(obj);
            }
            oldAuto = GetAttachedConns();

            // Example: a tracked connector with both ends selected and a selected connector with
            // one end outside. Only those with AutoReflowInEditor true are kept, so disposal
            // re-enables only what was on.
            var stifleReflow = FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.Connector>(
                FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.Connector>(
                    System.Linq.Enumerable.Concat<Quaratia.DocumentModel.Objects.Connector>(oldAuto, GetDetachedConns()),
                    c => c.AutoReflowInEditor));
            foreach (var conn in stifleReflow)
            {
                conn.AutoReflowInEditor = false;
                // Taking them out of the queue keeps the FqG3 in the disposal from resetting these
                // connectors' segments.
                _resetConns.Remove(conn);
            }

            return new Disposal.DisposableAction(() =>
            {
                FqG3();
                foreach (var conn in stifleReflow)
                {
                    conn.AutoReflowInEditor = true;
                }
            }, null);
        }

        private System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Connector> GetDetachedConns()
        {
            return FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.Connector>(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(cqrx), IsNotAttachedToSelection);
        }

        private System.Collections.Generic.List<Quaratia.DocumentModel.Objects.Connector> GetAttachedConns()
        {
            return FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.Connector>(FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.Connector>(_trackedConns, IsAttachedToSelection));
        }

        private bool IsAttachedToSelection(Quaratia.DocumentModel.Objects.Connector a)
        {
            // A connector with a null start or end never counts as attached, so
            // IsNotAttachedToSelection accepts it.
            if (a.StartObj != null && a.EndObj != null)
            {
                return cqrx.Contains(a.StartObj) && cqrx.Contains(a.EndObj);
            }
            return false;
        }
        public void VqGl()
        {
            Quaratia.DocumentModel.Objects.Connector.BatchInitializeSegments(System.Linq.Enumerable.Concat<Quaratia.DocumentModel.Objects.Connector>(GetAttachedConns(), GetDetachedConns()), true);
        }

        public void UqGR(FRF.sR1 obj)
        {
            if (FHt.jHD.L2ec<Quaratia.DocumentModel.Objects.Connector>(NqGJ))
            {
                var list = FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.Connector>(Quaratia.DocumentModel.Objects.ConnEdit.GetConnsForObj(NqGJ, obj));
                _resetConns.Add(list);
                tqGi(list);
            }
        }

        public void tqGi(System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Connector> conns)
        {
            // Skips connectors already tracked and connectors that are themselves in cqrx. Each
            // outside connector's ConnState is therefore captured at first sight only.
            foreach (var conn in CRj.LogicExtensions.Without<Quaratia.DocumentModel.Objects.Connector>(CRj.LogicExtensions.ExceptObjects<Quaratia.DocumentModel.Objects.Connector>(conns, _trackedConns), cqrx))
            {
                _trackedConns.Add(conn);
                Nqrd(conn, new Quaratia.DocumentModel.Objects.ConnEdit.ConnState(conn));
            }
        }

        public void FqG3()
        {
            Quaratia.DocumentModel.Objects.Connector.BatchInitializeSegments(_resetConns, true);
            _resetConns.Clear();
        }

        /// <summary>
        /// Unlike FqG3, this covers every tracked connector and leaves both sets unchanged.
        /// </summary>
        public void hqGF()
        {
            Quaratia.DocumentModel.Objects.Connector.BatchInitializeSegments(_trackedConns, true);
        }

        private bool IsNotAttachedToSelection(Quaratia.DocumentModel.Objects.Connector a)
        {
            return !IsAttachedToSelection(a);
        }
    }
}
