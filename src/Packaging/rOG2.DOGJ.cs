/*
 * Helpers for packages: they open a stream for an entry picked by IDs, read update information
 * from an XML stream, and keep a single version-named part in a package. ReadUpdateInfo walks the
 * elements in document order. It takes flags from one element and the version from another, and
 * returns at the first text element that fits the alternate flag. The UseAlternate flag picks
 * which version values the private properties return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Packaging
{
	public static class PackageUtilities
	{
		public static bool UseAlternate;

		/// <summary>
		/// Packs the IDs and the optional name into a request object for the package's FOEE. When
		/// subPackageId is omitted, it is Guid.Empty.
		/// </summary>
		public static Stream OpenPackageStream(this object package, Guid packageId, Guid subPackageId = default, string name = null)
		{
			xOEy.AOEI request = new xOEy.AOEI();
			request.PackageId = packageId;
			request.SubPackageId = subPackageId;
			request.FileName = name;
			return ((QOEi.NOEb)package).FOEE(request);
		}

		public static bool ReadUpdateInfo(object stream, bool alternate, out string text, out tV0a.TV0l version)
		{
			// With a null XmlResolver, the reader does not fetch external resources. The element
			// and attribute names are added to its name table beforehand.
			XmlTextReader reader = new XmlTextReader((Stream)stream);
			reader.XmlResolver = null;
			reader.NameTable.Add(lLQ0.ELQe.ULf1(410146));
			reader.NameTable.Add(lLQ0.ELQe.ULf1(410180));
			reader.NameTable.Add(lLQ0.ELQe.ULf1(4998));
			reader.NameTable.Add(lLQ0.ELQe.ULf1(410196));
			reader.NameTable.Add(lLQ0.ELQe.ULf1(73234));
			reader.NameTable.Add(lLQ0.ELQe.ULf1(410220));
			// Defaults apply when the elements or attributes are missing: available is true, the
			// other two flags are false, and version comes from AV0J.
			bool available = true;
			bool useContent = false;
			bool flagged = false;
			version = tV0a.TV0l.AV0J();
			while (reader.Read())
			{
				if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				string name = reader.Name;
				if (name == lLQ0.ELQe.ULf1(410146))
				{
					continue;
				}
				if (name == lLQ0.ELQe.ULf1(410180))
				{
					// A parsable true value marks the update unavailable, while a missing or
					// unparsable one leaves it available. useContent and flagged fall back to
					// false when parsing fails, because TryParse writes false.
					if (bool.TryParse(reader.GetAttribute(lLQ0.ELQe.ULf1(220266)), out bool disabled))
					{
						available = !disabled;
					}
					else
					{
						available = true;
					}
					bool.TryParse(reader.GetAttribute(lLQ0.ELQe.ULf1(410196)), out useContent);
					bool.TryParse(reader.GetAttribute(lLQ0.ELQe.ULf1(410246)), out flagged);
				}
				else if (name == lLQ0.ELQe.ULf1(4998))
				{
					reader.Read();
					version = new tV0a.TV0l(reader.ReadContentAsString());
					// A version that is not newer than the installed one skips ahead to that
					// element's end tag, so no text element inside it is reached.
					if (version <= xIFu.xIFS.rIFl())
					{
						while (reader.NodeType != XmlNodeType.EndElement || reader.Name != lLQ0.ELQe.ULf1(410180))
						{
							reader.Read();
						}
					}
				}
				else if (name == lLQ0.ELQe.ULf1(73234))
				{
					// Only the text element that matches the alternate flag returns; the other
					// kind is passed over. With useContent, the element's own text is returned;
					// otherwise a fixed prefix is followed by the version.
					if (!alternate)
					{
						if (useContent)
						{
							reader.Read();
							text = reader.ReadContentAsString();
						}
						else
						{
							text = string.Concat(lLQ0.ELQe.ULf1(10794), version.ToString());
						}
						return available;
					}
				}
				else if (name == lLQ0.ELQe.ULf1(410220))
				{
					if (alternate)
					{
						if (useContent)
						{
							reader.Read();
							text = reader.ReadContentAsString();
						}
						else
						{
							// Both versions are shown at the precision aV0C gives for the pair.
							// flagged chooses which of two shared strings is appended.
							int precision = version.aV0C(xIFu.xIFS.rIFl());
							text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(410258), new object[] { version.jV07(precision), xIFu.xIFS.rIFl().jV07(precision), flagged ? GIVS.SharedStrings.bIIy : GIVS.SharedStrings.BIII });
						}
						return available;
					}
				}
			}
			// When no matching text element is found, the result is available with empty text.
			text = "";
			return true;
		}

		private static tV0a.TV0l CurrentVersion
		{
			get
			{
				return UseAlternate ? xIFu.xIFS.FIs0 : xIFu.xIFS.cIsQ;
			}
		}

		private static string CurrentVersionText
		{
			get
			{
				return UseAlternate ? xIFu.xIFS.HIsW : xIFu.xIFS.YIse;
			}
		}

		public static void StampVersion(object package)
		{
			// Deletes every part except the one named from the version. The current version text
			// is written there, GZip-compressed, only when that part was not already in the
			// original part list.
			string partName = string.Format(lLQ0.ELQe.ULf1(372168), (object)xIFu.xIFS.cIsQ);
			List<string> parts = ((WIxj.HIxT)package).JIxW();
			foreach (string part in eVaz.mVap.CVkx<string>(parts, new LVaf.gVah<string, bool>(x => x != partName)))
			{
				((WIxj.HIxT)package).Delete(new string[] { part }, false);
			}
			if (parts.Contains(partName))
			{
				return;
			}
			using (StreamWriter streamWriter = new StreamWriter(lIcW.StreamExtensions.CreateGZipOutput(((WIxj.HIxT)package).PIxv(partName, (DateTime?)null))))
			{
				streamWriter.Write(xIFu.xIFS.YIse);
			}
		}
	}
}
