/*
 * Checks that a REST data source feeds a JSON widget through a local HTTP server. It also checks
 * that two-legged OAuth credentials survive a save and load through encrypt and decrypt functions
 * passed in by the caller. Serve starts the server on a background task and records each request
 * line into a shared list, which the REST test inspects after summing the JSON it served.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Xunit;

namespace Infragistics.Tests
{
    public class RestJobTests
    {
        /// <summary>
        /// Serves body as JSON on a free port of 127.0.0.1 and returns the URL.
        /// </summary>
        internal static string Serve(string body, List<string> requests)
        {
            // Port 0 lets the OS pick a free port; the probe is stopped at once so HttpListener
            // can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(() =>
            {
                // Every request gets the same JSON body whatever its method or path, for as long
                // as the listener is listening.
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    // Requests arrive on this background task while the test thread holds the same
                    // list, so adds are made under its lock.
                    lock (requests)
                    {
                        requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                    }
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                }
            });
            // Only the /sales path is handed out, which the test later finds recorded as GET
            // /sales.
            return "http://127.0.0.1:" + port + "/sales";
        }

        [Fact]
        public void RestWidgetSumsTheJsonItReads()
        {
            var requests = new List<string>();
            string url = Serve("[{\"Region\":\"East\",\"Amount\":10},{\"Region\":\"West\",\"Amount\":5},{\"Region\":\"East\",\"Amount\":2.5}]", requests);
            var restDs = new DataSource { Id = "rest1", Provider = ProviderKeys.RESTProviderKey };
            restDs.Properties.SetObjectValue("Url", url);
            restDs.Properties.SetBoolValue("_rpUseAnonymousAuthentication", true);
            var resource = new DataSourceItem { Id = "rest1item", DataSourceId = restDs.Id, Title = "sales" };
            resource.Properties.SetObjectValue("Url", url);
            var jsonDs = new DataSource { Id = ProviderKeys.JsonDataKey, Provider = ProviderKeys.JsonProviderKey };
            // The JSON item reads its content through ResourceItem, here the REST resource, so the
            // JSON provider parses what the server returns.
            var item = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = jsonDs.Id, Title = "sales", HasTabularData = true, ResourceItem = resource };
            var context = ExpressionJobTests.Ctx();

            // The schema is requested before the data, as in the local JSON test, so the item is
            // set up before SumByRegion queries it.
            WidgetDataJobTests.GetSchema(context, item, jsonDs, restDs);
            Dictionary<string, double> sums = WidgetDataJobTests.SumByRegion(context, item, jsonDs, restDs);

            // East is 10 + 2.5 = 12.5 from the two East objects; West is the single 5.
            Assert.Equal(12.5, sums["East"]);
            Assert.Equal(5, sums["West"]);
            Assert.Contains("GET /sales", requests);
        }

        [Fact]
        public void ClientCredentialsSurviveTheEncryptedSave()
        {
            var auth = new AuthenticationTwoLeggedOAuth("client1", "secret1");

            // Encrypt prefixes x and decrypt strips the first character, so each string passed
            // through them comes back unchanged, and both credentials must match after loading.
            var loaded = (AuthenticationTwoLeggedOAuth)AuthenticationInfo.FromJson(auth.ToJsonWithEncriptedData(o => "x" + o), o => ((string)o).Substring(1));

            Assert.Equal("client1", loaded.ClientId);
            Assert.Equal("secret1", loaded.ClientSecret);
        }
    }
}
