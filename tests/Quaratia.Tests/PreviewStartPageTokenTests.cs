using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Builder.Internal;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Quaratia.Tests
{
    // Preview server: the start page middleware takes the next step of the pipeline in its constructor, as its siblings
    // StartPageMiddleware and build C's Ir4d.Wr43 do and build A's twin HtmlInjectionMiddleware does, and writes the
    // session token into the page that step serves.
    public class PreviewStartPageTokenTests
    {
        // The cloud API is internal to the program; a proxy answers GetToken and nothing else.
        private class CloudApi : RealProxy
        {
            public CloudApi(System.Type type) : base(type)
            {
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "GetToken" ? "T0KEN" : null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void TheServedPageGetsTheToken()
        {
            var program = typeof(pr4X.yr4f).Assembly;
            var apiType = program.GetType("pxZk.ICloudApi", true);
            var services = new ServiceCollection().AddSingleton(apiType, new CloudApi(apiType).GetTransparentProxy()).BuildServiceProvider();
            var app = new ApplicationBuilder(services);
            app.UseMiddleware(program.GetType("QuaratiaResourcePackServer.QuaratiaOAuth2.StartHtmlTokenMiddleware", true));
            app.Run(context => context.Response.WriteAsync("<html><body>page</body></html>"));

            var http = new DefaultHttpContext { RequestServices = services };
            var body = new MemoryStream();
            http.Response.Body = body;
            app.Build()(http).Wait();
            string page = Encoding.UTF8.GetString(body.ToArray());
            Assert.Contains("var secretToken = 'T0KEN';", page);
            Assert.Contains("page</body></html>", page);
        }
    }
}
