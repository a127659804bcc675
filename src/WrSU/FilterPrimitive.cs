/*
 * Base type for one filter step that reads from an input node and writes to a result node.
 * Subclasses supply their own XML and can reuse WriteReferences for the node attributes.
 */
namespace WrSU
{
    using jrS6;
    using System.Xml.Linq;

    public abstract class FilterPrimitive
    {
        internal FilterNode Input;
        internal FilterNode Result;

        /// <summary>
        /// Links both ways so the node knows this primitive consumes it; a null node throws.
        /// </summary>
        internal void SetInput(FilterNode a)
        {
            this.Input = a;
            a.Consumer = this;
        }

        internal void SetResult(FilterNode a)
        {
            this.Result = a;
            a.Producer = this;
        }

        /// <summary>
        /// Writes only the references that are set, each as a node-name attribute.
        /// </summary>
        protected void WriteReferences(XElement a)
        {
            if (this.Input != null)
            {
                a.Add(this.Input.ToAttribute(fraD.xraI.qESJ(158568)));
            }
            if (this.Result != null)
            {
                a.Add(this.Result.ToAttribute(fraD.xraI.qESJ(533610)));
            }
        }

        public abstract XElement ToXml();
    }
}
