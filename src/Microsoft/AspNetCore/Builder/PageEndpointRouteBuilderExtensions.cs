using MelsaVan.Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using System;
using System.Net.Mime;

namespace Microsoft.AspNetCore.Builder
{
    /// <summary>
    /// 原型服务路由
    /// </summary>
    static class PageEndpointRouteBuilderExtensions
    {
        /// <summary>
        /// 开放接口
        /// </summary>
        public static IEndpointConventionBuilder MapPagePost(this Object a, Object b)
        {
            // Builds a separate pipeline for this endpoint. PageGeneratorService is resolved from
            // services on each request through InvokeAsync.
            var pipeline = (a as IEndpointRouteBuilder).CreateApplicationBuilder(). 
                UseMiddleware<PagePostMiddleware>().Build();
            // b is used as the route pattern and must be a string; otherwise a null pattern is
            // passed.
            return (a as IEndpointRouteBuilder).MapPost(b as string, pipeline);
        }
    }
}
