using System;
using System.Collections.Generic;
using System.Linq;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Base class for actions that reference one or more diagram object paths.
    /// </summary>
    public abstract partial class IxDiagramObjectPathsAction : IxAction
    {
        private readonly List<DiagramObjectPath> _versionedDiagramObjectPaths;

        protected IxDiagramObjectPathsAction(gzw.qzn page) : base(page)
        {
            _versionedDiagramObjectPaths = new List<DiagramObjectPath>();
        }

        protected IxDiagramObjectPathsAction(gzw.qzn page, Guid id) : base(page, id)
        {
            _versionedDiagramObjectPaths = new List<DiagramObjectPath>();
        }

        /// <summary>The widgets referenced in this action.</summary>
        public virtual IEnumerable<DiagramObjectPath> DiagramObjectPaths
        {
            get { return _versionedDiagramObjectPaths; }
        }

        public IEnumerable<DiagramObjectPath> ActualDiagramObjectPaths
        {
            get
            {
                return DiagramObjectPaths.Select(GetActualPath);
            }
        }

        public override IEnumerable<ActionInfo> GetActionInfos()
        {
            for (int i = 0; i < _versionedDiagramObjectPaths.Count; i++)
            {
                yield return GetInfo(i);
            }
        }

        /// <summary>
        /// The item id comes from the path's position, so removing a path shifts the ids of every
        /// later path.
        /// </summary>
        private DummyActionInfo GetInfo(int index)
        {
            Guid txId = BaseTargetId(index);

            return new DummyActionInfo(Vmsi(), txId);
        }

        public override DiagramObjectPath GetPathFromInfoId(Guid id)
        {
            for (int i = 0; i < _versionedDiagramObjectPaths.Count; i++)
            {
                Guid itemId = BaseTargetId(i);
                if (id == itemId)
                {
                    return _versionedDiagramObjectPaths[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Paths are compared with !=, so a match depends on how DiagramObjectPath defines that
        /// operator; Guid.Empty means not found.
        /// </summary>
        public override Guid GetInfoIdFromPath(DiagramObjectPath path)
        {
            for (int i = 0; i < _versionedDiagramObjectPaths.Count; i++)
            {
                if (_versionedDiagramObjectPaths[i] != path) continue;
                return BaseTargetId(i);
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Duplicates are ignored, and OnActionChanged runs only when the list really changed.
        /// </summary>
        public virtual void AddPath(DiagramObjectPath path)
        {
            if (!ContainsPath(path))
            {
                _versionedDiagramObjectPaths.Add(path);
                OnActionChanged();
            }
        }

        /// <summary>
        /// The info is built after removal, so it uses the id now held by the removed index; for
        /// the last path that index lies past the end.
        /// </summary>
        public virtual ActionInfo RemovePath(DiagramObjectPath path)
        {
            int i = _versionedDiagramObjectPaths.IndexOf(path);
            if (i < 0) return null;
            _versionedDiagramObjectPaths.RemoveAt(i);
            OnActionChanged();
            return GetInfo(i);
        }

        public virtual ActionInfo SelectPath(DiagramObjectPath path)
        {
            int index = _versionedDiagramObjectPaths.IndexOf(path);
            if (index < 0) return null;
            return GetInfo(index);
        }

        /// <summary>
        /// Drops the path of the info with the given id; derived actions drop their own entry first.
        /// What removeEmptyParents once did here is not known in this tree.
        /// </summary>
        public override void DeleteActionInfo(Guid infoId, bool removeEmptyParents = false)
        {
            var path = GetPathFromInfoId(infoId);
            if (path != null) RemovePath(path);
        }

        /// <summary>
        /// Adds the owner's path (the resolved "this widget" placeholder) and returns its info, so
        /// the action keeps one entry; the derived info-map actions do the same with their maps.
        /// </summary>
        public override pxsC.gxsT AddActionInfoWithDummyPath()
        {
            var path = GetActualPath(DiagramObjectPath.e0Bz(Vmsi()));
            AddPath(path);
            return SelectPath(path);
        }

        /// <summary>
        /// A null newPath only removes oldPath. When newPath is already present, OnActionChanged still runs
        /// if oldPath was removed. A replacement is appended at the end rather than put in
        /// oldPath's place.
        /// </summary>
        public override void ReplacePath(DiagramObjectPath oldPath, DiagramObjectPath newPath)
        {
            bool wasRemoved = (_versionedDiagramObjectPaths.Remove(oldPath));
            if (newPath != null)
            {
                if (ContainsPath(newPath))
                {
                    if (wasRemoved)
                        OnActionChanged();
                    return;
                }
                _versionedDiagramObjectPaths.Add(newPath);
                OnActionChanged();
            }
            else if (wasRemoved)
            {
                OnActionChanged();
            }
        }

        public override bool ContainsPath(DiagramObjectPath path)
        {
            return DiagramObjectPaths.Contains(path);
        }

        public override IEnumerable<DiagramObjectPath> GetDiagramObjectPaths()
        {
            return DiagramObjectPaths;
        }

        /// <summary>
        /// The list is registered before it is filled, so the filling relies on CszB keeping
        /// this same list instance.
        /// </summary>
        public override void CommitObjectData()
        {
            base.CommitObjectData();

            var values = new yz5.Azg();
            Lmsk().CszB("diagramObjectPaths", values);
            foreach (DiagramObjectPath path in DiagramObjectPaths)
            {
                values.Add(new hzT.FzG(path));
            }
        }

        /// <summary>
        /// Loaded paths are appended to whatever the list already holds, with no duplicate check.
        /// </summary>
        public override void LoadObjectData()
        {
            base.LoadObjectData();

            foreach (var value in (yz5.Azg)Lmsk().Vszu("diagramObjectPaths"))
                _versionedDiagramObjectPaths.Add((DiagramObjectPath)((Uz4.TzL)value).vCE1());
        }
    }
}
