/*
 * Tracks the connectors attached to edited objects so their state can be restored and their
 * segments rebuilt. nvyo reads the connectors for an object from the panel in Lvy2 and queues them
 * in pendingConnectors. It then passes them to yvy8, which records one ConnState per connector in
 * savedConnectors. cvyZ and UvyC take these snapshots and return disposable actions that later
 * rebuild the pending segments. UvyC also turns auto reflow off until its action is disposed. Lvy2
 * is read by every snapshot but is never assigned in this class.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;

namespace Lhv
{
    /// <summary>
    /// 编辑图元时保存并恢复相关连线状态的编辑器。
    /// </summary>
    public abstract class Hh2 : ObjectEdits.ObjectStateEdit
    {
        /// <summary>
        /// 面板中的连线。
        /// </summary>
        protected Jr9.brh<Connector> Lvy2;
        /// <summary>
        /// 已经保存状态的连线。
        /// </summary>
        private readonly Jr9.brh<Connector> savedConnectors;
        /// <summary>
        /// 等待重新初始化线段的连线。
        /// </summary>
        private readonly Jr9.brh<Connector> pendingConnectors;

        protected Hh2(IEnumerable<YJv.oJ2> objects, bool flag = false) : base(objects, flag)
        {
            // Both sets start empty. Connectors enter them only through nvyo and yvy8.
            savedConnectors = new Jr9.brh<Connector>();
            pendingConnectors = new Jr9.brh<Connector>();
        }

        /// <summary>
        /// 保存图元相关连线的状态（移动之前使用）。
        /// </summary>
        /// <param name="obj">要保存的图元。</param>
        /// <param name="resetSegments">执行命令时是否重新初始化连线的线段。</param>
        /// <returns>命令。</returns>
        public Disposables.DisposableAction cvyZ(YJv.oJ2 obj, bool resetSegments = true)
        {
            // Taking the snapshot before the move keeps the pre-edit state, because yvy8 ignores
            // later snapshots of a connector it has already saved.
            nvyo(obj);

            return new Disposables.DisposableAction(() =>
            {
                // Runs again at disposal to pick up connectors attached to obj after the first
                // call. Connectors that are already saved keep their old state, but they are
                // queued for rebuilding again.
                nvyo(obj);

                if (resetSegments)
                {
                    // 清空旧的连接线段格式
                    Cvyd();
                }
            }, null);
        }

        /// <summary>
        /// 保存所有图元相关连线的状态（移动之后使用）。
        /// </summary>
        /// <param name="connectors">导出的连接线。</param>
        /// <returns>命令。</returns>
        public Disposables.DisposableAction UvyC(out List<Connector> connectors)
        {
            // When qTOt holds for Lvy2, nothing is snapshotted and null is returned, so callers
            // must allow a null action. connectors still receives the inner connectors saved so
            // far.
            if (Wgh.zgc.qTOt(Lvy2))
            {
                connectors = GetSavedInnerConnectors();
                return null;
            }

            foreach (var obj in ObjectIds)
            {
                // 先保存每个图元相关连线的状态。
                nvyo(obj);
            }

            // 取得两端都连接到编辑中图元的已保存连线。
            connectors = GetSavedInnerConnectors();

            // Only inner saved connectors and outer edited connectors that have auto reflow on are
            // switched off. Removing them from pendingConnectors keeps Cvyd from rebuilding them.
            var stifleReflow = (from conn in connectors.Concat(GetOuterConnectors())
                where conn.AutoReflowInEditor
                select conn).ToList();

            foreach (var conn in stifleReflow)
            {
                conn.AutoReflowInEditor = false;
                pendingConnectors.Remove(conn);
            }

            return new Disposables.DisposableAction(() =>
            {
                // Pending segments are rebuilt before auto reflow is switched back on, so the
                // connectors in stifleReflow are not rebuilt here.
                Cvyd();

                foreach (var conn in stifleReflow)
                {
                    conn.AutoReflowInEditor = true;
                }
            }, null);
        }

        /// <summary>
        /// 获取编辑中图元里所有符合 <see cref="IsOuterConnector"/> 的 <see cref="Connector"/> 。
        /// </summary>
        /// <returns>获取的连接线。</returns>
        private IEnumerable<Connector> GetOuterConnectors()
        {
            // Outer means a connector that ATu5 returns for ObjectIds whose two ends are not both
            // edited objects, and this includes connectors with a null end.
            return from conn in Wgh.zgc.ATu5<Connector>(ObjectIds)
                where IsOuterConnector(conn)
                select conn;
        }

        /// <summary>
        /// 获取 <see cref="savedConnectors"/> 中所有符合 <see cref="IsInnerConnector"/> 的 <see cref="Connector"/> 。
        /// </summary>
        /// <returns>获取的连接线。</returns>
        private List<Connector> GetSavedInnerConnectors()
        {
            return (from conn in savedConnectors
                    where IsInnerConnector(conn)
                    select conn).ToList();
        }

        /// <summary>
        /// 确定连线的两端是否都连接到编辑中的图元。
        /// </summary>
        /// <param name="conn">要判断的连接线。</param>
        /// <returns>如果连接线两端都与编辑中的图元相连，则为 <c>true</c> ，否则为 <c>false</c> 。</returns>
        private bool IsInnerConnector(Connector conn)
        {
            // Example: a connector from an edited shape to an unedited one, or one whose EndObj is
            // null, is outer, not inner.
            return conn.StartObj != null && conn.EndObj != null
                && ObjectIds.Contains(conn.StartObj) && ObjectIds.Contains(conn.EndObj);
        }

        /// <summary>
        /// 刷新线段。
        /// </summary>
        public void hvy7()
        {
            // Rebuilds the inner saved connectors and the outer edited connectors, and leaves
            // pendingConnectors unchanged.
            Connector.BatchInitializeSegments(GetSavedInnerConnectors().Concat(GetOuterConnectors()), true);
        }

        /// <summary>
        /// 仅保存线段。
        /// </summary>
        /// <param name="obj">要保存的图元。</param>
        public void nvyo(YJv.oJ2 obj)
        {
            if (!Wgh.zgc.tTqa(Lvy2))
            {
                return;
            }

            var conns = (from conn in Quaratia.DocumentModel.Objects.ConnEdit.yylB(Lvy2, obj)
                         select conn).ToList();

            // A connector is queued even if it is already saved, so Cvyd still rebuilds it. Its
            // saved ConnState is not replaced.
            pendingConnectors.UnionWith(conns);

            yvy8(conns);
        }

        /// <summary>
        /// 保存连接线的属性。
        /// </summary>
        /// <param name="connectors">要保存的所有连接线。</param>
        public void yvy8(IEnumerable<Connector> connectors)
        {
            // Skips connectors that are already saved and connectors that are themselves among the
            // edited objects, so each connector gets one ConnState, taken from its first snapshot.
            foreach (var conn in LJz.DiagramObjectExtensions.ExceptList<Connector>(LJz.DiagramObjectExtensions.ExceptObjects<Connector>(connectors, savedConnectors), ObjectIds))
            {
                savedConnectors.Add(conn);
                Hvt5(conn, new Quaratia.DocumentModel.Objects.ConnEdit.ConnState(conn));
            }
        }

        /// <summary>
        /// 重新初始化等待中连线的线段，并清空等待列表。
        /// </summary>
        public void Cvyd()
        {
            Connector.BatchInitializeSegments(pendingConnectors, true);
            // Clearing the queue means a later Cvyd rebuilds only connectors queued after this
            // point.
            pendingConnectors.Clear();
        }

        /// <summary>
        /// 将连线进行刷新。
        /// </summary>
        public void ovy9()
        {
            // Unlike Cvyd, this rebuilds every saved connector and does not touch the pending
            // queue.
            Connector.BatchInitializeSegments(savedConnectors, true);
        }

        /// <summary>
        /// 确定连线是否不是两端都连接到编辑中的图元。
        /// </summary>
        /// <param name="conn">要判断的连接线。</param>
        /// <returns>如果连接线不是两端都连接到编辑中的图元，则为 <c>true</c> ，否则为 <c>false</c> 。</returns>
        private bool IsOuterConnector(Connector conn)
        {
            return !IsInnerConnector(conn);
        }
    }
}
