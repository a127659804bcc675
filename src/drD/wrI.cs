/*
 * Wraps an annotation source and exposes its field names, values and texts, along with an optional
 * image and footnote fixed at construction. Dgq builds the nested te6 variant, which has only an
 * image, a null source and an empty footnote, and returns no field names and empty text.
 */
using System.Collections.Generic;
using iJ;
using XRB = AnnotationModel.Annotation;
using qrw;

namespace drD
{
	public class wrI : urW
	{
        private readonly ao image;
        private readonly string footnote;

        public ao hgY()
        {
            return image;
        }

        public string Footnote
        {
            get { return footnote; }
        }

        internal wrI(XRB source, ao image = null, string footnote = null)
            : base(source)
        {
            this.image = image;
            this.footnote = footnote;
        }

        /// <summary>
        /// Names are yielded lazily in the order the source's field set gives them.
        /// </summary>
        public virtual IEnumerable<string> tFKn()
        {
            foreach (var field in sgZ<XRB>().GetFieldSet().bn6t())
            {
                yield return field.Name;
            }
        }

        public bool fg7(string name)
        {
            return sgZ<XRB>().d2bC(name);
        }

        public object AgG(string name)
        {
            return sgZ<XRB>().GetValue(name);
        }

        public virtual string TFKJ(string name)
        {
            return sgZ<XRB>().GetText(name);
        }

        /// <summary>
        /// Answers true for every name without consulting the source, unlike fg7.
        /// </summary>
        public bool JgO(string name)
        {
            return true;
        }

        public bool pg2()
        {
            return l50.i5Q.Text(sgZ<XRB>().StaticFields);
        }

        public bool wgg()
        {
            return l50.i5Q.Ix(sgZ<XRB>().StaticFields);
        }

        /// <summary>
        /// The argument is cast to ao, so an object of any other non-null type throws
        /// InvalidCastException.
        /// </summary>
        public static wrI Dgq(object image)
        {
            return new te6((ao)image);
        }

        /// <summary>
        /// Only tFKn and TFKJ are overridden; the other members still read through
        /// sgZ&lt;XRB&gt;().
        /// </summary>
        private class te6 : wrI
        {
            public te6(ao image)
                : base(null, image, "")
            {
            }

            public override IEnumerable<string> tFKn()
            {
                return new string[0];
            }

            public override string TFKJ(string name)
            {
                return "";
            }
        }
	}
}
