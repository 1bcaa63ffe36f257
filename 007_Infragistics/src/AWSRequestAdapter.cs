using System;
using System.Text;

namespace Infragistics
{
	/// <summary>
	/// Presents a built GenericRequest to AWS4Signer: its method, URL, headers and body, and
	/// takes back the signing headers.
	/// </summary>
	public class AWSRequestAdapter
	{
		private readonly GenericRequest _request;

		public AWSRequestAdapter(GenericRequest request)
		{
			_request = request;
		}

		public string HttpMethod => _request.GetHTTPMethodString();

		public Uri Endpoint => new Uri(_request.ResolveURL());

		public CPDictionary Headers => _request.ResolveAdditionalHeaderFields() ?? new CPDictionary();

		public byte[] Content
		{
			get
			{
				if (_request.BodyData != null)
					return (byte[])_request.BodyData;
				string body = _request.ResolvePostContent();
				return body == null ? new byte[0] : Encoding.UTF8.GetBytes(body);
			}
		}

		public void AddHeader(string name, string value)
		{
			_request.AddHeader(name, value);
		}
	}
}
