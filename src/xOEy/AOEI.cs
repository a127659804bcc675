using System;
using System.IO.Compression;

namespace xOEy
{
    /// <summary>
    /// Identifies an item by an optional package id, an optional sub-package id and an optional
    /// file name, and converts it to and from a KeyData word path; Guid.Empty or a null or empty
    /// name means the part is absent.
    /// </summary>
    public class AOEI
    {
        Guid packageId;
        Guid subPackageId;
        string fileName;

        public Guid PackageId
        {
            get => packageId;
            set { packageId = value; }
        }

        public Guid SubPackageId
        {
            get => subPackageId;
            set { subPackageId = value; }
        }

        public string FileName
        {
            get => fileName;
            set { fileName = value; }
        }

        /// <summary>
        /// Only non-empty arguments are assigned, so any part left at its default stays at
        /// Guid.Empty or null, and Create() with no arguments gives an item with every part absent.
        /// </summary>
        public static AOEI Create(Guid pkgId = default, Guid subPkgId = default, string fileName = null)
        {
            var o = new AOEI();
            if (pkgId != Guid.Empty)
            {
                o.PackageId = pkgId;
            }
            if (subPkgId != Guid.Empty)
            {
                o.SubPackageId = subPkgId;
            }
            if (!EVXj.StringExtensions.IsNullOrEmpty(fileName))
            {
                o.FileName = fileName;
            }
            return o;
        }

        /// <summary>
        /// Only the package id can be replaced; the sub-package id and the file name are carried
        /// over unchanged.
        /// </summary>
        public AOEI Copy(Guid? newPkgId = null)
        {
            var o = new AOEI();
            o.PackageId = newPkgId ?? PackageId;
            o.SubPackageId = SubPackageId;
            o.FileName = FileName;
            return o;
        }

        /// <summary>
        /// When the descriptor's type name matches the fixed string, both ids are left empty and
        /// the file name is chosen by HOw1. For a sub-package, the package id comes from kFra and
        /// the sub-package id from the descriptor's PackageId. Otherwise the descriptor's PackageId
        /// becomes the package id.
        /// </summary>
        public static AOEI FromDescriptor(object rdl)
        {
            if (((wORE.RORG)rdl).TypeName == lLQ0.ELQe.ULf1(299776))
            {
                string fileName = QOEi.NOEb.HOw1() ? lLQ0.ELQe.ULf1(220468) : bOe7.NOek.KOeC(lLQ0.ELQe.ULf1(299776));
                return Create(Guid.Empty, Guid.Empty, fileName);
            }
            else if (((cOam.GOad)rdl).IsSubPackage)
            {
                Guid pkgId = ((wORE.RORG)rdl).kFra();
                Guid subPkgId = ((cOam.GOad)rdl).PackageId;
                return Create(pkgId, subPkgId, lLQ0.ELQe.ULf1(220468));
            }
            else
            {
                Guid pkgId = ((cOam.GOad)rdl).PackageId;
                return Create(pkgId, Guid.Empty, lLQ0.ELQe.ULf1(220468));
            }
        }

        public PackageStore.Keys.KeyData ToPath()
        {
            bool hasPackageId = PackageId != Guid.Empty;
            bool hasSubPackageId = SubPackageId != Guid.Empty;
            bool hasFile = !EVXj.StringExtensions.IsNullOrEmpty(FileName);

            // Absent parts are skipped, so the array length equals the number of present parts, in
            // the order package, sub-package, file. For example, a package id and a file name with
            // no sub-package give two words.
            int length = 0;
            if (hasPackageId)
                length++;
            if (hasSubPackageId)
                length++;
            if (hasFile)
                length++;
            string[] words = new string[length];
            int wordCount = 0;
            if (hasPackageId)
            {
                words[wordCount] = PackageId.ToString(lLQ0.ELQe.ULf1(48948));
                wordCount++;
            }
            if (hasSubPackageId)
            {
                words[wordCount] = SubPackageId.ToString(lLQ0.ELQe.ULf1(48948));
                wordCount++;
            }
            if (hasFile)
            {
                words[wordCount] = FileName;
                wordCount++;
            }

            return new PackageStore.Keys.KeyData(words);
        }

        public static implicit operator AOEI(PackageStore.Keys.KeyData p)
        {
            return p.Path;
        }

        public static implicit operator AOEI(object[] Path)
        {
            AOEI o = new AOEI();
            // The part is chosen by length: the last element is the file name, one element gives
            // only a file name, two elements give a package id and a file name, and three or more
            // also read the sub-package id from index 1.
            if (Path.Length > 1)
            {
                o.PackageId = Guid.Parse((string)Path[0]);
            }
            if (Path.Length > 2)
            {
                o.FileName = (string)Path[Path.Length - 1];
                o.SubPackageId = Guid.Parse((string)Path[1]);
            }
            else
            {
                o.FileName = (string)Path[Path.Length - 1];
            }
            return o;
        }
    }
}
