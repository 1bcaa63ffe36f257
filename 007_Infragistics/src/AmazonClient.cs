/*
 * Holds AWS credentials and a region, and produces request builders whose requests AWS4Signer
 * signs once they are built. Each builder gets a fixed User-Agent header. It also gets the
 * X-Amz-Security-Token header when a session token is present. Its post-build block passes the
 * finished GenericRequest, wrapped in an adapter, to the signer together with the region and the
 * given service name.
 */
using System.IO;

namespace Infragistics
{
	public class AmazonClient
	{
		readonly string _accessKey;
		readonly string _secret;
		readonly string _sessionToken;
		readonly string _region;

		public AmazonClient (string accessKey, string secret, string sessionToken, string region)
		{
			_accessKey = accessKey;
			_secret = secret;
			_sessionToken = sessionToken;
			_region = region;
		}

		public string Region {
			get { return _region; }
		}

		public HttpRequestBuilder CreateRequestBuilder(string authenticationServiceName)
		{
			var builder = HttpRequestBuilder.Create ();
			builder.AddHeader ("User-Agent", "aws-sdk-dotnet-45/3.5.1.7 aws-sdk-dotnet-core/3.5.1.16 .NET_Runtime/4.0 .NET_Framework/4.0 OS/Microsoft_Windows_NT_10.0.19041.0 ClientSync");

			if (!CPStringUtility.IsNullOrEmpty (_sessionToken)) {
				builder.AddHeader ("X-Amz-Security-Token", _sessionToken);
			}

			builder.SetPostBuildBlock (new ObjectBlock ((o) => {
				SignRequest ((GenericRequest)o, authenticationServiceName);
			}));

			return builder;
		}

		void SignRequest(GenericRequest request, string authenticationServiceName)
		{
			var awsRequest = new AWSRequestAdapter (request);
			var clientConfig = new ClientConfig();
			clientConfig.RegionSystemName = _region;
			clientConfig.AuthenticationServiceName = authenticationServiceName;

			AWS4Signer signer = new AWS4Signer();
			signer.Sign(awsRequest, clientConfig, _accessKey, _secret);
		}
	}

	/// <summary>
	/// Carries the region and service name into a single signing call.
	/// </summary>
	public class ClientConfig
	{
		public string RegionSystemName;
		public string AuthenticationServiceName;
	}
}
