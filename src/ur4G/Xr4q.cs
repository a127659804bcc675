/*
 * Terminal middleware: it calls OFXV on the page generator and answers 200 with an empty body
 * without calling `_next`.
 */
using Microsoft.AspNetCore.Http;
using System.Reflection;
using System.Threading.Tasks;
using pr4X;

namespace ur4G
{
    class Xr4q
    {
        readonly RequestDelegate _next;

        public Xr4q(RequestDelegate next)
        {
            _next = next;
        }

        [Obfuscation(Exclude = true, Feature = "renaming")]
        public Task Invoke(HttpContext context, yr4f pageGenerator)
        {
            pageGenerator.OFXV();
            context.Response.StatusCode = 200;
            return Task.CompletedTask;
        }
    }
}
