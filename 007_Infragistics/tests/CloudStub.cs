using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using CloudServerStub;
using Infragistics;
using Xunit;

namespace Infragistics.Tests
{
	/// <summary>
	/// Starts the stand-in cloud server over a folder of sample files, points every request at it
	/// and plays the host's parts: the OAuth keys (OAuthDelegate) and the sign-in browser.
	/// </summary>
	public sealed class CloudStub : IDisposable, OAuthDelegate
	{
		public const string RedirectUri = "https://localhost/signed-in";

		public CloudStub()
		{
			Root = Path.Combine(Path.GetTempPath(), "cloudstub-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(Root, "Reports"));
			File.WriteAllText(Path.Combine(Root, "Reports", "sales.csv"), "region,amount\nnorth,10\nsouth,20\n");
			File.WriteAllText(Path.Combine(Root, "Reports", "summary.txt"), "quarterly summary of the sales");
			File.WriteAllText(Path.Combine(Root, "data.json"), "{\"items\":[{\"name\":\"alpha\",\"count\":1},{\"name\":\"beta\",\"count\":2.5}]}");
			File.WriteAllText(Path.Combine(Root, "data.xml"), "<items><item name=\"alpha\">1</item><item name=\"beta\">2</item></items>");
			Server = new CloudServer(Root);
			NativeRequestUtility.BaseURLOverride = Server.BaseUrl;
			RequestDelegateManager.Utility().OAuthDelegate = this;
		}

		public string Root { get; }
		public CloudServer Server { get; }

		public OAuthKeys ResolveKeys(CloudProviderType provider)
		{
			return new OAuthKeys("client-" + provider, "secret-" + provider, RedirectUri, "files", null);
		}

		public void TokenStateUpdated(TokenState token)
		{
		}

		/// <summary>A local file with the given text, to upload.</summary>
		public string LocalFile(string text)
		{
			string path = Path.Combine(Path.GetTempPath(), "cloudstub-upload-" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(path, text);
			return path;
		}

		public void Dispose()
		{
			NativeRequestUtility.BaseURLOverride = null;
			Server.Dispose();
			Directory.Delete(Root, true);
		}

		/// <summary>Runs a request and waits for its success or error callback.</summary>
		public static T Run<T>(Func<Action<T>, CloudErrorBlock, IRequest> start)
		{
			TaskCompletionSource<T> done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			IRequest request = start(v => done.TrySetResult(v), e => done.TrySetException(new InvalidOperationException("cloud error: " + e)));
			if (request != null)
				request.Execute();
			Assert.True(done.Task.Wait(TimeSpan.FromSeconds(30)), "no answer");
			return done.Task.Result;
		}

		/// <summary>Signs in through the code's own login request; the browser follows the authorization URL.</summary>
		public Token SignIn(OAuthProvider provider, out Uri authorizationUrl)
		{
			TestBrowser browser = new TestBrowser();
			Token token = Run<Token>((ok, fail) => new OAuthLoginRequest(null, "login", browser, null, provider,
				(r, o) => ok((Token)o), (r, e) => fail(e)));
			authorizationUrl = browser.Opened;
			return token;
		}

		public TokenState SignIn(OAuthProvider provider, CloudProviderType type)
		{
			return new TokenState { Token = SignIn(provider, out _), Provider = type };
		}

		/// <summary>The host's browser: opens the authorization page and hands the redirect back.</summary>
		private sealed class TestBrowser : NativeWebBrowserInterface
		{
			public Uri Opened;

			public void Navigate(Uri uri, OAuthLoginWebRequestDelegate callback)
			{
				Opened = uri;
				using (HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
				{
					HttpResponseMessage response = client.GetAsync(uri).Result;
					callback.CheckURLForAccessCode(response.Headers.Location?.ToString(), null);
				}
			}

			public void LogoutInBrowser(string url, OAuthLoginWebRequestDelegate callback)
			{
				callback.LogoutFinished();
			}
		}
	}

	[CollectionDefinition("cloud")]
	public class CloudCollection : ICollectionFixture<CloudStub>
	{
	}
}
