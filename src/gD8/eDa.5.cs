/*
 * Yields Guid and If0 package pairs read from a project file extracted from DocPackage, either as
 * the whole file or as each sizeable entry inside it. It also streams query requests for every
 * document from Qgok, followed by those from BYw4. Both methods are lazy iterators, so nothing is
 * extracted until enumeration starts.
 */
namespace gD8
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using Quaratia.IO;
  using fraD;
  using fryx;
  using Kdn;
  using mjn;
  using UfB;

  public partial class eDa : hryb, IDisposable
  {
    private IEnumerable<ValueTypes.ValuePair<Guid, If0>> EnumeratePackages(Guid pkgId)
    {
      using (Stream data = CaptureExtensionClass.ExtractProjectFileInMemory(this.DocPackage, pkgId, new Guid(), null))
      {
        // A null extraction or a stream under 1024 bytes yields nothing.
        if (data == null || data.Length < 1024L)
          yield break;
        If0 package = new If0(data, AccessMode.Read, false);
        if (package.m2FJ(xraI.qESJ(214878)))
        {
          yield return new ValueTypes.ValuePair<Guid, If0>(pkgId, package);
        }
        else
        {
          foreach (string name in package.r2FM())
          {
            using (Stream entry = package.b2Fi(name))
            {
              if (entry != null && entry.Length >= 1024L)
              {
                // new Guid throws FormatException when an entry name is not a GUID.
                Guid entryId = new Guid(name);
                If0 entryPackage = new If0(entry, AccessMode.Read, false);
                yield return new ValueTypes.ValuePair<Guid, If0>(entryId, entryPackage);
              }
            }
          }
        }
      }
    }

    private IEnumerable<mjn.ProjectFileQueryRequest> EnumerateObjects()
    {
      foreach (Guid documentId in this.Qgok())
      {
        foreach (mjn.ProjectFileQueryRequest item in this.DocPackage.jYwJ(documentId))
          yield return item;
      }
      foreach (mjn.ProjectFileQueryRequest item in this.DocPackage.BYw4())
        yield return item;
    }
  }
}
