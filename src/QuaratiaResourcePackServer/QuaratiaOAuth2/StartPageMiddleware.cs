using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using pxZk;

namespace QuaratiaResourcePackServer.QuaratiaOAuth2
{
    class StartPageMiddleware
    {
        private readonly RequestDelegate _next;

        public StartPageMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        /// <summary>
        /// The status is set before Connect runs, and _next is never called, so this is where the
        /// branch ends.
        /// </summary>
        public Task Invoke(HttpContext context, ICloudApi pageGenerator)
        {
            context.Response.StatusCode = 200;
            pageGenerator.Connect();
            return Task.CompletedTask;
        }

    }
}
