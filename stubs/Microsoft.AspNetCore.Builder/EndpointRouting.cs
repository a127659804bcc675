// Stand-in for the endpoint routing of ASP.NET Core 3+ (UseRouting, UseEndpoints, Map, MapGet,
// MapPost), which the ASP.NET Core 2.x packages that net48 can use do not have; written from its
// callers in this project (Quaratia/PreviewServer/Startup.cs and the Map* helpers). It is built on
// the route templates of Microsoft.AspNetCore.Routing 2.x.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Routing.Template;

namespace Microsoft.AspNetCore.Builder
{
    public static class EndpointRoutingApplicationBuilderExtensions
    {
        private const string RoutingKey = "__EndpointRoutingMarker";

        /// <summary>
        /// Marks the place of routing in the pipeline. UseEndpoints requires it, as in ASP.NET Core
        /// 3; the endpoints are matched there.
        /// </summary>
        public static IApplicationBuilder UseRouting(this IApplicationBuilder builder)
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));
            builder.Properties[RoutingKey] = true;
            return builder;
        }

        /// <summary>
        /// Adds the endpoints that configure maps. A request whose method and path match an
        /// endpoint goes to that endpoint's handler, the first match in the order of mapping, with
        /// the route values set; any other request goes on down the pipeline.
        /// </summary>
        public static IApplicationBuilder UseEndpoints(this IApplicationBuilder builder, Action<IEndpointRouteBuilder> configure)
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));
            if (configure == null)
                throw new ArgumentNullException(nameof(configure));
            if (!builder.Properties.ContainsKey(RoutingKey))
                throw new InvalidOperationException("UseRouting must be called before UseEndpoints.");
            EndpointRouteBuilder endpoints = new EndpointRouteBuilder(builder);
            configure(endpoints);
            return builder.Use(next => context => endpoints.Dispatch(context, next));
        }
    }

    public static class EndpointRouteBuilderExtensions
    {
        /// <summary>Maps requests of any method whose path matches the pattern.</summary>
        public static IEndpointConventionBuilder Map(this IEndpointRouteBuilder endpoints, string pattern, RequestDelegate requestDelegate)
        {
            return Add(endpoints, null, pattern, requestDelegate);
        }

        public static IEndpointConventionBuilder MapGet(this IEndpointRouteBuilder endpoints, string pattern, RequestDelegate requestDelegate)
        {
            return Add(endpoints, HttpMethods.Get, pattern, requestDelegate);
        }

        public static IEndpointConventionBuilder MapPost(this IEndpointRouteBuilder endpoints, string pattern, RequestDelegate requestDelegate)
        {
            return Add(endpoints, HttpMethods.Post, pattern, requestDelegate);
        }

        private static IEndpointConventionBuilder Add(IEndpointRouteBuilder endpoints, string method, string pattern, RequestDelegate requestDelegate)
        {
            if (endpoints == null)
                throw new ArgumentNullException(nameof(endpoints));
            if (pattern == null)
                throw new ArgumentNullException(nameof(pattern));
            if (requestDelegate == null)
                throw new ArgumentNullException(nameof(requestDelegate));
            if (!(endpoints is EndpointRouteBuilder builder))
                throw new ArgumentException("The endpoints must come from UseEndpoints.", nameof(endpoints));
            RouteEndpoint endpoint = new RouteEndpoint(method, pattern, requestDelegate);
            builder.Endpoints.Add(endpoint);
            return endpoint;
        }
    }

    internal sealed class EndpointRouteBuilder : IEndpointRouteBuilder
    {
        private readonly IApplicationBuilder application;
        internal readonly List<RouteEndpoint> Endpoints = new List<RouteEndpoint>();

        internal EndpointRouteBuilder(IApplicationBuilder application)
        {
            this.application = application;
        }

        public IApplicationBuilder CreateApplicationBuilder() => application.New();

        internal Task Dispatch(HttpContext context, RequestDelegate next)
        {
            foreach (RouteEndpoint endpoint in Endpoints)
            {
                RouteValueDictionary values = endpoint.Match(context.Request);
                if (values != null)
                {
                    RouteData routeData = new RouteData();
                    foreach (KeyValuePair<string, object> value in values)
                        routeData.Values[value.Key] = value.Value;
                    context.Features.Set<IRoutingFeature>(new RoutingFeature { RouteData = routeData });
                    return endpoint.Handler(context);
                }
            }
            return next(context);
        }
    }

    internal sealed class RouteEndpoint : IEndpointConventionBuilder
    {
        private readonly string method;
        private readonly TemplateMatcher matcher;
        internal readonly RequestDelegate Handler;

        internal RouteEndpoint(string method, string pattern, RequestDelegate handler)
        {
            this.method = method;
            Handler = handler;
            // Route templates of 2.x may not start with "/" or "~/", which 3.x patterns may.
            string template = pattern.StartsWith("~/", StringComparison.Ordinal) ? pattern.Substring(2) : pattern.TrimStart('/');
            matcher = new TemplateMatcher(TemplateParser.Parse(template), new RouteValueDictionary());
        }

        /// <summary>The route values when the request matches this endpoint, else null.</summary>
        internal RouteValueDictionary Match(HttpRequest request)
        {
            if (method != null && !string.Equals(request.Method, method, StringComparison.OrdinalIgnoreCase))
                return null;
            RouteValueDictionary values = new RouteValueDictionary();
            return matcher.TryMatch(request.Path, values) ? values : null;
        }
    }
}
