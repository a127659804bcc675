/*
 * Static extension helpers for project packages. One forwards a package query to a client object
 * and returns the resulting stream. One scans an info XML stream element by element to produce a
 * product-type text and a health flag. One keeps a document holding a single part named from a
 * version. UseAlternateVersion only changes what the two private version properties return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace mjn {

		public static class CaptureExtensionClass {
			public static bool UseAlternateVersion;

			/// <summary>
			/// The untyped receiver is cast to Tjk.RjA, so any other object type throws
			/// InvalidCastException; the default sub-package id and a null extension are passed on
			/// unchanged.
			/// </summary>
			public static Stream ExtractProjectFileInMemory(this object ec, Guid packageId, Guid subPackageId = default, string fileExtension = null) {
				Tjk.RjA client = (Tjk.RjA)ec;
				ProjectFileQueryRequest request = new ProjectFileQueryRequest();
				request.PackageId = packageId;
				request.SubPackageId = subPackageId;
				request.ProjectFileExtension = fileExtension;
				return client.pYwy(request);
			}

			public static bool ParseInfoXML(object entryStream, bool ignoreInvalidEntries, out string strProductType, out Platform.Versioning.VersionNumber version) {
				bool boolEntry = false;
				bool factoryEntry = false;
				bool brokenEntry;
				XmlTextReader xr = new XmlTextReader((Stream)entryStream);
				// A null resolver stops the reader from fetching external entities or DTDs.
				xr.XmlResolver = null;
				xr.NameTable.Add(fraD.xraI.qESJ(399032));
				xr.NameTable.Add(fraD.xraI.qESJ(399066));
				xr.NameTable.Add(fraD.xraI.qESJ(4998));
				xr.NameTable.Add(fraD.xraI.qESJ(399082));
				xr.NameTable.Add(fraD.xraI.qESJ(73762));
				xr.NameTable.Add(fraD.xraI.qESJ(399106));
				bool healthy = true;
				// Callers get this value back if no version element is read before the method
				// returns.
				version = Platform.Versioning.VersionNumber.B2gK();
				while (xr.Read()) {
					if (xr.NodeType != XmlNodeType.Element) {
						continue;
					}
					string strNodeName = xr.Name;
					if (strNodeName == fraD.xraI.qESJ(399032)) {
						continue;
					}
					if (strNodeName == fraD.xraI.qESJ(399066)) {
						// A missing or non-boolean attribute leaves the entry counted as healthy.
						if (bool.TryParse(xr.GetAttribute(fraD.xraI.qESJ(214676)), out brokenEntry)) {
							healthy = !brokenEntry;
						} else {
							healthy = true;
						}
						// TryParse sets its out value to false on failure, so an absent attribute
						// resets the flag to false.
						bool.TryParse(xr.GetAttribute(fraD.xraI.qESJ(399082)), out boolEntry);
						bool.TryParse(xr.GetAttribute(fraD.xraI.qESJ(399132)), out factoryEntry);
					} else if (strNodeName == fraD.xraI.qESJ(4998)) {
						// Moves onto the text node so its content can be read as the version
						// string.
						xr.Read();
						version = new Platform.Versioning.VersionNumber(xr.ReadContentAsString());
						// For versions up to V29b(), every node before the matching end tag is
						// skipped, so product elements inside are never seen.
						if (version <= xiV.HiK.V29b()) {
							while (!(xr.NodeType == XmlNodeType.EndElement && xr.Name == fraD.xraI.qESJ(399066))) {
								xr.Read();
							}
						}
					} else if (strNodeName == fraD.xraI.qESJ(73762)) {
						// Only the strict mode answers here; a false flag replaces the element
						// text with a version-mismatch message.
						if (!ignoreInvalidEntries) {
							if (!boolEntry) {
								strProductType = global::Quaratia.International.MessageText.GetVersionMismatchMessage(version, factoryEntry);
								return healthy;
							}
							xr.Read();
							strProductType = xr.ReadContentAsString();
							return healthy;
						}
					} else if (strNodeName == fraD.xraI.qESJ(399106)) {
						if (ignoreInvalidEntries) {
							if (boolEntry) {
								xr.Read();
								strProductType = xr.ReadContentAsString();
								return healthy;
							}
							// The same count from q2g9 formats both versions through S2gs before
							// they fill the message arguments.
							int digits = version.q2g9(xiV.HiK.V29b());
							object[] args = new object[3];
							args[0] = version.S2gs(digits);
							args[1] = xiV.HiK.V29b().S2gs(digits);
							args[2] = factoryEntry ? Sf7.Kf5.X2JM : Sf7.Kf5.v2Jw;
							strProductType = DfF.nf1.K2JI(fraD.xraI.qESJ(399144), args);
							return healthy;
						}
					}
				}
				// Reached only when the stream ends before any element decides the result.
				strProductType = "";
				return true;
			}

			private static Platform.Versioning.VersionNumber CurrentVersion {
				get {
					return UseAlternateVersion ? xiV.HiK.n2mw : xiV.HiK.c2mf;
				}
			}

			private static string CurrentVersionText {
				get {
					return UseAlternateVersion ? xiV.HiK.N2mM : xiV.HiK.T2mW;
				}
			}

			/// <summary>
			/// Builds the part name from c2mf, deletes every part with another name, then creates
			/// the part if it was not listed and writes T2mW into it.
			/// </summary>
			public static void SyncVersionPart(object doc) {
				string partName = string.Format(fraD.xraI.qESJ(364010), xiV.HiK.c2mf);
				List<string> parts = ((UfB.If0)doc).W2FF();
				foreach (string stalePart in FHt.jHD.G2Em<string>(parts, new kHp.VHP<string, bool>(part => part != partName))) {
					((UfB.If0)doc).Delete(new string[] { stalePart }, false);
				}
				if (!parts.Contains(partName)) {
					using (StreamWriter writer = new StreamWriter(HfI.sf9.b2ys(((UfB.If0)doc).X2Fl(partName, default(DateTime?))))) {
						writer.Write(xiV.HiK.T2mW);
					}
				}
			}
		}
}
