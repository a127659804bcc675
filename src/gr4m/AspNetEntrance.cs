/*
 * Extension methods that cast an untyped receiver to IApplicationBuilder, so any other receiver
 * throws InvalidCastException, and then register middleware. One method serves .h5w requests under
 * library or interactions as rewritten .html files. Another serves files from a WebConfig root
 * with its start page as the default. A third adds response caching and sets a Cache-Control
 * header on GET requests according to the file extension.
 */
using System;
using System.Linq;
using cr4H;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.Extensions.FileProviders;
using Microsoft.Net.Http.Headers;

namespace gr4m
{
    internal static class AspNetEntrance
    {
        /// <summary>
        /// Extensions that get a week-long public cache. ".h5w" is also in PILF, which is checked
        /// first, so .h5w requests get no-cache instead.
        /// </summary>
        public static readonly string[] xIL3 = new string[]
        {
            ".css",
            ".js",
            ".svg",
            ".png",
            ".jpg",
            ".gif",
            ".woff",
            ".woff2",
            ".h5w",
        };

        /// <summary>
        /// Page extensions that always get no-cache and no-store. They are matched
        /// case-insensitively at the end of the path.
        /// </summary>
        public static readonly string[] PILF = new string[] { ".html", ".h5w", ".h5w1" };

        public static IApplicationBuilder BILO(this object app, object argument)
        {
            return ((IApplicationBuilder)app).UseMiddleware<br48.rr4a>(new object[] { argument });
        }

        public static IApplicationBuilder VIL2(this object app, object page)
        {
            IApplicationBuilder builder = (IApplicationBuilder)app;
            // The page is appended with no separator, so a page of "/x" gives "pages/x".
            string pagePath = string.Concat("pages", (string)page);
            // UseWhen rejoins the main pipeline after the branch. MapWhen in LILg does not rejoin
            // it.
            builder.UseWhen(
                ctx => ctx.Request.Path.StartsWithSegments(pagePath),
                branch => branch.UseMiddleware<Ir4d.Wr43>());
            return builder;
        }

        public static IApplicationBuilder LILg(this object app)
        {
            IApplicationBuilder builder = (IApplicationBuilder)app;
            string[] paths = new string[] { "library", "interactions" };
            builder.MapWhen(
                ctx =>
                {
                    PathString requestPath = ctx.Request.Path;
                    // This returns early so that Value is never read when the path is empty.
                    if (!requestPath.HasValue)
                    {
                        return false;
                    }
                    // The extension test ignores case, so "/library/A.H5W" passes this check.
                    if (!requestPath.Value.EndsWith(".h5w", StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                    // StartsWithSegments matches whole path segments only.
                    return paths.Any(path => requestPath.StartsWithSegments(path));
                },
                branch =>
                {
                    RewriteOptions options = new RewriteOptions();
                    foreach (string path in paths)
                    {
                        string trimmed = path.TrimStart('/');
                        // The rule matches the path without its leading slash and drops the
                        // prefix, so "library/doc.h5w" becomes "/doc.html". Passing true stops any
                        // later rule from running after a match.
                        options.AddRewrite($"^{trimmed}/(.*).h5w$", "/$1.html?$2", true);
                    }
                    // The rewriter must come before the static file middleware so that the file
                    // lookup sees the rewritten .html path.
                    branch.UseRewriter(options);
                    branch.UseStaticFiles(new StaticFileOptions
                    {
                        FileProvider = new PhysicalFileProvider(B7o.O78.Dq5B().VFsQ())
                    });
                });
            return builder;
        }

        public static IApplicationBuilder eILq(this object app, object config)
        {
            WebConfig webConfig = (WebConfig)config;
            FileServerOptions options = new FileServerOptions();

            // With default files enabled, a request for a directory is answered with a default
            // page from that directory.
            options.EnableDefaultFiles = true;
            options.EnableDirectoryBrowsing = false;
            options.FileProvider = new PhysicalFileProvider(webConfig.CILx().FullName);
            // The start page is added after the built-in default names, so files such as
            // default.htm are tried before it.
            options.DefaultFilesOptions.DefaultFileNames.Add(webConfig.StartPage);
            return ((IApplicationBuilder)app).UseFileServer(options);
        }

        public static IApplicationBuilder xILY(this object app)
        {
            IApplicationBuilder builder = (IApplicationBuilder)app;
            // Response caching is registered before the header middleware, so it can store
            // responses that carry the headers set below.
            builder.UseResponseCaching();
            return builder.Use(async (context, next) =>
            {
                // This runs for every request, whatever its method or path.
                Kr4J.rr4o.aILk(context);
                HttpRequest request = context.Request;
                // Only GET requests with a path get a header. Any other request passes through
                // unchanged.
                if (IsCacheableRequest(request))
                {
                    // The header is set before next() runs, while the response has not started
                    // yet.
                    context.Response.GetTypedHeaders().CacheControl = GetCacheControl(request);
                }
                await next();
            });
        }

        private static CacheControlHeaderValue GetCacheControl(HttpRequest request)
        {
            string path = request.Path.Value;
            // Page extensions are checked before static ones, so a path in both lists counts as a
            // page.
            if (IsPageFile(path))
            {
                return NoCacheHeader();
            }
            if (IsStaticFile(path))
            {
                return LongCacheHeader();
            }
            // Any path matching neither list gets no-store with max-age 0.
            return NoStoreHeader();
        }

        private static bool IsCacheableRequest(HttpRequest request)
        {
            if (!HttpMethods.IsGet(request.Method))
            {
                return false;
            }
            return request.Path.HasValue;
        }

        private static bool IsPageFile(string requestPath)
        {
            return PILF.Any(type => requestPath.EndsWith(type, StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsStaticFile(string requestPath)
        {
            return xIL3.Any(type => requestPath.EndsWith(type, StringComparison.OrdinalIgnoreCase));
        }

        private static CacheControlHeaderValue NoCacheHeader()
        {
            CacheControlHeaderValue header = new CacheControlHeaderValue();

            // The header sets both no-cache and no-store, so caches neither reuse nor keep the
            // page.
            header.NoCache = true;
            header.NoStore = true;
            return header;
        }

        private static CacheControlHeaderValue NoStoreHeader()
        {
            CacheControlHeaderValue header = new CacheControlHeaderValue();
            header.NoStore = true;
            header.MaxAge = new TimeSpan?(TimeSpan.FromSeconds(0.0));
            return header;
        }

        private static CacheControlHeaderValue LongCacheHeader()
        {
            CacheControlHeaderValue header = new CacheControlHeaderValue();
            header.Public = true;
            // 604800 seconds is 7 days, and public allows shared caches to store the response.
            header.MaxAge = new TimeSpan?(TimeSpan.FromSeconds(604800.0));
            return header;
        }
    }
}
