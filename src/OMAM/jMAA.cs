using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace OMAM
{
    /// <summary>
    /// The attributes of an SVG element with the sets merged into it (class styles, the parent's
    /// set). A lookup takes the element's own value first, then each merged set in the order it
    /// was merged.
    /// </summary>
    public class jMAA
    {
        public Dictionary<string, string> IMAT = new Dictionary<string, string>();

        private readonly List<jMAA> merged = new List<jMAA>();

        public jMAA()
        {
        }

        /// <summary>
        /// Takes every attribute of the element under its local name.
        /// </summary>
        public jMAA(XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                IMAT[attribute.Name.LocalName] = attribute.Value;
            }
        }

        /// <summary>
        /// Spreads the declarations of the style attribute over the attributes; a declaration
        /// replaces an attribute of the same name.
        /// </summary>
        public void UMAH()
        {
            if (!IMAT.TryGetValue("style", out string style))
            {
                return;
            }
            foreach (KeyValuePair<string, string> declaration in global::Quaratia.Import.QuaratiaXmlHandler.ParseStyle(style))
            {
                IMAT[declaration.Key] = declaration.Value;
            }
        }

        /// <summary>
        /// Adds a set that is searched after this one and every set merged before it.
        /// </summary>
        public void lMA9(jMAA other)
        {
            merged.Add(other);
        }

        public void wMAq(string name, string value)
        {
            IMAT[name] = value;
        }

        /// <summary>
        /// The first value found for name, or null.
        /// </summary>
        public string YMAL(string name)
        {
            if (IMAT.TryGetValue(name, out string value))
            {
                return value;
            }
            foreach (jMAA set in merged)
            {
                value = set.YMAL(name);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Like YMAL, but an own value of "inherit" passes the lookup on to the later sets, which
        /// are read with YMAL (B's SvgAttributeSet.ResolveValue, C's uxaA.nWa3).
        /// </summary>
        public string UMAF(string name)
        {
            if (IMAT.TryGetValue(name, out string value) && !string.Equals(value, "inherit", StringComparison.OrdinalIgnoreCase))
            {
                return value;
            }
            foreach (jMAA set in merged)
            {
                value = set.YMAL(name);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Every value found for name, this set's first.
        /// </summary>
        public List<string> nMAs(string name)
        {
            var values = new List<string>();
            if (IMAT.TryGetValue(name, out string value))
            {
                values.Add(value);
            }
            foreach (jMAA set in merged)
            {
                values.AddRange(set.nMAs(name));
            }
            return values;
        }
    }
}
