using System;
using System.Collections.Generic;
using DiagramObjectCollection = global::nF8.qFa;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// DiagramObjectContainers store DiagramObjects.
    /// </summary>
    public abstract class DiagramObjectContainer : DiagramObject, IDiagramObjectContainer
    {
        readonly DiagramObjectCollection diagramObjects;

        protected DiagramObjectContainer(DocumentContext context, string objectTypeName = null,
            bool isReferenceToDifferentObject = false) : base(context, objectTypeName, isReferenceToDifferentObject)
        {
            diagramObjects = new DiagramObjectCollection();
            // Handlers are attached right after the collection exists so that every inserted child
            // gets its container set.
            AttachEvents();
        }

        protected DiagramObjectContainer(gzw.qzn context, Guid useSpecificGuid)
            : base(context, useSpecificGuid)
        {
            diagramObjects = new DiagramObjectCollection();
            AttachEvents();
        }

        public DiagramObjectCollection DiagramObjects
        {
            get { return diagramObjects; }
        }

        public override IEnumerable<DiagramObjectNode> SubObjects
        {
            get { return DiagramObjects.IntoSubObjects(); }
        }

        public override void Dispose()
        {
            // Handlers are detached before the children are disposed, so that disposal does not
            // call back into this container.
            DetachEvents();
            DiagramObjects.Dispose();
            base.Dispose();
        }

        internal override void PrepareClone(bool forUndoRedo = true, bool cloneSubObjects = true)
        {
            // Children are prepared before the base so that they are ready when this object is
            // cloned.
            if (cloneSubObjects){
                foreach (var subObject in DiagramObjects)
                    subObject.PrepareClone(forUndoRedo, true);
            }
            base.PrepareClone(forUndoRedo, cloneSubObjects);
        }

        public override void Accept(DiagramObjectVisitor visitor)
        {
            if (visitor.VisitSubObjects){
                // Children are visited before the container itself.
                foreach (var subObject in DiagramObjects.IntoSubObjects())
                    subObject.Accept(visitor);
            }
            base.Accept(visitor);
        }

        #region events

        private void AttachEvents()
        {
            DiagramObjects.w0Wp(itemInserted);
            DiagramObjects.m0Wj(itemRemoved);
        }

        private void DetachEvents()
        {
            DiagramObjects.Y0WX(itemInserted);
            DiagramObjects.a0WL(itemRemoved);
        }

        private void itemInserted(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            // Insertion makes this container the child's owner; removal clears it.
            e.Value.p0TN(this);
            NotifyObjectChanged(false, false);
        }

        private void itemRemoved(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            e.Value.p0TN(null);
            NotifyObjectChanged(false, false);
        }

        #endregion

        protected virtual bool SaveObjects{ get { return true; }}

        public override JObject SerializeToJson(bool includePrivate = true)
        {
            var obj = base.SerializeToJson(includePrivate);
            var document = GetDocument();
            var project = document?.GetProject();
            // When the project does not save sub objects, only the container's own data is
            // written; without a document or project the children are always written.
            if (project != null && !project.ShouldSaveSubObjects()){
                return obj;
            }
            foreach (var subObject in DiagramObjects)
                obj = obj.Combine(subObject.SerializeToJson(includePrivate), true);
            return obj;
        }
    }
}
