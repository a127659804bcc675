/*
 * Registers a route whose requests run a separate branch pipeline. That branch holds only
 * StartPageMiddleware, which ends the request without calling anything after it.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace QuaratiaResourcePackServer.QuaratiaOAuth2
{
    static class StartPageExtensions
    {
        /// <summary>
        /// スタートページを生成するエンドポイントを登録する
        /// </summary>
        public static IEndpointConventionBuilder MapStartPage(this IEndpointRouteBuilder endpoints, string pattern)
        {
            var pipeline = endpoints.CreateApplicationBuilder().UseMiddleware<StartPageMiddleware>().Build();
            return endpoints.Map(pattern, pipeline);
        }
    }
}
