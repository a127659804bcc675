/*
 * Handles versioned asset URLs and page responses for the web server. StripVersionSegment takes
 * the first regex match out of a GET path and records it in HttpContext.Items under a fixed key.
 * RedirectToCurrentVersion later reads that entry and compares it with a stamp derived from a
 * file's last write time, so it depends on StripVersionSegment having run first. The endpoint
 * helpers map routes to branch pipelines with a single middleware each, and
 * HtmlInjectionMiddleware buffers downstream output and inserts generator-supplied script text
 * into HTML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace WebServer.Versioning
{
    internal static class VersionedPathExtensions
    {
        /// <summary>
        /// Only acts on GET requests with a path. The match, even an empty one, is stored in Items
        /// before the empty check, so the redirect logic always finds the key once this has run.
        /// </summary>
        public static void StripVersionSegment(this object a)
        {
            HttpRequest request = ((HttpContext)a).Request;
            if (!HttpMethods.IsGet(request.Method)) return;

            PathString path;
            path = request.Path;
            if (!path.HasValue) return;

            string version;
            version = Regex.Match(request.Path, lLQ0.ELQe.ULf1(553106)).Value;
            ((IDictionary<object, object>)(((HttpContext)a).Items))[lLQ0.ELQe.ULf1(553152)] = version;

            if (EVXj.StringExtensions.IsNullOrEmpty(version)) return;

            HttpRequest target;
            target = request;

            path = request.Path;
            // Only the first occurrence is replaced, and the request is changed in place, so
            // routing after this point sees the path without the version text.
            target.Path = (PathString)EVXj.StringExtensions.ReplaceFirst(path.Value, version, lLQ0.ELQe.ULf1(28644), 0);
        }

        /// <summary>
        /// Returns true only when a redirect was issued; b is a file path whose last write time
        /// supplies the current stamp.
        /// </summary>
        public static bool RedirectToCurrentVersion(this object a, object b)
        {
            HttpRequest request = ((HttpContext)a).Request;
            if (!IsVersionedAsset(request)) return false;

            string current = GetVersionStamp(b);

            string requested;
            requested = ((IDictionary<object, object>)((HttpContext)a).Items).ContainsKey(lLQ0.ELQe.ULf1(553152)) ? ((IDictionary<object, object>)((HttpContext)a).Items)[lLQ0.ELQe.ULf1(553152)] as string : string.Empty;

            // An empty stored value never counts as a match, so a versioned-asset request that
            // carried no version text is always redirected.
            if (!string.IsNullOrEmpty(requested) && requested == current) return false;

            string format = lLQ0.ELQe.ULf1(553196);
            string path = request.Path.Value;
            // Substring drops the leading slash, which is always present because the path has a
            // value; for example "/app.js" becomes "app.js" before it is combined with PathBase,
            // the stamp and the query string.
            string location = string.Format(format, request.PathBase, current, path.Substring(1, path.Length - 1), request.QueryString);

            ((HttpContext)a).Response.Redirect(jIMs.eIMF.LIMJ(location));
            return true;
        }

        /// <summary>
        /// True only for GET requests whose path contains at least one of three fixed substrings.
        /// </summary>
        private static bool IsVersionedAsset(object a)
        {
            HttpRequest request = (HttpRequest)a;
            if (!HttpMethods.IsGet(request.Method)) return false;

            PathString path;
            path = request.Path;
            if (!path.HasValue) return false;

            string value = path.Value;
            return value.Contains(lLQ0.ELQe.ULf1(71356)) || value.Contains(lLQ0.ELQe.ULf1(71368)) || value.Contains(lLQ0.ELQe.ULf1(71378));
        }

        /// <summary>
        /// Only the hour, minute and second of the local write time are used, so a write at
        /// 14:05:09 yields the same stamp on any date.
        /// </summary>
        private static string GetVersionStamp(object a)
        {
            DateTime written = File.GetLastWriteTime((string)a);
            return string.Format(lLQ0.ELQe.ULf1(553224), written.Hour, written.Minute, written.Second);
        }
    }
}

namespace WebServer.Configuration
{
    internal class WebServerOptions
    {
        public System.IO.DirectoryInfo RootDirectory { get; set; }

        public string StartPage { get; set; } = lLQ0.ELQe.ULf1(70114);
    }
}

namespace WebServer.Endpoints
{
    internal static class PageEndpointExtensions
    {
        /// <summary>
        /// Maps the pattern for every HTTP method to its own branch pipeline that holds only the
        /// page middleware.
        /// </summary>
        public static IEndpointConventionBuilder MapPage(this object a, object b) { return ((IEndpointRouteBuilder)a).Map((string)b, ((IEndpointRouteBuilder)a).CreateApplicationBuilder().UseMiddleware<WebServer.Middleware.PageGenerationMiddleware>().Build()); }
    }
}

namespace WebServer.Middleware
{
    internal class PageGenerationMiddleware
    {
        private readonly RequestDelegate next;

        public PageGenerationMiddleware(RequestDelegate a) { next = a; }

        /// <summary>
        /// Sets status 200 and runs the generator synchronously; next is not called, so the branch
        /// ends here.
        /// </summary>
        public System.Threading.Tasks.Task Invoke(Microsoft.AspNetCore.Http.HttpContext context, rq0v.Jq0f pageGenerator)
        {
            context.Response.StatusCode = 200;
            pageGenerator.jFIQ();

            return Task.CompletedTask;
        }
    }
}

namespace WebServer.Injection
{
    internal class HtmlInjectionMiddleware
    {
        private readonly RequestDelegate next;

        public HtmlInjectionMiddleware(RequestDelegate a) { next = a; }

        public async Task InvokeAsync(HttpContext context, rq0v.Jq0f pageGenerator)
        {
            var size = default(long?);
            // Runs when headers start to go out and clears ContentLength, because the rewritten
            // body differs in length from whatever downstream set.
            Task ResetContentLength()
            {
                context.Response.ContentLength = size;
                return Task.CompletedTask;
            }

            var response = context.Response;
            Stream original = response.Body;
            var buffer = new MemoryStream();

            try
            {

                response.Body = buffer;
                // Registered before next runs so the callback is in place before any downstream
                // write starts the response.
                context.Response.OnStarting(ResetContentLength);
                await next(context);

                response.Body.Seek(0, SeekOrigin.Begin);
                using (var reader = new StreamReader(response.Body))
                {
                    // The original stream is restored before writing, so the injected text reaches
                    // the client rather than the buffer; an empty body writes nothing.
                    string body = await reader.ReadToEndAsync(); response.Body = original;
                    if (!string.IsNullOrEmpty(body))
                    {
                        string injected = InjectScript(body, pageGenerator.PFIf()); await response.WriteAsync(injected);
                    }
                }
            }
            finally { if (buffer != null) buffer.Dispose(); }
        }

        /// <summary>
        /// All case-insensitive copies of one fixed string are removed first. If the opening marker
        /// is missing, or the closing marker comes before it, the text is returned unchanged.
        /// </summary>
        private string InjectScript(string a, string b)
        {
            if (string.IsNullOrEmpty(a)) return a;

            a = Regex.Replace(a, Regex.Escape(lLQ0.ELQe.ULf1(71904)), string.Empty, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

            var start = a.IndexOf(lLQ0.ELQe.ULf1(72096), StringComparison.OrdinalIgnoreCase);
            var end = a.IndexOf(lLQ0.ELQe.ULf1(72112), StringComparison.OrdinalIgnoreCase);
            if (start < 0 || end < start) return a;
            // Searches only between the two markers; with start 10 and end 50 it looks at
            // positions 10 through 49, and if nothing is found the insertion goes just before the
            // closing marker.
            var before = a.IndexOf(lLQ0.ELQe.ULf1(72130), start, end - start, StringComparison.OrdinalIgnoreCase);

            var i = before == -1 ? end : before;
            return a.Insert(i, lLQ0.ELQe.ULf1(553272) + b + lLQ0.ELQe.ULf1(553882));
        }
    }
}

namespace WebServer.Info
{
    internal static class FormatVersionEndpointExtensions
    {
        /// <summary>
        /// Unlike MapPage, this route answers GET requests only.
        /// </summary>
        public static IEndpointConventionBuilder MapFormatVersion(this object a, object b) { return ((IEndpointRouteBuilder)a).MapGet((string)b, ((IEndpointRouteBuilder)a).CreateApplicationBuilder().UseMiddleware<WebServer.Handlers.FormatVersionMiddleware>().Build()); }
    }
}

namespace WebServer.Handlers
{
    internal class FormatVersionMiddleware
    {
        private readonly RequestDelegate next;

        public FormatVersionMiddleware(RequestDelegate a) { next = a; }

        public async System.Threading.Tasks.Task InvokeAsync(Microsoft.AspNetCore.Http.HttpContext context)
        {
            await context.Response.WriteAsJsonAsync(new bzo<string>(Quaratia.Axvg.IntermediateFormat.wInF.ToString()));
        }
    }
}
