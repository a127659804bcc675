/*
 * Holds an element's attributes as a string map, with a chain of parents for inherited lookup.
 * aWak walks up the chain until it finds the key. nWa3 also defers when the local value matches a
 * given string. sWa1 gathers every value, nearest first. HWaK and AWaQ add new ancestors at the
 * far end of the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace dxaQ
{
	public class uxaA
	{
		internal uxaA(XElement element)
		{
			// Keeps only attributes with no namespace or with a namespace that contains either
			// bJku string. For the first string the key is namespace plus local name; otherwise it
			// is the local name alone. ToDictionary throws ArgumentException if two kept
			// attributes give the same key.
			List<XAttribute> list = (from x in element.Attributes()
			where x.Name.NamespaceName.Equals("") || x.Name.NamespaceName.Contains(wxDc.FxDB.bJku(271280)) || x.Name.NamespaceName.Contains(wxDc.FxDB.bJku(529720))
			select x).ToList<XAttribute>();
			this.cWaG = list.ToDictionary((XAttribute k) => k.Name.NamespaceName.Contains(wxDc.FxDB.bJku(271280)) ? (k.Name.NamespaceName + k.Name.LocalName) : k.Name.LocalName, (XAttribute v) => v.Value);
		}

		/// <summary>
		/// Leaves cWaG null, so it must be assigned before any lookup or store, as AWaQ does for
		/// the parent it creates.
		/// </summary>
		internal uxaA()
		{
		}

		public void tWaP(string key, string value)
		{
			this.cWaG[key] = value;
		}

		public string aWak(string key)
		{
			string result;
			if (this.cWaG.TryGetValue(key, out result))
			{
				return result;
			}
			uxaA parent = this.FWaE;
			if (parent == null)
			{
				return null;
			}
			return parent.aWak(key);
		}

		public string nWa3(string key)
		{
			string text;
			// The parent is asked through aWak, so a parent holding the matching value returns it
			// as is and does not defer again.
			if (!this.cWaG.TryGetValue(key, out text) || text.Equals(wxDc.FxDB.bJku(316490), StringComparison.OrdinalIgnoreCase))
			{
				uxaA parent = this.FWaE;
				if (parent == null)
				{
					return null;
				}
				return parent.aWak(key);
			}
			return text;
		}

		public List<string> sWa1(string key)
		{
			uxaA current = this;
			List<string> list = new List<string>();
			while (current != null)
			{
				string item;
				if (current.cWaG.TryGetValue(key, out item))
				{
					list.Add(item);
				}
				current = current.FWaE;
			}
			return list;
		}

		public void HWaK(uxaA parent)
		{
			uxaA current = this;
			// The new parent goes above the current root and not directly above this instance, so
			// existing ancestors keep priority.
			while (current.FWaE != null)
			{
				current = current.FWaE;
			}
			current.FWaE = parent;
		}

		public void AWaQ()
		{
			// The value is looked up through the whole chain, parsed into a map by cWxl, and added
			// as the lowest-priority ancestor; a missing or blank value adds nothing.
			string text = this.aWak(wxDc.FxDB.bJku(265912));
			if (!string.IsNullOrWhiteSpace(text))
			{
				uxaA parent = new uxaA();
				parent.cWaG = uxaH.pxad.cWxl(text);
				this.HWaK(parent);
			}
		}

		internal Dictionary<string, string> cWaG;

		internal uxaA FWaE;
        internal static uxaA hd6g;

        internal static bool yd63()
        {
            return hd6g == null;
        }

        internal static uxaA ed6Q()
        {
            return hd6g;
        }
    }
}
