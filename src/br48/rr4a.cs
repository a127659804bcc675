using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using pr4X;

namespace br48
{
    /// <summary>
    /// Runs before the static files: a requested ".html" page that the generator knows is
    /// regenerated on disk before it is served.
    /// </summary>
    internal class rr4a
    {
        private readonly RequestDelegate _next;
        private readonly yr4f _pageGenerator;
        private readonly PhysicalFileProvider _fileProvider;

        public rr4a(RequestDelegate next, cr4H.WebConfig config, yr4f pageGenerator)
        {
            _next = next;
            _pageGenerator = pageGenerator;
            _fileProvider = new PhysicalFileProvider(config.CILx().FullName);
        }

        public async Task InvokeAsync(HttpContext context)
        {
            PathString path = context.Request.Path;
            // "/docs/a.html" gives the page name "docs/a".
            if (path.HasValue && path.Value.EndsWith(".html", StringComparison.OrdinalIgnoreCase))
            {
                string relativePath = path.Value.Substring(1);
                string pageName = relativePath.Substring(0, relativePath.IndexOf(".html", StringComparison.OrdinalIgnoreCase));
                if (_pageGenerator.AFXQ(pageName))
                {
                    string targetPath = _fileProvider.GetFileInfo(path).PhysicalPath;
                    await _pageGenerator.tFX7(pageName, targetPath);
                    if (Kr4J.rr4o.RedirectToCurrentPage(context, targetPath))
                    {
                        return;
                    }
                }
            }
            await _next(context);
        }
    }
}
