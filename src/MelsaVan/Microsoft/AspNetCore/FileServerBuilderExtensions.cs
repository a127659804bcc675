using FPT.Core.Configuration;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Headers;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using Microsoft.Net.Http.Headers;
using System;
using System.Linq;

namespace MelsaVan.Microsoft.AspNetCore
{
    static class FileServerBuilderExtensions
    {
        /// <summary>
        /// css、js、woff 等后缀列表
        /// </summary>
        static readonly string[] _cacheTypes = new string[] {
            ".css",
            ".js",
            ".jpg",
            ".png",
            ".gif",
            ".svg",
            ".jpeg",
            ".bmp",
            ".eot",
            ".woff",
            ".woff2",
            ".otf",
            ".ttf"
        };

        /// <summary>
        /// 禁止缓存的后缀列表
        /// </summary>
        static readonly string[] _noCacheTypes = new string[] {
            ".html",
            ".htm",
            ".shtml",
            ".xml",
            ".shtm",
            ".txp",
            ".txt",
            ".sct",
            ".properties"
        };


        /// <summary>
        /// 启用服务中间件
        /// </summary>
        public static IApplicationBuilder UseServiceMiddleware(this Object a, Object b)
        {
            // Casts a to the application builder and passes b to ServiceMiddleware as a
            // constructor argument. If a is not a builder, the cast gives null and the call
            // throws.
            return (a as IApplicationBuilder).UseMiddleware<ServiceMiddleware>(b);
        }


        /// <summary>
        /// 启用rewrite路由
        /// </summary>
        public static IApplicationBuilder UsePageRewrite(this Object a, Object b)
        {
            // StartsWithSegments matches whole segments only, so with b = "page", "/page/x" is
            // rewritten but "/pages" is not.
            var pagePath = "/" + b;
            (a as IApplicationBuilder).UseWhen(
                ctx => ctx.Request.Path.StartsWithSegments(pagePath),
                builder => builder.UseMiddleware<Middleware.RewriteMiddleware>()
            );
            // Returns the original builder so calls can chain; the conditional branch rejoins the
            // main pipeline afterwards.
            return a as IApplicationBuilder;
        }


        /// <summary>
        /// 启用静态文件
        /// </summary>
        public static IApplicationBuilder UsePublishFiles(this Object a)
        {
            var paths = new string[] { "/publish", "/document" };
            // MapWhen creates a terminal branch. Trailing-slash requests under /publish or
            // /document never return to the main pipeline, even when no file is found.
            return (a as IApplicationBuilder).MapWhen(
                ctx => ctx.Request.Path.HasValue
                    && ctx.Request.Path.Value.EndsWith("/", StringComparison.OrdinalIgnoreCase)
                    && paths.Any(path => ctx.Request.Path.StartsWithSegments(path)),
                builder =>
                {
                    var rewriteOptions = new RewriteOptions();
                    foreach (var path in paths)
                    {
                        var segment = path.TrimStart('/');
                        // The rewrite middleware matches the path without its leading slash, so
                        // the slash is trimmed from the segment. For example, "publish/a/b/"
                        // becomes "publish/a/b/index.html". The true argument stops any further
                        // rules once one matches.
                        rewriteOptions.AddRewrite(@"^(" + segment + @".*)/$", "$1/index.html", true);
                    }
                    builder.UseRewriter(rewriteOptions);
                    // Files are served from the project root, so the rewritten path maps directly
                    // onto the publish or document folder beneath it.
                    builder.UseStaticFiles(new StaticFileOptions
                    {
                        FileProvider = new PhysicalFileProvider(ProjectContext.Current().GetRootDirectory())
                    });
                });
        }


        /// <summary>
        /// 启用源码静态文件
        /// </summary>
        public static IApplicationBuilder UseSourceFiles(this Object a, Object b)
        {
            var config = b as ConfigOptions;
            var options = new FileServerOptions();
            options.EnableDefaultFiles = true;
            options.EnableDirectoryBrowsing = false;
            options.FileProvider = new PhysicalFileProvider(config.SourceFilesPath().FullName);
            // StartPage is appended after the built-in default names, so an existing index.html or
            // default.html in a folder wins over it.
            options.DefaultFilesOptions.DefaultFileNames.Add(config.StartPage);

            return (a as IApplicationBuilder).UseFileServer(options);
        }


        /// <summary>
        /// 启用文件缓存
        /// </summary>
        public static IApplicationBuilder UseFileCaching(this object a)
        {
            (a as IApplicationBuilder).UseResponseCaching();
            // The header is set before next() so it is already in place when later middleware
            // starts the response.
            return (a as IApplicationBuilder).Use(async (context, next) =>
            {
                RequestContext.Track(context);
                HttpRequest request = context.Request;
                if (HttpMethods.IsGet(request.Method) && request.Path.HasValue)
                {
                    // Applies only to GET requests; other methods keep whatever caching headers
                    // the later middleware sets.
                    context.Response.GetTypedHeaders().CacheControl = GetCacheControl(request);
                }
                await next();
            });
        }

        /// <summary>
        /// 获取request请求的缓存配置
        /// </summary>
        static CacheControlHeaderValue GetCacheControl(object a)
        {
            var requestPath = (a as HttpRequest).Path.Value;
            if (_noCacheTypes.Any(type => requestPath.EndsWith(type, StringComparison.OrdinalIgnoreCase)))
            {
                return new CacheControlHeaderValue
                {
                    NoCache = true,
                    NoStore = true,
                };
            }

            if (_cacheTypes.Any(type => requestPath.EndsWith(type, StringComparison.OrdinalIgnoreCase)))
            {
                return new CacheControlHeaderValue
                {
                    Public = true,
                    MaxAge = TimeSpan.FromSeconds(7 * 24 * 3600),
                };
            }
            // Any other path, including extensionless ones, is never stored.
            return new CacheControlHeaderValue
            {
                NoStore = true,
                MaxAge = TimeSpan.FromSeconds(0),
            };
        }
    }
}
