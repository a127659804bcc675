using System;

namespace Wzu
{
    /// <summary>
    /// The half of the stored data that ties it to its package context (zzz.yzm) and to the
    /// object it belongs to (build B's nzb.TzV.cYtm and BYtK).
    /// </summary>
    public partial class ezq
    {
        private readonly zzz.yzm context;

        private pxsC.gxsT storedObject;

        /// <summary>Data read back for context, before the object it belongs to exists.</summary>
        public ezq(zzz.yzm context, Guid id, string typeName) : this(id, typeName)
        {
            this.context = context;
        }

        /// <summary>Data for value, taking its id and the name its type is stored under.</summary>
        public ezq(zzz.yzm context, pxsC.gxsT value) : this(value.EmsJ(), value.TypeName)
        {
            this.context = context;
            storedObject = value;
        }

        /// <summary>The package context the data was saved or loaded with.</summary>
        public zzz.yzm omwB()
        {
            return context;
        }

        /// <summary>The file version the data was written in: its context's.</summary>
        public fXY.SXF smwu()
        {
            return context.JmyK();
        }

        /// <summary>True when the data was written in the 8.1 form (iNq.lN7.gTbq).</summary>
        public bool Tmwm()
        {
            return smwu() == iNq.lN7.gTbq();
        }

        /// <summary>The object the data belongs to.</summary>
        public pxsC.gxsT VmwR()
        {
            return storedObject;
        }

        /// <summary>
        /// Builds the object named by the stored type name, for the package that will own it
        /// (build B's TzV.zYtA/wYt6, A's ProjectObjectReference.ProjectReferenceFactory). One
        /// factory serves every instance and must be set before any data makes its object.
        /// </summary>
        public static Func<ezq, gzw.qzn, pxsC.gxsT> ObjectFactory { get; set; }

        /// <summary>
        /// Makes the object the data belongs to, for document (build B's OYtd, A's
        /// EnsureBlobHasNonEmptyId): a context whose root package id is empty gets a fresh one first,
        /// so the factory never sees an empty package id.
        /// </summary>
        public void CreateObject(gzw.qzn document)
        {
            if (context.jmyG() == Guid.Empty)
            {
                context.zmyE(Guid.NewGuid());
            }
            storedObject = ObjectFactory(this, document);
        }

        /// <summary>Gives the data another id, when its object's id was renewed (build A's SetPkgId).</summary>
        public void SetId(Guid id)
        {
            this.id = id;
        }
    }
}
