/*
 * Runs a local HTTP server that previews folders: it registers routing, an open CORS policy and
 * response caching, then builds the request pipeline. Empty paths are redirected to the start
 * page. Each enabled binding gets a pipeline branch chosen by request port, serving files from
 * that binding's directory.
 */
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.Extensions.DependencyInjection;
using Quaratia.PreviewServer.Hosting;
using Quaratia.PreviewServer.Middleware;
using Quaratia.PreviewServer.Services;

namespace Quaratia.PreviewServer {
	internal class Startup {
		// This method gets called by the runtime. Use this method to add services to the container.
		public void ConfigureServices(IServiceCollection services) {
			services.AddRouting();
			services.AddCors(options => {
				options.AddDefaultPolicy(builder => {
					builder.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod();
				});
			});
			services.AddResponseCaching();
		}

		// This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
		public void Configure(IApplicationBuilder app, PreviewBindings bindings) {
			var startPageName = "start.html";
			// The rewriter matches the path without its leading slash, so "^$" catches a request
			// for "/" and redirects it to start.html.
			var options = new RewriteOptions().AddRedirect("^$", startPageName);
			app.UseRewriter(options);

			app.UseCors();
			app.UseRouting();
			PreviewApplicationBuilderExtensions.UsePreviewDefaults(app);

			app.UseEndpoints(endpoints => {
				endpoints.Map(@"^$", context => {
					context.Response.StatusCode = 200;
					return System.Threading.Tasks.Task.CompletedTask;
				});

				FileService.InitRoute(endpoints, "/common");
				AutoUpdate.InitRoute(endpoints, "/autoupdate");
				Update.InitRoute(endpoints, "/update");
			});

			var items = bindings.Items.Where(i => i.IsEnabled());
			// The app window opens and readiness is announced only when at least one binding is
			// enabled.
			if (items.Any()) {
				PreviewApplicationBuilderExtensions.StartAppWindow(app);
				PreviewApplicationBuilderExtensions.NotifyPreviewServerReady(app, startPageName);
			}

			foreach (var item in items) {
				var endpoint = item.GetEndPoint();
				var directory = item.GetDirectory();
				// Each iteration captures its own port. If a request's Host carries no port, Port
				// is null, Equals is false, and the request passes every branch.
				app.MapWhen(context => context.Request.Host.Port.Equals(endpoint.Port), branch => {
					var fileOptions = new PreviewFileOptions();
					fileOptions.SetRoot(directory);
					fileOptions.StartPage = startPageName;
					PreviewApplicationBuilderExtensions.UsePreviewDefaultFiles(branch, fileOptions);
					PreviewApplicationBuilderExtensions.UsePreviewStaticFiles(branch, fileOptions);
				});
			}
		}
	}
}
