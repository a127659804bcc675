/*
 * Applies one shared value to a list of objects as an undoable edit. The constructor records each
 * object's current value through referenceSpec. Commit applies Spec to every object, and RollBack
 * restores the recorded per-object values, then calls AlterObject for each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using ObjectEditOperation = MelsaVanLib.Edits.CommandEditBase;
using AxObject = YJv.oJ2;
using InstrumentedObject = gzw.qzn;

namespace MelsaVan.Transformations
{
    public class TransformationBase<P0, T> : ObjectEditOperation where T : AxObject
    {
        /// <summary>
        /// The list is copied once in the constructor, so later changes to the source sequence do
        /// not affect this edit.
        /// </summary>
        private readonly List<T> _objects;
        protected readonly P0 Spec;
        private readonly Dictionary<T, P0> _previewSpecs = new Dictionary<T, P0>();
        private readonly Action<T, P0> _applySpec;

        protected List<T> Objects
        {
            get { return _objects; }
        }

        public TransformationBase(IEnumerable<T> objects, P0 spec, Func<T, P0> referenceSpec, Action<T, P0> applySpec)
        {
            _objects = objects.ToList();
            Spec = spec;
            _applySpec = applySpec;
            // The capture runs at construction, so these are the values from before any Commit and
            // are what RollBack restores.
            foreach (var screenshot in Objects)
            {
                _previewSpecs[screenshot] = referenceSpec(screenshot);
            }
        }

        public override void Commit()
        {
            foreach (var item in Objects)
            {
                _applySpec(item, Spec);
            }
            base.Commit();
        }

        public override void RollBack()
        {
            foreach (var item in Objects)
            {
                // Each item is restored before its AlterObject hook runs, so overrides see the
                // restored value.
                _applySpec(item, _previewSpecs[item]);
                AlterObject(item);
            }
            base.RollBack();
        }

        protected virtual void AlterObject(T item)
        {
        }

        public override IEnumerable<AxObject> GetObjectsToSelect(bool followingEdit = false)
        {
            if (IsNotCurrentState && CanRollBack)
            {
                return null;
            }
            return Objects;
        }

        public override IEnumerable<InstrumentedObject> EditedOuterObjects
        {
            get
            {
                // First() throws on an empty list, and only the first object's outer object is
                // yielded, however many objects were edited.
                yield return Objects.First().qCEh();
            }
        }
    }
}
