using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Builder.Internal;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Quaratia.Tests
{
    // Preview server: a served page gets the project data from the page generator, evaluated in front of the string
    // that its "var json =" line assigns (build C's Ir4d.Wr43); an empty page is passed on empty.
    public class PreviewPageDataInjectionTests
    {
        private class Generator : pr4X.yr4f
        {
            public string rFX5() => "UFJPSkVDVA==";

            public void JFXx(string jsString)
            {
            }

            public void OFXV()
            {
            }

            public bool AFXQ(string masterOuterObjectFile) => false;

            public Task tFX7(string masterOuterObjectFile, string filePath) => Task.CompletedTask;
        }

        private static string Serve(string page)
        {
            var services = new ServiceCollection().AddSingleton<pr4X.yr4f>(new Generator()).BuildServiceProvider();
            var app = new ApplicationBuilder(services);
            // The preview set-up (gr4m.AspNetEntrance.VIL2) adds the middleware by its type, which is internal to the program.
            app.UseMiddleware(typeof(pr4X.yr4f).Assembly.GetType("Ir4d.Wr43", true));
            app.Run(context => context.Response.WriteAsync(page));

            var http = new DefaultHttpContext { RequestServices = services };
            var body = new MemoryStream();
            http.Response.Body = body;
            app.Build()(http).Wait();
            return Encoding.UTF8.GetString(body.ToArray());
        }

        [Fact]
        public void TheProjectDataGoesBeforeThePageJsonAndAnEmptyPageStaysEmpty()
        {
            Assert.Equal("<script>  var json = eval(atob(\"UFJPSkVDVA==\")) +\"{}\";</script>",
                Serve("<script>\r\n  var json = \"{}\";\r\n</script>"));
            Assert.Equal("", Serve(""));
        }
    }
}
