/*
 * Buffers the downstream response in memory, then sends it on as HTML with a script block holding
 * a token. InvokeAsync swaps in a MemoryStream, runs the rest of the pipeline, reads the buffered
 * text back, restores the original stream and writes the result of InjectTokenToStartHtml with the
 * value of pageGenerator.GetToken.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace QuaratiaResourcePackServer.QuaratiaOAuth2
{
    class StartHtmlTokenMiddleware
    {
        private readonly RequestDelegate _next;

        public StartHtmlTokenMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public async Task InvokeAsync(HttpContext context, pxZk.ICloudApi pageGenerator)
        {

            var response = context.Response;
            var request = context.Request;

            // The original stream is kept so it can be restored before writing; otherwise the
            // final output would go into the buffer and be lost.
            var originalBody = response.Body;
            using var memStream = new MemoryStream();

            response.Body = memStream;

            // The injected script changes the body length, so any Content-Length is cleared when
            // the headers go out.
            context.Response.OnStarting(() =>
            {
                response.ContentLength = null;
                return Task.CompletedTask;
            });

            await _next(context);

            response.Body.Seek(0, SeekOrigin.Begin);

            using (var memoryStreamReader = new StreamReader(response.Body))
            {
                var body = await memoryStreamReader.ReadToEndAsync();

                response.Body = originalBody;

                // When the buffered body is empty, nothing at all is written to the client.
                if (!string.IsNullOrEmpty(body))
                {
                    var quaratiaHtml = InjectTokenToStartHtml(
                        body, pageGenerator.GetToken());

                    await response.WriteAsync(quaratiaHtml);
                }
            }



        }

        private string InjectTokenToStartHtml(string origHtml, string token)
        {
            if (string.IsNullOrEmpty(origHtml))
                return origHtml;

            // Removes every src="start.js" attribute text, ignoring case, and leaves the tag
            // itself in place.
            origHtml = System.Text.RegularExpressions.Regex.Replace(origHtml, "src=\"start\\.js\"", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);

            var bodyIndex = origHtml.IndexOf(@"<body", StringComparison.OrdinalIgnoreCase);
            var bodyEndIndex = origHtml.IndexOf(@"</body>", StringComparison.OrdinalIgnoreCase);
            // Searches only between "<body" and "</body>" for the first '>'. The script goes in at
            // that index, or at "</body>" when no '>' is found.
            var scriptEndIndex = origHtml.IndexOf(@">", bodyIndex, bodyEndIndex - bodyIndex, StringComparison.OrdinalIgnoreCase);
            var sessionTokenInjectIndex = scriptEndIndex == -1 ? bodyEndIndex : scriptEndIndex;

            // scriptタグ内にシークレットトークン入力
            var newHtml = origHtml.Insert(sessionTokenInjectIndex, "\n<script type='text/javascript' >\n"
                + "var secretToken = '" + token + "';\n"
                + "</script>");

            return newHtml;
        }

    }
}
