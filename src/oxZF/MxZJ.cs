/*
 * Builds a prototype preview into a private output folder and answers the preview server's
 * requests through the cloud API interface. The constructor picks a random folder name that does
 * not yet exist. GetUrl either returns that folder unchanged, when a given file is newer than
 * every relevant edit, or regenerates the whole document or one page into it under a lock.
 * ResolveUri turns a server base address into a start address whose fragment carries the start
 * page and view options. Token posting and window activation are queued on the host services
 * through AClZ.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Quaratia.Platform;

namespace oxZF
{

internal class MxZJ : pxZk.ICloudApi
{
    private readonly Ppf.opO _context;
    /// <summary>
    /// Serializes generation so that concurrent GetUrl calls never write into the output folder at
    /// the same time.
    /// </summary>
    private readonly object _buildLock = new object();
    private readonly Random _random = new Random();

    /// <summary>
    /// 输出目录,用于:原型预览 
    /// </summary>
    private readonly string _outputPath;
    /// <summary>
    /// GetUrl treats output as current only when this value is not later than the file's write
    /// time. Starting one day back lets a recently written file pass that part of the check.
    /// </summary>
    private DateTime _checkpoint = DateTime.Now.AddDays(-1);

    public MxZJ(Ppf.opO context)
    {
        _context = context;
        // The random number is appended directly to the last path segment. For example, a folder
        // name of X plus 4217 gives X4217. Random.Next(1, 99999) yields values from 1 to 99998.
        _outputPath = Path.Combine(AppRuntime.AppHost.Storage.WCYU(), wxDc.FxDB.bJku(71174));
        _outputPath = _outputPath + _random.Next(1, 99999);
        // Draws again until the path does not exist, so each instance gets its own folder.
        while (Directory.Exists(_outputPath))
        {
            _outputPath = Path.Combine(AppRuntime.AppHost.Storage.WCYU(), wxDc.FxDB.bJku(71174));
            _outputPath = _outputPath + _random.Next(1, 99999);
        }
    }

    public string GetUrl(Guid pageId, string filePath = null)
    {
        Guid currentId = _context.cCAx() != null ? _context.cCAx().WCEd() : Guid.Empty;
        vzf.wzO current = _context.rCA5().Wm04(currentId);
        // Classifies the current item by comparing its kind string with two fixed values.
        bool isPage = current != null && current.gmh8() == wxDc.FxDB.bJku(13500);
        bool isMaster = current != null && current.gmh8() == wxDc.FxDB.bJku(2338);
        if (pageId != Guid.Empty)
        {
            // Pending edits on the requested page are committed first, so the build sees them.
            if (currentId != Guid.Empty && isPage && currentId == pageId)
            {
                _context.CommitOuterObject(true);
            }
            // DateTime.MinValue means there is no usable file, which turns off the up-to-date
            // shortcut.
            var fileTime = filePath != null && File.Exists(filePath) ? File.GetLastWriteTime(filePath) : DateTime.MinValue;
            if ((currentId != Guid.Empty && isMaster) || fileTime != DateTime.MinValue)
            {
                var dependencies = _context.PCAU().Q09P().Wm04(pageId).qmhq(true, true);
                // Pending master edits are committed only when the requested page depends on that
                // master.
                if (currentId != Guid.Empty && isMaster && dependencies.Contains(currentId))
                {
                    _context.CommitOuterObject(true);
                }
                if (fileTime != DateTime.MinValue)
                {
                    // Union adds the page itself without duplicating it. Max over nullable times
                    // skips nulls and yields null only when every item lacks a time.
                    var lastModified = dependencies.Union(new Jr9.brh<Guid> { pageId }).Max(GetModifiedTime);
                    if (!a3j.f3C.zTEs())
                    {
                        // 数据未发生修改
                        if ((!lastModified.HasValue || lastModified <= fileTime) && _checkpoint <= fileTime)
                        {
                            // Example: latest edit 10:00, file written 10:05, checkpoint a day
                            // earlier; nothing is rebuilt.
                            return _outputPath;
                        }
                    }
                }
            }
        }
        // A null pageOutput leads to a whole-document build below, which is what happens for
        // Guid.Empty.
        var pageOutput = default(dFt.oFv);
        if (pageId != Guid.Empty)
        {
            using (_context.rCA5().Mm0s(null))
            {
                pageOutput = _context.PCAU().a0d8(pageId, wxDc.FxDB.bJku(13500)) as dFt.oFv;
            }
            // When the lookup gives nothing of the expected type, a fresh output object bound to
            // pageId is used.
            if (pageOutput == null)
            {
                pageOutput = new dFt.oFv(_context.PCAU().Q09P(), null);
                pageOutput.hmMk(pageId);
            }
        }
        var settings = (qca.fcu)DHZ.nH4.Ilg(_context, _context.DocumentSettings.P07f());
        if (settings == null)
        {
            // Falls back to the library source package and stores that choice in the document
            // settings before retrying. It throws if that also fails.
            _context.DocumentSettings.W075(_context.rCA5().LibrarySourcePackageId);
            settings = (qca.fcu)DHZ.nH4.Ilg(_context, _context.rCA5().LibrarySourcePackageId);
            if (settings == null)
            {
                throw new Exception(wxDc.FxDB.bJku(71528));
            }
        }
        // Points the build at this instance's folder.
        settings.T0YP(_outputPath);
        settings.T0Yt(settings.uCEn().Name);
        settings.v06N(true);
        lock (_buildLock)
        {
            AppRuntime.AppHost.Services.ActivateForm(bxT8.rxTa.lWCU());
            if (pageOutput == null)
            {
                HNo.hNY.jT88(settings, _context.PCAU());
            }
            else
            {
                HNo.hNY.fT89(settings, _context.PCAU(), pageOutput, false, MxQB.SxQo.vmAm, Nxue.HxuK.VWuG);
            }

            AppRuntime.AppHost.Services.ActivateForm(bxT8.rxTa.Default);
        }
        // Returns the folder path rather than an address.
        return _outputPath;
    }

    public bool Validate(string name)
    {
        var pages = HNo.hNY.CTds(_context.PCAU().Q09P(), true);
        return pages.ContainsKey(name);
    }

    public Task SendDetachCommand(string name, string filePath)
    {
        var pages = HNo.hNY.CTds(_context.PCAU().Q09P(), true);
        // An unknown name does nothing; a known one queues a build of that page.
        if (pages.ContainsKey(name))
        {
            Guid pageId = pages[name];
            AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() => GetUrl(pageId, filePath)), true);
            // Completes immediately without waiting for the queued build.
            return Task.CompletedTask;
        }
        return Task.CompletedTask;
    }

    public void Disconnect()
    {
        IVT.HVG.VTxX(_outputPath);
    }

    public string ResolveUri(Uri baseUri)
    {
        var currentId = Guid.Empty;
        if (_context.cCAx() != null)
        {
            // Uses the current item directly when it is a qzn, otherwise the item Vmsi returns.
            var current = _context.cCAx() as gzw.qzn ?? _context.cCAx().Vmsi();
            currentId = current.WCEd();
        }
        var currentItem = _context.rCA5().Wm04(currentId);
        // Starts at the current item if it is a page, else at the first sitemap page, or
        // Guid.Empty when the sitemap has none.
        Guid startId = currentItem != null && currentItem.gmh8() == wxDc.FxDB.bJku(13500)
            ? currentId
            : _context.rCA5().Sitemap.PageIds.FirstOrDefault();
        var pagePath = HNo.hNY.PTdv(_context.PCAU().Q09P(), startId);
        var query = default(Microsoft.AspNetCore.Http.QueryString);
        if (pagePath != null)
        {
            var pageName = _context.rCA5().Wm04(startId).Tmh7();
            // The same page name is added under two keys.
            query = query.Add(wxDc.FxDB.bJku(53662), pageName);
            query = query.Add(wxDc.FxDB.bJku(270486), pageName);
        }
        var viewOption = ets.AppSettings.LastViewOptions;
        if (viewOption == PrototypeViewOptions.PagesOpen)
        {
            query = query.Add(wxDc.FxDB.bJku(285628), wxDc.FxDB.bJku(119118));
        }
        else if (viewOption == PrototypeViewOptions.PlayerMinimized)
        {
            query = query.Add(wxDc.FxDB.bJku(564874), wxDc.FxDB.bJku(119118));
        }
        // ToUriComponent yields a leading '?', which would be wrong inside a fragment. For
        // example, "?a=x&b=y" becomes "#a=x&b=y" once UriBuilder adds '#'.
        var fragment = query.ToUriComponent().TrimStart('?');
        // Keeps the scheme, host and port of the base address but replaces its path.
        var builder = new UriBuilder(baseUri)
        {
            Path = wxDc.FxDB.bJku(71198),
            Fragment = fragment
        };
        return builder.ToString();
    }

    public void Connect()
    {
        AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(ActivateMainWindow), true);
    }

    public void SetToken(string data)
    {
        try
        {
            PostData(data);
        }
        catch (Exception ex)
        {
            UVR.EV6.nTiJ(wxDc.FxDB.bJku(72866) + ex);
            // Logs the exception, then rethrows it unchanged to the caller.
            throw;
        }
    }

    public string GetToken()
    {
        return _context.PCAU().f09C();
    }

    private static void PostData(object data)
    {
        var dataObject = new I2Z.b24(false);
        dataObject.gvR4(wxDc.FxDB.bJku(72976), data);
        AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() => {
#pragma warning disable 4014
            // The task returned by mCnH is not awaited, hence the suppressed warning.
            AppRuntime.AppHost.Services.qCt5().mCnH(dataObject);
        }), true);
    }

    private DateTime? GetModifiedTime(Guid id)
    {
        return _context.PCAU().GetModifiedTime(id);
    }

    private void ActivateMainWindow()
    {
        ((EO3.kOV) _context.RCAD()).BringToFront();
        // Sets the Info flag after bringing the main window to the front.
        _context.DCA6().ValdeRo.Info.Value = true;
    }
}
}
