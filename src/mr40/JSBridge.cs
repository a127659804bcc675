/*
 * Maps POST requests matching the given route pattern to a separate pipeline containing only
 * InvokePage. The receiver must be an IEndpointRouteBuilder.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Or4Z;

namespace mr40
{
    internal static class JSBridge
    {
        public static IEndpointConventionBuilder DILS(this object endpoints, object pattern)
        {
            IEndpointRouteBuilder routeBuilder = (IEndpointRouteBuilder)endpoints;
            // The builder comes from the route builder, so InvokePage gets its services from the
            // application's container.
            RequestDelegate pipeline = routeBuilder.CreateApplicationBuilder().UseMiddleware<InvokePage>().Build();
            return routeBuilder.MapPost((string)pattern, pipeline);
        }
    }
}
