/*
 * Holds an item reference of up to three parts (package GUID, sub-package GUID and name) and
 * converts it to and from a string path. ToPath writes only the parts that are set, in that order.
 * The implicit conversions from VV5.HVg and string[] read such a path back, taking the last
 * element as the name.
 */
using System;

namespace ewT
{
	public class ItemReference
	{
		public Guid PackageId
		{
			get
			{
				return this.packageId;
			}
			set
			{
				this.packageId = value;
			}
		}

		public Guid SubPackageId
		{
			get
			{
				return this.subPackageId;
			}
			set
			{
				this.subPackageId = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		/// <summary>
		/// Default GUIDs are skipped, so those parts stay Guid.Empty, and Name stays null unless
		/// MelsaVan.StringExtensions.IsEmpty rejects the given name.
		/// </summary>
		public static ItemReference Create(Guid packageId = default(Guid), Guid subPackageId = default(Guid), string name = null)
		{
			var reference = new ItemReference();
			if (packageId != default(Guid))
			{
				reference.PackageId = packageId;
			}
			if (subPackageId != default(Guid))
			{
				reference.SubPackageId = subPackageId;
			}
			if (!global::MelsaVan.StringExtensions.IsEmpty(name))
			{
				reference.Name = name;
			}
			return reference;
		}

		public ItemReference Copy(Guid? newPkgId = null)
		{
			return new ItemReference
			{
				PackageId = (newPkgId ?? PackageId),
				SubPackageId = SubPackageId,
				Name = Name
			};
		}

		/// <summary>
		/// The same object is cast to both pxsC.gxsT and gzw.qzn, so any other type throws
		/// InvalidCastException; for a sub-package, the WCEd result becomes PackageId and the
		/// item's own PackageId becomes SubPackageId.
		/// </summary>
		public static ItemReference FromItem(object item)
		{
			if (((pxsC.gxsT)item).TypeName == "APage")
			{
				return Create(default(Guid), default(Guid), Hwj.EwC.vse2() ? "c7cd9f1e-7831-4524-a932-5f1b07709e62" : hmT.NmG.hsAB("APage"));
			}
			if (((gzw.qzn)item).IsSubPackage)
			{
				return Create(((pxsC.gxsT)item).WCEd(), ((gzw.qzn)item).PackageId, "c7cd9f1e-7831-4524-a932-5f1b07709e62");
			}
			return Create(((gzw.qzn)item).PackageId, default(Guid), "c7cd9f1e-7831-4524-a932-5f1b07709e62");
		}

		public VV5.HVg ToPath()
		{
			bool hasPackage = this.PackageId != Guid.Empty;
			bool hasSubPackage = this.SubPackageId != Guid.Empty;
			bool hasName = !global::MelsaVan.StringExtensions.IsEmpty(this.Name);
			// Example: with package and name set and sub-package empty, the array has two
			// elements, the package GUID in "D" form followed by the name.
			string[] array = new string[(hasPackage ? 1 : 0) + (hasSubPackage ? 1 : 0) + (hasName ? 1 : 0)];
			int num = 0;
			if (hasPackage)
			{
				array[num++] = this.PackageId.ToString("D");
			}
			if (hasSubPackage)
			{
				array[num++] = this.SubPackageId.ToString("D");
			}
			if (hasName)
			{
				array[num++] = this.Name;
			}
			return new VV5.HVg(array);
		}

		public static implicit operator ItemReference(VV5.HVg a)
		{
			return (string[])a.Path;
		}

		/// <summary>
		/// Reads from the end: one part is just a name, two are package and name, and three or more
		/// take parts[0] and parts[1] as GUIDs; an empty array throws IndexOutOfRangeException and
		/// a part that is not a GUID throws FormatException.
		/// </summary>
		public static implicit operator ItemReference(string[] parts)
		{
			ItemReference reference = new ItemReference();
			reference.Name = parts[parts.Length - 1];
			if (parts.Length > 2)
			{
				reference.SubPackageId = Guid.Parse(parts[1]);
			}
			if (parts.Length > 1)
			{
				reference.PackageId = Guid.Parse(parts[0]);
			}
			return reference;
		}

		public ItemReference()
		{
		}

		private Guid packageId;

		private Guid subPackageId;

		private string name;
	}
}
