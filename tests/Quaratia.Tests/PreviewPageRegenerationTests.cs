using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Builder.Internal;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Quaratia.Tests
{
    // Preview server: before the static files serve a requested page, the page generator rebuilds it on disk if it is
    // one of its pages (build C's br48.rr4a); a rebuilt page under /pages/ is sent on to the path stamped with the
    // file's time of day (Kr4J.rr4o), other pages and requests go on to the files unchanged.
    public class PreviewPageRegenerationTests
    {
        private static readonly DateTime Written = new DateTime(2024, 3, 1, 9, 5, 3);

        private class Generator : pr4X.yr4f
        {
            public readonly List<string> Rebuilt = new List<string>();

            public string rFX5() => "";

            public void JFXx(string jsString)
            {
            }

            public void OFXV()
            {
            }

            public bool AFXQ(string masterOuterObjectFile) => masterOuterObjectFile == "docs/a" || masterOuterObjectFile == "pages/a";

            public Task tFX7(string masterOuterObjectFile, string filePath)
            {
                Rebuilt.Add(masterOuterObjectFile + " -> " + filePath);
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                File.WriteAllText(filePath, "<html></html>");
                File.SetLastWriteTime(filePath, Written);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public void AKnownPageIsRebuiltBeforeItIsServed()
        {
            string root = Path.Combine(Path.GetTempPath(), "PreviewPageRegeneration-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                var generator = new Generator();
                var services = new ServiceCollection().AddSingleton<pr4X.yr4f>(generator).BuildServiceProvider();
                // The preview set-up (gr4m.AspNetEntrance.BILO) adds the middleware by its type with the site's
                // configuration; both are internal to the program.
                var program = typeof(pr4X.yr4f).Assembly;
                var configType = program.GetType("cr4H.WebConfig", true);
                object config = Activator.CreateInstance(configType, true);
                configType.GetMethod("OIL9").Invoke(config, new object[] { new DirectoryInfo(root) });
                var app = new ApplicationBuilder(services);
                app.UseMiddleware(program.GetType("br48.rr4a", true), config);
                var served = new List<string>();
                app.Run(context =>
                {
                    served.Add(context.Request.Path);
                    return Task.CompletedTask;
                });
                RequestDelegate pipeline = app.Build();

                HttpContext Get(string path, string query = "")
                {
                    var http = new DefaultHttpContext { RequestServices = services };
                    http.Request.Method = "GET";
                    http.Request.Path = path;
                    http.Request.QueryString = new QueryString(query);
                    pipeline(http).Wait();
                    return http;
                }

                Get("/docs/a.html");
                Assert.Equal(new[] { "docs/a -> " + Path.Combine(root, "docs", "a.html") }, generator.Rebuilt);
                Assert.Equal(new[] { "/docs/a.html" }, served);

                HttpContext page = Get("/pages/a.html", "?v=1");
                Assert.Equal(2, generator.Rebuilt.Count);
                Assert.Equal(302, page.Response.StatusCode);
                string location = page.Response.Headers["Location"];
                Assert.StartsWith("/pages/090503", location);
                Assert.EndsWith("pages/a.html?v=1", location);
                Assert.Single(served);

                Get("/pages/b.html");
                Get("/pages/a.js");
                Assert.Equal(2, generator.Rebuilt.Count);
                Assert.Equal(new[] { "/docs/a.html", "/pages/b.html", "/pages/a.js" }, served);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
