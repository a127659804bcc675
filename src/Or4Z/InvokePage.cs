/*
 * Reads the entire request body as UTF-8 text and passes it to the page generator's JFXx method.
 * On success the response status is 200. If JFXx throws, the status is set to 400 and the
 * exception is rethrown.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Or4Z
{
    internal class InvokePage
    {
        private readonly RequestDelegate next;

        public InvokePage(RequestDelegate next)
        {
            this.next = next;
        }

        [Obfuscation(Exclude = true, Feature = "renaming")]
        public async Task InvokeAsync(HttpContext context, pr4X.yr4f pageGenerator)
        {
            using (StreamReader reader = new StreamReader(context.Request.Body, Encoding.UTF8))
            {
                // The body is read to its end before JFXx runs, so the generator always receives
                // the complete text.
                string text = await reader.ReadToEndAsync();
                try
                {
                    pageGenerator.JFXx(text);
                    context.Response.StatusCode = 200;
                }
                catch
                {
                    context.Response.StatusCode = 400;
                    // Rethrowing passes the exception on to middleware earlier in the pipeline
                    // after the 400 status has been set.
                    throw;
                }
            }
        }
    }
}
