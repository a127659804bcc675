/*
 * Before static HTML is served, asks the page generator to produce the page and may redirect to a
 * time-stamped URL. For a ".html" path, IsRootPage derives a name and Validate filters it.
 * SendDetachCommand is then awaited with that name and the file's physical path, and
 * RedirectToCurrentPage decides whether the request ends with a redirect. Every other request
 * passes to the next middleware.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using pxZk;

namespace QuaratiaResourcePackServer
{
    class StaticPageMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly ICloudApi _pageGenerator;
        private readonly PhysicalFileProvider _fileProvider;

        public StaticPageMiddleware(RequestDelegate next, AppConfig appConfig, ICloudApi pageGenerator)
        {
            _next = next;
            _pageGenerator = pageGenerator;
            // Request paths are mapped to physical files under the configured root directory.
            _fileProvider = new PhysicalFileProvider(appConfig.RootDirectory.FullName);
        }

        public async Task InvokeAsync(HttpContext context)
        {
            var path = context.Request.Path;
            string absolutePath;
            // Generation is attempted only for ".html" requests that pageGenerator.Validate accepts
            // for the derived name.
            if (IsRootPage(path, out absolutePath) && _pageGenerator.Validate(absolutePath))
            {
                var targetPath = _fileProvider.GetFileInfo(path).PhysicalPath;
                await _pageGenerator.SendDetachCommand(absolutePath, targetPath);

                if (Utils.HttpRequestHttpResponseExtensions.RedirectToCurrentPage(context, targetPath))
                    return;
            }
            await _next(context);
        }

        /// <summary>
        /// ルート配下にあるHTMLページへのリクエストかどうかを判断する
        /// </summary>
        private static bool IsRootPage(PathString path, out string absolutePath)
        {
            absolutePath = null;

            if (!path.HasValue || !path.Value.EndsWith(".html", StringComparison.OrdinalIgnoreCase))
                return false;

            // Example: "/docs/a.html" gives "docs/a.html". The first ".html" is at index 6, so
            // absolutePath is "docs/a".
            var relativePath = path.Value.Substring(1);
            var indexOffset = relativePath.IndexOf(".html", StringComparison.OrdinalIgnoreCase);
            absolutePath = relativePath.Substring(0, indexOffset);
            return true;
        }
    }
}
