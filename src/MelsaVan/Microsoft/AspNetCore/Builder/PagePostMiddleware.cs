/*
 * Reads the request body as UTF-8 text and passes it to the injected handler, answering 200 if the
 * handler returns and 400 if it throws.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace MelsaVan.Microsoft.AspNetCore.Builder
{
    /// <summary>
    /// 页面提交中间件
    /// </summary>
    class PagePostMiddleware
    {
        readonly RequestDelegate _next;

		public PagePostMiddleware(RequestDelegate next)
		{
			_next = next;
		}

        [Obfuscation(Exclude = true, Feature = "renaming")]
        public async Task InvokeAsync(HttpContext context,
            pr4X.yr4f pageGenerator)
        {
			// Disposing the reader also disposes the request body stream it wraps.
			using (var sr = new StreamReader(context.Request.Body, Encoding.UTF8))
			{
				var json = await sr.ReadToEndAsync();
				try
				{
					pageGenerator.JFXx(json);
					context.Response.StatusCode = StatusCodes.Status200OK;
				}
				catch 
				{

					context.Response.StatusCode = StatusCodes.Status400BadRequest;
					// Rethrowing after setting the 400 status lets outer middleware still see the
					// exception.
					throw;
				}
			}
		}
	}
}
