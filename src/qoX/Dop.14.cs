using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using aVu;
using fXY;
using GVD;
using hVv;
using IVT;
using KVB;
using Quaratia.DocumentModel.Collaboration;
using Quaratia.IO;
using VV5;
using Wgh;
using wYP;
using Ww8;
using wxDc;
using XVU;
using YgM;

namespace qoX
{
  // Members of Dop (moved out of Dop.cs, Dop.6.cs, Dop.7.cs). The folder store aVu.hVq, the
  // folder-form test IVT.HVG.sTxD and the package part reader Ww8.rwa they waited on are written;
  // what still waits is Y9a.Ovm5 (nothing calls it), on
  // Quaratia.DocumentModel.Collaboration.DesignWidgetGhostLocator and wYP.wYl.y0Dt/a0Dw (the
  // container's ids and ghost locators), which no build declares.
  public partial class Dop
  {
    /// <summary>
    /// Checks the path in order: an archive is opened and the highest version among its entry names
    /// wins; then the folder form; then a major/minor pair parsed from the path itself; otherwise
    /// the same lookup as y08p.
    /// </summary>
    public static SXF c086(object path)
    {
      if (HVG.kTxC(path))
      {
        using (dVe archive = new dVe(System.IO.File.OpenRead((string) path), AccessMode.Read, true))
        {
          IEnumerable<lVX> entries = Dop.Y9a.zvWw(archive);
          igb<lVX, string> selector = new igb<lVX, string>(Dop.apq.jfs.jgg);
          return Dop.GetHighestVersion(zgc.ITqD<string>(zgc.Select<lVX, string>(entries, selector)));
        }
      }
      if (HVG.sTxD(path))
        return Dop.y08p(path);
      if (hVq.eTRp(path, out int major, out int minor))
        return new SXF(major, minor, 0, 0);
      return Dop.y08p(path);
    }

    public static SXF y08p(object path)
    {
      string versionText = "";
      if (HVG.sTxD(path))
      {
        // In the folder form, the version is the name, without extension, of the last entry this
        // lookup returns. An empty match throws IndexOutOfRangeException.
        string[] fileSystemEntries = Directory.GetFileSystemEntries(Path.Combine(Path.GetDirectoryName((string) path), FxDB.bJku(313534)), FxDB.bJku(313568));
        versionText = Path.GetFileNameWithoutExtension(fileSystemEntries[fileSystemEntries.Length - 1]);
        return new SXF(versionText);
      }
      // Every entry is read to the end. When several names carry the suffix, the last one seen
      // sets the version, and if none does the text stays empty.
      ZipInputStream zipInputStream = new ZipInputStream((Stream) System.IO.File.OpenRead((string) path));
      for (ZipEntry nextEntry = zipInputStream.GetNextEntry(); nextEntry != null; nextEntry = zipInputStream.GetNextEntry())
      {
        if (nextEntry.Name.EndsWith(FxDB.bJku(202394)))
          versionText = nextEntry.Name.Replace(FxDB.bJku(202394), "");
      }
      zipInputStream.Close();
      return new SXF(versionText);
    }

    /// <summary>
    /// Returns null both when no part exists and when the part is under 22 bytes. The caller cannot
    /// tell these apart.
    /// </summary>
    private Stream OpenPackageStream(Guid packageId, Guid subPackageId = default(Guid))
    {
      Stream stream = rwa.Rs58(this.g09R(), packageId, subPackageId, FxDB.bJku(215234));
      if (stream == null)
        return (Stream) null;
      if (!this.HasMinimumLength(stream))
      {
        stream.Close();
        return (Stream) null;
      }
      return pVo.jT39(stream);
    }

    private bool HasMinimumLength(Stream stream) => stream.Length >= 22L;

    public partial class Y9a
    {
      private void SyncResources()
      {
        Ww8.rwa.Ls59(hvBP.g09R().bser());
      }

      public static bool RvmS(object storage, out SXF version, out string errorMessage)
      {
        List<lVX> items = zvWw(storage).ToList<lVX>();
        // An empty package gives a null version and false, and nothing is read.
        if (!items.Any<lVX>())
        {
          version = null;
          errorMessage = VV2.DT1g(FxDB.bJku(363368));
          return false;
        }
        // The scan starts from SXF.kTvc(), so when no entry parses to a greater version,
        // the first entry is the one read.
        SXF newestVersion = SXF.kTvc();
        lVX newestItem = items[0];
        foreach (lVX item in items)
        {
          HVg key = item.Key;
          SXF itemVersion = SXF.HTv8(key.Path.Last<string>());
          if (itemVersion > newestVersion)
          {
            newestVersion = itemVersion;
            newestItem = item;
          }
        }
        using (Stream input = pVo.jT39(((dVe)storage).NC5e(newestItem.Key.Path)))
        {
          return Hwj.EwC.Gseb(input, false, out errorMessage, out version);
        }
      }

      private static IEnumerable<Guid> Ovm5(object state)
      {
        wYl container = (wYl)state;
        foreach (Guid id in container.y0Dt(false))
        {
          yield return id;
        }
        foreach (DesignWidgetGhostLocator locator in container.a0Dw())
        {
          foreach (Guid id in new Guid[]
          {
            locator.InteractionId,
            locator.InteractionNodeId,
            locator.IndividualId,
            locator.CasedOutlineNodeId
          })
          {
            // Empty ids in locators are skipped, so only ids that are set are yielded.
            if (id != Guid.Empty)
            {
              yield return id;
            }
          }
        }
      }
    }
  }
}
