/*
 * Runs the prototype preview: an MxZJ builder generates output and an lxZy server serves it. TCHe
 * builds the whole document on the host services, hands the folder to the server, marks the
 * service running and opens every server address in the browser. While running and started, each
 * document change calls Disconnect and queues a full rebuild. Stop clears the running flag before
 * stopping the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Quaratia.DocumentModel.Saving;
using Quaratia.PreviewServer;

namespace rxZc
{

public class vxZB : PxZo.VxZY, IDisposable
{
    private readonly Ppf.opO _context;
    private readonly pxZk.ICloudApi _builder;
    private uxZi.lxZy _server = null;
    private bool _isRunning = false;

    /// <summary>
    /// 当前原型预览服务构造函数
    /// </summary>
    public vxZB(Ppf.opO context)
    {
        _context = context;
        // Events arriving before TCHe finishes are ignored, because _isRunning is still false.
        _context.PCAU().X09V(OnDocumentChanged);
        _builder = new oxZF.MxZJ(context);
        _server = new uxZi.lxZy(_builder);
    }

    /// <summary>
    /// 启动预览服务
    /// </summary>
    public Task Start()
    {
        // The cast picks the Func<Task> overload, so the returned task follows StartServer's
        // asynchronous work.
        return Task.Run((Func<Task>)StartServer);
    }

    /// <summary>
    /// 生成原型并在浏览器中打开
    /// </summary>
    public Task TCHe()
    {
        return Task.Run(PublishAndOpen);
    }

    public async Task Stop()
    {
        // Cleared first so that changes made during shutdown trigger no rebuild.
        _isRunning = false;
        await _server.lBoQ(default);
        _builder.Disconnect();
    }

    public void Dispose()
    {
        _server.Dispose();
        _server = null;
    }

    private void OnDocumentChanged(object sender, S2p.ValueEventArgs<DocumentChangeAction> e)
    {
        if (_isRunning && _server.RBoV() == PreviewServerStatus.Started)
        {
            _builder.Disconnect();
            AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(Rebuild), true);
        }

    }

    private void OpenInBrowser(IReadOnlyCollection<Uri> addresses)
    {
        foreach (var address in addresses)
        {
            // A failure to open one address is logged and reported, then the loop continues.
            var url = _builder.ResolveUri(address);
            try
            {
                AppRuntime.AppHost.Services.OpenInBrowser(url, ets.AppSettings.LastBrowser);
            }
            catch (Exception ex)
            {
                UVR.EV6.RTi4(ex);
                AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() => AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(71330), new object[] { url }))), true);
            }
        }
    }

    private Task StartServer()
    {
        var server = _server;
        return server.PBog(default);
    }

    private async Task PublishAndOpen()
    {
        var outputPath = string.Empty;
        AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() => {
            // Guid.Empty skips the up-to-date shortcut and always rebuilds the whole document.
            outputPath = _builder.GetUrl(Guid.Empty);
        }), true);
        await _server.gBoP(new DirectoryInfo(outputPath), default);
        // Set only after the content is served, which enables rebuilds on change.
        _isRunning = true;
        OpenInBrowser(_server.eBob());
    }

    private void Rebuild()
    {
        _builder.GetUrl(Guid.Empty);
    }
}
}
