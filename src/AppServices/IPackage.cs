/*
 * Declares a package with a Guid, a name and a sub-package flag. GetContents returns two lists
 * through out parameters.
 */
using System;
using System.Collections.Generic;

namespace AppServices {
    public interface IPackage
    {
        Guid PackageId { get; }
        string Name { get; }
        void GetContents(out List<uOlY.HOlB> items, out List<tOlG.cOl3> references);
        bool IsSubPackage { get; }

    }
}
