/*
 * Spec edit for screenshots in which the spec is a package Guid. On commit, each preview map is
 * saved and rebuilt unless the screenshot already refers to that package. On rollback, AlterObject
 * puts the saved map back.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace MelsaVan.Transformations
{
    public class ScreenshotTransformation : TransformationBase<Guid, Screenshot>
    {
        private readonly Dictionary<Screenshot, InteractionHost> _previews = new Dictionary<Screenshot, InteractionHost>();

        public ScreenshotTransformation(IEnumerable<Screenshot> screenshots, Guid spec, Func<Screenshot, Guid> makeRef, Action<Screenshot, Guid> applySpec)
            : base(screenshots, spec, makeRef, applySpec)
        {
        }

        public override void Commit()
        {
            foreach (var screenshot in Objects)
            {
                // Saved before any rebuild so that rollback can restore it, and a second commit
                // overwrites it.
                _previews[screenshot] = screenshot.PreviewMap;

                if (Spec == Guid.Empty)
                {
                    screenshot.CreatePreviewMap();
                    continue;
                }

                if (screenshot.ReferredPackageInfo == null)
                {
                    screenshot.CreatePreviewMap();
                    continue;
                }

                // Only here is the existing preview kept: the spec is non-empty, package info is
                // present and the id already matches.
                if (Spec == screenshot.ReferredPackageId)
                {
                    continue;
                }

                screenshot.CreatePreviewMap();
            }
            base.Commit();
        }

        protected override void AlterObject(Screenshot screenshot)
        {
            // The indexer throws if Commit never saved a map for this screenshot.
            screenshot.PreviewMap = _previews[screenshot];
            base.AlterObject(screenshot);
        }
    }
}
