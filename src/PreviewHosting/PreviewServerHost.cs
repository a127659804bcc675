/*
 * Runs a local web host for previewing directories, giving each directory its own loopback
 * endpoint. SetDirectories turns the directory list into site bindings on consecutive ports from
 * 32767 and refills the shared endpoint collection in place. ConfigureKestrel opens a listener for
 * each binding, and ConfigureServices registers that same collection and the settings as
 * singletons. Status tracks the lifecycle: the stop methods require Started, pass through Stopping
 * and end at Stopped, and UpdateAsync uses Status to choose between restarting and starting.
 * Dispose releases the web host once.
 */
namespace PreviewHosting
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using Quaratia.PreviewServer;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Server.Kestrel.Core;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Logging.Abstractions;
    using Microsoft.Extensions.Logging.Console;

    using static System.FormattableString;

    internal class PreviewServerHost : IDisposable
    {
        /// <summary>
        /// Every binding uses this address, so the listeners accept connections only from the local
        /// machine.
        /// </summary>
        private readonly IPAddress loopbackAddress;

        private readonly PreviewConfiguration.PreviewSettings settings;

        private Task runTask;

        private IWebHost webHost;

        private bool disposed;

        private IReadOnlyCollection<Uri> urls;

        private IReadOnlyCollection<DirectoryInfo> directories;

        /// <summary>
        /// This is one instance for the host's lifetime; Kestrel configuration and the DI container
        /// both read it.
        /// </summary>
        private PreviewEndpoints.EndpointCollection endpoints;

        /// <summary>
        /// StopAsync and Stop throw unless this is Started, and StartOrRestartAsync branches on it.
        /// </summary>
        private PreviewServerStatus status;

        public PreviewServerHost(PreviewConfiguration.PreviewSettings settings)
        {
            loopbackAddress = IPAddress.Loopback;
            // The collection is created once and later cleared and refilled rather than replaced,
            // so anything holding the registered singleton sees the current bindings.
            endpoints = new PreviewEndpoints.EndpointCollection();
            this.settings = settings;
        }

        public IReadOnlyCollection<Uri> Urls
        {
            get { return urls; }
            private set { urls = value; }
        }

        public IReadOnlyCollection<DirectoryInfo> Directories
        {
            get { return directories; }
            private set { directories = value; }
        }

        public PreviewEndpoints.EndpointCollection Endpoints
        {
            get { return endpoints; }
            private set { endpoints = value; }
        }

        public PreviewServerStatus Status
        {
            get { return status; }
            private set { status = value; }
        }

        /// <summary>
        /// Wraps the directory in a one-element list so that both overloads share the binding
        /// logic.
        /// </summary>
        public void SetDirectory(DirectoryInfo directory)
        {
            this.SetDirectories(new List<DirectoryInfo>()
            { directory });
        }

        public void SetDirectories(IReadOnlyCollection<DirectoryInfo> directories)
        {
            Directories = directories;
            // The Select overload passes each directory's position as index, so three directories
            // get ports 32767, 32768 and 32769.
            var bindings = directories.Select(CreateBinding);
            // Old bindings are cleared first so that they are not mixed with the new ones.
            Endpoints.Clear();
            Endpoints.AddRange(bindings);
        }

        public Task StartAsync(IReadOnlyCollection<DirectoryInfo> directories, CancellationToken cancellationToken = default(CancellationToken))
        {
            SetDirectories(directories);
            return StartAsync(cancellationToken);
        }

        public async Task RestartAsync(IReadOnlyCollection<DirectoryInfo> directories, CancellationToken cancellationToken = default(CancellationToken))
        {
            {
                await this.StopAsync(cancellationToken);
                await StartAsync(directories, cancellationToken);
            }
        }

        /// <summary>
        /// Reuses the directories from the last SetDirectories call.
        /// </summary>
        public async Task RestartAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            {
                await this.StopAsync(cancellationToken);
                await StartAsync(Directories, cancellationToken);
            }
        }

        public Task UpdateAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return StartOrRestartAsync(cancellationToken);
        }

        public Task UpdateAsync(DirectoryInfo directory, CancellationToken cancellationToken = default(CancellationToken))
        {
            return UpdateAsync(new[]
            { directory }, cancellationToken);
        }

        public Task UpdateAsync(IReadOnlyCollection<DirectoryInfo> directories, CancellationToken cancellationToken = default(CancellationToken))
        {
            SetDirectories(directories);
            return StartOrRestartAsync(cancellationToken);
        }

        /// <summary>
        /// Only Started leads to a restart; every other status goes to StartAsync.
        /// </summary>
        private Task StartOrRestartAsync(CancellationToken cancellationToken)
        {
            if (Status == PreviewServerStatus.Started)
            {
                return RestartAsync(cancellationToken);
            }

            return StartAsync(cancellationToken);
        }

        public async Task StartAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            {
                await this.StopAsync(cancellationToken);
            }
        }

        /// <summary>
        /// With no bindings, this adds one binding on loopback port 32767 with no directory. That
        /// is the same port CreateBinding gives index 0.
        /// </summary>
        private void EnsureDefaultEndpoint()
        {
            if (Endpoints.IsEmpty())
            {
                PreviewEndpoints.EndpointCollection collection = Endpoints;
                var binding = new PreviewSites.SiteBinding();
                binding.SetEndPoint(new IPEndPoint(loopbackAddress, 32767));
                collection.Add(binding);
            }
        }

        /// <summary>
        /// Stopping is set before shutdown is signalled, and Stopped is set only after
        /// WaitForShutdownAsync returns. If the wait is cancelled and throws, Status stays
        /// Stopping.
        /// </summary>
        public async Task StopAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            {
                if (Status != PreviewServerStatus.Started)
                {
                    throw new InvalidOperationException(Invariant($"{nameof(StartAsync)} can only be called when in the {nameof(PreviewServerStatus.Started)} status."));
                }

                Status = PreviewServerStatus.Stopping;
                if (webHost != null)
                {
                    webHost.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.IApplicationLifetime>().StopApplication();
                    await webHost.WaitForShutdownAsync(cancellationToken);
                }

                Status = PreviewServerStatus.Stopped;
            }
        }

        /// <summary>
        /// Unlike StopAsync, this only signals shutdown and does not wait for it. It also clears
        /// Endpoints, so a later start has no bindings until directories are set again.
        /// </summary>
        public void Stop()
        {
            if (Status != PreviewServerStatus.Started)
            {
                throw new InvalidOperationException(Invariant($"{nameof(StartAsync)} can only be called when in the {nameof(PreviewServerStatus.Started)} status."));
            }

            Status = PreviewServerStatus.Stopping;
            if (webHost != null)
            {
                webHost.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.IApplicationLifetime>().StopApplication();
            }

            Endpoints.Clear();
            Status = PreviewServerStatus.Stopped;
        }

        private static IPEndPoint ParseEndPoint(Object value)
        {
            if (!Uri.TryCreate((String)value, UriKind.Absolute, out var uri))
            {
                throw new FormatException(Invariant($"{nameof(value)} != absolute"));
            }

            return new IPEndPoint(IPAddress.Parse(uri.Host), uri.Port >= 0 ? uri.Port : 0);
        }

        /// <summary>
        /// The cast requires a String, and the Uri constructor throws UriFormatException for text
        /// it cannot parse.
        /// </summary>
        private static Uri ParseUri(Object value)
        {
            return new Uri((String)value);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops, and the null-conditional call covers a
        /// host that was never created.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                webHost?.Dispose();
            }

            disposed = true;
        }

        private PreviewSites.SiteBinding CreateBinding(DirectoryInfo directory, Int32 index)
        {
            // The index comes from Select. An index above 32768 pushes the port past 65535, and
            // IPEndPoint then throws ArgumentOutOfRangeException.
            var port = 32767 + index;
            var binding = new PreviewSites.SiteBinding();
            binding.SetDirectory(directory);
            binding.SetEndPoint(new IPEndPoint(loopbackAddress, port));
            return binding;
        }

        private void ConfigureKestrel(WebHostBuilderContext context, KestrelServerOptions options)
        {
            // Stops responses from carrying the Server header.
            options.AddServerHeader = false;

            // Opens one listener per binding, so a port that is already in use stops the host when
            // it binds.
            foreach (var binding in Endpoints.Items)
            {
                options.Listen(binding.GetEndPoint());
            }
        }

        private void ConfigureServices(IServiceCollection services)
        {
            // Registers the same instances this class holds, so changes made here are visible to
            // resolved services.
            services.AddSingleton(Endpoints);
            services.AddSingleton(settings);
        }
    }
}
