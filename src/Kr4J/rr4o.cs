using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;

namespace Kr4J
{
    /// <summary>
    /// The referer segment that page links carry in their path: aILk moves it out of the path into
    /// the request items, and RedirectToCurrentPage sends a page resource request whose referer
    /// differs from the page file's time stamp to the path with that stamp.
    /// </summary>
    internal static class rr4o
    {
        public static void aILk(HttpContext context)
        {
            HttpRequest request = context.Request;
            if (!HttpMethods.IsGet(request.Method) || !request.Path.HasValue)
            {
                return;
            }
            // An empty match is still stored so that RedirectToCurrentPage finds the key.
            string referer = Regex.Match(request.Path, @"/pages/.+/.html").Value;
            context.Items["QuaratiaReferer"] = referer;
            if (referer.Length != 0)
            {
                string path = request.Path.Value;
                int index = path.IndexOf(referer, StringComparison.Ordinal);
                request.Path = path.Substring(0, index) + "pages/" + path.Substring(index + referer.Length);
            }
        }

        public static bool RedirectToCurrentPage(HttpContext context, string targetPath)
        {
            HttpRequest request = context.Request;
            if (!IsPageResource(request))
            {
                return false;
            }
            string referer = context.Items.ContainsKey("QuaratiaReferer") ? context.Items["QuaratiaReferer"] as string : string.Empty;
            // The stamp is the local time of day of the page file, so "090503" for 09:05:03.
            DateTime written = File.GetLastWriteTime(targetPath);
            string stamp = string.Format(@"{0:00}{1:00}{2:00}", written.Hour, written.Minute, written.Second);
            if (!string.IsNullOrEmpty(referer) && referer == stamp)
            {
                return false;
            }
            context.Response.Redirect(string.Format(@"{0}/pages/{1}{2}{3}", request.PathBase, stamp, request.Path.Value.Substring(1), request.QueryString));
            return true;
        }

        private static bool IsPageResource(HttpRequest request)
        {
            if (!HttpMethods.IsGet(request.Method) || !request.Path.HasValue)
            {
                return false;
            }
            string path = request.Path.Value;
            return path.Contains(@"/pages/") || path.Contains(@"/html_files/") || path.Contains(@"/resources/");
        }
    }
}
