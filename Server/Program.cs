// The start: wires the data layer, the backend and the catalogs, and serves every backend
// operation (POST /api/{operation}) and the dashboard exporters (POST /export/{format}) on
// 127.0.0.1, JSON in and out. Settings: --port (default 5111, 0 picks a free port) and --data
// (the folder of local files, default the examples beside the program); OAuth:<provider key>:
// AuthUrl, TokenUrl, Scope, ClientId, ClientSecret, RedirectUri for each OAuth provider.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Infragistics.Reveal;

namespace Infragistics.Server
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        public static WebApplication Create(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.WebHost.UseUrls("http://127.0.0.1:" + (builder.Configuration["port"] ?? "5111"));
            var oauthSettings = new DefaultOAuthSettingsRegistry();
            foreach (IConfigurationSection provider in builder.Configuration.GetSection("OAuth").GetChildren())
            {
                oauthSettings.Register(provider.Key, provider.Get<OAuthProviderSettings>());
                oauthSettings.Register(provider.Key, provider.Get<OAuthClientAppSettings>());
            }
            var backend = new Backend(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "examples"), oauthSettings);
            WebApplication app = builder.Build();
            app.MapPost("/api/{operation}", (string operation, HttpContext http) => Serve(http, () => backend.Run(operation, http)));
            app.MapPost("/export/{format}", (string format, HttpContext http) => Serve(http, () => backend.Export(format, http)));
            return app;
        }

        /// <summary>
        /// Errors of an operation are answered with status 500 and {"Error": message}.
        /// </summary>
        private static async Task Serve(HttpContext http, Func<Task> operation)
        {
            try
            {
                await operation();
            }
            catch (Exception e)
            {
                while (e is AggregateException && e.InnerException != null)
                    e = e.InnerException;
                http.Response.StatusCode = 500;
                http.Response.ContentType = "application/json";
                await http.Response.WriteAsync(Newtonsoft.Json.JsonConvert.SerializeObject(new { Error = e.Message }));
            }
        }
    }
}
