/*
 * Runs a local web host that serves one site per directory on the loopback address. Setting
 * directories rebuilds the shared Sites collection, giving the directories consecutive ports that
 * start at 32767. The Kestrel setup then listens on each site's endpoint, and the same Sites and
 * provider instances are registered as singletons in the host's services. Restart and refresh stop
 * a running host before starting it again. Stopping is allowed only from the Started status, which
 * then moves through Stopping to Stopped.
 */
using Quaratia.PreviewServer;
using Br41;
using fraD;
using jr4L;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using pr4X;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace PreviewHosting
{

    internal partial class PreviewServerHost : IDisposable
    {
        /// <summary>
        /// Always loopback, so every site endpoint built here can be reached only from the local
        /// machine.
        /// </summary>
        private readonly IPAddress _address;
        private readonly yr4f _provider;
        private Task _hostTask;
        private IWebHost _webHost;
        /// <summary>
        /// Set by the first Dispose call so that later calls do nothing.
        /// </summary>
        private bool _disposed;

        public IReadOnlyCollection<Uri> Urls { get; private set; }

        public IReadOnlyCollection<DirectoryInfo> Directories { get; private set; }

        public fr4t Sites { get; private set; }

        public PreviewServerStatus Status { get; private set; }

        public PreviewServerHost(yr4f provider)
        {
            _address = IPAddress.Loopback;
            Sites = new fr4t();
            _provider = provider;
        }

        public void SetDirectory(DirectoryInfo directory)
        {
            SetDirectories(new List<DirectoryInfo> { directory });
        }

        public void SetDirectories(IReadOnlyCollection<DirectoryInfo> directories)
        {
            Directories = directories;
            // The Select overload with an index passes each directory's position, which CreateSite
            // turns into a port. The query is deferred, so CreateSite runs only when the sequence
            // is enumerated.
            IEnumerable<Tr4c> sites = directories.Select(CreateSite);
            Sites.Clear();
            Sites.xIL8(sites);
        }

        public Task StartAsync(IReadOnlyCollection<DirectoryInfo> directories, CancellationToken cancellationToken = default)
        {
            SetDirectories(directories);
            return StartAsync(cancellationToken);
        }

        public async Task RestartAsync(IReadOnlyCollection<DirectoryInfo> directories, CancellationToken cancellationToken = default)
        {
            await StopAsync(cancellationToken);
            await StartAsync(directories, cancellationToken);
        }

        public async Task RestartAsync(CancellationToken cancellationToken = default)
        {
            await StopAsync(cancellationToken);
            // Reuses the previously set Directories, and SetDirectories rebuilds the sites from
            // them, so ports are handed out again in the same order.
            await StartAsync(Directories, cancellationToken);
        }

        public Task RefreshAsync(CancellationToken cancellationToken = default)
        {
            return StartOrRestartAsync(cancellationToken);
        }

        public Task RefreshAsync(DirectoryInfo directory, CancellationToken cancellationToken = default)
        {
            return RefreshAsync(new DirectoryInfo[1] { directory }, cancellationToken);
        }

        public Task RefreshAsync(IReadOnlyCollection<DirectoryInfo> directories, CancellationToken cancellationToken = default)
        {
            SetDirectories(directories);
            return StartOrRestartAsync(cancellationToken);
        }

        private Task StartOrRestartAsync(CancellationToken cancellationToken)
        {
            // A running host has to be stopped before it starts again; any other status goes
            // straight to a start.
            if (Status == PreviewServerStatus.Started)
            {
                return RestartAsync(cancellationToken);
            }

            return StartAsync(cancellationToken);
        }

        private void EnsureDefaultSite()
        {
            // Returns early when Sites.BIhj() is true; otherwise it adds a site with no directory
            // on port 32767.
            if (!Sites.BIhj())
            {
                return;
            }
            Tr4c site = new Tr4c();
            site.fIhc(new IPEndPoint(_address, 32767));
            Sites.Add(site);
        }

        public async Task StopAsync(CancellationToken cancellationToken = default)
        {
            // Calling stop while the status is Stopping or Stopped throws, so a second stop call
            // fails instead of repeating.
            if (Status != PreviewServerStatus.Started)
            {
                throw new InvalidOperationException(fraD.xraI.qESJ(564358));
            }
            Status = PreviewServerStatus.Stopping;
            if (_webHost != null)
            {
                _webHost.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.IApplicationLifetime>().StopApplication();
                // Waits until the host has finished shutting down, or the token is cancelled,
                // before the status becomes Stopped.
                await _webHost.WaitForShutdownAsync(cancellationToken);
            }
            Status = PreviewServerStatus.Stopped;
        }

        public void Stop()
        {
            if (Status != PreviewServerStatus.Started)
            {
                throw new InvalidOperationException(fraD.xraI.qESJ(564358));
            }
            Status = PreviewServerStatus.Stopping;
            if (_webHost != null)
            {
                // Only signals shutdown and does not wait for it; unlike StopAsync, this also
                // empties Sites.
                _webHost.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.IApplicationLifetime>().StopApplication();
            }
            Sites.Clear();
            Status = PreviewServerStatus.Stopped;
        }

        private static IPEndPoint ParseEndPoint(object value)
        {
            Uri uri = default(Uri);
            if (!Uri.TryCreate((string)value, UriKind.Absolute, out uri))
            {
                throw new FormatException(fraD.xraI.qESJ(564466));
            }
            IPAddress address = IPAddress.Parse(uri.Host);
            int port = uri.Port < 0 ? 0 : uri.Port;
            return new IPEndPoint(address, port);
        }

        private static Uri ParseUri(object value)
        {
            return new Uri((string)value);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                // Only the web host is released here; the provider passed to the constructor is
                // not disposed.
                _webHost?.Dispose();
            }
            _disposed = true;
        }

        private Tr4c CreateSite(DirectoryInfo directory, int index)
        {
            // The first directory (index 0) gets port 32767 and the third (index 2) gets 32769.
            int port = 32767 + index;
            Tr4c site = new Tr4c();
            site.cIhq(directory);
            site.fIhc(new IPEndPoint(_address, port));
            return site;
        }

        private void ConfigureKestrel(WebHostBuilderContext context, KestrelServerOptions options)
        {
            // Leaves the Server header out of responses.
            options.AddServerHeader = false;
            foreach (Tr4c site in Sites.Items)
            {
                options.Listen(site.FIhn());
            }
        }

        private void ConfigureServices(IServiceCollection services)
        {
            // Registers these exact instances, so services resolved from the host see the same
            // Sites that SetDirectories fills.
            services.AddSingleton(Sites);
            services.AddSingleton(_provider);
        }
    }
}
