/*
 * Helpers for a time-stamped "/pages/" URL scheme. ApplyQuaratiaReferer handles GET requests: it
 * stores a regex match from the path in HttpContext.Items under "QuaratiaReferer" and rewrites the
 * path. RedirectToCurrentPage later reads that item and redirects static-resource requests whose
 * stored value differs from the target file's last-write stamp. The item is the only state the two
 * share, so ApplyQuaratiaReferer must run earlier in the same request for its value to count.
 */
using System;
using System.IO;
using Microsoft.AspNetCore.Http;

namespace QuaratiaResourcePackServer.Utils
{
    internal static class HttpRequestHttpResponseExtensions
    {
        /// <summary>
        /// リクエストパスにAxureのリソースを読み込むための
        /// refererを加える
        /// </summary>
        public static void ApplyQuaratiaReferer(this HttpContext context)
        {
            var request = context.Request;
            if (!HttpMethods.IsGet(request.Method))
                return;

            if (request.Path.HasValue)
            {
                var referer = System.Text.RegularExpressions.Regex.Match(request.Path, @"/pages/.+/.html").Value;
                // Match.Value is an empty string when nothing matches, so the item is stored on
                // every GET request that has a path.
                context.Items["QuaratiaReferer"] = referer;

                if (!global::MelsaVan.StringExtensions.IsEmpty(referer))
                    request.Path = global::MelsaVan.StringExtensions.ReplaceFirst(request.Path.Value, referer, "pages/", 0);
            }
        }

        /// <summary>
        /// ページの更新時刻とrefererが一致しない場合は最新のパスへリダイレクトする
        /// </summary>
        public static bool RedirectToCurrentPage(this HttpContext context, string targetPath)
        {
            var req = context.Request;
            if (IsQuaratiaStaticResource(req))
            {
                string referarPath;
                // Requests that skipped ApplyQuaratiaReferer have no item and count as an empty
                // referer, which always leads to a redirect.
                if (context.Items.ContainsKey("QuaratiaReferer"))
                    referarPath = context.Items["QuaratiaReferer"] as string;
                else
                    referarPath = string.Empty;

                var targetPageLastModified = GetLastModifiedOn(targetPath);

                // Example: a file last written at 09:05:07 gives "090507". For path
                // "/pages/a.html" with no PathBase or query, the redirect target is
                // "/pages/090507pages/a.html".
                if (string.IsNullOrEmpty(referarPath) || referarPath != targetPageLastModified)
                {
                    context.Response.Redirect(string.Format(@"{0}/pages/{1}{2}{3}", req.PathBase, targetPageLastModified, req.Path.Value.Substring(1), req.QueryString));
                    return true;
                }
            }
            return false;
        }

        private static bool IsQuaratiaStaticResource(HttpRequest request)
        {
            if (!HttpMethods.IsGet(request.Method))
                return false;

            if (!request.Path.HasValue)
                return false;

            var path = request.Path.Value;

            // Only GET requests whose path contains "/pages/", "/html_files/" or "/resources/" go
            // through the redirect check.
            if (path.Contains(@"/pages/") || path.Contains(@"/html_files/"))
                return true;

            return path.Contains(@"/resources/");
        }

        private static string GetLastModifiedOn(string filePath)
        {
            var lastModifiedOn = File.GetLastWriteTime(filePath);
            // Only the local hour, minute and second are kept, each padded to two digits, so the
            // same time of day on different dates gives the same stamp.
            return string.Format(@"{0:00}{1:00}{2:00}", lastModifiedOn.Hour, lastModifiedOn.Minute, lastModifiedOn.Second);
        }
    }
}
