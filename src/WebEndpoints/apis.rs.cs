/*
 * Maps a POST endpoint whose handler is a middleware pipeline built for that one route.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Http;

namespace WebEndpoints
{
    internal static class Routes
    {
        /// <summary>
        /// Both arguments are typed object and cast inside, so an argument of the wrong type throws
        /// InvalidCastException at runtime rather than failing to compile.
        /// </summary>
        public static IEndpointConventionBuilder MapSimulate(this object a, object path)
        {
            // Each call builds a separate pipeline containing only InvokePage.
            RequestDelegate pipeline = ((IEndpointRouteBuilder)a).CreateApplicationBuilder().UseMiddleware<global::Or4Z.InvokePage>().Build();
            return ((IEndpointRouteBuilder)a).MapPost((string)path, pipeline);
        }
    }
}
