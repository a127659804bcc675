/*
 * Identifies a project file by package id, sub-package id and extension, and converts to and from
 * a storage key of up to three segments. Create and FromProject build requests and leave absent
 * parts at their defaults. ToPath writes the present parts in the order package, sub-package,
 * extension, and the string-array conversion reads them back by position.
 */
using System;

namespace mjn {

	public class ProjectFileQueryRequest {
		public Guid PackageId { get; set; }

		public Guid SubPackageId { get; set; }

		public string ProjectFileExtension { get; set; }

		/// <summary>
		/// Empty Guids and extensions rejected by D2qK leave the properties at their defaults.
		/// </summary>
		public static ProjectFileQueryRequest Create(Guid packageId = default, Guid subPackageId = default, string fileExtension = null) {
			ProjectFileQueryRequest request = new ProjectFileQueryRequest();
			if (packageId != default(Guid)) {
				request.PackageId = packageId;
			}
			if (subPackageId != default(Guid)) {
				request.SubPackageId = subPackageId;
			}
			if (!hUM.aUs.D2qK(fileExtension)) {
				request.ProjectFileExtension = fileExtension;
			}
			return request;
		}

		/// <summary>
		/// Only PackageId can be replaced; the other fields are carried over.
		/// </summary>
		public ProjectFileQueryRequest Copy(Guid? newPkgId = default) {
			ProjectFileQueryRequest copy = new ProjectFileQueryRequest();
			copy.PackageId = newPkgId.HasValue ? newPkgId.GetValueOrDefault() : PackageId;
			copy.SubPackageId = SubPackageId;
			copy.ProjectFileExtension = ProjectFileExtension;
			return copy;
		}

		/// <summary>
		/// A matching type name gives an extension-only request; a sub-package uses PFVq() as
		/// package and its own PackageId as sub-package; any other project gives package id only.
		/// </summary>
		public static ProjectFileQueryRequest FromProject(object project) {
			if (((MryA.pryg)project).TypeName == fraD.xraI.qESJ(291694)) {
				string extension = Tjk.RjA.hYMO() ? fraD.xraI.qESJ(214878) : llg.GlS.rYNm(fraD.xraI.qESJ(291694));
				return Create(default(Guid), default(Guid), extension);
			}
			if (((SzW.rz2)project).IsSubPackage) {
				return Create(((MryA.pryg)project).PFVq(), ((SzW.rz2)project).PackageId, fraD.xraI.qESJ(214878));
			}
			return Create(((SzW.rz2)project).PackageId, default(Guid), fraD.xraI.qESJ(214878));
		}

		public global::Storage.FileKey ToPath() {
			bool hasPackage = PackageId != Guid.Empty;
			bool hasSubPackage = SubPackageId != Guid.Empty;
			bool hasExtension = !hUM.aUs.D2qK(ProjectFileExtension);
			// For example, a package and an extension with no sub-package give two segments,
			// [package, extension].
			string[] segments = new string[(hasPackage ? 1 : 0) + (hasSubPackage ? 1 : 0) + (hasExtension ? 1 : 0)];
			int index = 0;
			if (hasPackage) {
				segments[index++] = PackageId.ToString(fraD.xraI.qESJ(49976));
			}
			if (hasSubPackage) {
				segments[index++] = SubPackageId.ToString(fraD.xraI.qESJ(49976));
			}
			if (hasExtension) {
				segments[index++] = ProjectFileExtension;
			}
			return new global::Storage.FileKey(segments);
		}

		public static implicit operator ProjectFileQueryRequest(global::Storage.FileKey path) {
			return (string[])path.Path;
		}

		/// <summary>
		/// The last segment is always the extension: three segments give package, sub-package and
		/// extension, two give package and extension, one gives extension only. An empty array
		/// throws, and non-Guid segments make Guid.Parse throw.
		/// </summary>
		public static implicit operator ProjectFileQueryRequest(string[] path) {
			ProjectFileQueryRequest request = new ProjectFileQueryRequest();
			request.ProjectFileExtension = path[path.Length - 1];
			if (path.Length > 2) {
				request.SubPackageId = Guid.Parse(path[1]);
			}
			if (path.Length > 1) {
				request.PackageId = Guid.Parse(path[0]);
			}
			return request;
		}
	}
}
