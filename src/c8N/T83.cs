using System;

namespace c8N
{
    /// <summary>
    /// Builds the page fragment of one package of a library document for a drag or a picker, on
    /// the calling thread (readable twin: QuaratiaRP.App.AsyncWork.AsyncWorkOwningDocumentFragment).
    /// When it finishes, the fragment is registered in the drag data under yFn.SFf, where the
    /// editor's drop reads it. The name only picks the fallback fragment kind in the readable
    /// twin, a branch left out here because it compares against a hidden string.
    /// </summary>
    public class T83 : o8I.SynchronousOperation
    {
        private readonly qoX.Dop document;
        private readonly I2Z.b24 data;
        private readonly Guid packageId;
        private yFn.SFf pageFragment;

        public T83(qoX.Dop document, I2Z.b24 data, Guid packageId, string name)
        {
            VxDz.txDm.oWct5B();
            this.document = document;
            this.data = data;
            this.packageId = packageId;
        }

        public yFn.SFf PageFragment
        {
            get { return pageFragment; }
        }

        /// <summary>The drag data the fragment is registered in; null for a picker.</summary>
        public I2Z.b24 PtSQ()
        {
            return data;
        }

        /// <summary>The library document the package comes from.</summary>
        public qoX.Dop BtSE()
        {
            return document;
        }

        protected override void fC6F()
        {
            pageFragment = document.i0do(packageId, true, null, Guid.Empty, null) as yFn.SFf;
        }

        /// <summary>
        /// The fragment is registered before Finished is raised, so handlers find it in the data.
        /// </summary>
        protected override void UC6i(EventArgs e)
        {
            if (data != null)
            {
                data.kvRO(typeof(yFn.SFf), pageFragment);
            }
            base.UC6i(e);
        }
    }
}
