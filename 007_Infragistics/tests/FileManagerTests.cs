/*
 * Checks each cloud file manager against the stub server and sample folder that the shared
 * CloudStub fixture sets up, plus some request builders and permission parsers that need no
 * server. Manager signs in through the real login request, builds the manager with
 * CloudProviderTypeUtility and, for all providers but SharePoint, loads the account info.
 * ListSearchDownloadUpload is the shared flow: list the root (stepping into a drive or library if
 * given), open Reports, search, download sales.csv, then upload into Reports and read the result
 * back from disk. The web-manager and token tests also set static state: the request
 * configuration, registered contexts and saved main tokens.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Text;
using System.Xml.Linq;
using Infragistics;
using Xunit;

namespace Infragistics.Tests
{
	/// <summary>
	/// Each cloud file manager, as CloudProviderTypeUtility creates it for a signed-in account,
	/// lists a folder, searches, downloads and uploads against the stand-in server.
	/// </summary>
	[Collection("cloud")]
	public class FileManagerTests
	{
		/// <summary>
		/// xUnit creates one CloudStub for the whole "cloud" collection and hands it to each test,
		/// so every test shares the same server and Root folder. A file uploaded by one test stays
		/// there for later tests.
		/// </summary>
		private readonly CloudStub _stub;

		public FileManagerTests(CloudStub stub)
		{
			_stub = stub;
		}

		private static CloudFile Named(CPList files, string name)
		{
			CloudFile file = files.Cast<CloudFile>().FirstOrDefault(f => f.Name == name);
			// The message lists every name in the listing, so a missing file shows what came back.
			// Because the assert throws, callers never get null.
			Assert.True(file != null, name + " not in " + string.Join(", ", files.Cast<CloudFile>().Select(f => f.Name)));
			return file;
		}

		private CloudFileManager Manager(OAuthProvider provider, CloudProviderType type)
		{
			// Signs in with the provider's own login request against the stub. The TokenState is
			// wrapped in ProviderTokenState so the utility can choose the manager type.
			TokenState state = _stub.SignIn(provider, type);
			CloudFileManager manager = CloudProviderTypeUtility.CreateFileManagerForProvider(null, new ProviderTokenState(state));
			if (type == CloudProviderType.SharePoint)
				return manager; // no account info request for SharePoint
			// The account info is stored on the same TokenState the manager was built from. Run
			// throws if the error callback fires.
			state.UserInfo = CloudStub.Run<CloudAccountUserInfo>((ok, fail) => manager.GetAccountInfo(u => ok(u), fail));
			// The stub answers account requests with this fixed address, so any other value means
			// the response was parsed wrongly.
			Assert.Equal("stub.user@127.0.0.1", state.UserInfo.GetEmail());
			return manager;
		}

		/// <summary>Uploads a local file into a folder (null: the root) and gives the uploaded file.</summary>
		private static CloudFile Upload(CloudFileManager manager, string name, string local, string folder)
		{
			// Each upload gets a fresh id. InitializeFileUpload must be called with it before
			// UploadFile, which takes the same id; the progress callback is ignored.
			string uploadId = Guid.NewGuid().ToString("N");
			manager.InitializeFileUpload(uploadId);
			return CloudStub.Run<CloudFile>((ok, fail) =>
				manager.UploadFile(uploadId, name, local, folder, (b, t) => { }, f => ok(f), fail));
		}

		/// <summary>The manager of the stand-in's SharePoint site.</summary>
		private CloudFileManager SharePointManager()
		{
			// The site path here matches the "/sites/stub/Documents/..." paths that the copy test
			// builds by hand.
			return Manager(new SharePointOAuthProvider(null, _stub.ResolveKeys(CloudProviderType.SharePoint), "https://contoso.sharepoint.com/sites/stub"), CloudProviderType.SharePoint);
		}

		/// <summary>List the root and a folder, search, download a file, upload one into the folder.</summary>
		private void ListSearchDownloadUpload(CloudFileManager manager, Func<CloudFileManager, CloudFilesBlock, CloudErrorBlock, IRequest> search, string drive = null)
		{
			// A null folder asks for the root.
			CPList root = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesInFolder(null, l => ok(l), fail));
			// Google and SharePoint roots list drives or libraries ("My Drive", "Documents")
			// rather than the sample files. In that case, the listing of that drive takes the
			// place of the root.
			if (drive != null)
				root = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesFromCloudFolder(Named(root, drive), l => ok(l), fail));
			CloudFile reports = Named(root, "Reports");
			Assert.True(reports.IsFolder);
			Assert.False(Named(root, "data.json").IsFolder);

			CPList inReports = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesFromCloudFolder(reports, l => ok(l), fail));
			CloudFile sales = Named(inReports, "sales.csv");

			// Only summary.txt has "summary" in its name, so a search that also returns sales.csv
			// or folders fails here.
			CPList found = CloudStub.Run<CPList>((ok, fail) => search(manager, l => ok(l), fail));
			Assert.Equal(new[] { "summary.txt" }, found.Cast<CloudFile>().Select(f => f.Name));

			// DownloadFile hands back a local path, and the text must match what CloudStub wrote
			// byte for byte, including the "\n" line ends.
			string downloaded = CloudStub.Run<string>((ok, fail) => manager.DownloadFile(sales.PathIdentifier, null, p => ok(p), fail));
			Assert.Equal("region,amount\nnorth,10\nsouth,20\n", File.ReadAllText(downloaded));

			// The provider type goes into the name so that providers uploading into the shared
			// Reports folder don't overwrite each other's files.
			string name = "upload-" + manager.GetProviderType() + ".txt";
			string text = "uploaded through " + manager.GetProviderType();
			CloudFile uploaded = Upload(manager, name, _stub.LocalFile(text), reports.PathIdentifier);
			Assert.Equal(name, uploaded.Name);
			// Reading the file straight from Root/Reports proves the server stored it, not just
			// that the manager reported a name.
			Assert.Equal(text, File.ReadAllText(Path.Combine(_stub.Root, "Reports", name)));
		}

		[Fact]
		public void Box()
		{
			ListSearchDownloadUpload(Manager(new BoxOAuthProvider(_stub.ResolveKeys(CloudProviderType.Box)), CloudProviderType.Box),
				(m, ok, fail) => m.SearchFiles("summary", ok, fail));
		}

		/// <summary>A file over 50 MB goes up in parts through an upload session; a null folder is the root.</summary>
		[Fact]
		public void BoxLargeUploadToRoot()
		{
			CloudFileManager manager = Manager(new BoxOAuthProvider(_stub.ResolveKeys(CloudProviderType.Box)), CloudProviderType.Box);
			string local = _stub.LocalFile("");
			// SetLength grows the empty file to 50 * 1024 * 1024 + 1 = 52,428,801 bytes, one byte
			// past 50 MB, so the session path described above is taken.
			using (FileStream stream = File.OpenWrite(local))
				stream.SetLength(50 * 1024 * 1024 + 1);
			CloudFile uploaded = Upload(manager, "large.bin", local, null);
			Assert.Equal("large.bin", uploaded.Name);
			Assert.Equal(50 * 1024 * 1024 + 1, new FileInfo(Path.Combine(_stub.Root, "large.bin")).Length);
			// Both files are removed so the large file doesn't stay in the shared root for later
			// listings.
			File.Delete(Path.Combine(_stub.Root, "large.bin"));
			File.Delete(local);
		}

		/// <summary>The Dynamics sign-in envelope stays well-formed and carries the password as typed.</summary>
		[Fact]
		public void DynamicsSignInEnvelopeCarriesPassword()
		{
			XmlDocument envelope = new XmlDocument();
			// The password holds '&', '<' and a non-ASCII letter. LoadXml throws if they are not
			// escaped, and InnerText gives back the unescaped text to compare.
			envelope.LoadXml(DynamicsSoapBodies.GetAuthorizationEnvelope("https://org.crm.dynamics.com", "ann@contoso.com", "Tom&Jerry<3é"));
			Assert.Equal("ann@contoso.com", envelope.GetElementsByTagName("o:Username")[0].InnerText);
			Assert.Equal("Tom&Jerry<3é", envelope.GetElementsByTagName("o:Password")[0].InnerText);
		}

		[Fact]
		public void Dropbox()
		{
			ListSearchDownloadUpload(Manager(new DropboxOAuthProvider(_stub.ResolveKeys(CloudProviderType.Dropbox)), CloudProviderType.Dropbox),
				(m, ok, fail) => m.SearchFiles("summary", ok, fail));
		}

		[Fact]
		public void GoogleDrive()
		{
			// Google's search goes through SearchFilesWithQuery with Text set rather than
			// SearchFiles.
			ListSearchDownloadUpload(Manager(new GoogleOAuthProvider(null, _stub.ResolveKeys(CloudProviderType.Google)), CloudProviderType.Google),
				(m, ok, fail) => m.SearchFilesWithQuery(new SearchQuery { Text = "summary" }, ok, fail), "My Drive");
		}

		[Fact]
		public void OneDrive()
		{
			ListSearchDownloadUpload(Manager(new MicrosoftOAuthProvider(_stub.ResolveKeys(CloudProviderType.Microsoft), false), CloudProviderType.Microsoft),
				(m, ok, fail) => m.SearchFiles("summary", ok, fail));
		}

		[Fact]
		public void SharePoint()
		{
			// The SharePoint query sets ItemsPerPage as well as Text.
			ListSearchDownloadUpload(SharePointManager(),
				(m, ok, fail) => m.SearchFilesWithQuery(new SharePointSearchQuery { Text = "summary", ItemsPerPage = 50 }, ok, fail), "Documents");
		}

		/// <summary>The SharePoint manager and the Reports folder of its library.</summary>
		private CloudFileManager SharePointReports(out CloudFile reports)
		{
			CloudFileManager manager = SharePointManager();
			CPList root = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesInFolder(null, l => ok(l), fail));
			// The Reports folder sits inside the "Documents" library, not at the site root.
			CPList library = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesFromCloudFolder(Named(root, "Documents"), l => ok(l), fail));
			reports = Named(library, "Reports");
			return manager;
		}

		[Fact]
		public void SharePointParentOfFile()
		{
			CloudFileManager manager = SharePointReports(out CloudFile reports);
			CPList inReports = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesFromCloudFolder(reports, l => ok(l), fail));
			// The parent is found from the file's PathIdentifier alone, with no folder passed in.
			CloudFile parent = CloudStub.Run<CloudFile>((ok, fail) => manager.GetParentForFile(Named(inReports, "sales.csv").PathIdentifier, f => ok(f), fail));
			Assert.Equal("Reports", parent.Name);
		}

		[Fact]
		public void SharePointUploadsNameWithApostrophe()
		{
			CloudFileManager manager = SharePointReports(out CloudFile reports);
			// The apostrophe in the name has to survive whatever URL or query building the
			// SharePoint upload does.
			CloudFile uploaded = Upload(manager, "O'Neil.txt", _stub.LocalFile("notes"), reports.PathIdentifier);
			Assert.Equal("O'Neil.txt", uploaded.Name);
			Assert.Equal("notes", File.ReadAllText(Path.Combine(_stub.Root, "Reports", "O'Neil.txt")));
		}

		/// <summary>CopyFile runs the copy itself and does not overwrite.</summary>
		[Fact]
		public void SharePointCopiesToNameWithApostrophe()
		{
			CloudFileManager manager = SharePointReports(out _);
			string folder = "/sites/stub/Documents/Reports/";
			// The lambda returns null, so Run does not call Execute; CopyFile must start the
			// request itself. The folder is the site-relative path of Reports.
			CloudStub.Run<CloudFile>((ok, fail) => { manager.CopyFile(null, folder + "sales.csv", folder + "O'Brien.csv", null, f => ok(f), fail); return null; });
			Assert.Equal("region,amount\nnorth,10\nsouth,20\n", File.ReadAllText(Path.Combine(_stub.Root, "Reports", "O'Brien.csv")));
			// A second copy to the same target must end in the error callback. Run then turns it
			// into an exception that Task.Result wraps in an AggregateException.
			Assert.Throws<AggregateException>(() => CloudStub.Run<CloudFile>((ok, fail) => { manager.CopyFile(null, folder + "summary.txt", folder + "O'Brien.csv", null, f => ok(f), fail); return null; }));
		}

		[Fact]
		public void SharePointEditorMayEdit()
		{
			// The sharing JSON has empty principals, links and user lists. Edit must come from
			// currentRole alone.
			CPJSONObject sharing = CPJSONObject.CreateFromString("{\"currentRole\":2,\"permissionsInformation\":{\"principals\":[],\"links\":[]},\"UniquelyPermissionedUsers\":[],\"InvitedUsers\":[]}");
			Assert.True(new SPSharingInfoPermissions(sharing, "editor@127.0.0.1", "Editor", "7").Edit);
		}

		/// <summary>A user who may edit may view: a SharePoint editor member, and an item role of editor (Box, Dropbox, Google's writer).</summary>
		[Fact]
		public void EditorMayView()
		{
			CPJSONObject sharing = CPJSONObject.CreateFromString("{\"currentRole\":2,\"permissionsInformation\":{\"principals\":[],\"links\":[]},\"UniquelyPermissionedUsers\":[],\"InvitedUsers\":[]}");
			Assert.True(new SPSharingInfoPermissions(sharing, "editor@127.0.0.1", "Editor", "7").View);
			// The argument order differs: BoxFilePermissions takes the id before the email, while
			// the Dropbox and Google classes take the email first.
			Assert.True(new BoxFilePermissions(CPJSONObject.CreateFromString("{\"role\":\"editor\"}"), "7", "editor@127.0.0.1").View);
			Assert.True(new DropboxFilePermissions(CPJSONObject.CreateFromString("{\"access_type\":{\".tag\":\"editor\"}}"), "editor@127.0.0.1", "7").View);
			Assert.True(new GoogleFilePermissions(CPJSONObject.CreateFromString("{\"role\":\"writer\"}"), "editor@127.0.0.1", "7").View);
		}

		/// <summary>SSRS envelopes load as XML the way the service reads a request body: from its bytes.</summary>
		private static void LoadsAsXml(string envelope)
		{
			// XDocument.Load reads the stream by the encoding that the XML declaration names. A
			// declaration that disagrees with the UTF-8 bytes, or malformed markup, can throw.
			// Nothing is asserted, so a throw is the failure.
			XDocument.Load(new MemoryStream(Encoding.UTF8.GetBytes(envelope)));
		}

		[Fact]
		public void SsrsEnvelopesDeclareUtf8()
		{
			const string url = "http://reports.example/ReportServer";
			// Callbacks are null and ResolvePostContent only builds the body, so no request
			// reaches a server.
			LoadsAsXml(new SSRSLoadReportRequest("load", url, "user", "pw", "dom", true, null, null) { ReportUrl = "/Sales" }.ResolvePostContent());
			LoadsAsXml(new SSRSRenderRequest("render", url, "user", "pw", "dom", null, null) { ExecutionId = "e1", RenderFormat = "PDF" }.ResolvePostContent());
			LoadsAsXml(new SSRSListChildrenRequest("list", url, "user", "pw", "dom", true, null, null) { Path = "/" }.ResolvePostContent());
			LoadsAsXml(new SSRSGetServerVersionRequest("version", url, "user", "pw", "dom", true, null, null).ResolvePostContent());
		}

		[Fact]
		public void SsrsEmptyMultiValueParameter()
		{
			SSRSSetExecutionParametersRequest request = new SSRSSetExecutionParametersRequest("params", "http://reports.example/ReportServer", "user", "pw", "dom", null, null) { ExecutionId = "e1" };
			// An empty CPList as a multi-value parameter, next to a plain string value, must still
			// give a well-formed body.
			request.ReportParameters["Region"] = new CPList();
			request.ReportParameters["Year"] = "2024";
			LoadsAsXml(request.ResolvePostContent());
		}

		/// <summary>The web manager lists through the main token of its context, on the service CurrentConfiguration names.</summary>
		[Fact]
		public void WebManagerListsFolder()
		{
			RegisterWebContext("web-context");
			// The main token is saved under the context id. The manager created for that context
			// with ProviderInfragisticsWebProxy gets no token of its own.
			InfragisticsTokenManager.SaveMainToken("web-context", _stub.SignIn(new InfragisticsOAuthProvider("web-context", _stub.ResolveKeys(CloudProviderType.Infragistics)), CloudProviderType.Infragistics));
			CloudFileManager manager = CloudProviderTypeUtility.CreateFileManagerForProvider("web-context", new ProviderInfragisticsWebProxy());

			CPList root = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesInFolder(null, l => ok(l), fail));
			Assert.False(Named(root, "data.json").IsFolder);
			CPList inReports = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesFromCloudFolder(Named(root, "Reports"), l => ok(l), fail));
			// The size is the length of "quarterly summary of the sales": 9 + 1 + 7 + 1 + 2 + 1 +
			// 3 + 1 + 5 = 30 bytes.
			Assert.Equal(30, Named(inReports, "summary.txt").Size);
			// The token is cleared only when the asserts pass, since this call is not in a finally
			// block.
			InfragisticsTokenManager.ClearMainToken("web-context");
		}

		/// <summary>Points the web service at the stand-in and registers the context.</summary>
		private void RegisterWebContext(string contextId)
		{
			// CurrentConfiguration is static, so this also redirects later web requests in other
			// tests to the stub's /web paths.
			InfragisticsAPIRequestBase.CurrentConfiguration = new InfragisticsRequestsConfiguration
			{
				BaseServiceFabricURL = _stub.Server.BaseUrl + "/web",
				BaseAuthenticationURL = _stub.Server.BaseUrl + "/web",
			};
			// The registrars are added before RegisterContext.
			CPContextManager.AddRegistrar(new CoreContextRegistrar());
			CPContextManager.AddRegistrar(new RequestsContextRegistrar());
			CPContextManager.RegisterContext(contextId);
		}

		/// <summary>A main token saved again, as after a refresh, is the one loaded next, though the old one was loaded before.</summary>
		[Fact]
		public void SavedMainTokenIsLoadedAfterAnEarlierLoad()
		{
			RegisterWebContext("token-context");
			OAuthProvider provider = new InfragisticsOAuthProvider("token-context", _stub.ResolveKeys(CloudProviderType.Infragistics));
			InfragisticsTokenManager.SaveMainToken("token-context", _stub.SignIn(provider, CloudProviderType.Infragistics));
			// Loading once first means any cached copy holds the old token before the new save.
			InfragisticsTokenManager.LoadMainToken("token-context");
			TokenState refreshed = _stub.SignIn(provider, CloudProviderType.Infragistics);
			InfragisticsTokenManager.SaveMainToken("token-context", refreshed);
			// Only the access tokens are compared, so the check holds whatever else the saved
			// state carries.
			Assert.Equal(refreshed.Token.GetAccessToken(), InfragisticsTokenManager.LoadMainToken("token-context").Token.GetAccessToken());
			InfragisticsTokenManager.ClearMainToken("token-context");
		}

		/// <summary>A member whose details lookup failed is looked up again on the next load.</summary>
		[Fact]
		public void GoogleMemberLoadsAgainAfterFailedLookup()
		{
			GoogleTeamManager teams = new GoogleTeamManager(_stub.SignIn(new GoogleOAuthProvider(null, _stub.ResolveKeys(CloudProviderType.Google)), CloudProviderType.Google));
			GoogleTeamMember member = new GoogleTeamMember(CPJSONObject.CreateFromString("{\"resourceName\":\"people/missing\"}"));
			// "people/missing" makes the lookup fail. The error callback makes Run throw.
			Assert.Throws<AggregateException>(() => CloudStub.Run<object>((ok, fail) => teams.LoadTeamMember(member, (r, o) => ok(o), (r, e) => fail(e))));
			// After the failure, LoadTeamMember has to hand back a request object again. The
			// request is never executed and its callbacks are empty.
			Assert.NotNull(teams.LoadTeamMember(member, (r, o) => { }, (r, e) => { }));
		}

		/// <summary>A OneDrive file that has no sharing link yet gets one, and its edit link comes back.</summary>
		[Fact]
		public void OneDriveSharedLinkIsCreatedWhenMissing()
		{
			CloudFileManager manager = Manager(new MicrosoftOAuthProvider(_stub.ResolveKeys(CloudProviderType.Microsoft), false), CloudProviderType.Microsoft);
			CloudFile file = Named(CloudStub.Run<CPList>((ok, fail) => manager.GetFilesInFolder(null, l => ok(l), fail)), "data.json");
			string link = CloudStub.Run<string>((ok, fail) => manager.GetSharedLink(file.PathIdentifier, s => ok(s), fail));
			// The expected link is the fixed edit prefix followed by the item id that
			// ExtractItemId takes from the PathIdentifier.
			Assert.Equal("https://1drv.ms/edit/" + MicrosoftFile.ExtractItemId(file.PathIdentifier), link);
		}
	}
}
