/*
 * Refers to a shape by a Guid id and may also hold its QO0k shape data and a jODF maintained blob.
 * Built from an RORG, it wraps the blob in a new QO0k and takes the blob's bORZ() id. Built from a
 * QO0k, it takes RO04(). Built from an id alone, it leaves the shape data null.
 */
using System;
using BODs;
using EO07;
using jO6I;
using wORE;

namespace nOuU
{
    public class ShapeReference : xO6V
    {
        jODF maintainedBlob;
        Guid repoId;
        QO0k shapeData;

        public ShapeReference(Guid id)
        {
            SetId(id);
        }

        public ShapeReference(RORG o)
        {
            SetConnectedBlobToProj(new QO0k(o));
            SetId(o.bORZ());
        }

        public ShapeReference(QO0k shapeData)
        {
            this.SetConnectedBlobToProj(shapeData);
            SetId(shapeData.RO04());
        }

        public Guid GetId()
        {
            return repoId;
        }

        void SetId(Guid id)
        {
            this.repoId = id;
        }

        /// <summary>
        /// These internal setters let code in the same assembly change the id or the shape data
        /// after construction, each without touching the other.
        /// </summary>
        internal void UnsafeSetId(Guid id)
        {
            SetId(id);
        }

        public void SetMaintainedBlob(jODF b)
        {
            this.maintainedBlob = b;
        }

        public QO0k GetShapeData()
        {
            return shapeData;
        }

        void SetConnectedBlobToProj(QO0k shapeData)
        {
            this.shapeData = shapeData;
        }

        internal void Unsafe_SetConnectedBlobToProj(QO0k shapeData)
        {
            SetConnectedBlobToProj(shapeData);
        }

        // Build A's names for GetShapeData, GetId and UnsafeSetId, which its callers
        // (OOa2.PackageContext) use.
        public QO0k mOus() => GetShapeData();

        public Guid MOuq() => GetId();

        internal void oOuO(Guid id) => UnsafeSetId(id);
    }
}
