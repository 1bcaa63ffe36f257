/*
 * A fluent wrapper around HttpRequestBuilder that fixes the response type to string and produces
 * HttpRequest objects whose tasks yield text. Each setter forwards to the inner builder and
 * returns this, so calls chain and end with Build.
 */
using Reveal.Sdk;

namespace Infragistics.Reveal
{
	public class HttpRequestBuilder2
	{
		public static HttpRequestBuilder2 Create()
		{
			return new HttpRequestBuilder2();
		}

		private readonly HttpRequestBuilder innerBuilder;

		public HttpRequestBuilder2()
		{
			this.innerBuilder = HttpRequestBuilder.Create();
			// String responses are needed because HttpRequest casts the success payload to string.
			innerBuilder.SetResponseType(SessionResponseType.STRING);
		}

		public HttpRequest Build()
		{
			return new HttpRequest(innerBuilder.Build());
		}

		public HttpRequestBuilder2 AppendStringToUrl(string path)
		{
			innerBuilder.AppendStringToURL(path);

			return this;
		}

        public HttpRequestBuilder2 AddQueryParameter(string name, string value)
        {
			innerBuilder.AddQueryParameter(name, value);
			return this;
		}

		public HttpRequestBuilder2 SetMethod(string method)
		{
			// Only the exact, case-sensitive value "POST" selects POST. Any other value, including
			// "post" or null, falls back to GET.
			SessionHTTPMethod m = SessionHTTPMethod.GET;
			if (method == "POST")
				m = SessionHTTPMethod.POST;

			innerBuilder.SetHttpMethod(m);

			return this;
		}
		public HttpRequestBuilder2 SetBody(string body)
		{
			innerBuilder.SetBody(body);
			return this;
		}

		public HttpRequestBuilder2 SetUrl(string urlBase)
		{
			innerBuilder.SetURL(urlBase);
			return this;
		}	

		public HttpRequestBuilder2 SetContentType(string ct)
		{
			innerBuilder.SetContentType(ct);
			return this;
		}
	}
}
