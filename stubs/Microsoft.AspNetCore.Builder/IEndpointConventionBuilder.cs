// Stand-in for the endpoint routing of ASP.NET Core 3+ (Microsoft.AspNetCore.Builder), which the
// ASP.NET Core 2.x packages that net48 can use do not have; written from its callers in this
// project: the Map* helpers return what Map, MapGet and MapPost return.
namespace Microsoft.AspNetCore.Builder
{
    /// <summary>The endpoint that a Map call added.</summary>
    public interface IEndpointConventionBuilder
    {
    }
}
