/*
 * Specializes the value-setting edit for Screenshot Guids and keeps each screenshot's preview in
 * step. Commit saves every PreviewMap and regenerates it, and only then does the base set the new
 * Guid. The restore path calls UpdateObject, which puts the saved preview back.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using F1Q5;
using JVaR;
using LVaf;
using TycJ;

namespace t1f1
{
    public class S1fy : s1QR<Guid, Screenshot>
    {
        private readonly Dictionary<Screenshot, pyc8> previewMaps = new Dictionary<Screenshot, pyc8>();

        public S1fy(IEnumerable<Screenshot> objects, Guid targetId, gVah<Screenshot, Guid> propId, kVa7<Screenshot, Guid> setId) : base(objects, targetId, propId, setId)
        {
        }

        public override void Commit()
        {
            foreach (var s in Objects)
            {
                // The preview is saved before CreatePreviewMap() runs, so undo can put it back.
                previewMaps[s] = s.PreviewMap;
                // The preview is kept only for a non-empty target that equals ReferredPackageId
                // with package info present; for example, an empty Guid always regenerates.
                if (TargetId == Guid.Empty || s.ReferredPackageInfo == null || TargetId != s.ReferredPackageId)
                    s.CreatePreviewMap();
            }

            base.Commit();
        }

        protected override void UpdateObject(Screenshot obj)
        {
            // previewMaps is filled only in Commit, so this indexer throws KeyNotFoundException
            // for a screenshot that was not committed.
            obj.PreviewMap = previewMaps[obj];
            base.UpdateObject(obj);
        }
    }
}
