using System;

namespace yFn
{
    /// <summary>
    /// Build C's base for pages, masters and panel states: a package that owns one diagram.
    /// Build A holds the same class as oyUQ.gyUo, build B as DocumentObjectBase.
    /// </summary>
    public abstract class SFf : gzw.qzn
    {
        private pJE.tJh diagram;

        protected SFf(Guid id, Guid packageId) : base(id, packageId)
        {
            diagram = new pJE.tJh(this, new YJv.oJ2[0]);
        }

        public pJE.tJh Diagram
        {
            get { return diagram; }
        }

        public nF8.qFa DiagramObjects
        {
            get { return Diagram.DiagramObjects; }
        }

        public virtual bool CanAnnotate
        {
            get { return true; }
        }

        /// <summary>Disposes the diagram and drops it, then the package itself.</summary>
        public override void Dispose()
        {
            if (Diagram != null)
            {
                Diagram.Dispose();
                diagram = null;
            }
            base.Dispose();
        }
    }
}
