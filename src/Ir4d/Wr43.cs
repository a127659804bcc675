/*
 * Buffers everything the rest of the pipeline writes into memory, then sends a rewritten copy to
 * the client in which a script expression built from the page generator's data string is inserted
 * into a `var json =` assignment. InvokeAsync swaps the response body for a MemoryStream, awaits
 * `_next`, reads the buffered text, restores the real stream and writes the result. InjectTextJson
 * does the string edit.
 */
using Microsoft.AspNetCore.Http;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using pr4X;

namespace Ir4d
{
    class Wr43
    {
        readonly RequestDelegate _next;

        public Wr43(RequestDelegate next)
        {            
            _next = next;
        }

        [Obfuscation(Exclude = true, Feature = "renaming")]
        public async Task InvokeAsync(HttpContext context, yr4f pageGenerator)
        {
            var response = context.Response;
            var originalBodyStream = response.Body;
            using (var responseBody = new MemoryStream())
            {
                // The inserted text makes the body longer than anything set downstream, so
                // Content-Length is cleared when headers are sent.
                response.OnStarting(() =>
                {
                    response.ContentLength = null;
                    return Task.CompletedTask;
                });
                response.Body = responseBody;
                await _next(context);
                // Rewind so the reader starts at the first byte written downstream.
                response.Body.Seek(0, SeekOrigin.Begin);
                using (var reader = new StreamReader(response.Body))
                {
                    string text = await reader.ReadToEndAsync();

                    // The original stream must be back before writing, or the output would go into
                    // the buffer being disposed; an empty body writes nothing.
                    response.Body = originalBodyStream;
                    if (!string.IsNullOrEmpty(text))
                    {
                        string result = InjectTextJson(text, pageGenerator.rFX5());
                        await response.WriteAsync(result);
                    }
                }
            }
        }

        string InjectTextJson(string text, string json)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            text = text.Replace("\r\n", string.Empty);
            int index = text.IndexOf("var json =", System.StringComparison.OrdinalIgnoreCase);
            int indexJsonEnd = text.IndexOf("\";", System.StringComparison.OrdinalIgnoreCase);
            // Looks for the opening quote only between the marker and the first `";`, so the
            // marker must come first. For `var json = "abc";` the marker is at 0, the `";` at 15
            // and the quote at 11.
            int indexJsonStart = text.IndexOf("\"", index, indexJsonEnd - index, System.StringComparison.OrdinalIgnoreCase);
            int insertIndex = indexJsonStart != -1 ? indexJsonStart : indexJsonEnd;

            // The example becomes `var json = eval(atob("<data>")) +"abc";`, so the Base64-decoded
            // data is evaluated and joined in front of the existing literal.
            return text.Insert(insertIndex, "eval(atob(\"" + json + "\")) +");
        }
    }
}
