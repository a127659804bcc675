/*
 * Wraps a repository package, giving its name, a reference built from its id, and references for
 * its children.
 */
using Quaratia;
using Quaratia.Document;
using System;
using System.Collections.Generic;

namespace MelsaVan.Framework.Actions {
	public class ReferencePackage : RPObjectWrapper {
		internal ReferencePackage(RPPackage package) : base(package) {
		}

		public ReferenceActionObjectInformation Reference {
			get {
				return new ReferenceActionObjectInformation(Unwrap<RPPackage>().PackageId);
			}
		}
		public string Name {
			get {
				return Unwrap<RPPackage>().GetName();
			}
		}
		/// <summary>
		/// Lazily yields one reference for each child id that the repository resolves to a package
		/// passing the type-name check; ids with no package are skipped.
		/// </summary>
		public IEnumerable<ReferenceActionObjectInformation> ChildReferences {
			get {
				RPPackage package = Unwrap<RPPackage>();
				foreach (Guid id in package.GetChildIds(true, false)) {
					RPPackage child = package.GetRepository().Find(id);
					if (child != null && child.GetTypeName().Equals("")) {
						yield return new ReferenceActionObjectInformation(id);
					}
				}
			}
		}
	}
}
