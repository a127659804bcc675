/*
 * Holds prefix-to-value mappings read from an element's attributes and links contexts through
 * Parent, so a lookup falls back outward along the chain. Lookup and Resolve check this level
 * first and then ask the parent, while LookupAll gathers matches from every level. Append and
 * ExpandEmbeddedContext attach more contexts at the far end of the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using lLQ0;
using Quaratia.Import;

namespace SvgImport
{
	/// <summary>
	/// A dynamic namespace context. Can be stacked.
	/// </summary>
	public class NamespaceContext
	{
		internal Dictionary<string, string> Namespaces;
		internal NamespaceContext Parent;

		internal NamespaceContext(XElement element)
		{
			// Keeps attributes that have no namespace, or whose namespace name contains either of
			// two fixed strings.
			List<XAttribute> declarations = element.Attributes().Where((XAttribute x) => x.Name.NamespaceName.Equals("") || x.Name.NamespaceName.Contains(ELQe.ULf1(277740)) || x.Name.NamespaceName.Contains(ELQe.ULf1(517522))).ToList();
			// When the namespace contains the first string, the key is the namespace name joined
			// to the local name; otherwise it is the local name alone. ToDictionary throws if two
			// attributes yield the same key.
			Namespaces = declarations.ToDictionary((XAttribute k) => k.Name.NamespaceName.Contains(ELQe.ULf1(277740)) ? (k.Name.NamespaceName + k.Name.LocalName) : k.Name.LocalName, (XAttribute v) => v.Value);
		}

		/// <summary>
		/// Leaves Namespaces null, so the caller must assign it before Set or Lookup, as
		/// ExpandEmbeddedContext does.
		/// </summary>
		internal NamespaceContext()
		{
		}

		public void Set(string prefix, string uri)
		{
			Namespaces[prefix] = uri;
		}

		public string Lookup(string prefix)
		{
			if (!Namespaces.TryGetValue(prefix, out var value))
			{
				return Parent?.Lookup(prefix);
			}
			return value;
		}

		/// <summary>
		/// Unlike Lookup, a local value equal to a fixed string (ignoring case) counts as absent,
		/// and resolution falls through to the parent. The parent then uses plain Lookup, so this
		/// check applies only at this level.
		/// </summary>
		public string Resolve(string prefix)
		{
			if (Namespaces.TryGetValue(prefix, out string value) && !value.Equals(ELQe.ULf1(324262), StringComparison.OrdinalIgnoreCase))
			{
				return value;
			}
			return Parent?.Lookup(prefix);
		}

		/// <summary>
		/// Results run from nearest to outermost, and the list is empty when no level has the
		/// prefix.
		/// </summary>
		public List<string> LookupAll(string prefix)
		{
			NamespaceContext context = this;
			List<string> list = new List<string>();
			while (context != null)
			{
				if (context.Namespaces.TryGetValue(prefix, out string value))
				{
					list.Add(value);
				}
				context = context.Parent;
			}
			return list;
		}

		public void Append(NamespaceContext tail)
		{
			NamespaceContext context = this;
			while (true)
			{
				if (context.Parent == null)
				{
					context.Parent = tail;
					break;
				}
				context = context.Parent;
			}
		}

		public void ExpandEmbeddedContext()
		{
			// The value is looked up through the whole chain. Its parsed entries are appended
			// last, so any existing mapping for a prefix wins over an embedded one.
			string encoded = Lookup(ELQe.ULf1(272372));
			if (string.IsNullOrWhiteSpace(encoded))
			{
				return;
			}
			NamespaceContext context = new NamespaceContext
			{
				Namespaces = global::Quaratia.Import.QuaratiaXmlHandler.ParseStyle(encoded)
			};
			Append(context);
		}
	}
}
