// Stand-in for HttpResponse.WriteAsJsonAsync of ASP.NET Core 5+ (Microsoft.AspNetCore.Http),
// which the ASP.NET Core 2.x packages that net48 can use do not have; written from its caller in
// this project (WebServer/Versioning/Server.cs, the format-version endpoint).
using System;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.AspNetCore.Http
{
    public static class HttpResponseJsonExtensions
    {
        private static readonly JsonSerializerOptions WebOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        /// <summary>
        /// Writes the value as JSON (camel-case names, as on the web) to the body, with the content
        /// type application/json; charset=utf-8.
        /// </summary>
        public static Task WriteAsJsonAsync<TValue>(this HttpResponse response, TValue value, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (response == null)
                throw new ArgumentNullException(nameof(response));
            response.ContentType = "application/json; charset=utf-8";
            return JsonSerializer.SerializeAsync(response.Body, value, WebOptions, cancellationToken);
        }
    }
}
