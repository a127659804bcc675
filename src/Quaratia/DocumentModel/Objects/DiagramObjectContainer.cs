/*
 * Base for diagram objects that own a collection of child objects and keep each child linked back
 * to its container. The constructor creates the collection and subscribes to its insert and remove
 * events. On insert the handler passes the container to the child's p0TN, and on removal it passes
 * null; both handlers then call k0hw(false). Dispose unsubscribes before disposing the collection
 * and then the base object.
 */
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

        public override IEnumerable<Gxd9.MxdE> SubObjects
        {
            get { return DiagramObjects; }
        }

        public override void Dispose()
        {
            // Detaching comes before disposing the collection, so no handler of this container
            // stays attached to it.
            DetachEvents();
            DiagramObjects.Dispose();
            base.Dispose();
        }

        #region events

        private void AttachEvents()
        {
            // The same method groups are passed here and in DetachEvents; equal delegates let the
            // later removal find and drop them.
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
            e.Value.p0TN(this);
            k0hw(false);
        }

        private void itemRemoved(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            e.Value.p0TN(null);
            k0hw(false);
        }

        #endregion

        protected virtual bool SaveObjects{ get { return true; }}
    }
}
