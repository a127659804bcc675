/*
 * Holds the attribute values of one SVG element as a name-to-value dictionary and links sets into
 * a parent chain. A lookup that misses locally falls back to the sets above it. AppendParent
 * always attaches at the far end of the chain. ApplyStyle parses one attribute's text into a new
 * set and appends it there, so its entries rank below every set already linked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Linq;


namespace SvgImport.Attributes
{
    public class SvgAttributeSet
    {
        internal Dictionary<string, string> Values;

        internal SvgAttributeSet Parent;

        internal SvgAttributeSet(XElement element)
        {
            Lraj.eraw.uYtZJ6();
            List<XAttribute> attributes = element.Attributes().Where(IsSupportedAttribute).ToList();
            // Keys must be distinct. An attribute with no namespace and one from the namespace
            // checked last in IsSupportedAttribute both key to their local name, so if they share
            // that name, ToDictionary throws ArgumentException.
            Values = attributes.ToDictionary(GetAttributeKey, attribute => attribute.Value);
        }

        /// <summary>
        /// Values stays null here, so it must be assigned before any lookup or SetValue; ApplyStyle
        /// assigns it right away.
        /// </summary>
        internal SvgAttributeSet()
        {
            Lraj.eraw.uYtZJ6();
        }

        public void SetValue(string name, string value)
        {
            Values[name] = value;
        }

        public string GetValue(string name)
        {
            if (Values.TryGetValue(name, out string value))
            {
                return value;
            }

            SvgAttributeSet parent = Parent;
            if (parent != null)
            {
                return parent.GetValue(name);
            }

            return null;
        }

        public string ResolveValue(string name)
        {
            // An own value equal, ignoring case, to a fixed marker string is passed over, and the
            // lookup continues at Parent through GetValue.
            if (Values.TryGetValue(name, out string value)
                && !value.Equals(fraD.xraI.qESJ(316326), StringComparison.OrdinalIgnoreCase))
            {
                return value;
            }

            SvgAttributeSet parent = Parent;
            if (parent != null)
            {
                return parent.GetValue(name);
            }

            return null;
        }

        /// <summary>
        /// Collects matches from this set outward to the root, so the nearest value comes first; an
        /// empty list means no set in the chain has the name.
        /// </summary>
        public List<string> GetAllValues(string name)
        {
            SvgAttributeSet next = this;
            List<string> list = new List<string>();
            while (next != null)
            {
                if (next.Values.TryGetValue(name, out string value))
                {
                    list.Add(value);
                }

                next = next.Parent;
            }

            return list;
        }

        public void AppendParent(SvgAttributeSet parent)
        {
            SvgAttributeSet last = this;
            while (last.Parent != null)
            {
                last = last.Parent;
            }

            last.Parent = parent;
        }

        public void ApplyStyle()
        {
            // The text may come from an ancestor, since GetValue falls back along Parent; blank or
            // missing text leaves the chain unchanged.
            string text = GetValue(fraD.xraI.qESJ(265562));
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            SvgAttributeSet styleSet = new SvgAttributeSet();
            styleSet.Values = erSr.BrSy.pclH(text);
            AppendParent(styleSet);
        }

        private static bool IsSupportedAttribute(XAttribute attribute)
        {
            if (attribute.Name.NamespaceName.Equals(""))
            {
                return true;
            }

            if (attribute.Name.NamespaceName.Contains(fraD.xraI.qESJ(270930)))
            {
                return true;
            }

            return attribute.Name.NamespaceName.Contains(fraD.xraI.qESJ(529642));
        }

        private static string GetAttributeKey(XAttribute attribute)
        {
            // Only names from this namespace keep the namespace URI as a prefix of their key; all
            // other names are keyed by local name alone.
            if (!attribute.Name.NamespaceName.Contains(fraD.xraI.qESJ(270930)))
            {
                return attribute.Name.LocalName;
            }

            return attribute.Name.NamespaceName + attribute.Name.LocalName;
        }
    }
}
