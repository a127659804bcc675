// Stand-in for the endpoint routing of ASP.NET Core 3+ (Microsoft.AspNetCore.Routing), which the
// ASP.NET Core 2.x packages that net48 can use do not have; written from its callers in this
// project: the preview server's UseEndpoints callback and the Map* helpers that build a branch
// pipeline with CreateApplicationBuilder and map it to a route pattern.
using Microsoft.AspNetCore.Builder;

namespace Microsoft.AspNetCore.Routing
{
    /// <summary>Collects the endpoints that UseEndpoints serves.</summary>
    public interface IEndpointRouteBuilder
    {
        /// <summary>A new, empty pipeline that shares the application's services.</summary>
        IApplicationBuilder CreateApplicationBuilder();
    }
}
