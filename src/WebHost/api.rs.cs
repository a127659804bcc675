using System.IO;
using System.Linq;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.Net.Http.Headers;

using Microsoft.Extensions.FileProviders;

namespace WebHost
{
    /// <summary>
    /// Extension lists are matched case-insensitively against the end of the request path.
    /// Extensions in both lists follow whichever check runs first.
    /// </summary>
    internal static class Routes
    {
        // this path includes common extensions for static files which we need to have
        // a cache age of a week for this to help with the load times, even on localhost,
        // a significant speed savings
        public static readonly string[] cachedFileTypes =
        {
            ".css",
            ".js",
            ".txt",
            ".ico",
            ".png",
            ".jpg",
            ".jpeg",
            ".gif",
            ".woff"
        };

        // All these extensions for pages and resources need to have
        // no cache headers set so that the browser doesn't
        // cache the files (e.g., index.html, default.html)
        public static readonly string[] noCacheFileTypes = {
            ".html",
            ".htm",
            ".js"
        };

        /// <summary>
        /// The extra argument is passed to the Simulate middleware's constructor.
        /// </summary>
        public static IApplicationBuilder UseSimulateMiddleware(this object a, object b) => ((IApplicationBuilder)a).UseMiddleware<Simulate>(b);

        public static IApplicationBuilder UseSimulateFirstForgeRest(this object a, object b)
        {
            // The prefix is matched by whole segments, so a request for a longer name that merely
            // starts with the same text does not reach ForgeRestHandler.
            string pagePath = FileDispatcher.apiPath + (string)b;
            ((IApplicationBuilder)a).UseWhen(ctx =>
            {
                PathString path = ctx.Request.Path;
                return path.StartsWithSegments(pagePath);
            },
                    app => app.UseMiddleware<ForgeRestHandler>());
            return (IApplicationBuilder)a;
        }

        public static IApplicationBuilder UseSimulateForgeRestPy(this object a)
        {
            string[] paths = { "/Simulate.py", "/CallbackSimulation.log" };
            ((IApplicationBuilder)a).MapWhen(
                ctx =>
                {
                    PathString requestPath = ctx.Request.Path;
                    if (!requestPath.HasValue) return false;
                    // Only paths ending in ".log" under one of the listed segments take the
                    // branch. Every other path falls through.
                    if (requestPath.Value.EndsWith(".log", System.StringComparison.OrdinalIgnoreCase))
                        return paths.Any(path => requestPath.StartsWithSegments(path));
                    return false;
                },
                builder =>
                {
                    RewriteOptions rewriteOptions = new();
                    foreach (string file in paths)
                    {
                        // The rewrite middleware matches against the path without its leading
                        // slash. With the slash kept, the pattern would never match.
                        string mappedPath = file.TrimStart('/');
                        // $0 is the whole match, so "Simulate.py" becomes apiPath +
                        // "py/Simulate.py".
                        rewriteOptions.AddRewrite($"^{mappedPath}", $"{FileDispatcher.apiPath}py/$0", skipRemainingRules: true);
                    }
                    // The rewrite must run before the static files so the file lookup sees the
                    // rewritten path.
                    builder.UseRewriter(rewriteOptions);
                    builder.UseStaticFiles(new StaticFileOptions()
                    {
                        FileProvider = new PhysicalFileProvider(FileDispatcher.PullUpDim().GetPath())
                    });
                }
            );
            return (IApplicationBuilder)a;
        }

        public static IApplicationBuilder UseSimulateStaticFiles(this object a, object b)
        {
            HostSettings settings = (HostSettings)b;
            FileServerOptions options = new FileServerOptions()
            {
                EnableDefaultFiles = true,
                EnableDirectoryBrowsing = false,
                FileProvider = new PhysicalFileProvider(((FileSystemInfo)settings.GetHostDirectory()).FullName)
            };
            // The start page is appended after the built-in default names, so an index or default
            // file in the folder is served first.
            options.DefaultFilesOptions.DefaultFileNames.Add(settings.StartPage);
            return ((IApplicationBuilder)a).UseFileServer(options);
        }

        /* whenever we have a get request, add the defined headers so that we can have
         * control over the cache policy instead of the browser trying to guess everything
         * */
        public static IApplicationBuilder UseSimulateCaching(this object a)
        {
            ((IApplicationBuilder)a).UseResponseCaching();
            // The header is set before next() so it is in place before any later middleware starts
            // writing the response.
            return ((IApplicationBuilder)a).Use(async (context, next) =>
            {
                HttpContextHolder.Set(context);
                HttpRequest request = context.Request;
                if (ShouldSetupCacheControl(request))
                {
                    // Every qualifying GET gets a header. Paths with no listed extension get
                    // no-store.
                    context.Response.GetTypedHeaders().CacheControl = GetCacheHeaders(request);
                }
                await next();
            });
        }

        /* when the path leads to one of the page files, the cache control header prevents caching,
         * when it leads to one of the static files, it is public with a defined max-age,
         * in all other cases nothing is stored
         * */
        private static CacheControlHeaderValue GetCacheHeaders(HttpRequest request)
        {
            PathString path = request.Path;
            string requestPath = path.Value;
            // The no-cache list is checked first, so ".js" gets no-cache headers despite also
            // being in the cached list.
            if (IsNoCacheFileType(requestPath))
            {
                return NoCacheHeaders;
            }

            if (IsCachedFileType(requestPath))
            {
                return CachedHeaders;
            }

            return NoStoreHeaders;
        }

        private static bool ShouldSetupCacheControl(HttpRequest request)
        {
            // Only GET requests are given a policy. Other methods keep whatever headers later
            // handlers set.
            if (!HttpMethods.IsGet(request.Method))
                return false;

            PathString path = request.Path;
            return path.HasValue;
        }

        private static bool IsNoCacheFileType(string requestPath)
        {
            return noCacheFileTypes.Any(type => requestPath.EndsWith(type, System.StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsCachedFileType(string requestPath)
        {
            return cachedFileTypes.Any(type => requestPath.EndsWith(type, System.StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Each getter builds a new header value, so one response's header is never shared with
        /// another.
        /// </summary>
        private static CacheControlHeaderValue CachedHeaders
        {
            get
            {
                return new CacheControlHeaderValue()
                {
                    Public = true,
                    MaxAge = System.TimeSpan.FromDays(7.0)
                };
            }
        }

        private static CacheControlHeaderValue NoCacheHeaders
        {
            get
            {
                return new CacheControlHeaderValue()
                {
                    NoCache = true,
                    NoStore = true
                };
            }
        }

        /// <summary>
        /// MaxAge of zero together with no-store means the response is neither kept nor reused.
        /// </summary>
        private static CacheControlHeaderValue NoStoreHeaders
        {
            get
            {
                return new CacheControlHeaderValue()
                {
                    NoStore = true,
                    MaxAge = System.TimeSpan.FromDays(0.0)
                };
            }
        }
    }
}
